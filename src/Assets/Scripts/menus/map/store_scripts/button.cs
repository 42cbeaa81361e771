/*
 * Opens the map store dialog when this object's tk2d button is pressed, but only while the
 * world-select map is idle in its DONE state. Start finds the map script, hooks the press handler
 * and sets the press sound, either from a sound_player load callback or from the inspector clip.
 * Update turns the tk2d button on only while the map is DONE. A press plays the sound, switches
 * the map to STORE and creates a frontend dialog set up as the map store. disable and enable gate
 * presses separately from the tk2d button.
 */
using UnityEngine;

public class menus_map_store_scripts_button : MonoBehaviour
{
    // Private members
    private GameObject m_store_dialog;
    private menus_world_select_map_script map_script;
    private tk2dButton m_button;

    /// <summary>
    /// Cleared by disable(). While false, presses are ignored even when Update has the tk2d button
    /// enabled.
    /// </summary>
    private bool m_enabled = true;

    private worlds_common_script_audio_manager.channel_properties m_channel_properties
        = new worlds_common_script_audio_manager.channel_properties();

    #region common_code

    public AudioClip m_buttton_press;

    private void Start()
    {
        map_script = FindObjectOfType(typeof(menus_world_select_map_script)) as menus_world_select_map_script;
        m_button = this.GetComponent<tk2dButton>();
        m_button.ButtonPressedEvent += open_store_dialogue;
        // With a sound_player in use, the clip arrives later through load_complete, so a press
        // before loading finishes plays properties without a clip.
        if (this.GetComponent<sound_player>().using_sound == true)
        {
            this.GetComponent<sound_player>().load(load_complete);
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
        m_channel_properties.audio_clip = this.GetComponent<sound_player>().get_audio_clip();
    }

    #endregion

    private void open_store_dialogue(tk2dButton source)
    {
        // Make sure another store dialog hasn't been created already
        if (m_store_dialog == null && m_enabled == true)
        {
            // Only an idle map may open the store. Setting STORE next makes Update switch the
            // button off while the dialog is up.
            if (map_script.current_state != menus_world_select_map_script.MAP_STATE.DONE)
            {
                return;
            }
            game_manager.world_audio_script.play(m_channel_properties);
            map_script.current_state = menus_world_select_map_script.MAP_STATE.STORE;
            // The dialog is kept in m_store_dialog, so presses do nothing while that object still
            // exists.
            m_store_dialog = game_db.instance.create_dialog_with_message(true, "dialogs/dialog_box_frontend");
            common_script_dialog_box_base dialog_script = m_store_dialog.GetComponent<common_script_dialog_box_base>();
            dialog_script.setup_as_map_store(false, string.Empty);
        }
    }

    public void Update()
    {
        // Activate or deactive the menu
        if (map_script.current_state == menus_world_select_map_script.MAP_STATE.DONE)
        {
            m_button.enabled = true;
        }
        else
        {
            m_button.enabled = false;
        }   
    }

    public void disable()
    {
        m_enabled = false;
    }

    public void enable()
    {
        m_enabled = true;
    }
}
