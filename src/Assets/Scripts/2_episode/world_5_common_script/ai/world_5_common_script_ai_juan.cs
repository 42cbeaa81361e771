/*
 * Drives a hovering enemy that bobs in place, picks weighted random actions, and teleports between
 * preset paths by fading out and back in. Its attack grabs the player's cannon, flips it upside
 * down and drops the player out. start_attack picks the target cannon and fires the first pulse.
 * Update fires more pulses and counts down phase 1, then flip_velvevio_cannon starts a per-frame
 * flip in Update that ends in tump_out_player. upright_cannon rights the cannon after a delay and
 * clean_up_cannon resets it. Movement is a chain of tween callbacks: start_tween_movement,
 * fade_away, do_the_move, fade_back, move_complete, then start_bobbing.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class world_5_common_script_ai_juan : worlds_common_ai_enemy
{
	// Timers
	private const float PHASE_1_TIME = 2f;
	/// <summary>
	/// Gap between pulses. Over the 2 second phase this gives about ten pulses from Update, plus
	/// the one fired in start_attack.
	/// </summary>
	private const float TRACTOR_BEAM_SPACING_TIMER = 0.2f;
	/// <summary>
	/// Serves as the duration of each leg of the bobbing tween, and Start also copies it into
	/// IDLE_TIME.
	/// </summary>
	private const float JUAN_BOB_SPEED = 1.5f;
	private const float JUAN_BOB_RANGE = 10f;

	// Timers
	private float m_attack_phase_1_timer	= 0f;

	// Flags
	private bool m_attack_phase_1_started	= false;

	// Data
	private Transform m_doomed_cannon_transform	= null;

	/// <summary>
	/// Set true when a flip starts. It is cleared in clean_up_cannon only when the cannon had a
	/// pending trigger exit to replay.
	/// </summary>
	[HideInInspector]
	public bool m_disable_autofire	= false;

	/// <summary>
	/// True from tump_out_player until upright_cannon's timer runs out. While true, Update calls
	/// upright_cannon every frame and OnTriggerExit will not stop this enemy.
	/// </summary>
	[HideInInspector]
	public bool m_cannon_upside_down;

	/// <summary>
	/// Seconds left before the flipped cannon is turned back. tump_out_player sets it to 0.8;
	/// attempt_death_sequence sets it to -1 so the cannon is righted at once.
	/// </summary>
	[HideInInspector]
	public float m_upside_down_timer;

	// Enumerations
	private enum animation_direction
	{
		IDLE		= 0,
		/// <summary>
		/// Chosen once per flip in Update. RIGHT is picked when the cannon's x is at or left of
		/// this enemy's x, LEFT otherwise.
		/// </summary>
		RIGHT		= 1,
		LEFT		= 2
	}

	/// <summary>
	/// Resting local position that the idle tween returns to before bobbing resumes. move_complete
	/// updates it after each teleport.
	/// </summary>
	private Vector3 m_start_local_position;
	private animation_direction m_animation_direction;
	/// <summary>
	/// Keeps the flip direction fixed for the whole animation, instead of being re-chosen every
	/// frame.
	/// </summary>
	private bool m_animation_in_progress;

	// Hard-coded values

	private readonly Vector3[] m_death_pieces_start_positions	= new Vector3[3] { new Vector3(-20f, 15f, -20f),
																								  new Vector3(0f, 40f, -20f),
																								  new Vector3(48f, 22f, -20f) };

	/// <summary>
	/// One slot per helmet piece, matched by index to m_death_pieces_start_positions.
	/// </summary>
	private Transform[] m_death_pieces			= new Transform[3];
	private tk2dSprite[] m_sprites				= new tk2dSprite[3];

	/// <summary>
	/// Counts down to the next pulse while attack phase 1 runs.
	/// </summary>
	float m_tractor_beam_timer					= 0f;
	bool m_is_flipping_cannon_now				= false;

	/// <summary>
	/// Destination node chosen by start_tween_movement and used after the fade-out. do_the_move
	/// places the enemy 25 units above end_y, and move_complete eases it down onto end_y.
	/// </summary>
	private float end_x;
	private float end_y;

	// Other variables
	private List<List<Vector3>> m_valid_paths	= new List<List<Vector3>>();

	// Uber glow fade in/out variables
	public float alpha
    {
		// Reads and writes only the sprite's alpha. fade_back tweens it by name, and Update
		// switches the collider on or off around a 0.25 threshold.
		get
		{
			return m_sprite.color.a;
		}
		set
		{
			m_sprite.color = new Color(m_sprite.color.r, m_sprite.color.g, m_sprite.color.b, value);
		}
	}

	/// <summary>
	/// The spawned copy must carry world_5_common_script_ai_juan_residual, because fade_away looks
	/// it up and tweens its alpha.
	/// </summary>
	public GameObject m_residual_prefab				= null;
	private GameObject m_residual					= null;
	private GoTweenConfig m_tween_config_fade_in	= null;
	private GoTweenConfig m_tween_config_fade_out	= null;

	// Juan Explode
	public Transform m_prefab_death_piece	= null;

	// Tractor Beam Pulse
	public GameObject m_prefab_pulse		= null;

	// The Start() function
	private void Start()
	{
		// With this value, an idle clip running longer than one bob leg lets decide_ai_action
		// choose again.
		IDLE_TIME = JUAN_BOB_SPEED;
		// Captured before bobbing starts, so the bob offset is not stored as the rest position.
		m_start_local_position = transform.localPosition;

		base_start();
		start_bobbing();
	}

	private void OnCollisionEnter( Collision collision_info )
	{
		handle_collision_enter( collision_info );
	}

	// Catches the edge case scenario where Juan's tweening can destroy the trigger collider
	//		before the code checks the OnTriggerExit function.
	protected override void OnTriggerExit( Collider collider )
	{
		// Cleared unconditionally, even when the enemy keeps running below.
		m_trigger_entered = false;
		
		// A following enemy, or one holding a cannon upside down, never stops when it leaves the
		// trigger.
		if ( !m_should_follow && !m_cannon_upside_down )
		{
			if ( collider.CompareTag( "obj_act" ) )
			{
				if ( transform.renderer != null )
				{
					if ( transform.renderer.isVisible == false )
					{
						stop_enemy();
					}
				}
			}
		}
	}

	// The Update() function
	private void Update()
	{

		if ( is_active == true )
		{
			// Extra safety net in case collider was disabled but alpha was forcibly returned to a visible state
			if ( base.collider.enabled == false && alpha > .25f )
			{
				base.collider.enabled = true;
			}
			else if ( base.collider.enabled == true && alpha <= .25f )
			{
				base.collider.enabled = false;
			}

			// With no cannon used yet, the target is the level's first cannon. Once the player
			// reaches a cannon tagged final_cannon, the target is cleared so pulses and the flip
			// do nothing. Any other cannon leaves the current target as it is.
			if ( m_player_script.m_last_attached_cannon == null )
			{
				m_doomed_cannon_transform = game_manager.current_level_manager.all_cannons[ 0 ].transform;
			}
			else
			{
				if ( m_player_script.m_last_attached_cannon.transform.gameObject.CompareTag( "final_cannon" ) == true )
				{
					m_doomed_cannon_transform = null;
				}
			}

			base_update();

			if ( m_cannon_upside_down == true )
			{
				upright_cannon();
			}

			// Phase 1 only counts down in the ATTACK state. Any other state resets it, so an
			// interrupted attack never reaches the flip.
			if ( m_attack_phase_1_started == true && m_current_state == enemy_state.ATTACK )
			{
				m_attack_phase_1_timer -= Time.deltaTime;
				m_tractor_beam_timer -= Time.deltaTime;
				if ( m_tractor_beam_timer < 0 )
				{
					make_crescent();
					m_tractor_beam_timer = TRACTOR_BEAM_SPACING_TIMER;
				}
				if( m_attack_phase_1_timer < 0 )
				{
					m_attack_phase_1_started = false;
					// Under autopilot the flip is skipped and the attack simply ends.
					if ( worlds_common_auto_pilot.sm_active == false )
					{
					    flip_velvevio_cannon();
					}
					else
					{
						finish_attack();
					}
				}
			}
			else
			{
				m_attack_phase_1_started = false;
				m_attack_phase_1_timer = 0.0f;
			}

			// Per-frame flip animation. The cannon and barrel colliders are switched off every
			// frame until upright_cannon turns them back on.
			if ( m_is_flipping_cannon_now == true && m_doomed_cannon_transform != null )
			{
				Transform t_pivot_transform = m_doomed_cannon_transform.Find ("pivot");
				Transform t_barrel_transform = t_pivot_transform.Find ("barrel");
				m_doomed_cannon_transform.collider.enabled = false;
				t_barrel_transform.collider.enabled = false;
				
				if( m_animation_in_progress == false )
				{
					if ( m_doomed_cannon_transform.position.x <= transform.position.x )
					{
						m_animation_in_progress = true;
						m_animation_direction = animation_direction.RIGHT;
					}
					else if ( m_doomed_cannon_transform.position.x > transform.position.x )
					{
						m_animation_in_progress = true;
						m_animation_direction = animation_direction.LEFT;
					}
				}
				
				if ( m_animation_direction == animation_direction.RIGHT )
				{
					// Each frame turns the cannon body 5.5 degrees downward until it sits in the
					// 177 to 183 window. From 0 the reported angle wraps to 354.5, then 349 and so
					// on. After 33 frames it is 360 - 181.5 = 178.5, which is inside the window.
					if ( m_doomed_cannon_transform.eulerAngles.z > 183.0f || m_doomed_cannon_transform.eulerAngles.z < 177.0f )
					{
						m_doomed_cannon_transform.eulerAngles = new Vector3 ( 0.0f, 0.0f, m_doomed_cannon_transform.eulerAngles.z - 5.5f );
					}
					
					// Brings the pivot back to 0 from whichever side is nearer. Above 180 it
					// climbs and snaps to 0 once past 360, so 350 goes to 355.5, then 361, then 0.
					// Below 180 it falls and clamps at 0.
					if ( t_pivot_transform.localEulerAngles.z > 0.51f )
					{
						float t_new_angle = 0.0f;
						if ( t_pivot_transform.localEulerAngles.z > 180.0f )
						{
							t_new_angle = t_pivot_transform.localEulerAngles.z + 5.5f;
						}
						else
						{
							t_new_angle = t_pivot_transform.localEulerAngles.z - 5.5f;
						}
						if ( t_new_angle > 360.0f )
						{
							t_new_angle = 0.0f;
						}
						else if ( t_new_angle < 0.0f )
						{
							t_new_angle = 0.0f;
						}
						t_pivot_transform.localEulerAngles = new Vector3 ( 0.0f, 0.0f, t_new_angle );
					}
					else if ( m_doomed_cannon_transform.eulerAngles.z > 177.0f && m_doomed_cannon_transform.eulerAngles.z < 183.0f )
					{
						if ( t_pivot_transform.localEulerAngles.z < 0.6f )
						{
							// Finished!
							m_is_flipping_cannon_now = false;
							m_animation_direction = animation_direction.IDLE;
							m_animation_in_progress = false;
							
							// Toss 'em outta
							tump_out_player();
						}
					}
				}
				else if ( m_animation_direction == animation_direction.LEFT )
				{
					// The LEFT flip turns the other way, adding 5.5 degrees per frame while below
					// 180. From 0 it takes 33 frames to reach 181.5, which passes the check for
					// more than 179 below.
					if ( m_doomed_cannon_transform.eulerAngles.z < 180.0f )
					{
						m_doomed_cannon_transform.eulerAngles = new Vector3 ( 0.0f, 0.0f, m_doomed_cannon_transform.eulerAngles.z + 5.5f );
					}
					
					if ( t_pivot_transform.localEulerAngles.z > 0.51f )
					{
						float t_new_angle = 0.0f;
						if ( t_pivot_transform.localEulerAngles.z > 180.0f )
						{
							t_new_angle = t_pivot_transform.localEulerAngles.z + 5.5f;
						}
						else
						{
							t_new_angle = t_pivot_transform.localEulerAngles.z - 5.5f;
						}
						if ( t_new_angle > 360.0f )
						{
							t_new_angle = 0.0f;
						}
						else if ( t_new_angle < 0.0f )
						{
							t_new_angle = 0.0f;
						}
						t_pivot_transform.localEulerAngles = new Vector3 ( 0.0f, 0.0f, t_new_angle );
					}
					else if ( m_doomed_cannon_transform.eulerAngles.z > 179.0f )
					{
						if ( t_pivot_transform.localEulerAngles.z < 0.6f )
						{
							// Finished!
							m_is_flipping_cannon_now = false;
							m_animation_direction = animation_direction.IDLE;
							m_animation_in_progress = false;

							// Toss 'em outta
							tump_out_player();
						}
					}
				}

				// If the player dies mid-flip, the animation is abandoned and the cannon still
				// goes through tump_out_player.
				if ( m_player_script.m_current_player_state == worlds_common_player.player_state.DEAD )
				{
					m_is_flipping_cannon_now = false;
					m_animation_direction = animation_direction.IDLE;
					m_animation_in_progress = false;
						
					tump_out_player();
				}
			}
		}
	}
	
	// The start_attack() function
	public override void start_attack()
	{
		// Targets the last cannon the player used, or else the level's first cannon. This is the
		// same choice decide_ai_action made for PRE_ATTACK.
		m_doomed_cannon_transform = m_player_script.m_last_attached_cannon != null ? m_player_script.m_last_attached_cannon.transform : game_manager.current_level_manager.all_cannons[ 0 ].transform;

		// Turns to face the cannon, so make_crescent aims its pulses from the correct side.
		if ( transform.position.x > m_doomed_cannon_transform.position.x && facing_direction == constants.DIRECTION.RIGHT )
		{
			flip_facing ();
		}
		else if ( transform.position.x < m_doomed_cannon_transform.position.x && facing_direction == constants.DIRECTION.LEFT )
		{
			flip_facing ();
		}
		// The first pulse fires at once. Update then fires the rest every 0.2 seconds and counts
		// the 2 second phase down.
		make_crescent();

		m_attack_phase_1_started = true;
		m_attack_phase_1_timer = PHASE_1_TIME;
		m_tractor_beam_timer = TRACTOR_BEAM_SPACING_TIMER;

		// clean_up_cannon clears this again once the cannon has been righted.
		m_doomed_cannon_transform.GetComponent<worlds_common_cannon>().m_is_doomed = true;
	}

	private void upright_cannon()
	{
		if( m_doomed_cannon_transform != null )
		{
			Transform t_pivot_transform = m_doomed_cannon_transform.Find ("pivot");
			Transform t_barrel_transform = t_pivot_transform.Find ("barrel");

			worlds_common_cannon t_cannon = m_doomed_cannon_transform.GetComponent<worlds_common_cannon>();

			// Counts down only while a cannon is set. When the timer runs out, the cannon tweens
			// back upright over 0.9 seconds and then calls clean_up_cannon. m_cannon_upside_down
			// is cleared in the same frame, so Update triggers this only once.
			m_upside_down_timer -= Time.deltaTime;
			if ( m_upside_down_timer < 0.0f )
			{
				Go.to( m_doomed_cannon_transform, 0.9f, new GoTweenConfig()
					.localRotation( new Vector3(0.0f, 0.0f, 0.0f), false )
					.setEaseType( GoEaseType.BackOut )
					.onComplete( c => { clean_up_cannon(); } ) );
				// Prepares the pivot angle restore first, then applies it. The restore itself is
				// handled by the cannon.
				t_cannon.prepare_restore_for_pivot_angle();
				t_cannon.restore_pivot_angle();
				m_cannon_upside_down = false;

				m_doomed_cannon_transform.collider.enabled = true;
				t_barrel_transform.collider.enabled = true;
			}
		}
	}
	
	// The decide_ai_action() function
	protected override void decide_ai_action()
	{
		// Read before any flip_facing call, so the decision below uses the state as it was at
		// frame start.
		bool is_currently_playing = m_sprite.Playing;

		// Don't maintain facing, rotate away from the player!
		if ( !m_maintain_facing )
		{
			float t_player_x_position;
			// When the player rides a cannon, the enemy faces the cannon's position rather than
			// the player object's.
			if ( game_manager.current_level_manager.player_object.GetComponent<worlds_common_player>().attached_cannon != null )
			{
				t_player_x_position = game_manager.current_level_manager.player_object.GetComponent<worlds_common_player>().attached_cannon.transform.position.x;
			}
			else
				t_player_x_position = game_manager.current_level_manager.player_object.transform.position.x;

			if ( m_sprite.transform.position.x > t_player_x_position && facing_direction == constants.DIRECTION.RIGHT )
			{
				flip_facing();
			}
			else if ( m_sprite.transform.position.x < t_player_x_position && facing_direction == constants.DIRECTION.LEFT )
			{
				flip_facing();
			}
		}
		
		// A new action is chosen only when the current clip has stopped, or when the idle clip has
		// played longer than IDLE_TIME.
		if ( is_currently_playing == false || ( m_current_state == enemy_state.IDLE && m_sprite.ClipTimeSeconds > IDLE_TIME ) )
		{
			if ( game_manager.current_level_manager.player_script.get_player_state() == worlds_common_player.player_state.DEAD )
			{
				m_current_animation = animation_state.PRE_DANCE;
				m_current_state = enemy_state.PRE_DANCE;
				
				tk2dSpriteAnimationClip t_anim_clip = m_sprite.GetClipByName( ms_animation_names[( int )m_current_animation] );
				// If there is no pre-dance clip, the enemy falls back to idle and returns to its
				// rest position before bobbing again.
				if ( t_anim_clip == null )
				{
					m_current_animation = animation_state.IDLE;
					m_current_state = enemy_state.IDLE;
					
					GoTweenConfig t_go_tween_config = new GoTweenConfig();
					t_go_tween_config.localPosition( m_start_local_position, false );
					t_go_tween_config.setIterations( 1 );
					t_go_tween_config.setEaseType( GoEaseType.SineInOut );
					t_go_tween_config.onComplete( c => 
					                             {
						start_bobbing();
					} );
					
					Go.to( transform, 0.75f, t_go_tween_config );
				}
				m_sprite.Play( ms_animation_names[( int )m_current_animation] );
			}
			else
			{
				// We're too far away for other behaviors.
				if ( m_should_follow == true && 
				    ( transform.position.y < game_manager.current_level_manager.player_object.transform.position.y - 256.0f ||
				 transform.position.y > game_manager.current_level_manager.player_object.transform.position.y + 384.0f + 256.0f )
				    )
				{
					// The allowed band runs from 256 units below the player to 640 units above.
					// Outside it, a following enemy goes straight to a move.
					m_current_animation = animation_state.PRE_MOVE;
					m_wait_state = wait_state.PRE_WAIT;
					m_current_state = enemy_state.PRE_MOVE;
					
					m_sprite.Play( ms_animation_names[( int )m_current_animation] );
				}
				else
				{
					// A roll in 0 to 100 is split into bands by the weights. Example: attack 20,
					// taunt 10, move 30, dance 10. Then 0 to 20 is attack (only on screen and
					// without autopilot), 20 to 30 is taunt, 30 to 60 is move, 60 to 70 is dance,
					// and the rest is idle. An on-screen roll of 15 under autopilot falls into
					// taunt.
					float t_rand = UnityEngine.Random.Range( 0.0f, 100.0f );
					bool t_is_on_screen = is_on_screen();

					if ( t_is_on_screen == true && worlds_common_auto_pilot.sm_active == false && t_rand < m_attack_weight )
					{
						// attack
						m_current_animation = animation_state.PRE_ATTACK;
						m_current_state = enemy_state.PRE_ATTACK;
						
						m_sprite.Play( ms_animation_names[( int )m_current_animation] );
						
						m_doomed_cannon_transform = m_player_script.m_last_attached_cannon != null ? m_player_script.m_last_attached_cannon.transform : game_manager.current_level_manager.all_cannons[ 0 ].transform;
						// Keeps the targeted cannon from auto-aiming while the attack plays out.
						m_doomed_cannon_transform.GetComponent<worlds_common_cannon>().m_force_autotarget_off = true;
					}
					else if ( t_is_on_screen == true && t_rand < m_attack_weight + m_taunt_weight )
					{
						// taunt
						m_current_animation = animation_state.TAUNT;
						m_current_state = enemy_state.TAUNT;
						
						m_sprite.Play( ms_animation_names[( int )m_current_animation] );
					}
					else if ( t_rand < ( m_attack_weight + m_taunt_weight + m_move_weight ) && t_rand >= ( m_attack_weight + m_taunt_weight ) )
					{
						// move
						if ( find_a_valid_path() == true )
						{
							m_current_animation = animation_state.PRE_MOVE;
							m_wait_state = wait_state.PRE_WAIT;
							m_current_state = enemy_state.PRE_MOVE;
							
							m_sprite.Play( ms_animation_names[( int )m_current_animation] );
							// Lifts the enemy 25 units during the pre-move clip.
							Go.to( transform, 0.7917f, new GoTweenConfig().position( new Vector3( transform.position.x, transform.position.y + 25.0f, transform.position.z ), false ) );
						}
					}
					else if ( t_is_on_screen == true && t_rand < ( m_attack_weight + m_taunt_weight + m_move_weight + m_dance_weight ) )
					{
						// dance
						m_current_animation = animation_state.PRE_DANCE; 
						m_current_state = enemy_state.PRE_DANCE;
						
						m_sprite.Play( ms_animation_names[( int )m_current_animation] );
					}
					else
					{
						// idle
						m_current_animation = animation_state.IDLE;
						m_current_state = enemy_state.IDLE;
						
						m_sprite.Play( ms_animation_names[( int )m_current_animation] );
						
						// Eases back to the rest position over 0.75 seconds, then restarts the
						// endless bob.
						GoTweenConfig t_go_tween_config = new GoTweenConfig();
						t_go_tween_config.localPosition( m_start_local_position, false );
						t_go_tween_config.setIterations( 1 );
						t_go_tween_config.setEaseType( GoEaseType.SineInOut );
						t_go_tween_config.onComplete( c => 
						                             {
							start_bobbing();
						} );
						
						Go.to( transform, 0.75f, t_go_tween_config );
					}
				}
			}
		}
	}// end of decide_ai_action()

	// This function moves Juan
	protected override void start_tween_movement()
	{
		// Path selection is repeated here because the position may have changed since
		// decide_ai_action checked it.
		if ( m_movement_paths.Count > 0 )
		{
			if ( find_a_valid_path() )
			{
				// Stops the bobbing tween so it does not fight the teleport.
				Go.killAllTweensWithTarget( transform );
				List<Vector3> t_random_movement = m_valid_paths[ UnityEngine.Random.Range( 0, m_valid_paths.Count ) ];
				
				// Paths longer than 4 nodes use their second and second-to-last nodes as
				// endpoints, matching find_a_valid_path.
				int t_actual_index_start = 0;
				int t_actual_index_end = t_random_movement.Count - 1;
				if ( t_random_movement.Count > 4 )
				{
					t_actual_index_start += 1;
					t_actual_index_end -= 1;
				}
				
				// Decide start/end positions based upon player position
				if ( Mathf.Abs( t_random_movement[ t_actual_index_start ].x - m_sprite.transform.position.x) <= MIN_X_DIST_FOR_VALID_PATH &&
				   Mathf.Abs( t_random_movement[ t_actual_index_start ].y - m_sprite.transform.position.y) <= 128.0f )
				{
					end_x = t_random_movement[ t_actual_index_end ].x;
					end_y = t_random_movement[ t_actual_index_end ].y;
				}
				else
				{
					end_x = t_random_movement[ t_actual_index_start ].x;
					end_y = t_random_movement[ t_actual_index_start ].y;
				}
				
				fade_away();
			}
			else
			{
				if ( m_should_follow == false )
				{
					debug_velvevio.log( "Enemy does not have any valid movement paths from this position.", true );
				}
				m_current_animation = animation_state.IDLE;
				current_state = enemy_state.IDLE;
				m_sprite.Play( ms_animation_names[( int )m_current_animation] );
			}
		}
		else
		{
			debug_velvevio.log( "Enemy does not have any valid movement paths from this position.", true );
			m_current_animation = animation_state.IDLE;
			current_state = enemy_state.IDLE;
			m_sprite.Play( ms_animation_names[( int )m_current_animation] );
		}
	}
	
	// The find_a_valid_path() function
	private bool find_a_valid_path()
	{
		// Rebuilt on every call. It holds the paths' own node lists, which start_tween_movement
		// picks from at random.
		m_valid_paths.Clear();
		
		if ( m_movement_paths.Count > 0 )
		{
			foreach ( GoDummyPath t_path in m_movement_paths )
			{
				// Unassigned entries are logged and skipped, so a list holding only nulls returns
				// false.
				if ( t_path == null )
				{
					debug_velvevio.log( "Movement path count > 0 but path is not assigned", true );
					continue;
				}
				
				int t_actual_index_start = 0;
				int t_actual_index_end = t_path.nodes.Count - 1;
				if ( t_path.nodes.Count > 4 )
				{
					t_actual_index_start += 1;
					t_actual_index_end -= 1;
				}
				
				// A following enemy also requires the far endpoint's height to lie inside the band
				// around the player used in decide_ai_action.
				if ( m_should_follow == true )
				{
					Vector3 t_player_pos = game_manager.current_level_manager.player_object.transform.position;
					
					if ( Mathf.Abs( t_path.nodes[ t_actual_index_start ].x - m_sprite.transform.position.x) <= MIN_X_DIST_FOR_VALID_PATH &&
					    Mathf.Abs( t_path.nodes[ t_actual_index_start ].y - m_sprite.transform.position.y) <= 128.0f &&
					    Mathf.Abs( t_path.nodes[ t_actual_index_end ].y ) > ( t_player_pos.y - 256.0f ) &&
					    Mathf.Abs( t_path.nodes[ t_actual_index_end ].y ) < ( t_player_pos.y + 384.0f + 256.0f ) 
					    )
					{
						m_valid_paths.Add( t_path.nodes );
					}
					else if ( Mathf.Abs( t_path.nodes[ t_actual_index_end ].x - m_sprite.transform.position.x) <= MIN_X_DIST_FOR_VALID_PATH &&
					         Mathf.Abs( t_path.nodes[ t_actual_index_end ].y - m_sprite.transform.position.y) <= 128.0f &&
					         Mathf.Abs( t_path.nodes[ t_actual_index_start ].y ) > ( t_player_pos.y - 256.0f ) &&
					         Mathf.Abs( t_path.nodes[ t_actual_index_start ].y ) < ( t_player_pos.y + 384.0f + 256.0f ) 
					         )
					{
						m_valid_paths.Add( t_path.nodes );
					}
				}
				else
				{
					if ( Mathf.Abs( t_path.nodes[ t_actual_index_start ].x - m_sprite.transform.position.x) <= MIN_X_DIST_FOR_VALID_PATH &&
					    Mathf.Abs( t_path.nodes[ t_actual_index_start ].y - m_sprite.transform.position.y) <= 128.0f )
					{
						m_valid_paths.Add( t_path.nodes );
					}
					else if ( Mathf.Abs( t_path.nodes[ t_actual_index_end ].x - m_sprite.transform.position.x) <= MIN_X_DIST_FOR_VALID_PATH &&
					    Mathf.Abs( t_path.nodes[ t_actual_index_end ].y - m_sprite.transform.position.y) <= 128.0f  )
					{
						m_valid_paths.Add( t_path.nodes );
					}
				}
			}
			
			if ( m_valid_paths.Count > 0 )
			{
				return true;
			}
			
			// Else, we didn't find a valid path.
			return false;
		}
		
		return false;
	}
	
	// Call this function when Juan wants to fade away.
	private void fade_away()
	{
		// Leaves a copy behind at the current spot, and makes the enemy invisible and untouchable
		// at once. The copy fades over 0.6 seconds, then the move runs and the copy is destroyed.
		m_residual = Instantiate( m_residual_prefab, transform.position, Quaternion.identity ) as GameObject;
		world_5_common_script_ai_juan_residual residual_script = m_residual.GetComponent< world_5_common_script_ai_juan_residual >();
		residual_script.transform.localScale = transform.localScale;
		m_sprite.color = new Color( m_sprite.color.r, m_sprite.color.g, m_sprite.color.b, 0.0f);
		collider.enabled = false;
		
		Go.to( residual_script, 0.6f, new GoTweenConfig().floatProp("alpha", 0f, false).onComplete( c => { do_the_move(); residual_script.destroy_residual_image(); } ) );
	}
	
	private void do_the_move()
	{
		// Move us to the final position
		if ( !m_is_dead )
		{
			// Appears 25 units above the destination, and move_complete later settles it down.
			transform.position = new Vector3( end_x, end_y + 25.0f, -20.0f );
			
			if ( m_sprite.transform.position.x > game_manager.current_level_manager.player_object.transform.position.x && facing_direction == constants.DIRECTION.RIGHT )
			{
				flip_facing();
			}
			else if ( m_sprite.transform.position.x < game_manager.current_level_manager.player_object.transform.position.x && facing_direction == constants.DIRECTION.LEFT )
			{
				flip_facing();
			}
			
			fade_back();
		}
	}
	
	// Call this function once we've already moved.
	private void fade_back()
	{
		// A death during the fade stops the chain here, so move_complete never runs.
		if ( !m_is_dead )
		{
			// Fades alpha back to 1 over 0.6 seconds. Update turns the collider back on once alpha
			// passes 0.25.
			Go.to( this, 0.6f, new GoTweenConfig().floatProp("alpha", 1f, false).onComplete( c => { move_complete(); } ) );
		}
	}
	
	// The move_complete() function
	protected override void move_complete()
	{
		if ( !m_is_dead )
		{
			// Make sure we're facing the right 
			if ( m_sprite.transform.position.x > game_manager.current_level_manager.player_object.transform.position.x && facing_direction == constants.DIRECTION.RIGHT )
			{
				flip_facing();
			}
			else if ( m_sprite.transform.position.x < game_manager.current_level_manager.player_object.transform.position.x && facing_direction == constants.DIRECTION.LEFT )
			{
				flip_facing();
			}

			// Update local position so bobbing starts after move is finished
			m_start_local_position = transform.localPosition;

			// Play the end animation
			m_current_animation = animation_state.MOVE_END;
			m_sprite.Play( ms_animation_names[( int )m_current_animation] );
			
			// After duration seconds, go back to idle state.
			GoTweenConfig t_go_tween_config = new GoTweenConfig();
			// Drops the last 25 units onto end_y over 0.25 seconds, then starts bobbing from the
			// new rest position.
			t_go_tween_config.position( new Vector3( transform.position.x, end_y, transform.position.z ), false );
			Go.to( transform, 0.25f, t_go_tween_config ).setOnCompleteHandler( c => 
			                                                                  {
				start_bobbing();
			} );
		}
	}

	// The attempt_death_sequence() function
	public override void attempt_death_sequence()
	{
		// The negative timer makes upright_cannon right any targeted cannon immediately and
		// restore its pivot.
		m_upside_down_timer = -1.0f;
		m_is_flipping_cannon_now = false;
		upright_cannon();
		
		// Physics, sound and score run only on the first call. The helmet-piece loop below sits
		// outside this check.
		if ( m_is_dead == false )
		{
			Go.killAllTweensWithTarget( transform );
			stop_ai();
			current_state = enemy_state.DEATH;
			
			m_sprite = GetComponent<tk2dAnimatedSprite>();
			m_current_animation = animation_state.DEATH;
			
			if( m_sprite != null )
			{
				m_sprite.Stop();
				m_sprite.Play ("death" );
			}
			
			play_sound();
			
			rigidbody.isKinematic = false;
			constantForce.force = new Vector3(0, -2000, 0);
			// An enemy left of x 384 is pushed right, and one at or right of it is pushed left.
			rigidbody.AddRelativeForce(new Vector3((transform.position.x < 384.0f) ? 7500 : -7500, 35000, 0));
			rigidbody.AddTorque(new Vector3( 0, 0, 900000 ));
			
			collider.isTrigger = true; // Grabbing the player by his drill causes problems, need to find better way
			
			m_is_dead = true;
			
			game_manager.current_level_manager.display_and_add_to_score( transform.position, constants.SCORE_TYPE.ENEMIES );
		}
		
		for ( int t_index = 0; t_index < m_death_pieces.Length; ++ t_index )
		{
			// Each piece gets an even chance to fly left or right, with spin in the same
			// direction.
			int t_x_multiplier = UnityEngine.Random.Range( 0, 1000 ) < 500 ? 1 : -1;

			m_death_pieces[ t_index ] = Instantiate( m_prefab_death_piece, transform.position + m_death_pieces_start_positions[ t_index ], Quaternion.identity ) as Transform;
			m_death_pieces[ t_index ].rigidbody.AddForce( new Vector3( t_x_multiplier * UnityEngine.Random.Range( 1400.0f, 3200.0f ), UnityEngine.Random.Range( 1500.0f, 2200.0f ), 0.0f ), ForceMode.Impulse );
			m_death_pieces[ t_index ].rigidbody.AddTorque( 0.0f, 0.0f, t_x_multiplier * UnityEngine.Random.Range( 400.0f, 600.0f ) );

			m_sprites[ t_index ] = m_death_pieces[ t_index ].GetComponent<tk2dSprite>();
			// Index 0 gets sprite juan_helmet_01, index 2 gets juan_helmet_03.
			m_sprites[ t_index ].SetSprite( "juan_helmet_0" + ( t_index + 1 ) );
		}
	}

	private void flip_velvevio_cannon()
	{
		m_disable_autofire = true;
		// Stops the cannon and traps the player in it before the per-frame flip starts in Update.
		m_doomed_cannon_transform.GetComponent<worlds_common_cannon>().stop_rotating();
		m_doomed_cannon_transform.GetComponent<worlds_common_cannon>().m_trap_player = true;

		Transform t_pivot_transform = m_doomed_cannon_transform.Find ("pivot");
		Transform t_barrel_transform = t_pivot_transform.Find ("barrel");
		// Removes any running cannon tweens so they do not fight the flip in Update.
		Go.killAllTweensWithTarget( m_doomed_cannon_transform );
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<worlds_common_camera>().lock_camera( false, 0.3f );

		m_is_flipping_cannon_now = true;
		m_doomed_cannon_transform.collider.enabled = false;
		t_barrel_transform.collider.enabled = false;

		// Juan flipping your cannon upside-down!
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		// Sends an analytics event with the world, level, an effect value and the index of the
		// player's last cannon. IndexOf gives -1 if that cannon is not in the list.
		parameters.Add(constants.FLURRY_PARAM_VALUES[0], ((int)game_manager.get_current_world()).ToString());
		parameters.Add(constants.FLURRY_PARAM_VALUES[1], ((int)game_manager.get_current_level()).ToString());
		parameters.Add(constants.FLURRY_PARAM_VALUES[9], constants.FLURRY_EFFECT_FROM_GAMEPLAY_VALUES[4]);
		parameters.Add(constants.FLURRY_PARAM_VALUES[2], game_manager.current_level_manager.all_cannons.IndexOf(game_manager.current_level_manager.player_script.m_last_attached_cannon).ToString());

		Apsalar.SendEvent(parameters, constants.FLURRY_EVENT_VALUES[4]);
	}

	private void tump_out_player()
	{
		worlds_common_cannon t_cannon = m_doomed_cannon_transform.GetComponent<worlds_common_cannon>();

		m_cannon_upside_down = true;
		// The cannon stays upside down for 0.8 seconds before upright_cannon turns it back.
		m_upside_down_timer = 0.8f;

		// Drops the player only if they are still riding this cannon.
		if ( m_player_script.attached_cannon != null &&
		    m_player_script.attached_cannon == t_cannon )
		{
            m_player_script.fall_from_cannon();
		}

		t_cannon.stop_rotating();

		finish_attack();
	}

	private void clean_up_cannon()
	{
		worlds_common_cannon t_cannon = m_doomed_cannon_transform.GetComponent<worlds_common_cannon>();

		// Replays a trigger exit that the cannon stored, and only then clears m_disable_autofire.
		if ( t_cannon.m_should_trigger_exit == true )
		{
			t_cannon.OnTriggerExit( t_cannon.m_stored_collider );
			m_disable_autofire = false;
		}

		t_cannon.m_trap_player = false;
		t_cannon.m_force_autotarget_off = false;
		t_cannon.m_is_doomed = false;

		// Restarts the cannon's rotation tween toward its left angle, so it resumes turning after
		// the flip.
		worlds_common_cannon t_cannon2 = m_doomed_cannon_transform.GetComponent<worlds_common_cannon>();
		if ( t_cannon2.m_rotation_tween != null )
		{
			t_cannon2.m_rotation_tween.goTo( t_cannon2.m_cannon_rotation_speed * t_cannon2.m_left_rotate_angle );
		}
	}

	private void make_crescent()
	{
		if ( m_doomed_cannon_transform == null )
		{
			return;
		}

		GameObject t_pulse;

		Transform t_pivot_transform = transform.Find ("pivot");

		// Resetting the pivot first makes its right axis world +x, so the angle below is measured
		// from a fixed reference.
		t_pivot_transform.eulerAngles = new Vector3 ( 0.0f, 0.0f, 0.0f );
		Vector3 t_position = m_doomed_cannon_transform.position - t_pivot_transform.position;

		float t_rotation = 0f;

		// Vector3.Angle is unsigned, so the sign comes from facing and height. Facing right with
		// the cannon 45 degrees up and to the right, the angle is 45. The facing branch makes it
		// -45, and the above check flips it back to 45.
		if ( facing_direction == constants.DIRECTION.LEFT )
		{
			t_rotation = Vector3.Angle( t_position, -t_pivot_transform.right );
		}
		else
		{
			t_rotation = -Vector3.Angle( t_pivot_transform.right, t_position );
		}

		if ( m_doomed_cannon_transform.position.y > t_pivot_transform.position.y )
		{
			t_rotation = -t_rotation;
		}
		t_pivot_transform.eulerAngles = new Vector3( t_pivot_transform.eulerAngles.x, t_pivot_transform.eulerAngles.y, t_rotation );

		// The pulse is spawned aimed along the pivot, is told which cannon it targets, and is
		// scaled to a quarter of this enemy's size.
		t_pulse = Instantiate( m_prefab_pulse, t_pivot_transform.position, t_pivot_transform.rotation ) as GameObject;
		t_pulse.GetComponent<world_5_common_script_ai_juan_pulse>().m_doomed_cannon_transform = m_doomed_cannon_transform;
		t_pulse.transform.localScale = new Vector3 ( transform.localScale.x * 0.25f, transform.localScale.y * 0.25f, 1.0f );
	}

	private void start_bobbing()
	{
		GoTweenConfig t_go_tween_config = new GoTweenConfig();
		// Bobs 9 to 11 units above the current spot, ping-ponging forever with 1.5 second legs.
		// Tweens killed elsewhere are what stop it.
		t_go_tween_config.localPosition( new Vector3( transform.localPosition.x, transform.localPosition.y + UnityEngine.Random.Range(9.0f, 11.0f), transform.localPosition.z ), false );
		t_go_tween_config.setIterations( -1, GoLoopType.PingPong );
		t_go_tween_config.setEaseType( GoEaseType.SineInOut );
		
		Go.to( transform, JUAN_BOB_SPEED, t_go_tween_config );
	}
}
