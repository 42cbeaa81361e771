/*
 * Shows a tap tutorial while the player rides a mine cart through a set stretch of the level, as
 * long as the mine-cart tutorial is not yet marked completed. When the player enters this trigger,
 * a repeating check watches the player's position and state. Once the player is in the cart inside
 * the window, that check stops, the tap tutorial is shown and started, and a second repeating
 * check begins. The second check hides the tutorial when the player is no longer in the cart, and
 * marks it completed unless the player died.
 */
using UnityEngine;

public class world_2_level_4_script_mine_cart_tutorial : MonoBehaviour 
{
    public worlds_common_script_tutorial_tap m_tutorial_tap_script;

    void Start () 
    {
        // Hides the tutorial at start so it only appears after try_position_for_tutorial finds the
        // player in range.
        if (m_tutorial_tap_script != null)
        {
            m_tutorial_tap_script.gameObject.SetActive(false);
        }
    }
    void OnTriggerEnter(Collider collider_info)
    {
        if (collider_info.CompareTag("Player")
            && !game_manager.instance.has_completed_tutorial(game_data_manager.tutorial_types.MINE_CART))
        {
            // The IsInvoking guard stops repeated trigger entries from stacking polls; the first
            // check runs after 0.5 s, then every 0.2 s.
            if( IsInvoking("try_position_for_tutorial") == false)
            {
                InvokeRepeating("try_position_for_tutorial", 0.5f, 0.2f);
            }

        }
    }
    public void try_disabling_tutorial()
    {
        if ( game_manager.current_level_manager.player_script.m_current_player_state != worlds_common_player.player_state.IN_MINING_CART )
        {
            // Leaving the cart by dying does not mark the tutorial completed, so it can show again
            // on a later pass through the trigger.
            if( game_manager.current_level_manager.player_script.m_current_player_state != worlds_common_player.player_state.DEAD )
            {
                game_manager.instance.set_tutorial_as_completed(game_data_manager.tutorial_types.MINE_CART);
            }
            m_tutorial_tap_script.stop_tutorial();
            m_tutorial_tap_script.gameObject.SetActive(false);
            CancelInvoke("try_disabling_tutorial");
        }
    }
    public void try_position_for_tutorial()
    {
        // The window is x strictly between 65 and 700 and y strictly between 730 and 750. For
        // example, the player in the cart at (100, 740) passes, but y = 750 fails.
        if ( game_manager.current_level_manager.player_script.transform.position.x > 65 
            && game_manager.current_level_manager.player_script.transform.position.x < 700 
            && game_manager.current_level_manager.player_script.transform.position.y > 730 
            && game_manager.current_level_manager.player_script.transform.position.y < 750 
            && game_manager.current_level_manager.player_script.m_current_player_state == worlds_common_player.player_state.IN_MINING_CART )
        {
            CancelInvoke("try_position_for_tutorial");
            m_tutorial_tap_script.gameObject.SetActive(true);
            m_tutorial_tap_script.start_tutorial();
            if ( IsInvoking("try_disabling_tutorial") == false)
            {
                InvokeRepeating("try_disabling_tutorial", 0.2f, 0.2f);
            }
        }
    }
}   
