/*
 * Builds the settings dialogue as a scrolling list of settings panels and passes panel presses to
 * each panel's button_pressed. When no level is running, it pauses every Go tween while the menu
 * opens and resumes them on cancel. A press sound is played on cancel.
 */
using UnityEngine;

public class menus_common_script_settings_widget : menus_common_script_scrolling_widget
{
    public bool scroll_from_top { get; set; }
    
	public AudioClip m_buttton_press;
	worlds_common_script_audio_manager.channel_properties
		m_channel_properties = new worlds_common_script_audio_manager.channel_properties ();

	void Awake()
	{

		if(game_manager.current_level_manager == null)
		{
			// With no level running, all Go tweens stay paused while this menu is up;
			// cancel_button resumes them under the same check.
			Go.pauseAllTweens();
		}	
		 
		// Each panel in the list is an instance of this prefab, set up through
		// initialize_scrolling_panel.
		m_scrolling_panel_prefab = Resources.Load("menus_common_prefab_settings_panel") as GameObject;
		m_scroll_parent = transform.FindChild("scroll_parent");
		m_mask_top = transform.FindChild("mask_top").gameObject;
		m_mask_bottom = transform.FindChild("mask_bottom").gameObject;
		m_scroll_bg = transform.FindChild("scroll_bg").gameObject;
		
		m_widget_type = scrolling_widget_type.SETTINGS;
	}

	public void load_complete() 
	{
		this.m_channel_properties.audio_clip = this.GetComponent<sound_player>().get_audio_clip ();
	}

	public void should_render(bool yes_or_not)
	{
		MeshRenderer[] bounding_box_list = transform.GetComponentsInChildren<MeshRenderer>();
		// Turns every child MeshRenderer on or off, hiding or showing the whole widget; with no
		// renderers the loop does nothing.
		for( int bounding_box_iterator = 0; bounding_box_iterator != bounding_box_list.Length; ++ bounding_box_iterator ) 
		{                                    
			bounding_box_list[bounding_box_iterator].renderer.enabled = yes_or_not;
		}
	}

	public override void create_scrolling_list()
	{		
		//the settings panel is different depending on whether we are in the toniki main mneu or not
		if(game_manager.current_level_manager != null)
		{
			// Inside a level the list is drawn with 3 rather than 5.
			draw_scrolling_list(3, 0);
		}
		else
		{
			draw_scrolling_list(5, 0);
		}

        if ( scroll_from_top )
        {
            scroll_list_from_top_to_place();
        }
        else
        {
            scroll_list_into_place();
        }

        m_box_base_script.button_layout_sides();
	}
	
	public override void initialize_scrolling_panel(GameObject panel_object, int which_panel)
	{		
		menus_common_script_settings_panel settings_script = panel_object.GetComponent<menus_common_script_settings_panel>();
		settings_script.initialize(which_panel);
	}

	public override void panel_selected(GameObject panel_object)
	{
		menus_common_script_settings_panel settings_script = panel_object.GetComponent<menus_common_script_settings_panel>();
		if(settings_script != null)
		{
			// Because button_pressed returns false for every row, m_submenu_open is not set on
			// this path.
			if (settings_script.button_pressed())
			{
				m_submenu_open = true;
			}
		}
	}
	
	/// <summary>
	/// Closes only after the list has finished drawing and its opening animation, and when no
	/// submenu is open. A world map in the scene is marked DONE first. The tween resume below runs
	/// even when the close is refused.
	/// </summary>
	public void cancel_button()
	{
		if (list_drawn 
		    && !starting_animation
		    && !m_submenu_open)
		{
			menus_world_select_map_script map_script = (menus_world_select_map_script)FindObjectOfType(typeof(menus_world_select_map_script));
			if(map_script != null)
			{
				map_script.current_state = menus_world_select_map_script.MAP_STATE.DONE;
			}

			game_manager.world_audio_script.play(m_channel_properties);
			destroy_scrolling_menu(false);
		}

		if(game_manager.current_level_manager == null)
		{
			Go.unpauseAllTweens();	
		}

	}
}
