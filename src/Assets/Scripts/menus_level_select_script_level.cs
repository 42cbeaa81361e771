/*
 * Drives one level button on the world map. Awake keeps the number printed on the label. Start
 * runs initialize_level_buttons, which works out the lock state from the map's lock settings and
 * the player's highest world and level, relabels the button with a running number, and hooks the
 * press handler only when the button is unlocked. A press, once the map is done and not scrolling,
 * sets the map state and opens a world gate, energy, store or friend-scores dialog. shrink_button,
 * unshrink_button and fire_tween_out handle the staggered bounce-in, with stars shown at its end.
 */
using UnityEngine;

public class menus_level_select_script_level : MonoBehaviour 
{
    public int m_world_index;
    /// <summary>
    /// Level number within the world, re-parsed from the restored label on each
    /// initialize_level_buttons call.
    /// </summary>
    private int m_level_number;

    public GameObject m_stars_container_prefab;
    /// <summary>
    /// Made in Awake, then parented under this button by show_stars.
    /// </summary>
    private GameObject m_stars_container;

	/// <summary>
	/// While true the button is disabled and handle_pressed_event ignores presses.
	/// </summary>
	private bool m_lock_worlds = false;
	//needed for restoring the label text
	private int m_original_lvl_number;

    /// <summary>
    /// Set to a name such as "world_2_level_3" and handed to the store and profile dialogs.
    /// </summary>
    private string m_selected_world_level = string.Empty;
    
    private const float TWEEN_TIME = 0.75f;
    private Vector3 m_tween_out_position;

    void Awake()
    {
		//setup the container for it's future bloop animation
        if(m_stars_container_prefab != null)
        {
            m_stars_container = Instantiate(m_stars_container_prefab) as GameObject;
            m_stars_container.SetActive(true);
        }
        
        tk2dTextMesh temp_text_mesh = transform.FindChild("level_label").GetComponent<tk2dTextMesh>();
		// Runs before the label is overwritten with the running number; on a bad label the number
		// stays 0.
		if (!int.TryParse(temp_text_mesh.text, out m_original_lvl_number))
		{
			debug_velvevio.log("Level text is invalid for use as level number", true, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		}
	}
    public void Start()
    {
		initialize_level_buttons();
	}

    public void handle_pressed_event(tk2dButton source)
    {
        //a level was selected
		menus_world_select_map_script map_script = FindObjectOfType(typeof(menus_world_select_map_script)) as menus_world_select_map_script;
		
		//prevent premature actions
		if(map_script.map_is_scrolling || map_script.current_state != menus_world_select_map_script.MAP_STATE.DONE)
		{
			return;
		}
		
        //make sure that no other dialogs are clickable
		if(!m_lock_worlds)
		{
			//sound stuff
			game_manager.world_audio_script.play_button_press_audio();
			
			if(game_manager.energy < 3)
			{
	            // For the first level of a later world whose previous world isn't unlocked, a gate
	            // dialog opens instead when the player's highest world is below this one, or equal
	            // with highest level ONE.
	            if (m_world_index > 1 && m_level_number == 1 && !game_manager.world_is_unlocked(m_world_index - 1))
	            {
	                //if player has unlocked this level and it there is no entry in the next world then they need to buy it.
	                if(game_manager.get_highest_world() < (game_manager.game_worlds)m_world_index || ( game_manager.get_highest_world() == (game_manager.game_worlds)m_world_index && game_manager.get_highest_level() == game_manager.game_levels.ONE))
	                {
						map_script.current_state = menus_world_select_map_script.MAP_STATE.STORE;

	                    GameObject world_gate_dialog_temp = game_db.instance.create_dialog_with_message(true, "dialogs/dialog_box_nobutton");
	                    common_script_dialog_box_base dialog_script = world_gate_dialog_temp.GetComponent<common_script_dialog_box_base>();
						dialog_script.setup_as_gate(m_world_index, this);
						return;
	                }
				}
				// Reached when no gate is needed.
				do_level_press();
			}
			else
			{
				// Energy of 3 or more ends here with the energy dialog rather than starting the
				// level.
				map_script.current_state = menus_world_select_map_script.MAP_STATE.STORE;
				
				GameObject world_gate_dialog_temp = game_db.instance.create_dialog_with_message(true, "dialogs/dialog_box_nobutton");
				common_script_dialog_box_base dialog_script = world_gate_dialog_temp.GetComponent<common_script_dialog_box_base>();
				dialog_script.setup_as_need_energy(m_world_index, this);
				return;
			}
        }
    }

	public void do_level_press()
	{
		menus_world_select_map_script map_script = FindObjectOfType(typeof(menus_world_select_map_script)) as menus_world_select_map_script;

		// The choice is stored in game_manager before any dialog opens.
		game_manager.set_current_level((game_manager.game_levels)m_level_number);
		game_manager.set_current_world((game_manager.game_worlds)m_world_index);
		
		// Without a successful Facebook connection and graph call, the store dialog opens and
		// gameplay resumes; otherwise the friend-scores dialog opens with a null profile.
		if(game_db.instance.m_facebook_db.connection_state != constants.STATE.SUCCESS || !game_db.instance.m_facebook_db.graphical_api_called)
		{
			map_script.current_state = menus_world_select_map_script.MAP_STATE.STORE;
			GameObject buy_game_powerups_dialog = game_db.instance.create_dialog_with_message(true, "dialogs/dialog_box_frontend");
			common_script_dialog_box_base store_dialog_script = buy_game_powerups_dialog.GetComponent<common_script_dialog_box_base>();			
			store_dialog_script.setup_as_map_store(true, m_selected_world_level);
			game_manager.resume_game_play();
		}
		else
		{
			map_script.current_state = menus_world_select_map_script.MAP_STATE.PROFILE;
			
			GameObject fb_profile = null;
			
			GameObject fb_scores = game_db.instance.create_dialog_with_message(true, "dialogs/dialog_box_fb_friend_scores");
			common_script_dialog_box_base store_dialog_script = fb_scores.GetComponent<common_script_dialog_box_base>();
			store_dialog_script.setup_as_profile_widget(m_selected_world_level, fb_profile);
		}
	}

    public void show_stars()
    {
        if(m_stars_container == null) return;
        // Centres the stars on the button's local origin.
        m_stars_container.transform.parent = transform;
        m_stars_container.transform.localPosition = new Vector3(0, 0, 0);

        m_stars_container.SetActive(true);

        m_stars_container.GetComponent<menu_world_select_map_level_stars>().set_up((game_manager.game_worlds)m_world_index, (game_manager.game_levels)m_level_number);
    }

    public void initialize_level_buttons(bool called_from_start = false)
    {
		tk2dTextMesh temp_text_mesh = transform.FindChild("level_label").GetComponent<tk2dTextMesh>();
		
		// Restoring the original number first keeps repeated calls from parsing the running
		// number, e.g. 9 for world 2 level 3.
		temp_text_mesh.text = m_original_lvl_number.ToString();
		temp_text_mesh.Commit();
		if (!int.TryParse(temp_text_mesh.text, out m_level_number))
		{
			debug_velvevio.log("Level text is invalid for use as level number", true, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		}
		
		menus_world_select_map_script current_script = (menus_world_select_map_script)GameObject.Find("map").GetComponent("menus_world_select_map_script");
		
		//check handle the parameter locking
		if(current_script.m_lock_worlds)
		{
			m_lock_worlds = true;
		}

		// Unlocks on enough progress: with highest world 2, level 4, world 2 level 3 opens while
		// level 5 stays locked.
		if(m_lock_worlds)
		{
			//check to see if we are on a level we should have access to.
			if(game_manager.get_highest_world() > (game_manager.game_worlds)m_world_index || (game_manager.get_highest_world() == (game_manager.game_worlds)m_world_index && game_manager.get_highest_level() >= (game_manager.game_levels)m_level_number))
			{
				m_lock_worlds = false;
			}
		}

		//easy hack to handle demo locked levels
		if(current_script.m_lock_worlds && m_world_index > current_script.m_max_world_unlock)
		{
			m_lock_worlds = true;
		}
		// Starts unlocked-looking, and the lock is shown again below when needed.
		transform.FindChild("lock").gameObject.SetActive(false);
		transform.FindChild("level_label").renderer.enabled = true;
		
		
		//get the selected level name for the web
		m_selected_world_level = "world_" + m_world_index + "_level_" + temp_text_mesh.text;
		
		//display global case
		temp_text_mesh.text = ((((m_world_index - 1) * 6) + (m_level_number - 1)) + 1).ToString();
		// The label counts six levels per world: (world-1)*6 + level, so world 2 level 3 shows 9.
		temp_text_mesh.Commit();

		//add any lock icon moments
		if(m_lock_worlds)
		{
			transform.FindChild("lock").gameObject.SetActive(true);
		}

        tk2dButton temp_button_script = (tk2dButton)GetComponent("tk2dButton");

        if (!m_lock_worlds)
        {
            temp_button_script.enabled = true;
            // The press handler is subscribed only for unlocked buttons.
            temp_button_script.ButtonPressedEvent += handle_pressed_event;
        }
        else
        {
            temp_button_script.enabled = false;
        }
		
		//hide button initially if it's enabled
        if(current_script.m_bloop_in_levels)
		{
			// Bloop mode starts the button at near-zero scale with its stars hidden, waiting for
			// tween_out; otherwise stars show at once if the logo was displayed.
			transform.localScale = new Vector3(0.01f, 0.01f, 1f);
			if(m_stars_container != null)
			{
				m_stars_container.SetActive(false);
			}
		}
		else if(game_manager.was_logo_displayed)
		{
			show_stars();
		}
    }
    
    
    public void shrink_button()
    {
        transform.localScale = new Vector3(0.01f, 0.01f, 1f);
        if(m_stars_container != null)
            m_stars_container.SetActive(false);
    }
    
    public void unshrink_button()
    {
        transform.localScale = new Vector3(1f, 1f, 1f);
        if(m_stars_container != null)
            m_stars_container.SetActive(true);
    }
    
    public void fire_tween_out()
    {
        // Delays by 0.1 s per preceding level, e.g. 0.8 s for world 2 level 3, so buttons pop in
        // order.
        Invoke("tween_out", 0.1f * (((m_world_index - 1)* 6) + (m_level_number - 1)));
    }
    
    private void tween_out()
    {
        // Bounces the scale back to 1 over TWEEN_TIME, then shows the stars.
        GoTweenConfig temp_config = new GoTweenConfig()
            .scale(Vector3.one)
                .setEaseType(GoEaseType.BounceOut)
                .onComplete( c => { if(m_stars_container != null) { show_stars(); }});
        
        Go.to(transform, TWEEN_TIME, temp_config);
    }
}
