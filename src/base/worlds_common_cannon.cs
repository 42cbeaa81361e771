/*
 * Drives a cannon the player rides: it bobs in place, sweeps its barrel back and forth between two
 * angle limits, and plays fuse, blast and cannon sounds. A trigger tagged "obj_act" turns the
 * component on, and OnTriggerExit turns it off once any of its box colliders lies fully outside
 * that trigger. player_attached moves the shared particle systems onto this cannon and starts the
 * sweep, and player_launched stops it. degree_after predicts the barrel angle for AI from a
 * periodically sampled angle. Particle systems, audio channel properties and the reset delegate
 * are static, so every cannon in the scene shares them.
 */
using System.Collections.Generic;
using UnityEngine;

public class worlds_common_cannon : MonoBehaviour
{
	/// <summary>
	/// Orders cannons by the world Y recorded in Awake, lowest first. Equal heights compare as 0,
	/// so a sort using it gives no fixed order among cannons at the same height.
	/// </summary>
	public class cannon_comparer : IComparer<worlds_common_cannon>
	{
		public int Compare (worlds_common_cannon lhs, worlds_common_cannon rhs)
		{
			if (lhs.starting_global_y > rhs.starting_global_y) {
				return 1;
			} else if (lhs.starting_global_y < rhs.starting_global_y) {
				return -1;
			} else {
				return 0;
			}
		}
	}

	/// <summary>
	/// One shared comparer instance, so callers do not need to allocate their own.
	/// </summary>
	public static cannon_comparer ms_cannon_comparer = new cannon_comparer ();
	/// <summary>
	/// Direction is inferred by now_rotate_toward: LEFT means the pivot angle is increasing, RIGHT
	/// means it is decreasing, NONE means it has not changed since the last sample.
	/// </summary>
	public enum rotate_speed_directions
	{
		NONE,
		RIGHT,
		LEFT
	}

	/// <summary>
	/// While this is set, OnTriggerExit only records the exit in m_should_trigger_exit and
	/// m_stored_collider and returns without running the deactivation check.
	/// </summary>
	[HideInInspector]
	public bool m_is_doomed = false;
	[HideInInspector]
	public bool m_force_autotarget_off = false;
	[HideInInspector]
	public bool m_trap_player = false;
	[HideInInspector]
	public bool m_should_trigger_exit = false;
	[HideInInspector]
	public Collider m_stored_collider = null;
	[HideInInspector]
	public Vector3 m_enemy_ai_focus_aiming = new Vector3 (0, 1, 0);
	[HideInInspector]
	public Quaternion m_enemy_ai_focus_aiming_rotation = Quaternion.identity;
	[HideInInspector]
	public int m_enemy_ai_focus_range = 0;
	[HideInInspector]
	public float m_cannon_rotation_speed = CANNON_ROTATION_SPEED;

	public ParticleSystem m_prefab_fuse_particle_system;
	public ParticleSystem m_prefab_blast_cloud_particle;
	public AudioClip m_cannon_enter;
	public AudioClip m_cannon_exit;
	public AudioClip m_final_cannon_exit;
	public AudioClip m_coin_run;

	public bool m_coin_run_cannon = false;
	public bool m_should_rotate = true;

	public bool m_Autofire = false;

	/// <summary>
	/// Limits are offsets from the original pivot angle. Left is positive and right must be zero or
	/// below, which Awake checks and logs. The sweep covers original+right to original+left.
	/// </summary>
	public float m_left_rotate_angle = 90;
	public float m_right_rotate_angle = -90;

	/// <summary>
	/// Minimum number of seconds between the samples that save_pivot_angle stores in
	/// m_prev_pivot_angle.
	/// </summary>
	const float SAVE_FREQUENCY = 0.08f;
	const float SEARCH_RADIUS = 3000;
	const float CANNON_BOB_SPEED = 4;
	const float CANNON_BOB_RANGE = 25;
	/// <summary>
	/// Seconds per degree: every tween duration here is this value times an angular distance. For
	/// 180 degrees that is about 2.3 s, and the reciprocal, about 78.26 degrees per second, is what
	/// rotate_speed reports.
	/// </summary>
	const float CANNON_ROTATION_SPEED = 0.012777777f;

	/// <summary>
	/// Filled through add_enemy_path, which refuses duplicates. It is searched by
	/// nearest_enemy_path.
	/// </summary>
	List<worlds_common_ai_enemy_jump_path> enemy_movement_path = new List<worlds_common_ai_enemy_jump_path> ();

	// tween stuff
	private GoTween m_bob_tween;
	/// <summary>
	/// Ping-pong sweep created in Awake only when m_should_rotate is still true, which an autofire
	/// cannon never is. Otherwise it stays null.
	/// </summary>
	public GoTween m_rotation_tween;
	private GoTween m_initial_rotation_tween;
	private GoTween m_barrel_scale_tween;
	private GoTweenConfig m_bob_tween_config;
	private GoTweenConfig m_rotation_tween_config;
	private GoTweenConfig m_barrel_blast_tween_config;

	// transforms
	private Transform m_barrel_transform;
	private Transform m_barrel_pivot_transform;
	private Transform m_player_attach_transform;
	private Transform m_wick_transform;

	/// <summary>
	/// The pivot's local z angle at Awake, mapped into (-180, 180].
	/// </summary>
	private float m_original_rotation_angle;
	/// <summary>
	/// Raw local z angle in [0, 360), captured by prepare_restore_for_pivot_angle.
	/// </summary>
	private float m_paused_at_rotation_angle;
	/// <summary>
	/// Recorded in Awake before the bob tween ever plays, so the comparer sees a value that bobbing
	/// does not change.
	/// </summary>
	private float m_starting_global_y;
	/// <summary>
	/// The sample and the real-time stamp written by save_pivot_angle.
	/// </summary>
	private float m_prev_pivot_angle;
	private float m_prev_time_since_start;
	private bool m_frozen = false;
	private bool m_is_player_attached = false;
	private bool m_is_prepared_to_restore_pivot;
	private FixedJoint m_fixed_joint = null;
	/// <summary>
	/// Assigned in Awake only when the great-grandparent object is named "activation_group". The
	/// script is read from the grandparent.
	/// </summary>
	private worlds_common_script_moving_group m_moving_object_script = null;
	private world_3_common_script_ice_block m_ice_block = null;
	private tk2dAnimatedSprite m_sprite;
	private tk2dSprite m_screw_sprite;

	/// <summary>
	/// Only one fuse and one blast particle system exist for all cannons. The first Awake creates
	/// them, and player_attached reparents them to whichever cannon the player enters.
	/// </summary>
	static ParticleSystem ms_fuse_particles;
	static ParticleSystem ms_blast_cloud_particles;
	static worlds_common_script_music ms_music_script = null;
	static common_script_particle_manager.particle_system_properties[] m_particle_properties_blast;
	static common_script_particle_manager.particle_system_properties[] m_particle_properties_fuse;
	/// <summary>
	/// These channel settings are shared, so whichever cannon's Start or load_complete runs last
	/// decides the clips that every cannon plays.
	/// </summary>
	static worlds_common_script_audio_manager.channel_properties ms_channle_properties_exit = new worlds_common_script_audio_manager.channel_properties ();
	static worlds_common_script_audio_manager.channel_properties ms_channle_properties_enter = new worlds_common_script_audio_manager.channel_properties ();
	static worlds_common_script_audio_manager.channel_properties ms_channle_properties_final_exit = new worlds_common_script_audio_manager.channel_properties ();
	static worlds_common_script_audio_manager.channel_properties ms_channle_properties_coin_run = new worlds_common_script_audio_manager.channel_properties ();
	/// <summary>
	/// Local offsets: the fuse offset is relative to the wick, and the smoke offset is relative to
	/// the barrel.
	/// </summary>
	readonly Vector3 FUSE_OFFSET = new Vector3 (-11, 0, -2);
	readonly Vector3 SMOKE_OFFSET = new Vector3 (0, 150, -40);
	readonly Color AUTO_FIRE_COLOR = new Color (0.25f, 0.25f, 0.5f, 1.0f);
	readonly Color FINAL_CANNON_COLOR = new Color (1.0f, 198.0f / 255.0f, 0.0f, 1.0f);
	/// <summary>
	/// Holds restart_and_wait_for_player for each cannon whose moving group was started by
	/// player_attached.
	/// </summary>
	static System.Action ms_reset_moving_behaviors_delegates;

	public float rotate_speed {
		get {
			// Signed average sweep rate of about 78.26 degrees per second, positive while the
			// angle grows. The eased tween is slower near the limits and faster mid-sweep, so this
			// is an average, not the instantaneous speed.
			float r = 1.0f / CANNON_ROTATION_SPEED;
			switch (now_rotate_toward ()) {
			case rotate_speed_directions.LEFT:
				r *= 1;
				break;
			case rotate_speed_directions.RIGHT:
				r *= -1;
				break;
			default:
				r = 0;
				break;
			}

			return r;
		}
	}

	public float enemy_focus_degree {
		get {
			// Gives the unsigned angle from up, negated when the aim leans right (its dot product
			// with left is negative). For example, aim (1,1,0) is 45 degrees from up and its dot
			// with left is -1, so the result is -45.
			float r = Vector3.Angle (Vector3.up, m_enemy_ai_focus_aiming);
			Vector3 left = Vector3.left;
			float cos = Vector3.Dot (m_enemy_ai_focus_aiming, left) / (m_enemy_ai_focus_aiming.magnitude * left.magnitude);
			if (cos < 0) {
				r *= -1;
			}

			return r;
		}
	}

	public float pivot_angle {
		get {
			// Maps Euler z from [0, 360) to (-180, 180]. For example, 300 becomes -60.
			float r = m_barrel_pivot_transform.eulerAngles.z;
			if (r > 180) {
				r -= 360;
			}
			return r;
		}
	}

	public float starting_global_y {
		get {
			return m_starting_global_y;
		}
	}

	public Transform barrel_transform {
		get {
			return m_barrel_transform;
		}
	}

	public Transform barrel_pivot_transform {
		get {
			return m_barrel_pivot_transform;
		}
	}

	public Transform player_attach_transform {
		get {
			return m_player_attach_transform;
		}
	}

	public bool is_player_attached {
		get {
			return m_is_player_attached;
		}
	}

	public FixedJoint fixed_joint {
		get {
			return m_fixed_joint;
		}
	}

	public bool is_frozen {
		get {
			return m_frozen;
		}
	}

	public Transform pivot_transform {
		get {
			return m_barrel_pivot_transform;
		}
		set {
			m_barrel_pivot_transform = value;
		}
	}

	public world_3_common_script_ice_block ice_block {
		get {
			return m_ice_block;
		}
		set {
			m_ice_block = value;
		}
	}

	public bool is_moving {
		get {
			return m_moving_object_script != null;
		}
	}

	public float prev_pivot_angle {
		get {
			return m_prev_pivot_angle;
		}
	}

	/// <summary>
	/// With an original angle of 0 and limits of 90 and -90, right_max is -90, left_max is 90 and
	/// rotate_range is 180.
	/// </summary>
	public float right_max {
		get {
			return m_original_rotation_angle + m_right_rotate_angle;
		}
	}

	public float left_max {
		get {
			return m_original_rotation_angle + m_left_rotate_angle;
		}
	}

	public float rotate_range {
		get {
			return m_left_rotate_angle - m_right_rotate_angle;
		}
	}

	public static System.Action reset_delegates {
		get {
			return ms_reset_moving_behaviors_delegates;
		}
	}

	public tk2dSprite screw_sprite {
		get {
			return m_screw_sprite;
		}
	}

	public bool add_enemy_path (worlds_common_ai_enemy_jump_path path)
	{
		// Returns false and leaves the list unchanged when the path is already present.
		if (enemy_movement_path.Contains (path)) {
			return false;
		} else {
			enemy_movement_path.Add (path);
			return true;
		}
	}

	public bool nearest_enemy_path (out worlds_common_ai_enemy_jump_path path)
	{
		// On failure the out value is a freshly constructed path, never null.
		path = new worlds_common_ai_enemy_jump_path ();
		if (enemy_movement_path.Count == 0) {
			return false;
		}

		float distance = float.MaxValue;
		int index = -1;
		// Linear scan from each path's center to the pivot position. On equal distances the
		// earlier entry wins.
		for (int i = 0; i != enemy_movement_path.Count; i++) {
			float d = Vector3.Distance (enemy_movement_path [i].center, pivot_transform.position);
			if (d < distance) {
				distance = d;
				index = i;
			}
		}

		if (index != -1) {
			path = enemy_movement_path [index];
			return true;
		} else {
			return false;
		}
	}

	public static float enter_cannon_pitch {
		set {
			// player_attached plays the enter sound and then resets pitch to 1.0, so a value set
			// here applies to one entry only.
			ms_channle_properties_enter.pitch = value;
		}
	}

	public float degree_after (float duration)
	{
		float _t;
		return degree_after (duration, out _t);
	}

	/// <summary>
	/// Predicts the pivot angle after duration seconds, assuming constant speed |v0| and reflection
	/// at right_max and left_max. end_speed returns the signed speed at that moment. When no
	/// movement was sampled, v0 is 0 and the current angle comes back unchanged.
	/// </summary>
	public float degree_after (float duration, out float end_speed)
	{
		float end_point = this.pivot_angle;
		float p1 = end_point;
		float v0 = this.rotate_speed;
		end_speed = v0;

		if (v0 == 0) {
			return p1;
		}

		float range = rotate_range;
		float delta_theta = System.Math.Abs (v0) * duration;

		float leftDistance = System.Math.Abs (left_max - end_point); 
		float rightDistance = System.Math.Abs (right_max - end_point);

		if (v0 > 0) {
			if (delta_theta <= leftDistance) {
				p1 = end_point + delta_theta;
			} else {
				// Overshoot past the left limit. For example, with limits -90 and 90, current 60,
				// v0 about 78.26 and duration 1: delta is 78.26 and leftDistance is 30, so the
				// overshoot is 48.26. If divide returns 0, the result is 90-48.26 = 41.74 with a
				// negative end_speed.
				delta_theta = System.Math.Abs (delta_theta - leftDistance);
				float remain;
				// remain is multiplied by range, so it is treated as a fraction of one full sweep.
				// An odd quotient means the barrel has also bounced off the opposite limit.
				int divide = common_script_math_2d.divide (delta_theta, range, out remain);
				float remainDistance = remain * range;
				if (divide == 0) {
					end_speed = System.Math.Abs (v0) * -1f;
					p1 = left_max - delta_theta;
				} else if (divide % 2 == 1) {
					end_speed = System.Math.Abs (v0);
					p1 = right_max + remainDistance;
				} else {
					end_speed = System.Math.Abs (v0) * -1f;
					p1 = left_max - remainDistance;
				}
			}
		} else {
			if (delta_theta <= rightDistance) {
				p1 = end_point - delta_theta;
			} else {
				// Mirror of the branch above for a barrel moving right: the overshoot is measured
				// past right_max, and bounces alternate from there.
				delta_theta = System.Math.Abs (delta_theta - rightDistance);
				float remain;
				int divide = common_script_math_2d.divide (delta_theta, range, out remain);
				float remainDistance = remain * range;

				if (divide == 0) {
					end_speed = System.Math.Abs (v0);
					p1 = right_max + delta_theta;
				} else if (divide % 2 == 1) {
					end_speed = System.Math.Abs (v0) * -1f;
					p1 = left_max - remainDistance;

				} else {
					end_speed = System.Math.Abs (v0);
					p1 = right_max + remainDistance;						
				}
			}
		}

		return p1;
	}

	public rotate_speed_directions now_rotate_toward ()
	{
		// The previous angle is sampled only in Update while the player is attached and the cannon
		// rotates. At other times it is a stale value, or 0 if never sampled.
		float current = pivot_angle;
		float prev = prev_pivot_angle;
		if (current > prev) {
			return rotate_speed_directions.LEFT;
		} else if (current < prev) {
			return rotate_speed_directions.RIGHT;
		} else {
			return rotate_speed_directions.NONE;
		}
	}

	void save_pivot_angle ()
	{
		// Uses real time, so the sampling interval is unaffected by Time.timeScale. It stores at
		// most one sample per SAVE_FREQUENCY.
		float current_time_since_start = Time.realtimeSinceStartup;
		float elapsedtime = current_time_since_start - m_prev_time_since_start;
		if (elapsedtime >= SAVE_FREQUENCY) {
			m_prev_time_since_start = current_time_since_start;
			float f = m_barrel_pivot_transform.eulerAngles.z;
			if (f > 180) {
				f -= 360;
			}
			m_prev_pivot_angle = f;	
		}
	}

	public void auto_update_for_AI_2 ()
	{
		// The far-off sentinel starts the distance comparison very large, so any real candidate
		// beats it. Staying equal to it means no target was found.
		Vector3 non_focus = new Vector3 (99999, 0, 99999);
		Vector3 target = non_focus;
		Collider[] col = Physics.OverlapSphere (transform.position, SEARCH_RADIUS);
		for (int i = 0; i != col.Length; i++) {

			if (col [i].transform.gameObject.CompareTag ("cannon")) {
				// Only cannons strictly higher count. This cannon's own colliders share its Y, so
				// they are excluded.
				if (col [i].transform.position.y > transform.position.y) {
					float td = Vector3.Distance (col [i].transform.position, transform.position);
					float prev = Vector3.Distance (target, transform.position);
					if (td < prev) {
						target = col [i].transform.position;
					} 
				}
			}
		}

		if (target != non_focus) {
			// The aim angle below uses the same signed-from-up calculation as enemy_focus_degree
			// and is stored as a z rotation.
			m_enemy_ai_focus_range = 8;
			m_enemy_ai_focus_aiming = target - transform.position;
			float r = Vector3.Angle (Vector3.up, m_enemy_ai_focus_aiming);
			Vector3 left = Vector3.left;
			float cos = Vector3.Dot (m_enemy_ai_focus_aiming, left) / (m_enemy_ai_focus_aiming.magnitude * left.magnitude);
			if (cos < 0) {
				r *= -1;
			}

			m_enemy_ai_focus_aiming_rotation = Quaternion.Euler (new Vector3 (0,0,r));
		}
	}

	#region Unity Methods
	void Awake ()
	{
		// Only logs. Execution continues with the positive value.
		if (m_right_rotate_angle > 0) {
			debug_velvevio.log ("Right rotation angle must be less than or equal to 0", true, true, debug_velvevio.VELVEVIO_ERROR_TYPE.E_CANNON);
		}
		if (transform.parent != null) {
			if (transform.parent.transform.parent != null) {
				if (transform.parent.transform.parent.transform.parent != null) {
					if (transform.parent.transform.parent.transform.parent.name == "activation_group") {
						m_moving_object_script = transform.parent.transform.parent.GetComponent<worlds_common_script_moving_group> ();
					}
				}
			}
		}

		// The child paths "pivot", "pivot/barrel", "pivot/barrel/wick",
		// "pivot/barrel/player_attachment" and "pivot/phillips_screw" must exist, or the lookups
		// below fail.
		m_starting_global_y = transform.position.y;
		m_barrel_pivot_transform = transform.Find ("pivot");
		m_original_rotation_angle = range_pi_minus_pi (m_barrel_pivot_transform.localEulerAngles.z);
		m_paused_at_rotation_angle = m_original_rotation_angle;
		m_barrel_transform = transform.Find ("pivot/barrel");
		m_wick_transform = transform.Find ("pivot/barrel/wick");
		m_player_attach_transform = transform.Find ("pivot/barrel/player_attachment");
		m_sprite = GetComponent<tk2dAnimatedSprite> ();
		m_fixed_joint = GetComponent<FixedJoint> ();
		m_screw_sprite = transform.Find ("pivot/phillips_screw").GetComponent<tk2dSprite> ();

		// The component stays disabled, with its sprite hidden and the bob paused, until an
		// "obj_act" trigger or player_attached turns it on.
		enabled = false;

		m_sprite.enabled = false;
		if (ms_blast_cloud_particles == null) {
			ms_blast_cloud_particles = Instantiate (m_prefab_blast_cloud_particle, Vector3.zero, Quaternion.identity) as ParticleSystem;
			ms_blast_cloud_particles.transform.eulerAngles = new Vector3 (180, 0, 0);
			ms_blast_cloud_particles.transform.localScale = m_prefab_blast_cloud_particle.transform.localScale;
			// Index 0 holds the root system and indexes 1..n hold its children. The blast is set
			// to emit only, while the fuse plays normally.
			m_particle_properties_blast = new common_script_particle_manager.particle_system_properties[ms_blast_cloud_particles.transform.childCount + 1];
			m_particle_properties_blast [0].m_particle_system = ms_blast_cloud_particles;
			if (ms_blast_cloud_particles.transform.childCount > 0) {
				for (int i = 1; i <= ms_blast_cloud_particles.transform.childCount; i++) {
					m_particle_properties_blast [i].m_particle_system = ms_blast_cloud_particles.transform.GetChild (i - 1).GetComponent<ParticleSystem> ();
				}
			}

			for (int i = 0; i < m_particle_properties_blast.Length; i++) {
				m_particle_properties_blast [i].just_emit_dont_play = true;
			}

		}
		if (ms_fuse_particles == null) {
			// Created far off at x 9999 and not shown until player_attached moves it onto a wick.
			ms_fuse_particles = Instantiate (m_prefab_fuse_particle_system, new Vector3 (9999, 0, 0), Quaternion.Euler (new Vector3 (270, 0, 0))) as ParticleSystem;
			ms_fuse_particles.transform.localScale = m_prefab_fuse_particle_system.transform.localScale;
			m_particle_properties_fuse = new common_script_particle_manager.particle_system_properties[ms_fuse_particles.transform.childCount + 1];
			m_particle_properties_fuse [0].m_particle_system = ms_fuse_particles;
			if (ms_fuse_particles.transform.childCount > 0) {
				for (int i = 1; i <= ms_fuse_particles.transform.childCount; i++) {
					m_particle_properties_fuse [i].m_particle_system = ms_fuse_particles.transform.GetChild (i - 1).GetComponent<ParticleSystem> ();
				}
			}

			for (int i = 0; i < m_particle_properties_fuse.Length; i++) {
				m_particle_properties_fuse [i].just_emit_dont_play = false;
			}
		}

		// An autofire cannon gets its tint and never sweeps, so m_rotation_tween stays null for
		// it.
		if (m_Autofire) {
			change_cannon_color (AUTO_FIRE_COLOR);
			m_should_rotate = false;
		} else if (gameObject.CompareTag ("final_cannon")) {
			change_cannon_color (FINAL_CANNON_COLOR);
		}


		if (m_should_rotate) {
			// The sweep starts at the left limit and ping-pongs to the right limit, paused. goTo
			// then seeks to left/(left+|right|) of the duration. With limits 90 and -90 that is
			// 1.15 s of 2.3 s, which the symmetric ease maps back to the original angle.
			m_barrel_pivot_transform.localEulerAngles = new Vector3 (0, 0, m_original_rotation_angle + m_left_rotate_angle);
			m_rotation_tween_config = new GoTweenConfig ()
				.setEaseType (GoEaseType.QuadInOut)
				.setIterations (-1, GoLoopType.PingPong)
				.localRotation (new Vector3 (0, 0, m_original_rotation_angle + m_right_rotate_angle), false);

			float distance = m_left_rotate_angle + Mathf.Abs (m_right_rotate_angle);
			float duration = CANNON_ROTATION_SPEED * distance;
			m_rotation_tween = new GoTween (m_barrel_pivot_transform, duration, m_rotation_tween_config);
			Go.addTween (m_rotation_tween);
			m_rotation_tween.pause ();
			m_rotation_tween.goTo (CANNON_ROTATION_SPEED * m_left_rotate_angle);
		}


		if (ms_music_script == null) {
			ms_music_script = GameObject.Find ("music").GetComponent<worlds_common_script_music> ();
		}
		Vector3 dest = transform.localPosition;
		// The rise is a random 24 to 26 units, and the period below is a random 3.8 to 4.2 s, so
		// neighbouring cannons bob out of step.
		dest.y += Random.Range (CANNON_BOB_RANGE - 1, CANNON_BOB_RANGE + 1);

		m_bob_tween_config = new GoTweenConfig ()
			.localPosition (dest, false)
			.setIterations (-1, GoLoopType.PingPong)
			.setEaseType (GoEaseType.CubicInOut);
		m_bob_tween = new GoTween (transform, Random.Range (CANNON_BOB_SPEED - 0.2f, CANNON_BOB_SPEED + 0.2f), m_bob_tween_config);
		Go.addTween (m_bob_tween);
		m_bob_tween.pause ();

		// A squash to (1.15, 0.65) and back over two 0.1 s ping-pong iterations. The tween is kept
		// after completion so player_launched can restart it.
		m_barrel_blast_tween_config = new GoTweenConfig ()
			.scale (new Vector3 (1.15f, 0.65f, 1.0f), false)
			.setIterations (2, GoLoopType.PingPong);
		m_barrel_scale_tween = new GoTween (m_barrel_transform, 0.1f, m_barrel_blast_tween_config);
		m_barrel_scale_tween.autoRemoveOnComplete = false;
		m_barrel_scale_tween.pause ();
		Go.addTween (m_barrel_scale_tween);
	}

	void Start ()
	{
		// Clips come either from sound_player, which calls load_complete when loading finishes, or
		// from the inspector fields. The channel flags below are set in both cases.
		if (GetComponent<sound_player> ().using_sound) {
			GetComponent<sound_player> ().load (load_complete);

		} else {
			ms_channle_properties_enter.audio_clip = m_cannon_enter;
			ms_channle_properties_exit.audio_clip = m_cannon_exit;
			ms_channle_properties_final_exit.audio_clip = m_final_cannon_exit;
			ms_channle_properties_coin_run.audio_clip = m_coin_run;
		}
		ms_channle_properties_enter.single_channel = false;
		ms_channle_properties_exit.single_channel = false;
		ms_channle_properties_final_exit.single_channel = true;
		ms_channle_properties_coin_run.is_loop = true;
		ms_channle_properties_coin_run.single_channel = true;
		ms_channle_properties_coin_run.is_sound_effect = false;
		ms_channle_properties_coin_run.priority = 1;
	}

	public void load_complete ()
	{
		// Overwrites the shared enter, exit, final-exit and coin-run clips for all cannons.
		ms_channle_properties_enter.audio_clip = GetComponent<sound_player> ().get_audio_clip ();
		ms_channle_properties_exit.audio_clip = GetComponent<sound_player> ().get_second_audio_clip ();
		ms_channle_properties_final_exit.audio_clip = GetComponent<sound_player> ().get_third_audio_clip ();
		m_coin_run = GetComponent<sound_player> ().get_fourth_audio_clip ();
		ms_channle_properties_coin_run.audio_clip = m_coin_run;
	}

	void Update ()
	{
		if (m_is_player_attached && m_should_rotate) {
			// The fuse's parent wick turns with the barrel, so the world rotation is reapplied
			// each frame to keep the fuse pointing the same way.
			ms_fuse_particles.transform.eulerAngles = new Vector3 (270, 0, 0);
			save_pivot_angle ();
		}
	}

	void OnDestroyed ()
	{
		// Drops every registered reset callback, not just this cannon's.
		ms_reset_moving_behaviors_delegates = null;
	}

	void OnTriggerEnter (Collider collider_info)
	{
		// Runs only while disabled, so an "obj_act" contact on an active cannon matches none of
		// these branches.
		if (!enabled && collider_info.CompareTag ("obj_act")) {
			enabled = true;
			m_sprite.enabled = true;
			m_bob_tween.play ();
		} else if (collider_info.gameObject.CompareTag ("bubble")) {
			world_1_common_script_bubble bubble_script = collider_info.GetComponent<world_1_common_script_bubble> ();
			if (bubble_script != null) {
				bubble_script.pop_bubble ();
				// A bubble with a fixed joint is treated as carrying the player, so popping it
				// hands the player to this cannon.
				if (bubble_script.fixed_joint != null) {
					game_manager.current_level_manager.player_script.attach_to_cannon (this);
				}
			}
		} else if (collider_info.transform.CompareTag ("Player")) {
			game_manager.current_level_manager.player_script.change_trail_to_original ();
		}
	}

	public void OnTriggerExit (Collider collider_info)
	{
		if (m_is_doomed) {
			m_should_trigger_exit = true;
			m_stored_collider = collider_info;
			return;
		}

		if (enabled && collider_info.CompareTag ("obj_act")) {
			// The cast assumes the activation collider is a BoxCollider. Bounds are built in X and
			// Y from position, center and size, ignoring scale and rotation.
			BoxCollider b = (BoxCollider)collider_info.collider;
			Vector3 pos = collider_info.gameObject.transform.position;
			Vector3 center = b.center;
			Vector3 b_size = b.size;
			// For example, an activation box at x 0 with center 0 and size 100 spans -50 to 50. A
			// cannon collider spanning 60 to 80 then has cl 60 > 50 and counts as out.
			float col_left = pos.x + center.x - b_size.x / 2;
			float col_right = pos.x + center.x + b_size.x / 2;
			float col_top = pos.y + center.y + b_size.y / 2;
			float col_bottom = pos.y + center.y - b_size.y / 2;
						
			BoxCollider[] colls = GetComponentsInChildren<BoxCollider> ();
			bool []colliders_out = new bool[colls.Length];
			for (int i = 0; i != colls.Length; i++) {
				Vector3 cpos = colls [i].gameObject.transform.position;
				Vector3 ccenter = colls [i].center;
				Vector3 csize = colls [i].size;
				float cl = cpos.x + ccenter.x - csize.x / 2;
				float cr = cpos.x + ccenter.x + csize.x / 2;
				float ct = cpos.y + ccenter.y + csize.y / 2;
				float cb = cpos.y + ccenter.y - csize.y / 2;
							
				bool b_left = false;
				bool b_right = false;
				bool b_top = false;
				bool b_bottom = false;
							
				if (cr < col_left) {
					b_left = true;
				}
				if (cl > col_right) {
					b_right = true;
				}
				if (cb > col_top) {
					b_top = true;
				}
				if (ct < col_bottom) {
					b_bottom = true;
				}
				if (b_left || b_right || b_top || b_bottom) {
					colliders_out [i] = true;
				} else {
					colliders_out [i] = false;
				}
			}

			bool none_out = true;
			for (int i = 0; i != colliders_out.Length; i++) {
				if (colliders_out [i]) {
					none_out = false;
				}
			}
			
			// Deactivates as soon as any one of the box colliders is fully outside. With no box
			// colliders, none_out stays true and nothing happens.
			if (!none_out) {
				enabled = false;
				m_sprite.enabled = false;
				pause_tweens ();
			}
		}
	}

	#endregion
	void pause_tweens ()
	{
		m_bob_tween.pause ();
		if (m_rotation_tween != null) {
			m_rotation_tween.pause ();
		}
		if (m_initial_rotation_tween != null) {
			m_initial_rotation_tween.pause ();
		}
	}

	public void player_launched ()
	{
		// The final cannon plays its exit through the stream channel, and the others use an
		// ordinary channel.
		if (CompareTag ("final_cannon")) {
			game_manager.world_audio_script.play_stream (ms_channle_properties_final_exit, false);
		} else {
			game_manager.world_audio_script.play (ms_channle_properties_exit);
		}

		enabled = false;
		m_is_player_attached = false;
		stop_rotating ();

		m_barrel_scale_tween.restart (true);
		// The blast system is still parented to this barrel from player_attached, so it fires at
		// the muzzle.
		game_manager.particle_manager_script.play (m_particle_properties_blast);
		game_manager.particle_manager_script.stop (m_particle_properties_fuse);
	}

	public void player_attached ()
	{
		if (game_manager.level_was_restarted) {
			game_manager.level_was_restarted = false;
		}
		// A waiting moving group starts moving, and this cannon registers itself so
		// all_cannons_return_to_waiting_for_player can reset it later.
		if (m_moving_object_script != null && m_moving_object_script.m_is_wait_for_player_attachment) {
			m_moving_object_script.start_behavior ();
			ms_reset_moving_behaviors_delegates += restart_and_wait_for_player;
		}
		enabled = true;
		m_sprite.enabled = true;
		m_is_player_attached = true;

		game_manager.world_audio_script.play (ms_channle_properties_enter);
		ms_channle_properties_enter.pitch = 1.0f;

		// Takes the shared blast and fuse systems from whichever cannon last held them.
		ms_blast_cloud_particles.transform.parent = m_barrel_transform;
		ms_blast_cloud_particles.transform.localPosition = SMOKE_OFFSET;
		ms_blast_cloud_particles.transform.localScale = Vector3.one;
		ms_blast_cloud_particles.transform.localEulerAngles = new Vector3 (90, 0, 0);
		ms_fuse_particles.transform.parent = m_wick_transform;
		ms_fuse_particles.transform.localPosition = FUSE_OFFSET;
		ms_fuse_particles.transform.eulerAngles = new Vector3 (270, 0, 0);

		game_manager.particle_manager_script.play (m_particle_properties_fuse);	

		// While auto pilot is active, the sweep is not started here.
		if (!worlds_common_auto_pilot.sm_active) {
			start_full_rotation_tween ();
		} 
		coin_run_test ();
	}

	public void detach_player ()
	{
		if (m_is_player_attached) {
			m_is_player_attached = false;
		}
	}

	public void stop_rotating ()
	{
		if (m_rotation_tween != null) {
			m_rotation_tween.pause ();
		}

	}

	/// <summary>
	/// Maps 270 to -90, while 180 and anything below stay unchanged.
	/// </summary>
	float range_pi_minus_pi (float angle)
	{
		if (angle > 180) {
			return angle - 360;
		} else {
			return angle;
		}
	}

	void start_full_rotation_tween ()
	{
		// Both checks stop unfreeze_cannon and restore_pivot_angle from starting the sweep on an
		// unattached or non-rotating cannon.
		if (m_is_player_attached && m_should_rotate) {
			m_rotation_tween.play ();
		}
	}

	void change_cannon_color (Color barrel_color)
	{
		tk2dSprite barrel = barrel_transform.gameObject.GetComponent<tk2dSprite> ();
		tk2dSprite wick = m_wick_transform.gameObject.GetComponent<tk2dSprite> ();
		barrel.color = barrel_color;
		wick.color = barrel_color;
	}

	public void prepare_restore_for_pivot_angle ()
	{
		// Stores the raw local angle in [0, 360), which restore_pivot_angle classifies by
		// quadrant.
		m_paused_at_rotation_angle = m_barrel_pivot_transform.localEulerAngles.z;
		m_is_prepared_to_restore_pivot = true;
	}

	public void restore_pivot_angle ()
	{
		// Falls back to the original angle when called without a prior prepare. The flag is then
		// cleared, so each prepare covers one restore.
		if (!m_is_prepared_to_restore_pivot) {
			debug_velvevio.log ("trying to \"restore_pivot_angle()\" with out frist calling \"prepare_restore_for_pivot_angle()\" on cannon", false);
			debug_velvevio.log ("Using original pivot angle instead.", false);
			m_paused_at_rotation_angle = m_original_rotation_angle;
		}
		m_is_prepared_to_restore_pivot = false;
		float distance = Mathf.Abs (m_left_rotate_angle) + Mathf.Abs (m_right_rotate_angle);
		float result_distance = 0;
		float dest_time = 0.01f;
		bool is_left = false;
		bool is_current_left = false;

		GoEaseType ease_type = GoEaseType.Linear;

		// Angles in 0..90 count as right and 270..360 as left. Any other angle leaves the flag
		// false.
		if (m_paused_at_rotation_angle >= 0 && 90 >= m_paused_at_rotation_angle) {
			is_left = false;
		} else if (m_paused_at_rotation_angle >= 270 && 360 >= m_paused_at_rotation_angle) {
			is_left = true;
		}

		if (m_barrel_pivot_transform.localEulerAngles.z >= 0 && 90 >= m_barrel_pivot_transform.localEulerAngles.z) {
			is_current_left = false;
		} else if (m_barrel_pivot_transform.localEulerAngles.z >= 270 && 360 >= m_barrel_pivot_transform.localEulerAngles.z) {
			is_current_left = true;
		}

		// Same side uses |paused - |current||, and opposite sides add both magnitudes. For
		// example, paused 30 and current 330 (-30) are on opposite sides, giving 60 degrees, which
		// takes about 0.77 s.
		if ((is_left && is_current_left) || (!is_left && !is_current_left)) {
			result_distance = Mathf.Abs (range_pi_minus_pi (m_paused_at_rotation_angle) - Mathf.Abs (range_pi_minus_pi (m_barrel_pivot_transform.localEulerAngles.z)));
		} else {
			result_distance = Mathf.Abs (range_pi_minus_pi (m_paused_at_rotation_angle)) + Mathf.Abs (range_pi_minus_pi (m_barrel_pivot_transform.localEulerAngles.z));
		}

		// Moves longer than 65 percent of the full sweep, which is 117 of 180 degrees, get a
		// smoothed ease. Shorter ones are linear.
		if (result_distance > distance * 0.65f) {
			ease_type = GoEaseType.SineInOut;
		} else {
			ease_type = GoEaseType.Linear;
		}

		dest_time = result_distance * CANNON_ROTATION_SPEED;
		// An angle already at the original gives 0 s, which is raised to a 0.01 s minimum.
		if (dest_time <= 0) {
			dest_time = 0.01f;
		}


		if (m_is_player_attached && m_Autofire) {
			// Autofire kills every tween on the pivot before returning it to the original angle,
			// and it launches the player when that tween completes.
			Go.killAllTweensWithTarget (m_barrel_pivot_transform);
			Go.to (m_barrel_pivot_transform, dest_time, new GoTweenConfig ().localRotation (new Vector3 (0, 0, m_original_rotation_angle), false).setEaseType (ease_type)).setOnCompleteHandler ((c) => {
				autolaunch_player ();
			});

		} else {

			Go.to (m_barrel_pivot_transform, dest_time, new GoTweenConfig ()
			.localRotation (new Vector3 (0, 0, m_original_rotation_angle), false).setEaseType (ease_type)
			.onComplete ((c) => {
				// Other cannons resume the sweep afterwards, but only if the player is still
				// attached.
				start_full_rotation_tween ();
			}));
		}

	}
	void autolaunch_player ()
	{
		// Launches the player with a null argument.
		game_manager.current_level_manager.player_script.launch_from_cannon (null);
	}

	public void let_player_initialize_cannon ()
	{
		
	}

	/// <summary>
	/// Pauses everything this cannon animates, along with the player's animation and the shared
	/// fuse, and flags the level as having a frozen cannon.
	/// </summary>
	public void freeze_cannon ()
	{
		game_manager.current_level_manager.player_script.pause_player_anim ();
		game_manager.current_level_manager.is_cannon_frozen = true;
		m_frozen = true;
		m_sprite.Pause ();
		m_bob_tween.pause ();
		stop_rotating ();
		ms_fuse_particles.Stop ();
	}

	public void unfreeze_cannon ()
	{
		game_manager.current_level_manager.is_cannon_frozen = false;
		m_frozen = false;
		m_sprite.Resume ();
		m_bob_tween.play ();
		// The sweep resumes only while the player is attached and the cannon rotates.
		start_full_rotation_tween ();
		game_manager.current_level_manager.player_script.resume_player_anim ();
		ms_fuse_particles.Play ();
	}


	private void coin_run_test ()
	{
		bool are_properties_playing_on_stream = game_manager.world_audio_script.is_playing_on_stream (ms_channle_properties_coin_run);
		// A coin-run cannon starts the looping coin-run stream unless it is already playing. Any
		// other cannon stops it.
		if (m_coin_run_cannon && !are_properties_playing_on_stream) {
			game_manager.world_audio_script.play_stream (ms_channle_properties_coin_run, false);
		} else if (m_coin_run_cannon == false) {
			game_manager.world_audio_script.stop_stream (ms_channle_properties_coin_run);
			// Entering the final cannon also stops the music and clears the saved level, but only
			// when the music object was found.
			if (gameObject.tag == "final_cannon") {
				if (ms_music_script != null) {
					ms_music_script.stop_music ();
					game_manager.instance.clear_saved_level ();
				}
			}
		}
	}

	public static void all_cannons_return_to_waiting_for_player ()
	{
		// Calls restart_and_wait_for_player on every registered cannon.
		if (ms_reset_moving_behaviors_delegates != null) {
			ms_reset_moving_behaviors_delegates ();
		}
	}

	public void restart_and_wait_for_player ()
	{
		// Unsubscribes before resetting, so one invocation of the shared delegate leaves it empty
		// and a later attach registers again.
		ms_reset_moving_behaviors_delegates -= restart_and_wait_for_player;
		if (m_moving_object_script != null && m_moving_object_script.m_is_wait_for_player_attachment) { 
			m_moving_object_script.reset_behaviors ();
		}
	}
}
