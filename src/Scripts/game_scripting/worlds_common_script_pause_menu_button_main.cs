/*
 * Quits the level from the pause menu when its tk2dButton is pressed. A press saves the power-up
 * counts, resets lives, stops all tweens, plays the click and asks the pause menu to resume with
 * menu_fade_out_end as its callback. resume runs that callback at once, which clears the saved
 * level and loads the world select map.
 */
using UnityEngine;
using System.Collections.Generic;

public class worlds_common_script_pause_menu_button_main : MonoBehaviour
{
    public AudioClip m_audio_clip;
    private worlds_common_script_audio_manager.channel_properties channle_properties = new worlds_common_script_audio_manager.channel_properties();

    private void Awake()
    {
        // Load Sound.
        if (GetComponent<sound_player>().using_sound)
        {
            // The clip is filled in by load_complete; until then channle_properties has none.
            GetComponent<sound_player>().load(load_complete);
        }
        else
        {
            channle_properties.audio_clip = m_audio_clip;
        }
        channle_properties.single_channel = true;

        // listen to any button pressed
        GetComponent<tk2dButton>().ButtonPressedEvent += new tk2dButton.ButtonHandlerDelegate(handle_pressed_event);
    }

    public void load_complete()
    {
        m_audio_clip = GetComponent<sound_player>().get_audio_clip();
        channle_properties.audio_clip = m_audio_clip;
    }

    private void handle_pressed_event(tk2dButton source)
    {
        store_powerup_changes_to_server();

        // reset lives when quit the level
        game_manager.set_initial_lives();

        Go.killAllTweens();

        // play buttone sound effect
        game_manager.world_audio_script.play(channle_properties);

        // go back to world select map screen
        game_manager.current_level_manager.pause_menu_script.resume(menu_fade_out_end);
    }

    /// <summary>
    /// Runs from the pause menu's fade_end_complete, after the level has been unpaused.
    /// </summary>
    public void menu_fade_out_end()
    {
        game_manager.instance.clear_saved_level();

        // clean up going back to world select map
        game_manager.instance.load_screen("world_select_map");
    }
    
    private void store_powerup_changes_to_server()
    {
	    List<game_data_manager.power_ups> power_ups_to_update = new List<game_data_manager.power_ups>();
	    List<int> power_ups_count_to_update = new List<int>();
	    // Walks every power-up type below MAX except BOMB, adding the type and its remaining count
	    // at the same position, so the two lists stay paired by index.
	    for (int count = 0; count < (int)game_data_manager.power_ups.MAX; ++count)
	    {
		    // skip bomb
		    if (count == (int)game_data_manager.power_ups.BOMB)
		    {
			    continue;
		    }
		    power_ups_to_update.Add((game_data_manager.power_ups)count);
		    power_ups_count_to_update.Add(game_manager.get_num_power_ups_remaining((game_data_manager.power_ups)count));
	    }

        // store the updated power ups to the server
        game_db.instance.store_powerup_on_server(power_ups_to_update, power_ups_count_to_update);
    }
}
