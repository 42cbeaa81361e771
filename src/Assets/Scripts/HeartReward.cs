/*
 * Places a heart above the final cannon in level SIX and turns it off in every other level. When
 * the heart is destroyed, it sets the HUD's unlocked heart count from the highest world.
 */
using UnityEngine;

public class worlds_common_script_heart_reward : MonoBehaviour
{
	public worlds_common_script_heart_reward() {}
	
	void Start()
	{
		if (game_manager.get_current_level() == game_manager.game_levels.SIX)
		{
			// World height of the screen from the viewport's bottom to its top; the heart sits 55%
			// of that above the final cannon.
			float screen_size = common_script_camera.instance.camera.ViewportToWorldPoint(new Vector3(0, 1, 0)).y - common_script_camera.instance.camera.ViewportToWorldPoint(new Vector3(0, 0, 0)).y;
			float heart_y = game_manager.current_level_manager.final_cannon.transform.localPosition.y + screen_size * 0.55f;
			
			transform.position = new Vector3(384, heart_y, -20);
			gameObject.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
	
	void OnDestroy()
	{
		// Nothing is set if the manager, level manager or hearts HUD is already gone.
		if (game_manager.instance == null ||
			game_manager.current_level_manager == null ||
			game_manager.current_level_manager.hud_hearts_script == null)
		{
			return;
		}
		
		int num_hearts_reward = 3;
		// Switches on the highest world plus two: BAMBOO gives 3 hearts, rising by one up to 7 for
		// SPACE, and any other world gives 3.
		switch(game_manager.get_highest_world() + 2)
		{
			case game_manager.game_worlds.BAMBOO:		num_hearts_reward = 3;		break;
			case game_manager.game_worlds.MOUNTAIN_BASE:	num_hearts_reward = 4;		break;
			case game_manager.game_worlds.MOUNTAIN_PEAKS:	num_hearts_reward = 5;		break;
			case game_manager.game_worlds.SKY:		num_hearts_reward = 6;		break;
			case game_manager.game_worlds.SPACE:		num_hearts_reward = 7;		break;
			default:								num_hearts_reward = 3;		break;
		}
		
		game_manager.current_level_manager.hud_hearts_script.set_unlocked_hearts(num_hearts_reward);
	}
}
