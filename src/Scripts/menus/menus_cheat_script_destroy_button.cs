/*
 * Cheat-menu button that, on Start, loads saved user data if a PROFILE_NAME pref exists and
 * otherwise saves the current data. A press resets all user data, then tells every power-up
 * counter under the same parent to reread its count.
 */
using UnityEngine;

public class menus_cheat_script_destroy_button : MonoBehaviour 
{
	void Start () 
	{
		this.GetComponent<tk2dButton>().ButtonPressedEvent += handle_pressed_event;
		
		if(PlayerPrefs.HasKey("PROFILE_NAME"))
			game_manager.load_user_data();
		else
			game_manager.save_user_data();
	}
	
	void handle_pressed_event(tk2dButton source)
    {
		debug_velvevio.log("!! DESTROY ALL SAVE DATA !!");
		game_manager.reset_user_data();
		
		// Update button stuff
		menus_cheat_script_powerup_button[] cheat_powerup_buttons = transform.parent.GetComponentsInChildren<menus_cheat_script_powerup_button>();
		
		foreach(menus_cheat_script_powerup_button button in cheat_powerup_buttons)
		{
			button.reset_number();
		}
	}
}
