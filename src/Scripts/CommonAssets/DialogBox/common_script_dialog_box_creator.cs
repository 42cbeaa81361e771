/*
 * Spawns the simple dialogue box prefab from Resources at the centre of the view, placed at a
 * fixed depth in front of the scene.
 */
using UnityEngine;

public class common_script_dialog_box_creator : common_script_dialog_box_base
{

	private const float DIALOG_BOX_Z = -80.0f;
	private Vector3 m_instantiation_position;

	// Use this for initialization
	void Start ()
	{
	
	}
	

	public void instantiate_new_dialog_box()
	{
		m_instantiation_position = common_script_camera.instance.camera.ViewportToWorldPoint
			( new Vector3( 0.5f, 0.5f, 0.0f ) );
		// The viewport point gives the world x and y of the screen centre, and z is then forced to
		// the constant so the box always sits at the same depth.
		m_instantiation_position.z = DIALOG_BOX_Z;

		Instantiate( Resources.Load( "dialog_simple/simple_dialogue_box" ), m_instantiation_position, Quaternion.identity );
	}
}
