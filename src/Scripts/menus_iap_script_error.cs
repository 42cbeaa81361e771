using UnityEngine;

/// <summary>
/// This script control the error IAP dialog box.  When IAP is not working, this is shown.
/// </summary>
public class menus_iap_script_error : MonoBehaviour
{
    // error text
    public tk2dTextMesh error_text;

    public System.Action m_cancel_action { set; get; }

    // player script
    private worlds_common_player m_player_script;

    // is to reenable player input
    private bool m_reenable_player_input;

    private void Start()
    {
        // tell the player to stop listening for input
        if (game_manager.current_level_manager != null)
        {
            m_player_script = game_manager.current_level_manager.player_script;
            if (m_player_script.m_is_listening_for_input == true)
            {
                m_player_script.m_is_listening_for_input = false;
                m_reenable_player_input = true;
            }
        }
    }

    public void set_error_message(string error, Vector3 end_position, Renderer skrim_renderer)
    {
        error_text.text = error;
        error_text.Commit();
    }

    // cancel button pressed
    private void cancel_pressed()
    {

        if (m_cancel_action != null)
        {
            m_cancel_action();
        }
        
        common_script_skrim.instance.deactivate();

        if (m_reenable_player_input == true)
        {
            m_player_script.m_is_listening_for_input = true;
        }

        if (game_manager.current_level_manager != null)
        {
            game_manager.current_level_manager.unpause();
        }

        Destroy(gameObject);
    }
}
