/*
 * Builds the cheat menu in code on a booted game, presses its buttons as touches, and checks both
 * the save counts through game_manager and the numbers the count buttons show. Every button is an
 * object under one menu root, with a box collider and a tk2dButton, in front of a main camera at z
 * -200, so the pointer's ray can reach it. row() links each "+1" script to its row's count button.
 */
using System;
using UnityEngine;
using Xunit;

// The cheat screen: power-up and lives buttons, destroying the save, back to the main scene.
public class cheat_screen_tests : IDisposable
{
	readonly Transform m_menu;

	public cheat_screen_tests()
	{
		game_host.start();
		game_host.boot();
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0f, 0f, -200f);
		camera.AddComponent<Camera>();
		camera.AddComponent<common_script_camera>();
		m_menu = new GameObject("cheat_menu").transform;
	}

	public void Dispose()
	{
		Engine.Reset();
	}

	GameObject button(string name, float x, float y)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = m_menu;
		go.transform.position = new Vector3(x, y, -10f);
		// Without this collider the button's raycast finds nothing, and presses on it are ignored.
		go.AddComponent<BoxCollider>().size = new Vector3(80f, 80f, 10f);
		go.AddComponent<tk2dButton>();
		return go;
	}

	Transform part(GameObject parent, string name)
	{
		Transform t = new GameObject(name).transform;
		t.parent = parent.transform;
		return t;
	}

	// A row of the screen: the count button (pressing it empties the count) and its "+1" button.
	(menus_cheat_script_powerup_button count, tk2dButton add) row(game_data_manager.power_ups powerup, float y)
	{
		GameObject go = button(powerup + "_count", 200f, y);
		// The count is shown in the "number" text mesh, and the three pill parts are handed over
		// as bare transforms.
		menus_cheat_script_powerup_button count = go.AddComponent<menus_cheat_script_powerup_button>();
		count.m_powerup = powerup;
		count.m_owned_number_text = part(go, "number").gameObject.AddComponent<tk2dTextMesh>();
		count.m_owned_pill_left = part(go, "pill_left");
		count.m_owned_pill_center = part(go, "pill_center");
		count.m_owned_pill_right = part(go, "pill_right");
		GameObject add = button(powerup + "_add", 400f, y);
		menus_cheat_script_powerup_button_add add_script = add.AddComponent<menus_cheat_script_powerup_button_add>();
		add_script.m_powerup = powerup;
		add_script.m_main_button = count;
		return (count, add.GetComponent<tk2dButton>());
	}

	GameObject destroy_button()
	{
		GameObject go = button("destroy", 200f, 500f);
		go.AddComponent<menus_cheat_script_destroy_button>();
		return go;
	}

	static string shown(menus_cheat_script_powerup_button count)
	{
		return count.m_owned_number_text.text;
	}

	[Fact]
	public void the_buttons_change_the_counts_destroy_resets_the_save_and_back_leaves_for_the_main_scene()
	{
		var lives = row(game_data_manager.power_ups.LIFE, 100f);
		var magnet = row(game_data_manager.power_ups.MAGNET, 250f);
		tk2dButton destroy = destroy_button().GetComponent<tk2dButton>();
		GameObject back = button("back", 600f, 500f);
		back.AddComponent<sound_player>().m_clip_name = sound_player.sound_clip.button_press;
		back.AddComponent<menus_cheat_script_button_back>();
		// After one frame the texts show the booted save: 3 lives and no magnets.
		Engine.RunFrame();
		Assert.Equal("3", shown(lives.count));
		Assert.Equal("0", shown(magnet.count));

		game_host.press(magnet.add);
		game_host.press(magnet.add);
		game_host.press(magnet.add);
		game_host.press(lives.add);
		// Magnet 0 + 3 presses = 3 and lives 3 + 1 = 4, checked after half a second of frames.
		game_host.run(0.5f);
		Assert.Equal(3, game_manager.get_num_power_ups_remaining(game_data_manager.power_ups.MAGNET));
		Assert.Equal("3", shown(magnet.count));
		Assert.Equal(4, game_manager.get_lives());

		game_host.press(magnet.count.GetComponent<tk2dButton>());
		// A count button empties its count, but lives stop at 1 rather than 0, as the asserts
		// below expect.
		game_host.press(lives.count.GetComponent<tk2dButton>());
		Assert.Equal(0, game_manager.get_num_power_ups_remaining(game_data_manager.power_ups.MAGNET));
		Assert.Equal("0", shown(magnet.count));
		Assert.Equal(1, game_manager.get_lives());
		Assert.Equal("1", shown(lives.count));

		game_host.press(magnet.add);
		// The magnet is raised to 1 first, so the destroy is seen to drop it back to 0, restore
		// lives to 3 and remove the PROFILE_NAME key.
		game_host.press(destroy);
		Assert.Equal(3, game_manager.get_lives());
		Assert.Equal(0, game_manager.get_num_power_ups_remaining(game_data_manager.power_ups.MAGNET));
		Assert.Equal("3", shown(lives.count));
		Assert.Equal("0", shown(magnet.count));
		Assert.False(PlayerPrefs.HasKey("PROFILE_NAME"));

		game_host.run(0.5f);
		// Back leaves through the loading scene, with main_scene recorded as the level that scene
		// loads next.
		game_host.press(back.GetComponent<tk2dButton>());
		Assert.Equal("main_scene", game_manager.level_for_loading_scene);
		Assert.Equal("loading_scene", Application.loadedLevelName);
		game_host.no_script_errors();
	}
}
