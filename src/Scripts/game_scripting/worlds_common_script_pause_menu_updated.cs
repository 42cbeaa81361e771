using UnityEngine;

public class worlds_common_script_pause_menu_updated : MonoBehaviour
{
    public tk2dButton button_bug;
    public tk2dButton button_sound_toggle;
    public tk2dButton button_map_screen;
    public tk2dButton button_resume;
    public tk2dButton button_x;

    public GameObject m_sound_inactive;

    public tk2dTextMesh textmesh_title_script;
    tk2dTextMesh button_bug_text;
    tk2dTextMesh button_sound_text;
    tk2dTextMesh button_map_screen_text;
    tk2dTextMesh button_resume_text;

    public AudioClip m_buttton_press;
    private worlds_common_script_audio_manager.channel_properties m_channel_properties = new worlds_common_script_audio_manager.channel_properties();

    void Start()
    {
        button_bug.ButtonPressedEvent += handle_press_bug;
        button_sound_toggle.ButtonPressedEvent += handle_press_sound;
        button_map_screen.ButtonPressedEvent += handle_press_map_screen;
        button_resume.ButtonPressedEvent += handle_press_resume;
        button_x.ButtonPressedEvent += close_menu;

        button_bug_text = button_bug.transform.Find("text").GetComponent<tk2dTextMesh>();
        button_sound_text = button_sound_toggle.transform.Find("text").GetComponent<tk2dTextMesh>();
        button_map_screen_text = button_map_screen.transform.Find("text").GetComponent<tk2dTextMesh>();
        button_resume_text = button_resume.transform.Find("text").GetComponent<tk2dTextMesh>();

        // set the title for the menu
        textmesh_title_script.text = locale.DIALOGUE_TITLE_LEVEL + " " + (game_manager.get_level_index(game_manager.get_current_world(), game_manager.get_current_level()) + 1);

        // PAUSE_TITLES must hold at least four entries, in the order bug, sound, map screen,
        // resume. The title adds 1 to the level index, so index 0 shows as 1.
        button_bug_text.text = locale.PAUSE_TITLES[0];
        button_sound_text.text = locale.PAUSE_TITLES[1];
        button_map_screen_text.text = locale.PAUSE_TITLES[2];
        button_resume_text.text = locale.PAUSE_TITLES[3];

        // tk2dTextMesh changes only show after Commit.
        textmesh_title_script.Commit();
        button_bug_text.Commit();
        button_sound_text.Commit();
        button_map_screen_text.Commit();
        button_resume_text.Commit();

        // show the inactive icon if needed
        update_inactive_icon();

        // Load Audio.
        if (GetComponent<sound_player>().using_sound)
        {
            GetComponent<sound_player>().load(load_complete);
        }
        else
        {
            m_channel_properties.audio_clip = m_buttton_press;
        }

        // Not single channel, so rapid presses can overlap their sounds.
        m_channel_properties.single_channel = false;
        m_channel_properties.is_sound_effect = true;
    }

    public void load_complete()
    {
        m_channel_properties.audio_clip = GetComponent<sound_player>().get_audio_clip();
    }

	public void handle_press_bug(tk2dButton source = null)
    {
		Application.OpenURL("http://www.game-site.example/?page_id=548");
    }

    public void handle_press_sound(tk2dButton source  = null)
    {
	    // Both flags flip independently. update_inactive_icon then forces a mixed state to both
	    // on. Example: music on and sfx off flips to music off and sfx on, which becomes both on.
	    // Both on goes to both off, and both off goes to both on.
	    game_manager.set_audio_music_enabled(!game_manager.get_is_audio_music_enabled(), false);
	    game_manager.set_audio_sfx_enabled(!game_manager.get_is_audio_sfx_enabled());

        // update the icon
        update_inactive_icon();

        // play the sound effect
        game_manager.world_audio_script.play(m_channel_properties);
    }

    /// <summary>
    /// Power-up changes are stored and the saved level is cleared before gameplay resumes and the
    /// map screen loads.
    /// </summary>
    public void handle_press_map_screen(tk2dButton source  = null)
    {
        // store the updated power ups to the server
        game_db.instance.store_powerup_changes_to_server();

        // reset saved map to restart
        game_manager.instance.clear_saved_level();

        // remove pause menu state
        game_manager.resume_game_play();

        // go back to map screen
        game_manager.instance.load_screen("world_select_map");
    }

    public void handle_press_resume(tk2dButton source  = null)
    {
        close_menu();
    }

    /// <summary>
    /// Destroy takes effect after the current frame, so the resume call below still runs.
    /// </summary>
    public void close_menu(tk2dButton source  = null)
    {
        // turn sharer off
        common_script_skrim.instance.deactivate();

        // delete itself
        Destroy(gameObject);

        // resume the game
        game_manager.current_level_manager.pause_menu_script.resume();
    }

    private void update_inactive_icon()
    {
        // Three cases: both off shows the icon, exactly one on forces both on and hides it, and
        // both on just hides it.
        bool is_sound_disabled = false;

        // see if there is any sound being played at all
        // turn the icon if all is disabled
        if (!game_manager.get_is_audio_music_enabled() && !game_manager.get_is_audio_sfx_enabled())
        {
            is_sound_disabled = true;
        }

        // if either type is enabled then enable the whole system
        else if (
            game_manager.get_is_audio_music_enabled() && !game_manager.get_is_audio_sfx_enabled() ||
            !game_manager.get_is_audio_music_enabled() && game_manager.get_is_audio_sfx_enabled()
            )
        {
	        is_sound_disabled = false;

	        // toggle all sound types to enabled when toggling back on
	        // using this private method as we don't need to overwrite the saved state
	        game_manager.set_audio_music_enabled(true, false);
	        game_manager.set_audio_sfx_enabled(true);
        }
        
        m_sound_inactive.gameObject.SetActive(is_sound_disabled);
    }
}
