/*
 * Back button for the cheat menu. On Start it asks sound_player to load its click sound, tweens
 * itself over 0.35 s to 120 units above the camera with a BackOut ease while keeping its x and z,
 * and subscribes to the tk2d press event. A press plays the loaded clip on a single channel, kills
 * every running Go tween, not only this button's, and loads main_scene.
 */
using UnityEngine;

public class menus_cheat_script_button_back : MonoBehaviour 
{
	
	public	AudioClip 	m_audio_clip;
	
    private worlds_common_script_audio_manager.channel_properties channle_properties = new worlds_common_script_audio_manager.channel_properties();
	
	// Use this for initialization
	public void Start () 
	{
		this.GetComponent<sound_player>().load(this.load_complete);
		
		// go to position
		Go.to( transform, 0.35f, new GoTweenConfig().position(  new Vector3(transform.localPosition.x, common_script_camera.instance.transform.position.y + 120, transform.localPosition.z), false ).setEaseType(GoEaseType.BackOut) );

		this.GetComponent<tk2dButton>().ButtonPressedEvent += handle_pressed_event;
		
		this.GetComponent<tk2dButton>().viewCamera = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();
	}
	
	public void load_complete()
	{
		m_audio_clip					= this.GetComponent<sound_player>().get_audio_clip(); 
		channle_properties.audio_clip		= m_audio_clip;
		channle_properties.single_channel	= true;
	}
	
	void handle_pressed_event(tk2dButton source)
    {
		game_manager.world_audio_script.play(channle_properties);
		Go.killAllTweens();
		
		game_manager.instance.load_screen("main_scene");
	}
	
}
