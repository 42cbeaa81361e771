using UnityEngine;

public class menus_common_script_camera : MonoBehaviour 
{
	void Start () 
	{
		camera.clearFlags = CameraClearFlags.Skybox; //renders the skybox as the background
		camera.cullingMask = -1;//makes the camera render everything
	}
}
