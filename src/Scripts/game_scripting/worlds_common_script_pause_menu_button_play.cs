/*
 * Resumes the level when the pause menu's play button is pressed: it plays the click sound, then
 * calls resume with no callback, so the pause menu closes and the level unpauses without any scene
 * change.
 */
using UnityEngine;

public class worlds_common_script_pause_menu_button_play : MonoBehaviour
{
    public AudioClip m_audio_clip;
    private worlds_common_script_audio_manager.channel_properties channle_properties = new worlds_common_script_audio_manager.channel_properties();

    private void Awake()
    {
        // Load Sound.
        if (GetComponent<sound_player>().using_sound)
        {
            // load_complete supplies the clip later; until then the channel has none.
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
        // play buttone sound effect
        game_manager.world_audio_script.play(channle_properties);

        // With no delegate passed, fade_end_complete skips killing tweens.
        game_manager.current_level_manager.pause_menu_script.resume();
    }
}
