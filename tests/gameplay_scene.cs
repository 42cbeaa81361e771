/*
 * Builds in code the object trees that a level scene and the level results scene need, so tests
 * can play levels without scene files. Every root comes from root() inactive, and children made by
 * child() are inactive with it. build() and build_results() therefore set every field between the
 * scripts before any of them runs, then wake the roots in one listed order. build() returns a
 * level whose handles a test can drive and check. Particle effects and the heart, pause and
 * bouncing-number prefabs hang under a prefabs root that is never activated. forget() ends a level
 * by resetting the engine and clearing static fields that would otherwise carry into the next
 * test.
 */
using UnityEngine;

// The scene objects of a level, built in code with the names, tags, children and inspector values that the level
// manager, cannons, player, camera and HUD look up, and the level results scene.
// Every root is built inactive and woken in the order the scripts rely on (the level manager skins the player before
// the player wakes). Prefabs that the scripts instantiate are children of the inactive root "prefabs".
public static class gameplay_scene
{
	/// <summary>
	/// Handles to the objects build() makes, filled in only by build().
	/// </summary>
	public class level
	{
		public worlds_common_level_manager manager;
		public worlds_common_player player;
		/// <summary>
		/// They stand at y 200, 800 and 1400 (200 plus 0, 1 and 2 times CANNON_SPACING).
		/// </summary>
		public worlds_common_cannon start_cannon, cannon, final_cannon;
		public worlds_common_collected_item coin;
		public worlds_common_kill_trigger kill_trigger;
		public worlds_common_script_khan_level_ending khan;
		public worlds_common_script_hud_scrollbar scrollbar;
		/// <summary>
		/// Never activated, so every prefab under it stays asleep until a script instantiates it.
		/// </summary>
		public GameObject prefabs;
	}

	/// <summary>
	/// Also places the coin halfway between the first two cannons: 200 + 600 / 2 = 500.
	/// </summary>
	public const float CANNON_SPACING = 600f;

	// Ends the test's level: the scene goes, and so does the static state a level leaves behind (the moving platforms
	// waiting for the next respawn, the coins' shared particle effect, the sky and foreground offsets that the results
	// scene carries on).
	public static void forget()
	{
		Engine.sceneLoader = null;
		// Engine.Reset removes the scene's objects, but the static fields below outlive it and are
		// nulled by reflection; if a field name changes, GetField returns null and SetValue
		// throws.
		Engine.Reset();
		System.Reflection.BindingFlags private_static = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static;
		typeof(worlds_common_cannon).GetField("ms_reset_moving_behaviors_delegates", private_static).SetValue(null, null);
		typeof(worlds_common_collected_item).GetField("m_particle_system_properties", private_static).SetValue(null, null);
		// The chained assignment sets both offsets to 0.
		game_manager.ms_background_offset = game_manager.ms_foreground_offset_from_previus_level = 0f;
	}

	// A start cannon, one cannon and the final cannon, CANNON_SPACING apart upwards, and a coin between the first two.
	public static level build()
	{
		level l = new level();
		l.prefabs = root("prefabs");
		GameObject music = root("music");
		music.AddComponent<sound_player>();
		music.AddComponent<worlds_common_script_music>();
		GameObject background = root("background");
		background.AddComponent<MeshRenderer>();
		background.AddComponent<worlds_common_background>();
		// The activation collider is tagged obj_act.
		GameObject activation = root("object_activation_collider", "obj_act");
		activation.AddComponent<BoxCollider>().size = new Vector3(768f, 2000f, 400f);

		l.start_cannon = cannon(l, "start_cannon", "start_cannon", 200f);
		l.cannon = cannon(l, "cannon", "cannon", 200f + CANNON_SPACING);
		l.final_cannon = cannon(l, "final_cannon", "final_cannon", 200f + 2f * CANNON_SPACING);

		// At (384, 500, 0), halfway up between the start cannon and the next.
		GameObject coin = root("coin", "coin", new Vector3(384f, 200f + CANNON_SPACING / 2f, 0f));
		coin.AddComponent<MeshRenderer>();
		coin.AddComponent<SphereCollider>().isTrigger = true;
		coin.AddComponent<sound_player>();
		l.coin = coin.AddComponent<worlds_common_collected_item>();
		l.coin.m_particle_prefab = particles(l, "coin_particles");

		// At y -400, below the start cannon at 200.
		GameObject kill = root("kill_trigger", null, new Vector3(384f, -400f, 0f));
		kill.AddComponent<BoxCollider>().isTrigger = true;
		l.kill_trigger = kill.AddComponent<worlds_common_kill_trigger>();

		GameObject khan = root("khan_level_ending");
		khan.AddComponent<tk2dAnimatedSprite>();
		sound_player khan_sound = khan.AddComponent<sound_player>();	// the sting and the screams come through it
		// The first, third and fourth clips are all set to button_press.
		khan_sound.m_clip_name = khan_sound.m_third_clip_name = khan_sound.m_fourth_clip_name = sound_player.sound_clip.button_press;
		l.khan = khan.AddComponent<worlds_common_script_khan_level_ending>();
		GameObject jet_pack = child("jet_pack", khan);
		menus_story_begin_script_kahns_jet_pack jet = jet_pack.AddComponent<menus_story_begin_script_kahns_jet_pack>();
		jet.m_smoke_trail_particles = child("smoke_trail", jet_pack).AddComponent<ParticleSystem>();
		jet.m_left_flame = child("left_flame", jet_pack).transform;
		jet.m_right_flame = child("right_flame", jet_pack).transform;

		// Starts 100 above and 20 in front of the start cannon, at (384, 300, -20).
		GameObject player = root("Player", "Player", l.start_cannon.transform.position + new Vector3(0f, 100f, -20f));
		player.AddComponent<Rigidbody>().mass = 100f;
		player.AddComponent<ConstantForce>();
		player.AddComponent<SphereCollider>();
		// The capsule collider starts disabled; the sphere collider is the one in use.
		player.AddComponent<CapsuleCollider>().enabled = false;
		player.AddComponent<sound_player>();
		l.player = player.AddComponent<worlds_common_player>();
		l.player.m_bubble_parts = child("bubble_parts", player);
		// The bubble parts start inactive.
		l.player.m_bubble_parts.SetActive(false);
		// Fills every slot of the player's trail array, whose length the player script sets, with
		// its own particle prefab.
		for (int i = 0; i < l.player.velvevio_flight_trails_prefab.Length; i++)
			l.player.velvevio_flight_trails_prefab[i] = particles(l, "flight_trail_" + i);

		GameObject manager = root("level_manager");
		// The camera and HUD are built under the manager before its script is added; since the
		// root is inactive, none of these scripts run until all the fields below are set.
		GameObject camera = hud(l, manager);
		l.manager = manager.AddComponent<worlds_common_level_manager>();
		manager.AddComponent<worlds_common_layer_manager>();
		l.manager.player_object = player;
		l.manager.gameplay_camera_object = camera;
		l.manager.kill_trigger_object = kill;
		l.manager.kahn_level_ending = khan;
		l.manager.bouncing_numbers_prefab = child("bouncing_numbers", l.prefabs);
		l.manager.bouncing_numbers_prefab.AddComponent<tk2dTextMesh>();
		l.manager.bouncing_numbers_prefab.AddComponent<worlds_common_script_bouncing_numbers>();
		// The gameplay camera follows the player.
		camera.GetComponent<worlds_common_camera>().target = player.transform;

		GameObject foregrounds = foreground();
		GameObject skrim = root("skrim");
		skrim.AddComponent<MeshRenderer>();
		skrim.AddComponent<common_script_skrim>().m_camera = child("skrim_camera", skrim).AddComponent<Camera>();

		// l.prefabs is left out, so the prefabs never wake, and each SetActive wakes its root's
		// scripts before the next root in the list.
		foreach (GameObject go in new[] { music, background, activation, l.start_cannon.gameObject, l.cannon.gameObject,
			l.final_cannon.gameObject, coin, kill, khan, manager, foregrounds, player, skrim })
			go.SetActive(true);
		return l;
	}

	// The level results scene: its camera, sky and foregrounds, and the results dialog with the kid and the star sockets.
	public static worlds_common_script_level_results_dialog build_results()
	{
		// The results camera is activated at once, before anything else in that scene.
		GameObject camera = root("Main Camera", "MainCamera", new Vector3(0f, 0f, -200f));
		camera.AddComponent<Camera>();
		camera.AddComponent<common_script_camera>();
		camera.SetActive(true);
		GameObject background = root("background");
		background.AddComponent<MeshRenderer>();
		worlds_common_background sky = background.AddComponent<worlds_common_background>();
		GameObject foregrounds = foreground();

		// Instantiated from Resources at (384, 512, -50) and deactivated at once, so the results
		// script added next waits until its fields are set.
		GameObject dialog = (GameObject)Object.Instantiate(Resources.Load("dialogs/dialog_box_simple_small"), new Vector3(384f, 512f, -50f), Quaternion.identity);
		dialog.SetActive(false);
		worlds_common_script_level_results_dialog results = dialog.AddComponent<worlds_common_script_level_results_dialog>();
		results.m_background_script = sky;
		results.m_foregrounds_script = foregrounds.GetComponent<worlds_common_script_foregrounds>();
		GameObject kid = root("kid");	// flies in while the dialog waits hidden
		kid.AddComponent<tk2dAnimatedSprite>();
		child("trail", kid).AddComponent<ParticleSystem>();
		results.m_player = kid.transform;
		results.m_player_sprite = child("kid_sprite", kid).AddComponent<tk2dSprite>();
		GameObject container = child("star_container", child("star_sockets", dialog));
		results.m_star_container = container.transform;
		for (int i = 0; i < 3; i++)
			results.m_stars[i] = child("star_" + i, container, new Vector3(0f, 600f, 0f)).transform;
		// The beat-me test's score_row puts the challenger's row under this object.
		results.m_fb_challenger_profile_panel = child("challenger", dialog);
		// The camera is already active, and the dialog wakes last, after the sky, foregrounds and
		// kid it refers to.
		foreach (GameObject go in new[] { background, foregrounds, kid, dialog })
			go.SetActive(true);
		return results;
	}

	/// <summary>
	/// The tag is set only when one is given, and Unity rejects a tag name the project does not
	/// define.
	/// </summary>
	static GameObject root(string name, string tag = null, Vector3 position = default(Vector3))
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if (tag != null) go.tag = tag;
		go.transform.position = position;
		return go;
	}

	/// <summary>
	/// Not deactivated itself; it stays inactive in the hierarchy while its root is.
	/// </summary>
	static GameObject child(string name, GameObject parent, Vector3 local_position = default(Vector3))
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = local_position;
		return go;
	}

	// A particle effect prefab: a system with one child system.
	static ParticleSystem particles(level l, string name)
	{
		GameObject go = child(name, l.prefabs);
		child("sparks", go).AddComponent<ParticleSystem>();
		return go.AddComponent<ParticleSystem>();
	}

	// A moving platform: a cannon in an activation group whose moving group waits for the kid, then travels once by
	// `travel` in `seconds`.
	public static worlds_common_cannon add_moving_cannon(level l, Vector3 position, Vector3 travel, float seconds)
	{
		// Unlike build's roots, this group is activated as soon as it is built, so it should be
		// added to a level that is already awake.
		GameObject activation_group = root("activation_group");
		GameObject group = child("moving_group", activation_group);
		group.transform.position = position;
		worlds_common_script_moving_group moving = group.AddComponent<worlds_common_script_moving_group>();
		moving.m_is_wait_for_player_attachment = moving.m_is_play_only_once = true;
		GameObject behavior = child("behavior_1", child("behaviors", group));
		// The path runs from position to position + travel.
		behavior.AddComponent<GoDummyPath>().nodes.AddRange(new[] { position, position + travel });
		// The duration is in milliseconds: for example, 2 seconds gives 2000.
		behavior.AddComponent<worlds_common_script_moving_behavior>().m_duration = seconds * 1000f;
		// Under a parent the y argument is ignored, and the cannon sits at the local origin of the
		// group's "objects" child.
		worlds_common_cannon script = cannon(l, "moving_cannon", "cannon", 0f, child("objects", group));
		activation_group.SetActive(true);
		return script;
	}

	static worlds_common_cannon cannon(level l, string name, string tag, float y, GameObject parent = null)
	{
		// y places the cannon only when it is a root, at x 384.
		GameObject go = parent == null ? root(name, tag, new Vector3(384f, y, 0f)) : child(name, parent);
		// Set again because child() takes no tag.
		go.tag = tag;
		go.AddComponent<tk2dAnimatedSprite>();
		go.AddComponent<sound_player>();
		go.AddComponent<BoxCollider>().isTrigger = true;
		GameObject pivot = child("pivot", go);
		GameObject barrel = child("barrel", pivot);
		// The barrel carries the tag "barrel" and its own trigger collider, apart from the
		// cannon's body.
		barrel.tag = "barrel";
		barrel.AddComponent<tk2dSprite>();
		barrel.AddComponent<BoxCollider>().isTrigger = true;
		child("wick", barrel).AddComponent<tk2dSprite>();
		child("player_attachment", barrel);
		child("phillips_screw", pivot).AddComponent<tk2dSprite>();
		worlds_common_cannon script = go.AddComponent<worlds_common_cannon>();
		script.m_prefab_fuse_particle_system = particles(l, "fuse");
		script.m_prefab_blast_cloud_particle = particles(l, "blast_cloud");
		return script;
	}

	// The gameplay camera under the level manager, with the HUD, the pause menu and the fade in front of it.
	static GameObject hud(level l, GameObject manager)
	{
		// The manager root sits at the origin, so the camera ends up at z -200 in world space.
		GameObject camera = child("camera", manager, new Vector3(0f, 0f, -200f));
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<common_script_camera>();
		worlds_common_camera camera_script = camera.AddComponent<worlds_common_camera>();
		// One unit in front of the camera along its local z.
		GameObject fade = child("fade", camera, new Vector3(0f, 0f, 1f));
		fade.AddComponent<MeshRenderer>();
		camera_script.m_fade_primitive = fade.transform;
		// The fps counter is kept inactive.
		child("fps_count", camera).SetActive(false);

		// The HUD sits 100 in front of the camera, at local x 384 and y 36.
		GameObject hud = child("hud", camera, new Vector3(384f, 36f, 100f));
		GameObject coin = child("coin", hud, new Vector3(200f, 0f, 0f));
		child("text", coin).AddComponent<tk2dTextMesh>();
		coin.AddComponent<worlds_common_hud_score_text>();
		GameObject pause = child("pause_button", hud, new Vector3(330f, 0f, -1f));
		pause.AddComponent<tk2dSprite>();
		pause.AddComponent<BoxCollider>().size = new Vector3(70f, 70f, 50f);
		pause.AddComponent<tk2dButton>();
		pause.AddComponent<sound_player>();
		pause.AddComponent<worlds_common_script_hud_button_pause>();
		worlds_common_script_hud hud_script = hud.AddComponent<worlds_common_script_hud>();
		hud_script.m_mask_object = child("progress_mask", l.prefabs);
		GameObject[] stars = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Stars at local x -244, -204 and -164, each with its own explosion particle system on
			// the same object.
			stars[i] = child("star_" + i, hud, new Vector3(-244f + 40f * i, 0f, -1f));
			stars[i].AddComponent<tk2dSprite>();
			stars[i].AddComponent<sound_player>();
			stars[i].AddComponent<worlds_common_hud_star>().m_star_exploding = stars[i].AddComponent<ParticleSystem>();
		}
		hud_script.m_star1 = stars[0];
		hud_script.m_star2 = stars[1];
		hud_script.m_star3 = stars[2];
		// The heart prefab under prefabs, which the hearts script copies into the HUD.
		GameObject heart = child("heart", l.prefabs);
		heart.AddComponent<tk2dSprite>();
		child("hearts", hud).AddComponent<worlds_common_script_hud_hearts>().m_prefabs_hud_heart = heart;

		GameObject bar = child("scrollbar", hud, new Vector3(-330f, 0f, -1f));
		bar.AddComponent<sound_player>();
		l.scrollbar = bar.AddComponent<worlds_common_script_hud_scrollbar>();
		// The lives slot takes the button script itself; the other three take each object's
		// tk2dButton.
		l.scrollbar.m_powerup_button_script_lives = powerup_button("lives", bar, 0);
		l.scrollbar.m_power_up_button_script_auto_pilot = powerup_button("auto_pilot", bar, 1).GetComponent<tk2dButton>();
		l.scrollbar.m_power_up_button_script_magnet = powerup_button("magnet", bar, 2).GetComponent<tk2dButton>();
		l.scrollbar.m_power_up_button_script_bomb = powerup_button("bomb", bar, 3).GetComponent<tk2dButton>();
		// The power-up prefabs hang under prefabs.
		l.scrollbar.m_life_powerup = child("powerup_life", l.prefabs);
		l.scrollbar.m_autopilot_powerup = child("powerup_auto_pilot", l.prefabs);
		l.scrollbar.m_magnet_powerup = child("powerup_magnet", l.prefabs);
		l.scrollbar.m_bomb_powerup = child("powerup_bomb", l.prefabs);
		l.scrollbar.m_disco_powerup = child("powerup_disco", l.prefabs);

		GameObject pause_menu = child("pause_menu", camera);
		GameObject skrim = child("skrim", pause_menu);
		skrim.AddComponent<MeshRenderer>();
		worlds_common_script_pause_menu menu = pause_menu.AddComponent<worlds_common_script_pause_menu>();
		menu.m_skrim_primitive = skrim.transform;
		// The settings panel is a prefab from pause_panel, not built under the camera.
		menu.m_settings_menu = pause_panel(l);
		return camera;
	}

	static worlds_common_script_scrolling_powerup_button powerup_button(string name, GameObject bar, int slot)
	{
		// Slots sit 96 apart: x 0, 96, 192 and 288 for slots 0 to 3.
		GameObject go = child(name, bar, new Vector3(96f * slot, 0f, 0f));
		go.AddComponent<tk2dSprite>();
		go.AddComponent<BoxCollider>().size = new Vector3(80f, 80f, 50f);
		go.AddComponent<tk2dButton>();
		worlds_common_script_scrolling_powerup_button script = go.AddComponent<worlds_common_script_scrolling_powerup_button>();
		script.m_owned_pill = child("owned", go);
		script.m_owned_number_text = child("number", script.m_owned_pill).AddComponent<tk2dTextMesh>();
		script.m_add_more_pill = child("add_more", go);
		script.m_add_more_pill.AddComponent<tk2dSprite>();
		return script;
	}

	// The pause menu's panel prefab: bug report, sound, map and resume buttons, a close button and the title.
	static GameObject pause_panel(level l)
	{
		// The five buttons sit 100 apart, from y -200 to 200.
		GameObject panel = child("pause_panel", l.prefabs);
		panel.AddComponent<sound_player>();
		worlds_common_script_pause_menu_updated script = panel.AddComponent<worlds_common_script_pause_menu_updated>();
		script.button_bug = panel_button("bug", panel, -200f);
		script.button_sound_toggle = panel_button("sound", panel, -100f);
		script.button_map_screen = panel_button("map", panel, 0f);
		script.button_resume = panel_button("resume", panel, 100f);
		script.button_x = panel_button("x", panel, 200f);
		script.m_sound_inactive = child("sound_inactive", panel);
		script.textmesh_title_script = child("title", panel).AddComponent<tk2dTextMesh>();
		return panel;
	}

	static tk2dButton panel_button(string name, GameObject panel, float y)
	{
		// Each button has a 300 by 80 collider and a text child.
		GameObject go = child(name, panel, new Vector3(0f, y, -1f));
		go.AddComponent<BoxCollider>().size = new Vector3(300f, 80f, 50f);
		child("text", go).AddComponent<tk2dTextMesh>();
		return go.AddComponent<tk2dButton>();
	}

	static GameObject foreground()
	{
		GameObject go = root("foregrounds");
		worlds_common_script_foregrounds script = go.AddComponent<worlds_common_script_foregrounds>();
		Transform[] layers = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			// Layers are named foreground_1 to foreground_3 and handed to the script in that
			// order.
			GameObject layer = child("foreground_" + (i + 1), go);
			layer.AddComponent<MeshRenderer>();
			layer.AddComponent<worlds_common_script_foreground>();
			layers[i] = layer.transform;
		}
		script.m_foreground_1 = layers[0];
		script.m_foreground_2 = layers[1];
		script.m_foreground_3 = layers[2];
		return go;
	}
}
