/*
 * Opens the generic error dialog that game_db builds and checks its title, body and button text.
 * It then touches the first button and expects the dialog to be destroyed. The touch is a mouse
 * press and release on two frames, so it goes through tk2dButton's raycast and its release
 * coroutine.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The prefabs that the scripts load: the default dialog of game_db.create_dialog_with_message.
public class dialog_prefab_tests
{
	static string text(Component box, string path)
	{
		return box.transform.Find(path).GetComponent<tk2dTextMesh>().text;
	}

	[Fact]
	public void default_dialog_shows_a_generic_error_and_closes_when_its_button_is_touched()
	{
		Engine.Reset();
		// A new, empty prefs directory for this test, set before the engine is reset again.
		string prefs = Path.Combine(Path.GetTempPath(), "dialog_prefab_tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(prefs);
		Environment.SetEnvironmentVariable("PLAYERPREFS_DIR", prefs);
		Engine.Reset();
		Go.killAllTweens();

		// The scene: the save's secret, the main camera (behind the dialogs, which open at z -120) and the skrim.
		new GameObject("data").AddComponent<common_script_data>();
		GameObject main_camera = new GameObject("Main Camera");
		main_camera.tag = "MainCamera";
		main_camera.transform.position = new Vector3(0f, 0f, -300f);
		main_camera.AddComponent<Camera>();
		main_camera.AddComponent<common_script_camera>();
		GameObject skrim = new GameObject("skrim");
		skrim.AddComponent<MeshRenderer>();
		skrim.AddComponent<common_script_skrim>().m_camera = new GameObject("skrim_camera").AddComponent<Camera>();
		Engine.RunFrame();

		// As game_db does when the game is out of date.
		common_script_dialog_box_base box = game_db.instance.create_dialog_with_message().GetComponent<common_script_dialog_box_base>();
		box.set_up_as_genaric_error("Update", "A new version is out.", null, true);
		// Both the OK and the close button shut the dialog down through these handlers.
		box.button_1_button_script.ButtonPressedEvent += source => box.shutdown();
		box.button_x_button_script.ButtonPressedEvent += source => box.shutdown();
		Engine.RunFrame();
		Assert.Equal("Update", text(box, "text_title"));
		Assert.Equal("A new version is out.", text(box, "text_body"));
		Assert.Equal(locale.BUTTON_TEXT_OK, text(box, "button_1/text"));

		GameObject dialog = box.gameObject;
		// The button's world position is turned into a screen point through the main camera, so
		// the pointer sits on the button when the ray is cast.
		Input.mousePosition = Camera.main.WorldToScreenPoint(box.button_1_button_script.transform.position);
		Input.SetMouseButton(0, true);
		Engine.RunFrame();
		Input.SetMouseButton(0, false);
		// On the release frame the coroutine sees the button go up and raises ButtonPressedEvent.
		// Unity's == then reports the destroyed dialog as null.
		Engine.RunFrame();
		Assert.True(dialog == null, "the dialog is still there");
		Assert.True(Engine.exceptions.Count == 0, string.Join("\n", Engine.exceptions));
	}
}
