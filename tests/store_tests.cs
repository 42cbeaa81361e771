/*
 * Exercises the map store and billing. The constructor boots and builds a bare map with open_map,
 * and open_store_at opens the store and returns the row nearest the screen centre. Tests queue a
 * completed purchase with Unibiller.test_complete_next_purchase before pressing when payment
 * should succeed. start_again_on_this_device reboots while keeping the preferences directory, so
 * saved grants can be checked after a restart. Dispose clears queued purchases and resets the
 * engine.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The map store, purchases through billing, restoring purchases.
public class store_tests : IDisposable
{
	public store_tests()
	{
		game_host.start();
		game_host.boot();
		open_map();
	}

	public void Dispose()
	{
		Unibiller.test_reset();
		Engine.Reset();
	}

	// The map scene's objects that the map script and the store button look up (the boot destroys its own camera).
	// A daily gift button, when given, wakes with the map: the two find each other as the scene loads.
	internal static void open_map(GameObject daily_gift = null)
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0f, 0f, -200f);
		camera.AddComponent<Camera>();
		camera.AddComponent<common_script_camera>();
		foreach (string name in new[] { "map_hud_bar", "map_energy", "map_stars", "facebook_button", "level_indicator" })
			new GameObject(name);
		GameObject skrim = new GameObject("skrim");
		skrim.AddComponent<MeshRenderer>();
		skrim.AddComponent<common_script_skrim>().m_camera = new GameObject("skrim_camera").AddComponent<Camera>();
		GameObject map = new GameObject("map");
		map.SetActive(false);
		new GameObject("player_icon").transform.parent = map.transform;
		map.AddComponent<menus_world_select_map_script>();
		if (daily_gift != null)
		{
			daily_gift.transform.parent = map.transform;
			daily_gift.SetActive(true);
		}
		map.SetActive(true);

		GameObject store_button = new GameObject("store_button");
		store_button.transform.position = new Vector3(700f, 60f, -10f);
		store_button.AddComponent<BoxCollider>().size = new Vector3(100f, 100f, 50f);
		store_button.AddComponent<tk2dButton>();
		store_button.AddComponent<sound_player>().m_clip_name = sound_player.sound_clip.button_press;
		store_button.AddComponent<menus_map_store_scripts_button>();
		Engine.RunFrame();
	}

	// Opens the store from the map's button, picks a tab and gives the row in front of the player (the tab's first: no left arrow).
	internal static menus_common_script_purchase_dialogue open_store_at(string tab)
	{
		game_host.press(GameObject.Find("store_button").GetComponent<tk2dButton>());
		Assert.NotNull(GameObject.Find("map_store_dialogue"));
		// The store opens on the power-up tab, so only the other tabs need their button pressed.
		if (tab != "powerup_tab")
			game_host.press(GameObject.Find(tab).GetComponent<tk2dButton>());
		game_host.run(1f);
		// A hidden left arrow means the store is at its first row. The row returned is the
		// dialogue whose x is nearest the screen centre, the one in view.
		Assert.False(GameObject.Find("left_arrow").renderer.enabled);
		float centre = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0f)).x;
		return UnityEngine.Object.FindObjectsOfType(typeof(menus_common_script_purchase_dialogue)).Cast<menus_common_script_purchase_dialogue>()
			.OrderBy(row => Mathf.Abs(row.transform.position.x - centre)).First();
	}

	static string title(Component row)
	{
		return row.transform.Find("text_title").GetComponent<tk2dTextMesh>().text;
	}

	// The next start of the game on this device, after the process ended without a word (no quit, no pause).
	internal static void start_again_on_this_device()
	{
		// Reads PLAYERPREFS_DIR before game_host.start and sets it back afterwards, so the boot
		// reads the preferences saved so far. The restore test skips this and starts from empty
		// preferences.
		string prefs = Environment.GetEnvironmentVariable("PLAYERPREFS_DIR");
		game_host.start();
		Environment.SetEnvironmentVariable("PLAYERPREFS_DIR", prefs);
		game_host.boot();
	}

	[Fact]
	public void a_paid_skin_from_the_store_is_granted_equipped_and_saved()
	{
		menus_common_script_purchase_dialogue row = open_store_at("skin_tab");
		// The skin tab's first row is the BUNNYFULL skin, titled from the active locale table.
		Assert.Equal(locale.SKIN_NAMES[(int)constants.skins.BUNNYFULL], title(row));
		Unibiller.test_complete_next_purchase();
		// With a completed purchase queued, the skin is owned and equipped at once and the row
		// stays open.
		game_host.press(row.button_1_button_script);
		game_host.run(0.5f);

		Assert.True(game_manager.skin_owned(constants.skins.BUNNYFULL));
		Assert.Equal(constants.skins.BUNNYFULL, game_manager.skin_equipped);
		Assert.True(row.gameObject.activeSelf);
		game_host.no_script_errors();

		// A restart that keeps the preferences still owns the skin, so the grant was saved.
		start_again_on_this_device();
		Assert.True(game_manager.skin_owned(constants.skins.BUNNYFULL));
	}

	[Fact]
	public void a_cancelled_purchase_grants_nothing_and_paying_after_it_grants_once()
	{
		menus_common_script_purchase_dialogue row = open_store_at("powerup_tab");
		Assert.Equal(locale.POWERUP_NAMES[(int)game_data_manager.power_ups.AUTO_PILOT], title(row));
		int bullseyes = count(game_data_manager.power_ups.AUTO_PILOT);
		// No purchase is queued, so this press buys nothing: the count is unchanged and the row
		// stays open.
		game_host.press(row.button_1_button_script);
		game_host.run(0.5f);
		Assert.Equal(bullseyes, count(game_data_manager.power_ups.AUTO_PILOT));
		Assert.True(row.gameObject.activeSelf);

		Unibiller.test_complete_next_purchase();
		game_host.press(row.button_1_button_script);
		game_host.run(0.5f);
		// Paying after the cancel adds MAP_PURCHASE_AMOUNT exactly once, so the cancelled attempt
		// granted nothing later.
		Assert.Equal(bullseyes + constants.MAP_PURCHASE_AMOUNT, count(game_data_manager.power_ups.AUTO_PILOT));
		game_host.no_script_errors();
	}

	[Fact]
	public void a_paid_pack_grants_its_contents()
	{
		menus_common_script_purchase_dialogue row = open_store_at("pack_tab");
		Assert.Equal(locale.PACK_NAMES[(int)constants.PACKS.POWERUP], title(row));
		// PACK_CONTENTS is indexed by pack. The POWERUP pack's bullseyes, magnets and bombs add to
		// the auto-pilot, magnet and bomb counts.
		constants.PACK_CONTENT_CLASS pack = constants.PACK_CONTENTS[(int)constants.PACKS.POWERUP];
		int[] before = { count(game_data_manager.power_ups.AUTO_PILOT), count(game_data_manager.power_ups.MAGNET), count(game_data_manager.power_ups.BOMB) };
		Unibiller.test_complete_next_purchase();
		game_host.press(row.button_1_button_script);
		game_host.run(0.5f);

		Assert.Equal(before[0] + pack.m_bullseyes, count(game_data_manager.power_ups.AUTO_PILOT));
		Assert.Equal(before[1] + pack.m_magnets, count(game_data_manager.power_ups.MAGNET));
		Assert.Equal(before[2] + pack.m_bombs, count(game_data_manager.power_ups.BOMB));
		game_host.no_script_errors();
	}

	[Fact]
	public void restoring_purchases_on_a_new_install_gives_back_the_paid_skin()
	{
		menus_common_script_purchase_dialogue row = open_store_at("skin_tab");
		Unibiller.test_complete_next_purchase();
		game_host.press(row.button_1_button_script);
		game_host.run(0.5f);
		Assert.True(game_manager.skin_owned(constants.skins.BUNNYFULL));

		// Start and boot without keeping PLAYERPREFS_DIR act as a new install: the skin is no
		// longer owned until billing's record restores it.
		game_host.start();
		game_host.boot();
		open_map();
		Assert.False(game_manager.skin_owned(constants.skins.BUNNYFULL));
		game_host.press(open_settings_menu().button_restore);
		game_host.run(0.5f);
		Assert.True(game_manager.skin_owned(constants.skins.BUNNYFULL));
		Assert.Equal(locale.RESTORE_TRANSACTIONS_SUCCESSFUL, GameObject.Find("restore_dialog/text_body").GetComponent<tk2dTextMesh>().text);
		game_host.no_script_errors();
	}

	[Fact]
	public void restoring_with_nothing_paid_says_so_and_grants_nothing()
	{
		game_host.press(open_settings_menu().button_restore);
		game_host.run(0.5f);
		// Skin index 0 is skipped; every skin from 1 to NUM - 1 must stay unowned.
		for (int skin = 1; skin < (int)constants.skins.NUM; skin++)
			Assert.False(game_manager.skin_owned((constants.skins)skin));
		Assert.Equal(locale.RESTORE_TRANSACTIONS_NONE, GameObject.Find("restore_dialog/text_body").GetComponent<tk2dTextMesh>().text);
		game_host.no_script_errors();
	}

	[Fact]
	public void with_no_energy_left_a_level_asks_to_buy_energy_and_paying_refills_it_and_goes_on()
	{
		// Three energy, saved with the current time as the last energy date, before a restart that
		// keeps these preferences.
		game_manager.energy = 3;
		game_manager.last_energy_date = DateTime.Now.ToString();
		game_manager.save_user_data();
		string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:9");	// the date request fails: the game uses the clock
		try
		{
			start_again_on_this_device();
			open_map();
			GameObject energy = GameObject.Find("map_energy");
			// open_map left map_energy as an empty object, so the energy bar script and its text
			// and sprite are added here.
			menus_world_select_map_script_energy energy_bar = energy.AddComponent<menus_world_select_map_script_energy>();
			energy_bar.m_time_text = new GameObject("time").AddComponent<tk2dTextMesh>();
			energy_bar.m_energy_bar = new GameObject("bar").AddComponent<tk2dSprite>();
			GameObject level = new GameObject("level_1_1");
			level.transform.position = new Vector3(384f, 300f, -10f);
			level.AddComponent<BoxCollider>().size = new Vector3(90f, 90f, 10f);
			level.AddComponent<tk2dButton>();
			GameObject label = new GameObject("level_label");
			label.transform.parent = level.transform;
			label.AddComponent<MeshRenderer>();
			label.AddComponent<tk2dTextMesh>().text = "1";
			new GameObject("lock").transform.parent = level.transform;
			level.AddComponent<menus_level_select_script_level>().m_world_index = 1;
			System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
			// Runs frames until the text shows a count-down other than 00:00, giving up after 10
			// seconds of wall-clock time.
			while (energy_bar.m_time_text.text is null or "" or "00:00" && clock.Elapsed.TotalSeconds < 10)	// the bar counts down once the date is known
				Engine.RunFrame();

			game_host.press(level.GetComponent<tk2dButton>());
			common_script_dialog_box_base dialog = UnityEngine.Object.FindObjectOfType<menus_common_script_energy_dialog>().GetComponent<common_script_dialog_box_base>();
			// The first press has no purchase queued, so energy stays at 3 and the dialog stays
			// open. The paid press that follows closes the energy dialog and opens the map store.
			game_host.press(dialog.button_1_button_script);
			game_host.run(0.5f);
			Assert.Equal(3, game_manager.energy);
			Assert.True(dialog.gameObject.activeSelf);

			Unibiller.test_complete_next_purchase();
			game_host.press(dialog.button_1_button_script);
			game_host.run(0.5f);
			Assert.Equal(0, game_manager.energy);
			Assert.Null(UnityEngine.Object.FindObjectOfType<menus_common_script_energy_dialog>());
			Assert.NotNull(GameObject.Find("map_store_dialogue"));
			game_host.no_script_errors();
		}
		finally
		{
			// Puts the server variable back even when an assertion fails, so later tests reach the
			// server again.
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", server);
		}
	}

	// The settings menu as the map's options button opens it.
	static menus_world_map_script_settings_menu open_settings_menu()
	{
		GameObject menu = new GameObject("settings_menu");
		menu.transform.position = new Vector3(384f, 512f, -150f);
		menus_world_map_script_settings_menu script = menu.AddComponent<menus_world_map_script_settings_menu>();
		// Six buttons stacked under the menu. y starts at 250 and each call subtracts 80 before
		// use, giving local heights 170, 90, 10, -70, -150 and -230 from button_bug down to
		// button_x.
		float y = 250f;
		tk2dButton button(string name)
		{
			GameObject button_object = new GameObject(name);
			button_object.transform.parent = menu.transform;
			button_object.transform.localPosition = new Vector3(0f, y -= 80f, -1f);
			button_object.AddComponent<BoxCollider>().size = new Vector3(300f, 60f, 10f);
			new GameObject("text").AddComponent<tk2dTextMesh>().transform.parent = button_object.transform;
			return button_object.AddComponent<tk2dButton>();
		}
		script.button_bug = button("button_bug");
		script.button_blog = button("button_blog");
		script.button_priv_settings = button("button_priv_settings");
		script.button_credits = button("button_credits");
		script.button_restore = button("button_restore");
		script.button_x = button("button_x");
		script.textmesh_title_script = new GameObject("title").AddComponent<tk2dTextMesh>();
		// One frame lets the settings script start before a test presses its restore button.
		Engine.RunFrame();
		return script;
	}

	static int count(game_data_manager.power_ups power_up)
	{
		return game_manager.get_num_power_ups_remaining(power_up);
	}
}
