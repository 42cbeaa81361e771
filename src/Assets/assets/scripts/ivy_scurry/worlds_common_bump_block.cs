/*
 * Makes a row of bump blocks pop up one after another when the player strikes one from below. It
 * also kills enemies that touch a block while they are not in their MOVE state. At start each
 * block finds its left and right neighbours by raycast. A player hit walks to one end of the row,
 * and each block then rises, and on its way back down raises the next block, giving a ripple. The
 * first block to start also scrolls a shared screen material in an endless tween loop.
 */
using UnityEngine;

public class worlds_common_bump_block : MonoBehaviour {
	private const float MIN_VELOCITY_FOR_BUMP = 70;
	private const float BUMP_COLLISTION_REACH = 32;
	public Material m_tv_screen_material_prefab;
	public AudioClip m_audio_clip;
	/// <summary>
	/// Shared by every block: the first Start assigns it, and OnDestroy sets it back to null so a
	/// later Start sets it up again.
	/// </summary>
	public static Material m_tv_screen_material;

	Transform m_transform;
	bool m_is_hit_by_player;
	BoxCollider m_box_collider;

	Vector3 m_bumped_position;
	Vector3 m_starting_position;
	Quaternion m_starting_rotation;

	float m_starting_collider_y_size;

	worlds_common_bump_block left_neighbor;
	worlds_common_bump_block right_neighbor;

	worlds_common_script_audio_manager.channel_properties channel_properties = new worlds_common_script_audio_manager.channel_properties();
	static GoTweenConfig m_scroll_tween_config;

	/// <summary>
	/// Tweened by name from Start, so renaming it breaks the scroll; the getter reports the current
	/// y offset plus one.
	/// </summary>
	public float m_texture_offset_prop { get { return m_tv_screen_material.GetTextureOffset("_MainTex").y + 1; }
		set { m_tv_screen_material.SetTextureOffset("_MainTex", new Vector2( 0.0f, value )); } }
	public float box_collider_y { get { return m_box_collider.center.y; }
		// Tweened by name in the move methods. The size grows by twice the value while the centre
		// moves to the value, so with a centre starting at 0, a value of 32 keeps the bottom edge
		// in place and raises the top by 64.
		set { m_box_collider.size = new Vector3( m_box_collider.size.x, m_starting_collider_y_size + value * 2 ,m_box_collider.size.z );
			m_box_collider.center = new Vector3( m_box_collider.center.x, value ,m_box_collider.center.z ); } }
	
	void Start() {
		m_transform = transform;
		if(this.GetComponent<sound_player>().using_sound) {
			this.GetComponent<sound_player>().load(load_complete);
		} else {
			channel_properties.audio_clip = m_audio_clip;
		}
		
		channel_properties.single_channel = true;

		// Only the block that finds the material unset builds the config; its completion handler
		// reruns the same config, repeating a 0.8 s scroll after each 1.3 s delay.
		if( m_tv_screen_material == null ) {
			m_tv_screen_material = m_tv_screen_material_prefab;
			m_scroll_tween_config = new GoTweenConfig().floatProp("m_texture_offset_prop",m_texture_offset_prop,true).setDelay(1.3f)
				.onComplete(c => { Go.to(this, 0.8f, m_scroll_tween_config); });
			Go.to(this, 0.8f, m_scroll_tween_config);
		} m_box_collider = GetComponent<BoxCollider>();
		m_starting_collider_y_size = m_box_collider.size.y;
		m_starting_position = m_transform.position;
		// The raised position is 32 units along the block's own up axis.
		m_bumped_position = m_starting_position + (m_transform.rotation * new Vector3( 0, BUMP_COLLISTION_REACH, 0 ));
		m_starting_rotation = m_transform.rotation;

		RaycastHit raycast_hit;
		Ray raycast_ray = new Ray();
		raycast_ray.direction = Vector3.left; raycast_ray.origin = m_transform.position;
		// A neighbour is the first hit within 45 units and must carry the bump_block tag;
		// otherwise the link stays null, which marks the end of the row.
		if(Physics.Raycast(raycast_ray, out raycast_hit, 45)) {
			if(raycast_hit.transform.CompareTag("bump_block")) {
				left_neighbor = raycast_hit.transform.GetComponent<worlds_common_bump_block>();
			}
		}

		raycast_ray.direction = Vector3.right;
		if(Physics.Raycast(raycast_ray, out raycast_hit, 45)) {
			if(raycast_hit.transform.CompareTag("bump_block")) {
				right_neighbor = raycast_hit.transform.GetComponent<worlds_common_bump_block>();
			}
		}
	}
	
	public void load_complete() {
		m_audio_clip = this.GetComponent<sound_player>().get_audio_clip();
		channel_properties.audio_clip = m_audio_clip;
	}
	
	void OnCollisionEnter(Collision collision_info) {
		Transform hit = collision_info.transform;
		if( !m_is_hit_by_player ) {
			if( hit.CompareTag( "Player" )) {
				// A bump needs an upward relative speed of at least 70 and the player centre less
				// than 35 above the block centre.
				if( collision_info.relativeVelocity.y >= MIN_VELOCITY_FOR_BUMP ) {
					if(collision_info.transform.position.y - 35 < m_transform.position.y) {
						m_is_hit_by_player = true;
						// A block at the right end ripples right-to-left; any other block walks to
						// the left end and ripples rightward.
						if ( right_neighbor == null) { check_right_then_move(); }
						else { check_left_then_move(); }
					}
				}
			}
		}

		if( hit.CompareTag( "enemy" ) ) {
			var enemy = hit.GetComponent<worlds_common_ai_enemy>();
			if( enemy != null && enemy.current_state != worlds_common_ai_enemy.enemy_state.MOVE ) {
				collision_info.transform.GetComponent<worlds_common_ai_enemy>().attempt_death_sequence();
			}
		}
	}

	protected void adjacent_block_was_hit() {
		m_is_hit_by_player = true;
		move_block_up();
	}

	void OnDestroy() {
		if(m_tv_screen_material != null) {
			m_tv_screen_material.SetTextureOffset("_MainTex", new Vector2( 0.0f, 0.0f ));
			m_tv_screen_material = null;
		}
	}

	void check_left_then_move() {
		if (left_neighbor != null) { left_neighbor.check_left_then_move(); }
		else { move_block_up(); }
	}

	void move_block_up() {
		game_manager.world_audio_script.play(channel_properties);
		rigidbody.isKinematic = false;
		// The rise takes 0.08 s and its completion starts the return, which raises the right
		// neighbour, so blocks bump one rise-time apart.
		Go.to(m_transform, 0.08f, new GoTweenConfig().position(m_bumped_position).onComplete(
			c => { move_block_to_start(); }));
		Go.to(this, 0.08f, new GoTweenConfig().floatProp("box_collider_y", BUMP_COLLISTION_REACH ) );
	}

	void move_block_to_start() {
		if (right_neighbor != null) { right_neighbor.move_block_up(); }

		m_transform.rotation = m_starting_rotation;
		Go.to( m_transform, 0.08f, new GoTweenConfig().position( m_starting_position ).onComplete(
			c => { m_is_hit_by_player = false; rigidbody.isKinematic = true; } ) );
		Go.to(this, 0.08f, new GoTweenConfig().floatProp("box_collider_y", 0f ).setDelay( 0.85f ) );
	}

	void check_right_then_move() {
		if (right_neighbor != null) { right_neighbor.check_right_then_move(); }
		else { move_block_up_right(); }
	}

	void move_block_up_right() {
		game_manager.world_audio_script.play(channel_properties);
		rigidbody.isKinematic = false;
		Go.to(m_transform, 0.08f, new GoTweenConfig().position(m_bumped_position).onComplete(
			c => { move_block_to_start_right(); }));
		Go.to(this, 0.08f, new GoTweenConfig().floatProp("box_collider_y", BUMP_COLLISTION_REACH ) );
	}

	void move_block_to_start_right() {
		if (left_neighbor != null) { left_neighbor.move_block_up_right(); }

		// Unlike the rightward return, the body goes kinematic at once and the collider shrinks
		// without delay.
		rigidbody.isKinematic = true;
		m_transform.rotation = m_starting_rotation;
		Go.to( m_transform, 0.08f, new GoTweenConfig().position( m_starting_position ).onComplete(
			c => { m_is_hit_by_player = false; } ) );
		Go.to(this, 0.08f, new GoTweenConfig().floatProp("box_collider_y", 0f ) );
	}
}
