/*
 * Drives one row of the settings list. The row's index picks its action, icon and title, and a
 * press toggles music or sound effects, opens the credits scene, restores purchases, or starts the
 * Facebook flow. The restore and Facebook flows hide the settings menu, which is this panel's
 * grandparent transform, while their dialogue is up, and show it again when that dialogue is
 * closed or the flow ends. Restore results arrive through three IAP manager events that all lead
 * to update_sync_press_message, which shows the text and unsubscribes. The press click comes from
 * a sound_player component when it uses sound, or otherwise from the assigned clip.
 */
using System;
using UnityEngine;

public class menus_common_script_settings_panel : MonoBehaviour
{
	/// <summary>
	/// These values are the panel indices passed to initialize, and they also index ICON_SPRITES
	/// and the title table, so all three must keep the same order.
	/// </summary>
	public enum settings_button
	{
		MUSIC = 0,
		SOUNDFX,
		FACEBOOK,
		CREDITS,
		SYNC_PURCHASES,
	}

	private tk2dTextMesh m_title;
	private tk2dSprite m_sprite;
	/// <summary>
	/// Public, but overwritten in Awake with the child named inactive; it is shown as an overlay
	/// while the row's setting is off.
	/// </summary>
	public tk2dSprite m_inactive;
	private settings_button m_button;

	private readonly string[] ICON_SPRITES =
	{
		"z_common_ui_icon_music",
		"z_common_ui_icon_sound",
		"common_collection_gui_facebook_icon",
		"z_screen_main_menu_star",
		"comonn_collection_gui_large_icon_home"
	};

	public AudioClip m_buttton_press;
	worlds_common_script_audio_manager.channel_properties
		m_channel_properties = new worlds_common_script_audio_manager.channel_properties ();

	common_script_dialog_box_base m_dialog_box_script;
	GameObject m_restore_dialogue;

	void Awake()
	{
		m_title = transform.Find("name").GetComponent<tk2dTextMesh>();
		m_sprite = transform.Find("sprite").GetComponent<tk2dSprite>();
		m_inactive = transform.Find("inactive").GetComponent<tk2dSprite>();
		// The Facebook script is looked up on a scene object named apsalar_metrics, so Awake
		// throws if that object or its script is not in the scene.
		m_facebook_button_script = GameObject.Find("apsalar_metrics").GetComponent<menu_main_script_facebook> ();
	}

	void Start()
	{
		// With sound_player in use, the clip arrives later through load_complete, so a press
		// before loading finishes plays with no clip set here.
		if (GetComponent<sound_player>().using_sound)
		{
			GetComponent<sound_player>().load(load_complete);
		}
		else
		{
			m_channel_properties.audio_clip = m_buttton_press;
		}

		m_channel_properties.single_channel = false;
		m_channel_properties.is_sound_effect = true;
	}

	public void load_complete() 
	{
		this.m_channel_properties.audio_clip = this.GetComponent<sound_player>().get_audio_clip ();
	}

	public void initialize(int which_panel)
	{								
		// which_panel must be between 0 and 4, because it indexes ICON_SPRITES and the title table
		// directly.
		m_button = (settings_button)which_panel;
		m_sprite.SetSprite(ICON_SPRITES[which_panel]);

		//HACK: for some reason facebook button is way bigger - rescale
		if (m_button == settings_button.FACEBOOK)
		{
			m_sprite.transform.localScale = new Vector3 (.75f, .75f, .75f);
		}

		// The title is picked by the same index; MUSIC and SOUNDFX both read the same PAUSE_TITLES
		// entry.
		m_title.text = new string[] { locale.PAUSE_TITLES[1], locale.PAUSE_TITLES[1], locale.FACEBOOK_TITLE, locale.SETTINGS_TITLES[3], locale.RESTORE_TRANSACTIONS }[(int)m_button];
		m_title.Commit();

		// Only the music row (index 0) moves its icon, by 12 units to the left in world space.
		if ((int)m_button == 0)
		{
			m_sprite.transform.position -= new Vector3(12.0f, 0.0f, 0.0f);
		}

		update_inactive_icon();
	}

	public bool button_pressed()
	{
		// Always returns false, so the widget's panel_selected never marks a submenu open through
		// this method.
		game_manager.world_audio_script.play (m_channel_properties);
		switch(m_button)
		{
		case settings_button.MUSIC:
			game_manager.set_audio_music_enabled(!game_manager.get_is_audio_music_enabled(),false);
			update_inactive_icon();
			break;

		case settings_button.SOUNDFX:
			game_manager.set_audio_sfx_enabled(!game_manager.get_is_audio_sfx_enabled());
			update_inactive_icon();
			// The click is played a second time, after the sound-effect setting has flipped.
			game_manager.world_audio_script.play (m_channel_properties);
			break;

		case settings_button.FACEBOOK:
			handle_facebook_press();
			break;

		case settings_button.CREDITS:
			game_manager.instance.load_screen("credit_scene");
			break;

		case settings_button.SYNC_PURCHASES:
			handle_sync_press();
			break;
		}

		return false;
	}

	void restore_transactions_successful()
	{
		update_sync_press_message (locale.RESTORE_TRANSACTIONS_SUCCESSFUL);
	}

	void restore_transactions_none()
	{
		update_sync_press_message (locale.RESTORE_TRANSACTIONS_NONE);
	}

	void restore_transactions_fail()
	{
		update_sync_press_message (locale.RESTORE_TRANSACTIONS_FAILED);
	}

	private void update_inactive_icon()
	{
		bool inactive = false;

		switch(m_button)
		{
		case settings_button.MUSIC:
			if (game_manager.get_is_audio_music_enabled() == false)
			{
				inactive = true;
			}
			break;

		case settings_button.SOUNDFX:
			if (game_manager.get_is_audio_sfx_enabled() == false)
			{
				inactive = true;
			}
			break;

		case settings_button.FACEBOOK:
			break;
		case settings_button.SYNC_PURCHASES:
			break;
		}

		m_inactive.gameObject.SetActive(inactive);
	}

	private void handle_sync_press()
	{

		try 
		{
			// Hides the whole settings menu; the dialogue's close button, or its OK button once a
			// result arrives, turns it back on.
			transform.parent.parent.gameObject.SetActive (false);
			m_restore_dialogue = game_db.instance.create_dialog_with_message (true, string.Empty);
			common_script_dialog_box_base dialog_box_script = m_restore_dialogue.GetComponent<common_script_dialog_box_base> ();
			// The dialogue starts in a loading state with only the close button showing;
			// update_sync_press_message stops the loading and adds the OK button.
			dialog_box_script.animation_loading_start (false);
			dialog_box_script.button_layout_single_center ();
			dialog_box_script.text_set_button_1 (locale.BUTTON_TEXT_OK);
			dialog_box_script.show_buttons (false, false, true);
			dialog_box_script.show_button_sprites (false, false);

			dialog_box_script.button_x_button_script.ButtonPressedEvent += delegate(tk2dButton source) 
			{
                dialog_box_script.shutdown(null);
				transform.parent.parent.gameObject.SetActive (true);
			};

			// Cleared so that closing the dialogue leaves pause, fade and map state untouched and
			// returns the player to the settings menu.
			dialog_box_script.on_destory_remove_fade = false;
			dialog_box_script.on_destroy_remove_pause = false;
			dialog_box_script.on_destroy_set_map_state_done = false;

            // Subscribed before restore_transactions, and after m_restore_dialogue is set, because
            // the result handlers read that dialogue.
            game_manager.iap_manager_script.m_restore_transactions_success += restore_transactions_successful;
            game_manager.iap_manager_script.m_restore_transactions_none += restore_transactions_none;
            game_manager.iap_manager_script.m_restore_transactions_fail += restore_transactions_fail;

			game_manager.iap_manager_script.restore_transactions ();
		}
		catch (Exception e)
		{
			debug_velvevio.log (e.Message);
		}
	}

	/// <summary>
	/// Called once per restore with the result text; it unsubscribes all three handlers so a later
	/// restore starts with a single set.
	/// </summary>
	private void update_sync_press_message(string message)
	{
		common_script_dialog_box_base dialog_box_script = m_restore_dialogue.GetComponent<common_script_dialog_box_base> ();
		dialog_box_script.animation_loading_stop ();
		dialog_box_script.show_buttons (true, false, true);
		dialog_box_script.text_set_body (message);
		dialog_box_script.text_align_body_between_top_and_button ();
		
		dialog_box_script.button_1_button_script.ButtonPressedEvent += delegate(tk2dButton source) 
		{
            dialog_box_script.shutdown(null);
			transform.parent.parent.gameObject.SetActive (true);
		};

        game_manager.iap_manager_script.m_restore_transactions_success -= restore_transactions_successful;
        game_manager.iap_manager_script.m_restore_transactions_none -= restore_transactions_none;
        game_manager.iap_manager_script.m_restore_transactions_fail -= restore_transactions_fail;
	}

	//HACK: have to change settings menu active/off for facebook
	private void set_setting_menu(bool to_active)
	{
		// Handed to the Facebook script as its parent-toggle delegate. It logs the menu and camera
		// positions, then shows or hides the settings menu; without a grandparent it only logs.
		try
		{
			if(transform != null
			   && transform.parent != null)
			{
				debug_velvevio.log(transform.parent.gameObject.ToString());
				if(transform.parent.parent != null)
				{
					debug_velvevio.log(transform.parent.parent.gameObject.ToString());

					GameObject obj = transform.parent.parent.gameObject;

					common_script_camera cam_obj = common_script_camera.instance;
					if(cam_obj != null)
					{
						debug_velvevio.log("Camera pos : " + cam_obj.transform.position.ToString());
					}
					else
					{
						debug_velvevio.log("Error : can't find camera");
					}
					debug_velvevio.log("setting menu position : " + obj.transform.position.ToString());

					if(to_active)
					{
						obj.SetActive(true);
					}
					else
					{
						obj.SetActive(false);
					}

					return;
				}
			}

			debug_velvevio.log("setting menu not exist");
		}
		catch (Exception e)
		{
			debug_velvevio.log(e.Message);
		}
	}

	menu_main_script_facebook m_facebook_button_script;
	/// <summary>
	/// Registers set_setting_menu and the invite callback, then lets the Facebook script open its
	/// dialogue. Afterward that dialogue's three on_destroy flags are cleared, so dialog_box is
	/// read right after handle_pressed_event returns.
	/// </summary>
	private void handle_facebook_press()
	{
		try
		{
			m_facebook_button_script.m_active_parent_delegate += set_setting_menu;
			m_facebook_button_script.m_on_shutdown_delegate += facebook_press_callback_invite;
			m_facebook_button_script.handle_pressed_event (null, null, false);

			m_facebook_button_script.dialog_box.on_destory_remove_fade = false;
			m_facebook_button_script.dialog_box.on_destroy_remove_pause = false;
			m_facebook_button_script.dialog_box.on_destroy_set_map_state_done = false;
		}
		catch (Exception e)
		{
			debug_velvevio.log(e.Message);
		}
	}

	/// <summary>
	/// Offers the invite dialogue, placed under the settings menu, only when Facebook
	/// initialization, connection and the graph API call have all succeeded; otherwise it just
	/// shows the settings menu again.
	/// </summary>
	private void facebook_press_callback_invite(bool logged_in)
	{
		if(game_db.instance.m_facebook_db.initialization_state == constants.STATE.SUCCESS &&
		   game_db.instance.m_facebook_db.connection_state == constants.STATE.SUCCESS &&
		   game_db.instance.m_facebook_db.graphical_api_called == true)
		{
			m_facebook_button_script.show_invite_dialog(logged_in, transform.parent.transform.parent, true);
		}
		else
		{
			Transform parent = transform.parent.parent;
			parent.gameObject.SetActive(true);
		}
	}
}
