/*
 * Map button that opens an external web page, but only while the map script's state is DONE; Start
 * takes the press sound from the inspector clip or from a clip that sound_player loads later.
 */
using UnityEngine;

public class menu_world_select_map_script_seeds_button : MonoBehaviour 
{
  public AudioClip m_buttton_press;
  
  private worlds_common_script_audio_manager.channel_properties m_channel_properties = new worlds_common_script_audio_manager.channel_properties();
  
  void Start()
  {
    if (GetComponent<sound_player>().using_sound == true)
    {
      GetComponent<sound_player>().load(load_complete);
    }
    else
    {
      m_channel_properties.audio_clip = m_buttton_press;
    }

    m_channel_properties.single_channel = false;
    m_channel_properties.is_sound_effect = true;
  }

	/// <summary>
	/// Callback from sound_player.load; sets the clip once loading finishes.
	/// </summary>
	public void load_complete()
	{
		m_channel_properties.audio_clip = GetComponent<sound_player>().get_audio_clip();
	}

  public void handle_press_seeds()
  {
    menus_world_select_map_script map_script = (menus_world_select_map_script)GameObject.Find("map").transform.GetComponent("menus_world_select_map_script");

    //Only access the map area
    if (map_script.current_state == menus_world_select_map_script.MAP_STATE.DONE)
    {
      Application.OpenURL("http://www.playseeds.com");
    }
  }
}
