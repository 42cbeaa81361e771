/*
 * Places the object once at a chosen screen anchor plus an offset, then removes this component.
 */
using UnityEngine;

public class common_script_set_position : MonoBehaviour
{
	public location m_location;

	public float m_x_offset;
	public float m_y_offset;

	public enum location
	{
		top_left,
		top_right,
		top_center,
		center_left,
		center_right,
		center_center,
		bottom_left,
		bottom_right,
		bottom_center,
	}
	// Use this for initialization
	void Start()
	{
		Vector3 vp_position;
		// Viewport coordinates run from 0 to 1 from the bottom-left, so top_right maps to (1,1)
		// and center_left to (0,0.5).
		switch ( m_location )
		{
		case location.top_left:
			vp_position = new Vector3( 0.0f, 1.0f, 0.0f );
			break;
		case location.top_center:
			vp_position = new Vector3( 0.5f, 1.0f, 0.0f );
			break;
		case location.top_right:
			vp_position = new Vector3( 1.0f, 1.0f, 0.0f );
			break;
		case location.bottom_left:
			vp_position = new Vector3( 0.0f, 0.0f, 0.0f );
			break;
		case location.bottom_center:
			vp_position = new Vector3( 0.5f, 0.0f, 0.0f );
			break;
		case location.bottom_right:
			vp_position = new Vector3( 1.0f, 0.0f, 0.0f );
			break;
		case location.center_left:
			vp_position = new Vector3( 0.0f, 0.5f, 0.0f );
			break;
		case location.center_center:
			vp_position = new Vector3( 0.5f, 0.5f, 0.0f );
			break;
		case location.center_right:
			vp_position = new Vector3( 1.0f, 0.5f, 0.0f );
			break;
		default:
			vp_position = new Vector3( 0.5f, 0.5f, 0.0f );
			break;
		}
		// The camera is initialised here because this Start may run before the camera's own setup.
		common_script_camera.instance.initialize();
		vp_position = common_script_camera.instance.camera.ViewportToWorldPoint( vp_position );
		// Only x and y move, and the object keeps its own depth.
		transform.position = new Vector3( vp_position.x + m_x_offset, vp_position.y + m_y_offset, transform.position.z );
		Destroy( this );
	}
}
