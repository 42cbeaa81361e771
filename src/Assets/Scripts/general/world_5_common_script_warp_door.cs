/*
 * Catapults a lunar lander entering this door to a linked cannon. On entry the player is detached
 * from the vehicle, frozen at the door, and shrunk and spun away by a Go tween. When the tween
 * ends it is restored at the cannon's barrel and attached to the cannon. Start builds both tween
 * configs and the audio channel and caches the player. It also begins an endless pulse that Go
 * drives through the string-named mesh_deform property, so renaming that property breaks the
 * pulse.
 */
using UnityEngine;
using System;

public class world_5_common_script_warp_door : MonoBehaviour 
{
	#region public members
	public GameObject m_cannon_warp_to;
	public AudioClip m_warp_audio;
	#endregion
	#region private members
	private const float Z_OFFSET = 1.0f;
	private Transform player_transf;
	private worlds_common_player player_script;
	private worlds_common_cannon cannon_script;
	private GoTweenConfig m_teleport_animation;
	private GoTweenConfig m_pulse_animation;
	private Mesh m_mesh;
	private Vector3[] m_vertices;
	private Vector3[] m_start_vertices;
	private Vector3 m_current_scale = Vector3.one;
	private worlds_common_script_audio_manager.channel_properties m_channel_properties = new worlds_common_script_audio_manager.channel_properties ();
	#endregion
	/// <summary>
	/// Tweened by name from Go. Each set rebuilds the first four vertices as the stored originals
	/// scaled per axis, so the deformation never accumulates.
	/// </summary>
	public Vector3 mesh_deform 
	{
		get
		{
			return m_current_scale;
		}
		set
		{
			m_current_scale = value;
			m_vertices[0] = Vector3.Scale(m_start_vertices[0],m_current_scale);
			m_vertices[1] = Vector3.Scale(m_start_vertices[1],m_current_scale);
			m_vertices[2] = Vector3.Scale(m_start_vertices[2],m_current_scale);
			m_vertices[3] = Vector3.Scale(m_start_vertices[3],m_current_scale);
			m_mesh.vertices = m_vertices;
		}
	}
	void Start () 
	{
		if(GetComponent<sound_player>().using_sound)
		{
			GetComponent<sound_player>().load(load_complete);
		}
		else
		{
			m_channel_properties.audio_clip = m_warp_audio;
			m_channel_properties.single_channel = true;
			m_channel_properties.is_sound_effect = true;
		}
		m_mesh = GetComponent<MeshFilter> ().mesh;
		m_vertices = m_mesh.vertices; 
		m_start_vertices =  new Vector3[4];
		// CopyTo throws if the mesh has more than four vertices, and the setter indexes four, so
		// the mesh must have exactly four.
		m_vertices.CopyTo (m_start_vertices, 0);
		player_transf = game_manager.current_level_manager.player_object.transform;
		player_script = game_manager.current_level_manager.player_script;
		if (m_cannon_warp_to != null) 
		{
			cannon_script = m_cannon_warp_to.GetComponent<worlds_common_cannon> ();
		}
		// Over the 1.5 s teleport the player shrinks to zero and turns 1440 degrees, four full
		// spins.
		m_teleport_animation =  new GoTweenConfig ()
		.scale (0.0f, false)
		.localEulerAngles (new Vector3 (0.0f, 0.0f, 1440.0f), false)
			.onComplete (delegate (AbstractGoTween c ) 
				{
					player_transf.localEulerAngles = new Vector3 (0.0f ,0.0f, 0.0f);
					player_transf.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
					player_transf.rigidbody.isKinematic = false;
					// Restores rotation, scale and physics, then places the player just in front
					// of the barrel before attaching it to the cannon.
					player_transf.position = m_cannon_warp_to.transform.Find ("pivot").Find ("barrel").position + new Vector3 (0.0f, 0.0f, 0.1f);
					player_script.attach_to_cannon (cannon_script);
				});
		// setup pulse animation
		m_pulse_animation =  new GoTweenConfig ()
			.vector3Prop("mesh_deform",new Vector3(1.2f,0.8f,1.0f),false)
			.setIterations (-1,GoLoopType.PingPong);
			
		Go.to (this, 1.0f, m_pulse_animation);
		
		}
	/// <summary>
	/// Completes the channel setup deferred in Start when sound_player supplies the clip.
	/// </summary>
	public  void load_complete ()
	{
		m_channel_properties.audio_clip = GetComponent<sound_player>().get_audio_clip();
		m_channel_properties.single_channel = true;
		m_channel_properties.is_sound_effect = true;
	}
	public void teleport_player ()
	{
			// Vector3.back is negative z, so the player sits 1 unit in front of the door. Making
			// it kinematic stops physics from moving it while the tween runs.
			player_transf.position = transform.position + Vector3.back * Z_OFFSET;
		player_transf.rigidbody.velocity = Vector3.zero;
		player_transf.rigidbody.isKinematic = true;
		player_script.ChangeCollider (worlds_common_player.collider_selection.NULL);
		if (cannon_script != null) {
			Go.to (player_transf, 1.5f, m_teleport_animation);
			// Sends the cannon the same trigger message a real collision would, so it handles the
			// arriving player.
			cannon_script.gameObject.SendMessage ("OnTriggerEnter", player_transf.collider);
			game_manager.world_audio_script.play(m_channel_properties);
		} else {
			debug_velvevio.log("cannon not attached", true, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		}
	}
	void OnTriggerEnter (Collider collider_info)
	{
		// Only a lander that still has a vehicle attached triggers a warp. It is detached before
		// teleport_player takes over the transform.
		if (collider_info.gameObject.CompareTag ("lunar_lander") &&(player_script.attached_vehicle != null)) 
		{
			player_script.detach_from_vehicle (false);
			teleport_player ();
		}
		
	}
	
}
