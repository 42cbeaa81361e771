/*
 * Drives the game's Facebook features end to end as xUnit facts. Each test instance starts a
 * GameServer on a free port and boots the game to the world map. Dispose undoes that: it clears
 * the scene loader and the Facebook session, stops the server, unsets GAME_SERVER_URL and resets
 * the engine. Tests set up Facebook friends with sign_in_on_facebook and put server state in place
 * by posting as other players through tell_server. They then build the map's objects in code,
 * press buttons at their screen points and step frames until the asserted state appears. Waits for
 * network answers use wait_for, which is bounded in real seconds, while animations are waited out
 * by counting frames.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using UnityEngine;
using Xunit;

// Facebook: login, logout, invites and their rewards, the friends leaderboard, "beat me".
public class facebook_tests : IDisposable
{
	/// <summary>
	/// Base url the server answers on, ending in a slash, so page names such as login.php are
	/// appended to it directly.
	/// </summary>
	readonly string m_url;
	readonly GameServer m_server;

	// The game's server (its stand-in, on a free port), and a device with a new save that has booted the game.
	public facebook_tests()
	{
		// The server is started first, so it is already listening, and its url set, when the game
		// boots and makes its first requests.
		m_server = game_host.start_server(out m_url);
		game_host.start();
		game_host.boot();
	}

	public void Dispose()
	{
		// The beat-me and heart tests install a scene loader; clearing it keeps a test's scene
		// builder from outliving that test.
		Engine.sceneLoader = null;
		FB.test_sign_out();
		m_server.Dispose();
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
		Engine.Reset();
	}

	// Ana on Facebook: Ben and Cleo play the game, Dan doesn't.
	static void sign_in_on_facebook()
	{
		// The ids are reused elsewhere: tell_server acts as Ana with 100 and as Ben and Cleo with
		// 201 and 202, while 999 stands for someone outside this list.
		FB.test_sign_in("100", "Ana", "Kid", new FB.test_friend("201", "Ben", "Bo", true),
			new FB.test_friend("202", "Cleo", "Cy", true), new FB.test_friend("301", "Dan", "Do", false));
	}

	// What other devices have told the server: a player's session, then a request with it.
	string tell_server(string id, string page, string fields)
	{
		using (HttpClient http = new HttpClient())
		{
			// Blocks on .Result, so each post returns only after the server has answered and the
			// test thread never awaits.
			Func<string, Dictionary<string, string>, string> post = (url, form) =>
				http.PostAsync(m_url + url, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
			// Every call logs in afresh with the token "token-" + id; the answer, with any leading
			// '*' trimmed, is the session hash that the second post sends as field "a", with the
			// page's fields in "f".
			string hash = post("login.php", new Dictionary<string, string> { ["a"] = "token-" + id }).TrimStart('*');
			return post(page, new Dictionary<string, string> { ["a"] = hash, ["f"] = fields });
		}
	}

	// What the server answers the game's invite request for Ana.
	string invite_list()
	{
		// Posts Ana's token as field "a" directly, with no session hash; the invite test reads an
		// answer of exactly "+" as an empty list.
		using (HttpClient http = new HttpClient())
			return http.PostAsync(m_url + "get_invite.php", new FormUrlEncodedContent(new Dictionary<string, string> { ["a"] = "token-100" })).Result.Content.ReadAsStringAsync().Result;
	}

	/// <summary>
	/// The position is in world space, not local to the parent.
	/// </summary>
	static GameObject make(string name, Vector3 position, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.position = position;
		return go;
	}

	/// <summary>
	/// Presses land on the 100 by 100 collider at the object's screen point; the sound_player is
	/// given the button_press clip.
	/// </summary>
	static GameObject button(string name, Vector3 position)
	{
		GameObject go = make(name, position);
		go.AddComponent<BoxCollider>().size = new Vector3(100f, 100f, 50f);
		go.AddComponent<tk2dButton>();
		go.AddComponent<sound_player>().m_clip_name = sound_player.sound_clip.button_press;
		return go;
	}

	// The world map scene's objects that the Facebook parts look up (the boot destroys its own camera).
	static void open_map()
	{
		// Camera.main returns a camera tagged MainCamera, so press measures screen points with
		// this camera.
		GameObject camera = make("Main Camera", new Vector3(0f, 0f, -200f));
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<common_script_camera>();
		GoDummyPath path = make("path", Vector3.zero).AddComponent<GoDummyPath>();
		// 100 nodes on a vertical line at x 384, from y 100 up to y 4060 (100 + 40 * 99).
		for (int i = 0; i < 100; i++)
			path.nodes.Add(new Vector3(384f, 100f + 40f * i, 0f));
		foreach (string name in new[] { "map_hud_bar", "map_energy", "map_stars", "level_indicator" })
			make(name, Vector3.zero);
		GameObject skrim = make("skrim", Vector3.zero);
		skrim.AddComponent<MeshRenderer>();
		skrim.AddComponent<common_script_skrim>().m_camera = make("skrim_camera", Vector3.zero, skrim.transform).AddComponent<Camera>();
		button("facebook_button", new Vector3(60f, 60f, -10f)).AddComponent<menus_world_select_map_facebook_button>();
		GameObject map = make("map", Vector3.zero);
		GameObject icon = make("player_icon", Vector3.zero, map.transform);
		icon.AddComponent<MeshRenderer>();
		icon.AddComponent<tk2dAnimatedSprite>();
		icon.AddComponent<menu_world_select_map_player_icon>();
		// The map script is added after the player icon exists under it, and the frame at the end
		// lets every component built here start before a test presses anything.
		map.AddComponent<menus_world_select_map_script>();
		// The login script sits on the object of this name, at x 704, away from the Facebook
		// button at 60.
		GameObject login = button("apsalar_metrics", new Vector3(704f, 64f, 150f));
		login.AddComponent<menu_main_script_facebook>();
		Engine.RunFrame();
	}

	// The map's button of world 1, level 1.
	static tk2dButton level_button()
	{
		GameObject go = button("level_1", new Vector3(700f, 300f, -10f));
		make("level_label", go.transform.position, go.transform).AddComponent<tk2dTextMesh>().text = "1";
		// The label's renderer is added by finding the child again by name, after its text mesh
		// has been set.
		go.transform.Find("level_label").gameObject.AddComponent<MeshRenderer>();
		make("lock", go.transform.position, go.transform);
		// The frame that follows lets the level script start with its label and lock children
		// already in place.
		go.AddComponent<menus_level_select_script_level>().m_world_index = 1;
		Engine.RunFrame();
		return go.GetComponent<tk2dButton>();
	}

	// The login as the map's Facebook dialog makes it: Facebook's, then its friends request, then the game's server.
	static void log_in()
	{
		// This skips the map's dialog and calls game_db directly; if the server login never
		// completes, wait_for gives up after ten seconds and the test fails.
		game_db.instance.facebook_login(() => game_db.instance.facebook_get_friends(null));
		Assert.True(game_host.wait_for(() => game_db.instance.is_login()), "not logged in");
	}

	static common_script_dialog_box_base dialog()
	{
		// Single throws unless exactly one dialog box exists, so a missing or doubled dialog fails
		// the test.
		return UnityEngine.Object.FindObjectsOfType(typeof(common_script_dialog_box_base)).Cast<common_script_dialog_box_base>().Single();
	}

	[Fact]
	public void a_signed_out_player_pressing_the_facebook_button_is_refused_and_plays_on_offline()
	{
		// No sign_in_on_facebook here, so Facebook has no session for the button's login to use.
		open_map();
		game_host.press(GameObject.Find("facebook_button").GetComponent<tk2dButton>());
		// run steps 1/60 of a second per frame, so 0.5 seconds is about 30 frames.
		game_host.run(0.5f);

		common_script_dialog_box_base box = dialog();
		// The refusal is checked three ways: the text shown, the Facebook connection state, and
		// the map's state machine held at its prompt.
		Assert.Equal(locale.FACEBOOK_MESSAGE[1], box.transform.Find("text_body").GetComponent<tk2dTextMesh>().text);
		Assert.Equal(constants.STATE.FAIL, game_db.instance.m_facebook_db.connection_state);
		Assert.Equal(menus_world_select_map_script.MAP_STATE.LOGIN_PROMPT, GameObject.Find("map").GetComponent<menus_world_select_map_script>().current_state);

		// Button 1 dismisses the box; after about 60 frames no box remains and the map has moved
		// on to DONE while still logged out.
		game_host.press(box.button_1_button_script);
		game_host.run(1f);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType(typeof(common_script_dialog_box_base)));
		Assert.Equal(menus_world_select_map_script.MAP_STATE.DONE, GameObject.Find("map").GetComponent<menus_world_select_map_script>().current_state);
		Assert.False(game_db.instance.is_login());
		game_host.no_script_errors();
	}

	[Fact]
	public void a_signed_in_player_logs_in_from_the_map_and_an_invite_wins_a_free_gift_spin_unless_facebook_refuses_it()
	{
		sign_in_on_facebook();
		m_server.facebook_friends("100", "201", "202", "301");	// what the server learns from Facebook
		tell_server("201", "get_utc.php", "");
		tell_server("202", "get_utc.php", "");	// Ben and Cleo play: only Dan is invited
		open_map();
		// With a Facebook session in place, the press goes through the map's own login, not
		// log_in.
		game_host.press(GameObject.Find("facebook_button").GetComponent<tk2dButton>());
		Assert.True(game_host.wait_for(() => game_db.instance.is_login()), "not logged in");
		facebook_user_info me = game_db.instance.m_facebook_db.user_info;
		Assert.Equal("Ana Kid", me.m_user_full_name);
		// Dan is not among the game's friends, only the two who play.
		Assert.Equal(new[] { "Ben", "Cleo" }, Enumerable.Range(0, me.friends_count).Select(i => me.get_friend_at(i).m_user_first_name));
		Assert.True(game_host.wait_for(() => GameObject.Find("invite_dialog") != null), "no invite dialog");
		Component invite = UnityEngine.Object.FindObjectOfType(typeof(menus_common_script_facebook_invite_button)) as Component;
		// Adds up the remaining count of every power-up kind below MAX; the refused invite must
		// leave this at 0, and the spin must raise it.
		Func<int> power_ups = () => Enumerable.Range(0, (int)game_data_manager.power_ups.MAX).Sum(i => game_manager.get_num_power_ups_remaining((game_data_manager.power_ups)i));

		FB.test_sign_out();	// Facebook ends the session: the request is refused, and the menu comes back with no message
		game_host.press(invite);
		Func<IEnumerable<common_script_dialog_box_base>> boxes = () => UnityEngine.Object.FindObjectsOfType(typeof(common_script_dialog_box_base)).Cast<common_script_dialog_box_base>();
		// Waits until no box titled with the first Facebook message is left.
		Assert.True(game_host.wait_for(() => !boxes().Any(box => box.transform.Find("text_title").GetComponent<tk2dTextMesh>().text == locale.FACEBOOK_MESSAGE[0])), "the refused invite was not answered");
		// Any boxes that remain must have no button 1 showing.
		Assert.DoesNotContain(boxes(), box => box.button_1_button_script.gameObject.activeInHierarchy);
		Assert.Null(UnityEngine.Object.FindObjectOfType(typeof(menus_world_select_map_daily_gift_dialogue)));
		Assert.Equal(0, power_ups());
		// The invite button's parent is still active, so the same button can be pressed again.
		Assert.True(invite.transform.parent.gameObject.activeSelf);

		// Signing in again restores the session, so the same press now succeeds.
		sign_in_on_facebook();
		game_host.press(invite);
		Assert.True(game_host.wait_for(() => UnityEngine.Object.FindObjectOfType(typeof(menus_world_select_map_daily_gift_dialogue)) != null), "no free spin");
		// 60 * 60 = 3600 frames, about a minute of game time, for the spin to finish and pay out.
		Assert.True(game_host.run_until(() => power_ups() > 0, 60 * 60), "the spin gave nothing");
		Assert.True(game_host.wait_for(() => invite_list() == "+"), "Dan can be invited again");	// nobody left to invite
		game_host.no_script_errors();
	}

	[Fact]
	public void the_friends_scores_of_a_level_list_the_player_and_friends_only_until_logout()
	{
		sign_in_on_facebook();
		Assert.Equal("+", tell_server("201", "put_score.php", "1=900"));
		Assert.Equal("+", tell_server("999", "put_score.php", "1=800"));
		Assert.Equal("+", tell_server("100", "put_score.php", "1=700"));
		// Without 999's 800, Ana's 700 ranks second between Ben's 900 and Cleo's 500.
		Assert.Equal("+", tell_server("202", "put_score.php", "1=500"));	// 999 is not Ana's friend
		open_map();
		tk2dButton level = level_button();
		log_in();

		game_host.press(level);
		Assert.True(game_host.wait_for(() => UnityEngine.Object.FindObjectsOfType(typeof(menu_world_select_map_script_profile_list_panel)).Length > 0), "no scores");
		game_host.run(1f);
		// The rows are found in no set order, so each becomes "rank name score" and is sorted as
		// text; "1 ...", "2 ..." and "3 ..." then line up.
		string[] rows = UnityEngine.Object.FindObjectsOfType(typeof(menu_world_select_map_script_profile_list_panel)).Cast<menu_world_select_map_script_profile_list_panel>()
			.Select(row => row.m_player_rank.text + " " + row.transform.Find("profile_name").GetComponent<tk2dTextMesh>().text + " " + row.m_score_value.text)
			.OrderBy(row => row).ToArray();
		Assert.Equal(new[] { "1 Ben Bo 900", "2 Ana Kid 700", "3 Cleo Cy 500" }, rows);

		// The x closes the scores dialog; the Facebook button then opens a dialog whose button 1
		// logs the player out.
		game_host.press(dialog().button_x_button_script);
		game_host.run(1f);
		game_host.press(GameObject.Find("facebook_button").GetComponent<tk2dButton>());
		game_host.press(dialog().button_1_button_script);
		game_host.run(1f);
		// The logout is checked in the game, on Facebook and on the game's server.
		Assert.False(game_db.instance.is_login());
		Assert.False(FB.IsLoggedIn);
		Assert.False(game_db.instance.m_server_db.is_logged_in_server);
		// Once logged out, the level press shows no score rows and map_store_dialogue appears.
		game_host.press(level);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType(typeof(menu_world_select_map_script_profile_list_panel)));
		Assert.NotNull(GameObject.Find("map_store_dialogue"));
		game_host.no_script_errors();
	}

	// The HUD's beat-me panel prefab: the label, and a friends' scores row showing the rival.
	static GameObject beat_me_panel(GameObject prefabs)
	{
		// Built under the level's inactive prefabs root, so the panel stays asleep until the HUD
		// instantiates it.
		GameObject panel = make("beatme_panel", Vector3.zero, prefabs.transform);
		panel.AddComponent<BoxCollider>().size = new Vector3(440f, 130f, 10f);
		panel.AddComponent<tk2dButton>();
		make("beatme_label", Vector3.zero, panel.transform).AddComponent<tk2dTextMesh>();
		panel.AddComponent<worlds_common_hud_beatme_panel>().m_profile_script = score_row(panel);
		return panel;
	}

	static menu_world_select_map_script_profile_list_panel score_row(GameObject parent)
	{
		// Loads the row prefab from Resources by name and puts the instance under the panel or the
		// results dialog that owns it.
		GameObject row = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("menu_world_select_map_script_profile_list_panel"));
		row.transform.parent = parent.transform;
		return row.GetComponent<menu_world_select_map_script_profile_list_panel>();
	}

	[Fact]
	public void beat_me_names_the_friend_just_above_and_the_results_tell_whether_the_score_beat_theirs()
	{
		sign_in_on_facebook();
		Assert.Equal("+", tell_server("201", "put_score.php", "1=900"));
		Assert.Equal("+", tell_server("202", "put_score.php", "1=500"));
		// Ana's 300 lies below Cleo's 500 and Ben's 900, so the friend just above her is Cleo.
		Assert.Equal("+", tell_server("100", "put_score.php", "1=300"));
		log_in();

		worlds_common_script_level_results_dialog results = null;
		// Application.LoadLevel calls this with the scene's name: the level gets its HUD's beat-me
		// prefab, and the results scene gets its challenger row, which `results` captures for the
		// loop.
		Engine.sceneLoader = name =>
		{
			if (name == "world_1_level_1")
			{
				gameplay_scene.level level = gameplay_scene.build();
				level.manager.gameplay_camera_object.transform.Find("hud").GetComponent<worlds_common_script_hud>().m_beatme_panel_prefab = beat_me_panel(level.prefabs);
			}
			if (name == "level_results_scene_1")
			{
				results = gameplay_scene.build_results();
				results.m_profile_script = score_row(results.m_fb_challenger_profile_panel);
			}
		};
		game_manager.set_current_world(game_manager.game_worlds.BAMBOO);
		game_manager.set_current_level(game_manager.game_levels.ONE);
		Application.LoadLevel("world_1_level_1");
		Assert.True(game_host.wait_for(() => UnityEngine.Object.FindObjectOfType(typeof(worlds_common_hud_beatme_panel)) != null), "no beat-me panel");
		worlds_common_hud_beatme_panel panel = (worlds_common_hud_beatme_panel)UnityEngine.Object.FindObjectOfType(typeof(worlds_common_hud_beatme_panel));
		Assert.Equal("Cleo Cy", panel.m_profile_script.transform.Find("profile_name").GetComponent<tk2dTextMesh>().text);
		Assert.Equal("500", panel.m_profile_script.m_score_value.text);
		Assert.True(game_manager.has_fb_challenger);

		// 499 is one below Cleo's 500 and must show the lose text; 500 ties it and must show the
		// win text, so a tie counts as a win.
		foreach (int score in new[] { 499, 500 })
		{
			game_manager.instance.clear_recent_score();
			game_manager.instance.add_to_recent_score(constants.SCORE_TYPE.COINS, score);
			Application.LoadLevel("level_results_scene_1");
			// Waits until the results' challenger row shows Cleo's 500.
			Assert.True(game_host.run_until(() => results != null && results.m_profile_script.m_score_value.text == "500"), "no challenger on the results");
			string outcome = score < 500 ? locale.FB_CHALLENGE_LOSE : locale.FB_CHALLENGE_WIN;
			// 600 frames is about 10 seconds of game time.
			Assert.True(game_host.run_until(() => UnityEngine.Object.FindObjectsOfType(typeof(tk2dTextMesh)).Cast<tk2dTextMesh>().Any(t => t.text == outcome), 600), "no " + outcome);
			// Cleared so that the next pass waits for the new results scene, not the one just
			// checked.
			results = null;
		}
		game_host.no_script_errors();
	}

	[Fact]
	public void the_heart_above_a_worlds_last_cannon_unlocks_more_hearts_and_refills_them()
	{
		gameplay_scene.level level = null;
		GameObject heart = null;
		// Builds the same level for any scene name, so each LoadLevel points `level` and `heart`
		// at fresh objects.
		Engine.sceneLoader = name =>
		{
			level = gameplay_scene.build();
			heart = make("heart_reward", Vector3.zero);
			heart.AddComponent<MeshRenderer>();
			heart.AddComponent<SphereCollider>().isTrigger = true;
			heart.AddComponent<sound_player>();
			heart.AddComponent<worlds_common_collected_item>().m_particle_prefab = level.coin.m_particle_prefab;
			heart.AddComponent<worlds_common_script_heart_reward>();
		};
		game_manager.set_current_world(game_manager.game_worlds.BAMBOO);
		game_manager.set_current_level(game_manager.game_levels.ONE);
		Application.LoadLevel("world_1_level_1");
		game_host.run(0.1f);
		// At level one the heart is hidden.
		Assert.False(heart.activeSelf);

		game_manager.set_current_level(game_manager.game_levels.SIX);
		Application.LoadLevel("world_1_level_6");
		game_host.run(0.1f);
		Assert.True(heart.activeSelf);
		Assert.True(heart.transform.position.y > level.final_cannon.transform.position.y);
		worlds_common_script_hud_hearts hearts = level.manager.hud_hearts_script;
		// Three hearts unlocked, and removing 2 leaves 1.
		Assert.Equal(3, hearts.hearts_unlocked);
		hearts.remove_hearts(2);
		level.player.transform.position = heart.transform.position;	// the kid flies up to it, the camera following
		game_host.run(1f);
		// The trigger is sent by hand with the player's collider instead of being left to physics.
		heart.SendMessage("OnTriggerEnter", level.player.collider);
		game_host.run(1f);
		// A destroyed Unity object compares equal to null, so this holds once the heart has been
		// collected and destroyed.
		Assert.True(heart == null, "the heart was not collected");
		Assert.True(hearts.hearts_unlocked > 3, "no heart unlocked");
		// An exact check: with 4 unlocked the count must be 3, not the 1 left before the pickup.
		Assert.Equal(hearts.hearts_unlocked - 1, hearts.heart_count);
		game_host.no_script_errors();
	}
}
