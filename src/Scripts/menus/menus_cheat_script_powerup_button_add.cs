/*
 * Plus button paired with a menus_cheat_script_powerup_button. Each press adds one life through
 * set_lives, or one unit of the chosen power-up through add_power_ups. It then calls
 * add_to_owned(1) on the paired button so its counter ticks up by one.
 */
using UnityEngine;

public class menus_cheat_script_powerup_button_add : MonoBehaviour 
{
	public game_data_manager.power_ups 				m_powerup;
	public menus_cheat_script_powerup_button 		m_main_button;
	
	void Start () 
	{
		this.GetComponent<tk2dButton>().ButtonPressedEvent += handle_pressed_event;
	}
	
	void handle_pressed_event(tk2dButton source)
    {
        debug_velvevio.log("PRESSED THE BUTTON: ADD " + m_powerup);
		if(m_powerup == game_data_manager.power_ups.LIFE)
		{
			debug_velvevio.log("lives before : " + game_manager.get_lives());
			var new_lives = game_manager.get_lives() + 1;
			debug_velvevio.log("set lives : " + new_lives);
			game_manager.set_lives(game_manager.get_lives() + 1);
			debug_velvevio.log("lives after : " + game_manager.get_lives());
		}
		else
		{
			game_manager.add_power_ups(m_powerup, 1);	
		}
		m_main_button.add_to_owned(1);
	}
}
