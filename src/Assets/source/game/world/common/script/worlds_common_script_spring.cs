/*
 * Squashes and stretches a spring's mesh when the player or a boulder hits it, and plays a sound
 * through the world audio manager. Start picks where the clip comes from, caches the mesh's
 * starting vertices and builds three tween configs chained by their onComplete callbacks: squish,
 * then extend, then restore, each lasting 0.05 seconds. Each tween animates the mesh_deform
 * property by name, and its setter rescales the cached vertices and writes them back to the mesh.
 */
using UnityEngine;
 
public class worlds_common_script_spring : MonoBehaviour
{
	private Vector3 m_current_scale = Vector3.one;
	
	public AudioClip m_audio_clip;
	
	private worlds_common_script_audio_manager.channel_properties channle_properties = new worlds_common_script_audio_manager.channel_properties();

	private GoTweenConfig m_squish_config;
	private GoTweenConfig m_extend_config;
	private GoTweenConfig m_restor_config;

	private Mesh m_mesh;
	private Vector3[] m_vertices;
	private Vector3[] m_start_vertices;
	
	/// <summary>
	/// Scales each of the first four starting vertices per axis. For example, a start vertex (0.5,
	/// 0.5, 0) with value (1.2, 0.8, 1) becomes (0.6, 0.4, 0). The mesh only picks up the change
	/// because the whole array is reassigned.
	/// </summary>
	public Vector3 mesh_deform
	{
		set
		{
			m_current_scale = value;
			
			m_vertices[0] = Vector3.Scale(m_start_vertices[0], m_current_scale);
			m_vertices[1] = Vector3.Scale(m_start_vertices[1], m_current_scale);
			m_vertices[2] = Vector3.Scale(m_start_vertices[2], m_current_scale);
			m_vertices[3] = Vector3.Scale(m_start_vertices[3], m_current_scale);
			
			m_mesh.vertices = m_vertices;	
		}
		
		get
		{
			return m_current_scale;
		}
	}
	
	void Start()
	{
		// When the sound_player is in use, the clip arrives later through load_complete; otherwise
		// the clip set in the inspector is used straight away.
		if(GetComponent<sound_player>().using_sound == true)
		{
			GetComponent<sound_player>().load(load_complete);
		}
		else
		{
			channle_properties.audio_clip = m_audio_clip;
		}
		
		channle_properties.single_channel = false;
		
		m_mesh = GetComponent<MeshFilter>().mesh;
		m_vertices = m_mesh.vertices;
		// Assumes a four-vertex mesh, because CopyTo throws if the source holds more vertices than
		// this array.
		m_start_vertices = new Vector3[4];
		m_vertices.CopyTo(m_start_vertices, 0);
		
		m_squish_config = new GoTweenConfig()
			.vector3Prop( "mesh_deform", new Vector3( 1.2f, 0.8f, 1f ) )
			.onComplete( c => 
			{
				Go.to( this, 0.05f, m_extend_config);
			}
		);
		
		m_extend_config = new GoTweenConfig()
							.vector3Prop( "mesh_deform", new Vector3( 0.8f, 1.2f, 1f ) )
							.onComplete( c => 
							{
								Go.to( this, 0.05f, m_restor_config);
							}
		);
		
		m_restor_config = new GoTweenConfig()
							.vector3Prop( "mesh_deform", new Vector3( 1f, 1f, 1f ) );
	}
	
	public void load_complete()
	{
		m_audio_clip = GetComponent<sound_player>().get_audio_clip();
		channle_properties.audio_clip = m_audio_clip;
	}
	
	void OnCollisionEnter( Collision collision )
	{
		if( collision.collider.CompareTag( "Player" ) ||
			collision.collider.CompareTag( "boulder" ) )
		{
			game_manager.world_audio_script.play(channle_properties);
			
			Go.killAllTweensWithTarget( transform );
			// Restarts the squish, extend and restore chain from whatever scale the mesh currently
			// has.
			Go.to( this, 0.05f, m_squish_config);
		}
	}
}
