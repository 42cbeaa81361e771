/*
 * Drives a flying enemy that bobs in place, picks one of its assigned paths starting or ending
 * near it, flies along that path, then turns to face the player and bobs again. When it dies it
 * falls under physics and throws three pieces. Start sets its tuning values and the endless bob
 * tween before base_start runs, and Update only passes control to base_update while is_active. A
 * path tween ends by easing the rotation back to zero and then calling move_complete, which
 * restarts the bob at the new height. Death kills every tween on the transform first, so both the
 * bob and any path movement stop.
 */
using UnityEngine;
using System.Collections.Generic;

public class world_4_common_script_ai_pink_baron : worlds_common_ai_enemy 
{
	#region vars
	
	// Pausing bool
	public bool is_pausing = false;	
	
	/// <summary>
	/// Duration in seconds of one leg of the ping-pong bob tween.
	/// </summary>
	const float BARON_BOB_SPEED = 1.5f;
	const float BARON_BOB_RANGE = 10;
	
	#endregion
	
	#region death_pieces
	//-----------------------------------------------------------------------------------------------------
	// Death pieces used on death.
	
	public Transform			m_prefab_death_piece;
	
	/// <summary>
	/// Spawn offsets from the baron's position, one per death piece; index i also pairs with
	/// m_death_pieces[i], m_sprites[i] and sprite name chop_death_piece_(i+1), so all three arrays
	/// need the same length.
	/// </summary>
	readonly Vector3[] 			m_death_pieces_start_positions =
	{
		new Vector3(5.0f, 34.0f, -22.0f),
		new Vector3(30.0f, 9.0f, -19.0f),
		new Vector3(40.0f, 9.0f, -19.0f)
	};

	private Transform[] 			m_death_pieces = new Transform[3];
	
	// Backup for the path tween
	[HideInInspector]
	public Vector3 path_tween_pos_backup;
	
	// Backup for the path tween
	[HideInInspector]
	public Vector3 path_tween_direction_backup;
	
	private tk2dSprite[] 			m_sprites = new tk2dSprite[3];	
	
	#endregion
	
	#region Update_methods
	
	void Start() 
	{
		// Tuning values are set before base_start is called; m_move_speed is seconds per unit of
		// path length, so a 500 unit path takes 0.9 seconds.
		MIN_X_DIST_FOR_VALID_PATH = 128.0f;
		IDLE_TIME = 0.75f;
		m_move_speed = 0.0018f;		
		
		// VG_NOTE - Run verticall bobbing animation
		GoTweenConfig idle_bob_parms = new GoTweenConfig()
			.localPosition(new Vector3(transform.localPosition.x, transform.localPosition.y + Random.Range(9.0f, 11.0f), transform.localPosition.z), false)
			.setIterations(-1, GoLoopType.PingPong)
			.setEaseType(GoEaseType.SineInOut);
		
		// The target is absolute, so the loop swings forever between the start height and a point
		// 9 to 11 units higher, taking 1.5 seconds each way.
		Go.to(transform, BARON_BOB_SPEED, idle_bob_parms);
		
		base_start();		
		
		// VG_NOTE - Set this up for the baron
		path_tween_pos_backup = transform.position;
		// The stored direction points along the negative local x axis.
		path_tween_direction_backup = -transform.right;		
	}
	
	void OnCollisionEnter(Collision collision_info)
	{
		handle_collision_enter(collision_info);
	}
		
	// Update is called once per frame
	void Update () 
	{
		if(is_active)
		{				
			base_update();
		}
	}
	
	public void OnPauseGame()
	{
		is_pausing = true;
	}
	
	public void OnResumeGame()
	{
		is_pausing = false;
	}
	
	#endregion
	
	#region Movement_methods
	
	// Called when queuing this enemies move
	protected override void start_tween_movement()
	{
		if( m_movement_paths.Count > 0 )
		{
			// Keep track of valid paths
			List<List<Vector3>> valid_paths = new List<List<Vector3>>();

			// Iterate through paths
			foreach(GoDummyPath pp in m_movement_paths )
			{
				if(pp == null)
				{
					debug_velvevio.log("Movement path count > 0 but path is not assigned (baron)", true, true, debug_velvevio.VELVEVIO_ERROR_TYPE.E_ENEMY);
				}
				else
				{
					// Paths with more than four nodes ignore their first and last node for the
					// endpoint checks, matching the length sum below; a 6 node path uses nodes 1
					// to 4.
					int start = 0;
					int end = pp.nodes.Count - 1;
					if(pp.nodes.Count > 4)
					{
						start++;
						end--;
					}						
				
					// VG_NOTE - This is added to make the baron always follow
					if(m_should_follow)
					{
						// Check if we have any valid paths. A valid path has the first node within the idle zone
				        // or has the end node within the idle zone, anything else causes a teleport and is
				        // not a valid path for the enemy.
				        
						Vector3 player_pos = game_manager.current_level_manager.player_object.transform.position;
				        // In follow mode the near end must be within MIN_X_DIST_FOR_VALID_PATH
				        // horizontally and 128 vertically of the sprite, and the far end's
				        // absolute y must lie between player y - 256 and player y + 640. With the
				        // player at y 100, a far end at y 500 passes.
				        if(Mathf.Abs(pp.nodes[start].x - m_sprite.transform.position.x ) <= MIN_X_DIST_FOR_VALID_PATH &&
				           Mathf.Abs(pp.nodes[start].y - m_sprite.transform.position.y) <= 128.0f &&
						   Mathf.Abs(pp.nodes[end].y) > player_pos.y - 128.0f * 2 && Mathf.Abs(pp.nodes[end].y) < player_pos.y + 128.0f * 5)
				        {
				            valid_paths.Add(pp.nodes);
				        }
				        else if(Mathf.Abs(pp.nodes[end].x - m_sprite.transform.position.x ) <= MIN_X_DIST_FOR_VALID_PATH &&
				                Mathf.Abs(pp.nodes[end].y - m_sprite.transform.position.y) <= 128.0f &&
						        Mathf.Abs(pp.nodes[start].y) > player_pos.y - 128.0f * 2 && Mathf.Abs(pp.nodes[start].y) < player_pos.y + 128.0f * 5)
				        {
				            // Reverse changes the path's own node list in place, so the path stays
				            // reversed for later calls.
				            pp.nodes.Reverse();
				            valid_paths.Add(pp.nodes);
				        }
					}
					else
					{
						// Without follow mode only the near end is checked against the sprite.
						if(Mathf.Abs(pp.nodes[start].x - m_sprite.transform.position.x ) <= MIN_X_DIST_FOR_VALID_PATH &&
					       Mathf.Abs(pp.nodes[start].y - m_sprite.transform.position.y) <= 128.0f)
					    {
					        valid_paths.Add(pp.nodes);
					    }
					    else if(Mathf.Abs(pp.nodes[end].x - m_sprite.transform.position.x ) <= MIN_X_DIST_FOR_VALID_PATH &&
					            Mathf.Abs(pp.nodes[end].y - m_sprite.transform.position.y) <= 128.0f)
					    {
					        pp.nodes.Reverse();
					        valid_paths.Add(pp.nodes);
					    }
					}
				}
			}
			
			// Any valid paths?
			if(valid_paths.Count > 0)
			{
				// Select one at random and setup the tween
				List<Vector3> path_nodes = valid_paths[ Random.Range(0, valid_paths.Count) ];
			
				int start = 0;
				int end = path_nodes.Count - 1;
				if(path_nodes.Count > 4)
				{
					start++;
					end--;
				}
				
				// The spline is built from every node, including any end nodes skipped in the
				// checks.
				GoSpline gsp = new GoSpline(path_nodes);
				
				// VG_NOTE - Baron facing handling
				
				if(player_script.transform.position.x < this.transform.position.x)
				{
					if(this.transform.localScale.x < 0)
					{
						flip_facing();
					}
				} else if(player_script.transform.position.x > this.transform.position.x)
				{
					if(this.transform.localScale.x > 0)
					{
						flip_facing();
					}
				}
				
				// Removes the bob tween and any other tween on the transform, so they do not fight
				// the path tween.
				Go.killAllTweensWithTarget(this.transform);
		    	// NextPathNode turns the baron along the path, so on completion the rotation is
		    	// eased back to zero over 0.2 seconds before move_complete runs.
		    	GoTweenConfig tween_config = new GoTweenConfig()
		    				.positionPath(gsp, false, GoLookAtType.NextPathNode)
		    				.onComplete((c) => 
						    {
							//VG_NOTE - Setup the tween for the sudden facing switch as a result of the flip facing popping the transform.
							Go.to(transform, 0.2f, new GoTweenConfig().localRotation(new Vector3(0, 0, 0))
							                      .onComplete((d) => 
						    	{
							  		move_complete();  
						   	 	}));
					   	})
		   				.setEaseType(GoEaseType.SineInOut);
		   				
				// Figure out the move time
				float path_length = 0;
				// Sums segment lengths from start to end; for nodes (0,0), (100,0) and (100,100)
				// the length is 200 and move_time is 0.36 seconds.
				for( int i = start; i < end; ++i )
				{
					path_length += Vector3.Distance(path_nodes[i], path_nodes[i + 1]);
				}
				float move_time = path_length * m_move_speed;
				
				Go.to( this.transform, move_time, tween_config );
			}
			else
			{
				// In follow mode, finding no valid path is normal, so the baron idles without
				// logging.
				if(!m_should_follow)
				{
					debug_velvevio.log("Enemy does not have any valid movement paths from this position.", true, true, debug_velvevio.VELVEVIO_ERROR_TYPE.E_ENEMY);
				}
				// Invalid paths, idle!
				m_current_animation = animation_state.IDLE;
				current_state = enemy_state.IDLE;
				
				m_sprite.Play( ms_animation_names[(int)m_current_animation] );
			}
		}
		else
		{
			// There are no paths assigned at all, so the baron idles.
			debug_velvevio.log("Enemy does not have any valid movement paths from this position.", true, true, debug_velvevio.VELVEVIO_ERROR_TYPE.E_ENEMY);
			// Error, no movement paths
				m_current_animation = animation_state.IDLE;
				current_state = enemy_state.IDLE;
				m_sprite.Play( ms_animation_names[(int)m_current_animation] );
		}		
	}

	protected override void move_complete()
	{
		// Clears any rotation left over from the path before the facing check.
		this.transform.eulerAngles = new Vector3(0, 0, 0);
		
		if(player_script.transform.position.x < this.transform.position.x)
		{
			if(this.transform.localScale.x < 0)
			{
				flip_facing();
			}
		} else if(player_script.transform.position.x > this.transform.position.x)
		{
			if(this.transform.localScale.x > 0)
			{
				flip_facing();
			}
		}
		
			m_current_animation = animation_state.MOVE_END;
			m_sprite.Play( ms_animation_names[(int)m_current_animation] );
			
			//VG_NOTE - Also update the idle bob to the new y position
			GoTweenConfig idle_bob_parms = new GoTweenConfig()
				.localPosition(new Vector3(transform.localPosition.x, transform.localPosition.y + Random.Range(9.0f, 11f), transform.localPosition.z), false)
				.setIterations(-1, GoLoopType.PingPong)
				.setEaseType(GoEaseType.SineInOut);
		
		    // The new bob is based on the position the path ended at.
		    Go.to(this.transform, BARON_BOB_SPEED, idle_bob_parms);
	}
	
	#endregion	
	
	#region Death_methods
	// Run death sequence
	public override void attempt_death_sequence()
	{
		// The m_is_dead guard makes repeat calls do nothing.
		if(!m_is_dead)
		{
			Go.killAllTweensWithTarget(this.transform);
			stop_ai();
			
			current_state = enemy_state.DEATH;
			
			// The animated sprite is looked up again here, and the null check below allows it to
			// be missing.
			m_sprite = this.GetComponent<tk2dAnimatedSprite>();
			m_current_animation = animation_state.DEATH;
			
			if(m_sprite != null)
			{
				// Display the correct death anim
				m_sprite.Stop();
				m_sprite.Play("death");
			}
	
			play_sound();

			// Hands the body over to physics: a constant downward force, an upward push whose x
			// sign depends on whether x is below 384, and a spin around z.
			this.rigidbody.isKinematic = false;
			this.constantForce.force = new Vector3(0.0f, -2000, 0.0f);

			this.rigidbody.AddRelativeForce(new Vector3(this.transform.position.x < 384.0f ? 7500 : -7500, 35000.0f, 0.0f));
			this.rigidbody.AddTorque(new Vector3(0.0f, 0.0f, 900000.0f));

			// Turn of collider
			this.collider.isTrigger = true;

			// Set before the score and the pieces, so the death runs only once.
			m_is_dead = true;

			game_manager.current_level_manager.display_and_add_to_score(this.transform.position, constants.SCORE_TYPE.ENEMIES);

			// VG_NOTE - Create particles for muse gibs
		
			for(int i = 0; i < m_death_pieces.Length; ++i)
			{
				// Gives each piece a roughly even chance of flying left or right, and the same
				// sign is used for its spin.
				int x_force = (Random.Range(0, 1000) < 500 ? 1 : -1);

				m_death_pieces[i] = GameObject.Instantiate(m_prefab_death_piece, 
			                                     this.transform.position + m_death_pieces_start_positions[i], 
			                                     Quaternion.identity) as Transform;
				m_death_pieces[i].rigidbody.AddForce(new Vector3(x_force * Random.Range(1400.0f, 3200.0f), Random.Range( 1500.0f, 2200.0f ), 0.0f), ForceMode.Impulse);
				m_death_pieces[i].rigidbody.AddTorque(0.0f, 0.0f, x_force * Random.Range(400.0f, 600.0f));

				m_sprites[i] = m_death_pieces[i].GetComponent<tk2dSprite>();
				// The pieces get sprites chop_death_piece_1 to chop_death_piece_3.
				m_sprites[i].SetSprite("chop_death_piece_" + (i + 1));
			}
		}
	}
	#endregion
	
	#region No_attack_methods	
	/// <summary>
	/// Left empty, so this enemy never attacks.
	/// </summary>
	public override void start_attack()
	{

	}
	
	#endregion	
}
