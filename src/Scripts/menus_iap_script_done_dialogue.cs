/*
 * Shows a status message after an IAP step and, when OK is pressed, plays a click sound,
 * reactivates an object handed in by the caller and destroys the dialog. set_status_text must run
 * before ok_button, because ok_button activates the stored parent. Start picks the click clip
 * either from the inspector or from sound_player's load, which arrives later through
 * load_complete.
 */
using UnityEngine;

/// <summary>
/// This script controls the IAP done dialog box, which shows a status message.
/// </summary>
public class menus_iap_script_done_dialogue : MonoBehaviour
{
    // parent
    private GameObject m_parent_to_enable;

    // status text
    public tk2dTextMesh m_status_text;

    // button sound
    private worlds_common_script_audio_manager.channel_properties m_channel_properties = new worlds_common_script_audio_manager.channel_properties(); 

    // button click
    public AudioClip m_buttton_press;

    private void Start()
    {
        // button sound
        if (GetComponent<sound_player>().using_sound == true)
        {
            // With sound_player in use, the clip is only filled in once load_complete runs.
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
        m_channel_properties.audio_clip = GetComponent<sound_player>().get_audio_clip();
    }

    public void set_status_text(string text_to_set, GameObject parent_to_enable)
    {
        m_parent_to_enable = parent_to_enable;
        m_status_text.text = text_to_set;
        m_status_text.Commit();
    }
	
    private void ok_button()
    {
        game_manager.world_audio_script.play(m_channel_properties);

        // The dialog is removed after the caller's screen is active again.
        m_parent_to_enable.SetActive(true);
        Destroy(gameObject);
    }
}
