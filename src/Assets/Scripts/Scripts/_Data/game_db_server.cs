/*
 * Keeps the player's game progress in step with a remote game server: login, score, skin and
 * power-up upload and download, friend leaderboards, a per-level rival, news and invite lists.
 * Public methods turn their arguments into form fields and hand them to talk_to_server, which
 * queues a server_request and starts it at once only for login or when nothing else is in flight
 * and the player is logged in. do_current_server_request posts the head request, and
 * wait_for_server_response copies that request's caller callbacks into shared fields before
 * running its handler, then starts the next queued request. Failures go through server_error,
 * which retries immediately, then after a delay, then hands null to the handler. Login responses
 * decide whether local progress is uploaded, erased or overwritten from the server.
 */
using HTTP;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class game_db_server : MonoBehaviour
{
	/// <summary>
	/// Retry ladder for requests other than login. A first failure retries at once and moves to
	/// RETRY_NOW, a second waits 0.25 s and moves to RETRY_AFTER_DELAY, and a third gives up.
	/// Responses starting with "-" or "&lt;" are put straight into RETRY_AFTER_DELAY, so they give
	/// up without any retry.
	/// </summary>
	private enum error_state
	{
		NO_ERROR,
		RETRY_NOW,
		RETRY_AFTER_DELAY
	}

	public class scoping
	{
		// bits of the player info fields sent by update_player_info_on_server (see DB_FIELD_BITS)
		public enum PLAYER_INFO_TYPE
		{
			/// <summary>
			/// Same value as COSTUME and as the only entry in DB_FIELD_BITS, so passing this bit
			/// selects the "costume" field in the request builders.
			/// </summary>
			SKIN = 4
		}
	}

	/// <summary>
	/// Handlers in this class pass null here on an empty response or after retries run out, and an
	/// empty list when the invite list answers "+".
	/// </summary>
	public delegate void player_info_multiple_callback(List<player_info> returned_info);

	/// <summary>
	/// Also used as a plain completion callback by the put requests, which pass on the raw server
	/// text, or null once server_error gives up.
	/// </summary>
	public delegate void get_news_callback(string returned_info);

	/// <summary>
	/// Per-request response handler. wait_for_server_response calls it with the response text or
	/// the cached news; server_error calls it with the login error text, with null after the last
	/// retry, or with "-1" for level-score requests.
	/// </summary>
	private delegate void server_callback(string response);

	/// <summary>
	/// One queued call. Besides the form, it carries the scene index it was made in and the caller
	/// callbacks and news range that are copied back into the shared fields just before its handler
	/// runs, so each response reaches the caller that asked for it.
	/// </summary>
	private class server_request
	{
		/// <summary>
		/// "default" and int.MaxValue are the "not set" markers that IsAllInitialized tests for.
		/// </summary>
		public string post_url = "default";

		public WWWForm post_data;

		/// <summary>
		/// Scene index at enqueue time; compared with m_current_level_index when the response
		/// arrives, to drop responses for a scene that has been left.
		/// </summary>
		public int request_level_index = int.MaxValue;

		public game_db_server.server_callback callback;

		public game_db_server.get_news_callback news_callback;

		public game_db_server.player_info_multiple_callback caller_callback;

		public int first_level = int.MaxValue;

		public int max_level = int.MaxValue;

		/// <summary>
		/// Restored into m_fields_requested before the handler runs, because fill_player_info reads
		/// the field, not the request.
		/// </summary>
		public int fields_requested = int.MaxValue;

		public server_request()
		{
		}

		/// <summary>
		/// Stores every argument as given; talk_to_server builds each request through this
		/// constructor.
		/// </summary>
		public server_request(string url, WWWForm data, int level_index, game_db_server.server_callback cal_server, game_db_server.get_news_callback cal_news, game_db_server.player_info_multiple_callback cal_player_mul, int level_1rst, int level_max, int fields_req)
		{
			this.post_url = url;
			this.post_data = data;
			this.request_level_index = level_index;
			this.callback = cal_server;
			this.news_callback = cal_news;
			this.caller_callback = cal_player_mul;
			this.first_level = level_1rst;
			this.max_level = level_max;
			this.fields_requested = fields_req;
		}

		/// <summary>
		/// Returns true only when the URL, form and both caller callbacks are set and every int has
		/// moved off int.MaxValue; zero counts as set, so a request built with 0 for the levels
		/// still passes those checks.
		/// </summary>
		public bool IsAllInitialized()
		{
			if (this.post_url == "default")
			{
				return false;
			}
			if (this.post_data == null)
			{
				return false;
			}
			// 2147483647 is int.MaxValue, the initialiser value of the int fields.
			if (this.request_level_index == 2147483647)
			{
				return false;
			}
			if (this.callback == null)
			{
				return false;
			}
			if (this.news_callback == null)
			{
				return false;
			}
			if (this.caller_callback == null)
			{
				return false;
			}
			if (this.first_level == 2147483647)
			{
				return false;
			}
			if (this.max_level == 2147483647)
			{
				return false;
			}
			if (this.fields_requested == 2147483647)
			{
				return false;
			}
			return true;
		}
	}

	/// <summary>
	/// Same value as the literal 2 in wait_for_server_response and next_queued_server_request:
	/// requests made while scene 2 was current are not dropped when the scene changes.
	/// </summary>
	private const int LOADING_SCENE_INDEX = 2;

	/// <summary>
	/// Prefix shared by every endpoint constant; server_url swaps it at send time, so the constants
	/// themselves are compared as plain strings elsewhere.
	/// </summary>
	private const string SERVER_URL = "https://www.game-server.example/";

	/// <summary>
	/// When GAME_SERVER_URL is set, its trailing slashes are trimmed and exactly one is added back,
	/// so a value with or without a final slash yields the same endpoint path; unset, the URL comes
	/// back unchanged.
	/// </summary>
	public static string server_url(string url) { return url.Replace(SERVER_URL, (Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? SERVER_URL).TrimEnd('/') + "/"); } // SERVER_URL, or $GAME_SERVER_URL when set

	/// <summary>
	/// Form key for the login token; later requests reuse the literal "a" for the player hash
	/// instead.
	/// </summary>
	private const string LOGIN_AUTH = "a";

	private const string LOGIN_PUSH = "p";

	/// <summary>
	/// login_callback gives up once m_login_retries exceeds 3, the same value as this constant.
	/// </summary>
	private const int LOGIN_TRIES_BEFORE_ERROR = 3;

	public const int COSTUME = 4;

	/// <summary>
	/// The login URL is treated specially elsewhere: it skips the queue wait, gets no player hash,
	/// has no timeout, and its errors go straight to login_callback instead of the retry ladder.
	/// </summary>
	private const string ms_url_login = "https://www.game-server.example/login.php";

	private const string ms_url_player_info = "https://www.game-server.example/get_player.php";

	private const string ms_url_level_score = "https://www.game-server.example/get_level.php";

	private const string ms_url_update_info = "https://www.game-server.example/put_player.php";

	private const string ms_url_beat_me = "https://www.game-server.example/get_beatme.php";

	/// <summary>
	/// News is fetched at most once per scene: the response is cached in m_loaded_news_response
	/// until OnLevelWasLoaded clears it.
	/// </summary>
	private const string ms_url_news = "https://www.game-server.example/get_news.php";

	private const string ms_url_get_score = "https://www.game-server.example/get_score.php";

	private const string ms_url_put_score = "https://www.game-server.example/put_score.php";

	private const string ms_url_get_powerup = "https://www.game-server.example/get_powerup.php";

	private const string ms_url_put_powerup = "https://www.game-server.example/put_powerup.php";

	/// <summary>
	/// Answers with a JSON array of the equipped skin, owned item counts and level scores, read by
	/// synch_all_callback.
	/// </summary>
	private const string ms_url_get_all = "https://www.game-server.example/get_all.php";

	private const string ms_url_get_invite_list = "https://www.game-server.example/get_invite.php";

	private const string ms_url_put_invite_list = "https://www.game-server.example/put_invite.php";

	/// <summary>
	/// Parallel to DB_FIELD_BITS: the name at index i is sent when bit DB_FIELD_BITS[i] is
	/// requested.
	/// </summary>
	private static readonly string[] DB_FIELDS = new string[]
	{
		"costume"
	};

	public static string URL_DAILY = "https://www.game-server.example/get_utc.php";

	[HideInInspector]
	public game_db m_db_root;

	private bool m_logged_into_server;

	private bool m_trying_to_login_to_server;

	/// <summary>
	/// The HTTP request in flight. wait_for_server_timeout sets it to null to make
	/// wait_for_server_response stop waiting and report an error.
	/// </summary>
	private HTTP.Request m_post;

	public bool m_shutdown_fb_dialog_with_invite_showup = true;

	/// <summary>
	/// Shared rather than per-request: overwritten from the current server_request right before its
	/// handler runs, and read by the handlers.
	/// </summary>
	private player_info_multiple_callback m_player_info_multiple_callback;

	private get_news_callback m_get_news_callback;

	/// <summary>
	/// The login response without its leading '*'; do_current_server_request sends it as field "a"
	/// on most later requests.
	/// </summary>
	private string m_player_hash;

	/// <summary>
	/// FIFO of pending requests. The request being served stays at the head until its response or
	/// final error removes it.
	/// </summary>
	private List<server_request> m_request_queue = new List<server_request>();

	/// <summary>
	/// Bit masks tested against fields_to_get, index-matched with DB_FIELDS.
	/// </summary>
	private int[] DB_FIELD_BITS = new int[]
	{
		4
	};

	private int m_fields_requested;

	private string m_requested_facebook_id;

	/// <summary>
	/// Holds the level text of the latest friend-score or rival request, which the callbacks use
	/// only in log lines.
	/// </summary>
	private string m_requested_level;

	/// <summary>
	/// News range, also read by fill_player_info's bit-128 loop; restored per request from
	/// server_request.first_level and max_level.
	/// </summary>
	private int m_news_first_level;

	private int m_news_max_level;

	/// <summary>
	/// Empty means no cached news. Filled by news_callback and reused by get_news and
	/// do_current_server_request.
	/// </summary>
	private string m_loaded_news_response = string.Empty;

	private List<string> m_requested_facebook_ids;

	/// <summary>
	/// Scene index from OnLevelWasLoaded, or -1 after shutdown_server; stamped onto each new
	/// request.
	/// </summary>
	private int m_current_level_index;

	/// <summary>
	/// Non-null while a request is being served; talk_to_server starts a new one only when this is
	/// null, except for login.
	/// </summary>
	private server_request m_current_server_request;

	private error_state m_error_state;

	private tk2dTextMesh m_dialogue_text;

	private bool m_synch_error;

	/// <summary>
	/// Set in login_callback when offline scores exist, so synch_all_callback merges them after
	/// downloading server data.
	/// </summary>
	private bool m_synch_with_offline;

	/// <summary>
	/// Counts empty login responses; login_callback gives up on the fourth.
	/// </summary>
	private int m_login_retries;

	/// <summary>
	/// Set by a "-1" or "-0" response; while set, do_current_server_request sends nothing and fails
	/// the request through server_error.
	/// </summary>
	private bool m_relogin_needed;

	/// <summary>
	/// Counts "-1" responses since the last login; server_login and shutdown_server reset it to 0.
	/// </summary>
	private int m_session_valid;

	[HideInInspector]
	public List<player_info> m_level_score_list;

	public bool is_logged_in_server
	{
		get
		{
			return this.m_logged_into_server;
		}
	}

	public int is_session_valid
	{
		get
		{
			return this.m_session_valid;
		}
	}

	/// <summary>
	/// Returns at once if logged in or a login is pending, so repeated calls start only one login.
	/// Uses the token of a live social connection when one exists, otherwise the stored token; with
	/// neither, or when dont_use_server is set, it clears the pending flag and stops.
	/// </summary>
	public void initialize_server()
	{
		if (this.m_logged_into_server || this.m_trying_to_login_to_server)
		{
			return;
		}
		debug_velvevio.log("GAME_DB: TRY TO LOGIN TO SERVER", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		this.m_error_state = error_state.NO_ERROR;
		this.m_trying_to_login_to_server = true;
		// The live connection counts only when it succeeded and its graph API has been called.
		if (this.m_db_root.m_facebook_db.connection_state == constants.STATE.SUCCESS && this.m_db_root.m_facebook_db.graphical_api_called)
		{
			if (game_manager.pushwoosh_token == null)
			{
				debug_velvevio.log("PUSH TOKEN IS NULL!", false, true, debug_velvevio.VELVEVIO_ERROR_TYPE.E_PW);
			}
			this.server_login(this.m_db_root.m_facebook_db.user_access_token, game_manager.pushwoosh_token);
		}
		else
		{
			if (game_manager.pushwoosh_token == null)
			{
				debug_velvevio.log("PUSH TOKEN IS NULL!", false, true, debug_velvevio.VELVEVIO_ERROR_TYPE.E_PW);
			}
			if (!game_manager.dont_use_server && !string.IsNullOrEmpty(game_manager.facebook_access_token_data))
			{
				// The stored token is copied into the social data object so login_callback's token
				// comparison sees the two as equal.
				this.m_db_root.m_facebook_db.user_access_token = game_manager.facebook_access_token_data;
				this.server_login(this.m_db_root.m_facebook_db.user_access_token, game_manager.pushwoosh_token);
			}
			else
			{
				debug_velvevio.log("GAME_DB: NO FB DATA, CANCEL INITIALIZE", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
				// Cleared here so a later call can try again; otherwise initialize_server would
				// return early for good.
				this.m_trying_to_login_to_server = false;
			}
		}
	}

	/// <summary>
	/// Resets login state only; the request queue, player hash and news cache are left as they are.
	/// </summary>
	public void shutdown_server()
	{
		this.m_logged_into_server = false;
		this.m_trying_to_login_to_server = false;
		// Requests made in an earlier scene no longer match -1, so their responses are dropped on
		// arrival unless they were made in scene 2.
		this.m_current_level_index = -1;
		this.m_session_valid = 0;
	}

	/// <summary>
	/// Starts a fresh session: clears the relogin flag and the "-1" count, then posts the token and
	/// push token to the login URL.
	/// </summary>
	private void server_login(string facebook_token, string push_token)
	{
		if (string.IsNullOrEmpty(push_token))
		{
			// An empty push token is replaced by "none" so the field is never blank.
			push_token = "none";
		}
		this.m_relogin_needed = false;
		this.m_session_valid = 0;
		List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
		list.Add(new KeyValuePair<string, string>("a", facebook_token));
		list.Add(new KeyValuePair<string, string>("p", push_token));
		// Passing ms_url_login makes talk_to_server send this at once, even while another request
		// is current or before any login.
		this.talk_to_server(ms_url_login, list, new server_callback(this.login_callback), null, null, 0, 0, 0);
	}

	/// <summary>
	/// Handles the login result. An error text fails at once, an empty text retries, and a success
	/// stores the player hash and then chooses between a first-time sync, an offline-score merge or
	/// just closing the sync dialogue.
	/// </summary>
	private void login_callback(string response)
	{
		this.m_synch_with_offline = false;
		bool flag = false;
		if (string.IsNullOrEmpty(response) || response.StartsWith("-") || response.StartsWith("<"))
		{
			// A response starting with "-" or "<" means the server refused or returned an HTML
			// page; no retry is made.
			if (!string.IsNullOrEmpty(response) && (response.StartsWith("-") || response.StartsWith("<")))
			{
				debug_velvevio.log("GAME_DB: LOGIN FAILED, GIVING UP", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
				this.m_trying_to_login_to_server = false;
				this.error_dialogue();
				return;
			}
			// Only empty responses count. Four empty replies in a row give retries after the first
			// three and then the error dialogue on the fourth.
			this.m_login_retries++;
			if (this.m_login_retries > 3)
			{
				debug_velvevio.log("GAME_DB: LOGIN FAILED, GIVING UP", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
				this.m_trying_to_login_to_server = false;
				this.error_dialogue();
			}
			else
			{
				debug_velvevio.log("GAME_DB: LOGIN FAILED WITH NULL OR -, TRYING AGAIN", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
				base.StartCoroutine(this.try_login_again(0.5f));
			}
			return;
		}
		debug_velvevio.log("SERVER_LOGIN: SERVER RESPONSE:", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		// A leading '*' marks a newly created server account; it is stripped before the rest is
		// kept as the player hash.
		if (response[0] == '*')
		{
			flag = true;
			response = response.Substring(1);
		}
		this.m_player_hash = response;
		this.m_logged_into_server = true;
		this.m_trying_to_login_to_server = false;
		// Records whether a token was stored before this login; synch_server_data uses it to pick
		// between uploading and erasing local progress.
		bool flag2 = !string.IsNullOrEmpty(game_manager.facebook_access_token_data);
		// The stored token differs from the one just used, or none was stored: treat this as a
		// different account, save the new token and re-sync.
		if (!flag2 || game_manager.facebook_access_token_data != this.m_db_root.m_facebook_db.user_access_token)
		{
			debug_velvevio.log("GAME_DB: ACCESS TOKEN NOT SAME AS STORED LOCALLY, SYNCHING", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
			if (string.IsNullOrEmpty(game_manager.facebook_access_token_data))
			{
				debug_velvevio.log("...BECAUSE THE TOKEN IS NULL!", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
			}
			game_manager.facebook_access_token_data = this.m_db_root.m_facebook_db.user_access_token;
			game_manager.save_user_data();
			this.synch_server_data(flag, flag2);
		}
		else if (!string.IsNullOrEmpty(game_manager.facebook_access_token_data))
		{
			// Same account: looks for any level with an unsent offline score; index i - 1 covers
			// levels 0 to 29.
			for (int i = 1; i <= 30; i++)
			{
				if (game_manager.get_offline_score(i - 1) > 0)
				{
					this.m_synch_with_offline = true;
					break;
				}
			}
			if (this.m_synch_with_offline)
			{
				debug_velvevio.log("SYNCHING OFFLINE DATA", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
				this.m_synch_with_offline = true;
				this.synch_all_at_once();
			}
			else
			{
				this.shutdown_synching_dialogue(false);
			}
		}
		else
		{
			this.shutdown_synching_dialogue(false);
		}
	}

	/// <summary>
	/// Waits on real time, so a zero time scale does not stall the retry.
	/// </summary>
	private IEnumerator try_login_again(float wait_time)
	{
		float end_time = Time.realtimeSinceStartup + wait_time;
		while (Time.realtimeSinceStartup < end_time)
		{
			yield return null;
		}
		// initialize_server returns early while this flag is set, so it has to be cleared first.
		this.m_trying_to_login_to_server = false;
		this.initialize_server();
		yield break;
	}

	/// <summary>
	/// Shows the generic network error dialog when the menu object exists, resets the map's social
	/// button and disconnects the social account. Any exception is logged and swallowed so a failed
	/// dialog cannot stop the login flow.
	/// </summary>
	private void error_dialogue()
	{
		try
		{
			GameObject gameObject = GameObject.Find("apsalar_metrics");
			if (gameObject != null)
			{
				menu_main_script_facebook component = gameObject.GetComponent<menu_main_script_facebook>();
				if (component != null && component.dialog_box != null)
				{
					this.shutdown_synching_dialogue(false);
					// set_all(true, false) is undone by the dialog's destroy delegate with
					// set_all(false, true).
					common_script_dialog_box_base.set_all(true, false);
					GameObject gameObject2 = game_db.instance.create_dialog_with_message(true, string.Empty);
					common_script_dialog_box_base component2 = gameObject2.GetComponent<common_script_dialog_box_base>();
					component2.set_up_as_genaric_error(string.Empty, locale.NETWORK_ERROR_MESSAGE, null, true);
					component2.on_destroy_remove_pause = true;
					component2.on_destory_remove_fade = true;
					component2.on_destroy_delegate += delegate()
					{
						common_script_dialog_box_base.set_all(false, true);
					};
				}
			}
			menus_world_select_map_facebook_button menus_world_select_map_facebook_button = UnityEngine.Object.FindObjectOfType(typeof(menus_world_select_map_facebook_button)) as menus_world_select_map_facebook_button;
			if (menus_world_select_map_facebook_button != null)
			{
				menus_world_select_map_facebook_button.init_button_placement();
			}
			game_db.instance.facebook_disconnect();
		}
		catch (Exception ex)
		{
			debug_velvevio.log(ex.Message, false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		}
	}

	/// <summary>
	/// New server account with no prior stored token: local progress is uploaded. New account after
	/// another account's token: local progress is wiped. Existing account: local data is wiped and
	/// replaced by the server copy.
	/// </summary>
	private void synch_server_data(bool brand_new_account, bool old_account_exists)
	{
		if (brand_new_account)
		{
			if (!old_account_exists)
			{
				debug_velvevio.log("GAME_DB: NEW SERVER ACCOUNT, STORING EXISTING PROGRESS", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
				this.store_all_progress(null);
			}
			else
			{
				debug_velvevio.log("GAME_DB: NEW SERVER ACCOUNT, ERASING EXISTING PROGRESS", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
				this.erase_all_progress();
			}
			this.shutdown_synching_dialogue(false);
			return;
		}
		// Erasing first means anything the server copy lacks ends at zero instead of keeping the
		// previous account's value.
		this.erase_all_progress();
		this.synch_all_at_once();
	}

	private void shutdown_synching_dialogue(bool reload_map_needed)
	{
		GameObject gameObject = GameObject.Find("apsalar_metrics");
		if (gameObject != null)
		{
			menu_main_script_facebook component = gameObject.GetComponent<menu_main_script_facebook>();
			if (component != null)
			{
				component.shutdown(null, reload_map_needed, null, false);
				debug_velvevio.log("DESTROYING DIALOGUE FROM SYNCH_SERVER_DATA", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
			}
			else
			{
				debug_velvevio.log("COULD NOT FIND dialogue SYNCH_SERVER_DATA", true, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
			}
		}
		else
		{
			debug_velvevio.log("DIALOG MISSING FOR shutdown_synching_dialogue()", true, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		}
	}

	/// <summary>
	/// Resets scores, skins, power-ups, equipped skin, the unlocked position and offline scores to
	/// their starting values.
	/// </summary>
	private void erase_all_progress()
	{
		for (int i = 0; i < 30; i++)
		{
			// Level index i maps to world i / 6 + 1 and level i % 6 + 1; for example i = 13 gives
			// world 3, level 2.
			game_manager.set_best_score_for_level((game_manager.game_worlds)(i / 6 + 1), (game_manager.game_levels)(i % 6 + 1), 0);
		}
		// Starts at 1, so skin value 0 is left as it is.
		for (int j = 1; j < constants.SKIN_SERVER_CODES.Length; j++)
		{
			game_manager.set_skin_owned((constants.skins)j, false);
		}
		for (int k = 0; k < constants.POWERUP_SERVER_CODES.Length; k++)
		{
			// Power-up index 1 gets set_initial_lives instead of 0.
			if (k == 1)
			{
				game_manager.set_initial_lives();
			}
			else
			{
				game_manager.set_power_ups_owned((game_data_manager.power_ups)k, 0);
			}
		}
		game_manager.skin_equipped = constants.skins.NORMAL;
		// Unlocked progress returns to world BAMBOO, level ONE; the setters run only when it is
		// not already there.
		if (game_manager.get_highest_world() != game_manager.game_worlds.BAMBOO || game_manager.get_highest_level() != game_manager.game_levels.ONE)
		{
			game_manager.set_highest_world(game_manager.game_worlds.BAMBOO);
			game_manager.set_highest_level(game_manager.game_levels.ONE);
		}
		for (int l = 0; l < 30; l++)
		{
			game_manager.game_worlds world = (game_manager.game_worlds)(l / 6 + 1);
			game_manager.game_levels level = (game_manager.game_levels)(l % 6 + 1);
			game_manager.set_offline_score(world, level, 0);
		}
	}

	/// <summary>
	/// Uploads local progress as two queued requests: owned skins and power-ups to put_powerup,
	/// then best scores to put_score. callback travels with each request and is invoked by its
	/// handler, so it may be called twice.
	/// </summary>
	public void store_all_progress(get_news_callback callback)
	{
		debug_velvevio.log("GAME_DB: STORING ALL SCORES, SKINS, AND POWERUPS ON SERVER", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
		string text = string.Empty;
		for (int i = 0; i < constants.SKIN_SERVER_CODES.Length; i++)
		{
			// SKIN_SERVER_CODES[i] belongs to skin value i + 1; skin 0 has no code.
			if (game_manager.skin_owned((constants.skins)(i + 1)))
			{
				string str = constants.SKIN_SERVER_CODES[i];
				// Builds "code=1," per owned skin and "code=count," per power-up with a count
				// above 0.
				text = text + str + "=" + "1" + ",";
			}
		}
		for (int j = 0; j < constants.POWERUP_SERVER_CODES.Length; j++)
		{
			int num_power_ups_remaining = game_manager.get_num_power_ups_remaining((game_data_manager.power_ups)j);
			if (num_power_ups_remaining > 0)
			{
				string str2 = constants.POWERUP_SERVER_CODES[j];
				text = text + str2 + "=" + num_power_ups_remaining.ToString() + ",";
			}
		}
		if (!string.IsNullOrEmpty(text))
		{
			// Drops the trailing comma; an empty list sends no request.
			text = text.Substring(0, text.Length - 1);
			list.Add(new KeyValuePair<string, string>("f", text));
			this.talk_to_server(ms_url_put_powerup, list, new server_callback(this.store_skin_callback), null, callback, 0, 0, 0);
		}
		// Safe to clear because talk_to_server copies the pairs into its WWWForm before returning.
		list.Clear();
		text = string.Empty;
		// Scores are sent only for the unbroken run from level 1: with 120, 90 and 0 for levels 1
		// to 3 the field is "1=120,2=90", and nothing after level 3 is sent.
		for (int k = 1; k <= 30; k++)
		{
			int best_score_for_level = game_manager.get_best_score_for_level((game_manager.game_worlds)((k - 1) / 6 + 1), (game_manager.game_levels)((k - 1) % 6 + 1));
			if (best_score_for_level > 0)
			{
				text = text + k.ToString() + "=" + best_score_for_level + ",";
			}
			else
			{
				break;
			}
		}
		if (!string.IsNullOrEmpty(text))
		{
			text = text.Substring(0, text.Length - 1);
			list.Add(new KeyValuePair<string, string>("f", text));
			this.talk_to_server(ms_url_put_score, list, new server_callback(this.update_info_callback), null, callback, 0, 0, 0);
		}
	}

	/// <summary>
	/// Sends no fields of its own; do_current_server_request adds the player hash.
	/// </summary>
	private void synch_all_at_once()
	{
		List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
		this.talk_to_server(ms_url_get_all, list, new server_callback(this.synch_all_callback), null, null, 0, 0, 0);
	}

	/// <summary>
	/// Applies the server's copy of the player's data. On an empty or "-" response it closes the
	/// sync dialogue and changes nothing; otherwise it reads up to three array entries and, when
	/// m_synch_with_offline is set, merges offline scores before closing the dialogue with a map
	/// reload.
	/// </summary>
	private void synch_all_callback(string results)
	{
		debug_velvevio.log("SYNCH ALL DATA: SERVER RESPONSE:", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		debug_velvevio.log(results, false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		this.m_synch_error = false;
		if (string.IsNullOrEmpty(results) || results == "-")
		{
			this.m_synch_error = true;
			this.shutdown_synching_dialogue(false);
		}
		if (!this.m_synch_error)
		{
			// Entry 0 is a list whose first item is the equipped skin as text, entry 1 maps server
			// codes to counts, and entry 2 maps level numbers to scores; all values are parsed
			// with int.Parse.
			List<object> list = (List<object>)Facebook.MiniJSON.Json.Deserialize(results);
			if (list.Count > 0)
			{
				List<object> list2 = (List<object>)list[0];
				int skin = int.Parse((string)list2[0]);
				constants.skins skins = (constants.skins)skin;
				// Skin values at or beyond NUM are treated as NORMAL; NORMAL itself is neither
				// added nor equipped.
				if (skins != constants.skins.NORMAL)
				{
					if (skins >= constants.skins.NUM)
					{
						skins = constants.skins.NORMAL;
					}
					game_manager.add_skin(skins);
					game_manager.skin_equipped = skins;
				}
			}
			if (list.Count > 1)
			{
				Dictionary<string, object> dictionary = (Dictionary<string, object>)list[1];
				foreach (KeyValuePair<string, object> current in dictionary)
				{
					int num = int.Parse((string)current.Value);
					bool flag = false;
					for (int i = 0; i < constants.POWERUP_SERVER_CODES.Length; i++)
					{
						if (current.Key.Equals(constants.POWERUP_SERVER_CODES[i]))
						{
							flag = true;
							game_manager.set_power_ups_owned((game_data_manager.power_ups)i, num);
						}
					}
					if (!flag)
					{
						for (int j = 0; j < constants.SKIN_SERVER_CODES.Length; j++)
						{
							if (current.Key.Equals(constants.SKIN_SERVER_CODES[j]))
							{
								// For skins, 1 means owned and any other number means not owned.
								if (num == 1)
								{
									game_manager.set_skin_owned((constants.skins)(j + 1), true);
								}
								else
								{
									game_manager.set_skin_owned((constants.skins)(j + 1), false);
								}
							}
						}
					}
				}
			}
			if (list.Count > 2)
			{
				Dictionary<string, object> dictionary2 = (Dictionary<string, object>)list[2];
				int num2 = 0;
				foreach (KeyValuePair<string, object> current2 in dictionary2)
				{
					// Keys are 1-based level numbers, so "13" becomes index 12, which is world 3,
					// level 1.
					int num3 = int.Parse(current2.Key) - 1;
					int num4 = int.Parse((string)current2.Value);
					game_manager.set_best_score_for_level((game_manager.game_worlds)(num3 / 6 + 1), (game_manager.game_levels)(num3 % 6 + 1), num4);
					if (num4 > 0)
					{
						// Holds the level after the last scored one in enumeration order, 1-based:
						// a positive score on level 8 gives 9.
						num2 = num3 + 1 + 1;
					}
				}
				// A score on level 30 would point past the end, so the result is capped at 30.
				if (num2 > 30)
				{
					num2 = 30;
				}
				// Turns the level number into world and level. For 9: world 9 / 6 + 1 = 2, level 9
				// % 6 = 3. For 12 the remainder is 0, so it becomes world 2, level 6 rather than
				// world 3, level 0.
				int num5 = num2 / 6 + 1;
				int num6 = num2 % 6;
				if (num6 == 0)
				{
					num5--;
					num6 = 6;
				}
				game_manager.game_worlds game_worlds = (game_manager.game_worlds)num5;
				game_manager.game_levels game_levels = (game_manager.game_levels)num6;
				game_manager.set_highest_world(game_worlds);
				game_manager.set_highest_level(game_levels);
			}
			if (this.m_synch_with_offline)
			{
				// Runs after the download, so a higher offline score replaces the score just taken
				// from the server.
				this.synch_offline_changes();
			}
			debug_velvevio.log("SHUTDOWN SYNCHING DIALOGUE", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
			this.shutdown_synching_dialogue(true);
		}
		else
		{
			debug_velvevio.log("THERE WAS A SYNCH ERROR", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		}
	}

	/// <summary>
	/// Moves each positive offline score into the best score when higher, clears it and uploads all
	/// of them in one put_score request; for example an offline score of 500 at index 7 is sent as
	/// "8=500".
	/// </summary>
	public void synch_offline_changes()
	{
		string text = string.Empty;
		for (int i = 0; i < 30; i++)
		{
			int offline_score = game_manager.get_offline_score(i);
			if (offline_score > 0)
			{
				game_manager.game_worlds world = (game_manager.game_worlds)(i / 6 + 1);
				game_manager.game_levels level = (game_manager.game_levels)(i % 6 + 1);
				if (game_manager.get_best_score_for_level(world, level) < offline_score)
				{
					game_manager.set_best_score_for_level(world, level, offline_score);
				}
				text = text + (i + 1).ToString() + "=" + offline_score + ",";
				// Cleared before the upload finishes; if it fails, nothing here puts the score
				// back in the offline slot.
				game_manager.set_offline_score(world, level, 0);
			}
		}
		if (!string.IsNullOrEmpty(text))
		{
			text = text.Substring(0, text.Length - 1);
			debug_velvevio.log("SYNCH_OFFLINE: FIELDS = " + text, false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
			List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
			list.Add(new KeyValuePair<string, string>("f", text));
			this.talk_to_server(ms_url_put_score, list, new server_callback(this.update_info_callback), null, null, 0, 0, 0);
		}
	}

	/// <summary>
	/// Only clears the logged-in flag; the player hash and queued requests are kept.
	/// </summary>
	public void server_logout()
	{
		if (this.m_logged_into_server)
		{
			debug_velvevio.log("LOGOUT FROM SERVER", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
			this.m_logged_into_server = false;
		}
	}

	/// <summary>
	/// Answers straight from local data when all_info_is_local allows it; otherwise it asks the
	/// server for the DB_FIELDS names of the set bits. fields_to_get is also kept in
	/// m_fields_requested for fill_player_info.
	/// </summary>
	public void get_player_info(string facebook_id, int fields_to_get, player_info_multiple_callback callback, int first_level = 0, int max_level = 0)
	{
		this.m_requested_facebook_id = facebook_id;
		this.m_fields_requested = fields_to_get;
		// all_info_is_local returns false whenever bit 4 is set, so a costume request always goes
		// to the server.
		if (this.all_info_is_local(this.m_requested_facebook_id, fields_to_get))
		{
			player_info item = this.fill_player_info(this.m_requested_facebook_id, null);
			List<player_info> obj = new List<player_info>
			{
				item
			};
			callback(obj);
			return;
		}
		string text = string.Empty;
		int num = 0;
		int[] dB_FIELD_BITS = this.DB_FIELD_BITS;
		// Builds a comma-separated name list in DB_FIELDS order; fields_to_get = 4 gives
		// "costume".
		for (int i = 0; i < dB_FIELD_BITS.Length; i++)
		{
			int num2 = dB_FIELD_BITS[i];
			if ((fields_to_get & num2) != 0)
			{
				if (string.IsNullOrEmpty(text))
				{
					text += game_db_server.DB_FIELDS[num];
				}
				else
				{
					text = text + "," + game_db_server.DB_FIELDS[num];
				}
			}
			num++;
		}
		List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
		list.Add(new KeyValuePair<string, string>("f", text));
		debug_velvevio.log("GET INFO FROM SERVER...", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		this.talk_to_server(ms_url_player_info, list, new server_callback(this.get_info_callback), callback, null, first_level, max_level, fields_to_get);
	}

	/// <summary>
	/// Splits the reply on commas and lets fill_player_info read the values in bit order, then
	/// passes a one-entry list to the shared callback; an empty reply gives null.
	/// </summary>
	private void get_info_callback(string response)
	{
		if (string.IsNullOrEmpty(response))
		{
			if (this.m_player_info_multiple_callback != null)
			{
				this.m_player_info_multiple_callback(null);
			}
			return;
		}
		debug_velvevio.log("GET INFO: SERVER RESPONSE:", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		debug_velvevio.log(response, false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		string[] server_data = response.Split(new char[]
		{
			','
		});
		player_info item = this.fill_player_info(this.m_requested_facebook_id, server_data);
		List<player_info> returned_info = new List<player_info>
		{
			item
		};
		if (this.m_player_info_multiple_callback != null)
		{
			this.m_player_info_multiple_callback(returned_info);
		}
	}

	/// <summary>
	/// Requests every score for one level; the reply is matched against the player and the friends
	/// list by get_friend_level_scores_callback.
	/// </summary>
	public void get_friend_level_scores(string level, player_info_multiple_callback callback)
	{
		this.m_requested_level = level;
		List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
		list.Add(new KeyValuePair<string, string>("l", this.m_requested_level));
		debug_velvevio.log("GET LEVEL " + this.m_requested_level + " SCORE FROM SERVER...", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		this.talk_to_server(ms_url_level_score, list, new server_callback(this.get_friend_level_scores_callback), callback, null, 0, 0, 0);
	}

	/// <summary>
	/// Parses the level leaderboard. "-1" or "-0" yields a single marker entry with user_id "flag".
	/// Any other reply is read as triples, and when an id matches neither the player nor a known
	/// friend the social friend lookup runs before the list is returned.
	/// </summary>
	private void get_friend_level_scores_callback(string response)
	{
		if (string.IsNullOrEmpty(response))
		{
			if (this.m_player_info_multiple_callback != null)
			{
				this.m_player_info_multiple_callback(null);
			}
			return;
		}
		debug_velvevio.log("GET LEVEL " + this.m_requested_level + " SCORE: SERVER RESPONSE:", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		debug_velvevio.log(response, false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		this.m_level_score_list = new List<player_info>();
		bool flag = false;
		if (response == "-1" || response == "-0")
		{
			if (this.m_player_info_multiple_callback != null)
			{
				player_info item = new player_info
				{
					user_id = "flag"
				};
				this.m_level_score_list.Add(item);
				this.m_player_info_multiple_callback(this.m_level_score_list);
				return;
			}
		}
		string[] array = response.Split(new char[]
		{
			','
		});
		// Triples of id, costume and score: "u1,2,500,u2,0,300" gives two entries, and leftover
		// items that do not form a full triple are ignored.
		for (int i = 0; i < array.Length / 3; i++)
		{
			player_info player_info = new player_info();
			player_info.user_id = array[i * 3];
			player_info.m_costume = uint.Parse(array[i * 3 + 1]);
			player_info.m_level_score = uint.Parse(array[i * 3 + 2]);
			// The player's own row takes the name, and the picture when present, from the local
			// profile.
			if (player_info.user_id == this.m_db_root.m_facebook_db.user_info.user_id)
			{
				if (this.m_db_root.m_facebook_db.user_info.user_profile_picture != null)
				{
					player_info.user_profile_picture = this.m_db_root.m_facebook_db.user_info.user_profile_picture;
				}
				player_info.m_user_full_name = this.m_db_root.m_facebook_db.user_info.m_user_full_name;
				this.m_level_score_list.Add(player_info);
			}
			else
			{
				bool flag2 = false;
				for (int j = 0; j != this.m_db_root.m_facebook_db.user_info.friends_count; j++)
				{
					if (this.m_db_root.m_facebook_db.user_info.get_friend_at(j).user_id == player_info.user_id)
					{
						flag2 = true;
						if (this.m_db_root.m_facebook_db.user_info.get_friend_at(j).user_profile_picture != null)
						{
							player_info.user_profile_picture = this.m_db_root.m_facebook_db.user_info.get_friend_at(j).user_profile_picture;
						}
						player_info.m_user_full_name = this.m_db_root.m_facebook_db.user_info.get_friend_at(j).m_user_full_name;
						this.m_level_score_list.Add(player_info);
						break;
					}
				}
				// Unknown ids are kept with the name "null" so the lookup callback can drop them
				// if the lookup does not fill them in.
				if (!flag2)
				{
					debug_velvevio.log("couldn't find the friend for id - " + player_info.user_id, false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
					flag = true;
					player_info.m_user_full_name = "null";
					this.m_level_score_list.Add(player_info);
				}
			}
		}
		// The list goes to the caller now only when every id was matched; otherwise the lookup
		// callback delivers it.
		if (this.m_player_info_multiple_callback != null && !flag)
		{
			this.m_player_info_multiple_callback(this.m_level_score_list);
		}
		else if (flag)
		{
			game_db.instance.m_facebook_db.get_missing_friends_info_graph_query(new game_db_facebook.get_friends_callback(this.get_friend_level_scores_with_fb_callback));
		}
	}

	/// <summary>
	/// Runs after the social friend lookup. Entries whose name is still "null" are removed, with i
	/// stepped back so the shifted next entry is not skipped; an empty result is passed on as null.
	/// </summary>
	private void get_friend_level_scores_with_fb_callback()
	{
		for (int i = 0; i < this.m_level_score_list.Count; i++)
		{
			if (this.m_level_score_list[i].m_user_full_name == "null")
			{
				debug_velvevio.log(this.m_level_score_list[i].user_id + " id has null for name and wasn't found after our attempt to retrieve from FB. friend is no longer your friend. Removing!", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
				this.m_level_score_list.RemoveAt(i);
				i--;
			}
		}
		if (this.m_player_info_multiple_callback != null)
		{
			if (this.m_level_score_list != null && this.m_level_score_list.Count > 0)
			{
				this.m_player_info_multiple_callback(this.m_level_score_list);
			}
			else
			{
				this.m_player_info_multiple_callback(null);
			}
		}
	}

	/// <summary>
	/// When not logged in, the caller at once gets one entry with user_id "-", the same marker used
	/// for "no rival".
	/// </summary>
	public void get_player_to_beat(string level, player_info_multiple_callback callback)
	{
		if (!this.m_logged_into_server)
		{
			player_info item = new player_info
			{
				user_id = "-"
			};
			List<player_info> returned_info = new List<player_info>
			{
				item
			};
			callback(returned_info);
			return;
		}
		this.m_requested_level = level;
		List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
		list.Add(new KeyValuePair<string, string>("l", this.m_requested_level));
		debug_velvevio.log("GET BEAT-ME FOR LEVEL " + this.m_requested_level + " FROM SERVER...", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		this.talk_to_server(ms_url_beat_me, list, new server_callback(this.beat_me_callback), callback, null, 0, 0, 0);
	}

	/// <summary>
	/// Reads the rival for a level. "+" or "-" yields the "-" marker; otherwise the reply is
	/// "id,costume,score". A rival not in the friends list goes through the same friend lookup as
	/// the leaderboard, using a one-entry m_level_score_list.
	/// </summary>
	public void beat_me_callback(string response)
	{
		bool flag = false;
		if (response != null)
		{
			debug_velvevio.log("response string from server - " + response, false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		}
		else
		{
			debug_velvevio.log("response string from server - null", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		}
		if (string.IsNullOrEmpty(response))
		{
			debug_velvevio.log("GAME_DB: BEAT ME RESPONSE IS NULL", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
			this.m_player_info_multiple_callback(null);
			return;
		}
		debug_velvevio.log("GAME_DB: BEAT ME RESPONSE IS " + response, false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		player_info player_info = new player_info();
		if (response == "+" || response == "-")
		{
			player_info.user_id = "-";
		}
		else
		{
			string[] array = response.Split(new char[]
			{
				','
			});
			player_info.user_id = array[0];
			player_info.m_costume = uint.Parse(array[1]);
			player_info.m_level_score = uint.Parse(array[2]);
			for (int i = 0; i != this.m_db_root.m_facebook_db.user_info.friends_count; i++)
			{
				if (this.m_db_root.m_facebook_db.user_info.get_friend_at(i).user_id == player_info.user_id)
				{
					if (this.m_db_root.m_facebook_db.user_info.get_friend_at(i).user_profile_picture != null)
					{
						player_info.user_profile_picture = this.m_db_root.m_facebook_db.user_info.get_friend_at(i).user_profile_picture;
					}
					player_info.m_user_full_name = this.m_db_root.m_facebook_db.user_info.get_friend_at(i).m_user_full_name;
					flag = true;
					break;
				}
			}
		}
		// The result goes straight back when the rival is a known friend or is the "-" marker.
		if (flag || player_info.user_id == "-")
		{
			List<player_info> returned_info = new List<player_info>
			{
				player_info
			};
			this.m_player_info_multiple_callback(returned_info);
		}
		else
		{
			player_info.m_user_full_name = "null";
			this.m_level_score_list = new List<player_info> { player_info };
			game_db.instance.m_facebook_db.get_missing_friends_info_graph_query(new game_db_facebook.get_friends_callback(this.get_friend_level_scores_with_fb_callback));
		}
	}

	/// <summary>
	/// Does nothing in the editor. A cached reply for this scene is passed through news_callback at
	/// once; otherwise the request is queued.
	/// </summary>
	public void get_news(int first_level, int max_level, get_news_callback callback)
	{
		if (Application.isEditor)
		{
			return;
		}
		this.m_get_news_callback = callback;
		this.m_news_first_level = first_level;
		this.m_news_max_level = max_level;
		List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
		if (string.IsNullOrEmpty(this.m_loaded_news_response))
		{
			debug_velvevio.log("GET NEWS FROM SERVER...", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
			this.talk_to_server(ms_url_news, list, new server_callback(this.news_callback), null, callback, first_level, max_level, 0);
		}
		else
		{
			debug_velvevio.log("GET NEWS FROM LOCAL...", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
			this.news_callback(this.m_loaded_news_response);
		}
	}

	/// <summary>
	/// Caches the raw reply for the rest of the scene, then passes the caller the text from its
	/// first '{' on; "-", "+" and null give the caller null.
	/// </summary>
	public void news_callback(string response)
	{
		debug_velvevio.log(string.Concat(new object[]
		{
			"GET NEWS LEVELS ",
			this.m_news_first_level,
			"-",
			this.m_news_max_level,
			": SERVER RESPONSE:"
		}), false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		debug_velvevio.log(response, false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		this.m_loaded_news_response = response;
		if (response != null && response != "-" && response != "+")
		{
			if (!response.StartsWith("{"))
			{
				response = response.Substring(response.IndexOf('{'));
				debug_velvevio.log("EDITED RESPONSE:", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
				debug_velvevio.log(response, false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
			}
			this.m_get_news_callback(response);
		}
		else
		{
			this.m_get_news_callback(null);
		}
	}

	/// <summary>
	/// Does nothing when not logged in. Uploads recent score plus bonus for the current level,
	/// after first queuing any offline scores.
	/// </summary>
	public void update_current_score(get_news_callback callback)
	{
		if (!this.m_logged_into_server)
		{
			return;
		}
		// Level number from world and level: world 2, level 3 gives (2 - 1) * 6 + 3 = 9.
		int num = ((int)game_manager.get_current_world() - 1) * 6 + (int)game_manager.get_current_level();
		debug_velvevio.log("FINISHED LEVEL = " + num.ToString(), false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		string text = num.ToString() + "=" + (game_manager.get_recent_score() + game_manager.instance.get_recent_bonus()).ToString();
		List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
		list.Add(new KeyValuePair<string, string>("f", text));
		debug_velvevio.log("SET CURRENT SCORE FOR LEVEL " + num.ToString() + " ON SERVER...", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		// Queued first, so offline scores reach the server before the current score.
		this.synch_offline_changes();
		this.talk_to_server(ms_url_put_score, list, new server_callback(this.update_current_score_callback), null, callback, 0, 0, 0);
	}

	private void update_current_score_callback(string response)
	{
		debug_velvevio.log("SET CURRENT SCORE: SERVER RESPONSE:", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		debug_velvevio.log(response, false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		// An empty or "-" reply means the upload failed, so the score is kept as an offline score
		// for the next sync.
		if (string.IsNullOrEmpty(response) || response.StartsWith("-"))
		{
			game_manager.set_offline_score(game_manager.get_current_world(), game_manager.get_current_level(), game_manager.get_recent_score() + game_manager.instance.get_recent_bonus());
		}
		if (this.m_get_news_callback != null)
		{
			this.m_get_news_callback(response);
		}
	}

	/// <summary>
	/// Does nothing when not logged in. Sends "name=value" for each requested field; for the
	/// costume bit the value is the equipped skin's number, for example "costume=3".
	/// </summary>
	public void update_player_info_on_server(int fields_to_get, get_news_callback callback)
	{
		if (!this.m_logged_into_server)
		{
			return;
		}
		string text = string.Empty;
		int num = 0;
		int[] dB_FIELD_BITS = this.DB_FIELD_BITS;
		for (int i = 0; i < dB_FIELD_BITS.Length; i++)
		{
			int num2 = dB_FIELD_BITS[i];
			if ((fields_to_get & num2) != 0)
			{
				if (!string.IsNullOrEmpty(text))
				{
					text += ",";
				}
				text = text + game_db_server.DB_FIELDS[num] + "=";
				int num3 = fields_to_get & num2;
				if (num3 == 4)
				{
					text += ((int)game_manager.skin_equipped).ToString();
				}
			}
			num++;
		}
		List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
		list.Add(new KeyValuePair<string, string>("f", text));
		debug_velvevio.log("SET INFO ON SERVER...", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		this.talk_to_server(ms_url_update_info, list, new server_callback(this.update_info_callback), null, callback, 0, 0, 0);
	}

	private void update_info_callback(string response)
	{
		debug_velvevio.log("SET INFO: SERVER RESPONSE:", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		debug_velvevio.log(response, false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		if (this.m_get_news_callback != null)
		{
			this.m_get_news_callback(response);
		}
	}

	/// <summary>
	/// Skin values are 1-based here, so the code index is the skin value minus 1.
	/// </summary>
	public void store_skin_on_server(constants.skins skin_to_store, get_news_callback callback)
	{
		string text = constants.SKIN_SERVER_CODES[(int)skin_to_store - 1];
		List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
		list.Add(new KeyValuePair<string, string>("f", text + "=" + "1"));
		debug_velvevio.log("STORE SKIN ON SERVER...", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		this.talk_to_server(ms_url_put_powerup, list, new server_callback(this.store_skin_callback), null, callback, 0, 0, 0);
	}

	private void store_skin_callback(string response)
	{
		debug_velvevio.log("STORE SKIN ON SERVER: SERVER RESPONSE:", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		debug_velvevio.log(response, false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		if (this.m_get_news_callback != null)
		{
			this.m_get_news_callback(response);
		}
	}

	public void store_powerup_on_server(game_data_manager.power_ups powerup_to_store, int number, get_news_callback callback)
	{
		string text = constants.POWERUP_SERVER_CODES[(int)powerup_to_store];
		List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
		list.Add(new KeyValuePair<string, string>("f", text + "=" + number.ToString()));
		debug_velvevio.log("STORE POWERUP ON SERVER...", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		this.talk_to_server(ms_url_put_powerup, list, new server_callback(this.store_powerup_callback), null, callback, 0, 0, 0);
	}

	/// <summary>
	/// The two lists are read in step, so numbers[i] is the count for powerups_to_store[i]; for
	/// example two items give "codeA=3,codeB=1".
	/// </summary>
	public void store_powerup_on_server(List<game_data_manager.power_ups> powerups_to_store, List<int> numbers, get_news_callback callback)
	{
		List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
		string text = string.Empty;
		for (int i = 0; i < powerups_to_store.Count; i++)
		{
			if (i != 0)
			{
				text += ",";
			}
			string str = constants.POWERUP_SERVER_CODES[(int)powerups_to_store[i]];
			text = text + str + "=" + numbers[i].ToString();
		}
		list.Add(new KeyValuePair<string, string>("f", text));
		debug_velvevio.log("STORE POWERUPS ON SERVER...", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		this.talk_to_server(ms_url_put_powerup, list, new server_callback(this.store_powerup_callback), null, callback, 0, 0, 0);
	}

	private void store_powerup_callback(string response)
	{
		debug_velvevio.log("STORE POWERUPS ON SERVER: SERVER RESPONSE:", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		debug_velvevio.log(response, false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		if (this.m_get_news_callback != null)
		{
			this.m_get_news_callback(response);
		}
	}

	/// <summary>
	/// Returns false as soon as a requested bit is one of 4, 8, 16, 32 or 128; otherwise the data
	/// can be filled locally.
	/// </summary>
	private bool all_info_is_local(string facebook_id, int fields_to_get)
	{
		int[] dB_FIELD_BITS = this.DB_FIELD_BITS;
		for (int i = 0; i < dB_FIELD_BITS.Length; i++)
		{
			int num = dB_FIELD_BITS[i];
			switch (fields_to_get & num)
			{
			case 4:
				return false;
			case 8:
				return false;
			case 16:
				return false;
			case 32:
				return false;
			case 128:
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Builds a player_info from the friend entry with this id and from the server values. num
	/// steps through server_data once per requested field, so the values must arrive in
	/// DB_FIELD_BITS order.
	/// </summary>
	private player_info fill_player_info(string facebook_id, string[] server_data = null)
	{
		player_info player_info = new player_info();
		facebook_user_info facebook_user_info = null;
		for (int i = 0; i != this.m_db_root.m_facebook_db.user_info.friends_count; i++)
		{
			if (this.m_db_root.m_facebook_db.user_info.get_friend_at(i).user_id == facebook_id)
			{
				facebook_user_info = this.m_db_root.m_facebook_db.user_info.get_friend_at(i);
				break;
			}
		}
		int num = 0;
		int[] dB_FIELD_BITS = this.DB_FIELD_BITS;
		for (int j = 0; j < dB_FIELD_BITS.Length; j++)
		{
			int num2 = dB_FIELD_BITS[j];
			// Masks with m_fields_requested, the value restored from the current request, not with
			// a parameter.
			switch (this.m_fields_requested & num2)
			{
			case 1:
				player_info.user_id = facebook_id;
				num++;
				break;
			case 2:
				player_info.m_user_full_name = facebook_user_info.m_user_full_name;
				num++;
				break;
			case 4:
				player_info.m_costume = uint.Parse(server_data[num]);
				num++;
				break;
			case 8:
				player_info.m_utc_started = ulong.Parse(server_data[num]);
				num++;
				break;
			case 16:
				player_info.m_utc_last_played = ulong.Parse(server_data[num]);
				num++;
				break;
			case 32:
				player_info.m_utc_daily_gift = ulong.Parse(server_data[num]);
				num++;
				break;
			case 64:
				player_info.user_profile_picture = facebook_user_info.user_profile_picture;
				num++;
				break;
			case 128:
			{
				// Reads one value per level between the news range bounds, starting at num.
				for (int k = 0; k < this.m_news_max_level - this.m_news_first_level; k++)
				{
					player_info.m_all_level_scores[k] = uint.Parse(server_data[num + k]);
				}
				num++;
				break;
			}
			}
		}
		return player_info;
	}

	/// <summary>
	/// Sends the ids joined with commas; the callback runs with the server's reply when it arrives.
	/// </summary>
	public void put_invite_list(List<string> friends, get_news_callback callback = null)
	{
		List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
		string text = string.Empty;
		for (int i = 0; i < friends.Count; i++)
		{
			if (i != 0)
			{
				text += ",";
			}
			text += friends[i];
		}
		list.Add(new KeyValuePair<string, string>("f", text));
		debug_velvevio.log("STORE INVITES ON SERVER...", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		this.talk_to_server(ms_url_put_invite_list, list, new server_callback(this.put_invite_callback), null, callback, 0, 0, 0);
	}

	private void put_invite_callback(string response)
	{
		debug_velvevio.log("STORE INVITES ON SERVER: SERVER RESPONSE:", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		debug_velvevio.log(response, false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		if (this.m_get_news_callback != null)
		{
			this.m_get_news_callback(response);
		}
	}

	public void get_invite_list(player_info_multiple_callback callback)
	{
		List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
		// Sends the access token under "a"; do_current_server_request skips adding the player hash
		// for this URL, so this value stays the only "a".
		list.Add(new KeyValuePair<string, string>("a", this.m_db_root.m_facebook_db.user_access_token));
		debug_velvevio.log("GET INVITES FROM SERVER...", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		this.talk_to_server(ms_url_get_invite_list, list, new server_callback(this.get_invite_list_callback), callback, null, 0, 0, 0);
	}

	/// <summary>
	/// Turns the invite reply into player_info entries with only user_id set. Empty, "-1" or "-0"
	/// give the caller null, "+" gives an empty list, and anything else is split on commas.
	/// </summary>
	private void get_invite_list_callback(string response)
	{
		if (string.IsNullOrEmpty(response))
		{
			if (this.m_player_info_multiple_callback != null)
			{
				this.m_player_info_multiple_callback(null);
			}
			return;
		}
		debug_velvevio.log("GET INVITES: SERVER RESPONSE:", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		debug_velvevio.log(response, false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		if (response == "-1" || response == "-0")
		{
			if (this.m_player_info_multiple_callback != null)
			{
				this.m_player_info_multiple_callback(null);
				return;
			}
		}
		else if (response == "+" && this.m_player_info_multiple_callback != null)
		{
			List<player_info> returned_info = new List<player_info>();
			this.m_player_info_multiple_callback(returned_info);
			return;
		}
		string[] array = response.Split(new char[]
		{
			','
		});
		List<player_info> list = new List<player_info>();
		for (int i = 0; i < array.Length; i++)
		{
			player_info item = new player_info
			{
				user_id = array[i]
			};
			list.Add(item);
		}
		if (this.m_player_info_multiple_callback != null)
		{
			this.m_player_info_multiple_callback(list);
		}
	}

	/// <summary>
	/// Copies the pairs into a new WWWForm, stamps the request with the current scene index and
	/// appends it to the queue. It starts the request only for login or when idle and logged in;
	/// other requests wait until the running request ends and next_queued_server_request picks them
	/// up.
	/// </summary>
	private void talk_to_server(string url, List<KeyValuePair<string, string>> messages, server_callback callback, player_info_multiple_callback caller_callback, get_news_callback news_callback = null, int first_level = 0, int max_level = 0, int fields_requested = 0)
	{
		try
		{
			WWWForm wWWForm = new WWWForm();
			foreach (KeyValuePair<string, string> current in messages)
			{
				wWWForm.AddField(current.Key, current.Value);
			}
			debug_velvevio.log("talk to server", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
			server_request item = new server_request(url, wWWForm, this.m_current_level_index, callback, news_callback, caller_callback, first_level, max_level, fields_requested);
			this.m_request_queue.Add(item);
			// Requests queued before login stay queued; the login response's completion calls
			// next_queued_server_request, which starts them.
			if (url == ms_url_login || (this.m_current_server_request == null && this.m_logged_into_server))
			{
				this.m_current_server_request = item;
				this.do_current_server_request();
			}
		}
		catch (Exception ex)
		{
			// Any exception while building the request is logged and the request is not queued.
			debug_velvevio.log(ex.Message, false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		}
	}

	/// <summary>
	/// Sends the current request. In the editor nothing is sent. Cached news is answered locally,
	/// and a pending relogin fails the request without contacting the server.
	/// </summary>
	private void do_current_server_request()
	{
		if (Application.isEditor)
		{
			return;
		}
		// Cached news is replayed through wait_for_server_response so the handler still runs
		// inside the usual queue bookkeeping.
		if (this.m_current_server_request.post_url == ms_url_news && !string.IsNullOrEmpty(this.m_loaded_news_response))
		{
			debug_velvevio.log("GAME_DB: GRABBING NEWS LOCALLY", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
			base.StartCoroutine(this.wait_for_server_response(true));
		}
		else
		{
			if (this.m_relogin_needed)
			{
				this.m_error_state = error_state.RETRY_AFTER_DELAY;
				this.server_error(this.m_post.response.Text);
				return;
			}
			debug_velvevio.log("GAME_DB: Contacting URL = " + this.m_current_server_request.post_url, false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
			// Every request except login and the invite list gets the player hash as "a".
			if (this.m_current_server_request.post_url != ms_url_login && this.m_current_server_request.post_url != ms_url_get_invite_list)
			{
				this.m_current_server_request.post_data.AddField("a", this.m_player_hash);
			}
			this.m_post = new HTTP.Request(server_url(this.m_current_server_request.post_url), this.m_current_server_request.post_data);
			base.StartCoroutine(this.wait_for_server_response(false));
			// Login gets no timeout; it relies on its own retry handling in login_callback.
			if (this.m_current_server_request.post_url != ms_url_login)
			{
				base.StartCoroutine(this.wait_for_server_timeout(constants.SERVER_TIME_OUT_DURATION));
			}
		}
	}

	/// <summary>
	/// Keeps a reference to the request it was started for, so a late timeout cannot cancel a newer
	/// request that has since replaced m_post.
	/// </summary>
	public IEnumerator wait_for_server_timeout(float timeout)
	{
		HTTP.Request post = this.m_post;
		float end_time = Time.realtimeSinceStartup + timeout;
		while (Time.realtimeSinceStartup < end_time)
		{
			yield return null;
		}
		// Clearing m_post makes wait_for_server_response's wait loop end and report an empty
		// error.
		if (this.m_post != null && this.m_post == post && !this.m_post.isDone)
		{
			debug_velvevio.log("SERVER TIMEOUT", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
			this.m_post = null;
		}
		yield break;
	}

	/// <summary>
	/// Waits for the reply, or takes cached news, then either drops the response when the scene has
	/// changed or restores the request's callbacks and runs its handler; errors are sent to
	/// server_error. It ends by removing the request and starting the next one.
	/// </summary>
	private IEnumerator wait_for_server_response(bool use_cached_data)
	{
		if (!use_cached_data)
		{
			while (this.m_post != null && !this.m_post.isDone)
			{
				yield return this.m_post.Send();
			}
			// A timed-out request, or one with neither an exception nor any text, counts as a
			// failure with an empty response.
			if (this.m_post == null || (this.m_post.exception == null && this.m_post.response.Text == null))
			{
				this.server_error(string.Empty);
				yield break;
			}
		}
		// Made in another scene and not in scene 2: removed without calling its handler, and the
		// error state is reset.
		if (this.m_current_server_request.request_level_index != this.m_current_level_index && this.m_current_server_request.request_level_index != 2)
		{
			this.m_request_queue.Remove(this.m_current_server_request);
			this.m_current_server_request = null;
			this.m_error_state = error_state.NO_ERROR;
			this.next_queued_server_request();
			yield break;
		}
		// The shared fields are filled from this request so its handler reads its own caller
		// callbacks and news range.
		this.m_player_info_multiple_callback = this.m_current_server_request.caller_callback;
		this.m_get_news_callback = this.m_current_server_request.news_callback;
		this.m_news_first_level = this.m_current_server_request.first_level;
		this.m_news_max_level = this.m_current_server_request.max_level;
		this.m_fields_requested = this.m_current_server_request.fields_requested;
		if (use_cached_data)
		{
			this.m_current_server_request.callback(this.m_loaded_news_response);
		}
		else
		{
			if (this.m_post.exception != null)
			{
				debug_velvevio.log("ERROR! " + this.m_post.exception, false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
				this.server_error(string.Empty);
				yield break;
			}
			// "-" and "<" replies skip the retries: the state is set to the last step before
			// server_error runs.
			if (this.m_post.response.Text.StartsWith("-") || this.m_post.response.Text.StartsWith("<"))
			{
				debug_velvevio.log("ERROR! SERVER RESPONDED WITH A - OR AN HTML RESPONSE", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
				debug_velvevio.log("RESPONSE:\n" + this.m_post.response.Text, false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
				this.m_error_state = error_state.RETRY_AFTER_DELAY;
				this.server_error(this.m_post.response.Text);
				yield break;
			}
			this.m_current_server_request.callback(this.m_post.response.Text);
		}
		this.m_request_queue.Remove(this.m_current_server_request);
		this.m_current_server_request = null;
		this.next_queued_server_request();
		yield break;
	}

	/// <summary>
	/// Before starting the next request, drops head requests from another scene that have a caller
	/// callback or are news requests; news requests from scene 2 are kept. Requests with only a
	/// completion callback run even after a scene change.
	/// </summary>
	private void next_queued_server_request()
	{
		if (this.m_request_queue.Count > 0)
		{
			while (this.m_request_queue.Count > 0 && this.m_request_queue[0].request_level_index != this.m_current_level_index && (this.m_request_queue[0].caller_callback != null || this.m_request_queue[0].post_url == ms_url_news) && (!(this.m_request_queue[0].post_url == ms_url_news) || this.m_request_queue[0].request_level_index != 2))
			{
				this.m_current_server_request = this.m_request_queue[0];
				this.m_request_queue.Remove(this.m_current_server_request);
				this.m_current_server_request = null;
			}
			if (this.m_request_queue.Count > 0)
			{
				this.m_current_server_request = this.m_request_queue[0];
				this.do_current_server_request();
			}
		}
	}

	/// <summary>
	/// Handles a failed request. "-1" or "-0" also marks that a relogin is needed, and "-1" adds
	/// one to m_session_valid.
	/// </summary>
	private void server_error(string response = "")
	{
		if (response == "-1" || response == "-0")
		{
			this.m_relogin_needed = true;
			if (response == "-1")
			{
				debug_velvevio.log("GAME_DB -1 ERROR: INVALID SERVER AUTHENTICATION, POSSIBLY TWO ACCOUNTS LOGGED IN AT ONCE", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
				this.m_session_valid++;
			}
			else
			{
				debug_velvevio.log("GAME_DB -0 ERROR: THE FACEBOOK TOKEN WAS INVALID", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
			}
		}
		// Login failures bypass the retry ladder: the request is removed and login_callback gets
		// the raw response to decide.
		if (this.m_current_server_request.post_url == ms_url_login)
		{
			debug_velvevio.log("SERVER_ERROR()", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
			this.m_request_queue.Remove(this.m_current_server_request);
			this.m_current_server_request.callback(response);
			this.m_current_server_request = null;
		}
		else
		{
			switch (this.m_error_state)
			{
			// First failure: sends the same request again at once.
			case error_state.NO_ERROR:
				debug_velvevio.log("NEW SERVER ERROR", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
				this.do_current_server_request();
				this.m_error_state = error_state.RETRY_NOW;
				break;
			// Second failure: one more try after 0.25 s.
			case error_state.RETRY_NOW:
				debug_velvevio.log("SERVER ERROR AFTER INSTANT RETRY", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
				this.m_error_state = error_state.RETRY_AFTER_DELAY;
				base.StartCoroutine(this.retry_after_delay(0.25f));
				break;
			// Final failure: the handler is called with null after the request's callbacks are
			// restored, then the queue moves on.
			case error_state.RETRY_AFTER_DELAY:
				debug_velvevio.log("SERVER ERROR, GIVING UP", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
				// For level-score requests a "-1" is handed to the handler as is, so the
				// leaderboard can show its marker entry instead of failing.
				if (response == "-1")
				{
					bool flag = this.already_logged_on_error(response);
					if (flag)
					{
						return;
					}
				}
				this.m_player_info_multiple_callback = this.m_current_server_request.caller_callback;
				this.m_get_news_callback = this.m_current_server_request.news_callback;
				this.m_news_first_level = this.m_current_server_request.first_level;
				this.m_news_max_level = this.m_current_server_request.max_level;
				this.m_fields_requested = this.m_current_server_request.fields_requested;
				this.m_current_server_request.callback(null);
				this.m_request_queue.Remove(this.m_current_server_request);
				this.m_current_server_request = null;
				this.m_error_state = error_state.NO_ERROR;
				this.next_queued_server_request();
				break;
			}
		}
	}

	/// <summary>
	/// For the level-score URL, it completes the request with the error text instead of null and
	/// advances the queue, returning true; for any other URL it returns false and changes nothing.
	/// </summary>
	private bool already_logged_on_error(string response)
	{
		if (this.m_current_server_request.post_url == ms_url_level_score)
		{
			this.m_player_info_multiple_callback = this.m_current_server_request.caller_callback;
			this.m_get_news_callback = this.m_current_server_request.news_callback;
			this.m_news_first_level = this.m_current_server_request.first_level;
			this.m_news_max_level = this.m_current_server_request.max_level;
			this.m_fields_requested = this.m_current_server_request.fields_requested;
			this.m_current_server_request.callback(response);
			this.m_request_queue.Remove(this.m_current_server_request);
			this.m_current_server_request = null;
			this.m_error_state = error_state.NO_ERROR;
			this.next_queued_server_request();
			return true;
		}
		return false;
	}

	/// <summary>
	/// Uses real time so the delay runs even when the time scale is 0.
	/// </summary>
	public IEnumerator retry_after_delay(float timeout)
	{
		float end_time = Time.realtimeSinceStartup + timeout;
		while (Time.realtimeSinceStartup < end_time)
		{
			yield return null;
		}
		this.do_current_server_request();
		yield break;
	}

	/// <summary>
	/// Called by Unity after a scene loads; records the scene index for stale-request checks and
	/// clears the news cache so news is fetched again in the new scene.
	/// </summary>
	public void OnLevelWasLoaded(int level)
	{
		this.m_current_level_index = level;
		this.m_loaded_news_response = string.Empty;
	}
}
