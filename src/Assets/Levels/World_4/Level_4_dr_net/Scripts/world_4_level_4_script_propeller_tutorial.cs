/*
 * Shows a tap prompt when the player rides a propeller. While the WIDMILL tutorial is unfinished,
 * it polls every 0.2 s for the ON_PROPELLER state, then swaps that poll for
 * try_disabling_tutorial, which hides the prompt once the player leaves the propeller.
 */
using UnityEngine;

public class world_4_level_4_script_propeller_tutorial : MonoBehaviour {
	
	public worlds_common_script_tutorial_tap m_tutorial_tap_script;
	
	void Start () {
		m_tutorial_tap_script.gameObject.SetActive(false);
		InvokeRepeating("test_player_state", 0.5f, 0.2f);
	}

	public void test_player_state(){
		if(game_manager.current_level_manager.player_script.m_current_player_state == worlds_common_player.player_state.ON_PROPELLER &&
		   !game_manager.instance.has_completed_tutorial(game_data_manager.tutorial_types.WIDMILL)){
            m_tutorial_tap_script.gameObject.SetActive(true);
			m_tutorial_tap_script.start_tutorial();
			CancelInvoke("test_player_state");
			InvokeRepeating("try_disabling_tutorial", 0.5f, 0.2f);
		}
	}
	
	public void try_disabling_tutorial(){
		if(game_manager.current_level_manager.player_script.m_current_player_state != worlds_common_player.player_state.ON_PROPELLER){
			// Leaving by dying still hides the prompt, but the tutorial counts as completed only
			// when the player leaves the propeller alive.
			if(game_manager.current_level_manager.player_script.m_current_player_state != worlds_common_player.player_state.DEAD){
				game_manager.instance.set_tutorial_as_completed(game_data_manager.tutorial_types.WIDMILL);
			}
			m_tutorial_tap_script.stop_tutorial();
			m_tutorial_tap_script.gameObject.SetActive(false);
			CancelInvoke("try_disabling_tutorial");
		}
	}
	
}
