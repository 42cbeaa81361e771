/*
 * Keeps the camera following a target vertically, moves the parallax background and foreground
 * layers by the distance it moved, and drives a full-screen fade quad. Each frame LateUpdate
 * derives a goal height below the target, jumps closer when it trails far behind, damps toward the
 * goal, and clamps so it cannot run too far above it. The resulting per-frame movement feeds the
 * parallax scripts. Public lock methods stop following either once the camera settles or at once.
 * The fade-in and fade-out tweens are built once in Start, kept paused and restarted on demand.
 */
using UnityEngine;

public class worlds_common_camera : MonoBehaviour {
	private const float DESTINATION_OFFSET_HIGH = 250f;
	private const float DESTINATION_OFFSET_LOW = 130f;
	public delegate void call_after_fade();
	
	public Transform target;
	public Transform m_fade_primitive;
	protected call_after_fade fade_delegate;
	
	GoTween m_tween_fade_in, m_tween_fade_out;
	bool m_should_lock_camera, m_is_parallaxing_locked, m_is_camera_locked;

	worlds_common_script_foregrounds m_foregrounds_script;
	worlds_common_background m_background_script;

	float m_camera_move_amount;
	float m_destination_offset = 320;
	Vector3 m_velocity = Vector3.zero;
	float m_damp_time = 0.3f;
	/// <summary>
	/// Bound on how far the camera may sit above its goal: -200 allows at most 200 units.
	/// </summary>
	float m_min_y = -200f;
	Transform m_transform;
	
	public float min_y_property { get { return m_min_y; } set { m_min_y = value; } }
	public float m_damp_time_property { get { return m_damp_time; } set { m_damp_time = value; } }
	public float m_destination_offset_property { get { return m_destination_offset; } set { m_destination_offset = value; } }
	public Transform m_target_property { get { return target; } set { target = value; } }
	public worlds_common_script_foregrounds foregrounds_script { get { return m_foregrounds_script; } }
	public worlds_common_background background_script { get { return m_background_script; } }

	void Start () { 
		m_transform = transform;
		if(m_fade_primitive != null) {
			m_fade_primitive.transform.localPosition = new Vector3( 384, 580, 1);
			// new Color() is fully transparent black, so the quad starts invisible; the raised
			// render queue draws it after ordinary geometry.
			m_fade_primitive.renderer.material.color = new Color();
			m_fade_primitive.renderer.material.renderQueue += 2000;
			m_fade_primitive.GetComponent<MeshRenderer>().enabled = false;
			GoTweenConfig config_time = new GoTweenConfig();
			GoTweenConfig config_time2 = new GoTweenConfig();
			config_time.materialColor( Color.black, GoMaterialColorType.Color );
			config_time2.materialColor( Color.clear, GoMaterialColorType.Color );
			m_tween_fade_in = new GoTween( m_fade_primitive.renderer.material, 1.3f, config_time );
			m_tween_fade_out = new GoTween( m_fade_primitive.renderer.material, 1.5f, config_time2 );
			// Keeping the tweens after completion lets the fade methods restart the same objects;
			// pausing them means nothing plays until asked.
			m_tween_fade_in.autoRemoveOnComplete = false;
			m_tween_fade_out.autoRemoveOnComplete = false;
			Go.addTween( m_tween_fade_in );
			Go.addTween( m_tween_fade_out );
			m_tween_fade_in.pause();
			m_tween_fade_out.pause();
		}
		
		//background follows the camera as a group
		m_background_script = GameObject.Find("background").GetComponent<worlds_common_background>();
		m_background_script.transform.parent = m_transform;
		m_background_script.transform.localPosition = new Vector3( 384.0525f, 1545.3f, 200 );
		
		//foregrounds are attached via a script programatically to the camera
		m_foregrounds_script = GameObject.Find("foregrounds").GetComponent<worlds_common_script_foregrounds>();
		m_foregrounds_script.setup();
		// Starts at the target's height so following begins there rather than from where the
		// camera was placed.
		m_transform.localPosition = new Vector3( m_transform.localPosition.x, target.transform.localPosition.y, m_transform.localPosition.z);
	}
	
	void LateUpdate () {
		// Nothing moves while locked or while the time scale is zero.
		if( !m_is_camera_locked && Time.timeScale != 0 ) {
			float target_position = target.position.y - m_destination_offset;
			
			//hides the camera jerkiness
			//When many things are colliding/running/etc. execution order can put camera over player before
			float difference;
			difference = target_position - transform.position.y;
			// When trailing the goal by more than 200, the camera jumps so that only 200 plus
			// three quarters of the excess remains: a gap of 400 becomes 350 before damping.
			if( difference > 200 ) {
				float adjustment = 200 + ( difference - 200 ) * 0.75f;
				m_transform.position = new Vector3(m_transform.position.x, target_position - adjustment, m_transform.position.z);
			}
			
			// The old height is kept so the movement can be taken after damping and clamping; it
			// is positive when the camera moved down.
			m_camera_move_amount = transform.position.y;
			// The damp goal uses x = 0, so horizontal position is pulled to zero as well.
			m_transform.position = Vector3.SmoothDamp( m_transform.position, new Vector3( 0, target_position, transform.position.z ), ref m_velocity, m_damp_time );
			
			//if the camera and player are too much apart, meaning the camera has been moving faster than the player, the player is likely in a
			//high area.  This stops the camera from moving up away from the player.
			if( target_position - transform.position.y < m_min_y ) {
				// With the default bound, the camera sits at most 200 above the goal: a goal of
				// 1000 clamps the height to 1200.
				float camera_error = target_position - m_min_y;
				m_transform.position = new Vector3(m_transform.position.x, camera_error, m_transform.position.z);
			}
			m_camera_move_amount -= m_transform.position.y;
			
			//background and foreground move parallax camera.  Wanted to keep this separate from camera script, but must link b/c of camera.
			if ( !m_is_parallaxing_locked ) {
				m_background_script.parallax_by_offset( m_camera_move_amount );
				if ( m_foregrounds_script != null ) m_foregrounds_script.move_foregrounds( m_camera_move_amount );
			}
			
			//lock the camera after transition complete
			if( m_should_lock_camera && Mathf.Abs( m_transform.position.y - target_position ) < 1 ) { 
				m_is_camera_locked = true;
			}
			// for when the player is falling the camera is not actually falling with it. Changes the camera's followspeed to be less sharp.
			if( target.rigidbody != null && target.rigidbody.velocity.y < 0) {
				// While the target falls and is less than 250 above the camera, damping is eased
				// toward 0.1 so the camera follows more tightly.
				if( target.position.y < DESTINATION_OFFSET_HIGH + m_transform.position.y) {
					set_damp_times( 0.1f );
					target_position = target.position.y + DESTINATION_OFFSET_HIGH;
				}
			}
		} 
	}
	
	/// <summary>
	/// false unlocks at once; true sets the damping and leaves the actual lock to LateUpdate.
	/// </summary>
	public void lock_camera( bool lock_camera, float damp_time = 0.3f ) {
		if ( !lock_camera ) m_is_camera_locked = false;
		else m_damp_time = damp_time;
		m_should_lock_camera = lock_camera; 
	}
	public void lock_parallaxing( bool flag ) { m_is_parallaxing_locked = flag; }
	public void force_lock_camera( bool lock_camera ) { m_is_camera_locked = lock_camera; m_should_lock_camera = lock_camera; }
	public void force_set_damp_times( float amount ) { m_damp_time = amount; }
	public void set_damp_times( float amount ) { 
		// Killing earlier tweens on this object stops overlapping damping changes fighting each
		// other; the property is tweened by name, so it must keep that name.
		Go.killAllTweensWithTarget(this);
		Go.to( this, 0.5f, new GoTweenConfig().floatProp( "m_damp_time_property", amount ).setUpdateType( GoUpdateType.Update ).setEaseType( GoEaseType.SineOut ) );
	}
	public void prepare_camera_for_cage_battle( float final_cannon_y ) { m_is_camera_locked = true;
		// Locking first keeps LateUpdate from overriding the move to 100 below the given height.
		m_transform.localPositionTo(0.65f, new Vector3( 0, final_cannon_y - 100, 0 )); }
	
	//function calls back after the fade may have finished
	public void fade_color_out( call_after_fade fade_delegate = null ) {
		// Each call replaces the completion handler, so only the latest callback runs, after the
		// quad is hidden.
		if(fade_delegate != null) { m_tween_fade_out.setOnCompleteHandler( c => { m_fade_primitive.GetComponent<MeshRenderer>().enabled = false; fade_delegate(); } );
			m_tween_fade_out.restart(true);
		} else { m_tween_fade_out.setOnCompleteHandler( c => { m_fade_primitive.GetComponent<MeshRenderer>().enabled = false;} ); m_tween_fade_out.restart(true); }
	}
	public void fade_color_in( call_after_fade fade_delegate = null ) { m_fade_primitive.GetComponent<MeshRenderer>().enabled = true;
		// The empty handler clears any callback left over from an earlier fade in.
		if(fade_delegate != null) { m_tween_fade_in.setOnCompleteHandler( c => { 	fade_delegate(); } ); m_tween_fade_in.restart(true);
		} else { m_tween_fade_in.setOnCompleteHandler( c => { } ); m_tween_fade_in.restart(true); }
	}
	public void fade_color_in_halfway( call_after_fade fade_delegate = null ) { m_fade_primitive.GetComponent<MeshRenderer>().enabled = true;
		// A new one-off tween to half-transparent black is built, leaving the stored fade tweens
		// untouched.
		if(fade_delegate != null) { GoTween tween_fade_in = new GoTween( m_fade_primitive.renderer.material, 1.3f, new GoTweenConfig().materialColor( new Color(0,0,0,0.5f), GoMaterialColorType.Color ) );
			tween_fade_in.setOnCompleteHandler( c => { fade_delegate(); } ); Go.addTween( tween_fade_in );
		} else {
			GoTween tween_fade_in = new GoTween( m_fade_primitive.renderer.material, 1.3f, new GoTweenConfig().materialColor( new Color(0,0,0,0.5f), GoMaterialColorType.Color ) );
			Go.addTween( tween_fade_in );
		}
	}
	
	void OnDestroy() { Go.killAllTweensWithTarget(m_fade_primitive); }
}
