/*
 * Spins a physics wheel. Start gives one impulse torque about z, and a constant torque then keeps
 * it turning, in the direction set by m_counter_clockwise. The component then disables itself.
 * While an "obj_act" collider is inside its trigger it is re-enabled, and Update keeps the looping
 * wheel sound in line with whether the wheel is on screen.
 */
using UnityEngine;

public class world_1_common_script_water_wheel : MonoBehaviour
{
	public  bool m_counter_clockwise;
	public AudioClip m_audio_clip;
	/// <summary>
	/// Positive z is used when m_counter_clockwise is set, and negated values otherwise.
	/// </summary>
	private readonly Vector3 PUSH_TORQUE_FORCE = new Vector3(0.0f, 0.0f, 34000000000.0f);
	private readonly Vector3 CONST_TORQUE_FORCE = new Vector3(0.0f, 0.0f, 9800000000.0f);
	
	private bool m_is_on_screen;
	
	private worlds_common_script_audio_manager.channel_properties channle_properties = new worlds_common_script_audio_manager.channel_properties();
	
	// Use this for initialization
	void Start () 
	{
		if(this.GetComponent<sound_player>().using_sound == true)
		{
			this.GetComponent<sound_player>().load(new sound_player.call_back_delegate(load_complete));
		}
		else
		{
			channle_properties.audio_clip = m_audio_clip;
		}
		
		channle_properties.is_loop = true;
		channle_properties.single_channel = true;
		
		if(m_counter_clockwise == true)
		{
			rigidbody.AddTorque(PUSH_TORQUE_FORCE, ForceMode.Impulse);
			constantForce.torque = CONST_TORQUE_FORCE;
		}
		else
		{
			rigidbody.AddTorque(-PUSH_TORQUE_FORCE, ForceMode.Impulse);
			constantForce.torque = -CONST_TORQUE_FORCE;
		}
		
		// Disabling this script stops only Update. The torque lives on the Rigidbody and
		// ConstantForce, and Unity still sends trigger messages to a disabled script, so the
		// trigger handlers can wake it.
		this.enabled = false;
	}
	
	public void load_complete()
	{
		m_audio_clip = this.GetComponent<sound_player>().get_audio_clip();
		channle_properties.audio_clip = m_audio_clip;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Skipped while a level is loading or before the game manager is initialized.
		if(Application.isLoadingLevel == false && game_manager.is_initialized == true)
		{
			// The audio manager returns the new on-screen state, which is fed back in on the next
			// frame.
			m_is_on_screen = game_manager.world_audio_script.update_on_screen_only_sound(this.transform.position, channle_properties, m_is_on_screen);
		}
	}
	
	void OnTriggerEnter(Collider collider_info)
	{
		if(this.enabled == false && collider_info.CompareTag("obj_act") == true)
		{
			this.enabled = true;
		}
	}
	
	void OnTriggerExit(Collider collider_info)
	{
		if(this.enabled == true && collider_info.CompareTag("obj_act") == true)
		{
			this.enabled = false;
		}
	}
}
