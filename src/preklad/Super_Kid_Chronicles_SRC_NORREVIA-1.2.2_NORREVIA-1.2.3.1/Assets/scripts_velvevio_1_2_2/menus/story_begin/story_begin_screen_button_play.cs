/*
 * Shows a tap-to-start button that rises into place. When pressed, it plays a sound clip if one is
 * set and waits for that clip to finish before choosing the first world and level and loading that
 * level. The clip starts as the inspector value and is replaced when sound_player finishes
 * loading.
 */
using UnityEngine;

public class story_begin_screen_button_play : MonoBehaviour
{
	public AudioClip m_audio_clip;
    public tk2dTextMesh text;

	private worlds_common_script_audio_manager.channel_properties channle_properties = new worlds_common_script_audio_manager.channel_properties();

	// Use this for initialization
	public void Start()
	{
		GetComponent<sound_player>().load(load_complete);

		this.text.transform.localScale = new Vector3(1.5f, 1.5f, 0);

        this.text.text = locale.TAP_TO_START;
        this.text.Commit();

		Go.to(transform, 0.35f, new GoTweenConfig().setEaseType(GoEaseType.BackOut).localPosition(new Vector3(transform.position.x, 120, transform.position.z)));

		GetComponent<tk2dButton>().ButtonPressedEvent += handle_pressed_event;

		this.channle_properties.audio_clip = this.m_audio_clip;
	}

	public void load_complete()
	{
		m_audio_clip = GetComponent<sound_player>().get_audio_clip();

		this.channle_properties.audio_clip = this.m_audio_clip;
		this.channle_properties.single_channel = true;
	}

	private void handle_pressed_event(tk2dButton source)
	{
		if (this.channle_properties.audio_clip != null)
		{
			game_manager.world_audio_script.play(this.channle_properties);

			// Invoke looks up end_story_begin by name, so renaming that method quietly breaks the
			// delay. The wait equals the clip length.
			Invoke("end_story_begin", this.channle_properties.audio_clip.length);
		}
		else
		{
			this.end_story_begin();
		}
	}

	private void end_story_begin()
	{
		game_manager.set_current_world(game_manager.game_worlds.BAMBOO);
		game_manager.set_current_level(game_manager.game_levels.ONE);

		game_manager.instance.load_screen("world_1_level_1");			
	}
}
