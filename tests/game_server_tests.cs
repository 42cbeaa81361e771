using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// Game server sync, with the game server stand-in (stubs/GameServer) on a free port and the game pointed at it
// through GAME_SERVER_URL. The player signs in with Facebook as the map's Facebook dialog does, which logs the game
// into its server.
public class game_server_tests : IDisposable
{
	readonly string m_url;
	readonly GameServer m_server;

	/// <summary>
	/// xUnit makes a new instance for each test, so each test has its own server and sign-in, and
	/// Dispose runs after each.
	/// </summary>
	public game_server_tests()
	{
		m_server = game_host.start_server(out m_url);
		FB.test_sign_in("1001", "Ann", "Lee");
	}

	public void Dispose()
	{
		m_server.Dispose();
		// Clears the URL so later tests are not pointed at a server that has stopped.
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
		FB.test_sign_out();
		Unibiller.test_reset();
		Engine.Reset();
	}

	// A device with a new save boots the game, and the player signs in (the Facebook dialog's login, then its friends
	// request, after which the game logs into its server).
	static void boot_and_sign_in()
	{
		game_host.start();
		game_host.boot();
		// The friends request runs in the login's callback, so it always comes after the login.
		game_db.instance.facebook_login(() => game_db.instance.facebook_get_friends(null));
	}

	// The end of a level of world 1 with a new best score, which the level ending sends to the server: the answer.
	static string finish_level(game_manager.game_levels level, int score)
	{
		game_manager.set_current_world(game_manager.game_worlds.BAMBOO);
		game_manager.set_current_level(level);
		game_manager.instance.clear_recent_score();
		game_manager.instance.add_to_recent_score(constants.SCORE_TYPE.COINS, score);
		game_manager.set_best_score_for_level(game_manager.game_worlds.BAMBOO, level, score);
		// "none" marks "no answer yet"; it must differ from null, because a refused score answers
		// null.
		string answer = "none";
		game_db.instance.update_current_score(response => answer = response);
		Assert.True(game_host.wait_for(() => answer != "none"), "the score was not answered");
		return answer;
	}

	[Fact]
	public void a_score_sent_at_level_end_comes_back_on_another_device()
	{
		boot_and_sign_in();
		Assert.True(game_host.wait_for(() => game_db.instance.m_server_db.is_logged_in_server), "not logged into the server");
		// "+" is the answer to an accepted score.
		Assert.Equal("+", finish_level(game_manager.game_levels.ONE, 1230));

		// game_host.start gives this boot a new empty save folder, so the score can only come from
		// the server.
		boot_and_sign_in(); // another device: its login loads the account's progress from the server
		Assert.True(game_host.wait_for(() => game_manager.get_best_score_for_level(game_manager.game_worlds.BAMBOO, game_manager.game_levels.ONE) == 1230));
		// Finishing level ONE opens level TWO.
		Assert.Equal(game_manager.game_levels.TWO, game_manager.get_highest_level());
		game_host.no_script_errors();
	}

	[Fact]
	public void a_skin_bought_in_the_store_is_worn_on_another_device()
	{
		boot_and_sign_in();
		Assert.True(game_host.wait_for(() => game_db.instance.m_server_db.is_logged_in_server), "not logged into the server");
		store_tests.open_map();
		menus_common_script_purchase_dialogue row = store_tests.open_store_at("skin_tab");
		Unibiller.test_complete_next_purchase();
		game_host.press(row.button_1_button_script);
		// About 30 frames for the store purchase to complete.
		game_host.run(0.5f);
		constants.skins bought = game_manager.skin_equipped;
		Assert.NotEqual(constants.skins.NORMAL, bought);
		// The private request queue is read by reflection; when it is empty, every request the
		// purchase sent has been answered.
		System.Collections.ICollection queue = (System.Collections.ICollection)typeof(game_db_server).GetField("m_request_queue", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(game_db.instance.m_server_db);
		Assert.True(game_host.wait_for(() => queue.Count == 0), "the purchase's requests were not answered");

		boot_and_sign_in();
		Assert.True(game_host.wait_for(() => game_manager.skin_equipped == bought), "the other device does not wear the skin");
		game_host.no_script_errors();
	}

	[Fact]
	public async Task a_score_refused_after_a_login_elsewhere_is_kept_offline()
	{
		boot_and_sign_in();
		Assert.True(game_host.wait_for(() => game_db.instance.m_server_db.is_logged_in_server), "not logged into the server");
		Assert.Equal("+", finish_level(game_manager.game_levels.ONE, 1230));

		// the same account logs in on another device: the server refuses this session from now on
		using (HttpClient client = new HttpClient())
		{
			// A second login of the same account, made outside the game.
			await client.PostAsync(m_url + "login.php", new FormUrlEncodedContent(new Dictionary<string, string> { ["a"] = FB.AccessToken, ["p"] = "none" }));
		}
		// The server refuses the score, and the answer is null.
		Assert.Null(finish_level(game_manager.game_levels.TWO, 2500));
		Assert.Equal(2500, game_manager.get_offline_score(1));
		Assert.Equal(1, game_db.instance.m_server_db.is_session_valid); // the level end then shows the double-login dialog
		game_host.no_script_errors();
	}

	[Fact]
	public void a_server_that_cannot_be_reached_leaves_the_game_offline()
	{
		// Nothing listens on the port when the game boots.
		m_server.Dispose();
		boot_and_sign_in();
		Assert.True(game_host.wait_for(() => game_manager.dont_use_server), "the game did not go offline");
		Assert.False(game_db.instance.m_server_db.is_logged_in_server);
		// Going offline also leaves Facebook signed out.
		Assert.False(FB.IsLoggedIn);
		game_host.no_script_errors();
	}
}
