using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The host's part in the tests, as the example does it: a fresh start of the application with its own save folder,
// the boot scene's objects, frames, and touches.
public static class game_host
{
	// A new start of the application: no objects, a new empty save folder, no tweens, the boot scene's persistent
	// objects (the save's secret and the main camera) in place.
	public static void start()
	{
		// A new folder for each start, so no save from an earlier test is seen; "N" gives the Guid
		// as 32 hex digits with no dashes.
		string prefs = Path.Combine(Path.GetTempPath(), "program_tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(prefs);
		Environment.SetEnvironmentVariable("PLAYERPREFS_DIR", prefs);
		test_settings.point_the_game_server_at_this_machine();
		// Reset comes before boot_scene, so the boot objects are created after it and are not
		// wiped.
		Engine.Reset();
		Engine.sceneLoader = null;
		Go.killAllTweens();
		// A test that paused the game may have left the time scale at 0.
		Time.timeScale = 1f;
		boot_scene();
	}

	// The boot scene's persistent objects: the save's secret and the main camera.
	public static void boot_scene()
	{
		new GameObject("data").AddComponent<common_script_data>();
		GameObject main_camera = new GameObject("Main Camera");
		main_camera.tag = "MainCamera";
		main_camera.transform.position = new Vector3(0f, 0f, -300f);	// in front of the dialogs, as the scenes place it
		main_camera.AddComponent<Camera>();
		main_camera.AddComponent<common_script_camera>();
	}

	// The locale's English tables as a fresh start has them, taken as the tests load, before any test changes language.
	static FieldInfo[] ms_locale;
	static object[] ms_english;

	/// <summary>
	/// Runs once when the test module loads, before any test can change the language, so the values
	/// taken are the start values.
	/// </summary>
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void keep_the_english_tables()
	{
		// Only public static fields that can be assigned are kept; constants and readonly fields
		// are skipped.
		ms_locale = typeof(locale).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => !f.IsLiteral && !f.IsInitOnly).ToArray();
		ms_english = ms_locale.Select(f => f.GetValue(null)).ToArray();
	}

	// Puts the English tables back, as a new start of the application has them before locale.initialize().
	public static void english()
	{
		// ms_locale and ms_english are parallel arrays: field i gets value i back.
		for (int i = 0; i < ms_locale.Length; i++)
			ms_locale[i].SetValue(null, ms_english[i]);
	}

	// The boot scene's `game` runs until the game loads the world map.
	public static void boot()
	{
		new GameObject("game").AddComponent<game>();
		Assert.True(run_until(() => Application.loadedLevelName == "world_select_map"), "the game did not load the map");
	}

	// The game server's stand-in on a free port of this machine, with the game pointed at it; the url it answers on.
	public static GameServer start_server(out string url)
	{
		System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		probe.Start();
		int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		// The trailing slash lets callers append a page name, as in m_url + "login.php".
		url = "http://127.0.0.1:" + port + "/";
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", url);
		return GameServer.start(port);
	}

	public static void run(float seconds)
	{
		// This is about 60 frames per second asked for, so run(0.5f) is about 30 frames; the float
		// sum can add one frame.
		for (float t = 0f; t < seconds; t += 1f / 60f)
			Engine.RunFrame();
	}

	// Runs frames until the condition holds (at most max_frames); true when it held.
	public static bool run_until(Func<bool> condition, int max_frames = 1200)
	{
		// The condition is checked before each frame, so a condition that already holds costs no
		// frame; max_frames 0 only checks it.
		for (int i = 0; i < max_frames; i++)
		{
			if (condition())
				return true;
			Engine.RunFrame();
		}
		// One last check after the final frame.
		return condition();
	}

	// Frames until the condition holds, bounded in real seconds: for answers that come over the network.
	public static bool wait_for(Func<bool> condition, double seconds = 10)
	{
		System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
		while (!condition() && watch.Elapsed.TotalSeconds < seconds)
		{
			Engine.RunFrame();
			// Gives the server's threads time to answer between frames.
			System.Threading.Thread.Sleep(1);
		}
		return condition();
	}

	// A touch on the object: down and up at its screen point, a frame each.
	public static void press(Component target)
	{
		// The camera tagged "MainCamera", as boot_scene and the level's camera set it.
		Camera camera = Camera.main;
		Input.mousePosition = camera.WorldToScreenPoint(target.transform.position);
		Input.SetMouseButton(0, true);
		// Down and up come in separate frames, so the button sees a press and then a release.
		Engine.RunFrame();
		Input.SetMouseButton(0, false);
		Engine.RunFrame();
	}

	public static void no_script_errors()
	{
		// On failure the message lists every script exception, one per line.
		Assert.True(Engine.exceptions.Count == 0, string.Join("\n", Engine.exceptions));
	}
}
