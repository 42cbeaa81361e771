/*
 * Builds the map store's scrolling list of purchasable panels in a fixed order: the three
 * power-ups, then the skins, then the packs, so a panel's index alone decides what it shows. Awake
 * pauses all Go tweens and caches the child transforms. create_scrolling_list draws the three
 * groups back to back, and initialize_scrolling_panel maps each panel index to its item. The
 * cancel button resumes the tweens and hands control back to the world-select map, while the play
 * button loads the chosen level's scene. One button-press sound setup is kept in a static channel.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

//======================================================================
// widget.cs
//===========================================================
// Script for the store widget, which is a list that can be
// scrolled between buy, preview, and locked
//===========================================================
public class menus_map_store_scripts_widget : menus_common_script_scrolling_widget 
{
	//========================
	// Public variables
	//========================
	public AudioClip m_buttton_press_audio;
	/// <summary>
	/// Scene name passed in through initialize and loaded by play_button.
	/// </summary>
	private string m_selected_world_level;
    /// <summary>
    /// Scroll parent position recorded in Awake; reinitialize_all_scrolling_panels restores it
    /// before rebuilding the list.
    /// </summary>
    Vector3 m_scrollparent_start_pos;
	// WHICH POWERUPS TO DISPLAY
	private game_data_manager.power_ups[] m_powerups_to_display = 
	{ 
		game_data_manager.power_ups.AUTO_PILOT,
		game_data_manager.power_ups.MAGNET,
		game_data_manager.power_ups.BOMB
	};

    /// <summary>
    /// Filled by create_skins_list, which only appends, so every rebuild clears this list first.
    /// </summary>
    private List<constants.skins> m_skins_to_display = new List<constants.skins>();
	
	// WHICH PACKS TO INITIALLY DISPLAY
	private constants.PACKS[] m_packs_to_display = 
	{ 
		constants.PACKS.STARTER,
		constants.PACKS.NOVICE,
		constants.PACKS.ADVANCE,
		constants.PACKS.EXTREME,
        constants.PACKS.POWERUP
	};
    /// <summary>
    /// Static, so every instance of this widget shares one button-press channel and its clip.
    /// </summary>
    private static worlds_common_script_audio_manager.channel_properties ms_channel_properties 
        = new worlds_common_script_audio_manager.channel_properties();
	
	//========================
	// Public Methods
	//========================
	//------------------------
	// Awake
	//------------------------
	private  void Awake()
	{
        // Tweens stay paused while the store is open, and cancel_button resumes them.
        Go.pauseAllTweens();
		// PREREQUISITES
		m_scrolling_panel_prefab = Resources.Load("menus_map_store_purchasable") as GameObject;
		m_scroll_parent = base.transform.FindChild("scroll_parent");
		m_mask_top = base.transform.FindChild("mask_top").gameObject;
		m_mask_bottom = base.transform.FindChild("mask_bottom").gameObject;
		m_scroll_bg = base.transform.FindChild("scroll_bg").gameObject;
		m_widget_type = scrolling_widget_type.MAP_STORE;
        // Captured before any scrolling happens, so the list can later be put back where it
        // started.
        m_scrollparent_start_pos = m_scroll_parent.position;
	}

	//-----------------------
	// create_scrolling_list
	//-----------------------
	public override void create_scrolling_list()
	{    	
        // DRAW THE SCROLLING PANELS
        int offset_position_temp = draw_scrolling_list(m_powerups_to_display.Length, 0);
        // CREATE THE SKIN LIST
        create_skins_list();
        // DRAW OUT THE SKINS
        offset_position_temp = draw_scrolling_list(m_skins_to_display.Count, offset_position_temp);
        // DRAW THE PACKS
        draw_scrolling_list(m_packs_to_display.Length, offset_position_temp);
		// PLAY THE TRANSFORM ANIMATION
		scroll_list_from_top_to_place();
		// INITIALIZE BUTTON LAYOUT
		m_box_base_script.button_layout_single_center();
	}
	
	//---------------------------------
	// initialize_scrolling_panel
	//---------------------------------
	public override void initialize_scrolling_panel(GameObject panel_object, int which_panel)
	{
        // Runs once for each panel. When sound_player is in use, the clip arrives later through
        // load_complete; otherwise the inspector clip is used directly.
        if (this.GetComponent<sound_player>().using_sound)
        {
            this.GetComponent<sound_player>().load(load_complete);
        }
        else
        {
		    ms_channel_properties.audio_clip = m_buttton_press_audio;
        }
        ms_channel_properties.single_channel = true;
        ms_channel_properties.is_sound_effect = true;

		// Indices run power-ups first, then skins, then packs. With 3 power-ups and 10 skins,
		// panel 5 maps to skin 5 - 3 = 2, and panel 14 maps to pack 14 - 13 = 1, which is NOVICE.
		menus_map_store_scripts_purchasable store_component = panel_object.GetComponent<menus_map_store_scripts_purchasable>();
		// USE PACK TO DRAW PURCHASABLE ELEMENTS
        if (which_panel < m_powerups_to_display.Length)
        {
            store_component.initialize(m_powerups_to_display[which_panel], this);
        }
        else if (which_panel < m_powerups_to_display.Length + m_skins_to_display.Count)
        {
            store_component.initialize(m_skins_to_display[which_panel - m_powerups_to_display.Length], this);
        }
        else
        {
            store_component.initialize(m_packs_to_display[which_panel - (m_skins_to_display.Count + m_powerups_to_display.Length)], this);
        }
	}

    public void load_complete()
    {
        // Callback from sound_player once loading ends; it replaces the clip on the shared static
        // channel.
        ms_channel_properties.audio_clip = this.GetComponent<sound_player>().get_audio_clip();
    }

    //------------------------
    // panel_selected
    //------------------------
    public override void panel_selected(GameObject panel_object)
	{
		menus_map_store_scripts_purchasable store_object = panel_object.GetComponent<menus_map_store_scripts_purchasable>();
		if (store_object != null)
		{
			// A true result means the purchasable opened its submenu, and m_submenu_open then
			// blocks cancel_button until close_purchase_menu clears it.
			if (store_object.button_pressed())
			{
				m_submenu_open = true;
			}
		}	
	}

    public void initialize(string world_selected)
    {
		m_selected_world_level = world_selected;
    }

    public void update_skin_enabling()
    {
        Transform current_visible_panel_temp;

        // Expects every list element to carry a purchasable component, and asks each one to
        // refresh its skin state.
        foreach (Transform element in m_scrolling_list)
        {
            current_visible_panel_temp = element;
            menus_map_store_scripts_purchasable purch_component_temp = current_visible_panel_temp.
                GetComponent<menus_map_store_scripts_purchasable>();
            purch_component_temp.update_skin_enabling();
        }
    }

    public void insert_skin(int skin_number_purchased)
    {
        int number_of_elements = m_scrolling_list.Count;
        // Calls remove_single_panel once for each panel past the first three, which leaves only
        // the power-up panels.
        for (int i = m_powerups_to_display.Length; i < number_of_elements; ++i)
        {
            remove_single_panel();
        }
        // Cleared before the rebuild, because create_skins_list appends.
        m_skins_to_display.Clear();
        create_skins_list();
        number_of_elements = m_scrolling_list.Count;
        int maximum = m_skins_to_display.Count + m_packs_to_display.Length;
        // The loop runs maximum times, whatever the start value: 10 skins plus 5 packs gives 15
        // new panels.
        for (int i = number_of_elements; i < maximum + number_of_elements; ++i)
        {
            add_single_panel();
        }
        // Reinitializes from index 3, the first panel after the power-ups.
        reinitialize_scrolling_panels(m_powerups_to_display.Length);
    }

    //------------------------
    // close_purchase_menu
    //------------------------
    public void close_purchase_menu()
    {
        m_submenu_open = false;
    }

    //------------------------
    // cancel_button
    //------------------------
    public void cancel_button(tk2dButton source)
	{
	 	// Ignores the press until the list is drawn, the opening animation has ended and no
	 	// purchase submenu is open.
	 	if (list_drawn && !starting_animation && !m_submenu_open)
		{
            game_manager.world_audio_script.play(ms_channel_properties);
            menus_world_select_map_script code = FindObjectOfType(typeof(menus_world_select_map_script)) as menus_world_select_map_script;
            // Setting DONE returns control to the world-select map script before the menu is torn
            // down.
            code.current_state = menus_world_select_map_script.MAP_STATE.DONE;
            destroy_scrolling_menu(false);
            Go.unpauseAllTweens();
		}
	}
	
	//------------------------
	// play_button
	//------------------------
	public void play_button(tk2dButton source)
	{
        game_manager.world_audio_script.play(ms_channel_properties);
		destroy_scrolling_menu(false);
        // The first level goes to the story intro scene instead of loading its own scene name.
        if (m_selected_world_level == "world_1_level_1")
        {
            game_manager.instance.load_screen("story_begin_scene");
        }
        else
        {
		    game_manager.instance.load_screen(m_selected_world_level);
        }
	}

	//-----------------------
	// reinitialize_all_scrolling_panels
	//-----------------------
	public void reinitialize_all_scrolling_panels()
    {
        // DESTROY THE ORIGINAL SCROLLING PANELS, FOR PURCHASED POWERUPS
        foreach (Transform temp in m_scrolling_list)
        {
            // Destroys every panel object, and the list is emptied next so the rebuild starts
            // again from index 0.
            Destroy(temp.gameObject);
        }
        m_scrolling_list.Clear();
        // REINITIALIZE THE SKINS
        m_skins_to_display.Clear();
        // SET THE SCROLL POSITION BACK
        m_scroll_parent.position = m_scrollparent_start_pos;
        // Rebuilds the power-ups, skins and packs from scratch and replays the scroll-in
        // animation.
        create_scrolling_list();
    }

    //---------------------
    // create_skins_list
    //---------------------
    private void create_skins_list()
    {
        m_skins_to_display.Add(constants.skins.NORMAL);
        // Adds the enum values 1 to 9 after NORMAL, for ten entries in all.
        for (int i = 1; i < 10; ++i)
        {
            m_skins_to_display.Add((constants.skins)i);
        }
    }
}
