/*
 * Runs the HUD pause button. A press plays a single-channel click and enables and opens the pause
 * menu, which Start turned off. The clip comes from the inspector, or from sound_player's load
 * through load_complete when that player uses sound. Update dims and disables the button while the
 * player is dead and subscribes enable_from_death to the respawn callback. That callback
 * re-enables the button and then unsubscribes itself.
 */
using UnityEngine;

public class worlds_common_script_hud_button_pause : MonoBehaviour
{
	const float DISABLED_ALPHA = 0.25f;
	
	public AudioClip 					    m_audio_clip;

	worlds_common_script_pause_menu 		m_pause_menu;
	tk2dButton 							  	m_button;
	tk2dSprite 							  	m_button_sprite;
	worlds_common_script_audio_manager.channel_properties 	channle_properties = new worlds_common_script_audio_manager.channel_properties();
	
	public tk2dButton 						button
	{ get { return m_button; }}
	
	void Start()
    {
		if(GetComponent<sound_player>().using_sound)
		{
			GetComponent<sound_player>().load(load_complete);
		}
		else
		{
			channle_properties.audio_clip = m_audio_clip;
		}
		// Single-channel is set on both paths, so repeated presses do not stack sounds.
		channle_properties.single_channel = true;
		
		m_button = transform.GetComponent<tk2dButton>();
		m_button_sprite = transform.GetComponent<tk2dSprite>();
		m_button.ButtonPressedEvent += handle_pressed_event;
		
		game_manager.current_level_manager.pause_menu_script.enabled = false;
	}
	
	void Update()
	{
		// Checking m_button.enabled makes this run once per death, so the respawn callback is not
		// added again every frame.
		if (game_manager.current_level_manager.player_script.get_player_state() == worlds_common_player.player_state.DEAD && m_button.enabled)
		{
			disable();
			game_manager.current_level_manager.player_script.on_respawn_complete_callback_functions += enable_from_death;
		}
	}
	
	void enable_from_death()
	{
		enable();
		game_manager.current_level_manager.player_script.on_respawn_complete_callback_functions -= enable_from_death;
	}
	
	public void load_complete()
	{
		m_audio_clip = GetComponent<sound_player>().get_audio_clip();
		channle_properties.audio_clip = m_audio_clip;
	}
	
	void handle_pressed_event(tk2dButton source)
	{
		game_manager.world_audio_script.play(channle_properties);
		
		game_manager.current_level_manager.pause_menu_script.enabled = true;
		game_manager.current_level_manager.pause_menu_script.pause(true);
	}
	
	public void disable()
	{
		m_button.enabled = false;
		// Keeps the sprite's colour and only lowers its alpha to 0.25; enable puts the alpha back
		// to 1.
		m_button_sprite.color = new Color(m_button_sprite.color.r, m_button_sprite.color.g, m_button_sprite.color.b, DISABLED_ALPHA);
	}

	public void enable()
	{
		m_button.enabled = true;
		m_button_sprite.color = new Color(m_button_sprite.color.r, m_button_sprite.color.g, m_button_sprite.color.b, 1.0f);
	}	
}
