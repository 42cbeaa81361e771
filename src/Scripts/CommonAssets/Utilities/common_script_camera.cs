using UnityEngine;

// The main camera of each scene: an orthographic view GAME_WIDTH world units wide, whose bottom-left corner is the
// camera's position (the scenes place the world's middle at x 384 while the camera sits at x 0).
public class common_script_camera : MonoBehaviour
{
	static private common_script_camera ms_instance = null;
	static public common_script_camera instance
	{
		get
		{
			return ms_instance;
		}
	}

	void Awake()
	{
		ms_instance = this;
		initialize();
	}

	// Fits the view to the screen: GAME_WIDTH wide, as high as the screen's aspect gives.
	public void initialize()
	{
		Camera view = camera;
		float height = game_manager.GAME_WIDTH / view.aspect;

		view.orthographic = true;
		view.orthographicSize = height * 0.5f;
		view.projectionMatrix = Matrix4x4.Ortho( 0.0f, game_manager.GAME_WIDTH, 0.0f, height, view.nearClipPlane, view.farClipPlane );
	}
}
