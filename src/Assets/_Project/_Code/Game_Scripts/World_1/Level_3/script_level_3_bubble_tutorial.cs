/*
 * When the player enters this trigger and the bubble tutorial is not yet marked done, polls the
 * player's position until it lies inside a fixed box. It then shows the tap tutorial and polls the
 * player's state until they leave the bubble, then hides the tutorial and saves it as completed.
 */
using UnityEngine;

public class world_1_level_3_script_bubble_tutorial : MonoBehaviour
{
	public worlds_common_script_tutorial_tap m_tutorial_tap_script;
	
	private bool m_completed_tutorial;
	
	void Start()
	{		
		m_tutorial_tap_script.gameObject.SetActive(false);
	}
	
	void OnTriggerEnter(Collider collider_info)
	{
		if(collider_info.CompareTag("Player") == true && game_manager.instance.has_completed_tutorial(game_data_manager.tutorial_types.BUBBLE) == false)
		{
			InvokeRepeating("try_position_for_tutorial", 0.5f, 0.2f);
		}
	}
	
	public void try_disabling_tutorial()
	{
		if(game_manager.current_level_manager.player_script.m_current_player_state != worlds_common_player.player_state.IN_BUBBLE)
		{
			m_tutorial_tap_script.stop_tutorial();
			m_tutorial_tap_script.gameObject.SetActive(false);
			game_manager.instance.set_tutorial_as_completed(game_data_manager.tutorial_types.BUBBLE);
			
			// Stops the 0.2 s polling, so completion is saved only once.
			CancelInvoke("try_disabling_tutorial");
		}
	}
	
	public void try_position_for_tutorial()
	{
		// The bounds are strict, so a player at exactly x = 256 does not qualify.
		if( (game_manager.current_level_manager.player_script.transform.position.x > 256.0f && game_manager.current_level_manager.player_script.transform.position.x < 448.0f) 
         && (game_manager.current_level_manager.player_script.transform.position.y > 1535.0f && game_manager.current_level_manager.player_script.transform.position.y < 1730.0f) && m_completed_tutorial == false)
		{
			// Set before showing, so later polls, which keep running, cannot start the tutorial
			// again.
			m_completed_tutorial = true;
			m_tutorial_tap_script.gameObject.SetActive(true);
			m_tutorial_tap_script.start_tutorial();
			InvokeRepeating("try_disabling_tutorial", 0.2f, 0.2f);
		}
	}
}
