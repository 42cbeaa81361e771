/*
 * Trigger that kills a player who enters it, or one riding a lander that enters it, and removes
 * boulders and enemies. reposition_kill_trigger moves it to a given height at x 384 and keeps its
 * z.
 */
using UnityEngine;

public class worlds_common_kill_trigger : MonoBehaviour
{
	/// <summary>
	/// Repositions the kill trigger.
	/// </summary>
	/// <param name="y">The y value.</param>
	public void reposition_kill_trigger(float y)
	{
		transform.position = new Vector3(384, y, transform.position.z);
	}
	
	private void OnTriggerEnter(Collider collider_event)
	{
		if (collider_event.CompareTag("Player"))
		{
			collider_event.transform.GetComponent<worlds_common_player>().player_fall_to_death();
		}
		else if (collider_event.CompareTag("lunar_lander") || collider_event.CompareTag("lunar_lander_foot"))
		{
			bool l_player_is_attached = false;
			Transform l_lunar_tf = collider_event.transform;
			// A lander only kills when the helper resolves the lander's root transform and a
			// player is attached. It is the level manager's player that dies, not the collider.
			if (worlds_common_script_vehicle_lunar_lander.lunar_lander_transform(ref l_lunar_tf))
			{
				if (l_lunar_tf.GetComponent<worlds_common_script_vehicle_base>().m_is_player_attached)
				{
					l_player_is_attached = true;
				}
			}
			
			if (l_player_is_attached)
			{
				game_manager.current_level_manager.player_script.player_fall_to_death();
			}
		}
		else if (collider_event.CompareTag("boulder"))
		{
			collider_event.gameObject.GetComponent<world_2_common_script_boulder>().destroy_boulder();
		}
		else if (collider_event.CompareTag("enemy"))
		{
			Destroy(collider_event.gameObject);
		}
	}
}
