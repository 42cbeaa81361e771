/*
 * Map button that starts a Facebook invite flow and responds only while the map script's state is
 * DONE. Start finds the map script, prepares the press sound and hooks the press event. A press
 * runs the login handling on the "apsalar_metrics" object's menu_main_script_facebook, and that
 * script's shutdown callback then shows the invite dialog with the login result.
 */
using UnityEngine;

public class menus_world_select_map_facebook_button : MonoBehaviour
{
	menus_world_select_map_script	map_script;
	menu_main_script_facebook m_facebook_button_script = null;
	
	public AudioClip m_buttton_press;
	worlds_common_script_audio_manager.channel_properties m_channel_properties = new worlds_common_script_audio_manager.channel_properties();

	tk2dButton m_button;
	
	public void Start()
	{
		init_button_placement();

		GameObject game_object = GameObject.Find("map");
		
		if( game_object == null )
		{
			debug_velvevio.log("FB button could not find map object", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
			return;
		}
		
		map_script = game_object.transform.GetComponent<menus_world_select_map_script>();
		
		if( map_script == null )
		{
			debug_velvevio.log("FB button could not find map object's script", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
			return;
		}

		// With the sound_player in use, load_complete supplies the clip after loading; otherwise
		// the inspector clip m_buttton_press is used directly.
		if(this.GetComponent<sound_player>().using_sound)
		{
			this.GetComponent<sound_player>().load( load_complete );
		}
		else
		{
			m_channel_properties.audio_clip = m_buttton_press;
		}
		
		m_channel_properties.single_channel = false;
		m_channel_properties.is_sound_effect = true;
		
		m_button = transform.GetComponent<tk2dButton>();
		m_button.ButtonPressedEvent += handle_press_event;

		m_facebook_button_script = GameObject.Find("apsalar_metrics").GetComponent<menu_main_script_facebook>();
	}
	
	public void load_complete()
	{
		m_channel_properties.audio_clip = this.GetComponent<sound_player>().get_audio_clip();
	}

	public void Update()
	{
		// Polled every frame, so the button stays off while, for example, the daily gift dialog
		// holds the map in GIFT_SEND_REQUEST.
		if( map_script.current_state == menus_world_select_map_script.MAP_STATE.DONE )
		{
			m_button.enabled = true;
		} else {
			m_button.enabled = false;
		}
	}

	private void handle_press_event( tk2dButton source )
	{
		if( map_script.current_state == menus_world_select_map_script.MAP_STATE.DONE )
		{
			game_manager.world_audio_script.play( m_channel_properties );
			// Runs when the Facebook script fires its shutdown delegate, which passes whether the
			// user ended up logged in.
			m_facebook_button_script.m_on_shutdown_delegate += handle_press_event_callback;
			m_facebook_button_script.handle_pressed_event(null, null, false);
		}
	}
	
	private void handle_press_event_callback(bool logged_in)
	{
		m_facebook_button_script.show_invite_dialog( logged_in, null, false );
	}

	public void init_button_placement()
	{
	}
}
