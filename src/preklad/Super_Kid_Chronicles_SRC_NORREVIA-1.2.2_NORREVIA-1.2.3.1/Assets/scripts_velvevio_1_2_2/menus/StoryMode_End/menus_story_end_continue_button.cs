/*
 * Slides a continue button up from below the screen when the scene starts, and loads the credit
 * scene when the button is pressed.
 */
using UnityEngine;

public class menus_story_end_continue_button : MonoBehaviour 
{
	private readonly Vector3 BUTTON_END_OFF_SET = new Vector3(0,120,20);
	private const float BUTTON_START_OFF_SET_Y = -75.0f;

	private common_script_camera m_camera_script;

	private void Start()
	{
		m_camera_script = common_script_camera.instance;

		Vector3 camera_bottom_center = m_camera_script.camera.ViewportToScreenPoint(new Vector3(0.5f, 0.0f, 0));
		transform.localPosition = new Vector3(camera_bottom_center.x, BUTTON_START_OFF_SET_Y, 20);

		// The target is bottom center plus (0,120,20). On a 1024-pixel-wide screen, the button
		// eases from (512,-75,20) to (512,120,20) in 0.35 s.
		Go.to(transform, 0.35f, new GoTweenConfig().localPosition(camera_bottom_center + BUTTON_END_OFF_SET).setEaseType(GoEaseType.BackOut));
		GetComponent<tk2dButton>().ButtonPressedEvent += handle_press_event;
	}

	public void handle_press_event(tk2dButton source)
	{
		game_manager.instance.load_screen("credit_scene");
	}
}
