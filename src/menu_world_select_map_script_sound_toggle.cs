/*
 * Sound on/off button for the map. A press is accepted only while the map state is DONE; it flips
 * both the music and effects flags, refreshes the muted icon and plays the press sound.
 * update_inactive_icon keeps the two flags together, showing the muted icon only when both are
 * off.
 */
using UnityEngine;

public class menu_world_select_map_script_sound_toggle : MonoBehaviour
{
  public GameObject m_sound_inactive;
  public AudioClip m_buttton_press;

  private worlds_common_script_audio_manager.channel_properties m_channel_properties = new worlds_common_script_audio_manager.channel_properties();

  void Start ()
  {
    update_inactive_icon();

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

	public void load_complete()
	{
		m_channel_properties.audio_clip = GetComponent<sound_player>().get_audio_clip();
	}
	
  public void handle_press_sound()
  {
    menus_world_select_map_script map_script = (menus_world_select_map_script)GameObject.Find("map").transform.GetComponent("menus_world_select_map_script");

    //Only access the map area
    if (map_script.current_state == menus_world_select_map_script.MAP_STATE.DONE)
    {
      //toggle the sound...
      game_manager.set_audio_music_enabled(!game_manager.get_is_audio_music_enabled(), false);
      // Both flags flip together, and a mixed result is corrected right after by
      // update_inactive_icon.
      game_manager.set_audio_sfx_enabled(!game_manager.get_is_audio_sfx_enabled());

      //Update the inactive icon
      update_inactive_icon();

      //Play audio..
      game_manager.world_audio_script.play(m_channel_properties);
    }
  }

  private void update_inactive_icon()
  {
    bool is_active = false;

    // Example: music on with effects off forces both on and hides the icon; both on hides it with
    // no change; both off shows it.
    if (game_manager.get_is_audio_music_enabled() == false &&
      game_manager.get_is_audio_sfx_enabled() == false)
    {
      is_active = true;
    }
    else if ((game_manager.get_is_audio_music_enabled() == true && game_manager.get_is_audio_sfx_enabled() == false ) || //Turn the other on...
      (game_manager.get_is_audio_music_enabled() == false && game_manager.get_is_audio_sfx_enabled() == true ))   //Turn the other on...
    {
      is_active = false;
      game_manager.set_audio_music_enabled(true, false);
      game_manager.set_audio_sfx_enabled(true);
    }

    m_sound_inactive.gameObject.SetActive(is_active);
  }
}
