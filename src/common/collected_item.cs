using UnityEngine;
using System.Collections.Generic;

public class worlds_common_collected_item : MonoBehaviour
{
	public ParticleSystem m_particle_prefab = null;
	public AudioClip m_audio_clip = null;

    private static ParticleSystem ms_item_particles = null;
	private static Transform ms_hud_coin_transform;
	private bool m_is_collected = false;
	
	private SphereCollider m_box_collider;
		
	private static common_script_particle_manager.particle_system_properties[] m_particle_system_properties;
	
	private Renderer collected_item_renderer;

	private worlds_common_script_audio_manager.channel_properties m_channel_properties =
		new worlds_common_script_audio_manager.channel_properties();

	private void Start()
	{				
		// Init this to disabled. This script will enable itself if the collider for this coin enters a local playing area
		// that should have coins enabled and running animations.
		enabled = false;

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
        m_channel_properties.m_is_coin = true;
		
        m_box_collider = GetComponent<SphereCollider>();
        if (ms_item_particles == null)
        {
            ms_item_particles = Instantiate(m_particle_prefab, gameObject.transform.position, Quaternion.identity) as ParticleSystem;
        }
        if (ms_hud_coin_transform == null)
        {
            ms_hud_coin_transform = game_manager.current_level_manager.hud_coin.transform;
        }

        if (m_particle_system_properties == null)
        {
            List<ParticleSystem> l_particle_list = new List<ParticleSystem>();
            l_particle_list.Add(ms_item_particles);
            l_particle_list.AddRange(ms_item_particles.GetComponentsInChildren<ParticleSystem>());
            m_particle_system_properties = new common_script_particle_manager.particle_system_properties[l_particle_list.Count - 1];
            for (int i = 0; i < l_particle_list.Count - 1; i++)
            {
                m_particle_system_properties[i].m_particle_system = l_particle_list[i];
            }

            for (int i = 0; i < m_particle_system_properties.Length; i++)
            {
                // This particle system will play for 10 seconds before it will wrap around and reemit again. Therefore, MANUALLY turn it off!
				m_particle_system_properties[i].just_emit_dont_play = true;
            }
        }
		
		collected_item_renderer = gameObject.renderer;
	}

    private void OnLevelWasLoaded(int level)
    {
        m_particle_system_properties = null;
    }
		
	public void load_complete()
	{
		m_audio_clip = GetComponent<sound_player>().get_audio_clip();
		
		m_channel_properties.audio_clip = m_audio_clip;
	}

	/// <summary>
	/// OnTriggerEnter.
	/// If an object tagged 'obj_act' collides with the coin's trigger collider, then it should be considered 'in' play and begin animation.
	/// Otherwise, for players, vehicles, bubbles, do a more thorough test to see if the coin should be collected.
	/// </summary>
	/// <param name="collider_event"></param>
	private void OnTriggerEnter(Collider collider_event)
	{
		if (!collected_item_renderer.isVisible)
		{
			return;
		}

		if (collider_event.CompareTag("obj_act"))
		{
			if (!enabled)
			{
				enabled = true;
			}
		}
		else
		{
			test_if_should_collect(collider_event);
		}
	}

	/// <summary>
	/// OnTriggerExit.
	/// For non 'obj_act' tags, Test if the user should collect the coin.
	/// For 'obj_act' tags and when the coin is no longer visible disable the animation.
	/// </summary>
	/// <param name="collider_event"></param>
	private void OnTriggerExit(Collider collider_event)
	{
		if (collider_event.CompareTag("obj_act"))
		{
			if (!collected_item_renderer.isVisible)
			{
				if (enabled)
				{
					enabled = false;
				}
			}
		}
		else
		{
			test_if_should_collect(collider_event);
		}
	}
	
	/// <summary>
	/// Tests if this coin should be destroyed and added to the player's total amount of coins collected.
	/// The criteria:
	/// Is the collider a player and not a DEAD player.
	/// Is the collider soap bubble interacting with the m_soapy_reflection object.
	/// Is the collider a mining cart with the player inside it.
	/// Is the collider a ski lift with the player inside it.
	/// Is the collider a lunar lander with the player inside it.
	/// </summary>
	/// <param name="collider_event"></param>
	private void test_if_should_collect(Collider collider_event)
	{
		if (collider_event.CompareTag("Player")
			&& collider_event.GetComponent<worlds_common_player>().get_player_state() != worlds_common_player.player_state.DEAD)
		{
			collect_item();
		}
		else if (collider_event.CompareTag("bubble"))
		{
			if (collider_event.gameObject.transform.FindChild("soapy_reflection").GetComponent<FixedJoint>() != null)
			{
				collect_item();
			}
		}
		else if (collider_event.CompareTag("mining_cart") ||
		         collider_event.CompareTag("ski_lift"))
		{
			if (collider_event.GetComponent<worlds_common_script_vehicle_base>().m_is_player_attached)
			{
				collect_item();
			}
		}
		else if (collider_event.CompareTag("lunar_lander") ||
		         collider_event.CompareTag("lunar_lander_foot"))
		{
			Transform l_lunar_tf = collider_event.transform;
			if (worlds_common_script_vehicle_lunar_lander.lunar_lander_transform(ref l_lunar_tf))
			{
				if (l_lunar_tf.GetComponent<worlds_common_script_vehicle_base>().m_is_player_attached)
				{
					collect_item();
				}
			}
		}
	}
		
	private void destroy_game_object()
	{
		if (transform.CompareTag("coin"))
		{
			game_manager.collect_coin();
		}
		
		Destroy(gameObject);
	}
	
	public void collect_item()
	{
		if (m_is_collected)
		{
			return;
		}
		m_box_collider.enabled = false;
		m_is_collected = true;

		if (CompareTag("coin"))
		{
			game_manager.current_level_manager.display_and_add_to_score(transform.position, constants.SCORE_TYPE.COINS);
		}
		else if (CompareTag("collectible"))
		{
			game_manager.current_level_manager.display_and_add_to_score(transform.position, constants.SCORE_TYPE.COLLECTIBLES);
			transform.GetChild(0).gameObject.SetActive(false);
		}
		
        // EFFECT PARTICLES
		
		// Grab our hack scales
		Vector3 s = transform.localScale;
	
		// Kill the tweens
		Go.killAllTweensWithTarget(transform);
		// Visually move coins to the hud and reset the scale back to what it originally was
		transform.parent = ms_hud_coin_transform;

		transform.localScale = s;
		transform.localPosition = transform.position - ms_hud_coin_transform.position;
		
        ms_item_particles.transform.position = transform.position;
		game_manager.particle_manager_script.play(m_particle_system_properties);
		
		if (transform.CompareTag("coin"))
		{
			game_manager.world_audio_script.play_coin(m_channel_properties);
		}
		else
		{
			game_manager.world_audio_script.play(m_channel_properties);
		}
		
		Go.to(transform, 0.4f, new GoTweenConfig().localPosition(Vector3.zero).onComplete(c => 
		{
			destroy_game_object();
		}));
	}
}
