using UnityEngine;

/// <summary>
/// Uses two polls: the first waits for the player to reach x 140..765, y 2600..3000, then the
/// tutorial stays up until the player leaves the ski lift state.
/// </summary>
public class world_3_level_4_ski_lift_tutorial : MonoBehaviour
{
	public worlds_common_script_tutorial_tap m_tutorial_tap_script;

	// Use this for initialization
	void Start ()
	{
		m_tutorial_tap_script.gameObject.SetActive (false);
	}

	//use this for checking when player rams into the tutorial cut
	void OnTriggerEnter (Collider collider_info)
	{
		//check for player entering the tutorial cut
		if (collider_info.CompareTag ("Player") == true)
		{
			//check for whether the player has already seen the tutorial
			//if not, show the tutorial
			if (game_manager.instance.has_completed_tutorial (game_data_manager.tutorial_types.SKI_LIFT) == false)
			{
				//start checking for player position that signifies start of tutorial
				if (IsInvoking ("try_position_for_tutorial") == false)
				{
					InvokeRepeating ("try_position_for_tutorial", 0.5f, 0.2f);
				}
			}
		}
	}

	/// <summary>
	/// Runs every 0.2 s while the tutorial is visible.
	/// </summary>
	public void try_disabling_tutorial ()
	{
		if (game_manager.current_level_manager.player_script.m_current_player_state != worlds_common_player.player_state.IN_SKI_LIFT)
		{
			// A death hides the tutorial without marking it done, so the next trigger entry shows
			// it again.
			if (game_manager.current_level_manager.player_script.m_current_player_state != worlds_common_player.player_state.DEAD)
			{
				game_manager.instance.set_tutorial_as_completed (game_data_manager.tutorial_types.SKI_LIFT);
			}

			m_tutorial_tap_script.stop_tutorial ();
			m_tutorial_tap_script.gameObject.SetActive (false);
			CancelInvoke ("try_disabling_tutorial");
		}
	}
		
	//use this for checking if player has reached position to start tutorial
	public void try_position_for_tutorial ()
	{	
		//check for x position
		if (game_manager.current_level_manager.player_script.transform.position.x > 140.0f)
		{
			//check for x position
			if (game_manager.current_level_manager.player_script.transform.position.x < 765.0f)
			{
				//check for y position
				if (game_manager.current_level_manager.player_script.transform.position.y > 2600.0f)
				{
					//check for y position
					if (game_manager.current_level_manager.player_script.transform.position.y < 3000.0f)
					{
						// Cancelled first so a player staying inside the box does not restart the
						// tutorial every 0.2 s.
						CancelInvoke ("try_position_for_tutorial");
						m_tutorial_tap_script.gameObject.SetActive (true);
						m_tutorial_tap_script.start_tutorial ();
						if (IsInvoking ("try_disabling_tutorial") == false)
						{
							InvokeRepeating ("try_disabling_tutorial", 0.2f, 0.2f);
						}
					}
				}
			}
		}
	}
}
