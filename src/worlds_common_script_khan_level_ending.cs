/*
 * Runs the end-of-level sequence in which Khan escapes on his jetpack and the player is then fired
 * out of the scene. Start positions Khan above the final cannon, sets up the audio channels and
 * collects the jetpack particle systems. start_event runs once: it saves the score and power-ups
 * and begins loading the results scene. It then leads through khan_blast_off, end_event and
 * prepair_for_launch, which polls, to launch_player_out_of_scene. These steps are chained by
 * Invoke and by tween completion callbacks. Audio clips come either from the sound_player
 * component, after its load finishes, or from the inspector fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class worlds_common_script_khan_level_ending : MonoBehaviour 
{
	/// <summary>
	/// Each member's name is passed through ToString() to tk2dAnimatedSprite.Play, so the names
	/// must match the sprite's clip names exactly.
	/// </summary>
	public enum m_animation_clips : int
	{
		khan_idle = 0,
		khan_laugh = 1,
		khan_struggle = 2,
		khan_idle_struggle_fist = 3,
		khan_punch = 4,
		khan_idle_2 = 5,
	}
	
	public AudioClip m_audio_clip_velvevio_end_level; 
	public AudioClip m_audio_clip_khan_end_level; 
	public AudioClip m_sound_sting;
	public AudioClip m_justine_scream;
	public worlds_common_player.flight_trail_id particles_ending_trail;
	
	/// <summary>
	/// start_event pops every bubble in this list before the level ends.
	/// </summary>
	[HideInInspector]
	public List<world_1_common_script_bubble> bubbles_living = new List<world_1_common_script_bubble>();

	private float m_screen_hight;
	private bool m_has_event_started;
	private ParticleSystem m_jetpack_particles;
	private tk2dAnimatedSprite m_kahn_animation;
	private m_animation_clips m_current_animation_clip;
	private menus_story_begin_script_kahns_jet_pack m_jetpack_script;
	private common_script_particle_manager.particle_system_properties[] m_particle_system_properties;
	/// <summary>
	/// Audio channel settings shared across the sequence; their clips are filled either in Start or
	/// later in load_complete.
	/// </summary>
	private worlds_common_script_audio_manager.channel_properties channle_properties_end_level = new worlds_common_script_audio_manager.channel_properties();
	private worlds_common_script_audio_manager.channel_properties channle_properties_justine_scream = new worlds_common_script_audio_manager.channel_properties();
	private worlds_common_script_audio_manager.channel_properties channle_properties_results_sting = new worlds_common_script_audio_manager.channel_properties();
	
	/// <summary>
	/// Upward constant force applied to the player object for the final launch out of the scene.
	/// </summary>
	private readonly Vector3 LAUNCH_FORCE = new Vector3(0, 74000, 0);
	
	/// <summary>
	/// Read-only flag that becomes true once start_event has finished its one-time run.
	/// </summary>
	public bool has_event_started
	{
		get{return m_has_event_started;}
	}
	
	void Start ()
	{
		channle_properties_end_level.single_channel = true;
		channle_properties_justine_scream.single_channel = true;
		channle_properties_results_sting.is_loop = false;
		channle_properties_results_sting.is_sound_effect= false;
		channle_properties_results_sting.single_channel = true;
		channle_properties_results_sting.volume = 0.7f;
		channle_properties_results_sting.priority = 3;
		// When sound_player reports using_sound, the clips are assigned asynchronously in
		// load_complete; otherwise the inspector clips are used right away.
		if (((sound_player)GetComponent("sound_player")).using_sound)
		{
			((sound_player)GetComponent("sound_player")).load(load_complete);
		}
		else
		{
			channle_properties_results_sting.audio_clip = m_sound_sting;
			channle_properties_end_level.audio_clip = m_audio_clip_velvevio_end_level;
			channle_properties_justine_scream.audio_clip = m_justine_scream;
		}
		
		m_kahn_animation = GetComponent("tk2dAnimatedSprite") as tk2dAnimatedSprite;
		m_current_animation_clip = m_animation_clips.khan_idle;
		m_kahn_animation.Play(m_current_animation_clip.ToString());
		
		// Visible screen height in world units: the world y of the viewport's top edge minus that
		// of its bottom edge.
		m_screen_hight = common_script_camera.instance.camera.ViewportToWorldPoint(new Vector3(0,1 , 0)).y - common_script_camera.instance.camera.ViewportToWorldPoint(new Vector3(0, 0, 0)).y;
		
		// Khan is placed at a fixed x of 384, 55% of a screen height above the final cannon.
		float cannons_height = game_manager.current_level_manager.final_cannon.transform.localPosition.y + m_screen_hight * .55f;
		transform.localPosition = new Vector3(384 ,cannons_height, transform.localPosition.z);
		
		m_jetpack_particles = transform.FindChild("jet_pack/smoke_trail").GetComponent<ParticleSystem>();
		m_jetpack_script = transform.FindChild("jet_pack").GetComponent<menus_story_begin_script_kahns_jet_pack>();
		
		List<ParticleSystem> particle_systems = new List<ParticleSystem>();
		particle_systems.Add(m_jetpack_particles);
		particle_systems.AddRange(m_jetpack_particles.GetComponentsInChildren<ParticleSystem>());
		
		m_particle_system_properties = new common_script_particle_manager.particle_system_properties[particle_systems.Count - 1];
		for (int i = 0; i < particle_systems.Count - 1; i++)
		{
			m_particle_system_properties[i].m_particle_system = particle_systems[i];
			m_particle_system_properties[i].just_emit_dont_play = true;
		}
	}
	
	public void load_complete()
	{
		// The first, third and fourth clips from sound_player map to the end-level line, the
		// results sting and the scream.
		channle_properties_end_level.audio_clip = ((sound_player)GetComponent("sound_player")).get_audio_clip();
		channle_properties_results_sting.audio_clip = ((sound_player)GetComponent("sound_player")).get_third_audio_clip();
		channle_properties_justine_scream.audio_clip = ((sound_player)GetComponent("sound_player")).get_fourth_audio_clip();
	}
	
	public void start_event()
	{
		// Guards against running twice; the flag is set only after all the steps below have run.
		if (!m_has_event_started)
		{
			// The sting is queued only when music is on, but the blast-off delay below still uses
			// its length; a 4 s sting gives a 2 s delay.
			if (game_manager.get_is_audio_music_enabled() && m_sound_sting != null)
			{
				game_manager.world_audio_script.add_to_queue(channle_properties_results_sting);
			}
			Invoke("khan_blast_off", m_sound_sting != null ? m_sound_sting.length * .5f : 0f);
			
			
			// This loop ends only when the list is empty, so each pop_bubble call must take that
			// bubble out of the list.
			while (bubbles_living.Count > 0)
			{
				bubbles_living[0].pop_bubble();
			}
			
			game_manager.game_worlds current_world = game_manager.get_current_world();
			game_manager.game_levels current_level = game_manager.get_current_level();
			int player_new_score = game_manager.get_recent_score() + game_manager.instance.get_recent_bonus();
			
			// Saves only for levels already reached: the same world at or below the highest level,
			// or any earlier world. For example, with world 2, level 5 as the highest, world 2
			// level 7 is skipped, while any level of world 1 is saved.
			if ((current_level <= game_manager.get_highest_level() && current_world == game_manager.get_highest_world()) ||
				(current_world < game_manager.get_highest_world()))
			{
				// Uses <=, so a score equal to the best is written again and also sent on.
				if (game_manager.get_best_score_for_level(current_world, current_level) <= player_new_score)
				{
					game_manager.set_best_score_for_level(current_world, current_level, player_new_score);//level score
					
					if (game_db.instance.m_server_db.is_logged_in_server)
					{
						debug_velvevio.log("STORING SERVER SCORE " + player_new_score +
							", " + game_manager.get_best_score_for_level(current_world, current_level));
						game_db.instance.update_current_score(server_call_back);
					}
					else
					{
						debug_velvevio.log("SAVING OFFLINE SCORE " + player_new_score +
							", " + game_manager.get_best_score_for_level(current_world, current_level));
						game_manager.set_offline_score(current_world, current_level, player_new_score);
					}
				}
			}
			store_powerup_changes_to_server();
			game_manager.set_initial_lives();
			
			// The world's enum value becomes the scene suffix; world value 2 loads
			// "level_results_scene_2".
			game_manager.instance.load_in_background_next_level("level_results_scene_" + ((int)game_manager.get_current_world()).ToString());
			m_has_event_started = true;
			// Player input is turned off so the player can't act during the ending.
			game_manager.current_level_manager.player_script.m_is_listening_for_input = false;
		}
	}
	
	private void server_call_back(string news)
	{
		// When the server reports is_session_valid as 1, the player is shown a double-login error,
		// disconnected from Facebook, and the score is saved offline instead.
		if (game_db.instance.m_server_db.is_session_valid == 1)
		{
			GameObject prefab = game_db.instance.create_dialog_with_message(true, string.Empty);
			common_script_dialog_box_base dialog_box_base_script = prefab.GetComponent<common_script_dialog_box_base>();
			dialog_box_base_script.set_up_as_genaric_error(string.Empty, locale.DOUBLE_ACCOUNT_LOGIN , null, true);
			dialog_box_base_script.button_1_button_script.ButtonPressedEvent += (source) => {dialog_box_base_script.shutdown(null);};
			dialog_box_base_script.button_x_button_script.ButtonPressedEvent += (source) => {dialog_box_base_script.shutdown(null);};
			dialog_box_base_script.on_destroy_remove_pause = true;
			dialog_box_base_script.on_destory_remove_fade = true;
			game_db.instance.facebook_disconnect();
			
			game_manager.game_worlds current_world = game_manager.get_current_world();
			game_manager.game_levels current_level = game_manager.get_current_level();
			int player_new_score = game_manager.get_recent_score() + game_manager.instance.get_recent_bonus();
			
			debug_velvevio.log("due to double login, SAVING OFFLINE SCORE " + player_new_score +
				", " + game_manager.get_best_score_for_level(current_world, current_level));
			game_manager.set_offline_score(current_world, current_level, player_new_score);
		}
	}
	
	private void store_powerup_changes_to_server()
	{
		List<game_data_manager.power_ups> power_ups_to_update = new List<game_data_manager.power_ups>();
		List<int> power_ups_to_update_values = new List<int>();
		
		// Gathers the remaining count of every power-up type below MAX except LIFE. The two lists
		// stay index-aligned.
		for (int i = 0; i < (int)(game_data_manager.power_ups.MAX); i++)
		{
			if (i != (int)(game_data_manager.power_ups.LIFE))
			{
				power_ups_to_update.Add((game_data_manager.power_ups)i);
				power_ups_to_update_values.Add(game_manager.get_num_power_ups_remaining(((game_data_manager.power_ups)i)));
			}
		}
		
		game_db.instance.store_powerup_on_server(power_ups_to_update, power_ups_to_update_values, server_call_back);
	}
	
	private void khan_blast_off()
	{
		m_current_animation_clip = m_animation_clips.khan_struggle;
		m_kahn_animation.Play(m_current_animation_clip.ToString());
		// Khan bobs up 64 units and back (0.3 s per leg, ping-pong), then rises one screen height
		// over 1 s before end_event runs.
		Go.to(transform, .3f, new GoTweenConfig()
			.localPosition(new Vector3(0, 64, 0), true)
			.setEaseType(GoEaseType.SineInOut)
			.setIterations(2, GoLoopType.PingPong)
			.onComplete((a) => 
			{
				Go.to(transform, 1f, new GoTweenConfig()
					.localPosition(new Vector3(0, m_screen_hight, 0), true)
					.setEaseType(GoEaseType.SineIn)
					.onComplete((source) => {end_event();}));
			}));
		
		game_manager.world_audio_script.play(channle_properties_justine_scream);
		// The end-level line starts after 75% of the scream's length; a 2 s scream gives 1.5 s.
		Invoke("play_get_back_here", ((float)channle_properties_justine_scream.audio_clip.length * .75f));
	}
	
	private void play_get_back_here()
	{
		game_manager.world_audio_script.play(channle_properties_end_level);
	}
	
	private void end_event()
	{
		if (m_jetpack_script != null)
		{
			m_jetpack_script.toggle_flame_objects_active(false);
		}
		// The sprite is hidden by making it fully transparent rather than by disabling the object.
		m_kahn_animation.color = Color.clear;
		m_jetpack_particles.enableEmission = false;
		m_jetpack_particles.Stop();
		// Checks every 0.2 s, starting at once, until the player sits in a cannon.
		InvokeRepeating("prepair_for_launch", 0, .2f);
	}
	
	public void prepair_for_launch()
	{
		if (game_manager.current_level_manager.player_script.attached_cannon != null)
		{
			CancelInvoke("prepair_for_launch");
			worlds_common_cannon cannon_script = game_manager.current_level_manager.final_cannon;
			cannon_script.stop_rotating();
			// Picks the upright angle nearest the barrel's current z: 350 tweens to 360, and 10
			// tweens to 0.
			float z_rotation = cannon_script.barrel_pivot_transform.localEulerAngles.z > 180 ? 360 : 0;
			Go.to(cannon_script.transform.GetChild(0).transform, .3f, new GoTweenConfig().localEulerAngles(new Vector3(0,0, z_rotation), false)
				.onComplete((source) => {launch_player_out_of_scene();}));
		}
	}
	
	private void launch_player_out_of_scene()
	{
		game_manager.world_audio_script.play(channle_properties_end_level);
		// Camera damping is zeroed and the lock released so the camera follows the fast launch at
		// once.
		game_manager.current_level_manager.camera_script.force_set_damp_times(0);
		game_manager.current_level_manager.camera_script.force_lock_camera(false);
		game_manager.current_level_manager.player_object.transform.constantForce.force = LAUNCH_FORCE;
		game_manager.current_level_manager.player_script.launch_from_cannon(null);
		game_manager.current_level_manager.player_script.change_trail(particles_ending_trail,0f, 0, 0);
	}
	
	private void OnDestroy()
	{
		debug_velvevio.log("khan level ending Destroyed");
	}
}
