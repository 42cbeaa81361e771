/*
 * Plays a bounce sound when the bubble hits something hard enough while it is on screen, and stays
 * silent while it rolls on a ramp. Touching a ramp turns on rolling mode and starts a check every
 * 0.3 s. The check uses an overlap sphere, and rolling ends once no ramp collider overlaps any
 * more. Visibility comes from Unity's renderer callbacks.
 */
using UnityEngine;

public class world_1_common_script_bubble_collision : MonoBehaviour
{
	public AudioClip m_bubble_bounce_sfx_1;
	public AudioClip m_bubble_bounce_sfx_2;
	
	private worlds_common_script_audio_manager.channel_properties m_channel_properties_bounce_1 = new worlds_common_script_audio_manager.channel_properties();
	private worlds_common_script_audio_manager.channel_properties m_channel_properties_bounce_2 = new worlds_common_script_audio_manager.channel_properties();
	
	private bool m_visible;
	private bool m_is_rolling;
	private float m_bubble_collider_size;
	
	/// <summary>
	/// Compared with the absolute vertical relative speed: above 150 plays sound 1, above 75 plays
	/// sound 2. For example, 100 plays sound 2 and 60 plays nothing.
	/// </summary>
	private const float BOUNCE_FORCE_THRESHOLD_1 = 150.0f;
	private const float BOUNCE_FORCE_THRESHOLD_2 = 75.0f;
	
	// Use this for initialization
	void Start () 
	{
		if(this.GetComponent<sound_player>().using_sound == true)
		{
			// The sound_player supplies both clips later, through finished_loading.
			this.GetComponent<sound_player>().load(new sound_player.call_back_delegate(finished_loading));
		}
		else
		{
			m_channel_properties_bounce_1.audio_clip = m_bubble_bounce_sfx_1;
			m_channel_properties_bounce_2.audio_clip = m_bubble_bounce_sfx_2;
		}
		
		m_channel_properties_bounce_1.single_channel = false;
		m_channel_properties_bounce_2.single_channel = false;
				
		m_bubble_collider_size = this.GetComponent<SphereCollider>().radius;
	}
	
	public void finished_loading()
	{
		m_channel_properties_bounce_1.audio_clip = this.GetComponent<sound_player>().get_audio_clip();
		m_channel_properties_bounce_2.audio_clip = this.GetComponent<sound_player>().get_second_audio_clip();
	}
	
	public void OnBecameVisible()
	{
		m_visible = true;
	}
	
	public void OnBecameInvisible()
	{
		m_visible = false;
	}
	
	void OnCollisionEnter(Collision collision_info)
	{
		// The m_is_rolling check means a second ramp contact while rolling starts no second
		// repeating check.
		if(collision_info.transform.CompareTag("ramp") == true && m_is_rolling == false)
		{
			m_is_rolling = true;
			InvokeRepeating("should_stop_rolling", 0.0f, 0.3f);
		}
		else if(collision_info.gameObject.CompareTag("bump_block") == false && m_is_rolling == false)
		{
			if(m_visible == true && Mathf.Abs(collision_info.relativeVelocity.y) > BOUNCE_FORCE_THRESHOLD_1)
			{
				game_manager.world_audio_script.play(m_channel_properties_bounce_1);
			}
			else if(m_visible == true && Mathf.Abs(collision_info.relativeVelocity.y) > BOUNCE_FORCE_THRESHOLD_2)
			{
				game_manager.world_audio_script.play(m_channel_properties_bounce_2);
			}
		}
	}
	
	void should_stop_rolling()
	{
		Collider[] hitColliders = Physics.OverlapSphere( this.transform.position, m_bubble_collider_size );
		
		foreach(Collider hitCollider in hitColliders)
		{
			if(hitCollider.transform.CompareTag("ramp") == true)
			{
				// A ramp still overlaps, so rolling stays on and the repeating check continues.
				return;
			}
		}
		
		m_is_rolling = false;
		CancelInvoke("should_stop_rolling");
	}
}
