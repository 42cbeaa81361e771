using System;
using UnityEngine;
using Xunit;

// The daily gift: the first map of the day spins a power-up prize, once a day.
public class daily_gift_tests : IDisposable
{
	// An earlier session of a player who turned down Facebook, then the next start of the game.
	public daily_gift_tests()
	{
		game_host.start();
		game_host.boot();
		// This is written to the save, so the restarts below read it back.
		game_manager.facebook_access_token_data = string.Empty;
		game_manager.save_user_data();
	}

	public void Dispose()
	{
		map_scene.forget();
		Engine.Reset();
	}

	// The next start of the game up to the map with its daily gift button, and the player's tap on the logo.
	static void start_again_and_tap_logo()
	{
		// This is cleared before each restart, so the second start offers the login again as a
		// real restart would.
		map_scene.forget();	// the map's "login already offered" flag, as a new process has it
		store_tests.start_again_on_this_device();
		GameObject metrics = new GameObject("apsalar_metrics");
		metrics.AddComponent<tk2dButton>();
		metrics.AddComponent<menu_main_script_facebook>();

		GameObject gift = new GameObject("daily_gift");
		// The gift starts inactive, and the map decides whether to show it.
		gift.SetActive(false);
		Transform box = new GameObject("box").transform;
		box.parent = gift.transform;
		gift.AddComponent<menus_world_select_map_daily_gift_button>().m_daily_gift_box = box;
		store_tests.open_map(gift);
		GameObject logo = new GameObject("logo");
		logo.transform.parent = new GameObject("title").transform;
		logo.AddComponent<MeshRenderer>();
		logo.AddComponent<tk2dSprite>();
		logo.AddComponent<sound_player>();
		logo.AddComponent<menus_world_select_map_script_logo>();
		Engine.RunFrame();

		// The tap is a single frame with the button held, then released.
		Input.mousePosition = new Vector3(100f, 500f, 0f);
		Input.SetMouseButton(0, true);
		Engine.RunFrame();
		Input.SetMouseButton(0, false);
		Assert.True(game_host.run_until(() => GameObject.Find("logo") == null), "the logo did not go");
	}

	static int powerups()
	{
		return game_manager.get_num_power_ups_remaining(game_data_manager.power_ups.AUTO_PILOT)
			+ game_manager.get_num_power_ups_remaining(game_data_manager.power_ups.MAGNET)
			+ game_manager.get_num_power_ups_remaining(game_data_manager.power_ups.BOMB);
	}

	[Fact]
	public void the_first_map_of_the_day_gives_a_gift_and_the_next_start_that_day_gives_none()
	{
		start_again_and_tap_logo();
		int before = powerups();
		Assert.True(game_host.run_until(() => powerups() > before), "no gift");
		int after = powerups();
		// One spin gives 1 to 3 power-ups across the three kinds.
		Assert.InRange(after - before, 1, 3);
		game_host.run(0.5f);
		Assert.Null(GameObject.Find("daily_gift"));
		// The prize dialog's first button closes it, and the map then finishes.
		game_host.press(UnityEngine.Object.FindObjectOfType<common_script_dialog_box_base>().button_1_button_script);
		game_host.run(0.5f);
		Assert.Null(UnityEngine.Object.FindObjectOfType<menus_world_select_map_daily_gift_dialogue>());
		Assert.Equal(menus_world_select_map_script.MAP_STATE.DONE, GameObject.Find("map").GetComponent<menus_world_select_map_script>().current_state);
		game_host.no_script_errors();

		start_again_and_tap_logo();
		// Five seconds is long enough that a second gift would have shown.
		game_host.run(5f);
		Assert.Equal(after, powerups());
		Assert.Null(UnityEngine.Object.FindObjectOfType<menus_world_select_map_daily_gift_dialogue>());
		Assert.Null(GameObject.Find("daily_gift"));
		game_host.no_script_errors();
	}
}
