/*
 * Makes a vine sway by moving the x of its first two mesh vertices back and forth while keeping
 * their spacing. init reads the mesh and builds two tween configs. They drive mesh_deform to 10
 * units right and then 10 left of the original x, each swing taking 1.5 s. Before the first swing
 * an empty tween waits a random 0 to 1.5 s, so separate vines are out of step.
 */
using UnityEngine;

public class world_1_common_script_vine : worlds_common_script_foreground_ambient_base
{
	private Mesh m_mesh;
	private Vector3[] m_vertices;
	
	private float m_delta_x;
	
	private GoTween m_tween;
	private GoTweenConfig[] m_tween_config = new GoTweenConfig[2];
	
	public float mesh_deform
	{
		get { return m_vertices[0].x; }
		set
		{
			// Vertex 1 stays m_delta_x from vertex 0. For example, x values 0 and 30 give a delta
			// of 30, and a value of 10 moves them to 10 and 40.
			m_vertices[0] = new Vector3(value, m_vertices[0].y, m_vertices[0].z );
			m_vertices[1] = new Vector3(value + m_delta_x, m_vertices[1].y, m_vertices[1].z );
			
			m_mesh.vertices = m_vertices;
		}
	}
	
	void Start ()
	{
		init();
	}
	
	void OnDestroy()
	{
		// Stops the sway loop, whose callbacks would otherwise keep starting new tweens on this
		// component.
		Go.killAllTweensWithTarget(this);
	}
	
	public override void init()
	{
		// The rebuild is skipped while the stored tween is still valid, so calling init again
		// leaves a running setup alone.
		if(m_tween == null || m_tween.isValid() == false)
		{
			m_mesh = GetComponent<MeshFilter>().mesh;
			m_vertices = m_mesh.vertices;
			
			m_delta_x = m_vertices[1].x - m_vertices[0].x;
			
			m_tween_config[0] = new GoTweenConfig().floatProp( "mesh_deform", m_vertices[0].x + 10.0f ).setEaseType(GoEaseType.SineInOut).onComplete(p=> { Go.to(this, 1.5f, m_tween_config[1]); });
			m_tween_config[1] = new GoTweenConfig().floatProp( "mesh_deform", m_vertices[0].x - 10.0f ).setEaseType(GoEaseType.SineInOut).onComplete(p=> { Go.to(this, 1.5f, m_tween_config[0]); });
			
			m_tween = Go.to(this, Random.Range(0.0f, 1.5f), new GoTweenConfig().onComplete(p=> { Go.to(this, 1.5f, m_tween_config[0]); }));
		}
	}
}
