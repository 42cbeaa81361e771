using System.Collections.Generic;
using UnityEngine;

// Landscape HUD script, controls the scroll bar of power ups and lives
public class worlds_common_script_hud_scrollbar : MonoBehaviour {
	
	private const float BUTTON_DISTANCE			= 96.0f;			// Distance between the center of each button
	private const float MINIMUM_FLING_VELOCITY   = 11.0f;			// Minumum fling velocity to press button as you swipe
	private const float TOUCH_AREA_OFFSET		= 46.0f;			// Distance down from the top of a button in which touches count to the button below (to avoid confusion with neighboring buttons)
	private const float SCROLL_BOUNCE_OFFSET		= 278.0f;		// Amount the scrollbar starts off screen (histroy, the buttons are positioned off screen and then animate in with a bounce)
	private const float OVERDRAG_AMOUNT			= 32.0f;			// Amount the scrollbar can be dragged beyond the lowest button
	private const float DISTANCE_TO_SCROLL		= BUTTON_DISTANCE * 4;		// Amount the scrollbar can scroll
	private const float BUTTON_SCROLL_TIME		= 0.42f;			// Time it takes for the scrolling buttons to transition
	
	public	GameObject 		m_scrolling_powerup_button_prefab;  // The stardust booster button
	
	// Powerup objects
	public GameObject		m_life_powerup;
	public GameObject		m_magnet_powerup;
	public GameObject		m_autopilot_powerup;
	public GameObject		m_bomb_powerup;
	public GameObject		m_trajectory_powerup;
	public GameObject		m_disco_powerup;	
	public GameObject		m_error_object;
	public GameObject		m_lives_menu;
	public AudioClip 		m_hudbutton_bounce_audio;	
	
	public enum powerup_icons {LIVES, AUTO_PILOT, MAGNET, BOMB, COUNT}  // List of the powerup contexts

    public System.Action<int> m_purchase_action { get; set; }
    public System.Action m_cancel_action { get; set; }

	public tk2dButton m_power_up_button_script_auto_pilot;						// The button at the bottom of the screen, starts off of not attached to the scroll bar
	public tk2dButton m_power_up_button_script_magnet;
	public tk2dButton m_power_up_button_script_bomb;
	public worlds_common_script_scrolling_powerup_button m_powerup_button_script_lives;	// The button for the bottom of the stack (need a reference to it for the button as well), is overridden in the inspector

	public GameObject[]	m_icons;						// The icons for the powerups

	private Transform 	m_transform;						// Reference to Transform
	private Transform 	m_lives_icon_transform;			// Reference to the Live Icon Transform

	private Vector3			m_touch_last_pos;					// Position of the last touch when button is held
	private Vector2 		m_scrollbar_start_pos;				// Starting position of the scroll bar
	private Vector3	 		m_touch_start_pos			= Vector3.zero;	// Position of the first touch when button is held
	private game_data_manager.power_ups m_powerup_type;                 // the current powerup type
	
	private bool 	m_intro_sliding_in 			= true;		// If the scrollbar is still sliding in
	
    private bool    m_destroyed_at_end_of_level = false;        // Powerups have been destroyed at the end of the level
    private bool    m_destroyed_at_death        = false;        // Powerups have been destroyed because the player died

    private bool    m_menu_open                 = false;        // A menu is open this frame    

    private worlds_common_script_hud_button_pause pause_button_script;

	// handle sound effects which are not generic
	private worlds_common_script_audio_manager.channel_properties  m_channel_properties = new worlds_common_script_audio_manager.channel_properties();		

    // list of purchased power ups buttons
    private List<worlds_common_script_scrolling_powerup_button> powerup_button_scripts = new List<worlds_common_script_scrolling_powerup_button>();

    public IList<worlds_common_script_scrolling_powerup_button> list_powerup_button_scripts { get { return powerup_button_scripts.AsReadOnly();  } }

	void Start() {
		// load sound effects properties		
		if(gameObject.GetComponent<sound_player>().using_sound)
		{
			gameObject.GetComponent<sound_player>().load( new sound_player.call_back_delegate(load_complete));
		}
		else
		{
			m_channel_properties.audio_clip = m_hudbutton_bounce_audio;
		}
		m_channel_properties.is_sound_effect = true;
		m_channel_properties.volume = 2f;	
		
		
		
		m_transform = transform;
		m_lives_icon_transform = m_transform.FindChild("lives");
		m_scrollbar_start_pos = new Vector2(m_transform.localPosition.x, m_transform.localPosition.y);
		
		pause_button_script = GameObject.Find("pause_button").transform.GetComponent<worlds_common_script_hud_button_pause>();
		
		// Set up each button with the correct context
		menus_iap_script_purchasable_data purchasable_data = new menus_iap_script_purchasable_data();

        m_powerup_button_script_lives.set_powerup_type(purchasable_data.product_data[(int)powerup_icons.LIVES].powerup);
        m_powerup_button_script_lives.set_owned_amount(game_manager.get_lives(), true);
        powerup_button_scripts.Add(m_powerup_button_script_lives);

		// power up buttons auto pilot
		m_power_up_button_script_auto_pilot.targetObject = gameObject;
		m_power_up_button_script_auto_pilot.messageName = constants.POWERUP_BUTTON_FUNCTIONS[1];		

        worlds_common_script_scrolling_powerup_button scrolling_button_script = m_power_up_button_script_auto_pilot.transform.GetComponent<worlds_common_script_scrolling_powerup_button>();
        scrolling_button_script.set_powerup_type(purchasable_data.product_data[(int)powerup_icons.AUTO_PILOT].powerup);
        scrolling_button_script.set_owned_amount(game_manager.get_num_power_ups_remaining(purchasable_data.product_data[(int)powerup_icons.AUTO_PILOT].powerup), false);
        powerup_button_scripts.Add(scrolling_button_script);

		// power up buttons magnet
		m_power_up_button_script_magnet.targetObject = gameObject;
		m_power_up_button_script_magnet.messageName = constants.POWERUP_BUTTON_FUNCTIONS[2];

        scrolling_button_script = m_power_up_button_script_magnet.transform.GetComponent<worlds_common_script_scrolling_powerup_button>();
        scrolling_button_script.set_powerup_type(purchasable_data.product_data[(int)powerup_icons.MAGNET].powerup);
        scrolling_button_script.set_owned_amount(game_manager.get_num_power_ups_remaining(purchasable_data.product_data[(int)powerup_icons.MAGNET].powerup), false);
        powerup_button_scripts.Add(scrolling_button_script);

		// power up buttons bomb
		m_power_up_button_script_bomb.targetObject = gameObject;
		m_power_up_button_script_bomb.messageName = constants.POWERUP_BUTTON_FUNCTIONS[3];

        scrolling_button_script = m_power_up_button_script_bomb.transform.GetComponent<worlds_common_script_scrolling_powerup_button>();
        scrolling_button_script.set_powerup_type(purchasable_data.product_data[(int)powerup_icons.BOMB].powerup);
        scrolling_button_script.set_owned_amount(game_manager.get_num_power_ups_remaining(purchasable_data.product_data[(int)powerup_icons.BOMB].powerup), false);
        powerup_button_scripts.Add(scrolling_button_script);

        scrolling_button_script = null;
	}

	public void load_complete()
	{
		m_channel_properties.audio_clip = gameObject.GetComponent<sound_player>().get_audio_clip();
	}

	// Subtray gets updated after all animations have updated for the frame
	void LateUpdate() {
        // Don't allow the player to scroll the menu in the Y axis
        if (m_transform.localPosition.y != m_scrollbar_start_pos.y) {
            Vector3 temp_pos    = this.transform.localPosition;
            temp_pos.y          = m_scrollbar_start_pos.y;
            this.transform.localPosition = temp_pos;
        }
	}
	
	// Update is called once per frame. Ends running powerups at the end of the level or on death
	void Update () {        
        // Reset once the player is no longer dead
        if (m_destroyed_at_death && game_manager.current_level_manager.player_script.get_player_state() != worlds_common_player.player_state.DEAD) {
            m_destroyed_at_death    = false;
        }

        // Only destroy once
        if (!m_destroyed_at_end_of_level && !m_destroyed_at_death) {
            if (game_manager.current_level_manager.khan_level_ending_script.has_event_started || game_manager.current_level_manager.player_script.get_player_state() == worlds_common_player.player_state.DEAD) {

                // Check if the player died and the powerups need to be returned
                if (game_manager.current_level_manager.player_script.get_player_state() == worlds_common_player.player_state.DEAD) {
                    m_destroyed_at_death    = true;
                } else {
                    m_destroyed_at_end_of_level = true;
                }

                // End Auto Pilot
                GameObject autopilot_object = GameObject.Find(m_autopilot_powerup.name + "(Clone)");
                if (autopilot_object != null) {
                    worlds_common_auto_pilot.sm_active  = false;
                    Destroy(autopilot_object);
                    // Auto pilot remaining is returned later
                }

                // End Magnet. Only return the magnet if the player is returning to the start
                GameObject magnet_object            = GameObject.Find(m_magnet_powerup.name + "(Clone)");
                if (magnet_object != null && m_destroyed_at_death) {
                    worlds_common_script_powerup_magnet.sm_active   = false;
                    Destroy(magnet_object);
                    // Magnet remaining is returned later
                }

                // End Bomb. Only destroy the bomb if the player is not dead
                GameObject bomb_object              = GameObject.Find(m_bomb_powerup.name + "(Clone)");
                if (bomb_object != null && game_manager.current_level_manager.player_script.get_player_state() != worlds_common_player.player_state.DEAD) {
                    worlds_common_script_powerup_bomb.sm_active = false;
                    Destroy(bomb_object);
                    // Bomb remaining is returned later
                }

                // End Disco
                GameObject disco_object             = GameObject.Find(m_disco_powerup.name + "(Clone)");
                if (disco_object != null) {
                    // Disco ends nicely
                    if (worlds_common_script_powerup_disco.sm_active) {
                        worlds_common_script_powerup_disco.sm_force_stop = true;
                        // DIsco reference is destroyed in it's own object, but it's remaining is returned
                    }  else {
                        // If disco is waiting, destroy it
                        worlds_common_script_powerup_disco.sm_active = false;
                        Destroy(disco_object);
                    }                    
                    // Disco remaining is returned
                }
            }
        }
            
        // If menu is open or already open or the player is in transition
		if (m_menu_open ||
            game_manager.current_level_manager.pause_menu_script.m_paused ||
            m_intro_sliding_in ||
            game_manager.current_level_manager.player_script.get_player_state() == worlds_common_player.player_state.DEAD)
		{
			
			return;
		}		
	}

    public void disable_all_buttons() {
        foreach (worlds_common_script_scrolling_powerup_button scrolling_powerup in powerup_button_scripts) {
            scrolling_powerup.disable_button(true);
        }
        if (pause_button_script != null) {
            pause_button_script.button.enabled  = false;
        }
    }

    public void enable_all_buttons() {
        foreach (worlds_common_script_scrolling_powerup_button scrolling_powerup in powerup_button_scripts) {
            scrolling_powerup.enable_button(true);
        }
        if (pause_button_script != null) {
            pause_button_script.button.enabled  = true;
        }
    }

    public void button_lives() {
        int amount = game_manager.get_lives();
        if ((game_manager.current_level_manager.pause_menu_script.m_paused && amount != 0) || game_manager.current_level_manager.khan_level_ending_script.has_event_started) {
            return;
        }
        if (!m_menu_open) {
            if (amount == 0 || amount == 1) {
                m_powerup_type = game_data_manager.power_ups.LIFE;
                m_menu_open     = true;
                m_purchase_action += add_purchase;
                m_cancel_action += end_purchase;
                game_manager.current_level_manager.camera_script.m_fade_primitive.gameObject.SetActive(false);
                GameObject dialog = game_db.instance.create_dialog_with_message(true, "dialogs/dialog_box_simple_lives");
                common_script_dialog_box_base script = dialog.GetComponent<common_script_dialog_box_base>();
                script.setup_as_buy_lives(m_cancel_action, m_purchase_action);
                game_manager.world_audio_script.pause_all_audio();

                game_manager.current_level_manager.player_script.m_is_listening_for_input = false;
            }
        }
    }

	// Auto pilot powerup
	void button_auto_pilot() {        
        if (game_manager.is_game_paused() || 
            game_manager.current_level_manager.pause_menu_script.m_paused ||
            game_manager.current_level_manager.khan_level_ending_script.has_event_started ||
            game_manager.current_level_manager.player_script.get_player_state() == worlds_common_player.player_state.DEAD) {
            return;
        }
        if (!m_menu_open && !powerup_currently_active(game_data_manager.power_ups.AUTO_PILOT) && (Mathf.Abs(m_touch_last_pos.x - m_touch_start_pos.x) < MINIMUM_FLING_VELOCITY)) {
            m_powerup_type = game_data_manager.power_ups.AUTO_PILOT;
            if (game_manager.get_num_power_ups_remaining(m_powerup_type) > 0) {
                activate_purchase(0);
                powerup_button_scripts[1].start_timed_powerup(worlds_common_auto_pilot.LIFETIME);
                return;
            } else {
                
                if (game_manager.iap_manager_script.m_iap_system_state == UnibillState.CRITICAL_ERROR && !Application.isEditor){
                    error_dialogue();
                    return;
                }				
                m_menu_open = true;
                GameObject purchase_dialog = (GameObject)Instantiate(Resources.Load("dialogs/dialog_box_nobutton"));
                menus_iap_script_purchasable_data purchasable_data = new menus_iap_script_purchasable_data();
                menus_common_script_purchase_dialogue popup = purchase_dialog.gameObject.AddComponent<menus_common_script_purchase_dialogue>();
                popup.on_destory_remove_fade = true;		
                popup.on_destroy_remove_pause = true;		
                popup.initialize(purchasable_data.product_data[(int)powerup_icons.AUTO_PILOT],true);
                popup.m_purchase_action += add_purchase;
                popup.m_cancel_action += end_purchase;
                disable_all_buttons();
                game_manager.world_audio_script.pause_all_audio();
                game_manager.world_audio_script.play_button_press_audio();

                game_manager.current_level_manager.player_script.m_is_listening_for_input = false;
            }

		}
	}
	
	// Magnet powerup
	void button_magnet() {        
        if (game_manager.is_game_paused() || 
            game_manager.current_level_manager.pause_menu_script.m_paused || 
            game_manager.current_level_manager.khan_level_ending_script.has_event_started ||
            game_manager.current_level_manager.player_script.get_player_state() == worlds_common_player.player_state.DEAD) {
            return;
        }
        if (!m_menu_open && !powerup_currently_active(game_data_manager.power_ups.MAGNET) && (Mathf.Abs(m_touch_last_pos.x - m_touch_start_pos.x) < MINIMUM_FLING_VELOCITY)) {
            m_powerup_type = game_data_manager.power_ups.MAGNET;
            if (game_manager.get_num_power_ups_remaining(m_powerup_type) > 0) {
                activate_purchase(0);
                powerup_button_scripts[2].start_timed_powerup(worlds_common_script_powerup_magnet.LIFETIME);
                return;
            } else {
                
                if (game_manager.iap_manager_script.m_iap_system_state == UnibillState.CRITICAL_ERROR && !Application.isEditor) 
                {
                    error_dialogue();
                    return;
                }
                m_menu_open = true;
                Vector3 popup_position  = m_lives_icon_transform.position + new Vector3(192.0f, 0.0f, 0.0f);
                GameObject purchase_dialog = (GameObject)Instantiate(Resources.Load("dialogs/dialog_box_nobutton"), popup_position, Quaternion.identity);
                menus_iap_script_purchasable_data purchasable_data = new menus_iap_script_purchasable_data();
                menus_common_script_purchase_dialogue popup = purchase_dialog.gameObject.AddComponent<menus_common_script_purchase_dialogue>();
                popup.on_destory_remove_fade = true;		
                popup.on_destroy_remove_pause = true;		
                popup.initialize(purchasable_data.product_data[(int)powerup_icons.MAGNET],true);
                popup.m_purchase_action += add_purchase;
                popup.m_cancel_action += end_purchase;
                disable_all_buttons();
                game_manager.world_audio_script.pause_all_audio();
                game_manager.world_audio_script.play_button_press_audio();                

                game_manager.current_level_manager.player_script.m_is_listening_for_input = false;
            }
		}
	}
	
	// Bomb powerup
	void button_bomb() {
        if (game_manager.is_game_paused() ||
            game_manager.current_level_manager.pause_menu_script.m_paused ||
            game_manager.current_level_manager.khan_level_ending_script.has_event_started ||
            game_manager.current_level_manager.player_script.get_player_state() == worlds_common_player.player_state.DEAD) {
            return;
        }
        if (!m_menu_open && !powerup_currently_active(game_data_manager.power_ups.BOMB) && (Mathf.Abs(m_touch_last_pos.x - m_touch_start_pos.x) < MINIMUM_FLING_VELOCITY)) {
            m_powerup_type = game_data_manager.power_ups.BOMB;
            if (game_manager.get_num_power_ups_remaining(m_powerup_type) > 0) {
                activate_purchase(0);
                powerup_button_scripts[3].start_timed_powerup(worlds_common_script_powerup_bomb.LIFETIME);
                return;
            } else {
                
                if (game_manager.iap_manager_script.m_iap_system_state == UnibillState.CRITICAL_ERROR && !Application.isEditor) 
                {
                    error_dialogue();
                    return;
                }
                m_menu_open = true;
                Vector3 popup_position  = m_lives_icon_transform.position + new Vector3(288.0f, 0.0f, 0.0f);
                GameObject purchase_dialog = (GameObject)Instantiate(Resources.Load("dialogs/dialog_box_nobutton"), popup_position, Quaternion.identity);
                menus_iap_script_purchasable_data purchasable_data = new menus_iap_script_purchasable_data();
                menus_common_script_purchase_dialogue popup = purchase_dialog.gameObject.AddComponent<menus_common_script_purchase_dialogue>();
                popup.on_destory_remove_fade = true;		
                popup.on_destroy_remove_pause = true;		
                popup.initialize(purchasable_data.product_data[(int)powerup_icons.BOMB],true);
                popup.m_purchase_action += add_purchase;
                popup.m_cancel_action += end_purchase;
                disable_all_buttons();
                game_manager.world_audio_script.pause_all_audio();
                game_manager.world_audio_script.play_button_press_audio();
                game_manager.current_level_manager.player_script.m_is_listening_for_input = false;
            }
		}
	}

	// Shows the store error dialog
	void error_dialogue() {				
		Vector3 position = common_script_camera.instance.camera.ViewportToWorldPoint(new Vector3(0.5f,0.5f,0));
		position.z  = -180.0f;
		GameObject error_popup = game_db.instance.create_dialog_with_message(true, string.Empty);			
		common_script_dialog_box_base script = error_popup.GetComponent<common_script_dialog_box_base>();
		script.button_1_button_script.ButtonPressedEvent += delegate(tk2dButton source) { 
			end_purchase();		
		};
		
		script.button_x_button_script.ButtonPressedEvent += delegate(tk2dButton source) { 
			end_purchase();		
		};
		
		if (Unibiller.Errors != null && Unibiller.Errors.Length > 0){	
			for(int i = 0; i < Unibiller.Errors.Length; i ++) {
				debug_velvevio.log("IAP ERROR " + Unibiller.Errors[i].ToString()); 		
			}		
			script.set_up_as_genaric_error(string.Empty, locale.IAP_ERRORS_ENGLISH[((int)Unibiller.Errors[0])]);			
		} else {
			script.set_up_as_genaric_error(string.Empty, locale.IAP_ERRORS_ENGLISH[0]);				
		}		
		script.on_destory_remove_fade = true;		
		script.on_destroy_remove_pause = true;				
				
		game_manager.current_level_manager.player_script.m_is_listening_for_input = false;
		game_manager.world_audio_script.pause_all_audio();
        game_manager.world_audio_script.play_button_press_audio();
		game_manager.current_level_manager.player_script.m_is_listening_for_input = false;
	}

    public void add_powerup(game_data_manager.power_ups powerup_to_add, int amount_purchased)
    {
        // If the item being purchased is not a life
        if (powerup_to_add != game_data_manager.power_ups.LIFE)
        {
            game_manager.add_power_ups(powerup_to_add, amount_purchased);
        }

        // Switch on the item to purchase
        switch (powerup_to_add)
        {
            case game_data_manager.power_ups.LIFE:
                debug_velvevio.log("lives before : " + game_manager.get_lives().ToString());
                int powerup_count = game_manager.get_lives() + amount_purchased;
                debug_velvevio.log("set lives : " + powerup_count.ToString());
                game_manager.set_lives(powerup_count);
                debug_velvevio.log("lives after : " + game_manager.get_lives().ToString());
                powerup_button_scripts[0].add_to_owned(amount_purchased);
                return;
            case game_data_manager.power_ups.MAGNET:
                powerup_button_scripts[2].add_to_owned(amount_purchased);
                return;
            case game_data_manager.power_ups.AUTO_PILOT:
                powerup_button_scripts[1].add_to_owned(amount_purchased);
                return;
            case game_data_manager.power_ups.BOMB:
                powerup_button_scripts[3].add_to_owned(amount_purchased);
                return;
            default:
                debug_velvevio.log("add_purchase, invalid powerup type");
                return;
        }
    }

	public void add_purchase(int amount_purchased, game_data_manager.power_ups powerup_to_add) {
		m_powerup_type  = powerup_to_add;
		add_purchase(amount_purchased);
	}

	// The player spent real money to add powerup(s) to their inventory
	void add_purchase(int amount_purchased) {
		// Allow for scrolling / buttons again
		m_menu_open     = false;
        add_powerup(m_powerup_type, amount_purchased);

        // Only lives don't pass message to their associated eventMessage
        if (m_powerup_type == game_data_manager.power_ups.LIFE)
        {
            m_purchase_action -= add_purchase;
            m_cancel_action -= end_purchase;
            game_manager.current_level_manager.player_script.m_is_listening_for_input = true;
        }
        enable_all_buttons();
	}

	// Uses an owned powerup or adds the purchased amount, then activates it
	void activate_purchase(int amount_purchased) {
		// Allow for scrolling / buttons again
		m_menu_open  = false;
		switch(m_powerup_type){
		case game_data_manager.power_ups.LIFE:
	        break; 
		case game_data_manager.power_ups.MAGNET:
			// if no amount purchased we just use an owned powerup
			if( amount_purchased == 0){
				powerup_button_scripts[(int)worlds_common_script_hud_scrollbar.powerup_icons.MAGNET].remove_one_from_owned();				
			}
			else {
                powerup_button_scripts[(int)worlds_common_script_hud_scrollbar.powerup_icons.MAGNET].add_to_owned(amount_purchased);
			}
			// Can activate now rather than storing
			Object.Instantiate(m_magnet_powerup, Vector3.zero, Quaternion.identity);
			game_manager.power_up_used(game_data_manager.power_ups.MAGNET);			
			break;
		case game_data_manager.power_ups.AUTO_PILOT:
			// if no amount purchased we just use an owned powerup	
			if( amount_purchased == 0){				
				powerup_button_scripts[1].remove_one_from_owned();				
			}
			else {                				
                powerup_button_scripts[1].add_to_owned(amount_purchased);
			}
			// Can activate now rather than storing
			Object.Instantiate(m_autopilot_powerup, Vector3.zero, Quaternion.identity);
			game_manager.power_up_used(game_data_manager.power_ups.AUTO_PILOT);
            break;
		case game_data_manager.power_ups.BOMB:
			// if no amount purchased we just use an owned powerup	
			if( amount_purchased == 0){				
                powerup_button_scripts[3].remove_one_from_owned();				
			}
			else {                
                powerup_button_scripts[3].add_to_owned(amount_purchased);
			}
			// Can activate now rather than storing
			Object.Instantiate(m_bomb_powerup);
			game_manager.power_up_used(game_data_manager.power_ups.BOMB);
			break;
		default:
			debug_velvevio.log("Activated an unimplemented purchase!");			
			break;
		}
	}

    // The player rejected spending money to add powerup(s) to their inventory
    void end_purchase()
    {
        m_purchase_action -= add_purchase;
        m_cancel_action -= end_purchase;
        game_manager.current_level_manager.player_script.m_is_listening_for_input = true;
        m_menu_open = false;
        enable_all_buttons();
    }

	// The player rejected spending money to add powerup(s) to their inventory
	void end_purchase(int amount_purchased) {
        m_purchase_action -= add_purchase;
        m_cancel_action -= end_purchase;
        m_menu_open = false;

		enable_all_buttons();
	}
	
	// Whether the given powerup is currently active
	public bool powerup_currently_active(game_data_manager.power_ups powerup_type) {
		switch(powerup_type) {
        case game_data_manager.power_ups.LIFE:
			return worlds_common_script_powerup_life.sm_active;
		case game_data_manager.power_ups.MAGNET:
			return worlds_common_script_powerup_magnet.sm_active;
		case game_data_manager.power_ups.AUTO_PILOT:
			return worlds_common_auto_pilot.sm_active;
		case game_data_manager.power_ups.BOMB:
			return worlds_common_script_powerup_bomb.sm_active;
		case game_data_manager.power_ups.DISCO:
			return worlds_common_script_powerup_disco.sm_active;	
		}
		return false;
	}
}
