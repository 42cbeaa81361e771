/*
 * Drives power-ups through a built level. play_level loads the first level through
 * Engine.sceneLoader, which calls gameplay_scene.build and then add_prefabs to fill in what the
 * bar instantiates, and it leaves the kid seated in the start cannon. Tests add power-ups through
 * game_manager, press HUD buttons and the kid with game_host, and advance time with game_host.run
 * or run_until. enemy and pickup build extra objects inactive so their scripts wake with every
 * field set. Static flags and caches of the power-up scripts outlive a test, so Dispose clears
 * them.
 */
using System;
using UnityEngine;
using Xunit;

// Power-ups in a level (gameplay_scene), used from the HUD's power-up bar or picked up, as a player uses them.
// Physics is not simulated: the triggers it would raise are delivered through the engine's message dispatch.
public class powerup_tests : IDisposable
{
	/// <summary>
	/// Set by the scene loader during play_level; kid and bar read through it and cannot be used
	/// before play_level has run.
	/// </summary>
	gameplay_scene.level m_level;

	public powerup_tests()
	{
		game_host.start();
		game_host.boot();
	}

	public void Dispose()
	{
		// The power-up scripts keep their active flags in statics that survive the level, so each
		// one is cleared here; otherwise the next test would start with a power-up already active.
		gameplay_scene.forget();
		Unibiller.test_reset();
		// The collected-power-up script caches the HUD coin transform in a private static field;
		// resetting it to null keeps the next test from starting with this level's transform.
		typeof(worlds_common_script_collected_powerup).GetField("ms_hud_coin_transform", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
		worlds_common_auto_pilot.sm_active = worlds_common_script_powerup_magnet.sm_active = false;
		worlds_common_script_powerup_bomb.sm_active = worlds_common_script_powerup_disco.sm_active = false;
	}

	worlds_common_player kid { get { return m_level.player; } }
	worlds_common_script_hud_scrollbar bar { get { return m_level.scrollbar; } }

	// The first level, with the power-up prefabs that the bar instantiates; the kid waits in the start cannon.
	void play_level()
	{
		game_manager.set_current_world(game_manager.game_worlds.BAMBOO);
		game_manager.set_current_level(game_manager.game_levels.ONE);
		// The loader runs inside the level load, so m_level and the prefabs exist only after
		// LoadLevel and the frame that follows.
		Engine.sceneLoader = name =>
		{
			m_level = gameplay_scene.build();
			add_prefabs(m_level);
		};
		Application.LoadLevel("world_1_level_1");
		Engine.RunFrame();
		// Sending the start cannon's collider to the kid is what seats it. run_until then waits
		// for IN_CANNON, and the extra half second runs more frames before any test presses
		// anything.
		kid.gameObject.SendMessage("OnTriggerEnter", m_level.start_cannon.collider);
		Assert.True(game_host.run_until(() => kid.get_player_state() == worlds_common_player.player_state.IN_CANNON), "the kid is not in the cannon");
		game_host.run(0.5f);
	}

	// The bar's power-up prefabs and the count-down each timed button shows.
	static void add_prefabs(gameplay_scene.level l)
	{
		worlds_common_script_hud_scrollbar s = l.scrollbar;
		// Each of the three timed buttons gets a powerup_timer child holding the timer script and
		// a "time" text mesh. It starts hidden, and the auto-pilot test checks that it is shown
		// while the power-up counts down.
		foreach (tk2dButton button in new[] { s.m_power_up_button_script_auto_pilot, s.m_power_up_button_script_magnet, s.m_power_up_button_script_bomb })
		{
			worlds_common_script_scrolling_powerup_button script = button.GetComponent<worlds_common_script_scrolling_powerup_button>();
			script.m_powerup_timer = part("powerup_timer", button.gameObject);
			script.m_powerup_timer.SetActive(false);
			script.m_powerup_timer.AddComponent<worlds_common_script_powerup_timer>().m_time_text = part("time", script.m_powerup_timer).AddComponent<tk2dTextMesh>();
		}

		s.m_autopilot_powerup.AddComponent<sound_player>();
		worlds_common_auto_pilot auto_pilot = s.m_autopilot_powerup.AddComponent<worlds_common_auto_pilot>();
		auto_pilot.m_line_segment_object = part("auto_pilot_line", l.prefabs);
		auto_pilot.m_line_segment_object.AddComponent<worlds_common_auto_pilot_line>().m_dash_object = part("dash", l.prefabs);
		auto_pilot.m_bullseye_object = part("bullseye", l.prefabs);

		s.m_magnet_powerup.AddComponent<sound_player>();
		// The magnet's field is a trigger sphere; the magnet test sends OnTriggerEnter to it with
		// a coin's collider.
		s.m_magnet_powerup.AddComponent<SphereCollider>().isTrigger = true;
		GameObject bolt = part("bolt", l.prefabs);
		bolt.AddComponent<tk2dSprite>();
		bolt.AddComponent<worlds_common_script_powerup_magnet_bolt>();
		s.m_magnet_powerup.AddComponent<worlds_common_script_powerup_magnet>().m_bolt_object = bolt;

		GameObject bomb = s.m_bomb_powerup;
		bomb.AddComponent<sound_player>();
		bomb.AddComponent<MeshRenderer>();
		bomb.AddComponent<Rigidbody>();
		bomb.AddComponent<SphereCollider>().enabled = false;
		part("InnerFlame", bomb);
		part("worlds_common_particles_cannon_fuse_flame", bomb);
		bomb.AddComponent<worlds_common_script_powerup_bomb>().m_explosion = part("explosion", l.prefabs);

		// The bar instantiates this button prefab, and its clones are named
		// "scrolling_powerup_button(Clone)", which the tutorial test looks for. The 80 by 80 box
		// collider gives a press somewhere to land.
		GameObject button_prefab = part("scrolling_powerup_button", l.prefabs);
		button_prefab.AddComponent<tk2dSprite>();
		button_prefab.AddComponent<BoxCollider>().size = new Vector3(80f, 80f, 50f);
		button_prefab.AddComponent<tk2dButton>();
		worlds_common_script_scrolling_powerup_button button_script = button_prefab.AddComponent<worlds_common_script_scrolling_powerup_button>();
		button_script.m_owned_pill = part("owned", button_prefab);
		button_script.m_owned_number_text = part("number", button_script.m_owned_pill).AddComponent<tk2dTextMesh>();
		s.m_scrolling_powerup_button_prefab = button_prefab;
		// Icons in the order auto-pilot, magnet, bomb, the same order as the three timed buttons
		// above.
		s.m_icons = new[] { part("icon_auto_pilot", l.prefabs), part("icon_magnet", l.prefabs), part("icon_bomb", l.prefabs) };

		GameObject disco = s.m_disco_powerup;
		disco.AddComponent<sound_player>();
		worlds_common_script_powerup_disco disco_script = disco.AddComponent<worlds_common_script_powerup_disco>();
		disco_script.m_motionguide = part("motionguide", disco).transform;
		disco_script.m_disco_ball = part("disco_ball", disco_script.m_motionguide.gameObject).transform;
		disco_script.m_lightbeams = part("lightbeams", disco_script.m_motionguide.gameObject).transform;
		part("beam", disco_script.m_lightbeams.gameObject).AddComponent<tk2dSprite>();
		disco_script.m_disco_light = part("disco_light", l.prefabs);
		disco_script.m_twinkle_prefab = part("twinkle", l.prefabs);
	}

	/// <summary>
	/// Makes an empty named child at its parent's origin. The scripts and tests find these children
	/// by name, so the names matter.
	/// </summary>
	static GameObject part(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		return go;
	}

	static int owned(game_data_manager.power_ups powerup)
	{
		return game_manager.get_num_power_ups_remaining(powerup);
	}

	static worlds_common_script_scrolling_powerup_button button_of(tk2dButton button)
	{
		return button.GetComponent<worlds_common_script_scrolling_powerup_button>();
	}

	// An enemy of the level near the kid; the activation volume reaching it wakes it.
	worlds_common_ai_enemy enemy(string name, bool woken)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.transform.position = kid.transform.position + new Vector3(150f, 150f, 0f);
		go.AddComponent<tk2dAnimatedSprite>();
		go.AddComponent<MeshRenderer>();
		go.AddComponent<BoxCollider>().size = new Vector3(80f, 80f, 50f);
		go.AddComponent<Rigidbody>();
		go.AddComponent<ConstantForce>();
		go.AddComponent<sound_player>();
		worlds_common_ai_enemy script = go.AddComponent<worlds_common_ai_enemy>();
		script.m_movement_paths = new System.Collections.Generic.List<GoDummyPath>();
		script.m_idle_weight = 1f;
		go.SetActive(true);
		if (woken)
			go.SendMessage("OnTriggerEnter", GameObject.Find("object_activation_collider").collider);
		return script;
	}

	// A power-up to pick up in the level, near the kid.
	worlds_common_script_collected_powerup pickup(game_data_manager.power_ups powerup)
	{
		// Built inactive like enemy, 100 units above the kid. The frame run after waking lets the
		// pickup's scripts start. If the pickup removes itself in that frame, the returned script
		// compares equal to null under Unity's destroyed-object equality, which the tutorial test
		// uses.
		GameObject go = new GameObject("pickup_" + powerup);
		go.SetActive(false);
		go.transform.position = kid.transform.position + new Vector3(0f, 100f, 0f);
		go.AddComponent<MeshRenderer>();
		go.AddComponent<SphereCollider>().isTrigger = true;
		go.AddComponent<sound_player>();
		part("sprite", go).AddComponent<MeshRenderer>();
		worlds_common_script_collected_powerup script = go.AddComponent<worlds_common_script_collected_powerup>();
		script.m_powerup = powerup;
		go.SetActive(true);
		Engine.RunFrame();
		return script;
	}

	[Fact]
	public void the_bars_auto_pilot_flies_the_kid_to_the_next_cannon_and_uses_one_for_good()
	{
		// Added before play_level, so the bar's owned count reads "2" from the start.
		game_manager.add_power_ups(game_data_manager.power_ups.AUTO_PILOT, 2);
		play_level();
		worlds_common_script_scrolling_powerup_button button = button_of(bar.m_power_up_button_script_auto_pilot);
		Assert.Equal("2", button.m_owned_number_text.text);

		// The press spends one at once, so the count is 1 in game_manager and on the label before
		// any flight.
		game_host.press(button);
		Assert.True(worlds_common_auto_pilot.sm_active, "the auto-pilot did not start");
		Assert.Equal(1, owned(game_data_manager.power_ups.AUTO_PILOT));
		Assert.Equal("1", button.m_owned_number_text.text);
		game_host.run(0.5f);
		Assert.True(button.m_powerup_timer.activeSelf, "the button does not count the auto-pilot down");
		// Pressing the kid fires it from the cannon; the auto-pilot must then bring it into the
		// level's next cannon within the run_until limit.
		game_host.press(kid);
		Assert.True(game_host.run_until(() => kid.attached_cannon == m_level.cannon, 120), "the kid was not flown to the next cannon");
		game_host.run(worlds_common_auto_pilot.LIFETIME);
		Assert.False(worlds_common_auto_pilot.sm_active, "the auto-pilot did not end");
		game_host.press(kid);	// in flight the bar's power-ups wait for the next cannon
		// Moving the kid 300 units up takes it away from the cannon, so it is still FLYING while
		// the bar is checked.
		kid.transform.position += new Vector3(0f, 300f, 0f);
		game_host.run(0.2f);
		Assert.Equal(worlds_common_player.player_state.FLYING, kid.get_player_state());
		Assert.False(bar.m_power_up_button_script_auto_pilot.enabled, "the auto-pilot can be pressed in flight");
		game_host.press(button);
		Assert.False(worlds_common_auto_pilot.sm_active);
		game_host.no_script_errors();

		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))	// the phone sends the game to the background
			go.SendMessage("OnApplicationPause", true, SendMessageOptions.DontRequireReceiver);
		// After the pause message reaches every object, a restart that keeps the saved preferences
		// still shows 1, so the spent auto-pilot was saved.
		store_tests.start_again_on_this_device();
		Assert.Equal(1, owned(game_data_manager.power_ups.AUTO_PILOT));
	}

	// With none owned, the button offers to buy some; billing answers unpaid: nothing is given or started, and closing the
	// offer gives the game back.
	[Fact]
	public void a_power_up_with_none_owned_offers_to_buy_and_an_unpaid_purchase_gives_nothing()
	{
		// No magnet is added in this test, so the count is 0 and the press opens the purchase
		// dialogue instead of a magnet.
		play_level();
		game_host.press(button_of(bar.m_power_up_button_script_magnet));
		menus_common_script_purchase_dialogue offer = UnityEngine.Object.FindObjectOfType<menus_common_script_purchase_dialogue>();
		Assert.NotNull(offer);
		Assert.False(kid.m_is_listening_for_input);
		// No completed purchase is queued with billing, so this press buys nothing: the dialogue
		// stays open and the count stays 0.
		game_host.press(offer.button_1_button_script);
		game_host.run(0.5f);
		Assert.True(offer.gameObject.activeSelf);
		Assert.Equal(0, owned(game_data_manager.power_ups.MAGNET));

		game_host.press(offer.button_x_button_script);
		game_host.run(0.5f);
		// offer == null becomes true once the dialogue's object is destroyed, under Unity's
		// overloaded equality.
		Assert.True(offer == null, "the offer did not close");
		Assert.False(worlds_common_script_powerup_magnet.sm_active);
		Assert.Equal(0, owned(game_data_manager.power_ups.MAGNET));
		// After closing, the time scale is 1 and the kid listens again, and the press that follows
		// launches it.
		Assert.Equal(1f, Time.timeScale);
		Assert.True(kid.m_is_listening_for_input);
		game_host.press(kid);
		Assert.Equal(worlds_common_player.player_state.LAUNCHING, kid.get_player_state());
		game_host.no_script_errors();
	}

	// The magnet rides above the kid and pulls in the coins that enter its field, which are collected when they reach it.
	[Fact]
	public void the_magnet_pulls_in_coins_and_collects_them()
	{
		game_manager.add_power_ups(game_data_manager.power_ups.MAGNET, 1);
		play_level();
		game_host.press(button_of(bar.m_power_up_button_script_magnet));
		// Found by its clone name, the magnet must hang under the kid, and the one magnet owned is
		// spent.
		GameObject magnet = GameObject.Find("powerup_magnet(Clone)");
		Assert.Equal(kid.transform, magnet.transform.parent);
		Assert.Equal(0, owned(game_data_manager.power_ups.MAGNET));

		magnet.SendMessage("OnTriggerEnter", m_level.coin.collider);	// the coin enters the magnet's field
		// The coin's object is destroyed when the magnet collects it, and the collection adds 10
		// to the recent score.
		Assert.True(game_host.run_until(() => m_level.coin == null, 600), "the coin was not pulled in");
		Assert.Equal(10, game_manager.get_recent_score());
		game_host.run(worlds_common_script_powerup_magnet.LIFETIME);
		Assert.True(magnet == null, "the magnet did not end");
		game_host.no_script_errors();
	}

	// The bomb drops from the top of the screen and, reaching its middle, kills the enemies that are awake on screen (one
	// that the activation volume did not reach wakes as it comes into view) and spares one awake above the screen.
	[Fact]
	public void the_bomb_kills_the_awake_enemies_on_screen()
	{
		game_manager.add_power_ups(game_data_manager.power_ups.BOMB, 1);
		play_level();
		Camera view = common_script_camera.instance.camera;
		worlds_common_ai_enemy awake = enemy("sophia", true);
		worlds_common_ai_enemy seen = enemy("bobby", false);
		worlds_common_ai_enemy above = enemy("lucy", true);
		// This enemy sits at x 384, 100 units above the top edge of the camera's view, so it is
		// awake but off screen.
		above.transform.position = new Vector3(384f, view.ViewportToWorldPoint(new Vector3(0.5f, 1f, 0f)).y + 100f, 0f);
		game_host.run(0.2f);
		game_host.press(button_of(bar.m_power_up_button_script_bomb));
		GameObject bomb = GameObject.Find("powerup_bomb(Clone)");
		Assert.True(worlds_common_script_powerup_bomb.sm_active);
		// Placing the bomb at 45 percent of the screen height, just below the middle, saves
		// waiting for the drop.
		bomb.transform.position = view.ViewportToWorldPoint(new Vector3(0.5f, 0.45f, 0f));	// it falls
		game_host.run(0.2f);
		Assert.Equal(worlds_common_ai_enemy.enemy_state.DEATH, awake.current_state);
		Assert.Equal(worlds_common_ai_enemy.enemy_state.DEATH, seen.current_state);
		Assert.NotEqual(worlds_common_ai_enemy.enemy_state.DEATH, above.current_state);
		game_host.run(2.5f);
		Assert.True(bomb == null, "the bomb stayed");
		Assert.False(worlds_common_script_powerup_bomb.sm_active);
		game_host.no_script_errors();
	}

	// Dying with the last life offers lives; paying gives the hearts the level allows and the kid plays on.
	[Fact]
	public void lives_bought_at_the_last_death_bring_the_kid_back()
	{
		play_level();
		// Lives are set after the level loads, so the single life is the one the kill trigger
		// takes.
		game_manager.set_lives(1);
		game_host.press(kid);
		game_host.run(0.4f);
		// The kid, launched 0.4 seconds earlier, is delivered to the level's kill trigger, which
		// costs the last life.
		m_level.kill_trigger.gameObject.SendMessage("OnTriggerEnter", kid.collider);
		Assert.True(game_host.run_until(() => GameObject.Find("lives_price_text") != null, 600), "no lives were offered");
		// Queued before the press, so billing completes the lives purchase that the press starts.
		Unibiller.test_complete_next_purchase();
		game_host.press(GameObject.Find("menus_common_prefab_purchase_lives_simple(Clone)").GetComponent<tk2dButton>());
		Assert.True(game_host.run_until(() => kid.get_player_state() == worlds_common_player.player_state.IN_CANNON, 600), "the kid did not come back");
		// The lives bought equal the hearts that the level's HUD has unlocked.
		Assert.Equal(game_manager.current_level_manager.hud_hearts_script.hearts_unlocked, game_manager.get_lives());
		game_host.no_script_errors();
	}

	// The first auto-pilot picked up teaches it: it flies to its button, a dialog tells of it and the button shown there
	// starts it, free. Once taught, a picked-up auto-pilot is no more.
	[Fact]
	public void a_picked_up_power_up_teaches_itself_once_and_runs_free()
	{
		play_level();
		worlds_common_script_collected_powerup powerup = pickup(game_data_manager.power_ups.AUTO_PILOT);
		powerup.gameObject.SendMessage("OnTriggerEnter", kid.collider);	// the kid passes through it
		// The tutorial shows a clone of the bar's button prefab. Input is off while it is up, and
		// the tutorial is already recorded as done.
		Assert.True(game_host.run_until(() => GameObject.Find("scrolling_powerup_button(Clone)") != null, 300), "the tutorial did not show");
		Assert.False(kid.m_is_listening_for_input);
		Assert.True(game_manager.instance.has_completed_tutorial(game_data_manager.tutorial_types.POWERUP_AUTO_PILOT));

		// The tutorial's button starts the auto-pilot without touching the owned count, which
		// stays 0, and the pickup is removed.
		game_host.press(GameObject.Find("scrolling_powerup_button(Clone)").GetComponent<tk2dButton>());
		Assert.True(worlds_common_auto_pilot.sm_active, "the taught auto-pilot did not start");
		Assert.True(powerup == null, "the picked-up power-up stayed");
		Assert.True(kid.m_is_listening_for_input);
		Assert.Equal(0, owned(game_data_manager.power_ups.AUTO_PILOT));
		// Once the tutorial is done, a new auto-pilot pickup removes itself in its first frame, so
		// pickup returns a destroyed script.
		Assert.True(pickup(game_data_manager.power_ups.AUTO_PILOT) == null, "a taught power-up was there to pick up");
		game_host.no_script_errors();
	}

	// A picked-up disco ball darkens the level and makes its enemies dance until it ends.
	[Fact]
	public void a_picked_up_disco_ball_makes_the_enemies_dance_for_a_while()
	{
		play_level();
		worlds_common_ai_enemy dancer = enemy("sophia", true);
		Transform background = GameObject.Find("background").transform;
		// The background's depth before the disco, used to check that it is pushed back and later
		// restored.
		float z = background.position.z;
		pickup(game_data_manager.power_ups.DISCO).gameObject.SendMessage("OnTriggerEnter", kid.collider);
		game_host.run(0.5f);
		Assert.True(worlds_common_script_powerup_disco.sm_active, "the disco did not start");
		Assert.True(dancer.forced_dance_time > 0f, "the enemy was not made to dance");
		Assert.True(background.position.z > z, "the background was not pushed back");

		game_host.run(worlds_common_script_powerup_disco.DANCE_TIME);
		Assert.False(worlds_common_script_powerup_disco.sm_active);
		Assert.Null(GameObject.Find("powerup_disco(Clone)"));
		Assert.Equal(z, background.position.z, 3);
		game_host.no_script_errors();
	}
}
