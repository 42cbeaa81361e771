/*
 * Runs the Facebook connect flow around a dialog box and, after a login in this session, an invite
 * dialog. A press, or the prompt from show_login_dialog, reaches handle_pressed_event. That method
 * either starts a login whose result comes back in on_facebook_login, or offers a disconnect when
 * already connected. shutdown then closes the dialog, restores the world map and passes the
 * session login to m_on_shutdown_delegate. Both delegates and logged_in_this_session are reset at
 * the end of shutdown, so each one serves a single shutdown.
 */
using ArabicSupport;
using System;
using UnityEngine;

public class menu_main_script_facebook : MonoBehaviour 
{
	public common_script_dialog_box_base dialog_box
	{
		get
		{
			return m_dialog_box;
		}
	}

	public delegate void menu_fb_after_press(bool loged_in);
	public delegate void set_parent_active(bool to_true);

	/// <summary>
	/// Called with false while the Facebook dialog is up and with true when it is destroyed, so an
	/// owner can hide and reshow itself. It is cleared in shutdown.
	/// </summary>
	public set_parent_active		m_active_parent_delegate;
	/// <summary>
	/// Receives logged_in_this_session during shutdown, before that flag is reset.
	/// </summary>
	public menu_fb_after_press		m_on_shutdown_delegate;

	private common_script_dialog_box_base	m_dialog_box;
	/// <summary>
	/// The handler that show_login_dialog attaches to its button 1, kept so that
	/// handle_pressed_event can detach it.
	/// </summary>
	private tk2dButton.ButtonHandlerDelegate m_button_del;
	private bool logged_in_this_session = false;
	private GameObject invite_dialog_box = null;

	// Use this for initialization
	public void Start () 
	{
		// When already connected and the graph API has been called, the button is parked at z
		// -9999 instead of being placed at (704,64,150).
		if(game_db.instance.m_facebook_db.connection_state == constants.STATE.SUCCESS && game_db.instance.m_facebook_db.graphical_api_called == true)
		{
			gameObject.transform.position = new Vector3(0,0,-9999);
		}
		else
		{
			gameObject.transform.localPosition = new Vector3(704, 64, 150);
		}
		if(Application.loadedLevelName == "world_select_map")
		{
			// Passes null for the box so each press creates a fresh dialog. This handler is
			// attached only in the world_select_map scene.
			transform.GetComponent<tk2dButton>().ButtonPressedEvent += (source) => handle_pressed_event(null);		
		}			
	}

	//this may be a probelm later, where there's no source, but we dont have a source since its getting called by delegate
	public void handle_pressed_event(tk2dButton source, common_script_dialog_box_base box_base_script = null, bool attached_to_parent = false)
	{
		// Each press starts a new session attempt. Only a successful on_facebook_login sets this
		// back to true.
		logged_in_this_session = false;
		// With no existing box, a new small dialog is created, attached to the camera and set to
		// remove fade, pause and map state on destroy. The owner is hidden now and shown again by
		// the destroy callback.
		if(box_base_script == null)
		{
			if(m_active_parent_delegate != null)
			{
				m_active_parent_delegate(false);
			}

			debug_velvevio.log("create dialog in menu_main_script_facebook.");
			GameObject dialog_box_obj = game_db.instance.create_dialog_with_message(true, "dialogs/dialog_box_simple_small");

			m_dialog_box = dialog_box_obj.GetComponent(typeof(common_script_dialog_box_base)) as common_script_dialog_box_base;

			dialog_box_obj.transform.parent = common_script_camera.instance.camera.transform;

			m_dialog_box.on_destory_remove_fade = true;
			m_dialog_box.on_destroy_remove_pause = true;
			m_dialog_box.on_destroy_set_map_state_done = true;
			m_dialog_box.on_destroy_delegate += (() =>
			{
				if(m_active_parent_delegate != null)
				{
					m_active_parent_delegate(true);
				}
			});

		}
		else
		{
			debug_velvevio.log("facebook dialog already exist.");
			m_dialog_box = box_base_script;
		}
                
		// When reached from the login prompt, this detaches the prompt's handler so button 1 no
		// longer re-enters this method. If m_button_del is null, the removal does nothing.
		m_dialog_box.button_1_button_script.ButtonPressedEvent -= m_button_del;
		// The X button closes with map_do_nothing true, which leaves the map's buttons and intro
		// as they are.
		m_dialog_box.button_x_button_script.ButtonPressedEvent += ((button_source) => shutdown(null, false, m_dialog_box, true));

		// When not fully connected, the dialog shows the connecting state and the login starts; it
		// calls on_facebook_login when it finishes.
		if(game_db.instance.m_facebook_db.connection_state != constants.STATE.SUCCESS ||
			game_db.instance.m_facebook_db.graphical_api_called == false)
		{
			// A dialog attached to a parent leaves fade, pause and map state for that parent to
			// restore.
			if(attached_to_parent == true)
			{
				m_dialog_box.on_destory_remove_fade = false;
				m_dialog_box.on_destroy_remove_pause = false;
				m_dialog_box.on_destroy_set_map_state_done = false;
			}
			m_dialog_box.setup_as_facebook_connecting(false);
			game_db.instance.facebook_login(on_facebook_login, true);
		}
		else
		{
			// When already connected, button 1 disconnects and then runs shutdown on this dialog
			// with reload_map_needed true.
			m_dialog_box.setup_as_facebook(true);
			m_dialog_box.text_set_button_1("Ok");
			m_dialog_box.button_1_button_script.ButtonPressedEvent +=
				((button_source) => {
					game_db.instance.facebook_disconnect();
					shutdown(null, true, m_dialog_box, false);
				});
		}

		GameObject map_goj = GameObject.Find("map");
		if(map_goj != null)
		{
			map_goj.GetComponent<menus_world_select_map_script>().current_state = menus_world_select_map_script.MAP_STATE.LOGIN_PROMPT;
		}
	}

	public void on_facebook_login()
	{
		// On success the dialog stays open here; this only sets the flag that shutdown forwards
		// and starts the friend fetch.
		if(game_db.instance.m_facebook_db.connection_state == constants.STATE.SUCCESS)
		{
			logged_in_this_session = true;
			debug_velvevio.log("login succeed to facebook in menu_main_script_facebook");
			
			game_db.instance.facebook_get_friends(null);
		}
		else
		{
            // On failure, the loading dialog becomes an error message. Its button 1 calls shutdown
            // with default arguments, which closes m_dialog_box and restores the map.
            debug_velvevio.log("login to facebook failed in menu_main_script_facebook");
					
			m_dialog_box.text_set_title(string.Empty);
			m_dialog_box.text_set_body(locale.FACEBOOK_MESSAGE[1]);
			m_dialog_box.text_align_body_between_top_and_button();
			m_dialog_box.animation_loading_stop();
			m_dialog_box.show_buttons(true, false, true);
			m_dialog_box.button_1_button_script.ButtonPressedEvent +=
					((button_source) => shutdown());

            if(m_dialog_box.on_destroy_remove_pause == false)
            {
                debug_velvevio.log("on destroy remove pause : false");
            }
		}
	}

	public void show_login_dialog(bool frist_time)
	{
		// Builds a login prompt whose button 1 routes back into handle_pressed_event with this
		// same box, so the connect flow reuses it instead of creating another.
		GameObject dialog_box_obj = game_db.instance.create_dialog_with_message(true, "dialogs/dialog_box_simple_small");
		m_dialog_box = dialog_box_obj.GetComponent(typeof(common_script_dialog_box_base)) as common_script_dialog_box_base;

		m_button_del = ((button_source) => handle_pressed_event(null, m_dialog_box));
		m_dialog_box.button_1_button_script.ButtonPressedEvent += m_button_del;			

		m_dialog_box.transform.parent = common_script_camera.instance.camera.transform;
		m_dialog_box.setup_as_facebook(false);
		m_dialog_box.on_destory_remove_fade = false;
		m_dialog_box.on_destroy_remove_pause = false;
		m_dialog_box.on_destroy_set_map_state_done = true;

		if(frist_time == false)
		{
			m_dialog_box.text_set_body(locale.FACEBOOK_MESSAGE[5]);
			m_dialog_box.text_align_body_between_top_and_button();
		}


		// The X button shuts down with reload_map_needed true, which shows level buttons and stars
		// when not logged in.
		m_dialog_box.button_x_button_script.ButtonPressedEvent += ((button_source) => shutdown(null, true));
	}

	//this function will deactivate the invite dialog box is to_active is false. otherwise using sequence for it makes it shorter life span then what it's actually suppose to have
	private void set_invite_dialog(bool to_active)
	{
		try
		{
			if (invite_dialog_box != null)
			{
				if (to_active == true)
				{
					invite_dialog_box.SetActive(true);
				}
				else
				{
					invite_dialog_box.SetActive(false);
				}
			}
			else
			{
				debug_velvevio.log("invite dialog not exist");
			}
		}
		catch (Exception e)
		{
			debug_velvevio.log(e.Message);
		}
	}

	//gameobject has to be passed in to admin reward to user based on if they're in a game or world select map
	public void show_invite_dialog(bool loged_in, Transform transform_to_be_hidden = null, bool push_dialog_forward_when_done = false)
	{
        // The invite dialog appears only if the caller reports a login, a login succeeded since
        // the last handle_pressed_event, and it was not canceled. shutdown clears
        // logged_in_this_session only after calling m_on_shutdown_delegate, so this works when
        // called from inside that delegate.
        if (loged_in == true && logged_in_this_session == true && game_db.instance.m_facebook_db.canceled_login == false)
		{
			try
			{
				menus_world_select_map_script map_script_pause = FindObjectOfType(typeof(menus_world_select_map_script)) as menus_world_select_map_script;
				if (map_script_pause != null)
				{

                    map_script_pause.current_state = menus_world_select_map_script.MAP_STATE.GIFT_SEND_REQUEST;
				}

				GameObject invite_box_obj = (GameObject)Instantiate(Resources.Load("menus_common_prefab_facebook_invite") as GameObject, transform.position, Quaternion.identity); 
				if(invite_box_obj == null)
				{
					debug_velvevio.log("Error : invite button trans is NULL.");
				}

				//set the dialog box and correct buttons for the popup
				invite_dialog_box = game_db.instance.create_dialog_with_message(true, "dialogs/dialog_box_simple_small");
				common_script_dialog_box_base invite_dialog_box_script = invite_dialog_box.GetComponent<common_script_dialog_box_base>();
				invite_dialog_box.name = "invite_dialog";
				// A null level manager means the world select map, which gets FACEBOOK_MESSAGE[8].
				// Inside a level, FACEBOOK_MESSAGE[4] is used.
				if (game_manager.current_level_manager == null) // world select map
				{
					invite_dialog_box_script.set_up_as_genaric_error(locale.FACEBOOK_TITLE, locale.FACEBOOK_MESSAGE[8], null, true);
				}
				else
				{
					invite_dialog_box_script.set_up_as_genaric_error(locale.FACEBOOK_TITLE, locale.FACEBOOK_MESSAGE[4], null, true);
				}

				//set local position of the invite box within the invite dilog box. Must be done before we set the active.
				invite_box_obj.transform.parent = invite_dialog_box.transform;
				invite_box_obj.transform.localPosition = new Vector3(-4, -92, -1);

				//show the dialog box, set the script up.
				//this should always happen
				menus_common_script_facebook_invite_button invite_script = invite_box_obj.GetComponent<menus_common_script_facebook_invite_button>();
				if (invite_script != null)
				{
					if (transform_to_be_hidden != null)
					{
						invite_script.m_control_of_pause = true;
					}
					// The invite button can hide and reshow this dialog through set_invite_dialog,
					// and it closes the dialog after a reward.
					invite_script.m_active_parent_delegate += set_invite_dialog;
					invite_script.m_after_reward_delegate += () => invite_dialog_box_script.shutdown();
                    invite_script.m_push_dialog_forward_when_done = push_dialog_forward_when_done;
				}
				else
				{
					debug_velvevio.log("Error : invite script is NULL.");
				}
				invite_dialog_box_script.show_buttons(false, false, true);

				//set the popup to destroy and set pause etc only when the object passed in is null -- aka the world select map
				invite_dialog_box_script.on_destory_remove_fade = true;
				invite_dialog_box_script.on_destroy_remove_pause = true;
				invite_dialog_box_script.on_destroy_set_map_state_done = true;
				// Clearing the field on destroy makes later set_invite_dialog calls only log.
				invite_dialog_box_script.on_destroy_delegate += () => invite_dialog_box = null;
				
				// In a level, the given transform is hidden while the dialog is up and all destroy
				// side effects are turned off. On destroy, the transform is shown again at the
				// dialog's x and y with z -120.
				if(transform_to_be_hidden != null)
				{
					transform_to_be_hidden.gameObject.SetActive(false);

					invite_script.m_control_of_pause = false;
					invite_dialog_box_script.on_destroy_remove_pause = false;
					invite_dialog_box_script.on_destory_remove_fade = false;
					invite_dialog_box_script.on_destroy_set_map_state_done = false;
					invite_dialog_box_script.on_destroy_delegate += () => 
					{
						transform_to_be_hidden.gameObject.SetActive(true);
						transform_to_be_hidden.position = new Vector3(invite_dialog_box_script.transform.position.x, invite_dialog_box_script.transform.position.y, -120);
					};
				}
			}
			catch (Exception e)
			{
				debug_velvevio.log(e.Message);
			}
		}
	}

	public void shutdown(tk2dButton source = null, bool reload_map_needed = false, common_script_dialog_box_base box_base_script = null, bool map_do_nothing = false)
	{			
		debug_velvevio.log("shutdown in facebook dialog");
		// With nothing to close, this returns without touching the map or running the shutdown
		// delegate, so that delegate stays set.
		if(box_base_script == null && m_dialog_box == null)
		{
			debug_velvevio.log("box base or dialogue box was null");
			return;
		}
		GameObject map_goj = GameObject.Find("map");
		if(map_goj != null)
		{
			menus_world_select_map_script map_script = map_goj.GetComponent<menus_world_select_map_script>();
			menus_world_select_map_facebook_button fb_button_script = FindObjectOfType<menus_world_select_map_facebook_button>();

			if(fb_button_script != null)
			{
				fb_button_script.init_button_placement();
			}

			// If logged in, the map intro restarts. Otherwise both branches show level buttons and
			// stars and clear the intro; they differ only in what they log.
			if(map_do_nothing == false)
			{
				if(game_db.instance.is_login() == true)
				{
					debug_velvevio.log("Facebook shutdown is login");
					map_script.start_intro_sequence();
				}
				else if(reload_map_needed == true)
				{
					debug_velvevio.log("Facebook shutdown reload map needed");
					map_script.show_level_buttons();
					map_script.show_level_stars();
					map_script.clear_intro_sequence();
				}
				else
				{
					debug_velvevio.log("Inside Facebook shutdown 'else' call. Showing levels by default.");
					debug_velvevio.log("reload_map_needed: " + reload_map_needed.ToString() + "  is_login(): " + game_db.instance.is_login().ToString());
					map_script.show_level_buttons();
					map_script.show_level_stars();
					map_script.clear_intro_sequence();
				}
			}
		}

		// A box passed in is closed in preference to m_dialog_box, and only one of them is shut
		// down.
		if (box_base_script != null)
		{
			debug_velvevio.log("on_destroy_remove_pause : " + box_base_script.on_destroy_remove_pause.ToString());
			box_base_script.shutdown();
		}
		else if (m_dialog_box != null)
		{				
			debug_velvevio.log("on_destroy_remove_pause : " + m_dialog_box.on_destroy_remove_pause.ToString());
			m_dialog_box.shutdown();
		}

		if(m_on_shutdown_delegate != null)
		{
			m_on_shutdown_delegate(logged_in_this_session);
		}
		// The delegates work once per shutdown, so callers must set them again before the next
		// dialog.
		m_on_shutdown_delegate = null;
		m_active_parent_delegate = null;
		logged_in_this_session = false;
	}
}
