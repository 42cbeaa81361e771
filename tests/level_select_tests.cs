/*
 * Drives the world select map through map_scene and game_host. Each test restores a saved session,
 * boots the map, taps the logo away, then presses level and dialog buttons and checks the dialog
 * shown, the map state and the scenes loaded. game_manager.energy counts used units, with
 * last_energy_date as their clock. Purchases go through Unibiller, whose next purchase completes
 * only when a test arms it. Dispose forgets the map scene and resets Unibiller so no state reaches
 * the next test.
 */
using System;
using UnityEngine;
using Xunit;

// A level button checks energy and the world's star gate, then the level loads through the loading screen.
public class level_select_tests : IDisposable
{
	public level_select_tests()
	{
		game_host.start();
	}

	public void Dispose()
	{
		map_scene.forget();
		Unibiller.test_reset();
	}

	// A returning player (world 1 played, 9 stars, world 2 reached) on the map, the logo tapped away.
	static void on_the_map(params int[] world_1_scores)
	{
		// Without arguments the six default scores give the 9 stars named above; any scores passed
		// replace all six, which lets the theory vary only the sixth.
		map_scene.saved_session(game_manager.game_worlds.MOUNTAIN_BASE, world_1_scores.Length > 0 ? world_1_scores : new[] { 650, 400, 100, 100, 100, 100 });
		map_scene.boot();
		map_scene.tap_logo();
		game_host.run(3f);
	}

	[Fact]
	public void a_level_button_opens_the_store_whose_play_button_loads_the_level()
	{
		on_the_map();
		// Level 2 of world 2 answers with no dialog at all, while level 1 of world 2 shows the
		// star gate in the theory below.
		game_host.press(map_scene.level_button(2, 2));
		Assert.Null(map_scene.dialog());

		game_host.press(map_scene.level_button(1, 2));
		common_script_dialog_box_base store = map_scene.dialog();
		Assert.Equal("map_store_dialogue", store.name);
		Assert.Equal(menus_world_select_map_script.MAP_STATE.STORE, map_scene.map.current_state);

		game_host.press(store.button_1_button_script);
		Assert.True(game_host.run_until(() => Application.loadedLevelName == "world_1_level_2"), "the level did not load");
		// The level is reached through the loading scene, so exactly these three scenes load, in
		// this order.
		Assert.Equal(new[] { "world_select_map", "loading_scene", "world_1_level_2" }, map_scene.loaded.ToArray());
		Assert.Equal(game_manager.game_worlds.BAMBOO, game_manager.get_current_world());
		Assert.Equal(game_manager.game_levels.TWO, game_manager.get_current_level());
		game_host.no_script_errors();
	}

	[Theory]
	[InlineData(100, 1, false)]	// 9 stars: the star button leaves the gate of world 2 (10 stars) closed
	[InlineData(600, 1, true)]	// 10 stars open it
	[InlineData(100, 2, true)]	// so does paying $0.99
	[InlineData(100, 2, false)]	// a purchase given up leaves it closed
	public void the_star_gate_opens_world_2_for_enough_stars_or_a_purchase(int level_6_score, int button, bool opens)
	{
		on_the_map(650, 400, 100, 100, 100, level_6_score);
		game_host.press(map_scene.level_button(2, 1));
		common_script_dialog_box_base gate = map_scene.dialog();
		Assert.Equal(locale.GATE_TITLE, map_scene.child<tk2dTextMesh>(gate, "text_title").text);
		Assert.Equal("x10", map_scene.child<tk2dTextMesh>(gate, "button_1/text").text);

		// Only a purchase meant to open the gate is completed; with button 2 and opens false the
		// purchase is never completed, which stands for one given up.
		if (button == 2 && opens)
			Unibiller.test_complete_next_purchase();
		game_host.press(button == 1 ? gate.button_1_button_script : gate.button_2_button_script);
		game_host.run(0.5f);
		Assert.Equal(opens, game_manager.world_is_unlocked(1));
		// An opened gate hands over to the store dialog; a closed one stays on screen until its x
		// button closes it, leaving the map DONE.
		Assert.Equal(opens ? "map_store_dialogue" : gate.name, map_scene.dialog().name);
		if (!opens)
		{
			game_host.press(gate.button_x_button_script);
			game_host.run(0.5f);
			Assert.Null(map_scene.dialog());
			Assert.Equal(menus_world_select_map_script.MAP_STATE.DONE, map_scene.map.current_state);
		}
		game_host.no_script_errors();
	}

	[Fact]
	public void an_energy_back_after_its_20_minutes_leaves_the_timer_counting_the_rest_to_the_next()
	{
		game_manager.energy = 2;	// two used, the last 25 minutes ago: one is back, the next comes in 15 minutes
		game_manager.last_energy_date = DateTime.Now.AddMinutes(-25).ToString();
		DateTime last_used = DateTime.Parse(game_manager.last_energy_date);
		on_the_map();
		Assert.True(game_host.wait_for(() => game_manager.energy == 1), "no energy came back");
		game_host.run(0.1f);
		// Worked: last use 25 minutes ago, one back at 20, so 15 minutes remain; 14 is also
		// accepted because seconds pass while the map runs.
		Assert.Matches("^1[45]:", map_scene.child<tk2dTextMesh>(GameObject.Find("map_energy").transform, "time").text);
		Assert.InRange(DateTime.Parse(game_manager.last_energy_date) - last_used, TimeSpan.FromSeconds(1199), TimeSpan.FromSeconds(1201));	// the count starts when the first came back
		game_host.no_script_errors();
	}

	[Fact]
	public void without_energy_a_level_asks_to_revive_instead_of_loading()
	{
		game_manager.energy = 3;
		game_manager.last_energy_date = DateTime.Now.ToString();
		on_the_map();
		// Three used, with the clock just reset, shows the empty bar.
		Assert.Equal("life_bar_empty", map_scene.child<tk2dSprite>(GameObject.Find("map_energy").transform, "bar").CurrentSprite.name);

		game_host.press(map_scene.level_button(1, 2));
		common_script_dialog_box_base dialog = map_scene.dialog();
		Assert.Equal(locale.ENERGY_TITLE, map_scene.child<tk2dTextMesh>(dialog, "text_title").text);
		game_host.press(dialog.button_x_button_script);
		game_host.run(0.5f);
		Assert.Null(map_scene.dialog());
		// Only the map was ever loaded, so closing the energy dialog started no load.
		Assert.Equal(new[] { "world_select_map" }, map_scene.loaded.ToArray());
		game_host.no_script_errors();
	}
}
