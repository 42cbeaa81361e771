using UnityEngine;

public class worlds_common_hud_star : MonoBehaviour
{
	public AudioClip m_audio_clip = null;
	public ParticleSystem m_star_exploding = new ParticleSystem();
	
	private worlds_common_script_audio_manager.channel_properties m_channel_properties =
		new worlds_common_script_audio_manager.channel_properties();
	
	// Use this for initialization
	private void Start()
	{
		// Disables the coin until load is complete.
		if (GetComponent<sound_player>().using_sound)
		{
			GetComponent<sound_player>().load(load_complete);
		}
		else
		{
			m_channel_properties.audio_clip = m_audio_clip;
		}
		
		m_channel_properties.single_channel = true;
		m_channel_properties.m_is_coin = false;
	}

	/// <summary>
	/// Loads the complete.
	/// </summary>
	public void load_complete()
	{
		m_audio_clip = GetComponent<sound_player>().get_audio_clip();
		
		m_channel_properties.audio_clip = m_audio_clip;
	}
	
	/// <summary>
	/// Completes the star.
	/// </summary>
	public void complete_full_star()
	{
		m_star_exploding.enableEmission = true;
		m_star_exploding.Play();
		
		game_manager.world_audio_script.play(m_channel_properties);
	}
}
