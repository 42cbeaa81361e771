/*
 * Builds the map, loading and credits scenes through Engine.sceneLoader as the engine would load
 * them, then plays the world map as a player would. map_scene.boot installs a loader that records
 * each level name in loaded and builds the matching scene. Its builders create every root inactive
 * and activate the roots in order at the end, so scripts wake only once the whole scene exists.
 * saved_session writes progress and restarts, and forget clears the map's static state after each
 * test. world_map_tests starts the host for each test and checks the logo, progress, scrolling,
 * settings, credits and sound.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The scenes of the map jobs, built as the engine would load them: every object made first, then woken root by root.
public static class map_scene
{
	// The levels loaded since the boot, in order.
	public static readonly List<string> loaded = new List<string>();

	// The boot scene's persistent Facebook dialog holder, then a boot that builds the map and loading scenes.
	public static void boot()
	{
		GameObject metrics = new GameObject("apsalar_metrics");
		metrics.AddComponent<tk2dButton>();
		metrics.AddComponent<menu_main_script_facebook>();
		// Kept across loads with DontDestroyOnLoad, so this holder is still present when the map
		// scene wakes.
		UnityEngine.Object.DontDestroyOnLoad(metrics);
		loaded.Clear();
		// Set before game_host.boot so the boot's first load goes through it; a name it does not
		// know loads an empty scene.
		Engine.sceneLoader = name =>
		{
			loaded.Add(name);
			if (name == "world_select_map") build_map();
			else if (name == "loading_scene") build_loading();
			else if (name == "credit_scene") build_credits();
		};
		game_host.boot();
	}

	// An earlier session that reached the world and saved these scores of world 1, then a new start of the application.
	// (A returning player also meets no Facebook prompt: the saved token is empty, not missing.)
	public static void saved_session(game_manager.game_worlds highest_world, params int[] world_1_scores)
	{
		// Scores go to levels in order, so six scores fill levels ONE to SIX of world 1. After
		// saving, the engine is reset and only the boot scene is rebuilt.
		game_manager.set_highest_world(highest_world);
		for (int i = 0; i < world_1_scores.Length; i++)
			game_manager.set_best_score_for_level(game_manager.game_worlds.BAMBOO, (game_manager.game_levels)(i + 1), world_1_scores[i]);
		game_manager.save_user_data();
		Engine.Reset();
		game_host.boot_scene();
	}

	// The map's static state, as a new process has it.
	public static void forget()
	{
		// m_fb_login_prompted is private and static, so it is reset through reflection; otherwise
		// a later test would inherit whether the login prompt was already shown.
		typeof(menus_world_select_map_script).GetField("m_fb_login_prompted", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		Engine.sceneLoader = null;
	}

	static GameObject add(string name, Transform parent, Vector3 position, params Type[] components)
	{
		GameObject go = new GameObject(name);
		// A root gets no parent and starts inactive, and a child joins its parent, so it sleeps
		// with an inactive root. The position is set after parenting, so it is a world position.
		// Components are added while asleep, so their scripts start only on activation.
		if (parent == null) go.SetActive(false);
		else go.transform.parent = parent;
		go.transform.position = position;
		foreach (Type type in components) go.AddComponent(type);
		return go;
	}

	static GameObject camera()
	{
		GameObject go = add("Main Camera", null, new Vector3(0, 0, -200), typeof(Camera), typeof(common_script_camera));
		go.tag = "MainCamera";
		return go;
	}

	static T text<T>(string name, Transform parent, string value = "") where T : Component
	{
		// A text mesh child at its parent's position. T picks which component is returned, for
		// example Transform in build_credits.
		GameObject go = add(name, parent, parent.position, typeof(MeshRenderer), typeof(tk2dTextMesh));
		go.GetComponent<tk2dTextMesh>().text = value;
		return go.GetComponent<T>();
	}

	static void build_map()
	{
		var roots = new List<GameObject> { camera() };

		GameObject skrim = add("skrim", null, Vector3.zero, typeof(MeshRenderer), typeof(common_script_skrim));
		skrim.GetComponent<common_script_skrim>().m_camera = add("skrim_camera", skrim.transform, Vector3.zero, typeof(Camera)).GetComponent<Camera>();
		roots.Add(skrim);

		GameObject path = add("path", null, Vector3.zero, typeof(GoDummyPath));
		// 100 nodes zigzag between x 200 on even and x 500 on odd indices, rising 50 each, so node
		// 22 is at 200, 1100.
		for (int i = 0; i < 100; i++)
			path.GetComponent<GoDummyPath>().nodes.Add(new Vector3(200 + 300 * (i % 2), 50 * i, 0));
		roots.Add(path);

		GameObject hud = add("map_hud_bar", null, new Vector3(0, 0, -50));
		GameObject toggle = add("sound_toggle", hud.transform, new Vector3(700, 960, -50), typeof(BoxCollider), typeof(sound_player), typeof(tk2dButton), typeof(menu_world_select_map_script_sound_toggle));
		toggle.GetComponent<BoxCollider>().size = new Vector3(80, 80, 10);
		// A press on the toggle sends handle_press_sound to the toggle itself.
		toggle.GetComponent<tk2dButton>().targetObject = toggle;
		toggle.GetComponent<tk2dButton>().messageName = "handle_press_sound";
		toggle.GetComponent<menu_world_select_map_script_sound_toggle>().m_sound_inactive = add("inactive", toggle.transform, toggle.transform.position, typeof(tk2dSprite));
		roots.Add(hud);

		GameObject energy = add("map_energy", null, new Vector3(100, 980, -50), typeof(menus_world_select_map_script_energy));
		energy.GetComponent<menus_world_select_map_script_energy>().m_time_text = text<tk2dTextMesh>("time", energy.transform);
		energy.GetComponent<menus_world_select_map_script_energy>().m_energy_bar = add("bar", energy.transform, energy.transform.position, typeof(tk2dSprite)).GetComponent<tk2dSprite>();
		roots.Add(energy);

		GameObject stars = add("map_stars", null, new Vector3(300, 980, -50), typeof(menus_world_select_map_script_stars));
		stars.GetComponent<menus_world_select_map_script_stars>().m_stars_text = text<tk2dTextMesh>("count", stars.transform);
		roots.Add(stars);

		roots.Add(add("facebook_button", null, new Vector3(60, 60, -10), typeof(BoxCollider), typeof(sound_player), typeof(tk2dButton), typeof(menus_world_select_map_facebook_button)));
		roots.Add(add("level_indicator", null, Vector3.zero, typeof(menu_world_select_map_level_indicator)));

		roots.Add(add("world_name_1", null, new Vector3(384, 500, 0), typeof(MeshRenderer), typeof(tk2dTextMesh), typeof(menus_level_select_script_world_name)));

		// The stars above a level button: a prefab the button instantiates.
		GameObject stars_prefab = add("level_stars", null, Vector3.zero, typeof(menu_world_select_map_level_stars));
		// Not added to roots, so this stars object is never activated and serves only as the
		// template the buttons instantiate.
		menu_world_select_map_level_stars stars_script = stars_prefab.GetComponent<menu_world_select_map_level_stars>();
		// Three star sprites, index 0 to 2; stars_lit counts the white ones.
		stars_script.stars = new[] { 0, 1, 2 }.Select(i => add("star_" + i, stars_prefab.transform, Vector3.zero, typeof(tk2dSprite)).GetComponent<tk2dSprite>()).ToArray();
		stars_script.m_wings = add("wings", stars_prefab.transform, Vector3.zero).transform;
		stars_script.m_wings.gameObject.SetActive(false);

		// The icon's table of path node indices, read from the field initialiser of a new
		// instance, places each level button on its node.
		int[] nodes = new menu_world_select_map_player_icon().nodes;
		for (int i = 0; i < 8; i++)	// world 1 and the first two levels of world 2
		{
			Vector3 node = path.GetComponent<GoDummyPath>().nodes[nodes[i]];
			// i / 6 + 1 is the world and i % 6 + 1 the level: i = 0 to 5 give level_1_1 to
			// level_1_6, and i = 6 and 7 give level_2_1 and level_2_2.
			GameObject button = add("level_" + (i / 6 + 1) + "_" + (i % 6 + 1), null, node, typeof(BoxCollider), typeof(tk2dButton));
			button.tag = "level_select_button";
			button.GetComponent<BoxCollider>().size = new Vector3(90, 90, 10);
			text<tk2dTextMesh>("level_label", button.transform, (i % 6 + 1).ToString());
			add("lock", button.transform, node, typeof(tk2dSprite));
			menus_level_select_script_level level = button.AddComponent<menus_level_select_script_level>();
			level.m_world_index = i / 6 + 1;
			level.m_stars_container_prefab = stars_prefab;
			roots.Add(button);
		}

		GameObject map = add("map", null, Vector3.zero);
		add("player_icon", map.transform, Vector3.zero, typeof(MeshRenderer), typeof(tk2dAnimatedSprite), typeof(menu_world_select_map_player_icon));
		menus_world_select_map_script map_script = map.AddComponent<menus_world_select_map_script>();
		map_script.m_lock_worlds = true;
		map_script.m_max_world_unlock = 5;
		roots.Add(map);

		// the map's life: an enemy that walks a path of its own
		GameObject enemy = add("map_enemy", null, new Vector3(384, 600, 0), typeof(tk2dAnimatedSprite), typeof(menu_world_select_map_enemy));
		GoDummyPath walk = add("enemy_path", enemy.transform, Vector3.zero, typeof(GoDummyPath)).GetComponent<GoDummyPath>();
		walk.nodes.AddRange(new[] { new Vector3(384, 600, 0), new Vector3(600, 600, 0) });
		enemy.GetComponent<menu_world_select_map_enemy>().m_movement_paths = new List<GoDummyPath> { walk };
		roots.Add(enemy);

		// The title group holds the logo that tap_logo waits to see destroyed.
		GameObject title = add("title", null, new Vector3(384, 512, -100));
		add("clouds", title.transform, title.transform.position);
		text<tk2dTextMesh>("text", add("start_game_text", title.transform, title.transform.position).transform);
		add("logo", title.transform, title.transform.position, typeof(MeshRenderer), typeof(tk2dSprite), typeof(sound_player), typeof(menus_world_select_map_script_logo));
		roots.Add(title);

		// Roots wake in list order, from the camera first to the title last.
		foreach (GameObject root in roots)
			root.SetActive(true);
	}

	static void build_loading()
	{
		GameObject bar = add("progress_bar", null, Vector3.zero, typeof(menus_loading_script_progress_bar));
		menus_loading_script_progress_bar script = bar.GetComponent<menus_loading_script_progress_bar>();
		script.color_cover = add("color_cover", bar.transform, Vector3.zero, typeof(MeshRenderer)).transform;
		script.cover_hider = add("cover_hider", bar.transform, Vector3.zero, typeof(MeshRenderer)).transform;
		// The camera is activated before the scene's own script, so that script wakes with a main
		// camera present.
		camera().SetActive(true);
		bar.SetActive(true);
	}

	static void build_credits()
	{
		GameObject credits = add("credits", null, Vector3.zero, typeof(MeshRenderer), typeof(menus_credits_script));
		credits.GetComponent<menus_credits_script>().m_scroll_text = text<Transform>("text", credits.transform).gameObject;
		camera().SetActive(true);
		credits.SetActive(true);
	}

	public static menus_world_select_map_script map
	{
		get { return GameObject.Find("map").GetComponent<menus_world_select_map_script>(); }
	}

	// The player's first touch: the logo tweens away and the map starts.
	public static void tap_logo()
	{
		Assert.Equal(menus_world_select_map_script.MAP_STATE.DISPLAYING_LOGO, map.current_state);
		// A press at 384, 512 held for one frame, then frames run until the logo object is
		// destroyed.
		Input.mousePosition = new Vector3(384, 512, 0);
		Input.SetMouseButton(0, true);
		Engine.RunFrame();
		Input.SetMouseButton(0, false);
		Assert.True(game_host.run_until(() => GameObject.Find("logo") == null), "the logo did not go");
	}

	public static menus_level_select_script_level level_button(int world, int level)
	{
		return GameObject.Find("level_" + world + "_" + level).GetComponent<menus_level_select_script_level>();
	}

	public static common_script_dialog_box_base dialog()
	{
		return UnityEngine.Object.FindObjectOfType<common_script_dialog_box_base>();
	}

	public static T child<T>(Component parent, string path) where T : Component
	{
		return parent.transform.Find(path).GetComponent<T>();
	}
}

// The world map (logo, intro, player's icon, level stars, counters, scrolling, settings, sound, credits).
public class world_map_tests : IDisposable
{
	public world_map_tests()
	{
		game_host.start();
	}

	public void Dispose()
	{
		// Only the map's static state and the loader are cleared here; the next test's constructor
		// starts the host again.
		map_scene.forget();
	}

	// A finger put down, moved, held still (no flick) and lifted, a frame each.
	static void drag(float from_y, float to_y)
	{
		Input.mousePosition = new Vector3(384, from_y, 0);
		Input.SetMouseButton(0, true);
		Engine.RunFrame();
		Input.mousePosition = new Vector3(384, to_y, 0);
		Engine.RunFrame();
		// The extra frame holds the finger still before release, so the map scrolls by the drag
		// alone, with no flick.
		Engine.RunFrame();
		Input.SetMouseButton(0, false);
		Engine.RunFrame();
	}

	static int stars_lit(int world, int level)
	{
		Vector3 button = map_scene.level_button(world, level).transform.position;
		// Finds the stars instance standing exactly at the button's position and counts its
		// sprites lit white; Single throws if none or several match.
		menu_world_select_map_level_stars stars = UnityEngine.Object.FindObjectsOfType(typeof(menu_world_select_map_level_stars)).Cast<menu_world_select_map_level_stars>().Single(s => s.transform.position == button);
		return stars.stars.Count(s => s.color == Color.white);
	}

	// The map's settings dialog as the dialog box sets it up (the options button instantiates an inspector prefab that no
	// script here describes), and its rows top to bottom.
	static menus_common_script_settings_panel[] open_settings()
	{
		game_db.instance.create_dialog_with_message(true, "dialogs/dialog_box_frontend").GetComponent<common_script_dialog_box_base>().setup_as_settings_widget();
		// One second of frames lets the dialog open; sorting by descending y gives the rows from
		// top to bottom.
		game_host.run(1f);
		return UnityEngine.Object.FindObjectsOfType(typeof(menus_common_script_settings_panel)).Cast<menus_common_script_settings_panel>().OrderByDescending(p => p.transform.position.y).ToArray();
	}

	[Fact]
	public void a_returning_player_sees_the_logo_then_the_map_at_his_progress()
	{
		// world 1 played through with 3, 2, 1, 1, 1 and 1 stars; world 2 reached
		map_scene.saved_session(game_manager.game_worlds.MOUNTAIN_BASE, 650, 400, 100, 100, 100, 100);
		map_scene.boot();
		game_host.run(0.5f);
		tk2dAnimatedSprite enemy = GameObject.Find("map_enemy").GetComponent<tk2dAnimatedSprite>();
		// Before the logo is tapped, the level buttons are shrunk to 0.01 and the map enemy's
		// animation is paused.
		Assert.Equal(0.01f, map_scene.level_button(1, 1).transform.localScale.x);
		Assert.True(enemy.Paused);	// the map's life waits for the map
		map_scene.tap_logo();
		game_host.run(3f);
		Assert.False(enemy.Paused);

		// Level 7, world 2's first, is on node 22 at x 200, y 1100, so the indicator stands at y
		// 1175 and the camera at y 588.
		Vector3 level_7 = GameObject.Find("path").GetComponent<GoDummyPath>().nodes[22];
		Assert.Equal(level_7, GameObject.Find("player_icon").transform.position);
		Assert.Equal(level_7.y + 75, GameObject.Find("level_indicator").transform.position.y);
		Assert.Equal(level_7.y - 512, Camera.main.transform.position.y, 1);	// scrolled up to world 2
		Assert.Equal(Vector3.one, map_scene.level_button(2, 1).transform.localScale);
		// Stars follow the saved scores 650, 400, 100, 100, 100 and 100; world 2's first level has
		// no score and no stars.
		Assert.Equal(new[] { 3, 2, 1, 1, 1, 1, 0 }, new[] { 1, 2, 3, 4, 5, 6 }.Select(l => stars_lit(1, l)).Append(stars_lit(2, 1)).ToArray());
		Assert.False(map_scene.child<Transform>(map_scene.level_button(2, 1), "lock").gameObject.activeSelf);
		Assert.True(map_scene.child<Transform>(map_scene.level_button(2, 2), "lock").gameObject.activeSelf);
		// Built with label 2, the second button of world 2 shows the running number 8.
		Assert.Equal("8", map_scene.child<tk2dTextMesh>(map_scene.level_button(2, 2), "level_label").text);
		// The star count is the sum 3 + 2 + 1 + 1 + 1 + 1 = 9.
		Assert.Equal("9", GameObject.Find("count").GetComponent<tk2dTextMesh>().text);
		Assert.Equal("life_bar_green", GameObject.Find("bar").GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.Equal("World 1", GameObject.Find("world_name_1").GetComponent<tk2dTextMesh>().text);

		drag(300, 600);	// the finger pulls the map down: back towards world 1
		game_host.run(1f);
		// The 300-unit drag moves the camera by 300, from y 588 to y 288.
		Assert.Equal(level_7.y - 512 - 300, Camera.main.transform.position.y, 1);
		game_host.no_script_errors();
	}

	// The map's settings rows: music, sound effects, Facebook, credits, restore purchases. No table has a word for music,
	// so its row shares the sound title; the icons tell the two apart.
	[Theory]
	[InlineData("en-US", "Sound", "Facebook", "Credits", "Restore purchases")]
	[InlineData("fr-FR", "Son", "Facebook", "Crédits", "Restaurer achats")]
	public void the_settings_list_titles_its_five_rows_in_the_players_language(string culture, string sound, string facebook, string credits, string restore)
	{
		CultureInfo ui = CultureInfo.CurrentUICulture;
		try
		{
			CultureInfo.CurrentUICulture = new CultureInfo(culture);
			map_scene.saved_session(game_manager.game_worlds.BAMBOO);
			map_scene.boot();
			map_scene.tap_logo();
			// Each row's title is its "name" text mesh, read from top to bottom.
			string[] titles = open_settings().Select(p => map_scene.child<tk2dTextMesh>(p, "name").text).ToArray();
			Assert.Equal(new[] { sound, sound, facebook, credits, restore }, titles);
			game_host.no_script_errors();
		}
		finally
		{
			// The culture and the English tables are put back even when an assertion fails, so
			// later tests read English.
			CultureInfo.CurrentUICulture = ui;
			game_host.english();
		}
	}

	[Fact]
	public void credits_open_from_the_settings_and_a_tap_returns_to_the_map()
	{
		map_scene.saved_session(game_manager.game_worlds.BAMBOO);
		map_scene.boot();
		map_scene.tap_logo();
		// The fourth row from the top is credits.
		game_host.press(open_settings()[3]);
		Assert.True(game_host.run_until(() => Application.loadedLevelName == "credit_scene"), "the credits did not load");
		// The credits text begins with the first two CREDITS entries joined by a blank line.
		Assert.StartsWith(locale.CREDITS[0] + "\n\n" + locale.CREDITS[1], GameObject.Find("text").GetComponent<tk2dTextMesh>().text);

		game_host.run(2f);
		// After two seconds of credits, a one-frame tap leaves them.
		Input.SetMouseButton(0, true);
		Engine.RunFrame();
		Input.SetMouseButton(0, false);
		Assert.True(game_host.run_until(() => Application.loadedLevelName == "world_select_map"), "the map did not come back");
		// Each change of scene passes through loading_scene, and the loader records all five loads
		// in order.
		Assert.Equal(new[] { "world_select_map", "loading_scene", "credit_scene", "loading_scene", "world_select_map" }, map_scene.loaded.ToArray());
		game_host.run(0.5f);
		Assert.Equal(menus_world_select_map_script.MAP_STATE.DONE, map_scene.map.current_state);
		game_host.no_script_errors();
	}

	[Fact]
	public void the_sound_toggle_mutes_music_and_effects_together()
	{
		map_scene.saved_session(game_manager.game_worlds.BAMBOO);
		map_scene.boot();
		map_scene.tap_logo();
		GameObject toggle = GameObject.Find("sound_toggle");
		// One press turns music and sound effects off together and shows the inactive sprite; a
		// second press turns both back on and hides it.
		game_host.press(toggle.transform);
		Assert.False(game_manager.get_is_audio_music_enabled());
		Assert.False(game_manager.get_is_audio_sfx_enabled());
		Assert.True(toggle.transform.Find("inactive").gameObject.activeSelf);

		game_host.press(toggle.transform);
		Assert.True(game_manager.get_is_audio_music_enabled() && game_manager.get_is_audio_sfx_enabled());
		Assert.False(toggle.transform.Find("inactive").gameObject.activeSelf);
		game_host.no_script_errors();
	}
}
