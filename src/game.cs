/*
 * Starts the game. Start checks the stored save version and then resets, loads or writes user
 * data. LateUpdate waits until the splash timer runs out, then does one-time setup: it keeps the
 * main camera, the manager and this object across scenes, and starts Facebook if a token is
 * stored. It then loads world_select_map. on_facebook_init runs later as a callback and acts on
 * the map's current state.
 */
using System;
using ArabicSupport;
using UnityEngine;

public class game : MonoBehaviour
{
	public bool m_should_reset_user_data;
	private bool m_is_initialized;
	private float m_splash_time;

	private void Start()
	{
		locale.initialize();
		game_manager game_manager = game_manager.instance;
		float num = -1f;
		debug_velvevio.log("LOADING UP VERSION", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		if (PlayerPrefs.HasKey("VERSION"))
		{
			num = game_data_manager.playerprefs_decrypt_float("VERSION");
			debug_velvevio.log("VERSION = " + num, false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		}
		bool flag = this.m_should_reset_user_data;
		// A missing VERSION key leaves num at -1, so it also forces a reset. The tolerance is the
		// smallest positive float, so only an exact 0.004 avoids a reset.
		if (Mathf.Abs(num - 0.004f) > 1.401298E-45f)
		{
			debug_velvevio.log("RESETTING SAVE!", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
			flag = true;
		}
		// A reset takes priority. Otherwise an existing PROFILE_NAME key means saved data is
		// loaded, and its absence causes the current data to be saved.
		if (flag)
		{
			game_manager.reset_user_data();
		}
		else if (PlayerPrefs.HasKey("PROFILE_NAME"))
		{
			game_manager.load_user_data();
		}
		else
		{
			game_manager.save_user_data();
		}
		if (this.m_splash_time > 0f)
		{
			common_script_camera.instance.initialize();
		}
	}

	private void LateUpdate()
	{
		if (this.m_splash_time > 0f)
		{
			this.m_splash_time -= Time.deltaTime;
			return;
		}
		if (!this.m_is_initialized)
		{
			// The flag is set first so the setup runs only once, because this object survives the
			// scene load and LateUpdate keeps firing.
			this.m_is_initialized = true;
			game_manager instance = game_manager.instance;
			game_manager.init_iap_manager();
			UnityEngine.Object.DontDestroyOnLoad(GameObject.FindWithTag("MainCamera"));
			UnityEngine.Object.DontDestroyOnLoad(instance);
			UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
			if (!string.IsNullOrEmpty(game_manager.facebook_access_token_data))
			{
				game_db.instance.facebook_init(new game_db_facebook.after_init(this.on_facebook_init));
			}
			UnityEngine.Object.Destroy(common_script_camera.instance.gameObject);
			Application.LoadLevel("world_select_map");
		}
	}

	private void on_facebook_init()
	{
		if (game_db.instance.m_facebook_db.connection_state == constants.STATE.SUCCESS && Application.loadedLevelName == "world_select_map")
		{
			GameObject gameObject = GameObject.Find("map");
			if (gameObject != null)
			{
				menus_world_select_map_script component = gameObject.GetComponent<menus_world_select_map_script>();
				if (component != null)
				{
					// When the map is already fading to the main menu, the Facebook button handler
					// is called directly. While the logo is still showing, a flag is set so the
					// map prompts later.
					if (component.current_state == menus_world_select_map_script.MAP_STATE.FADING_TO_MAIN_MENU)
					{
						GameObject gameObject2 = GameObject.Find("apsalar_metrics");
						if (gameObject2 != null)
						{
							menu_main_script_facebook component2 = gameObject2.GetComponent<menu_main_script_facebook>();
							if (component2 != null)
							{
								component2.handle_pressed_event(null, null, false);
							}
						}
					}
					else if (component.current_state == menus_world_select_map_script.MAP_STATE.DISPLAYING_LOGO)
					{
						component.m_prompt_connecting_dialogue = true;
					}
				}
			}
		}
	}

	public game()
	{
		return;
	}

}
