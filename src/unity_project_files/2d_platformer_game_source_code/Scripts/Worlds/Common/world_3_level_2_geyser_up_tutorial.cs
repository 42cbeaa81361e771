using UnityEngine;

/// <summary>
/// Shows the geyser tap tutorial when the player enters the trigger, and keeps it up until the
/// player's y falls between 9216.67 and 9999.9.
/// </summary>
public class world_3_level_2_geyser_up_tutorial : MonoBehaviour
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
			if (game_manager.instance.has_completed_tutorial (game_data_manager.tutorial_types.GEYSER) == false)
			{
				m_tutorial_tap_script.gameObject.SetActive (true);
				m_tutorial_tap_script.start_tutorial ();

				//start checking for player position that signifies end of tutorial
				if (IsInvoking ("try_position_for_tutorial") == false)
				{
					// The first check runs after 0.5 s, then every 0.2 s; the guard stops repeated
					// trigger entries from stacking polls.
					InvokeRepeating ("try_position_for_tutorial", 0.5f, 0.2f);
				}
			}
		}
	}

	//use this for checking if player has reached position to stop tutorial
	public void try_position_for_tutorial ()
	{	
		//check for y position
		if (game_manager.current_level_manager.player_script.transform.position.y > 9216.67f)
		{
			//check for y position
			if (game_manager.current_level_manager.player_script.transform.position.y < 9999.9f)
			{
				//cancel retry
				CancelInvoke ("try_position_for_tutorial");
			
				//deactivate tutorial
				m_tutorial_tap_script.stop_tutorial ();
				m_tutorial_tap_script.gameObject.SetActive (false);

				// Once this is set, later trigger entries skip the tutorial.
				game_manager.instance.set_tutorial_as_completed (game_data_manager.tutorial_types.GEYSER);
			}
		}
	}
}
