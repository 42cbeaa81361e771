// The start. Unity would load the boot scene and run its `game` component; this does the engine's part for that scene
// and no more: it creates the boot scene's objects, runs frames until the game loads its next level, ends the
// application as a player leaving it does, and prints the level loaded and the state of the save data.
// PlayerPrefs live in $PLAYERPREFS_DIR (else the engine's persistent data folder), so a second run reads what the
// first one saved.
using System;
using UnityEngine;

static class Program
{
	static int Main()
	{
		Console.WriteLine(PlayerPrefs.HasKey("VERSION") ? "save found" : "no save: first start");

		// The boot scene: the save's secret, the main camera and the object holding `game`.
		new GameObject("data").AddComponent<common_script_data>();
		GameObject main_camera = new GameObject("Main Camera");
		main_camera.tag = "MainCamera";
		main_camera.AddComponent<Camera>();
		main_camera.AddComponent<common_script_camera>();
		new GameObject("game").AddComponent<game>();

		int frames = 0;
		while (Application.loadedLevelName != "world_select_map" && frames < 600)
		{
			Engine.RunFrame();
			frames++;
		}
		foreach (Exception e in Engine.exceptions)
			Console.WriteLine("script error: " + e.Message);
		Console.WriteLine("level loaded: " + Application.loadedLevelName + " after " + frames + " frames");
		Console.WriteLine("game: lives " + game_manager.get_lives()
			+ ", highest world " + game_manager.get_highest_world() + " level " + game_manager.get_highest_level()
			+ ", skin " + game_manager.skin_equipped
			+ ", IAP manager " + (game_manager.iap_manager_script != null ? "started" : "not started")
			+ ", Facebook " + (string.IsNullOrEmpty(game_manager.facebook_access_token_data) ? "no token" : "started"));
		Application.Quit();

		Console.WriteLine("save: VERSION " + (PlayerPrefs.HasKey("VERSION") ? game_data_manager.playerprefs_decrypt_float("VERSION").ToString() : "none")
			+ ", profile " + (PlayerPrefs.HasKey("PROFILE_NAME") ? game_data_manager.playerprefs_decrypt_string("PROFILE_NAME") : "none")
			+ ", lives " + (PlayerPrefs.HasKey("LIVES") ? game_data_manager.playerprefs_decrypt_int("LIVES").ToString() : "none"));
		return Application.loadedLevelName == "world_select_map" && Engine.exceptions.Count == 0 ? 0 : 1;
	}
}
