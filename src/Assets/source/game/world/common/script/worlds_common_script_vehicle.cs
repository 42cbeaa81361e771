/*
 * Drives a mining cart or ski lift that carries the player along a moving group's path. Start
 * reads the vehicle kind and the owning moving group from the object's tag, then builds the cart's
 * crash as three chained tweens: m_reverse knocks the cart off its path, m_wheels_fall flings the
 * wheels loose, and m_tween_config_fade_out fades the cart, restores its saved pose and restarts
 * the group. Update spins cart wheels from the last frame's movement and sways lifts back and
 * forth; m_last_position holds that previous position, which get_speed_y also reads. Attaching the
 * player can start a waiting group, and the shared reset action later returns it to waiting.
 */
using UnityEngine;



public class worlds_common_script_vehicle : worlds_common_script_vehicle_base
{
	private readonly Vector3 WHEEL_ROTATION_SPEED = new Vector3(0, 0, 8);
	/// <summary>
	/// Local offset for the attached player, indexed by (int)m_vehicle_type, so the entry order
	/// must follow that enum.
	/// </summary>
	private readonly Vector3[] player_vehicle_offset = new Vector3[]{new Vector3(1.5f, 16.0f, 1.0f), new Vector3(0f, -85.0f, -0.05f)};
	/// <summary>
	/// Sway limits in degrees and per-frame angle steps; with the player aboard, a lift swings less
	/// and more slowly than when empty.
	/// </summary>
	public float SKI_LIFT_ROTATE_ANGLE_EMPTY = 8f;
	public float SKI_LIFT_ROTATE_ANGLE_PLAYER = 4f;
	public float SKI_LIFT_ROTATE_SPEED_EMPTY = 0.4f;
	public float SKI_LIST_ROTATE_SPEED_PLAER = 0.2f;

	/// <summary>
	/// Position at the end of the previous Update, used for wheel direction and vertical speed.
	/// </summary>
	private Vector3 m_last_position = new Vector3(0.0f, 0.0f, 0.0f);
	
	private Transform m_wheel_left;
	private Transform m_wheel_right;
	
	private GoTweenConfig m_tween_config_position;
	
	/// <summary>
	/// Rigidbody settings saved before the crash and restored when the fade-out completes.
	/// </summary>
	private bool kinematic_backup;
	private bool gravity_backup;
	
	private bool m_is_on_screen = false;
	
	/// <summary>
	/// Current sway angle, in degrees, applied around z to the lift's parent.
	/// </summary>
	private float rotate_angle = 0f;

	private float m_sprite_hlaf_size;
	private bool rotate_right =true;

	/// <summary>
	/// Cart pose and wheel positions captured at start so the crash can be undone.
	/// </summary>
	private Vector3 pos_backup;
	private Vector3 left_backup;
	private Vector3 right_backup;

	private BoxCollider m_box;
	private Quaternion rot_backup;

	private GoTweenConfig m_tween_config_fade_out;
	private GoTweenConfig m_wheels_fall;

	private GoTweenConfig m_reverse;
#region properties

	public float force_value = 300.0f;
#endregion

	public override void OnBecameVisible()
	{
	}

	public override void OnBecameInvisible()
	{
	}

	protected override void Start()
	{
		base.Start();
		// Half the renderer height, passed as a margin to the on-screen sound check.
		m_sprite_hlaf_size = renderer.bounds.size.y /2;

		switch(m_transform.tag)
		{
		case "mining_cart":
			
			m_vehicle_type = vehicle_type.MINING_CART;
			m_wheel_left = m_transform.FindChild("wheel_left");
			m_wheel_right = m_transform.FindChild("wheel_right");
			
			// Carts sit two levels below their moving group and lifts three, so the hierarchy must
			// match this depth.
			m_moving_object_script = m_transform.parent.parent.GetComponent<worlds_common_script_moving_group>();

			m_box = GetComponent<BoxCollider>();
			break;

		case "ski_lift":
			
			m_vehicle_type = vehicle_type.SKI_LIFT;
			
			m_moving_object_script = m_transform.parent.parent.parent.GetComponent<worlds_common_script_moving_group>();
			
			break;
			
		default:
			
			break;
		}

		m_last_position = m_transform.position;

		// Runs after the switch because the crash setup reads the wheel transforms and box
		// collider found there.
		DeathAnimieInit ();
	}

	protected override void DeathAnimieInit ()
	{
		if (gameObject.CompareTag("mining_cart"))
		{
			pos_backup = m_transform.localPosition;
			rot_backup = m_transform.localRotation;
			left_backup = m_wheel_left.localPosition;
			right_backup = m_wheel_right.localPosition;

			m_tween_config_fade_out = new GoTweenConfig ()
					.floatProp ("alpha", 0.0f, false)
					.onComplete ( c => 
					             {
						// Restores opacity, physics flags, pose and wheels. The wheel rigidbodies
						// added in m_wheels_fall are removed first, so the wheels follow the cart
						// again before the group resumes.
						alpha = 1.0f;
						rigidbody.isKinematic = kinematic_backup;
						rigidbody.useGravity = gravity_backup;
						
						transform.localPosition = pos_backup;
						transform.localRotation = rot_backup;

						DestroyImmediate(m_wheel_left.rigidbody);
						DestroyImmediate(m_wheel_right.rigidbody);

						m_wheel_left.parent = transform;
						m_wheel_left.localPosition = left_backup;

						m_wheel_right.parent = transform;
						m_wheel_right.localPosition = right_backup;
						
						m_moving_object_script.start_behavior ();
					}
				);

			m_wheels_fall = new GoTweenConfig ()
					.onComplete ( c => 
					{
						m_wheel_left.gameObject.AddComponent<Rigidbody>();
						m_wheel_left.transform.parent = null;
						m_wheel_right.gameObject.AddComponent<Rigidbody>();
						m_wheel_right.transform.parent = null;

						// At or past half the screen width the wheels are thrown left, otherwise
						// right. With force_value 300 on the right, the right wheel gets (-300,
						// 150) and the left wheel (-150, 150).
						if (m_transform.parent.position.x >= Camera.main.pixelWidth/2.0f)
						{
							m_wheel_right.rigidbody.AddForce(new Vector3(-force_value, force_value/2, 0.0f), ForceMode.VelocityChange);
							m_wheel_left.rigidbody.AddForce(new Vector3(-force_value/2, force_value/2, 0.0f), ForceMode.VelocityChange);
						}
						else
						{
							m_wheel_left.rigidbody.AddForce(new Vector3(force_value, force_value/2, 0.0f), ForceMode.VelocityChange);
							m_wheel_right.rigidbody.AddForce(new Vector3(force_value/2, force_value/2, 0.0f), ForceMode.VelocityChange);
						}

						Go.to(this, 0.5f, m_tween_config_fade_out);

					}
			);

			m_reverse = new GoTweenConfig()
				.onComplete(c =>
				{
					m_moving_object_script.pause_behavior();

					// Saves the physics flags for the fade-out to restore, then lets the cart fall
					// under gravity, starting from zero velocity.
					kinematic_backup = rigidbody.isKinematic;
					gravity_backup = rigidbody.useGravity;
					
					rigidbody.isKinematic = false;
					rigidbody.useGravity = true;

					rigidbody.velocity = Vector3.zero;
					// The kick pushes up and left from the top-right corner when at or right of
					// the half-width mark, and up and right from the top-left corner otherwise, so
					// the cart tips as it flies.
					if(m_transform.position.x >= Camera.main.pixelWidth/2.0f)
					rigidbody.AddForceAtPosition(new Vector3(-force_value, force_value, 0.0f), new Vector3(m_transform.position.x + m_box.size.x/2.0f,m_transform.position.y + m_box.size.y/2.0f,  m_transform.position.z), ForceMode.VelocityChange );
					else
					rigidbody.AddForceAtPosition(new Vector3(force_value, force_value, 0.0f), new Vector3(m_transform.position.x - m_box.size.x/2.0f,m_transform.position.y + m_box.size.y/2.0f,  m_transform.position.z), ForceMode.VelocityChange );

					// The wheels come loose 0.2 s later, and that tween in turn starts the 0.5 s
					// fade.
					Go.to(this, 0.2f, m_wheels_fall);
					
				}
			);
		}
	}

	/// <summary>
	/// Applies the current angle before advancing it, so each step shows on the following frame.
	/// </summary>
	private void Rotate(float speed)
	{
		(m_transform.parent).transform.eulerAngles = new Vector3 (0.0f, 0.0f, rotate_angle);
		rotate_angle += speed;
	}

	private bool RotationDirectionShouldChange(float speed, float max_angle)
	{
		// Past 80% of the limit the step is cut to 40%, slowing the swing near its ends; with
		// limit 8 and angle 6.8 the rate is 0.85, so a 0.4 step becomes 0.16.
		float current_rate = Mathf.Abs(rotate_angle) / Mathf.Abs(max_angle);

		if(current_rate > 0.8f)
		{
			speed *= 0.4f;
		}

		Rotate(speed);

		// A reversal is reported only when the limit is reached while still moving outward (step
		// and angle share a sign), so a swing already heading back is not flipped again.
		if( Mathf.Abs( rotate_angle ) >= Mathf.Abs( max_angle ) && speed * rotate_angle > 0 )
		{
			return true;
		}
		
		return false;
	}

	private void RotateSkiLift(float speed, float max_angle)
	{
		bool need_change = false;
		
		if(rotate_right)
		{
			need_change = RotationDirectionShouldChange(speed, max_angle);
		}
		else
		{
			// Swinging left passes a negative step; a reported reversal toggles rotate_right.
			need_change = RotationDirectionShouldChange(-speed, max_angle);
		}

		if(need_change)
		{
			if(rotate_right)
			{
				rotate_right = false;
			}
			else
			{
				rotate_right = true;
			}
		}
	}
	
	protected override void Update()
	{
		if( m_moving_object_script.m_is_tweening && game_manager.is_initialized && Application.isLoadingLevel == false)
		{
			m_is_on_screen = game_manager.world_audio_script.update_on_screen_only_sound( transform.position, channel_properties, m_is_on_screen , m_sprite_hlaf_size);
		}
		
		switch(m_transform.tag)
		{
		case "mining_cart":
			
			if(m_wheel_left == null || m_wheel_right == null)
			{
				break;
			}

			// Vertical movement takes priority: falling and rising turn the two wheels in opposite
			// directions. Only with no vertical change does horizontal movement spin both wheels
			// the same way.
			if(m_last_position.y - m_transform.position.y > 0)
			{
				m_wheel_left.Rotate( WHEEL_ROTATION_SPEED );
				m_wheel_right.Rotate( -WHEEL_ROTATION_SPEED );
			}
			else if( m_last_position.y - m_transform.position.y < 0)
			{
				m_wheel_left.Rotate( -WHEEL_ROTATION_SPEED );
				m_wheel_right.Rotate( WHEEL_ROTATION_SPEED );
			}
			else if(m_last_position.x - m_transform.position.x > 0)
			{
				m_wheel_left.Rotate( WHEEL_ROTATION_SPEED );
				m_wheel_right.Rotate( WHEEL_ROTATION_SPEED );
			}
			else if( m_last_position.x - m_transform.position.x < 0)
			{
				m_wheel_left.Rotate( -WHEEL_ROTATION_SPEED );
				m_wheel_right.Rotate( -WHEEL_ROTATION_SPEED );
	  		}
			break;
			
		case "ski_lift":
			
			if (enabled == false) 
			{
				break; 
			}
			
			if(m_is_player_attached)
			{
				RotateSkiLift(SKI_LIST_ROTATE_SPEED_PLAER, SKI_LIFT_ROTATE_ANGLE_PLAYER);
			}
			else
			{
				RotateSkiLift(SKI_LIFT_ROTATE_SPEED_EMPTY, SKI_LIFT_ROTATE_ANGLE_EMPTY);
			}
			
			break;
			
		default:
			
			break;
		}
		
		m_last_position = m_transform.position;
		
	}

	public override float get_speed_y()
	{
		// Vertical speed in units per second, taken from the change against the previous frame's
		// position.
		return (m_transform.position.y - m_last_position.y) / Time.deltaTime;
	}

	public override void attach_player_transform(Transform player_transform)
	{
		base.attach_player_transform( player_transform );
		
		player_transform.rotation = m_transform.parent.rotation;
		player_transform.localPosition = player_vehicle_offset[ (int)m_vehicle_type ];
		
		// A group waiting for the player starts on attachment, and return_to_waiting_for_player is
		// subscribed to the shared reset action so that a later reset sends it back to waiting.
		if(m_moving_object_script.m_is_wait_for_player_attachment && !m_moving_object_script.m_is_tweening)
		{
			worlds_common_script_vehicle_base.m_reset_vehicle_action += return_to_waiting_for_player;
			m_moving_object_script.start_behavior();
		}
	}

	public override void broke()
	{
		if (gameObject.CompareTag("mining_cart"))
		{
			// Carts run the crash tween chain and a z reset after 0.78 s; other vehicles only
			// reset z after 1 s, passing the parent's safety_bar child.
			StartCoroutine (reset_z_after (0.78f));
			Go.to (this, 0.08f, m_reverse);
		} else {
			StartCoroutine (reset_z_after (1.0f, transform.parent.Find("safety_bar")));
		}
	}

	public override void return_to_waiting_for_player ()
	{
		// Unsubscribes itself first, so it is not called again on the next reset until the player
		// attaches again.
		worlds_common_script_vehicle_base.m_reset_vehicle_action -= return_to_waiting_for_player;
		game_manager.world_audio_script.stop_if_reference_is_zero( channel_properties );
		if( m_moving_object_script.m_is_wait_for_player_attachment )
		{
			m_moving_object_script.reset_behaviors();
		}
	}
}
