using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// This script is used to control the standard enemy behaviour in the game.
/// Enemies have various animations and change their behaviour dependent on
/// various things, but typically will animate between a number of animation
/// types.
/// </summary>
public class worlds_common_ai_enemy : MonoBehaviour
{
	#region Public Constants

	public enum animation_state					//!< This is the list of possible animation states the enemies might be in.
	{
		PRE_ATTACK		= 0,
		ATTACK_START	= 1,
		ATTACK_HOLD		= 2,
		ATTACK_END		= 3,
		IDLE			= 4,
		TAUNT			= 5,
		PRE_MOVE		= 6,
		MOVE_HOLD		= 7,
		MOVE_END		= 8,
		PRE_DANCE		= 9,
		DANCE			= 10,
		POST_DANCE		= 11,
		DEATH			= 12,
	}

	public enum enemy_state{
		IDLE,
		PRE_MOVE,
		MOVE,
		PRE_ATTACK,
		ATTACK,
		PRE_DANCE,
		DANCE,
		TAUNT,
		DEATH,
	};

	public enum wait_state{
		PRE_WAIT,
		WAIT_AND_DETECT,
		TO_ACT,
	};

	private const float CONTINUE_SENSE_PLAYER_TIME = 5.0f;
	private const float CANNON_SEARCH_RADIUS = 2000.0f;		//!< Cannon must be within the distance of this value to be considered for expected interaction point

	#endregion

	#region Public Members

	// Sound Effects
	public AudioClip m_idle_sound;										//!< The sound the enemy should play when it is idling
	public AudioClip m_pre_move_sound;									//!< The sound the enemy should play when it is about to move towards the target
	public AudioClip m_move_sound;										//!< The sound the enemy should play when it is moving towards the target
	public AudioClip m_pre_attack_sound;								//!< The sound the enemy should play when it is about to attack the target
	public AudioClip m_attack_sound;									//!< The sound the enemy should play when it is attacking the target
	public AudioClip m_taunt_sound;										//!< The sound the enemy should play when it is taunting the target
	public AudioClip m_pre_dance_sound;									//!< The sound the enemy should play when it is about to dance for some sort of celebration
	public AudioClip m_dance_sound;										//!< The sound the enemy should play when it is dancing
	public AudioClip m_death_sound;										//!< The sound the enemy should play when it is dying

	[HideInInspector] public float		m_move_speed = 0.0011f;									//!< The Resting speed of the enemy
	[HideInInspector] public float		m_dance_time = 1.0f;									//!< How long the enemy should dance for by default

	// Movement path variables
	public List<GoDummyPath>			m_movement_paths;						//!< The different movement paths the enemy can follow, should have a maximum of three waypoints for each path, and should be attached to a child game object
	
	// Animation percentages
	public float m_attack_weight;										//!< The percentage weight of the random animation selection which the attack animation state will be chosen	
	public float m_move_weight;											//!< The percentage weight of the random animation selection which the move animation state will be chosen
	public float m_taunt_weight;	 									//!< The percentage weight of the random animation selection which the taunt animation state will be chosen
	public float m_idle_weight;											//!< The percentage weight of the random animation selection which the idle animation state will be chosen
	public float m_dance_weight;										//!< The percentage weight of the random animation selection which the dance animation state will be chosen
	public bool m_maintain_facing;										//!< If the enemy should maintain it's current facing or can change it's facing to face the player
	public bool m_should_follow;										//!< If the enemy should follow the player, so only active when the player is close and uses a second movement path to do this

	private bool m_time_diff_available;

	[HideInInspector] public bool m_should_smart_attack;
	[HideInInspector] public bool m_should_smart_move;
	[HideInInspector] public int m_frame_hold_offset;
	[HideInInspector] public float m_wait_duration;
	[HideInInspector] public wait_state m_wait_state;
	[HideInInspector] public List<worlds_common_ai_enemy_jump_path> m_jump_path = new List<worlds_common_ai_enemy_jump_path>();

	#endregion

	#region Protected Constants

	protected static string[] ms_animation_names = new string[]
	{
		"pre_attack",
		"attack_start",
		"attack_hold",
		"attack_end",
		"idle",
		"taunt",
		"pre_move",
		"move_hold",
		"move_end",
		"pre_dance",
		"dance",
		"post_dance",
		"death",
	};

	protected const float MIN_Y_DIST_FOR_VALID_PATH = 128.0f;				//!< The distance in y the two nodes of the first animation should be, for a valid movement path to be allocated

	//! The minimum distance in x which the two nodes of the first animation should be, for a valid movement path to be allocated
	protected float MIN_X_DIST_FOR_VALID_PATH = 64.0f;

	//! The time in seconds between idle animations to give a break between playing the idle animation
	protected float IDLE_TIME = 1.0f;

	#endregion

	#region Public Properties

	public constants.DIRECTION facing_direction	//!< The direction the enemy is facing
	{
		get
		{
			return (m_transform.localScale.x < 0.0f) ? constants.DIRECTION.RIGHT : constants.DIRECTION.LEFT;
		}
	}

	public worlds_common_player player_script //!< Gets and returns the player script associated with the level
	{
		get
		{
			return m_player_script;
		}
	}

	//! The current state of the AI enemy, mostly dictated by the animation state
	public enemy_state current_state
	{
		get
		{
			return m_current_state;
		}
		set
		{
			m_current_state = value;
		}
	}

	//! If the enemy is activated
	public bool is_active
	{
		get
		{
			return m_is_active;
		}
		set
		{
			m_is_active = value;
		}
	}

	//! How much longer the enemy should continue to sense the player if the player just entered their trigger
	public float player_continue_sense_time
	{
		get
		{
			return m_player_continue_sense_time;
		}
	}

	//! If the enemy is dead
	public bool is_dead
	{
		get
		{
			return m_is_dead;
		}
		set
		{
			m_is_dead = value;
		}
	}

	//! Set how long the enemy should dance for if forced to for some reason
	public float forced_dance_time
	{
		get
		{
			return m_forced_dance_time;
		}
		set
		{
			m_forced_dance_time = value;
		}
	}
	#endregion

	#region Protected Members

	protected float m_sprite_half_height;							//!< Half the height of the sprite which is needed in a few calculations
	protected bool m_trigger_entered;								//!< If the player has entered the trigger near the enemy
	protected bool m_is_dead;										//!< If the enemy is currently dead
	protected bool m_move_anyway;									//!< If the movement path should be picked regardless of the distance and height

	protected worlds_common_player m_player_script;				//!< Reference to the player script in the scene
	protected tk2dAnimatedSprite m_sprite;							//!< Reference to the sprite component on the prefab
	protected animation_state m_current_animation;					//!< Reference to the current animation state of the enemy
	protected enemy_state m_current_state;							//!< The current state of the AI enemy, mostly dictated by the animation state
	
	#endregion

	#region Private Members
	
	private float m_player_continue_sense_time;						//!< How much longer the enemy should continue to sense the player if the player just entered their trigger
	private GameObject m_player_object;								//!< The game object associated with the player
	private bool m_is_active;										//!< If the enemy is active
	private float m_forced_dance_time;								//!< How long should the enemy dance for if forced to dance

	public bool m_is_onscreen;

	worlds_common_script_audio_manager.channel_properties channel_properties_attack = new worlds_common_script_audio_manager.channel_properties();
	worlds_common_script_audio_manager.channel_properties channel_properties_taunt = new worlds_common_script_audio_manager.channel_properties();
	worlds_common_script_audio_manager.channel_properties channel_properties_death = new worlds_common_script_audio_manager.channel_properties();
	worlds_common_script_audio_manager.channel_properties channel_properties_move = new worlds_common_script_audio_manager.channel_properties();

	protected worlds_common_player.flurry_death_params flurry_death_params;

	protected Transform m_transform;
	protected Transform m_sprite_transform;
	
	#endregion

	#region Unity Overrides

	private void Awake()
	{
		m_trigger_entered = false;
		base_awake();
	}

	protected void base_awake()
	{
		m_sprite = GetComponent<tk2dAnimatedSprite>();
		m_player_object = game_manager.current_level_manager.player_object;
		m_player_script = m_player_object.GetComponent<worlds_common_player>();
		m_transform = transform;
		m_sprite_transform = m_sprite.transform;
	}
	
	private void Start()
	{
		base_start();	
	}

	protected void base_start()
	{
		m_time_diff_available = init_intersection_points();
		m_sprite_half_height = GetComponent<BoxCollider>().size.y;

		m_player_object = game_manager.current_level_manager.player_object;
		if(m_player_object == null)
			debug_velvevio.log("worlds_common_ai_enemy: Player not found", true, true, debug_velvevio.VELVEVIO_ERROR_TYPE.E_ENEMY);

		m_player_script = m_player_object.GetComponent<worlds_common_player>();
		
		if(GetComponent<sound_player>().using_sound)
		{
			GetComponent<sound_player>().load(load_complete);
		}
		else
		{
			channel_properties_attack.audio_clip = m_attack_sound;
			channel_properties_taunt.audio_clip = m_taunt_sound;
			channel_properties_death.audio_clip = m_death_sound;
			channel_properties_move.audio_clip = m_move_sound;
		}

		channel_properties_attack.single_channel = true;
		channel_properties_taunt.single_channel = true;
		channel_properties_death.single_channel = true;
		channel_properties_move.single_channel = true;

		flurry_death_params.world_number = ((int)game_manager.get_current_world()).ToString();
		flurry_death_params.level_number = ((int)game_manager.get_current_level()).ToString();

		switch(game_manager.get_current_world())
		{
		case game_manager.game_worlds.BAMBOO:
			if(m_transform.name.Contains("sophia"))
			{
				flurry_death_params.cause_of_death_number = constants.FLURRY_CAUSE_OF_DEATH_VALUES[0];
			}
			else if(m_transform.name.Contains("bobby"))
			{
				flurry_death_params.cause_of_death_number = constants.FLURRY_CAUSE_OF_DEATH_VALUES[1];
			}
			break;
		case game_manager.game_worlds.MOUNTAIN_BASE:
			if(m_transform.name.Contains("scorpion"))
			{
				flurry_death_params.cause_of_death_number = constants.FLURRY_CAUSE_OF_DEATH_VALUES[2];
			}
			else if(m_transform.name.Contains("pei"))
			{
				flurry_death_params.cause_of_death_number = constants.FLURRY_CAUSE_OF_DEATH_VALUES[3];
			}
			break;
		case game_manager.game_worlds.MOUNTAIN_PEAKS:
			if(m_transform.name.Contains("yeti"))
			{
				flurry_death_params.cause_of_death_number = constants.FLURRY_CAUSE_OF_DEATH_VALUES[4];
			}
			else if(m_transform.name.Contains("pinguinito"))
			{
				flurry_death_params.cause_of_death_number = constants.FLURRY_CAUSE_OF_DEATH_VALUES[5];
			}
			break;
		case game_manager.game_worlds.SKY:
			if(m_transform.name.Contains("baron"))
			{
				flurry_death_params.cause_of_death_number = constants.FLURRY_CAUSE_OF_DEATH_VALUES[6];
			}
			else if(m_transform.name.Contains("jin"))
			{
				flurry_death_params.cause_of_death_number = constants.FLURRY_CAUSE_OF_DEATH_VALUES[7];
			}
			break;
		case game_manager.game_worlds.SPACE:
			if(m_transform.name.Contains("coo"))
			{
				flurry_death_params.cause_of_death_number = constants.FLURRY_CAUSE_OF_DEATH_VALUES[8];
			}
			else if(m_transform.name.Contains("juan"))
			{
				flurry_death_params.cause_of_death_number = constants.FLURRY_CAUSE_OF_DEATH_VALUES[9];
			}
			break;
		}
	}

	public void load_complete()
	{
		channel_properties_attack.audio_clip = GetComponent<sound_player>().get_audio_clip();
		channel_properties_move.audio_clip = GetComponent<sound_player>().get_second_audio_clip();
		channel_properties_death.audio_clip = GetComponent<sound_player>().get_third_audio_clip();
		channel_properties_taunt.audio_clip = GetComponent<sound_player>().get_fourth_audio_clip();
	}
	
	private void Update()
	{
		base_update();
	}

	//! The common update for all AI enemies
	protected virtual void base_update()
	{
		if(m_current_state == enemy_state.DEATH)
			return;
		
		handle_animation_transition(GetComponent<tk2dAnimatedSprite>());

		m_player_object = game_manager.current_level_manager.player_object;
		m_player_script = m_player_object.GetComponent<worlds_common_player>();


		m_is_onscreen = m_transform.renderer.isVisible;

		// Dance for a win, we're going to force a dance unless we're dying
		if(forced_dance_time > 0.0f
			&& (m_current_state == enemy_state.IDLE
				|| m_current_state == enemy_state.PRE_ATTACK
				|| m_current_state == enemy_state.ATTACK
				|| m_current_state == enemy_state.PRE_MOVE
				|| m_current_state == enemy_state.TAUNT))
		{
			m_current_animation = animation_state.PRE_DANCE;
			m_current_state = enemy_state.PRE_DANCE;

			tk2dSpriteAnimationClip t_clip = m_sprite.GetClipByName(ms_animation_names[(int)m_current_animation]);
			// In case we don't have this animation
			if(t_clip == null)
			{
				forced_dance_time = 0.0f;
				m_current_animation = animation_state.IDLE;
				m_current_state = enemy_state.IDLE;
			}
			
			m_sprite.Play(ms_animation_names[(int)m_current_animation]);
		}
		// Dance for the game over screen, we're going to force a dance unless we're dying
		else if(m_player_script.get_player_state() == worlds_common_player.player_state.DEAD
			&& (m_current_state == enemy_state.IDLE
				|| m_current_state == enemy_state.PRE_ATTACK 
				|| m_current_state == enemy_state.PRE_MOVE
				|| m_current_state == enemy_state.TAUNT))
		{
			reset_AI_2_wait_time();

			m_current_animation = animation_state.PRE_DANCE;
			m_current_state = enemy_state.PRE_DANCE;
			
			tk2dSpriteAnimationClip t_clip = m_sprite.GetClipByName(ms_animation_names[(int)m_current_animation]);
			// In case we don't have this animation
			if(t_clip == null)
			{
				m_current_animation = animation_state.IDLE;
				m_current_state = enemy_state.IDLE;
			}
			
			m_sprite.Play(ms_animation_names[(int)m_current_animation]);
		}
		// Else we're going to do a cool animation of some sort
		else
		{
			if(m_current_state == enemy_state.IDLE)
			{
				decide_ai_action();
			}
			else
			{
				update_AI_2();
			}
		}

		if(forced_dance_time > 0.0f)
		{
			forced_dance_time -= Time.deltaTime;
		}
	}

	#endregion

	#region AI 2
	//! used when the AI mode 2 changes settings
	protected virtual void reset_AI_2_wait_time()
	{
		m_sprite.Resume();
		m_wait_state = wait_state.PRE_WAIT;
		m_wait_duration = 0.0f;
	}

	//! when we want to wait for a certain time and at the end of it, we decide whether to active AI mode 2, return true when we want MODE 2
	protected virtual bool should_active_AI_2_mode(float duration)
	{
		// Currently only detects the cannon position
		bool AI_shou_act = false;

		// player must be in idle state
		if(m_player_script.m_current_player_state == worlds_common_player.player_state.IN_CANNON)
		{
			worlds_common_cannon t_cannon = m_player_script.attached_cannon;

			// player must be attached to a cannon
			if(t_cannon != null)
			{
				float t_focus_degree = t_cannon.enemy_focus_degree;
				float t_left_degree = t_focus_degree - t_cannon.m_enemy_ai_focus_range;
				float t_right_degree = t_focus_degree + t_cannon.m_enemy_ai_focus_range;
				
				float direction = -1.0f;
				float t_after_degree = t_cannon.degree_after(duration, out direction);
				if(direction > 0.0f) // clockwise
				{
					if(common_script_math_2d.is_in_range(t_after_degree, t_left_degree, t_focus_degree))
					{
						AI_shou_act = true;
					}
				}
				else if(direction < 0.0f)// counterclockwise
				{
					if(common_script_math_2d.is_in_range(t_after_degree, t_focus_degree, t_right_degree))
					{
						AI_shou_act = true;
					}
				}
				else
				{
					// should not arrive here
				}
			}
		}
		return AI_shou_act;
	}

	int at_path(worlds_common_ai_enemy_jump_path path)
	{
		for(int i = 0; i != path.nodes.Length; ++i)
		{
			if(path.nodes[i] == m_transform.position)
				return i;

			float difference = Vector3.Distance(path.nodes[i], m_transform.position);
			if(difference < 5.0f)
				return i;
		}
		return -1;
	}

	//! update the enemy's behavior
	/// This function is responsible for producing the correct wait time with different action
	protected virtual void update_AI_2()
	{
		if((m_current_state == enemy_state.PRE_MOVE && m_should_smart_move)
			|| (m_current_state == enemy_state.PRE_ATTACK && m_should_smart_attack))
		{
			// handle wait duration
			if(m_wait_state == wait_state.WAIT_AND_DETECT)
			{
				bool to_act = false;

				m_wait_duration += Time.deltaTime;

				worlds_common_cannon t_cannon = player_script.attached_cannon;

				// maximum wait time
				if(t_cannon == null)
				{
					to_act = true;
				}
				else if(m_wait_duration >= 2.0f) // or the player disembarked from the cannon
				{
					to_act = true;
				}
				else
				{
					float t_duration = 0.0f;
					if(m_current_state == enemy_state.PRE_ATTACK)
					{
						float t_attack_start_frame_count = m_sprite.GetClipByName("attack_start").frames.Length + 1 + m_frame_hold_offset;
						float t_attack_start_fps = m_sprite.GetClipByName("attack_start").fps;
						t_duration = t_attack_start_frame_count / t_attack_start_fps;
					}
					else if(m_current_state == enemy_state.PRE_MOVE)
					{
						// a time difference between the time enemy successfully kills the target and the time the target arrives next enemy movement nearest intersection point
						if(m_time_diff_available)
						{
							worlds_common_ai_enemy_jump_path nearest_path;
							float diff = 0.0f;

							float[] times;

							// preparation
							if(t_cannon.nearest_enemy_path(out nearest_path))
							{
								// arrived to the theortical jumping path
								if(nearest_path.get_intersection_point_time_diff(t_cannon.gameObject, out times))
								{
									int path_position = at_path(nearest_path);
									// The time of moving from a to b can be considered as time for player moving to intersection point from b to a;
									// It means the time of a to intersactiona point can be considered as time of moving to b + time of b to interaction point - time moving from a to b...
									if(path_position != -1)
									{
										if(path_position == 0)
										{
											diff = times[0];
										}
										else if(path_position == nearest_path.nodes.Length - 1)
										{
											diff = times[1];
										}
									}
								}
							}

							t_duration += diff;
						}
					}
					else
					{
						// moving on to the path
						reset_AI_2_wait_time();	
					}

					if(should_active_AI_2_mode(t_duration))
					{
						to_act = true;
					}
				}
				if(to_act)
				{
					m_wait_duration = 0.0f;
					m_wait_state = wait_state.TO_ACT;
					m_sprite.Resume();
				}
			}
		}
		else
		{
			reset_AI_2_wait_time();
		}
	}

	#endregion

	//! Makes the AI select a new state based upon chance and the distance of the object
	protected virtual void decide_ai_action()
	{
		bool animation_playing = m_sprite.Playing;

		if(!m_maintain_facing)
		{
			float t_player_x;
			if(game_manager.current_level_manager.player_object.GetComponent<worlds_common_player>().attached_cannon != null)
			{
				t_player_x = m_player_script.attached_cannon.transform.position.x;
			}
			else
			{
				t_player_x = m_player_script.transform.position.x;
			}

			if (m_sprite_transform.position.x > t_player_x && facing_direction == constants.DIRECTION.RIGHT)
			{
				flip_facing();
			}
			else if (m_sprite_transform.position.x < t_player_x && facing_direction == constants.DIRECTION.LEFT)
			{
				flip_facing();
			}
		}

		//!Only decide a new animation state to play if no animation is playing
		if(!animation_playing || (m_current_state == enemy_state.IDLE && (m_sprite.ClipTimeSeconds > IDLE_TIME || forced_dance_time > 0.0f)))
		{
			if(forced_dance_time > 0.0f && m_current_state != enemy_state.DEATH)
			{
				m_current_animation = animation_state.PRE_DANCE;
				m_current_state = enemy_state.PRE_DANCE;
				
				tk2dSpriteAnimationClip t_clip = m_sprite.GetClipByName(ms_animation_names[(int)m_current_animation]);
				// In case we don't have this animation
				if(t_clip == null)
				{
					forced_dance_time = 0.0f;
					m_current_animation = animation_state.IDLE;
					m_current_state = enemy_state.IDLE;
				}
				
				m_sprite.Play(ms_animation_names[(int)m_current_animation]);
			}
			else if(m_player_script.get_player_state() == worlds_common_player.player_state.DEAD
			        && m_current_state != enemy_state.DEATH)
			{
				m_current_animation = animation_state.PRE_DANCE;
				m_current_state = enemy_state.PRE_DANCE;
				
				tk2dSpriteAnimationClip t_clip = m_sprite.GetClipByName(ms_animation_names[(int)m_current_animation]);
				// In case we don't have this animation
				if(t_clip == null)
				{
					m_current_animation = animation_state.IDLE;
					m_current_state = enemy_state.IDLE;
				}
				
				m_sprite.Play(ms_animation_names[(int)m_current_animation]);
			}
			else
			{
				//!If follow is on and player has left the vertical range
				if(m_should_follow && (m_transform.position.y < m_player_script.transform.position.y - 256.0f || m_transform.position.y > m_player_script.transform.position.y + 640.0f))
				{
					m_current_animation = animation_state.PRE_MOVE;
					m_wait_state = wait_state.PRE_WAIT;
					m_current_state = enemy_state.PRE_MOVE;
					
					m_sprite.Play(ms_animation_names[(int)m_current_animation]);
				}else{
					//!Get if the object is on screen
					bool object_on_screen = is_on_screen();
						
					//! Because the animation is playing the AI is idle
					//!Get a random value between 0 and 100
					float t_chance = UnityEngine.Random.Range(0.0f, 100.0f);
					//!Attack
					if(object_on_screen && t_chance < m_attack_weight)
					{
						m_current_animation = animation_state.PRE_ATTACK;
						//!Set the state as attacking
						m_current_state = enemy_state.PRE_ATTACK;
						
						m_sprite.Play(ms_animation_names[(int)m_current_animation]);
					}//! Taunt
					else if(object_on_screen && t_chance < m_attack_weight + m_taunt_weight)
					{
						m_current_animation = animation_state.TAUNT;
						
						//!Set the state as taunting
						m_current_state = enemy_state.TAUNT;
						
						m_sprite.Play(ms_animation_names[(int)m_current_animation]);
						
						play_sound();
					}//! Move
					else if(t_chance < m_attack_weight + m_taunt_weight + m_move_weight 
					        && t_chance >= m_attack_weight + m_taunt_weight)
					{
						m_move_anyway = true;
						
						//!Set the state as preforming a move animation
						m_current_animation = animation_state.PRE_MOVE;
						m_wait_state = wait_state.PRE_WAIT;
						//!Set the state as moving
						m_current_state = enemy_state.PRE_MOVE;
						
						m_sprite.Play(ms_animation_names[(int)m_current_animation]);
					}//! Dance
					else if(object_on_screen && t_chance < m_attack_weight + m_taunt_weight 
					        + m_move_weight + m_dance_weight)
					{
						m_current_animation = animation_state.PRE_DANCE;
						m_current_state = enemy_state.PRE_DANCE;

						tk2dSpriteAnimationClip t_clip = m_sprite.GetClipByName(ms_animation_names[(int)m_current_animation]);
						// In case we don't have this animation
						if(t_clip == null)
						{
							m_current_animation = animation_state.IDLE;
							m_current_state = enemy_state.IDLE;
						}
						
						m_sprite.Play(ms_animation_names[(int)m_current_animation]);
					}
					else // Idle
					{
						m_current_animation = animation_state.IDLE;
						m_current_state = enemy_state.IDLE;
						
						m_sprite.Play(ms_animation_names[(int)m_current_animation]);
					}
				}
			}

			
		}
	}
	
	//! Plays the sound of the current state if the object is visible and saves if it is currently being used
	public void play_sound()
	{
		if(!m_transform.renderer.isVisible)
		{
			if(m_current_state == enemy_state.ATTACK || m_current_state == enemy_state.PRE_ATTACK)
			{
				debug_velvevio.log("WARNING! Enemy playing sound when off screen " + m_transform.ToString(), false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
			}

			return;
		}
		
		if(game_manager.current_level_manager.gameplay_camera_object.transform.position.y + 72.0f < m_transform.position.y + m_sprite_half_height)
		{
			switch(m_current_state)
			{
			case enemy_state.ATTACK:
				game_manager.world_audio_script.play(channel_properties_attack);
				break;
			case enemy_state.DEATH:
				game_manager.world_audio_script.play(channel_properties_death);
				break;
			case enemy_state.IDLE:
				break;
			case enemy_state.MOVE:
				game_manager.world_audio_script.play(channel_properties_move);
				break;
			case enemy_state.PRE_ATTACK:
				break;
			case enemy_state.PRE_MOVE:
				break;
			case enemy_state.TAUNT:
				game_manager.world_audio_script.play(channel_properties_taunt);
				break;
            case enemy_state.PRE_DANCE:
                break;
            case enemy_state.DANCE:
                if(m_attack_sound != null)
                {
                    game_manager.world_audio_script.stop_sound_effect(channel_properties_attack);
                }
                break;
            default:
				debug_velvevio.log("could not find state", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
				break;
			}
		}
	}

	// Collision for kill the player
	private void OnCollisionEnter(Collision collision_info)
	{
		if(current_state != enemy_state.DEATH)
		{
			handle_collision_enter(collision_info);
		}
	}


	//! Collision logic that needs to be passed into children if they override OnCollisionenter (such bosses and the eatonbot)
	protected void handle_collision_enter(Collision collision_info)
	{
		if(current_state == enemy_state.DEATH)
		{
			return;
		}

		//! For player
		if(collision_info.gameObject.CompareTag("Player") && current_state != enemy_state.DEATH)
		{
			if(!worlds_common_auto_pilot.sm_active)
			{
				flurry_death_params.cannon_number = game_manager.current_level_manager.all_cannons.IndexOf(m_player_script.m_last_attached_cannon).ToString();
				m_player_script.kill_player(flurry_death_params, false);
			}
		}
		//! For bamboo bubble
		else if(collision_info.gameObject.CompareTag("bubble"))
		{
			collision_info.gameObject.transform.parent.GetComponent<world_1_common_script_bubble>().pop_bubble();
		}
		//! For lunar lander
		else if(collision_info.gameObject.CompareTag("lunar_lander")
		        || collision_info.gameObject.CompareTag("lunar_lander_foot"))
		{
			bool t_player_attached = false;
			Transform t_vehicle = collision_info.collider.gameObject.transform;
			
			if(worlds_common_script_vehicle_lunar_lander.lunar_lander_transform(ref t_vehicle)
			   && t_vehicle.GetComponent<worlds_common_script_vehicle_base>().m_is_player_attached)
			{
				t_player_attached = true;
			}
			
			if(t_player_attached
			   && !worlds_common_auto_pilot.sm_active)
			{
				flurry_death_params.cannon_number = game_manager.current_level_manager.all_cannons.IndexOf(m_player_script.m_last_attached_cannon).ToString();
				m_player_script.kill_player(flurry_death_params, false);
			}
		}
	}

	//! Default attack end handler. If any particular ai needs something more need to override this function.
	public void default_attack_end_handler()
	{
	}
	
	//! Allow for non-standard scales to be flipped as well as making the code work for non sprite enemies
	public virtual void flip_facing()
	{
		m_transform.localScale = new Vector3(m_transform.localScale.x * -1.0f, m_transform.localScale.y, m_transform.localScale.z);
	}
	
	//!Trigger detection. Used to determine when the object should make its stop animation for entering a safe zone
	private void OnTriggerEnter(Collider collider)
	{
		if(current_state == enemy_state.DEATH)
			return;

		if(collider.CompareTag("obj_act") && (!is_on_screen() || !is_active))
		{
			restart_enemy();
			m_trigger_entered = true;
		}
		else if(current_state != enemy_state.DEATH && collider.CompareTag("Player"))
		{
			flurry_death_params.cannon_number = game_manager.current_level_manager.all_cannons.IndexOf(m_player_script.m_last_attached_cannon).ToString();
			m_player_script.kill_player(flurry_death_params, false);
		}
	}
	
	//!When the object leaves the trigger stop the AI
	protected virtual void OnTriggerExit(Collider collider)
	{
		if(!m_should_follow && collider.CompareTag("obj_act") && !is_on_screen())
		{
			stop_enemy();
			m_trigger_entered = false;
		}
	}
	
	//! Checks if the object is on the screen
	public bool is_on_screen()
	{
		return game_manager.current_level_manager.is_on_screen(m_transform.position, (renderer.bounds.size.y / 2.0f));
	}
	
	//! When the renderer becomes visible
	private void OnBecameVisible()
	{
		//!If the AI has not passed through the safe zone before
		if(!m_trigger_entered)
		{
			//! Restart the AI
			restart_enemy();
		}
	}
	
	//! Stops the AI. If a child AI down the chain wants some extra functionality when the enemy stops it should override this functionality
	protected virtual void stop_ai()
	{
		//! Make the enemy inactive so they stop being updated
		is_active = false;
		
		//! Stop the enemies sprite
		m_sprite.Stop();
		
		game_manager.world_audio_script.stop_sound_effect(channel_properties_attack);
	}

	//! Restarts the enemy when it is back on the screen. If a child AI down the chain wants some extra functionality when the enemy restarts it should override this functionality
	protected virtual void restart_enemy()
	{
		//! Enable the enemy
		enabled = true;
		m_sprite.enabled = true;
		is_active = true;

		if(m_current_animation != animation_state.DANCE && m_current_state != enemy_state.DEATH)
		{
			//! REstart the idle animation
			m_current_animation = animation_state.IDLE;
			m_current_state = enemy_state.IDLE;
			m_sprite.Play(ms_animation_names[(int)m_current_animation]);
		}
	}

	//! Disables the enemy but does not fully deactivate them. If a child AI down the chain wants some extra functionality when the enemy stops it should override this functionality
	protected virtual void stop_enemy()
	{
		if(m_current_animation != animation_state.DANCE && m_current_state != enemy_state.DEATH)
		{
			m_current_animation = animation_state.IDLE;
			current_state = enemy_state.IDLE;
		}
		
		enabled = false;
		m_sprite.enabled = false;
		is_active = false;
	}
	
	//! Function called when the movement tween is complete
	protected virtual void move_complete(){
		//!End animation beginning
		//! Get where we should face the enemy relative to the player

		float t_player_x;
		if(m_maintain_facing)
		{
			t_player_x = 384.0f;
		}
		else if(game_manager.current_level_manager.player_object.GetComponent<worlds_common_player>().attached_cannon != null)
		{
			t_player_x = m_player_script.attached_cannon.transform.position.x;
		}
		else
		{
			t_player_x = m_player_script.transform.position.x;
		}

		//! If necessary flip the object
		if (m_sprite_transform.position.x > t_player_x && facing_direction == constants.DIRECTION.RIGHT)
		{
			flip_facing();
		}
		else if (m_sprite_transform.position.x < t_player_x && facing_direction == constants.DIRECTION.LEFT)
		{
			flip_facing();
		}

		//! Play the end animation, the animation complete function will take care of code here
		m_current_animation = animation_state.MOVE_END;
		m_sprite.Play(ms_animation_names[(int)m_current_animation]);
	}
	
	//Called when the tween path has started
	protected virtual void start_tween_movement(){
		if(m_movement_paths.Count > 0)
		{
			// fetch all paths the player is on MIN_DIST distance away from and randomly pick one out as the path to move on
			List<List<Vector3>> valid_paths = new List<List<Vector3>>();

			//! Go through the list of possible move paths this enemy can take
			foreach(GoDummyPath t_path in m_movement_paths)
			{
				if(t_path == null)
				{
					debug_velvevio.log("Movement path count > 0 but path is not assigned", true, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
					continue;
				}

				int path_node = 0;
				int final_node = t_path.nodes.Count - 1;

				if(t_path.nodes.Count > 4)
				{
					++path_node;
					--final_node;
				}

				//!If we should follow the player
				if(m_should_follow && !m_move_anyway)
				{
					Vector3 t_player_pos = m_player_script.transform.position;
					if(Mathf.Abs(t_path.nodes[path_node].x - m_sprite_transform.position.x) <= MIN_X_DIST_FOR_VALID_PATH &&
					   Mathf.Abs(t_path.nodes[path_node].y - m_sprite_transform.position.y) <= MIN_Y_DIST_FOR_VALID_PATH &&
					   Mathf.Abs(t_path.nodes[final_node].y) > t_player_pos.y - 256.0f && Mathf.Abs(t_path.nodes[final_node].y) < t_player_pos.y + 640.0f)
					{
						valid_paths.Add(t_path.nodes);
					}
					else if(Mathf.Abs(t_path.nodes[final_node].x - m_sprite_transform.position.x) <= MIN_X_DIST_FOR_VALID_PATH &&
					        Mathf.Abs(t_path.nodes[final_node].y - m_sprite_transform.position.y) <= MIN_Y_DIST_FOR_VALID_PATH)
					{
						if(Mathf.Abs(t_path.nodes[path_node].y) > t_player_pos.y - 256.0f && Mathf.Abs(t_path.nodes[path_node].y) < t_player_pos.y + 640.0f)
						{
							t_path.nodes.Reverse();
							valid_paths.Add(t_path.nodes);
						}
					}
				}
				else
				{
					//! If we are within a valid distance from the path start the tween
					if(Mathf.Abs(t_path.nodes[path_node].x - m_sprite_transform.position.x) <= MIN_X_DIST_FOR_VALID_PATH &&
					   Mathf.Abs(t_path.nodes[path_node].y - m_sprite_transform.position.y) <= MIN_Y_DIST_FOR_VALID_PATH)
					{
						valid_paths.Add(t_path.nodes);
					}
					else if(Mathf.Abs(t_path.nodes[final_node].x - m_sprite_transform.position.x) <= MIN_X_DIST_FOR_VALID_PATH &&
					        Mathf.Abs(t_path.nodes[final_node].y - m_sprite_transform.position.y) <= MIN_Y_DIST_FOR_VALID_PATH)
					{
						t_path.nodes.Reverse();
						valid_paths.Add(t_path.nodes);
					}

					m_move_anyway = false;
				}
			}

			// pick a result path
			if(valid_paths.Count > 0)
			{
				List<Vector3> paths = valid_paths[UnityEngine.Random.Range(0, valid_paths.Count)];
				
				int path_node = 0;
				int final_node = paths.Count - 1;
				if(paths.Count > 4)
				{
					++path_node;
					--final_node;
				}

				// need to spline the path so that it goes around to the paths properly.
				GoSpline spline = new GoSpline(paths, false);

				float final_x = paths[final_node].x;
				float first_y = paths[path_node].y;
				float last_y  = paths[final_node].y;

				// flip the facing direction if needed
				if (m_sprite_transform.position.x > final_x && facing_direction == constants.DIRECTION.RIGHT)
				{
					flip_facing();
				}
				else if (m_sprite_transform.position.x < final_x && facing_direction == constants.DIRECTION.LEFT)
				{
					flip_facing();
				}

				GoTweenConfig tween_config;
				// determine the easing to use between the two end points.
				if(first_y - last_y > MIN_Y_DIST_FOR_VALID_PATH)
				{
					// we need to rise up
					tween_config = new GoTweenConfig().positionPath(spline, false, GoLookAtType.None, null).onComplete(c => move_complete()).setEaseType(GoEaseType.QuadIn);
				}
				else if(last_y - first_y > MIN_Y_DIST_FOR_VALID_PATH)
				{
					// need to come down
					tween_config = new GoTweenConfig().positionPath(spline, false, GoLookAtType.None, null).onComplete(c => move_complete()).setEaseType(GoEaseType.SineOut);
				}
				else
				{
					// don't need to climb, thread through these obstacles
					tween_config = new GoTweenConfig().positionPath(spline, false, GoLookAtType.None, null).onComplete(c => move_complete()).setEaseType(GoEaseType.QuadRevInOut);
				}

				float distance = Vector3.Distance(paths[path_node], paths[final_node]);
				float time = distance * m_move_speed;

				// start the tween
				Go.to(m_transform, time, tween_config);
			}
			else
			{
				if(!m_should_follow)
				{
					debug_velvevio.log("Enemy does not have any valid movement paths from this position.", true, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
				}

				m_current_animation = animation_state.IDLE;
				current_state = enemy_state.IDLE;
				m_sprite.Play(ms_animation_names[(int)m_current_animation]);
			}
		}
		else
		{
			debug_velvevio.log("Enemy does not have any valid movement paths from this position.", true, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);

			m_current_animation = animation_state.IDLE;
			current_state = enemy_state.IDLE;
			m_sprite.Play(ms_animation_names[(int)m_current_animation]);
		}
	}

	//! Handles the animation transitions
	protected virtual void handle_animation_transition(tk2dAnimatedSprite sprite)
	{
		animation_state t_pre_change_state = m_current_animation;
		bool t_is_playing = m_sprite.Playing;

		//!If the animation just changed
		switch(m_current_animation)
		{
		case animation_state.PRE_ATTACK:
			if(!t_is_playing)
			{
				if(m_should_smart_attack)
				{
					if(m_wait_state == wait_state.PRE_WAIT)
					{
						// separate here because the pause would just skip the first frame.
						m_sprite.SetFrame(m_sprite.GetClipByName(ms_animation_names[(int)m_current_animation]).frames.Length - 1);
						m_sprite.Pause();
						m_wait_state = wait_state.WAIT_AND_DETECT;
					}
					else if(m_wait_state == wait_state.TO_ACT)
					{
						m_wait_state = wait_state.PRE_WAIT;

						if(is_on_screen())
						{
							m_current_animation = animation_state.ATTACK_START;
							current_state = enemy_state.ATTACK;
						}
						else
						{
							m_current_animation = animation_state.IDLE;
							current_state = enemy_state.IDLE;
						}
					}
				}
				else
				{
					m_current_animation = animation_state.ATTACK_START;
					current_state = enemy_state.ATTACK;
				}
			}
			break;
		case animation_state.ATTACK_START:
			if(!t_is_playing)
			{
				m_current_animation = animation_state.ATTACK_HOLD;
				current_state = enemy_state.ATTACK;
				start_attack();
			}
			break;
		case animation_state.ATTACK_END:
			if(!t_is_playing)
			{
				m_current_animation = animation_state.IDLE;
				current_state = enemy_state.IDLE;
			}
			break;
		case animation_state.TAUNT:
			if(!t_is_playing)
			{
				m_current_animation = animation_state.IDLE;
				current_state = enemy_state.IDLE;
			}
			break;
		case animation_state.PRE_MOVE:
			if(!t_is_playing)
			{
				if(m_should_smart_move)
				{
					if(m_wait_state == wait_state.PRE_WAIT)
					{
						// separate here because the pause would just skip the first frame.
						m_sprite.SetFrame(m_sprite.GetClipByName(ms_animation_names[(int)m_current_animation]).frames.Length - 1);
						m_sprite.Pause();
						m_wait_state = wait_state.WAIT_AND_DETECT;
					}
					else if(m_wait_state == wait_state.TO_ACT)
					{
						m_wait_state = wait_state.PRE_WAIT;

						m_current_animation = animation_state.MOVE_HOLD;
						current_state = enemy_state.MOVE;
						
						start_tween_movement();
					}
				}
				else
				{
					m_current_animation = animation_state.MOVE_HOLD;
					current_state = enemy_state.MOVE;
					
					start_tween_movement();
				}
			}
			break;
		case animation_state.MOVE_END:
			if(!t_is_playing)
			{
				m_current_animation = animation_state.IDLE;
				current_state = enemy_state.IDLE;

				// face correct direction
				float t_player_x;
				if(m_maintain_facing)
				{
					t_player_x = 384.0f;
				}
				else if(game_manager.current_level_manager.player_object.GetComponent<worlds_common_player>().attached_cannon != null)
				{
					t_player_x = m_player_script.attached_cannon.transform.position.x;
				}
				else
				{
					t_player_x = m_player_script.transform.position.x;
				}
				
				if (m_sprite_transform.position.x > t_player_x && facing_direction == constants.DIRECTION.RIGHT)
				{
					flip_facing();
				}
				else if (m_sprite_transform.position.x < t_player_x && facing_direction == constants.DIRECTION.LEFT)
				{
					flip_facing();
				}
			}
			break;
		case animation_state.PRE_DANCE:
			if(!t_is_playing)
			{
				m_current_animation = animation_state.DANCE;
				current_state = enemy_state.DANCE;

				tk2dSpriteAnimationClip t_clip = m_sprite.GetClipByName(ms_animation_names[(int)m_current_animation]);
				// In case we don't have this animation
				if(t_clip == null)
				{
					m_forced_dance_time = 0.0f;
					m_current_animation = animation_state.IDLE;
					m_current_state = enemy_state.IDLE;
				}
			}
			break;
		case animation_state.DANCE:
			if(forced_dance_time > 0.0f)
				break;

			if(!t_is_playing || m_sprite.ClipTimeSeconds > m_dance_time)
			{
				m_forced_dance_time = 0.0f;

				m_current_animation = animation_state.POST_DANCE;
				current_state = enemy_state.DANCE;
			}
			break;
		case animation_state.POST_DANCE:
			if(!t_is_playing)
			{
				m_current_animation = animation_state.IDLE;
				current_state = enemy_state.IDLE;
			}
			break;
		}
		
		//If the animation changed
		if(m_current_animation != t_pre_change_state)
		{
			//Play the animation
			m_sprite.Play(ms_animation_names[(int)m_current_animation]);
			//Play the sound
			play_sound();
		}
	}

	

	// attempts the death sequence, does nothing if the enemy is already dead
	public virtual void attempt_death_sequence()
	{
		//If already dead return
		if(m_is_dead)
		{
			return;
		}

		Go.killAllTweensWithTarget(m_transform);

		stop_ai();
		
		current_state = enemy_state.DEATH;
		
		m_sprite = GetComponent<tk2dAnimatedSprite>();
		m_current_animation = animation_state.DEATH;
		
		if(m_sprite != null)
		{
			m_sprite.Stop();
			m_sprite.Play("death");
		}
		
		play_sound();
		
		//! Kill physics on object
		rigidbody.isKinematic = false;
		constantForce.force = new Vector3(0.0f, -2000.0f, 0.0f);
		
		//! Spin away from the center of the screen randomly.
		rigidbody.AddRelativeForce(new Vector3((m_transform.position.x < 384.0f ? 7500.0f : -7500.0f), 35000.0f, 0));
		
		rigidbody.AddTorque(new Vector3(0, 0, 900000.0f));
		
		//! Dont trigger collisions with dead enemies
		collider.isTrigger = true;
		
		m_is_dead = true;
		
		game_manager.current_level_manager.display_and_add_to_score(m_transform.position, constants.SCORE_TYPE.ENEMIES);
	}
	#region Jumping Path

	public bool init_intersection_points()
	{
		// make sure each path has three nodes.
		for(int i = 0; i != m_movement_paths.Count; ++i)
		{
			if(m_movement_paths[i].nodes.Count != 3)
			{
				return false;
			}
		}

		for(int i = 0; i != m_movement_paths.Count; ++i)
		{
			// add the path to enemy
			m_jump_path.Add(new worlds_common_ai_enemy_jump_path(m_movement_paths[i]));

			// initiate enemy collider
			m_jump_path[i].set_enemy_collider_error(gameObject.GetComponent<BoxCollider>());

			GameObject[] t_cannons = search_cannon_arround(m_movement_paths[i].center, CANNON_SEARCH_RADIUS);
			
			for(int j = 0; j != t_cannons.Length; ++j)
			{
				if(m_jump_path[i].add_cannon(t_cannons[j]))
				{
					// add the path also into cannon
					t_cannons[j].GetComponent<worlds_common_cannon>().add_enemy_path(m_jump_path[i]);
				}
			}
		}

		return true;
	}

	//! Search all cannon within the path's center distance using 2dX system
	private GameObject[] search_cannon_arround(Vector3 center, float search_radius = 3000.0f)
	{
		Collider[] t_colliders = Physics.OverlapSphere(center, search_radius);
		
		// pick out colliders with "cannon" tag and put it into gameobject list
		List<GameObject> t_cannons = new List <GameObject>();
		for(int i = 0; i != t_colliders.Length; ++i)
		{
			if(t_colliders[i].transform.gameObject.CompareTag("cannon"))
			{
				t_cannons.Add(t_colliders[i].gameObject);
			}
		}
		// return list in array format
		return t_cannons.ToArray();
	}

	public virtual void start_attack(){}
	
	protected virtual void finish_attack()
	{
		game_manager.world_audio_script.stop_sound_effect(channel_properties_attack);

		m_current_animation = animation_state.ATTACK_END;
		m_sprite.Play(ms_animation_names[(int)m_current_animation]);
	}

	#endregion
}
