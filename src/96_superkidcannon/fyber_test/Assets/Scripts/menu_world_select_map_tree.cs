/*
 * Sways the top of a mesh back and forth. init copies the mesh vertices, then ping-pongs the
 * mesh_deform property between 7.5 units either side of vertex 2's starting x. The first leg takes
 * a random 0 to 2 seconds and every later leg takes 2. The setter moves vertex 2 to the value,
 * moves vertex 3 with it, and writes the array back to the mesh.
 */
using UnityEngine;

public class menu_world_select_map_tree : worlds_common_script_foreground_ambient_base 
{
	
	private Mesh m_mesh;
	
	private Vector3[] m_vertices;
    private float m_delta_x;
    private GoTweenConfig[] m_tween_config = new GoTweenConfig[2];
	
	void Awake()
    {
		init();
	}

	void OnDestroy()
	{
		Go.killAllTweensWithTarget(this);
	}
	
	public override void init()
	{
		m_mesh = GetComponent<MeshFilter>().mesh;
        m_vertices = m_mesh.vertices;
		
        // Kept fixed so the two moved vertices stay the same width apart.
        m_delta_x = m_vertices[3].x - m_vertices[2].x;
		

        m_tween_config[0] = new GoTweenConfig()
                        .floatProp("mesh_deform", m_vertices[2].x + 7.5f)
                        .setEaseType(GoEaseType.SineInOut)
                        .onComplete(c => { Go.to(this, 2f, m_tween_config[1]); });
        m_tween_config[1] = new GoTweenConfig()
                        .floatProp("mesh_deform", m_vertices[2].x - 7.5f)
                        .setEaseType(GoEaseType.SineInOut)
                        .onComplete(c => { Go.to(this, 2f, m_tween_config[0]); });

		Go.to(this, Random.Range(0f,2f), m_tween_config[0]);
	}

    public float mesh_deform
    {
        get { return m_vertices[2].x; }
        set 
        {
            m_vertices[2] = new Vector3(value, m_vertices[2].y, m_vertices[2].z);
            m_vertices[3] = new Vector3(value + m_delta_x, m_vertices[3].y, m_vertices[3].z);

            m_mesh.vertices = m_vertices;
        }
    }
}
