/*
 * Puts the player and camera at a fixed start point, launches the player upward under the intro
 * trail and starts the world audio. The audio comes from the inspector clip, played at once, or
 * from the sound_player, played once its load callback fires. When the player enters the trigger,
 * it notifies the layer manager, clears the player's constant force, restores the original trail,
 * moves the kill trigger below this object and destroys this component so this runs once.
 */
using UnityEngine;

public class worlds_common_player_entrance : MonoBehaviour
{
    private worlds_common_script_audio_manager.channel_properties channel_properties = new worlds_common_script_audio_manager.channel_properties();
	
	public AudioClip m_audio_clip;
	public worlds_common_player.flight_trail_id intro_trail;
	
	private void Start ()
	{
		if((GetComponent<sound_player>()).using_sound)
		{
			(GetComponent<sound_player>()).load(new sound_player.call_back_delegate(this.finished_loading));
		}
		else
		{
			channel_properties.audio_clip = m_audio_clip;
		}
		
		set_object_positions();
		start_intro_sequence();
	}
	
	private void finished_loading()
	{
		channel_properties.audio_clip = (GetComponent<sound_player>()).get_audio_clip();
		game_manager.world_audio_script.play(channel_properties);
	}
	
	private void start_intro_sequence()
	{
		game_manager.current_level_manager.player_object.GetComponent<tk2dAnimatedSprite>().Play("fly");
		game_manager.current_level_manager.player_object.rigidbody.AddForce(new Vector3(0.0f,150000.0f,0.0f),ForceMode.Impulse);
		
		game_manager.current_level_manager.player_script.change_trail(intro_trail,0.0f,0.0f,0.0f);
		game_manager.current_level_manager.player_script.force_current_trail_enabled();
		
		// With the sound_player in use, playback waits for finished_loading instead.
		if(!(GetComponent<sound_player>()).using_sound)
		{
			game_manager.world_audio_script.play(channel_properties);
		}
	}
	
	private void OnTriggerEnter(Collider collider_info)
	{
		if((collider_info.transform).CompareTag("Player"))
		{
			game_manager.current_level_manager.layer_manager_script.player_entrance();
			
			game_manager.current_level_manager.player_object.constantForce.force = Vector3.zero;
			game_manager.current_level_manager.player_script.change_trail_to_original();
			
			// The kill trigger goes 1490 units below this object, so an entrance at y = 2000 puts
			// it at y = 510.
			game_manager.current_level_manager.kill_trigger_script.reposition_kill_trigger((transform.position.y)-1490.0f);

			Destroy(this);
		}
	}
	
	private void set_object_positions()
	{
		game_manager.current_level_manager.player_object.transform.localPosition = new Vector3(384.0f,-2300.0f,180.0f);
		(game_manager.current_level_manager.camera_script).transform.localPosition = new Vector3(0.0f,-2300.0f,0.0f);
		game_manager.current_level_manager.camera_script.force_set_damp_times(0.0f);
	}
}
