using System;
using UnityEngine;
using Xunit;

// Gameplay, from the level's start cannon to the results, as a player plays a level.
// Physics is not simulated: the kid moves by the Rigidbody velocity his own code gives him (fly), and the triggers the
// physics would raise are delivered through the engine's message dispatch (touch).
public class gameplay_tests : IDisposable
{
	/// <summary>
	/// Set only by the scene loader that play_level installs, so it is null until the level scene
	/// has loaded.
	/// </summary>
	gameplay_scene.level m_level;
	/// <summary>
	/// Set only when the results scene is loaded, so a non-null value shows that the level ended on
	/// the results.
	/// </summary>
	worlds_common_script_level_results_dialog m_results;

	/// <summary>
	/// xUnit makes a new instance for every test, so each test starts and boots the game afresh.
	/// </summary>
	public gameplay_tests()
	{
		game_host.start();
		game_host.boot();
	}

	public void Dispose()
	{
		// xUnit calls Dispose after every test; the scene is forgotten so the next test's boot
		// does not find this one's objects.
		gameplay_scene.forget();
	}

	/// <summary>
	/// Read through m_level each time, so it is only usable after play_level. It turns null, by
	/// Unity's comparison, once the kid's object is destroyed.
	/// </summary>
	worlds_common_player kid { get { return m_level.player; } }

	// What the level button does (the level chosen, its scene loaded), then the kid, placed on the start cannon, touches it.
	void play_level()
	{
		game_manager.set_current_world(game_manager.game_worlds.BAMBOO);
		game_manager.set_current_level(game_manager.game_levels.ONE);
		// The loader is replaced before the load so that loading builds the test level. The
		// results scene's name is handled too, because the level loads it by itself when it ends.
		Engine.sceneLoader = name =>
		{
			if (name == "world_1_level_1") m_level = gameplay_scene.build();
			if (name == "level_results_scene_1") m_results = gameplay_scene.build_results();
		};
		Application.LoadLevel("world_1_level_1");
		// The load takes effect in the next frame, so m_level is only set after this frame has
		// run.
		Engine.RunFrame();
		touch(m_level.start_cannon);
	}

	// The physics' part: the kid's collider enters the object's trigger, or the object's enters the kid's.
	void touch(Component other)
	{
		kid.gameObject.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
		// touch is only used on cannons. Touching anything that does not take the kid in fails
		// here.
		Assert.True(game_host.run_until(() => kid.get_player_state() == worlds_common_player.player_state.IN_CANNON), "the kid is not in the cannon");
	}

	// The physics' part of a flight: the kid moves by his velocity (until the level is over).
	void fly(float seconds)
	{
		// One step is one 60 fps frame, e.g. 0.4 s is about 24 frames. The loop stops early when
		// the kid is destroyed at the level's end.
		for (float t = 0f; t < seconds && kid != null; t += 1f / 60f)
		{
			// While he is kinematic (in a cannon), scripts move him, so his velocity is not
			// applied.
			if (!kid.rigidbody.isKinematic)
				kid.transform.position += kid.rigidbody.velocity / 60f;
			Engine.RunFrame();
		}
	}

	string[] results_texts()
	{
		return Array.ConvertAll(m_results.GetComponentsInChildren<tk2dTextMesh>(), t => t.text);
	}

	int stars_shown()
	{
		// A star counts as shown once it sits at its local origin.
		return Array.FindAll(m_results.m_stars, star => star.localPosition == Vector3.zero).Length;
	}

	[Fact]
	public void a_level_is_played_from_the_start_cannon_to_the_results()
	{
		play_level();
		Assert.Equal(m_level.start_cannon, kid.attached_cannon);
		// A new game starts with 3 lives.
		Assert.Equal(3, game_manager.get_lives());

		game_host.press(kid);
		Assert.Equal(worlds_common_player.player_state.LAUNCHING, kid.get_player_state());
		fly(0.4f);
		Assert.Equal(worlds_common_player.player_state.FLYING, kid.get_player_state());
		// The trigger goes to the coin, not the kid, with the kid's collider.
		m_level.coin.gameObject.SendMessage("OnTriggerEnter", kid.collider);	// the kid passes through the coin
		fly(0.4f);
		touch(m_level.cannon);
		Assert.Equal(m_level.cannon, kid.attached_cannon);
		// The coin is only gone some frames after it is touched, so it is checked after a second
		// in the cannon.
		game_host.run(1f);
		Assert.True(m_level.coin == null, "the coin was not collected");
		// One coin is worth 10.
		Assert.Equal(10, game_manager.get_recent_score());
		Assert.Equal("10", m_level.manager.hud_coin.transform.Find("text").GetComponent<tk2dTextMesh>().text);
		Assert.True(Camera.main.transform.position.y > m_level.cannon.transform.position.y - 400f, "the camera did not follow the kid");

		game_host.press(kid);
		fly(0.4f);
		// Gravity is not simulated, so the fall is set by hand: at -600 he drops 10 units a frame.
		kid.rigidbody.velocity = new Vector3(0f, -600f, 0f);	// gravity turns him round: he missed
		fly(0.2f);
		Assert.Equal(worlds_common_player.player_state.FALLING, kid.get_player_state());
		m_level.kill_trigger.gameObject.SendMessage("OnTriggerEnter", kid.collider);	// he falls into the kill trigger
		Assert.Equal(worlds_common_player.player_state.DEAD, kid.get_player_state());
		// He comes back in the last cannon reached, not the start cannon.
		Assert.True(game_host.run_until(() => kid.get_player_state() == worlds_common_player.player_state.IN_CANNON, 600), "the kid did not respawn");
		Assert.Equal(m_level.cannon, kid.attached_cannon);
		// Dying costs a life: 3 becomes 2, on the HUD too.
		Assert.Equal(2, game_manager.get_lives());
		Assert.Equal("2", m_level.manager.hud_lives_script.m_owned_number_text.text);

		game_host.press(kid);
		fly(0.8f);
		touch(m_level.final_cannon);
		Assert.True(m_level.khan.has_event_started);
		Assert.True(game_host.run_until(() => kid.get_player_state() == worlds_common_player.player_state.LAUNCHING, 600), "Khan did not launch the kid");
		// Khan's launch ends the level. The flight runs until the kid is destroyed, which stops
		// fly, and the results scene is loaded.
		fly(10f);
		Assert.NotNull(m_results);
		// Time for the results to count up and place their stars.
		game_host.run(5f);
		Assert.Contains(locale.SCORE_LOCALIZED + " :   10", results_texts());
		Assert.Contains("1 / 30", results_texts());
		// 10 of the level's 650 is far below 55%, so one star, as the theory below expects.
		Assert.Equal(1, stars_shown());
		// Finishing level one unlocks level two.
		Assert.Equal(game_manager.game_levels.TWO, game_manager.get_highest_level());
		Assert.Equal(10, game_manager.get_best_score_for_level(game_manager.game_worlds.BAMBOO, game_manager.game_levels.ONE));
		game_host.press(m_results.button_1_button_script);
		Assert.Equal("world_select_map", game_manager.level_for_loading_scene);
		// Each test ends by requiring that no script logged an error.
		game_host.no_script_errors();
	}

	// The results' stars: one for any score, even none, two above 55% of the level's best possible score, three above 96%.
	[Theory]
	[InlineData(0, 1)]
	[InlineData(357, 1)]
	[InlineData(358, 2)]
	[InlineData(624, 2)]
	[InlineData(625, 3)]
	public void the_results_give_stars_by_the_share_of_the_best_possible_score(int score, int stars)
	{
		game_manager.set_current_world(game_manager.game_worlds.BAMBOO);
		game_manager.set_current_level(game_manager.game_levels.ONE);
		// Cleared first, so the recent score is exactly the test's score.
		game_manager.instance.clear_recent_score();
		game_manager.instance.add_to_recent_score(constants.SCORE_TYPE.COINS, score);
		// The limits hang on this maximum. 55% of 650 is 357.5, so 357 gives one star and 358
		// gives two. 96% is 624, so 624 gives two and only 625 gives three: "above" is strict.
		Assert.Equal(650, game_manager.get_max_score(game_manager.game_worlds.BAMBOO, game_manager.game_levels.ONE));
		m_results = gameplay_scene.build_results();
		// Time for the stars' animation to end in place.
		game_host.run(6f);
		Assert.Equal(stars, stars_shown());
		game_host.no_script_errors();
	}

	// Dying with the last life offers lives; refusing them ends the game: back to the map with the lives refilled.
	[Fact]
	public void the_game_is_over_when_the_last_life_is_lost_and_no_lives_are_bought()
	{
		play_level();
		// Set after play_level, so the next death is the last life.
		game_manager.set_lives(1);
		game_host.press(kid);
		fly(0.2f);
		kid.rigidbody.velocity = new Vector3(0f, -600f, 0f);	// he missed and falls into the kill trigger
		fly(0.2f);
		m_level.kill_trigger.gameObject.SendMessage("OnTriggerEnter", kid.collider);
		Assert.True(game_host.run_until(() => GameObject.Find("lives_price_text") != null, 600), "no lives were offered");
		Assert.Equal(0, game_manager.get_lives());
		Assert.Equal(worlds_common_player.player_state.DEAD, kid.get_player_state());

		// button_1 of the lives offer refuses it.
		game_host.press(UnityEngine.Object.FindObjectOfType<menus_common_lives_dialogue>().transform.Find("button_1").GetComponent<tk2dButton>());
		Assert.Equal("loading_scene", Application.loadedLevelName);
		Assert.Equal("world_select_map", game_manager.level_for_loading_scene);
		// The lives are refilled to 3, and time runs again after the offer.
		Assert.Equal(3, game_manager.get_lives());
		Assert.Equal(1f, Time.timeScale);
		game_host.no_script_errors();
	}

	// The pause button stops the game (time scale 0, touches ignored) under the pause menu; resume plays on.
	[Fact]
	public void pause_freezes_play_until_resumed()
	{
		play_level();
		game_host.press(m_level.manager.hud_pause_button_script);
		// Pausing sets the time scale to 0.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(m_level.manager.pause_menu_script.m_paused);
		worlds_common_script_pause_menu_updated menu = UnityEngine.Object.FindObjectOfType<worlds_common_script_pause_menu_updated>();
		Assert.NotNull(menu);
		// A press while paused must not launch him.
		game_host.press(kid);
		Assert.Equal(worlds_common_player.player_state.IN_CANNON, kid.get_player_state());

		game_host.press(menu.button_resume);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(m_level.manager.pause_menu_script.m_paused);
		game_host.press(kid);
		Assert.Equal(worlds_common_player.player_state.LAUNCHING, kid.get_player_state());
		game_host.no_script_errors();
	}

	// A coin run: reaching its cannon makes the run's coins flash for its life time, then they vanish. A cannon cloned
	// from the run's cannon starts the original's run.
	[Fact]
	public void a_cloned_coin_run_cannon_starts_the_original_run()
	{
		play_level();
		GameObject group = new GameObject("coin_run_group");
		GameObject coin = new GameObject("coin");
		coin.tag = "coin";
		coin.transform.parent = group.transform;
		// Four vertices and no colours: after the flash, four colours show that the run coloured
		// each vertex.
		Mesh mesh = coin.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new Vector3[4] };
		worlds_common_script_coin_run original = coin_run(group, null);
		// The clone only refers to the original; the trigger below goes to the clone alone.
		worlds_common_script_coin_run clone = coin_run(group, original.gameObject);

		clone.gameObject.SendMessage("OnTriggerEnter", kid.collider);	// the kid reaches the cloned cannon
		game_host.run(0.5f);
		Assert.Equal(4, mesh.colors.Length);
		game_host.run(original.m_life_time);
		// Unity's comparison makes a destroyed object equal null.
		Assert.True(group == null, "the run's coins did not vanish");
		game_host.no_script_errors();
	}

	static worlds_common_script_coin_run coin_run(GameObject group, GameObject original)
	{
		GameObject cannon = new GameObject("coin_run_cannon");
		// Kept inactive until its fields are set, so Awake and OnEnable, which Unity runs on
		// activation, see them.
		cannon.SetActive(false);
		cannon.AddComponent<BoxCollider>().isTrigger = true;
		worlds_common_script_coin_run run = cannon.AddComponent<worlds_common_script_coin_run>();
		run.m_life_time = 2f;
		run.m_coin_run_groups = new System.Collections.Generic.List<GameObject> { group };
		run.m_original_coin_run_cannon = original;
		cannon.SetActive(true);
		return run;
	}

	// A moving platform waits for the kid: its cannon stays put until he is in it, then carries him along its path.
	[Fact]
	public void a_moving_cannon_waits_for_the_kid_then_carries_him()
	{
		play_level();
		// Half a cannon spacing above the cannon, on the kid's way up.
		Vector3 start = m_level.cannon.transform.position + new Vector3(0f, gameplay_scene.CANNON_SPACING / 2f, 0f);
		worlds_common_cannon moving = gameplay_scene.add_moving_cannon(m_level, start, new Vector3(300f, 0f, 0f), 1f);
		// A second with the kid elsewhere: the cannon must not have moved.
		game_host.run(1f);
		Assert.Equal(start.x, moving.transform.position.x, 1);

		game_host.press(kid);
		fly(0.5f);
		touch(moving);
		// After the kid is in it, 1.5 s is enough for the 300-unit path, so it ends at its far
		// end.
		game_host.run(1.5f);
		Assert.Equal(start.x + 300f, moving.transform.position.x, 1);
		Assert.Equal(moving, kid.attached_cannon);
		// Within 100 of the cannon's end: he was carried with it.
		Assert.InRange(kid.transform.position.x, start.x + 200f, start.x + 400f);
		game_host.no_script_errors();
	}

	// The story: its opening's play button starts the first level; its closing comic plays through before a tap fades
	// out to the credits.
	[Fact]
	public void the_story_opens_on_the_first_level_and_closes_on_the_credits_after_the_comic()
	{
		main_camera();
		GameObject play = new GameObject("play_button");
		play.SetActive(false);
		play.AddComponent<BoxCollider>().size = new Vector3(300f, 100f, 50f);
		play.AddComponent<tk2dButton>();
		play.AddComponent<sound_player>();
		play.AddComponent<story_begin_screen_button_play>().text = new GameObject("tap_to_start").AddComponent<tk2dTextMesh>();
		play.SetActive(true);
		// Any level but one, to show that play sets the first level.
		game_manager.set_current_level(game_manager.game_levels.THREE);
		game_host.run(0.5f);
		game_host.press(play.GetComponent<tk2dButton>());
		Assert.Equal("world_1_level_1", game_manager.level_for_loading_scene);
		Assert.Equal(game_manager.game_levels.ONE, game_manager.get_current_level());

		Engine.RunFrame();	// the loading scene; later, after the last level, the closing comic
		main_camera();
		tk2dButton comic_button = story_end_comic();
		// A tap one second in is too early. The comic keeps playing and the scene does not change.
		game_host.run(1f);
		game_host.press(comic_button);
		game_host.run(3f);
		Assert.Equal("loading_scene", Application.loadedLevelName);
		// Only a tap after the comic has played through fades out to the credits.
		game_host.press(comic_button);
		Assert.True(game_host.run_until(() => Application.loadedLevelName == "credit_scene", 200), "the credits did not follow the comic");
		game_host.no_script_errors();
	}

	static void main_camera()
	{
		GameObject camera = new GameObject("Main Camera");
		// The tag makes this camera Camera.main.
		camera.tag = "MainCamera";
		// Behind the 2D objects at z 0.
		camera.transform.position = new Vector3(0f, 0f, -200f);
		camera.AddComponent<Camera>();
		camera.AddComponent<common_script_camera>();
	}

	// The closing comic: the two comics and their quads, hearts and glitters that stop when it greys out, the monkey's
	// hammer, the fade and the button.
	static tk2dButton story_end_comic()
	{
		GameObject comic = new GameObject("story_end");
		comic.SetActive(false);
		comic.AddComponent<sound_player>();
		menus_story_end_background_set_up script = comic.AddComponent<menus_story_end_background_set_up>();
		Transform part(string name, Transform parent)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent;
			go.AddComponent<MeshRenderer>();
			return go.transform;
		}
		script.m_top_comic = part("top_comic", comic.transform);
		part("heart", part("hearts", script.m_top_comic)).gameObject.AddComponent<menus_story_end_heart_movement>();
		part("glitter", part("glitters", script.m_top_comic)).gameObject.AddComponent<menus_story_end_glitter_shine>();
		script.m_quad = part("quad", comic.transform);
		script.m_bottom_comic = part("bottom_comic", comic.transform);
		script.m_bottom_comic_quad = part("bottom_comic_quad", comic.transform);
		script.m_fade_screen_quad = part("fade", comic.transform);
		Transform monkey = part("monkey", script.m_bottom_comic);
		monkey.gameObject.AddComponent<sound_player>();
		monkey.gameObject.AddComponent<menus_story_end_monkey_hammering>().smash_effect = part("smash", monkey);
		script.monkey_hammer_script = monkey.GetComponent<menus_story_end_monkey_hammering>();
		Transform button = part("continue", comic.transform);
		button.position = new Vector3(384f, 100f, 0f);
		button.gameObject.AddComponent<BoxCollider>().size = new Vector3(300f, 100f, 50f);
		script.m_button_script = button.gameObject.AddComponent<tk2dButton>();
		// Activated only after every reference is set, so its scripts start with them.
		comic.SetActive(true);
		return script.m_button_script;
	}
}
