/*
 * Pulls a Rigidbody-carrying lunar lander along a straight track from this object's position
 * toward its child "end" for as long as it stays inside a box trigger stretched between the two
 * points. Start sizes the trigger and the "track_beam" sprite from that span and then disables the
 * component, so Update and FixedUpdate run only while an "obj_act" object is inside the trigger,
 * which also starts the looping sound. Lander trigger events set or clear the shared m_rigid_body
 * that FixedUpdate pushes. Pause, resume and death notifications gate or drop that push.
 */
using UnityEngine;

public class world_5_common_script_gravitational_field : MonoBehaviour 
{
	private const float CORNERS_OFFSET = 20.0f;
	private const float BEAM_SCALE_FACTOR = 1020.0f;
	private const float TRACK_BEAM_ALPHA = 0.6f;
	private const float BOX_COLLIDER_HEIGHT = 195.0f; 
	private const float BOX_COLLIDER_DEPTH = 100.0f;
	#region public veriables
	public float m_force_ratio = 0.1f;
	public AudioClip m_audio_clip;
	#endregion
	#region private veriables
	private Vector3 m_force;
	private Vector3 m_start;
	private Vector3 m_end;
	private Transform m_track_beam;
	private Rigidbody m_rigid_body;
	private tk2dSprite m_glow_0;
	private tk2dSprite m_glow_1;
	private tk2dSprite m_track_beam_sprite;
	private float m_glow_alpha;
	private bool m_is_paused = false;
	private worlds_common_script_audio_manager.channel_properties m_channle_properties;
	#endregion
	void Start () 
	{
		// Disabled until an "obj_act" object enters the trigger, so no force or state check runs
		// before then.
		enabled = false;
		m_channle_properties = new worlds_common_script_audio_manager.channel_properties ();
		GenerateEffectAreaTrigger ();
		m_glow_0 = transform.FindChild ("glow_0").gameObject.GetComponent<tk2dSprite>();
		m_glow_0.color = new Color (m_glow_0.color.a, m_glow_0.color.g, m_glow_0.color.b, m_glow_alpha);
		m_glow_1 = transform.FindChild ("glow_1").gameObject.GetComponent<tk2dSprite>();
		m_glow_1.color = new Color (m_glow_1.color.a , m_glow_1.color.g, m_glow_1.color.b, m_glow_alpha);
		m_glow_0.gameObject.SetActive (false);
		m_glow_1.gameObject.SetActive (false);
		m_track_beam_sprite = transform.FindChild ("track_beam").gameObject.GetComponent<tk2dSprite> ();
		m_track_beam_sprite.color = new Color (m_track_beam_sprite.color.r, m_track_beam_sprite.color.g, m_track_beam_sprite.color.b, TRACK_BEAM_ALPHA);
		// With sound_player in use the clip arrives later through load_complete; otherwise the
		// inspector clip is used directly.
		if(GetComponent<sound_player>().using_sound)
		{
			GetComponent<sound_player>().load(load_complete);
		}
		else
		{
			m_channle_properties.audio_clip = m_audio_clip;
		}
		
		m_channle_properties.is_loop = true;
		m_channle_properties.single_channel = true;
	}
	void Update () 
	{
		// Drops the tracked body once the player leaves the lander, so a player on foot is never
		// pulled.
		if (game_manager.current_level_manager.player_script.get_player_state() != worlds_common_player.player_state.IN_LUNAR_LANDER)
		{
			m_rigid_body = null;
		}
	}
	void FixedUpdate () 
	{
		if (!m_is_paused) 
		{
			if(m_rigid_body != null)
			{
				// The pull is the fixed direction times the body's distance to the end, so it
				// fades to zero at the end point. With m_force_ratio 0.1 and the body 400 units
				// short of the end, the force is 40 along the track.
				m_rigid_body.AddForce(m_force*(m_end - m_rigid_body.transform.position).magnitude);
			}
			
			
		}
	}
	#region generate beam effect
	/// <summary>
	/// Must run before the force or trigger is used, since it fills m_start, m_end and m_force.
	/// </summary>
	private void GenerateEffectAreaTrigger ()
	{
		Transform bounding_box = transform.FindChild ("end");
		m_start = transform.position;
		m_end = bounding_box.position;
		m_force = (m_end - m_start).normalized * m_force_ratio;
		float move_distance = (m_end - m_start).magnitude;
		// The centre is offset only along x, so the box covers the track only when "end" lies
		// along the x axis from this object.
		Vector3 collider_center_pos = m_start + new Vector3(move_distance / 2.0f, 0.0f, 0.0f);
		BoxCollider collider = transform.gameObject.GetComponent<BoxCollider> ();
		collider.center = collider_center_pos - m_start;
		collider.size = new Vector3 (move_distance, BOX_COLLIDER_HEIGHT, BOX_COLLIDER_DEPTH);
		m_track_beam = transform.FindChild ("track_beam");
		// Centres the beam between the two points and pushes it 3 units along z. A 510 unit span
		// gives an x scale of 510 / 1020 = 0.5.
		m_track_beam.position = (m_end + m_start) / 2.0f + new Vector3 (0.0f, 0.0f, 3.0f);
		m_track_beam.localScale = new Vector3 (move_distance / BEAM_SCALE_FACTOR, 1.0f, 1.0f);
	}
	#endregion
	#region trigger call backs
	void OnTriggerEnter (Collider collider_info)
	{
		if (collider_info.gameObject.CompareTag ("obj_act")) {
				enabled = true;
			game_manager.world_audio_script.play(m_channle_properties);
		}
		// The body is tracked only when the collider has an attached Rigidbody, so FixedUpdate
		// never receives a collider without one.
		if (collider_info.gameObject.CompareTag ("lunar_lander") && (collider_info.attachedRigidbody !=null)) {
			m_rigid_body = collider_info.attachedRigidbody;
		} 
		
	}
	void OnTriggerExit (Collider collider_info)
	{
		if (collider_info.gameObject.CompareTag ("obj_act")) {
				enabled = false;
			game_manager.world_audio_script.stop_if_reference_is_zero(m_channle_properties);
			
		} 
		if (collider_info.gameObject.CompareTag ("lunar_lander") && (collider_info.attachedRigidbody != null)) {
			m_rigid_body = null;
		}
	}
	#endregion
	#region notify call backs
	void OnPauseGame ()
	{
		m_is_paused = true;
	}
	void OnResumeGame ()
	{
		m_is_paused = false;
	}
	void OnPlayerDeath ()
	{
		m_rigid_body = null;
		
	}
	#endregion
	#region UTilities
	/// <summary>
	/// Callback for sound_player.load; replaces the clip held in the channel properties that play
	/// and stop use.
	/// </summary>
	public void load_complete ()
	{
		m_audio_clip = GetComponent<sound_player>().get_audio_clip();
		m_channle_properties.audio_clip = m_audio_clip;
	}
	#endregion
}
