/*
 * Drives the player character through a player_state machine that decides how taps, physics
 * collisions and trigger contacts are handled, attaching the body to cannons, bubbles, vehicles,
 * geysers, propellers, tongues and nets and releasing it, often with an impulse. Attach paths turn
 * gravity off, change which of the sphere and capsule colliders is enabled, mostly tween the
 * transform onto the target with Go.to, and retune the shared worlds_common_camera. Assigning the
 * private current_player_state property runs player_change_state_event; writing
 * m_current_player_state directly skips it. Death runs kill_player, freeze_screen,
 * end_player_death and player_respawn, which reattaches to m_last_attached_cannon or offers lives
 * to buy.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// Expects a Rigidbody, ConstantForce, tk2dAnimatedSprite, SphereCollider, CapsuleCollider and
/// sound_player on the same GameObject, plus a MainCamera-tagged object carrying
/// worlds_common_camera; all are fetched in Awake and Start.
/// </summary>
public class worlds_common_player : MonoBehaviour {
	//not vehicle
	public const float PLAYER_LAUNCH_FORCE = 74000.0f;
	
	//vehicle
	private const float PLAYER_ATTACH_OFFSET = 54.0f;
	private const float PLAYER_ATTACH_Z = 0.01f;
	
	private const float MIN_Y = 100.0f;
	
	/// <summary>
	/// Update calls launch_complete (state LAUNCHING) or finished_falling_out_of_cannon (state
	/// FALLING) once the player is farther than this from the attached cannon's position.
	/// </summary>
	private const float LAUNCH_CLEARANCE_DISTANCE = 210.0f;
	private const float TUMP_CLEARANCE_DISTANCE = 210.0f;
	/// <summary>
	/// Once the player has left ON_PROPELLER and is farther than this from the propeller, Update
	/// calls reset_attached_propeller so the propeller's collision is reset and the reference
	/// dropped.
	/// </summary>
	private const float PROPELLER_CLEARANCE_DISTANCE = 200.0f;
	private const float FALLING_DOWN_VELOCITY = -250.0f;
	private const float BOUNCE_LIFE_TIME = 4.0f;
	/// <summary>
	/// Seconds of real time the screen stays paused after a death before end_player_death runs;
	/// measured with realtimeSinceStartup because gameplay is paused during the wait.
	/// </summary>
	private const float DEATH_FREEZE_TIME = 0.7f;
	/// <summary>
	/// Local x of the player on a propeller arm, written into m_propeller_attach_location.
	/// </summary>
	private const float WINDMILL_X_OFFSET = 44f;
	/// <summary>
	/// Local y above the geyser top the player is tweened to and then pinned at in
	/// finish_attaching_to_geyser.
	/// </summary>
	private const float PLAYER_GEYSER_OFFSET = 105f;
	/// <summary>
	/// Used twice: as the camera min_y after a cannon launch or vehicle exit, and as the y of the
	/// FixedJoint anchor when the player sticks to a tongue.
	/// </summary>
	private const float TONGUE_OFFSET = -100f;
	
	/// <summary>
	/// Also returned for animation_state.ENTER_CANNON, so entering a cannon, vehicle or geyser
	/// plays the same clip as bouncing.
	/// </summary>
	private const string ANIM_BOUNCE = "tuck_and_roll";
	private const string ANIM_IDLE_1 = "idle_1";
	private const string ANIM_IDLE_2 = "idle_2";
	private const string ANIM_IDLE_3 = "idle_3";
	private const string ANIM_IDLE_4 = "idle_4";
	private const string ANIM_BLINK = "blink";
	/// <summary>
	/// Besides naming a clip, this string is the tag OnTriggerEnter compares against to detect a
	/// bubble.
	/// </summary>
	private const string ANIM_BUBBLE = "bubble";
	private const string ANIM_FLY = "fly";
	private const string ANIM_LAUNCH = "launch";
	private const string ANIM_FALL = "falling";
	private const string ANIM_IN_BUBBLE = "inside_bubble";
	private const string ANIM_DEATH = "death";
	private const string ANIM_WINDMILL = "windmill";
	
	private const float m_left_down_angle = 250f;
	private const float m_right_down_angle = 100f;
	
	private const float STUCK_DISTANCE_THRESHOLD = 1.9f;
	private const float BOUNCE_FORCE_THRESHOLD_1 = 450f;
	private const float BOUNCE_FORCE_THRESHOLD_2 = 150f;
	/// <summary>
	/// Only the initial capacity of m_colliding_objects; the List grows past it if more colliders
	/// are added.
	/// </summary>
	private const int MAX_NUMBER_STORED_COLLIDERS = 10;
	
	/// <summary>
	/// Inspector clips used only when sound_player.using_sound is false; otherwise load_complete
	/// fills the channel properties from the sound_player instead.
	/// </summary>
	public AudioClip m_audio_death;
	public AudioClip m_audio_bounce_1;
	public AudioClip m_audio_bounce_2;
	
	public AudioClip m_audio_rolling;
	
	/// <summary>
	/// Shown while the player is inside a bubble or a net; detach_from_bubble and
	/// detach_from_object hide it again.
	/// </summary>
	public GameObject m_bubble_parts;
	
	/// <summary>
	/// Update reads no Fire1 input while this is false; store_powerup_callback clears it when it
	/// shows its error dialog and error_ok sets it back.
	/// </summary>
	[HideInInspector]
	public bool m_is_listening_for_input = true;
	//you can't die if this is false
	[HideInInspector]
	public bool m_is_killable = true;
	
	/// <summary>
	/// Set when OnCollisionEnter runs with at least one enabled collider and cleared by any
	/// OnCollisionExit, so with several simultaneous contacts it goes false as soon as one ends.
	/// </summary>
	[HideInInspector]
	public bool m_is_colliding = false;
	
	/// <summary>
	/// Last manual-fire cannon the player fully entered (autofire cannons are skipped in
	/// finish_attaching_to_cannon); it is the respawn point and the source of the cannon index in
	/// death parameters.
	/// </summary>
	[HideInInspector]
	public worlds_common_cannon m_last_attached_cannon;
	
	private const int NUM_VELVEVIO_FLIGHT_TRAILS = 4;
	
	//these must be in order of the flight_trail_id enum
	public ParticleSystem[] velvevio_flight_trails_prefab = new ParticleSystem[NUM_VELVEVIO_FLIGHT_TRAILS];
	/// <summary>
	/// Instantiated trail objects indexed by (int)flight_trail_id; Awake fills a slot only for a
	/// non-null prefab.
	/// </summary>
	private ParticleSystem[] m_velvevio_flight_trails = new ParticleSystem[NUM_VELVEVIO_FLIGHT_TRAILS];
	
	/// <summary>
	/// Clips are filled in Start or load_complete; all four channels are set single_channel, and
	/// only the rolling channel loops.
	/// </summary>
	worlds_common_script_audio_manager.channel_properties channle_properties_death = new worlds_common_script_audio_manager.channel_properties();
	worlds_common_script_audio_manager.channel_properties channle_properties_bounce_1 = new worlds_common_script_audio_manager.channel_properties();
	worlds_common_script_audio_manager.channel_properties channle_properties_bounce_2 = new worlds_common_script_audio_manager.channel_properties();
	
	worlds_common_script_audio_manager.channel_properties channle_properties_rolling = new worlds_common_script_audio_manager.channel_properties();
	
	/// <summary>
	/// Particle property arrays appended in Awake, one per instantiated trail prefab in prefab
	/// order, and looked up by (int)m_current_trail_id whenever a trail is played or stopped.
	/// </summary>
	private List <common_script_particle_manager.particle_system_properties[]> m_velvevio_trails = new List< common_script_particle_manager.particle_system_properties[] > ();
	/// <summary>
	/// Stored by launch_from_cannon and invoked in finish_attaching_to_cannon when the next cannon
	/// is entered; it stays set until the next launch overwrites it.
	/// </summary>
	protected start_auto_fire callback_auto_pilot; 
	
	private worlds_common_auto_pilot autopilot_script;
	
	
	/// <summary>
	/// Non-null from attach_to_bubble until detach_from_bubble; Update pops the bubble through it
	/// once the player rises past the final cannon.
	/// </summary>
	private world_1_common_script_bubble m_attached_bubble_script = null;
	


	/// <summary>
	/// Non-null from attach_to_cannon until collide_with_cannons clears it, which happens after
	/// launch clearance, falling clearance, or any other attach path.
	/// </summary>
	public worlds_common_cannon attached_cannon {
		get {
			return m_attached_cannon;
		}
	}
	
	public world_1_common_script_bubble attached_bubble_script {
		get {
			return m_attached_bubble_script;
		}
	}
	
	/// <summary>
	/// Cleared at once when the player exits a vehicle (detaching_from_vehicle) even though the
	/// vehicle's colliders are only re-enabled later.
	/// </summary>
	private GameObject m_attached_vehicle = null;
	public GameObject attached_vehicle {
		get {
			return m_attached_vehicle;
		}
	}
	
	private GameObject m_attached_geyser = null;
	public GameObject attached_geyser {
		get {
			return m_attached_geyser;
		}
	}
	
	private GameObject m_attached_propeller = null;
	public GameObject attached_propeller {
		get {
			return m_attached_propeller;
		}
	}
	
	/// <summary>
	/// ConstantForce on the player; only the y component is ever written, and respawns reset it to
	/// zero.
	/// </summary>
	private ConstantForce m_player_const_force;
	
	public float player_const_force_y {
		get {
			return m_player_const_force.force.y;
		}
		// Replaces the whole force vector, so any x or z component is dropped; setting 50 gives
		// (0, 50, 0).
		set {
			m_player_const_force.force = new Vector3(0.0f, value, 0.0f);
		}
	}
	
	/// <summary>
	/// Local position on the propeller arm that attach_to_propeller tweens to, built from
	/// WINDMILL_X_OFFSET, 20 and -1.
	/// </summary>
	Vector3 m_propeller_attach_location = new Vector3(0.0f, 0.0f, 0.0f);
	
	private GameObject m_attached_object = null;
	public GameObject attached_object {
		get {
			return m_attached_object;
		}
	}
	
	/// <summary>
	/// Public so other scripts and the inspector can read or set it; writes here do not run
	/// player_change_state_event.
	/// </summary>
	public player_state m_current_player_state;
	/// <summary>
	/// Every assignment, even of the same value, runs player_change_state_event, which can stop the
	/// flight trail and resets stuck time and the rolling flag.
	/// </summary>
	private worlds_common_player.player_state current_player_state {
		get {
			return m_current_player_state;
		}
		set {
			m_current_player_state = value;
			player_change_state_event();
		}
	}
	private worlds_common_script_vehicle_base m_attached_vehicle_base_script = null;
	
	private worlds_common_cannon m_attached_cannon = null;
	private worlds_common_camera m_camera_script;
	private world_3_common_script_geyser m_attached_geyser_script = null;
	
	/// <summary>
	/// Tracks which clip is meant to be playing; start_animation compares against it to avoid
	/// restarting a clip, and kill_player uses DEATH to ignore repeat kills.
	/// </summary>
	private animation_state m_current_animation_state;
	
	/// <summary>
	/// Position sampled every other frame while BOUNCING; the stuck test compares the current
	/// position against it.
	/// </summary>
	private Vector3 m_last_stuck_position;
	
	/// <summary>
	/// Run by respawn_complete_callback after the camera fades back out during a respawn.
	/// </summary>
	private System.Action m_on_respawn_complete_callback_functions;
	public System.Action on_respawn_complete_callback_functions {
		get {
			return m_on_respawn_complete_callback_functions;
		}
		set {
			m_on_respawn_complete_callback_functions = value;
		}
	}
	
	/// <summary>
	/// Run by death_complete_callback after the death fade in; Start adds the vehicle reset for the
	/// mountain worlds and the cannon reset for all worlds.
	/// </summary>
	private System.Action m_on_death_complete_callback_functions;
	public System.Action on_death_complete_callback_functions {
		get {
			return m_on_death_complete_callback_functions;
		}
		set {
			m_on_death_complete_callback_functions = value;
		}
	}
	
	/// <summary>
	/// Start replaces the placeholder with the final cannon's y plus 3300.
	/// </summary>
	private float m_height_win_condition  = 999999.0f; //this should be updated to final cannons position after its setup
	/// <summary>
	/// Flipped every frame while BOUNCING, so positions are compared only on every second frame
	/// while the timer advances on every frame.
	/// </summary>
	private bool m_should_test_stuck_time;
	/// <summary>
	/// Set when the vehicle entry tween completes; detach_from_vehicle does nothing until then, so
	/// a tap during the 0.1 s tween is ignored.
	/// </summary>
	private bool m_done_entering_vehicle;
	/// <summary>
	/// Set in finish_attaching_to_cannon; launch_from_cannon and fall_from_cannon do nothing before
	/// it, and launch_complete and finished_falling_out_of_cannon clear it.
	/// </summary>
	private bool m_done_entering_cannon;
	/// <summary>
	/// Makes the win check in Update fire only once, so the next level is loaded a single time.
	/// </summary>
	private bool m_has_won; 
	/// <summary>
	/// When true, launch_complete leaves gravity off after a cannon launch.
	/// </summary>
	private bool m_is_auto_pilot_on;
	public bool is_auto_pilot_on {
		get {
			return m_is_auto_pilot_on;
		}
		set {
			m_is_auto_pilot_on = value;
		}
	}
	
	/// <summary>
	/// True while the rolling loop sound plays; should_stop_rolling clears it once no ramp overlaps
	/// the player, and any state change also clears it.
	/// </summary>
	private bool m_is_rolling;
	/// <summary>
	/// Local position under the cannon's barrel pivot the player is tweened to when entering a
	/// cannon; the small z keeps it slightly behind the pivot.
	/// </summary>
	private readonly Vector3 IN_CANNON_OFFSET = new Vector3(0.0f, 100.0f, 2.0f);
	
	/// <summary>
	/// Gate for add_external_force, recomputed in player_change_state_event on every state
	/// assignment.
	/// </summary>
	private bool m_can_add_force;
	
	//death stuff
	private float m_players_stuck_time;

	/// <summary>
	/// Mass read in Awake; attach_to_bubble sets mass to 1 and detach_from_bubble restores this
	/// value.
	/// </summary>
	float m_rigid_body_starting_mass;
	
	private Rigidbody m_rigidbody;
	
	private tk2dAnimatedSprite m_animated_sprite;
	/// <summary>
	/// Exposed as a property so the Go tween in m_tween_color_clear can animate it by the name
	/// "m_tk2d_sprite_color".
	/// </summary>
	public Color m_tk2d_sprite_color {
		get {return m_animated_sprite.color;}
		set { m_animated_sprite.color = value;}
	}

	/// <summary>
	/// Respawn blink tween config built once in Awake and reused by every respawn and lives
	/// purchase.
	/// </summary>
	GoTweenConfig m_tween_color_clear;
	/// <summary>
	/// Speed a cannon launch gives: impulse divided by mass, e.g. 74000 / 200 = 370 units per
	/// second for a mass of 200.
	/// </summary>
	public float launch_velocity{
		get{
			float m_collected_weight = m_rigidbody.mass;
			float acceleration = PLAYER_LAUNCH_FORCE / m_collected_weight;
			return acceleration;
		}
	}
	
	/// <summary>
	/// Assign through current_player_state so player_change_state_event runs; RESPAWN is written
	/// directly just before attach_to_cannon so the cannon guard there is passed.
	/// </summary>
	public enum player_state
	{
		IN_CANNON,
		FLYING,
		FALLING,
		AT_START,
		AT_END,
		DEAD,
		BOUNCING,
		LAUNCHING,
		IN_BUBBLE,
		STUCK_ON_TONGUE,
		IN_NET,
		IN_MINING_CART,
		IN_SKI_LIFT,
		IN_LUNAR_LANDER,
		ON_GEYSER,
		ON_PROPELLER,
		ATTACHING_TO_CANNON,
		ATTACHING_TO_NET,
		RESPAWN
	}
	
	private enum animation_state
	{
		JUMPING,
		IDLE,
		BLINK,
		FLY,
		LAUNCH,
		FALL,
		IN_BUBBLE,
		BOUNCING,
		IN_NET,
		DEATH,
		BUBBLE,
		ENTER_CANNON,
		ON_WINDMILL
	}
	
	/// <summary>
	/// Passed to SetTrigger; NO_CHANGE leaves the collider's isTrigger as it is.
	/// </summary>
	public enum trigger_selection
	{
		TURE,
		FALSE,
		NO_CHANGE
	}
	
	/// <summary>
	/// BOTH enables both colliders; ERROR is what ColliderInfor records for non sphere/capsule
	/// colliders and what GetCurrentCollider returns when both are on.
	/// </summary>
	public enum collider_selection
	{
		NULL,
		BOTH,
		ERROR,
		SPHERE,
		CAPSULE
	}
	
	/// <summary>
	/// Tells OnColliderChange whether a collider change came from a physics callback;
	/// NOT_A_COLLISION_EVENT is used by calls made outside one.
	/// </summary>
	public enum collision_state
	{
		ENTER,
		STAY,
		EXIT,
		NOT_A_COLLISION_EVENT
	}
	
	/// <summary>
	/// Integer value doubles as the index into m_velvevio_flight_trails and m_velvevio_trails.
	/// </summary>
	public enum flight_trail_id
	{
		NORMAL,
		INTRO,
		POWER_UP_1,
		POWER_UP_2
	}
	
	private float m_player_in_cannon_camera_lock_delay;
	//flurry death value struct
	public struct flurry_death_params
	{
		/// <summary>
		/// kill_player sends its event only when all four strings are non-null; cannon_number comes
		/// from List.IndexOf, so it reads "-1" when m_last_attached_cannon is not in all_cannons.
		/// </summary>
		public string world_number;
		public string level_number;
		public string cannon_number;
		public string cause_of_death_number;
	}
	
	/// <summary>
	/// Index of the trail most recently selected by change_trail; starts as NORMAL.
	/// </summary>
	private flight_trail_id m_current_trail_id;
	
	

	/// <summary>
	/// Ignores the response text; when the session is flagged valid it shows a blocking error
	/// dialog whose buttons route to error_ok, and in every case it clears
	/// game_manager.has_fb_challenger and logs.
	/// </summary>
	public void store_powerup_callback(string response) {
		if (game_db.instance.m_server_db.is_session_valid == 1) {
			
			GameObject dialog = game_db.instance.create_dialog_with_message(true, string.Empty);
			common_script_dialog_box_base box_base_script = dialog.GetComponent<common_script_dialog_box_base>();
			box_base_script.set_up_as_genaric_error(string.Empty, locale.DOUBLE_ACCOUNT_LOGIN, null, true);
			// targetObject and messageName make the dialog button send "error_ok" to this
			// GameObject, which reaches the private error_ok below.
			box_base_script.button_1_button_script.targetObject=this.gameObject;
			box_base_script.button_1_button_script.messageName="error_ok";
			
			box_base_script.button_x_button_script.targetObject=this.gameObject;
			box_base_script.button_x_button_script.messageName="error_ok";
			
			// Each button also closes the dialog through its own ButtonPressedEvent handler,
			// independent of the message routing.
			box_base_script.button_1_button_script.ButtonPressedEvent += delegate {
				box_base_script.shutdown(null);
			};
			box_base_script.button_x_button_script.ButtonPressedEvent += delegate {
				box_base_script.shutdown(null);
			};
			
			// Asks the dialog to lift the pause and fade when it is destroyed.
			box_base_script.on_destroy_remove_pause = true;
			box_base_script.on_destory_remove_fade = true;
			
			// Input stays off until error_ok re-enables it.
			game_manager.current_level_manager.player_script.m_is_listening_for_input = false;
		}
		
		game_manager.has_fb_challenger=false; //prevent the player to access level 1 boss form menu!
		debug_velvevio.log (" beat_me_player_db_info_callback failed");
	}
	
	/// <summary>
	/// Reached by SendMessage from the error dialog buttons; disconnects through game_db and turns
	/// tap input back on.
	/// </summary>
	private void error_ok()
	{
		//server request failed!
		game_db.instance.facebook_disconnect ();
		
		game_manager.current_level_manager.player_script.m_is_listening_for_input = true;
	}
	
	/// <summary>
	/// The two body colliders ChangeCollider switches between; Awake fetches them from this
	/// GameObject.
	/// </summary>
	private SphereCollider m_sphere_collider;
	private CapsuleCollider m_capsule_collider;
	
	/// <summary>
	/// Every Collider in this object and its children, gathered once in Awake; OnCollisionEnter
	/// only reacts when at least one of them is enabled.
	/// </summary>
	private Collider[] m_all_colliders;
	/// <summary>
	/// Snapshot of one collider's enabled and isTrigger flags plus its kind; Update refreshes the
	/// flags from the live collider.
	/// </summary>
	private class ColliderInfor
	{
		private Collider m_address;
		private collider_selection m_type;
		public bool m_enabled;
		public bool m_isTrigger;
		public ColliderInfor(Collider collider)
		{
			m_enabled = collider.enabled;
			m_isTrigger = collider.isTrigger;
			m_address = collider;
			// Exact type comparison, so a collider whose class derives from SphereCollider or
			// CapsuleCollider is recorded as ERROR.
			Type type = collider.GetType();
			if(type == typeof(SphereCollider))
				m_type = collider_selection.SPHERE;
			else if(type == typeof(CapsuleCollider))
				m_type = collider_selection.CAPSULE;
			else
				m_type = collider_selection.ERROR;
		}
		
		public collider_selection type{
			get{
				return m_type;
			}
		}
		
		/// <summary>
		/// Copies the live flags; called for every entry after each ChangeCollider.
		/// </summary>
		public void  Update(){
			m_enabled = m_address.enabled;
			m_isTrigger = m_address.isTrigger;
		}
		
	}
	/// <summary>
	/// One ColliderInfor per entry of m_all_colliders, in the same order.
	/// </summary>
	private List <ColliderInfor> collider_infor_backup;
	
	/// <summary>
	/// Colliders currently touching the player that are tagged or named as moving, ramp, tile map
	/// or containment geometry; SquishTest needs two of them to detect a pinch, and OnCollisionExit
	/// removes entries.
	/// </summary>
	private List <Collider> m_colliding_objects;
	public List<worlds_common_script_collision_information> m_collision_informations;
	/// <summary>
	/// Cleared by HandleNewSquishKill.
	/// </summary>
	Dictionary <GameObject, Vector3> moving_objs;
	
	/// <summary>
	/// Set by the first cannon trigger; until then OnTriggerEnter ignores every trigger except
	/// cannons.
	/// </summary>
	private bool cannon_entered_on_level_start = false;
	
	/// <summary>
	/// Builds the flight trails, caches components and collider snapshots, prepares the respawn
	/// blink tween and resets lives; runs before Start, so Start can rely on these caches.
	/// </summary>
	void Awake(){
		
		for (int i = 0; i < velvevio_flight_trails_prefab.Length; i++) {
			if(velvevio_flight_trails_prefab[i] != null){
				// Each trail prefab is spawned at the player and parented to it so it follows the
				// body.
				ParticleSystem temp = Instantiate(velvevio_flight_trails_prefab[i], this.transform.position, Quaternion.identity) as ParticleSystem;
				temp.transform.parent = this.transform;
				// Guards against an inspector array longer than NUM_VELVEVIO_FLIGHT_TRAILS; extra
				// prefabs are still spawned and given property entries.
				if(i < m_velvevio_flight_trails.Length)
					m_velvevio_flight_trails[i] = temp;
				// Places the trail 45 units below the player and rotates it 90 degrees about x.
				temp.transform.localPosition = new Vector3(0, -45f, 5);
				temp.transform.localEulerAngles = new Vector3(90, 0, 0);
				temp.transform.localScale = Vector3.one;
				// Emission is turned on here; change_trail, disable_flight_trail and
				// player_change_state_event stop it through the particle manager.
				temp.enableEmission = true;
				
				List<ParticleSystem> particle_systems = new List<ParticleSystem>();
				particle_systems.Add(temp);
				
				particle_systems.AddRange( temp.GetComponentsInChildren<ParticleSystem>() );
				
				// Property structs are filled for the collected systems and stored so the particle
				// manager can play or stop the whole trail at once.
				common_script_particle_manager.particle_system_properties [] properties = new common_script_particle_manager.particle_system_properties[particle_systems.Count - 1];
				
				for (int j = 0; j < particle_systems.Count - 1; j++) {
					properties[j].m_particle_system = particle_systems[j];
					properties[j].just_emit_dont_play = false;
				}
				
				m_velvevio_trails.Add(properties);
			}
		}
		
		//need to do in awake(), solve initialize problem
		current_player_state = player_state.FLYING;
		
		// Starts with no attachment so Update's free-flight branch runs from the first frame.
		m_attached_bubble_script = null;
		
		m_attached_cannon = null;
		m_last_attached_cannon = null;
		
		m_collision_informations = new List<worlds_common_script_collision_information>();
		
		// Uses the component's rigidbody shortcut property to cache the body.
		m_rigidbody = rigidbody;
		
		m_rigid_body_starting_mass = m_rigidbody.mass;
		
		m_player_const_force = transform.GetComponent<ConstantForce>();
		
		m_animated_sprite = GetComponent<tk2dAnimatedSprite>();
		
		// Throws if no object tagged MainCamera exists or it lacks worlds_common_camera, because
		// GetComponent is called on the result directly.
		m_camera_script = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<worlds_common_camera>();
		
		m_sphere_collider = GetComponent<SphereCollider>();
		m_capsule_collider = GetComponent<CapsuleCollider>();
		
		m_all_colliders = GetComponentsInChildren<Collider>();
		
		collider_infor_backup = new List<ColliderInfor>();
		// Capacity only; see MAX_NUMBER_STORED_COLLIDERS.
		m_colliding_objects = new List<Collider> (MAX_NUMBER_STORED_COLLIDERS);
		// Snapshots are created in the same order as m_all_colliders.
		for (int i = 0; i != m_all_colliders.Length; ++i) {
			collider_infor_backup.Add(new ColliderInfor(m_all_colliders[i]));
		}
		
		moving_objs = new Dictionary<GameObject, Vector3>();
		cannon_entered_on_level_start = false;
		
		// Captured before the tween exists so its onComplete can restore the tint the sprite had
		// at Awake.
		Color temp_color = m_tk2d_sprite_color;
		
		// After a 0.5 s delay the sprite color ping-pongs to clear 8 times; onStart makes the
		// player unkillable and onComplete restores killability and color.
		m_tween_color_clear = new GoTweenConfig()
				.colorProp ("m_tk2d_sprite_color", Color.clear, false)
				.setDelay (0.5f)
				.onStart(c=>m_is_killable=false)
				.onComplete(delegate( AbstractGoTween c ) {
			m_is_killable = true;
			m_tk2d_sprite_color = temp_color;
			// Disables and re-enables the sphere collider in one step, leaving its enabled state
			// as it was before.
			m_sphere_collider.enabled = !m_sphere_collider.enabled;
			m_sphere_collider.enabled = !m_sphere_collider.enabled;
		} )
				.setIterations (8, GoLoopType.PingPong);
		// Lives are reset to the initial count every time a player object wakes.
		game_manager.set_lives (game_manager.get_initial_lives ());
	}
	
	/// <summary>
	/// Assigns audio clips, sets the win height from the final cannon and registers the death
	/// callbacks; needs current_level_manager and its final_cannon to be set up already.
	/// </summary>
	void Start () {
		
		if(GetComponent<sound_player>().using_sound)
		{
			// Clips come asynchronously; load_complete fills the channel properties when loading
			// finishes, so sounds played before that use whatever clip the channel holds.
			GetComponent<sound_player>().load (load_complete);
		}
		else
		{
			channle_properties_death.audio_clip = m_audio_death;
			channle_properties_bounce_1.audio_clip = m_audio_bounce_1;
			channle_properties_bounce_2.audio_clip = m_audio_bounce_2;
			
			channle_properties_rolling.audio_clip = m_audio_rolling;
		}
		
		// These flags are set whichever way the clips arrive.
		channle_properties_death.single_channel = true;
		channle_properties_bounce_1.single_channel = true;
		channle_properties_bounce_2.single_channel = true;
		
		channle_properties_rolling.single_channel = true;
		
		channle_properties_rolling.is_loop = true;
		
		// Only logs when the final cannon is missing; the next statement reads its position
		// regardless.
		if (game_manager.current_level_manager.final_cannon == null) {
			debug_velvevio.log ("from player: MISSING FINAL CANNON IN LEVEl!", true, true, debug_velvevio.VELVEVIO_ERROR_TYPE.E_CANNON);
		}
		
		// Example: a final cannon at y 12000 gives a win height of 15300.
		m_height_win_condition = game_manager.current_level_manager.final_cannon.transform.position.y
			+ 3300;
		
		// Both mountain worlds add the vehicle reset to the death callbacks; other worlds get only
		// the cannon reset added below.
		switch (game_manager.get_current_world ()) {
		case game_manager.game_worlds.MOUNTAIN_BASE:
			m_on_death_complete_callback_functions += worlds_common_script_vehicle_base.all_vehicles_return_to_waiting_for_player;
			break;
			
		case game_manager.game_worlds.MOUNTAIN_PEAKS:
			m_on_death_complete_callback_functions += worlds_common_script_vehicle_base.all_vehicles_return_to_waiting_for_player;
			break;
		}
		
		// Added after any vehicle reset, and a multicast delegate runs its handlers in the order
		// they were added.
		m_on_death_complete_callback_functions += worlds_common_cannon.all_cannons_return_to_waiting_for_player;
	}
	
	/// <summary>
	/// Maps the sound_player clips in order: first to bounce_1, second to death, third to bounce_2,
	/// fourth to rolling.
	/// </summary>
	public void load_complete(){
		channle_properties_bounce_1.audio_clip = GetComponent<sound_player>().get_audio_clip();
		channle_properties_death.audio_clip = GetComponent<sound_player>().get_second_audio_clip();
		channle_properties_bounce_2.audio_clip = GetComponent<sound_player>().get_third_audio_clip();
		
		channle_properties_rolling.audio_clip = GetComponent<sound_player>().get_fourth_audio_clip();
		
	}

	/// <summary>
	/// Per frame: squish check, tap handling, then exactly one attachment-specific branch from the
	/// else-if chain, followed by the bounce stuck timer and idle animation restart.
	/// </summary>
	void Update () {
		// Runs every frame so a pinch is caught even without a new collision event.
		SquishTest ();
		
		// Taps are routed by state to do_action_for_context and its stay and exit variants.
		if ( m_is_listening_for_input )
		{
			// Down and Up are true only on the press and release frames, while GetButton is true
			// every held frame, so the press frame can trigger both do_action_for_context and
			// do_action_for_context_stay.
			var fire_down = Input.GetButtonDown( "Fire1" );
			var fire_stay = Input.GetButton( "Fire1" );
			var fire_up = Input.GetButtonUp( "Fire1" );
			if( fire_down || fire_stay || fire_up ) // fire1 == left mouse button or screen touch
			{
				// Compares the tap in world space against the HUD threshold computed from the HUD
				// coin's parent (its world y plus its local y).
				var touch_point_y = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
				//in sophia level, y position of hud is negative, so add -self for positive
				var hud_area_top_position = game_manager.current_level_manager.hud_coin.transform.parent.position.y +
					+ game_manager.current_level_manager.hud_coin.transform.parent.localPosition.y;
				
				// Taps at or below the threshold are treated as HUD presses and ignored by the
				// player.
				if( touch_point_y > hud_area_top_position ) 	// hud is ignored
				{
					if(fire_down)
						do_action_for_context();			// only one action per click
					if(fire_stay)
						do_action_for_context_stay();
					if(fire_up)
						do_action_for_context_exit();
				}
			}
		}
		
		// Free-flight branch: only when attached to no cannon, bubble, vehicle or propeller and
		// not dead; the remaining branches are tried in order and only the first match runs.
		if(m_attached_cannon == null && m_attached_bubble_script == null && m_attached_vehicle == null && m_attached_propeller == null && m_current_player_state != player_state.DEAD)
		{
			if(m_current_player_state == player_state.FLYING)
			{
				// A downward speed beyond 1 unit per second turns flight into falling and swaps to
				// the capsule collider.
				if(m_rigidbody.velocity.y < -1)
				{
					ChangeCollider(collider_selection.CAPSULE);
					
					current_player_state = player_state.FALLING;
					m_current_animation_state = animation_state.FALL;
					start_animation_for_current_state();
				}
				
			}
			
			// Crossing the win height once records the background and foreground offsets in
			// game_manager statics and starts the next level.
			if( m_has_won == false )
			if( transform.position.y > m_height_win_condition )
			{
				m_has_won = true;
				game_manager.ms_background_offset = game_manager.current_level_manager.camera_script.background_script.get_material_offset().y;
				game_manager.ms_foreground_offset_from_previus_level = game_manager.current_level_manager.camera_script.foregrounds_script.m_foreground_2.transform.position.y 
																	- transform.position.y;
				
				game_manager.instance.start_loaded_level_from_background();
			}
		}
		else if(m_attached_cannon != null && m_current_player_state == player_state.LAUNCHING)
		{
			// Launch ends once the player is more than 210 units from the cannon, whether or not
			// anything was hit.
			float distance = Vector3.Distance(transform.position, m_attached_cannon.transform.position);
			
			if(distance > LAUNCH_CLEARANCE_DISTANCE)
			{
				launch_complete();
			}
		}
		else if(m_attached_cannon != null && m_current_player_state == player_state.FALLING)
		{
			float distance = Vector3.Distance(transform.position, m_attached_cannon.transform.position);
			
			if(distance > LAUNCH_CLEARANCE_DISTANCE)
			{
				finished_falling_out_of_cannon();
			}
		}
		else if(m_attached_cannon != null && m_current_player_state == player_state.IN_CANNON)
		{
			// Counts the camera lock delay down only for manual-fire cannons and locks the camera
			// when it reaches zero.
			if(!m_attached_cannon.m_Autofire && m_player_in_cannon_camera_lock_delay > 0.0f)
			{
				m_player_in_cannon_camera_lock_delay -= Time.deltaTime;
				
				if(m_player_in_cannon_camera_lock_delay <= 0.0f)
				{
					m_camera_script.lock_camera(true, 0.4f);
					m_player_in_cannon_camera_lock_delay = 0.0f;
				}
			}
		}
		else if(m_attached_propeller != null && m_current_player_state != player_state.ON_PROPELLER)
		{
			// The propeller reference is kept after leaving it until the player is 200 units away,
			// then released.
			float distance = Vector3.Distance(transform.position, m_attached_propeller.transform.position);
			
			if(distance > PROPELLER_CLEARANCE_DISTANCE)
			{
				reset_attached_propeller();
			}
		}
		else if(m_attached_bubble_script != null)
		{
			// Rising more than 50 units above the final cannon pops the bubble automatically.
			if(transform.position.y > game_manager.current_level_manager.final_cannon.transform.position.y + 50.0f)
			{
				m_attached_bubble_script.pop_bubble();
			}
		}
		else if(m_attached_vehicle != null)
		{
			// While in a mining cart the state is reassigned every frame through the property, so
			// player_change_state_event also runs every frame.
			if(m_attached_vehicle.GetComponent<worlds_common_script_vehicle_base>().get_vehicle_type() == worlds_common_script_vehicle_base.vehicle_type.MINING_CART)
			{
				current_player_state = player_state.IN_MINING_CART;
			}
		}
		
		// Stuck detection: the timer grows every bouncing frame, and if the player moves less than
		// 1.9 units on both axes between sampled frames for more than 4 seconds, the player is
		// killed.
		if(m_current_player_state == player_state.BOUNCING)
		{
			m_players_stuck_time += Time.deltaTime;
			
			if(m_should_test_stuck_time)
			{
				Vector2 distance;
				
				distance.x = Mathf.Abs(transform.position.x - m_last_stuck_position.x);
				distance.y = Mathf.Abs(transform.position.y - m_last_stuck_position.y);
				
				// Example: moving 0.5 on x and 2.0 on y between samples resets the timer because y
				// reached 1.9.
				if(distance.x >= 1.9f || distance.y >= 1.9f)
				{
					m_players_stuck_time = 0.0f; 
				}
				else if(distance.x < 1.9f && distance.y < 1.9f && m_players_stuck_time > 4.0f)
				{
					debug_velvevio.log ("killed by [ Timer ]");
					
					m_players_stuck_time = 0.0f;
					
					// Assigned before kill_player, which still proceeds because its guard checks
					// only killability and the death animation, not this state.
					current_player_state = player_state.DEAD;
					
					flurry_death_params flurry_params;
					flurry_params.world_number = ((int)game_manager.get_current_world()).ToString();
					flurry_params.level_number = ((int)game_manager.get_current_level()).ToString();
					// IndexOf gives -1 when the last cannon is null or not in the list.
					flurry_params.cannon_number = game_manager.current_level_manager.all_cannons.IndexOf(m_last_attached_cannon).ToString();
					flurry_params.cause_of_death_number = constants.FLURRY_CAUSE_OF_DEATH_VALUES[16];
					
					// bypass_pause false, so the death freeze runs.
					kill_player(flurry_params, false);
				}
				
				// Sample is updated only on test frames, so each comparison spans two frames.
				m_last_stuck_position = transform.position;
			}
			
			// Toggles whether the next frame samples position.
			m_should_test_stuck_time = !m_should_test_stuck_time;
		}
		
		// When an idle clip finishes, restarting the current state picks a fresh random idle clip.
		if(!m_animated_sprite.Playing && m_current_animation_state == animation_state.IDLE)
		{
			start_animation_for_current_state();
		}
	}
	
	/// <summary>
	/// Tap-down action chosen by state; states without a case ignore the tap.
	/// </summary>
	private void do_action_for_context()
	{
		switch(m_current_player_state)
		{
		case player_state.IN_CANNON:
			if(m_attached_cannon != null)
			{
				// A cannon that is neither frozen nor trapping launches the player; a frozen one
				// forwards the tap to its ice block instead.
				if(m_attached_cannon.is_frozen == false && !m_attached_cannon.m_trap_player)
				{
					// With the auto pilot active, the launch is left to the auto pilot script,
					// called with false here and with true from finish_attaching_to_cannon.
					if(worlds_common_auto_pilot.sm_active)
					{
						
						autopilot_script = FindObjectOfType(typeof(worlds_common_auto_pilot)) as worlds_common_auto_pilot;
						if(autopilot_script!=null)
						{
							autopilot_script.try_to_auto_pilot(false);
						}
					}
					else
					{
						// Unparents from the barrel pivot before launching so the impulse moves
						// the player in world space.
						transform.parent = null;
						launch_from_cannon();
					}
				}
				else if(m_attached_cannon.ice_block != null)
				{
					// Each tap goes to the ice block on the frozen cannon.
					m_attached_cannon.ice_block.process_tap();
				}
				else if(m_attached_cannon.is_frozen)
				{
					debug_velvevio.log ("Cannon is frozen but ice_block is null. THis is invalid", true, true, debug_velvevio.VELVEVIO_ERROR_TYPE.E_ENEMY);
				}
			}
			break;
			
		case player_state.IN_BUBBLE:
			m_attached_bubble_script.pop_bubble();
			break;
			
		// Tapping in a mining cart or ski lift jumps out of it.
		case player_state.IN_MINING_CART:
			detach_from_vehicle();
			break;
			
		case player_state.IN_SKI_LIFT:
			detach_from_vehicle();
			break;
			
		// Lunar lander thrust spans the whole press: start on down, jetting while held, end on
		// release.
		case player_state.IN_LUNAR_LANDER:
			if(m_attached_vehicle != null)
			{
				m_attached_vehicle.GetComponent<worlds_common_script_vehicle_lunar_lander>().lunar_lander_jet_start();
			}
			break;
			
		case player_state.ON_PROPELLER:
			detach_from_propeller();
			break;
			
		// The geyser handles the tap itself through the cached geyser script.
		case player_state.ON_GEYSER:
			if(m_attached_geyser != null)
			{
				m_attached_geyser_script.handle_touch_event();
			}
			break;
		}
	}
	
	/// <summary>
	/// Held-button action; only the lunar lander responds.
	/// </summary>
	private void do_action_for_context_stay()
	{
		switch(m_current_player_state)
		{
		case player_state.IN_LUNAR_LANDER:
			if(m_attached_vehicle != null)
			{
				m_attached_vehicle.GetComponent<worlds_common_script_vehicle_lunar_lander>().lunar_lander_jetting();
			}
			break;
		}
	}
	
	/// <summary>
	/// Release action; only the lunar lander responds.
	/// </summary>
	private void do_action_for_context_exit()
	{
		switch(m_current_player_state)
		{
		case player_state.IN_LUNAR_LANDER:
			if(m_attached_vehicle != null)
			{
				m_attached_vehicle.GetComponent<worlds_common_script_vehicle_lunar_lander>().lunar_lander_jet_end();
			}
			break;
		}
	}
	
	public delegate void start_auto_fire();
	
	/// <summary>
	/// Stops the current trail, optionally repositions the new one (all-zero offsets keep its
	/// position), and records the new id; the new trail is not started here but by launch_complete
	/// or force_current_trail_enabled.
	/// </summary>
	public void change_trail(flight_trail_id new_trail_id, float x_offset = 0.0f, float y_offset = 0.0f, float z_offset = 0.0f)
	{
		// Ids at or beyond the instantiated array length are ignored and the current trail keeps
		// running.
		if(m_velvevio_flight_trails.Length > (int)new_trail_id)
		{
			game_manager.particle_manager_script.stop_emitting(m_velvevio_trails[(int)m_current_trail_id]);
			
			if(x_offset != 0.0f || y_offset != 0.0f || z_offset != 0.0f)
			{
				m_velvevio_flight_trails[(int)new_trail_id].transform.localPosition = new Vector3(x_offset, y_offset, z_offset);
			}
			
			m_current_trail_id = new_trail_id;
		}
	}
	
	/// <summary>
	/// Selects NORMAL and stops it, so the next launch_complete replays the normal trail.
	/// </summary>
	public void change_trail_to_original()
	{
		change_trail(flight_trail_id.NORMAL);
		disable_flight_trail();
	}
	
	public void disable_flight_trail()
	{
		game_manager.particle_manager_script.stop_emitting(m_velvevio_trails[(int)m_current_trail_id]);
	}
	
	/// <summary>
	/// Restarts the current trail only when it is a non-NORMAL trail.
	/// </summary>
	public void force_current_trail_enabled()
	{
		if(m_velvevio_flight_trails.Length > (int)m_current_trail_id && m_current_trail_id > flight_trail_id.NORMAL)
		{
			game_manager.particle_manager_script.play(m_velvevio_trails[(int)m_current_trail_id]);
		}
	}
	
	/// <summary>
	/// Maps an animation state to a tk2d clip name; states without a case, such as JUMPING, fall
	/// back to idle_1.
	/// </summary>
	private string get_animation_name_for_animation_state(animation_state state)
	{
		switch(state)
		{
		case animation_state.BOUNCING:
			return ANIM_BOUNCE;
			
		case animation_state.IDLE:
			// Random.Range with int bounds excludes the maximum, so 0 to 3 are equally likely and
			// each idle clip has a one in four chance.
			switch(UnityEngine.Random.Range(0, 4))
			{
			case 0:
				return ANIM_IDLE_1;
				
			case 1:
				return ANIM_IDLE_2;
				
			case 2:
				return ANIM_IDLE_3;
				
			default:
				return ANIM_IDLE_4;
			}
			
		case animation_state.BLINK:
			return ANIM_BLINK;
			
		case animation_state.FLY:
			return ANIM_FLY;
			
		case animation_state.LAUNCH:
			return ANIM_LAUNCH;
			
		case animation_state.FALL:
			return ANIM_FALL;
			
		case animation_state.BUBBLE:
			return ANIM_BUBBLE;
			
		case animation_state.IN_BUBBLE:
			return ANIM_IN_BUBBLE;
			
		// Net capture reuses the inside-bubble clip.
		case animation_state.IN_NET:
			return ANIM_IN_BUBBLE;
			
		case animation_state.DEATH:
			return ANIM_DEATH;
			
		case animation_state.ENTER_CANNON:
			return ANIM_BOUNCE;
			
		case animation_state.ON_WINDMILL:
			return ANIM_WINDMILL;
		}
		
		return ANIM_IDLE_1;
	}
	
	/// <summary>
	/// Plays the clip for a new state; the same state is not restarted unless force_restart is
	/// true.
	/// </summary>
	private void start_animation(animation_state new_animation, bool force_restart = false)
	{
		if(m_current_animation_state != new_animation || force_restart)
		{
			m_current_animation_state = new_animation;
			
			m_animated_sprite.Play(get_animation_name_for_animation_state(new_animation));
		}
	}
	
	/// <summary>
	/// Replays the current state's clip from the start; for IDLE this also rerolls which idle clip
	/// plays.
	/// </summary>
	private void start_animation_for_current_state()
	{
		start_animation(m_current_animation_state, true);
	}
	
	/// <summary>
	/// Chooses the follow-up after a clip ends: BLINK goes to IDLE and LAUNCH to FLY, IDLE, FLY and
	/// FALL repeat, and every other state returns to IDLE.
	/// </summary>
	private void anim_transition_handler(tk2dAnimatedSprite sprite, int clip_id)
	{
		switch(m_current_animation_state)
		{
		case animation_state.IDLE:
			m_current_animation_state = animation_state.IDLE;
			break;
			
		case animation_state.BLINK:
			m_current_animation_state = animation_state.IDLE;
			break;
			
		case animation_state.FLY:
			m_current_animation_state = animation_state.FLY;
			break;
			
		case animation_state.LAUNCH:
			m_current_animation_state = animation_state.FLY;
			break;
			
		case animation_state.FALL:
			m_current_animation_state = animation_state.FALL;
			break;
			
		default:
			m_current_animation_state = animation_state.IDLE;
			break;
		}
		
		start_animation_for_current_state();
	}
	
#region cannon

	/// <summary>
	/// Fires the player out of the attached cannon along the barrel direction; does nothing until
	/// the cannon entry tween has finished.
	/// </summary>
	public void launch_from_cannon(start_auto_fire function_name = null)
	{
		if(m_attached_cannon != null && m_done_entering_cannon)
		{
			current_player_state = player_state.LAUNCHING;
			
			start_animation(animation_state.LAUNCH);
			
			// Launch direction comes from the barrel pivot's z rotation rather than the player's
			// own rotation.
			worlds_common_cannon cannon = m_attached_cannon.GetComponent<worlds_common_cannon>();
			Transform barrel_transform = cannon.barrel_pivot_transform;
			
			// Direction is (-sin z, cos z): at z = 0 the launch is straight up, at z = 90 it
			// points to -x, and at z = 270 it points to +x.
			float cos = Mathf.Cos(barrel_transform.rotation.eulerAngles.z * Mathf.Deg2Rad);
			float sin = Mathf.Sin(barrel_transform.rotation.eulerAngles.z * Mathf.Deg2Rad);
			transform.rotation = barrel_transform.rotation;
			
			// Unit vector scaled by PLAYER_LAUNCH_FORCE, so every cannon launch uses the same
			// impulse magnitude.
			Vector3 launch_impulse = new Vector3(-sin, cos, 0.0f);
			
			launch_impulse *= PLAYER_LAUNCH_FORCE;
			
			// The body must be non-kinematic for the impulse to move it, and zeroing velocity
			// makes the launch speed independent of prior motion.
			m_rigidbody.isKinematic = false;
			m_rigidbody.velocity = new Vector3 (0f, 0f, 0f);
			m_rigidbody.AddForce(launch_impulse, ForceMode.Impulse);
			
			// The capsule collider is used during flight.
			ChangeCollider(collider_selection.CAPSULE);
			
			if(m_attached_cannon != null)
			{
				m_attached_cannon.player_launched();
				
				// The final cannon gets no camera damping, a larger offset and a lower min_y;
				// other cannons use 0.4 damping, offset 320 and TONGUE_OFFSET as min_y.
				if(m_attached_cannon.CompareTag("final_cannon"))
				{
					m_camera_script.lock_camera(false, 0.3f);
					m_camera_script.m_destination_offset_property = 450f;
					m_camera_script.set_damp_times(0.0f);
					m_camera_script.min_y_property = -200f;
				}
				else
				{
					m_camera_script.lock_camera(false, 0.3f);
					m_camera_script.m_destination_offset_property = 320f;
					m_camera_script.set_damp_times(0.4f);
					m_camera_script.min_y_property = TONGUE_OFFSET;
				}
			}
			else
			{
				m_camera_script.lock_camera(false, 0.3f);
				m_camera_script.m_destination_offset_property = 320f;
				m_camera_script.set_damp_times(0.4f);
				m_camera_script.min_y_property = TONGUE_OFFSET;
			}
			
			// Kept until the next cannon is entered, where finish_attaching_to_cannon invokes it.
			callback_auto_pilot = function_name;
			m_player_in_cannon_camera_lock_delay = 0.0f;
		}
	}
	
	/// <summary>
	/// Ends a launch and enters normal flight; reached from Update at 210 units, from collisions
	/// during LAUNCHING, and from attach or warp triggers hit while launching.
	/// </summary>
	private void launch_complete()
	{
		if(m_attached_cannon != null)
		{
			// Re-enables the player's and cannon's colliders and forgets the cannon.
			collide_with_cannons();
		}
		
		// Moves the player to z -20 in front of the scenery.
		transform.position = new Vector3(transform.position.x, transform.position.y, -20);
		
		// Gravity stays off under auto pilot.
		if(!is_auto_pilot_on)
		m_rigidbody.useGravity = true;
		
		// Starts whichever trail change_trail last selected.
		if(m_velvevio_flight_trails.Length > (int)m_current_trail_id)
		{
			game_manager.particle_manager_script.play(m_velvevio_trails[(int)m_current_trail_id]);
		}
		
		current_player_state = player_state.FLYING;
		
		start_animation(animation_state.FLY);
		
		// Cleared so a later tap cannot relaunch from the cannon just left.
		m_done_entering_cannon = false;
	}
	
	/// <summary>
	/// Lets the player drop out of the cannon under gravity instead of being launched; Update
	/// finishes the exit once the player is 210 units away.
	/// </summary>
	public void fall_from_cannon()
	{
		if(m_attached_cannon != null && m_done_entering_cannon)
		{
			current_player_state = player_state.FALLING;
			
			start_animation(animation_state.FALL);
			
			m_rigidbody.isKinematic = false;
			m_rigidbody.useGravity = true;
			
			ChangeCollider(collider_selection.CAPSULE);
			
			// Unparents from the barrel pivot so the cannon's motion no longer carries the player.
			transform.parent = null;
		}
	}
	
	/// <summary>
	/// Completes a drop out of a cannon: restores the cannon and barrel colliders, tells the cannon
	/// the player left, and returns to normal falling.
	/// </summary>
	private void finished_falling_out_of_cannon()
	{
		m_attached_cannon.collider.enabled = true;
		m_attached_cannon.barrel_transform.collider.enabled = true;
		
		// The cannon is told before m_attached_cannon is cleared by collide_with_cannons at the
		// end.
		m_attached_cannon.detach_player();
		
		transform.position = new Vector3(transform.position.x, transform.position.y, -20);
		
		current_player_state = player_state.FALLING;
		
		m_done_entering_cannon = false;
		
		collide_with_cannons();
	}
	
	/// <summary>
	/// Restores collision between the player and the attached cannon; called at the start of other
	/// attach paths so an abandoned cannon does not keep its colliders off.
	/// </summary>
	private void collide_with_cannons()
	{
		// Uses the collider shortcut of this GameObject and makes the body dynamic again.
		collider.enabled = true;
		m_rigidbody.isKinematic = false;
		
		if(m_attached_cannon != null)
		{
			m_attached_cannon.collider.enabled = true;
			m_attached_cannon.barrel_transform.collider.enabled = true;
			
			m_attached_cannon = null;
		}
	}
	
	/// <summary>
	/// Starts entering a cannon: freezes physics, parents to the barrel pivot and tweens into
	/// IN_CANNON_OFFSET; finish_attaching_to_cannon completes it when the tween ends.
	/// </summary>
	public void attach_to_cannon(worlds_common_cannon cannon_base)
	{
		// Scale is reset even when the guard below rejects the attach, undoing the y flip a
		// propeller exit can leave.
		transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		
		// Re-entry is refused while dead, already inside or already attaching; RESPAWN passes,
		// which is how respawns reattach.
		if(m_current_player_state != player_state.DEAD && m_current_player_state != player_state.IN_CANNON && m_current_player_state != player_state.ATTACHING_TO_CANNON)
		{
			current_player_state = player_state.ATTACHING_TO_CANNON;
			
			m_attached_cannon = cannon_base;
			
			// Both body colliders are off during the tween so nothing else is hit on the way in.
			ChangeCollider(collider_selection.NULL);
			
			m_rigidbody.isKinematic = true;
			m_rigidbody.useGravity = false;
			
			// Parenting to the pivot makes the player follow barrel rotation, and the tween
			// targets are local to it.
			transform.parent = cannon_base.barrel_pivot_transform;
			
			start_animation(animation_state.ENTER_CANNON);
			
			Transform barrel_transform = cannon_base.barrel_pivot_transform;
			
			// Puts the player at z -19 before the tween starts.
			transform.position = new Vector3(transform.position.x, transform.position.y, -19);
			
			Vector3 desired_position = cannon_base.transform.position + IN_CANNON_OFFSET;
			Vector3 desired_euler = cannon_base.player_attach_transform.rotation.eulerAngles;
			// a points from the barrel pivot to the cannon position plus IN_CANNON_OFFSET and b
			// points from the barrel pivot to the player; their angle sets the tween duration.
			Vector3 a = desired_position - barrel_transform.position;
			Vector3 b = transform.position - barrel_transform.position;
			// Duration in seconds: at 0 degrees cos is 1, giving 0.15; above 60 degrees cos is
			// clamped to 0.5, giving 0.075 up to 90 degrees and 0.09 beyond (0.18 times 0.5).
			float angle = Vector3.Angle(a, b);
			float cos = Mathf.Cos(angle * Mathf.Deg2Rad);
			if(cos < 0.5)
				cos = 0.5f;
			float speed;
			if(angle > 90)
				speed = Mathf.Abs(0.18f * cos);
			else 
				speed = Mathf.Abs(0.15f * cos);
			
			// Camera lock is forced off during the entry; finish_attaching_to_cannon decides
			// whether to lock again.
			m_camera_script.force_lock_camera(false);
			
			// Autofire cannons snap the player to the barrel rotation and tween only the position;
			// other cannons also tween rotation to the player_attach_transform's euler angles.
			if(cannon_base.m_Autofire)
			{
				transform.rotation = barrel_transform.rotation;
				Go.to(transform, speed, new GoTweenConfig().localPosition(IN_CANNON_OFFSET, false).onComplete(delegate( AbstractGoTween c ) {
					finish_attaching_to_cannon(cannon_base);
				} ));
			}
			else
			{
				Go.to(transform, speed, 
					new GoTweenConfig().localPosition(IN_CANNON_OFFSET, false)
					.rotation(desired_euler, false)
					.onComplete(delegate( AbstractGoTween c ) {
						finish_attaching_to_cannon(cannon_base);
					} ));
			}
			
			// Any running trail is stopped on entry.
			disable_flight_trail();
			
			// Forces a full garbage collection on every cannon entry.
			System.GC.Collect();
		}
	}
	
	/// <summary>
	/// Tween completion for attach_to_cannon: marks the player inside, notifies the cannon, sets
	/// the camera and, for autofire cannons, immediately launches again.
	/// </summary>
	private void finish_attaching_to_cannon(worlds_common_cannon cannon_base)
	{
		// The captured cannon may have been destroyed before the tween ended; Unity's null check
		// on a destroyed object makes this skip the whole finish.
		if(cannon_base != null)
		{
			current_player_state = player_state.IN_CANNON;
			
			start_animation(animation_state.IDLE);
			
			cannon_base.player_attached();
			
			m_done_entering_cannon = true;
			
			// Zeroes local rotation so the player lines up with the barrel pivot.
			transform.localEulerAngles = Vector3.zero;
			
			// Moving cannons keep the camera unlocked with light damping; static ones lock it.
			if(m_attached_cannon.is_moving)
			{
				m_camera_script.lock_camera(false, 0.3f);
				m_camera_script.set_damp_times(0.075f);
				m_camera_script.m_destination_offset_property = 350.0f;
				m_camera_script.min_y_property = -200f;
			}
			else
			{
				m_camera_script.lock_camera(true, 0.4f);
				m_camera_script.m_destination_offset_property = 320.0f;
				m_camera_script.min_y_property = -200f;
				
			}
			
			// Only manual-fire cannons become the respawn point.
			if(!m_attached_cannon.m_Autofire)
			{
				m_last_attached_cannon = m_attached_cannon;
			}
			// Runs the auto pilot callback stored by the previous launch.
			if(callback_auto_pilot!=null)
				callback_auto_pilot();
			
			// Entering the final cannon starts the level ending event and clears energy_just_used.
			if(cannon_base.CompareTag("final_cannon"))
			{
				game_manager.current_level_manager.khan_level_ending_script.start_event();
				//energy meter only decreased if it is used ,reset it as false for final cannon
				game_manager.energy_just_used = false; 
			}
			
			// Autofire cannons relaunch straight away, through the auto pilot when it is active.
			if(m_attached_cannon.m_Autofire)
			{
				if(worlds_common_auto_pilot.sm_active)
				{
					autopilot_script = FindObjectOfType(typeof(worlds_common_auto_pilot)) as worlds_common_auto_pilot;
					if(autopilot_script!=null)
					{
						autopilot_script.try_to_auto_pilot(true);
					}
				}
				else
				{
					transform.parent = null;
					launch_from_cannon();
				}
			}
		}
	}
	
#endregion

#region bubble

	/// <summary>
	/// Takes the bubble's "soapy_reflection" child; the bubble script is read from its parent, and
	/// the player is tweened in and held by a FixedJoint on that child.
	/// </summary>
	private void attach_to_bubble(GameObject bubble)
	{
		// Releases any cannon first so its colliders are restored.
		collide_with_cannons();
		
		// Both body colliders go off while inside the bubble; detach_from_bubble turns the sphere
		// back on.
		m_sphere_collider.enabled = false;
		m_capsule_collider.enabled = false;
		
		// Mass drops to 1 while carried; detach_from_bubble restores m_rigid_body_starting_mass.
		m_rigidbody.mass = 1.0f;
		m_rigidbody.useGravity = false;
		
		transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		
		current_player_state = player_state.IN_BUBBLE;
		
		start_animation(animation_state.IN_BUBBLE);
		
		m_bubble_parts.SetActive(true);
		
		// Set before the tween so Update and taps can pop the bubble even while the player is
		// still moving in.
		m_attached_bubble_script = bubble.transform.parent.gameObject.GetComponent<world_1_common_script_bubble>();
		
		m_attached_bubble_script.attaching_player();
		
		m_camera_script.lock_camera(false, 0.3f);
		m_camera_script.set_damp_times(0.5f);
		m_camera_script.m_destination_offset_property = 500.0f;
		m_camera_script.min_y_property = -200f;
		// After the 0.1 s tween the position is snapped exactly, nudged 6 units along the player's
		// up, and joined to the bubble.
		Go.to(transform, 0.1f, new GoTweenConfig().position(bubble.transform.position, false).onComplete(
			delegate(AbstractGoTween c){
				transform.position = bubble.transform.position;
				transform.localPosition += transform.rotation * (Vector3.up * 6);
				
				// The joint lives on the bubble object and connects to the player's rigidbody, so
				// the bubble carries the player.
				FixedJoint temp = bubble.AddComponent<FixedJoint>();
				
				temp.anchor = new Vector3(0.0f, 0.0f ,1.0f);
				temp.axis = new Vector3(0.0f, 0.0f ,1.0f);
				temp.connectedBody = m_rigidbody;
				
				// this != null uses Unity's overloaded equality, which also reports a destroyed
				// component as null, since the callback can run after destruction.
				if(this != null && m_attached_bubble_script != null && m_attached_bubble_script.transform != null)
				{
					m_attached_bubble_script.transform.position += new Vector3(0.0f, 0.0f ,-1.0f);
				}
				else if(this == null)
				{
					debug_velvevio.log ("this (worlds_common_player script) is null... WHA!!!");
				}
				else if(m_attached_bubble_script == null)
				{
					debug_velvevio.log ("m_attached_bubble_script is null");
				}
				else if(m_attached_bubble_script.transform == null)
				{
					debug_velvevio.log ("m_attached_bubble_script.transform is null");
				}
			}
		));
	}
	
	/// <summary>
	/// Leaves the bubble: sphere collider on, falling state, bubble visuals hidden, mass and
	/// gravity restored; does nothing when no bubble is attached.
	/// </summary>
	public void detach_from_bubble()
	{
		if(m_attached_bubble_script != null)
		{
			// The sphere collider is restored here, whereas a cannon launch uses the capsule.
			ChangeCollider(collider_selection.SPHERE);
			
			current_player_state = player_state.FALLING;
			m_current_animation_state = animation_state.FALL;
			
			start_animation_for_current_state();
			
			m_bubble_parts.SetActive(false);
			
			m_attached_bubble_script = null;
			
			m_rigidbody.mass = m_rigid_body_starting_mass;
			m_rigidbody.useGravity = true;
			m_rigidbody.isKinematic = false;
			
			// force_set_damp_times is used here while most attach paths call set_damp_times.
			m_camera_script.force_set_damp_times(0.3f);
			m_camera_script.m_destination_offset_property = 500.0f;
		}
	}

#endregion

#region vehicle

	/// <summary>
	/// Boards a mining cart, ski lift or lunar lander: configures collider, state and camera per
	/// type, tweens onto the vehicle, then hands the transform to the vehicle script.
	/// </summary>
	private void attach_to_vehicle(GameObject vehicle)
	{
		transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		float cameraDamp = 0.0f;
		
		// A previous vehicle is released first by re-enabling its colliders.
		if(m_attached_vehicle != null)
		{
			reset_attached_vehicle();
		}
		
		m_attached_vehicle = vehicle;
		
		m_attached_vehicle_base_script = vehicle.GetComponent<worlds_common_script_vehicle_base>();
		
		// The body becomes kinematic so the vehicle script can move the transform directly.
		m_rigidbody.isKinematic = true;
		m_rigidbody.useGravity = false;
		
		// Non-empty means the lander shows a fixed skin sprite instead of playing the idle clip.
		string vehicle_sprite_switch = string.Empty;
		
		// Types without a case keep the current collider and state and a camera damping of 0.
		switch(m_attached_vehicle_base_script.get_vehicle_type())
		{
		case worlds_common_script_vehicle_base.vehicle_type.MINING_CART:
			ChangeCollider(collider_selection.SPHERE);
			
			current_player_state = player_state.IN_MINING_CART;
			
			cameraDamp = 0.5f;
			m_camera_script.m_destination_offset_property = 500.0f;
			m_camera_script.min_y_property = -200f;
			break;
			
		case worlds_common_script_vehicle_base.vehicle_type.SKI_LIFT:
			ChangeCollider(collider_selection.SPHERE);
			
			current_player_state = player_state.IN_SKI_LIFT;
			
			cameraDamp = 1.0f;
			m_camera_script.m_destination_offset_property = 450.0f;
			m_camera_script.min_y_property = -200f;
			break;
			
		case worlds_common_script_vehicle_base.vehicle_type.LUNAR_LANDER:
			ChangeCollider(collider_selection.NULL);
			
			current_player_state = player_state.IN_LUNAR_LANDER;
			
			cameraDamp = 1.0f;
			m_camera_script.m_destination_offset_property = 450.0f;
			m_camera_script.min_y_property = -200f;
			
			// Two skins swap in a dedicated in-lander sprite; every other skin keeps the idle
			// animation.
			if(game_manager.skin_equipped == constants.skins.ST_PATTYFULL)
			{
				vehicle_sprite_switch = "velvevio_st_patty_skin_in_ufo";
			}
			else if(game_manager.skin_equipped == constants.skins.PIRATEFULL)
			{
				vehicle_sprite_switch = "velvevio_pirate_skin_in_ufo";
			}
			
			break;
		}
		
		// Plays the entry clip during the tween, like entering a cannon.
		start_animation(animation_state.ENTER_CANNON);
		Go.to (transform, 0.1f, 
			new GoTweenConfig().position(vehicle.transform.position, false)
			.onComplete(delegate( AbstractGoTween c ) {
				// attach_player_transform runs only after the tween, while attach_player below
				// runs immediately.
				m_attached_vehicle_base_script.attach_player_transform(transform);
				
				if(vehicle_sprite_switch != string.Empty)
				{
					m_animated_sprite.Stop();
					m_animated_sprite.SetSprite(vehicle_sprite_switch);
				}
				else
				{
					start_animation(animation_state.IDLE);
				}
				
				// From here on a tap can exit the vehicle.
				m_done_entering_vehicle = true;
				
				m_camera_script.lock_camera(false, 0.3f);
				m_camera_script.set_damp_times (cameraDamp);
			} ));
		
		m_attached_vehicle_base_script.attach_player();
	}
	
	/// <summary>
	/// Exits a vehicle with an upward impulse; does nothing before the entry tween finished;
	/// is_dead also tells the vehicle it broke.
	/// </summary>
	public void detach_from_vehicle(bool is_dead = false)
	{
		if(m_attached_vehicle != null && m_done_entering_vehicle)
		{
			// Unparents and restores physics before applying the exit impulse.
			transform.parent = null;
			
			m_rigidbody.useGravity = true;
			m_rigidbody.isKinematic = false;
			
			// Moves 2 units toward the camera on exit.
			transform.position += new Vector3 (0f, 0f, -2f);
			
			// Base exit impulse of 25000 up; a mining cart multiplies it by 1.52, giving 38000.
			Vector3 vehicle_left_boost = new Vector3(0.0f, 25000.0f, 0.0f);
			
			m_attached_vehicle_base_script.detach_player(is_dead);
			
			// Velocity starts at the vehicle's vertical speed so the impulse adds to the vehicle's
			// motion.
			m_rigidbody.velocity = new Vector3(0.0f, m_attached_vehicle_base_script.get_speed_y(), 0.0f);
			
			if(m_attached_vehicle_base_script.get_vehicle_type() == worlds_common_script_vehicle_base.vehicle_type.MINING_CART)
			{
				vehicle_left_boost *= 1.52f;
			}
			
			// The sphere collider is active after the exit.
			ChangeCollider(collider_selection.SPHERE);
			
			m_rigidbody.AddForce(vehicle_left_boost, ForceMode.Impulse);
			
			current_player_state = player_state.FALLING;
			start_animation(animation_state.FALL);
			
			m_done_entering_vehicle = false;
			
			m_camera_script.force_set_damp_times (0.4f);
			m_camera_script.m_destination_offset_property = 500.0f;
			m_camera_script.min_y_property = TONGUE_OFFSET;
			
			// Clears the vehicle reference now and re-enables the vehicle's colliders after the
			// vehicle's own reset delay.
			StartCoroutine(detaching_from_vehicle(m_attached_vehicle_base_script.reset_time_after_detach));
			
			if(is_dead)
			{
				m_attached_vehicle_base_script.broke();
			}
		}
	}
	
	/// <summary>
	/// Forgets the vehicle at once but keeps a local reference so its colliders can be re-enabled
	/// after time_to_reset seconds.
	/// </summary>
	private IEnumerator detaching_from_vehicle(float time_to_reset = 2.0f)
	{
		GameObject temp = m_attached_vehicle;
		
		m_attached_vehicle = null;
		
		yield return new WaitForSeconds(time_to_reset);
		
		reset_vehicle_colliders(temp);
		
		m_camera_script.force_set_damp_times (0.3f);	
	}
	
	/// <summary>
	/// Immediate form of the exit reset: re-enables colliders and forgets the vehicle without
	/// waiting.
	/// </summary>
	private void reset_attached_vehicle()
	{
		if(m_attached_vehicle != null)
		{
			reset_vehicle_colliders(m_attached_vehicle);
			
			m_attached_vehicle = null;
			
			m_camera_script.force_set_damp_times (0.3f);
		}
	}
	
	/// <summary>
	/// Re-enables a vehicle's collision; lunar landers (tagged lunar_lander and not named with
	/// "glass") have several colliders, other vehicles a single one.
	/// </summary>
	private void reset_vehicle_colliders(GameObject vehicle)
	{
		if(vehicle != null)
		{
			// Non-vehicle objects are logged and left unchanged.
			if(vehicle.GetComponent<worlds_common_script_vehicle_base>() == null)
			{
				debug_velvevio.log ("gameobject is not a vehicle");
				return;
			}
			
			if(vehicle.CompareTag("lunar_lander") && !vehicle.name.Contains("glass"))
			{
				worlds_common_script_vehicle_lunar_lander lunar_lander_base = vehicle.GetComponent<worlds_common_script_vehicle_lunar_lander>();
				
				for(int i = 0; i != lunar_lander_base.m_colliders.Length; ++i)
				{
					lunar_lander_base.m_colliders[i].enabled = true;
				}
			}
			else
			{
				vehicle.collider.enabled = true;
			}
		}
	}

#endregion

#region geyser

	/// <summary>
	/// Mounts a geyser: parents to the geyser top, freezes physics and tweens to
	/// PLAYER_GEYSER_OFFSET; the geyser script is notified when the tween starts.
	/// </summary>
	private void attach_to_geyser(GameObject geyser)
	{
		collide_with_cannons();
		
		transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		
		ChangeCollider(collider_selection.NULL);
		
		m_attached_geyser_script = geyser.GetComponent<world_3_common_script_geyser>();
		
		// Parenting makes the player ride the geyser top, and the tween target is local to it.
		transform.parent = m_attached_geyser_script.m_geyser_top;
		transform.localPosition += new Vector3( 0.0f, 0.0f, 1.0f );
		
		// The body is kinematic while on the geyser, so only the geyser moves the player.
		m_rigidbody.isKinematic = true;
		
		m_rigidbody.useGravity = false;
		
		m_attached_geyser = geyser;
		
		current_player_state = player_state.ON_GEYSER;
		
		start_animation(animation_state.ENTER_CANNON);
		
		// Tween targets (0, 105, 1) locally over 0.1 s.
		Go.to (transform, 0.1f, new GoTweenConfig().localPosition(new Vector3(0.0f, PLAYER_GEYSER_OFFSET, 1.0f), false).onStart(delegate( AbstractGoTween g ) {
			
			m_attached_geyser_script.on_player_attached(transform);
			
		} ).onComplete(delegate( AbstractGoTween c ) {
			
			finish_attaching_to_geyser();
			
		} ));
	}
	
	/// <summary>
	/// Pins the final position and rotation, then switches the sphere collider to a trigger and
	/// plays the bouncing clip.
	/// </summary>
	private void finish_attaching_to_geyser()
	{
		transform.localPosition = new Vector3(0.0f, PLAYER_GEYSER_OFFSET, 1.0f);
		transform.eulerAngles = Vector3.zero;
		
		// As a trigger the sphere reports level geometry through OnTriggerEnter, whose ON_GEYSER
		// branch forwards those contacts to the geyser script.
		ChangeCollider(collider_selection.SPHERE, trigger_selection.TURE);
		
		start_animation(animation_state.BOUNCING);
		
		m_camera_script.set_damp_times (1.0f);
		m_camera_script.m_destination_offset_property = 500.0f;
		m_camera_script.min_y_property = -200f;
	}
	
	/// <summary>
	/// Leaves the geyser, restoring gravity and a solid sphere collider; does nothing when no
	/// geyser is attached, so collision handlers call it unconditionally.
	/// </summary>
	public void detach_from_geyser()
	{
		if(m_attached_geyser != null)
		{
			m_rigidbody.useGravity = true;
			m_rigidbody.isKinematic = false;
			
			ChangeCollider(collider_selection.SPHERE, trigger_selection.FALSE);
			
			// The geyser is notified before both references are cleared.
			if(m_attached_geyser_script != null)
			{
				m_attached_geyser_script.on_player_detach();
			}
			
			m_attached_geyser = null;
			m_attached_geyser_script = null;
		}
	}

#endregion

#region propeller

	/// <summary>
	/// Grabs a propeller arm: the arm's parent is the propeller the player remembers and the camera
	/// follows, while the player is parented to the arm itself.
	/// </summary>
	private void attach_to_propeller(GameObject propeller_arm)
	{
		// Releases any previous propeller so its collision is reset first.
		if(m_attached_propeller != null)
		{
			reset_attached_propeller();
		}
		
		Transform parent_transform = propeller_arm.transform.parent;
		
		float propeller_x_offset = WINDMILL_X_OFFSET;
		
		// Releases any cannon first so its colliders come back.
		collide_with_cannons();
		
		m_attached_propeller = parent_transform.gameObject;
		
		// A solid sphere collider is used on the propeller.
		ChangeCollider(collider_selection.SPHERE, trigger_selection.FALSE);
		
		m_rigidbody.isKinematic = true;
		m_rigidbody.useGravity = false;
		
		// Parenting to the arm makes the player swing with it.
		transform.parent = propeller_arm.transform;
		
		transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		
		transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
		
		// The camera targets the propeller object rather than the player until
		// detach_from_propeller restores it.
		m_camera_script.m_target_property = parent_transform;
		m_camera_script.lock_camera(false, 0.3f);
		
		current_player_state = player_state.ON_PROPELLER;
		start_animation(animation_state.ON_WINDMILL);
		
		// Example: the player sits at (44, 20, -1) in the arm's local space.
		m_propeller_attach_location = new Vector3(propeller_x_offset, 20.0f, -1.0f);
		Go.to (transform, 0.1f, new GoTweenConfig().localPosition(m_propeller_attach_location, false).onComplete(delegate( AbstractGoTween c ) {
			finish_attaching_to_propeller(m_attached_propeller);
		} ));
	}
	
	/// <summary>
	/// Tween completion: marks the player as riding, locks the camera and notifies the propeller
	/// script when present.
	/// </summary>
	private void finish_attaching_to_propeller(GameObject propeller)
	{
		m_attached_propeller = propeller;
		
		m_rigidbody.useGravity = false;
		
		current_player_state = player_state.ON_PROPELLER;
		
		start_animation(animation_state.ON_WINDMILL);
		
		m_camera_script.set_damp_times(0.1f);
		m_camera_script.m_destination_offset_property = 320.0f;
		m_camera_script.min_y_property = -200f;
		m_camera_script.lock_camera(true, 0.3f);
		
		world_4_common_script_propeller temp = m_attached_propeller.GetComponent<world_4_common_script_propeller>();
		
		if(temp!=null)
			temp.player_attached();
		
		transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
	}
	
	/// <summary>
	/// Lets go of the propeller and applies a launch impulse in the player's own frame, chosen from
	/// the arm angle and spin direction.
	/// </summary>
	public void detach_from_propeller()
	{
		float propeller_angle = 0.0f;
		world_4_common_script_propeller propeller_script = null;
		
		if(m_attached_propeller != null)
		{
			current_player_state = player_state.FLYING;
			
			start_animation(animation_state.FALL);
			
			m_rigidbody.useGravity = true;
			m_rigidbody.isKinematic = false;
			
			// The arm angle is read before unparenting, since the parent is lost afterwards.
			propeller_angle = transform.parent.transform.localEulerAngles.z;
			
			transform.parent = null;
			transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			
			// The propeller script is read here and used again below to pick the launch direction.
			propeller_script = m_attached_propeller.GetComponent<world_4_common_script_propeller>();
			
			if(propeller_script!=null)
				propeller_script.detach_player();
		}
		
		// The capsule collider is used after leaving, as after a cannon launch.
		ChangeCollider(collider_selection.CAPSULE, trigger_selection.FALSE);
		
		Vector3 launch_impulse;
		
		if(!propeller_script.m_counter_clockwise)
		{
			// On a clockwise propeller, an arm within one degree of 90 or 270 throws the player
			// downward and flips its y scale; any other angle throws upward. Example: 90.5 goes
			// down, 92 goes up.
			if((propeller_angle > 89 && propeller_angle < 91) || (propeller_angle > 269 && propeller_angle < 271))
			{
				launch_impulse = Vector3.down;
				
				transform.localScale = new Vector3(transform.localScale.x, -transform.localScale.y, transform.localScale.z);
			}
			else
			{
				launch_impulse = Vector3.up;
			}
		}
		else
		{
			// Counter-clockwise propellers always throw upward.
			launch_impulse = Vector3.up;
		}
		
		

		// Same magnitude as a cannon launch.
		launch_impulse *= PLAYER_LAUNCH_FORCE;

		m_rigidbody.isKinematic = false;
		m_rigidbody.velocity = new Vector3 (0f, 0f, 0f);
		// AddRelativeForce applies the impulse in the player's local frame, so up and down follow
		// the rotation kept from the arm.
		m_rigidbody.AddRelativeForce (launch_impulse, ForceMode.Impulse);
		
		
		// Stops any tween still running on the transform, such as an unfinished attach tween.
		remove_tweens();
		
		// The camera follows the player again.
		m_camera_script.m_target_property = transform;
		m_camera_script.lock_camera(false, 0.3f);
		m_camera_script.force_set_damp_times (0.4f);
		m_camera_script.m_destination_offset_property = 320.0f;
		m_camera_script.min_y_property = -200f;
	}
	
	/// <summary>
	/// Resets the propeller's collision and forgets it; Update calls this once the player is far
	/// enough away.
	/// </summary>
	private void reset_attached_propeller()
	{
		reset_propeller_collider(m_attached_propeller);
		
		m_attached_propeller = null;
	}
	
	/// <summary>
	/// Propellers without the script are left unchanged.
	/// </summary>
	private void reset_propeller_collider(GameObject propeller)
	{
		world_4_common_script_propeller propeller_script = propeller.GetComponent<world_4_common_script_propeller>();
		
		if(propeller_script != null)
		{
			propeller_script.reset_collision();
		}
	}

#endregion

#region tongue

	/// <summary>
	/// Sticks the player to a tongue immediately, or tweens into a net first; ignored while already
	/// attaching to or held by a tongue, net or cannon.
	/// </summary>
	private void attach_to_object(GameObject object_to_attach)
	{

		
		// The guard stops a second contact from reattaching while a tongue or net capture is in
		// progress.
		if(m_current_player_state != player_state.ATTACHING_TO_NET && 
			m_current_player_state != player_state.ATTACHING_TO_CANNON &&
			m_current_player_state != player_state.STUCK_ON_TONGUE && 
			m_current_player_state != player_state.IN_NET )
		{
			collide_with_cannons();
			
			transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			
			m_sphere_collider.enabled = false;
			m_capsule_collider.enabled = false;
			m_rigidbody.useGravity = false;
			
			// Tongue capture needs no tween; every other attach target is treated as a net.
			if(object_to_attach.GetComponent<world_1_common_script_sophia_tongue>() != null)
			{
				current_player_state = player_state.STUCK_ON_TONGUE;
				
				finish_attaching_to_object(object_to_attach);
			}
			else
			{
				current_player_state = player_state.IN_NET;
				
				// Nets tween the player to their position over 0.1 s before finishing.
				Go.to (transform, 0.1f, new GoTweenConfig().position(object_to_attach.transform.position, false).onComplete(
					delegate(AbstractGoTween c){
						finish_attaching_to_object(object_to_attach);
					}
				));
			}
		}
	}
	
	/// <summary>
	/// Completes the capture: a tongue gets a FixedJoint to the player, a net makes the player
	/// kinematic; either way the target is told and remembered in m_attached_object.
	/// </summary>
	private void finish_attaching_to_object(GameObject object_to_attach)
	{
		world_1_common_script_sophia_tongue script_1 = object_to_attach.GetComponent<world_1_common_script_sophia_tongue>();
		
		if(script_1 != null)
		{
			// The joint lives on the tongue, anchored at TONGUE_OFFSET below it, and holds the
			// player's rigidbody.
			FixedJoint join = object_to_attach.AddComponent<FixedJoint>();
			
			if(join != null)
			{
				transform.position = object_to_attach.transform.position;
				
				// Anchor y of -100 places the player at that offset on the tongue.
				join.anchor = new Vector3(0.0f, TONGUE_OFFSET, 1.0f);
				join.axis = new Vector3(0.0f, 0.0f ,1.0f);
				join.connectedBody = m_rigidbody;
				
				start_animation(animation_state.IN_BUBBLE);
				
				script_1.did_attach(gameObject);
				
				m_attached_object = object_to_attach;
				
				m_camera_script.m_destination_offset_property = 500.0f;
			}
		}
		else
		{
			// Objects with neither script are not remembered.
			world_1_common_ai_bobby_net script_2 = object_to_attach.GetComponent<world_1_common_ai_bobby_net>();
			
			if(script_2 != null)
			{
				m_bubble_parts.SetActive(true);
			
				// The net holds the player by making the body kinematic.
				m_rigidbody.isKinematic = true;
				
				start_animation(animation_state.IN_NET);
				
				script_2.did_attach(gameObject);
				
				m_camera_script.set_damp_times(0);
				m_camera_script.m_destination_offset_property = 500.0f;
				
				m_attached_object = object_to_attach;
			}
		}
	}
	
	/// <summary>
	/// Releases the player from a tongue, net or cannon; the final physics and camera reset runs
	/// even when attached_object is null.
	/// </summary>
	public void detach_from_object(GameObject attached_object)
	{
		if(attached_object != null)
		{
			// Any FixedJoint on the object is disconnected and destroyed first.
			FixedJoint temp = attached_object.GetComponent<FixedJoint>();

			if(temp != null)
			{
				temp.connectedBody = null;
				Destroy(temp);
			}
			
			// Tongue and net objects carry the "attach" tag; each present script is told the
			// player left.
			if(attached_object.CompareTag("attach"))
			{
				world_1_common_script_sophia_tongue script_1 = attached_object.GetComponent<world_1_common_script_sophia_tongue>();
				
				if(script_1 != null)
				{
					script_1.did_detach(gameObject);
				}
				
				world_1_common_ai_bobby_net script_2 = attached_object.GetComponent<world_1_common_ai_bobby_net>();
				
				if(script_2 != null)
				{
					script_2.did_detach(gameObject);
				}
			}
			
			// Cannon objects also make the player drop out, falling with the capsule collider.
			if(attached_object.CompareTag("cannon") || attached_object.CompareTag("start_cannon"))
			{
				if(attached_cannon.Equals(attached_object))
				{
					attached_cannon.detach_player();
				}
				else
				{
					attached_object.GetComponent<worlds_common_cannon>().detach_player();
				}
				
				transform.parent = null;
				
				ChangeCollider(collider_selection.CAPSULE);
				
				m_current_animation_state = animation_state.FALL;
				current_player_state = player_state.FALLING;
				
				start_animation_for_current_state();
				
				m_camera_script.m_destination_offset_property = 500.0f;
			}
			
			// The remembered object is only cleared when it is the one being released.
			if(attached_object.Equals(m_attached_object))
			{
				m_attached_object = null;
			}
		}
		
		// Always restores visuals, gravity, dynamics and the player's collider.
		m_bubble_parts.SetActive(false);
		
		m_rigidbody.useGravity = true;
		
		m_rigidbody.isKinematic = false;
		collider.enabled = true;
		m_camera_script.lock_camera(false, 0.3f);
		// Camera damping becomes 500 when the player ends up falling and 0.3 otherwise.
		if(current_player_state == player_state.FALLING)
		{
			m_camera_script.set_damp_times(500);
		}
		else
		{
			m_camera_script.set_damp_times(0.3f);
		}
	}
	
#endregion

#region death

	/// <summary>
	/// Starts a death: sends the analytics event, leaves vehicle and geyser, disables collisions
	/// and plays the death clip; ignored while unkillable or already dying.
	/// </summary>
	public void kill_player(flurry_death_params flurry_params_death, bool bypass_pause = false)
	{
		// The DEATH animation check makes repeated kills during the same death do nothing.
		if ( (m_is_killable == true) && (m_current_animation_state != animation_state.DEATH) )
		{
			// The event is sent only when every parameter string is present.
			if(flurry_params_death.world_number != null 
				&& flurry_params_death.level_number != null 
				&& flurry_params_death.cannon_number != null
				&& flurry_params_death.cause_of_death_number != null)
			{
				var Params = new Dictionary<string, object>();
				Params.Add(constants.FLURRY_PARAM_VALUES[0], flurry_params_death.world_number);
				Params.Add(constants.FLURRY_PARAM_VALUES[1], flurry_params_death.level_number);
				Params.Add(constants.FLURRY_PARAM_VALUES[2], flurry_params_death.cannon_number);
				Params.Add(constants.FLURRY_PARAM_VALUES[3], flurry_params_death.cause_of_death_number);
				
				// Sends the event through Apsalar.SendEvent with the keys from
				// constants.FLURRY_PARAM_VALUES.
				Apsalar.SendEvent(Params, constants.FLURRY_EVENT_VALUES[0]);
			}
			
			// The vehicle is exited with is_dead true, which also breaks it.
			if(m_attached_vehicle != null)
			{
				detach_from_vehicle(true);
			}
			
			detach_from_geyser();
			
			// The player stops colliding with anything until a respawn or lives purchase turns
			// detection back on.
			m_rigidbody.detectCollisions = false;
			
			m_camera_script.set_damp_times(0);
			m_camera_script.m_destination_offset_property = 500.0f;
			
			m_current_animation_state = animation_state.DEATH;
			start_animation_for_current_state();
			
			current_player_state = player_state.DEAD;
			
			game_manager.kill_player();
			
			game_manager.current_level_manager.hud_lives_script.disable_button(false);

			// Scripts with an OnPlayerDeath method hear of the death; objects without one are
			// skipped.
			game_manager.broadcast_message("OnPlayerDeath",SendMessageOptions.DontRequireReceiver);
			
			game_manager.energy_just_used = true;
			
			// bypass_pause skips the freeze and continues the death at once.
			if(!bypass_pause)
				StartCoroutine(freeze_screen());
			else
				end_player_death();
		}
	}
	
	/// <summary>
	/// Holds the body still, waits a frame, pauses gameplay for DEATH_FREEZE_TIME of real time,
	/// then continues the death.
	/// </summary>
	private IEnumerator freeze_screen()
	{
		
		m_rigidbody.isKinematic = true;
		m_rigidbody.useGravity = false;
		
		// Yielding 0 waits one frame before pausing.
		yield return 0;
		
		game_manager.pause_game_play();
		
		// Real time is used because it keeps advancing while gameplay is paused.
		double freeze_start_time = Time.realtimeSinceStartup;
		
		while(Time.realtimeSinceStartup - freeze_start_time < DEATH_FREEZE_TIME)
		{
			yield return 0;
		}
		
		end_player_death();
	}
	
	/// <summary>
	/// Plays the death sound, resumes play, knocks the player upward and spins it while the camera
	/// fades; player_respawn runs when the spin ends.
	/// </summary>
	private void end_player_death()
	{
		game_manager.world_audio_script.play(channle_properties_death);
		
		game_manager.resume_game_play();
		
		m_rigidbody.isKinematic = false;
		m_rigidbody.useGravity = true;
		
		m_rigidbody.velocity = new Vector3(0.0f, 0.0f, 0.0f);
		// Example: a 30000 impulse on a mass of 200 gives an upward speed of 150.
		m_rigidbody.AddForce(new Vector3(0.0f, 30000.0f, 0.0f), ForceMode.Impulse);
		
		// Moves 20 units toward the camera for the death fall.
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z-20);
		// With lives left the fade goes all the way; with none it goes halfway, since
		// player_respawn then opens the lives offer.
		if(game_manager.get_lives() > 0)
			m_camera_script.fade_color_in(death_complete_callback);
		else
			m_camera_script.fade_color_in_halfway(death_complete_callback);
		
		// Earlier tweens on the transform are stopped so they cannot fight the spin.
		Go.killAllTweensWithTarget(transform);
		
		// Stays unkillable until the respawn blink finishes or player_fall_to_death forces it back
		// on.
		m_is_killable = false;
		
		// 1800 degrees over 2.5 s is five full turns.
		Go.to(transform, 2.5f, new GoTweenConfig().eulerAngles(new Vector3(0.0f, 0.0f, 1800.0f), false).onComplete(delegate(AbstractGoTween c){
			player_respawn();
		}));
	}
	
	/// <summary>
	/// Kills the player for falling out of the level, bypassing the freeze.
	/// </summary>
	public void player_fall_to_death()
	{
		// Forces killability first so kill_player's guard passes even during the respawn blink.
		m_is_killable = true;
		
		flurry_death_params flurry_params;
		flurry_params.world_number = ((int)game_manager.get_current_world()).ToString();
		flurry_params.level_number = ((int)game_manager.get_current_level()).ToString();
		flurry_params.cannon_number = game_manager.current_level_manager.all_cannons.IndexOf(m_last_attached_cannon).ToString();
		flurry_params.cause_of_death_number = constants.FLURRY_CAUSE_OF_DEATH_VALUES[14];
		
		// Uses cause index 14 and bypass_pause true.
		kill_player(flurry_params, true);
	}
	
	/// <summary>
	/// After the death spin: spends a life in the HUD, then either offers lives when none are left
	/// or reattaches to the last manual cannon with a blink.
	/// </summary>
	private void player_respawn()
	{
		// Lives are read before the HUD removes one, so 0 here means the player was already out of
		// lives.
		int lives = game_manager.get_lives ();
		m_tk2d_sprite_color = new Color (1, 1, 1, 1);
		
		game_manager.current_level_manager.hud_lives_script.remove_one_from_owned();
		game_manager.current_level_manager.hud_hearts_script.remove_hearts(1);
		
		if (lives == 0) {
			worlds_common_script_hud_scrollbar scrollbar_script
					= FindObjectOfType (typeof(worlds_common_script_hud_scrollbar)) as worlds_common_script_hud_scrollbar;
			// Purchase leads to lives_bought and cancel to game_over; both handlers unsubscribe
			// themselves.
			scrollbar_script.m_purchase_action += lives_bought;
			scrollbar_script.m_cancel_action += game_over;
			scrollbar_script.button_lives();
		} else {
			// Undoes the collision shutdown from kill_player.
			m_rigidbody.detectCollisions = true;
			
			reset_attached_vehicle();
			
			Go.killAllTweensWithTarget(transform);
			
			// Tweens this component's m_tk2d_sprite_color property using the shared blink config.
			Go.to(this, 0.17f, m_tween_color_clear);
			
			// Clears any constant force left from before the death.
			m_player_const_force.force = new Vector3(0.0f, 0.0f, 0.0f);
			
			m_camera_script.fade_color_out(respawn_complete_callback);
			
			// Falls back to the level's start cannon, with an error log, when no manual cannon was
			// entered.
			if(m_last_attached_cannon == null)
			{
				m_last_attached_cannon = game_manager.current_level_manager.start_cannon;
				debug_velvevio.log ("PLayer respawn failed. Last attached worlds_common_cannon is NULL", true, true, debug_velvevio.VELVEVIO_ERROR_TYPE.E_PLAYER);
			}
			
			// Layers are reset before the cannon prepares for the player.
			game_manager.current_level_manager.layer_manager_script.player_respawn();
			
			m_last_attached_cannon.let_player_initialize_cannon();
			
			// Written to the field so player_change_state_event does not run and
			// attach_to_cannon's guard sees RESPAWN instead of DEAD.
			m_current_player_state = player_state.RESPAWN;
			attach_to_cannon(m_last_attached_cannon);
		}
	}
	
	/// <summary>
	/// Resumes after buying lives: unsubscribes the scrollbar handlers, adds hearts and repeats the
	/// respawn steps, without falling back to the start cannon.
	/// </summary>
	public void lives_bought(int amount_purchased) {
		game_manager.energy_just_used = false;
		game_manager.current_level_manager.camera_script.m_fade_primitive.gameObject.SetActive(true);
		
		worlds_common_script_hud_scrollbar scrollbar_script
				= FindObjectOfType (typeof(worlds_common_script_hud_scrollbar)) as worlds_common_script_hud_scrollbar;
		// Unsubscribing keeps the handlers from stacking if lives run out again.
		scrollbar_script.m_purchase_action-= lives_bought;
		scrollbar_script.m_cancel_action -= game_over;
		
		game_manager.current_level_manager.hud_hearts_script.add_hearts(amount_purchased);
		
		m_rigidbody.detectCollisions = true;
		
		reset_attached_vehicle();
		
		Go.killAllTweensWithTarget(transform);
		
		Go.to(this, 0.17f, m_tween_color_clear);
		
		m_player_const_force.force = new Vector3(0.0f, 0.0f, 0.0f);
		
		m_camera_script.fade_color_out(respawn_complete_callback);
		
		// Only logs when there is no last cannon to respawn at.
		if(m_last_attached_cannon != null)
		{
			m_last_attached_cannon.let_player_initialize_cannon();
			
			m_current_player_state = player_state.RESPAWN;
			attach_to_cannon(m_last_attached_cannon);
		}
		else
		{
			debug_velvevio.log ("PLayer respawn failed. Last attached worlds_common_cannon is NULL", true, true, debug_velvevio.VELVEVIO_ERROR_TYPE.E_PLAYER);
		}
	}
	
	/// <summary>
	/// Declines more lives: unsubscribes, resets lives, unpauses if needed and returns to the world
	/// select map.
	/// </summary>
	private void game_over() {
		worlds_common_script_hud_scrollbar scrollbar_script
				= FindObjectOfType (typeof(worlds_common_script_hud_scrollbar)) as worlds_common_script_hud_scrollbar;
		scrollbar_script.m_purchase_action -= lives_bought;
		scrollbar_script.m_cancel_action -= game_over;
		
		game_manager.set_initial_lives ();
		
		// A timeScale of 0 means gameplay is paused, so the level is unpaused before loading.
		if(Time.timeScale == 0)
			game_manager.current_level_manager.unpause ();
		
		game_manager.instance.load_screen ("world_select_map");
	}
	
	/// <summary>
	/// Camera fade-out callback; runs whatever respawn handlers are registered.
	/// </summary>
	private void respawn_complete_callback()
	{
		if(m_on_respawn_complete_callback_functions != null)
		{
			m_on_respawn_complete_callback_functions();
		}
	}
	
	/// <summary>
	/// Camera fade-in callback; runs the registered death handlers such as the cannon and vehicle
	/// resets added in Start.
	/// </summary>
	private void death_complete_callback()
	{
		if(m_on_death_complete_callback_functions != null)
		{
			m_on_death_complete_callback_functions();
		}
	}
	
	/// <summary>
	/// Stops every Go tween targeting the transform.
	/// </summary>
	private void remove_tweens()
	{
		Go.killAllTweensWithTarget(transform);
	}

#endregion

	/// <summary>
	/// Applies a trigger choice; NO_CHANGE leaves isTrigger untouched.
	/// </summary>
	private void SetTrigger(Collider in_collider, trigger_selection in_selection)
	{
		if(in_selection == trigger_selection.TURE)
			in_collider.isTrigger = true;
		else if(in_selection == trigger_selection.FALSE)
			in_collider.isTrigger = false;
	}

	/// <summary>
	/// Core collider switch: enables the chosen body collider or colliders, applies the trigger
	/// choice only to enabled ones, then refreshes the collider snapshots.
	/// </summary>
	private void ChangeCollider(collider_selection which_collider, trigger_selection is_trigger, collision_state current_state, Collision collision_info, Collider collider_info)
	{
		// CAPSULE and SPHERE each disable the other collider, NULL disables both, BOTH enables
		// both; ERROR only logs.
		if(which_collider == collider_selection.CAPSULE)
		{
			m_capsule_collider.enabled = true;
			m_sphere_collider.enabled = false;
			
			SetTrigger(m_capsule_collider, is_trigger);
		}
		else if(which_collider == collider_selection.SPHERE)
		{
			m_sphere_collider.enabled = true;
			
			SetTrigger(m_sphere_collider, is_trigger);
			
			m_capsule_collider.enabled = false;
		}
		else if(which_collider == collider_selection.NULL)
		{
			m_sphere_collider.enabled = false;
			m_capsule_collider.enabled = false;
		}
		else if(which_collider == collider_selection.BOTH)
		{
			m_sphere_collider.enabled = true;
			SetTrigger(m_sphere_collider, is_trigger);
			
			m_capsule_collider.enabled = true;
			SetTrigger(m_capsule_collider, is_trigger);
		}
		else
		{
			debug_velvevio.log ("incorrect selection");
		}
			
		// Runs for every selection, including ERROR.
		OnColliderChange(current_state, collision_info, collider_info);
	}
	
	/// <summary>
	/// Overloads fill in the missing collision or trigger info with null, defaulting to NO_CHANGE
	/// and NOT_A_COLLISION_EVENT when omitted.
	/// </summary>
	public void ChangeCollider(worlds_common_player.collider_selection which_collider, trigger_selection is_trigger, collision_state current_state, Collision collision_info)
	{
		ChangeCollider(which_collider, is_trigger, current_state, collision_info, null);
	}
	
	public void ChangeCollider(worlds_common_player.collider_selection which_collider, trigger_selection is_trigger, collision_state current_state, Collider collider_info)
	{
		ChangeCollider(which_collider, is_trigger, current_state, null, collider_info);
	}
	
	public void ChangeCollider(worlds_common_player.collider_selection which_collider, trigger_selection is_trigger)
	{
		ChangeCollider(which_collider, is_trigger, collision_state.NOT_A_COLLISION_EVENT, null, null);
	}
	
	public void ChangeCollider(worlds_common_player.collider_selection which_collider)
	{
		ChangeCollider(which_collider, trigger_selection.NO_CHANGE, collision_state.NOT_A_COLLISION_EVENT, null, null);
	}
	
	#region "OnColliderChange overloads"
	/// <summary>
	/// Routes to a specific overload; every route ends by refreshing all ColliderInfor entries, and
	/// passing both or neither info object only logs.
	/// </summary>
	private void OnColliderChange(collision_state current_state, Collision collision_info, Collider collider_info)
	{
		if(current_state == collision_state.NOT_A_COLLISION_EVENT)
		{
			OnColliderChange();
		}
		else
		{
			if(collision_info != null && collider_info != null)
			{
				debug_velvevio.log ("should be either a collision or a trigger");
			}
			
			if(collision_info == null && collider_info == null)
			{
				debug_velvevio.log ("should be either a collision or a trigger");
			}
			else if(collision_info != null)
			{
				OnColliderChange(current_state, collision_info);
			}
			else if(collider_info != null)
			{
				OnColliderChange(current_state, collider_info);
			}
		}
	}
	
	/// <summary>
	/// The collision state and info are accepted but only the snapshot refresh is done.
	/// </summary>
	private void OnColliderChange(collision_state current_state, Collision collision_info)
	{
		foreach (ColliderInfor i in collider_infor_backup) {
			i.Update();
		}
	}
	
	private void OnColliderChange(collision_state current_state, Collider collider_info)
	{
		foreach (ColliderInfor i in collider_infor_backup) {
			i.Update();
		}
	}
	
	private void OnColliderChange()
	{
		foreach (ColliderInfor i in collider_infor_backup) {
			i.Update();
		}
	}
	#endregion
	
	/// <summary>
	/// Reports the enabled body collider; both enabled is logged and returned as ERROR.
	/// </summary>
	public collider_selection GetCurrentCollider()
	{
		if(m_sphere_collider.enabled == true && m_capsule_collider.enabled == false)
			return collider_selection.SPHERE;
		else if(m_sphere_collider.enabled == false && m_capsule_collider.enabled == true)
			return collider_selection.CAPSULE;
		else if(m_sphere_collider.enabled == false && m_capsule_collider.enabled == false)
			return collider_selection.NULL;
		else
		{
			debug_velvevio.log ("only one collider should be enable");
			return collider_selection.ERROR;
		}
	}


	/// <summary>
	/// Physics contact handler: records squish candidates, then boards vehicles, sticks to tongues
	/// or nets, or starts bouncing with sound, depending on state and tag.
	/// </summary>
	private void OnCollisionEnter(Collision collision_info)
	{
		// Finds the first enabled collider anywhere in the hierarchy; with none enabled the
		// contact is ignored.
		int collider_number = 0;
		for(;collider_number!=m_all_colliders.Length;++collider_number)
			if(m_all_colliders[collider_number].enabled) break;
		
		if(collider_number!=m_all_colliders.Length){
		
			m_is_colliding = true;
			Collider collider = collision_info.collider;
			// Each collider is stored once; only moving, ramp, tile map and containment colliders
			// count for squishing, and SquishTest runs immediately after a new one is added.
			if(!m_colliding_objects.Contains(collider))
			{
				if(collision_info.collider.CompareTag("moving") || collider.CompareTag("moving ramp")
					|| collider.CompareTag("ramp") || collider.CompareTag("tile_map")
					|| collider.name.Contains("moving") || collider.name.Contains("containment_cube"))
				{
					m_colliding_objects.Add(collider);
					SquishTest ();
				}
			}
			
			// In LAUNCHING, IN_CANNON and DEAD the contact is not handled as a landing.
			if(m_current_player_state != player_state.LAUNCHING && m_current_player_state != player_state.IN_CANNON && m_current_player_state != player_state.DEAD)
			{
				// A mining cart is boarded from any handled state, a ski lift only while flying,
				// falling or bouncing.
				if(collision_info.gameObject.CompareTag("mining_cart") ||
					(collision_info.gameObject.CompareTag("ski_lift") && 
						(m_current_player_state == player_state.FLYING ||
						 m_current_player_state == player_state.FALLING ||
						 m_current_player_state == player_state.BOUNCING)))
				{
					attach_to_vehicle(collision_info.gameObject);
				}
				else if(collision_info.gameObject.CompareTag("attach") && 
					(m_current_player_state == player_state.FLYING ||
					 m_current_player_state == player_state.FALLING ||
					 m_current_player_state == player_state.BOUNCING ||
					 m_current_player_state == player_state.LAUNCHING))
				{
					
					// Launch is finished before sticking so the cannon is released.
					if(m_current_player_state == player_state.LAUNCHING)
					{
						launch_complete();
					}
					
					attach_to_object(collision_info.gameObject);
				}
				else
				{
					// First contact that is not a coin or collectible starts bouncing with the
					// sphere collider; bounce sounds use the vertical relative speed.
					if(m_current_animation_state != animation_state.BOUNCING &&
						!collision_info.gameObject.CompareTag("coin") && 
						!collision_info.gameObject.CompareTag("collectible")) 
					{
						
						ChangeCollider(collider_selection.SPHERE, trigger_selection.NO_CHANGE, collision_state.ENTER, collision_info);
						
						current_player_state = player_state.BOUNCING;
						
						m_current_animation_state = animation_state.BOUNCING;

						start_animation_for_current_state();

						//this is a hack to prevent the bounce sound playing when the block is bumped
						if(!collision_info.gameObject.CompareTag("bump_block")
							&& !collision_info.transform.CompareTag("breakable") 
							&& !collision_info.transform.CompareTag("spring") ){
							
							// Above 450 plays the hard bounce and above 150 the soft one; example:
							// a relative y velocity of -300 plays bounce_2, and -100 plays
							// nothing.
							if(Mathf.Abs(collision_info.relativeVelocity.y) > 450.0f)
								game_manager.world_audio_script.play(channle_properties_bounce_1);
							else if(Mathf.Abs(collision_info.relativeVelocity.y) > 150.0f)
								game_manager.world_audio_script.play(channle_properties_bounce_2);
						}
					}
					else if(m_current_animation_state == animation_state.BOUNCING
						&& !collision_info.transform.CompareTag("spring")
						&& !collision_info.transform.CompareTag("breakable"))
					{
						// While already bouncing, ramps start the rolling loop, and other surfaces
						// except bump blocks replay bounce sounds unless the player is rolling.
						if(collision_info.transform.CompareTag("ramp") || collision_info.transform.CompareTag("moving ramp"))
						{
							//play roll audio when transform exit "ramp", stop roll audio again after 0.5 f
							//so rolling sound can play contineously when player move across ramps continuously
							if(!m_is_rolling){
								
								// A "ramp" tilted beyond 90.1 degrees about z does not start
								// rolling; "moving ramp" has no such check.
								if(!(collision_info.transform.CompareTag("ramp") && collision_info.transform.gameObject.transform.localEulerAngles.z>90.1f))
								{
									m_is_rolling = true;
									game_manager.world_audio_script.play(channle_properties_rolling);
									
									// After 0.5 s and then every 0.3 s, should_stop_rolling checks
									// whether a ramp is still under the player.
									InvokeRepeating("should_stop_rolling",0.5f, 0.3f);
								}
							}
						}
						else if(!collision_info.gameObject.CompareTag("bump_block") && !m_is_rolling)
						{
							/*Hack to prevent the bounce sound playing when the block is bumped */
							if(Mathf.Abs(collision_info.relativeVelocity.y) > 450.0f)
								game_manager.world_audio_script.play(channle_properties_bounce_1);
							else if(Mathf.Abs(collision_info.relativeVelocity.y) > 150.0f)
								game_manager.world_audio_script.play(channle_properties_bounce_2);
						}
					}
				}
			}
			else if(m_current_player_state == player_state.LAUNCHING)
			{
					launch_complete();
				
					//launch_complete sets the flag to flying, so the collision is handled again as a normal one
					OnCollisionEnter(collision_info);
			}
		}
	}

	/// <summary>
	/// Kills the player for being crushed, with cause index 15, and uses the death freeze.
	/// </summary>
	public void HandleNewSquishKill() {
		debug_velvevio.log ("killed by [ NEW SQUISH ]");
		
		flurry_death_params flurry_params;
		flurry_params.world_number = ((int)game_manager.get_current_world()).ToString();
		flurry_params.level_number = ((int)game_manager.get_current_level()).ToString();
		flurry_params.cannon_number = game_manager.current_level_manager.all_cannons.IndexOf(m_last_attached_cannon).ToString();
		flurry_params.cause_of_death_number = constants.FLURRY_CAUSE_OF_DEATH_VALUES[15];

		// Cleared before kill_player runs.
		moving_objs.Clear();
		kill_player(flurry_params);
		

	}
	
	/// <summary>
	/// Detects a pinch between two stored contacts by raycasting 32 units each way; returns true
	/// and kills when both hits are among the stored colliders.
	/// </summary>
	public bool SquishTest()
	{
		// Fewer than two stored contacts cannot pinch, so nothing is cast.
		if (m_colliding_objects.Count >= 2)
		{
			Collider[] collings = m_colliding_objects.ToArray();
			float squash_ray_dist = 32.0f;

			RaycastHit[] hits = new RaycastHit[2];
			bool[] hashit = new bool[2] { false, false };
			bool is_vertical = false;
			bool is_horizontal = false;

			Vector3 squash_pos = transform.position;

			// Left and right are cast first; only if either misses are up and down cast, so two
			// hits on the same collider horizontally end the test without a vertical check.
			if (Physics.Raycast(squash_pos, Vector3.left, out hits[0], squash_ray_dist) &&
				Physics.Raycast(squash_pos, Vector3.right, out hits[1], squash_ray_dist))
			{
				// Both rays hitting one collider does not count as a pinch.
				if (hits[0].collider != hits[1].collider)
				{
					is_horizontal = true;
				}
			}
			else if (Physics.Raycast(squash_pos, Vector3.up, out hits[0], squash_ray_dist) &&
				Physics.Raycast(squash_pos, Vector3.down, out hits[1], squash_ray_dist))
			{
				if (hits[0].collider != hits[1].collider)
				{
					is_vertical = true;
				}
			}
			if (!is_horizontal && !is_vertical)
				return false;

			// Example: a moving block hit 20 units to the left and a tile map 15 units to the
			// right, both stored, set both flags and trigger the kill.
			foreach (Collider collider in collings)
			{
				if (hits[0].collider == collider && !hashit[0])
				{
					hashit[0] = true;
				}
				if (hits[1].collider == collider && !hashit[1])
				{
					hashit[1] = true;
				}

				if (hashit[0] && hashit[1])
				{
					// Cleared before the kill so the next frame's SquishTest cannot fire again.
					m_colliding_objects.Clear();
					HandleNewSquishKill();
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Ends contact tracking for the collider that separated.
	/// </summary>
	private void OnCollisionExit(Collision collision_info)
	{
		m_is_colliding = false;
		if (m_colliding_objects.Contains (collision_info.collider)) {
			m_colliding_objects.Remove (collision_info.collider);
		}
	}
	
	/// <summary>
	/// Polled while rolling: keeps the loop going while any ramp-tagged collider overlaps the
	/// player's sphere radius, otherwise stops the polling and the rolling sound.
	/// </summary>
	private void should_stop_rolling()
	{
		Collider[] bundle = Physics.OverlapSphere(transform.position, m_sphere_collider.radius);
		foreach (Collider collider in bundle){
			if(collider.transform.CompareTag("ramp"))
			{
				return;
			}
		}
		m_is_rolling = false;
		base.CancelInvoke("should_stop_rolling");
		// Stops the rolling channel only if nothing else still references it.
		game_manager.world_audio_script.stop_if_reference_is_zero(channle_properties_rolling);
		return;
	}
	
	
	/// <summary>
	/// Trigger handler for free movement, geyser riding and launching: chooses what the player
	/// attaches to from the trigger's tag.
	/// </summary>
	void OnTriggerEnter(Collider collider_info)
	{
		if(current_player_state == player_state.FLYING ||
		   current_player_state == player_state.FALLING ||
		   current_player_state == player_state.BOUNCING ||
		   current_player_state == player_state.ON_GEYSER || 
		   current_player_state == player_state.LAUNCHING)
		{
			// Cannon triggers are ignored while launching so the cannon just left is not
			// re-entered.
			if(current_player_state != player_state.LAUNCHING &&
				(collider_info.gameObject.CompareTag("cannon") 
				|| collider_info.gameObject.CompareTag("start_cannon")
				|| collider_info.gameObject.CompareTag("final_cannon")))
			{
				detach_from_geyser();
				detach_from_vehicle();
				attach_to_cannon(collider_info.gameObject.GetComponent<worlds_common_cannon>());
				
				// The first cannon entry unlocks every other trigger type below.
				cannon_entered_on_level_start = true;
			}
			else if(!cannon_entered_on_level_start)
			{
				return; //only let these collisions happen if the player is interacting with a cannon
			}
			else if(current_player_state != player_state.LAUNCHING && collider_info.gameObject.CompareTag("barrel"))
			{
				detach_from_geyser();
				detach_from_vehicle();
				
				// The barrel collider sits two levels below the cannon object.
				Transform temp = collider_info.transform.parent.parent;
				
				attach_to_cannon(temp.gameObject.GetComponent<worlds_common_cannon>());
			}
			else if(collider_info.gameObject.CompareTag(ANIM_BUBBLE))
			{
				// Velocity is zeroed before tweening into the bubble.
				m_rigidbody.velocity = Vector3.zero;
				
				// Looks up the bubble's "soapy_reflection" child, which attach_to_bubble joins the
				// player to.
				Transform temp = collider_info.transform.Find("soapy_reflection");
				
				attach_to_bubble(temp.gameObject);
			}
			else if(collider_info.gameObject.CompareTag("mining_cart") || 
					collider_info.gameObject.CompareTag("ski_lift") || 
					collider_info.gameObject.CompareTag("lunar_lander") ||
					collider_info.gameObject.CompareTag("lunar_lander_foot"))
			{
				detach_from_geyser();
				detach_from_vehicle();
				
				// Releases any cannon before boarding.
				if(m_attached_cannon != null)
				{
					collide_with_cannons();
				}
				
				if(collider_info.gameObject.CompareTag("lunar_lander") ||
					collider_info.gameObject.CompareTag("lunar_lander_foot"))
				{
					Transform temp = collider_info.transform;
					
					// Lander parts resolve to the lander's root transform through the ref
					// argument; on failure only a log is written.
					if(worlds_common_script_vehicle_lunar_lander.lunar_lander_transform(ref temp))
					{
						attach_to_vehicle(temp.gameObject);
					}
					else
					{
						debug_velvevio.log ("can not get lunar lander transform");
					}
				}
				else
				{
					attach_to_vehicle(collider_info.gameObject);
				}
			}
			else if(collider_info.CompareTag("attach"))
			{
				detach_from_geyser();
				detach_from_vehicle();
				
				// A launch is finished first so the cannon is released.
				if(m_current_player_state == player_state.LAUNCHING)
				{
					launch_complete();
				}
				
				attach_to_object(collider_info.gameObject);
			}
			else if(collider_info.CompareTag("warp_door"))
			{
				if(m_current_player_state == player_state.LAUNCHING)
				{
					launch_complete();
				}
				
				current_player_state = player_state.FALLING;
				start_animation(animation_state.FALL);
				
				// The warp door teleports the player after the state is set to falling.
				world_5_common_script_warp_door temp = collider_info.GetComponent<world_5_common_script_warp_door>();
				temp.teleport_player();
			}
			else if(m_current_player_state != player_state.LAUNCHING && collider_info.gameObject.CompareTag("propeller"))
			{
				detach_from_geyser();
				
				// Only the collider named exactly "arm" grabs the propeller.
				if(collider_info.name.CompareTo ("arm") == 0)
				{
					attach_to_propeller(collider_info.gameObject);
				}
			}
			else if(m_current_player_state != player_state.ON_GEYSER)
			{
				// Geyser parts resolve to the geyser object, two levels up for the middle,
				// platform and top.
				if(collider_info.gameObject.CompareTag("geyser"))
				{
					attach_to_geyser(collider_info.gameObject);
				}
				else if(collider_info.gameObject.CompareTag("geyser_middle"))
				{
					attach_to_geyser(collider_info.transform.parent.transform.parent.gameObject);
				}
				else if(collider_info.gameObject.CompareTag("geyser_platform") || collider_info.gameObject.CompareTag("geyser_top") )
				{
					attach_to_geyser(collider_info.transform.parent.transform.parent.gameObject);
				}
			}
			else
			{
				// While riding a geyser, contacts with level geometry go to the geyser script.
				if(m_current_player_state == player_state.ON_GEYSER && m_attached_geyser != null
					&& (collider_info.CompareTag ("tile_map") || collider_info.CompareTag ("Untagged") //for kahn reached scene
					|| collider_info.CompareTag ("breakable") || collider_info.CompareTag ("bump_block") || collider_info.CompareTag ("spring") || collider_info.CompareTag("moving")))
				{
					m_attached_geyser_script.player_collided_with_object(collider_info);
				}
				else if(m_current_player_state == player_state.ON_GEYSER
						&& collider_info.gameObject.CompareTag("breakable"))
				{
							collider_info.gameObject.GetComponent<worlds_common_block_breakable>().smash_block();
							m_attached_geyser_script.player_collided_with_object(collider_info);
				}
			}
		}
	}
	
	/// <summary>
	/// Runs on every assignment through current_player_state: stops the trail outside FLYING and
	/// LAUNCHING, sets whether external forces apply, and clears stuck time and the rolling flag.
	/// </summary>
	private void player_change_state_event()
	{
		// disable flight trail
		if(m_current_player_state != player_state.FLYING && m_current_player_state != player_state.LAUNCHING && m_velvevio_flight_trails.Length > (int)m_current_trail_id)
		{
			disable_flight_trail();
		}
		
		// External forces are accepted in FLYING, FALLING, BOUNCING, LAUNCHING and IN_BUBBLE and
		// ignored in every other state.
		switch(m_current_player_state)
		{
		case player_state.FLYING:
			m_can_add_force = true;
			break;
			
		case player_state.FALLING:
			m_can_add_force = true;
			break;
			
		case player_state.BOUNCING:
			m_can_add_force = true;
			break;
			
		case player_state.LAUNCHING:
			m_can_add_force = true;
			break;
			
		case player_state.IN_BUBBLE:
			m_can_add_force = true;
			break;
			
		default:
			m_can_add_force = false;
			break;
		}
		
		// Any state change restarts the stuck timer.
		m_players_stuck_time = 0.0f;
		
		m_is_rolling = false;
	}
	
	public player_state get_player_state()
	{
		return m_current_player_state;
	}
	
	public void pause_player_anim()
	{
		m_animated_sprite.Pause();
	}
	
	public void resume_player_anim()
	{
		m_animated_sprite.Resume();
	}
	
	/// <summary>
	/// Leaving the application in one of these mid-air or captured states counts as a death through
	/// game_manager.
	/// </summary>
	public void kill_on_application_quit()
	{
		if(m_current_player_state == player_state.BOUNCING || 
			m_current_player_state == player_state.FLYING || 
			m_current_player_state == player_state.ATTACHING_TO_NET || 
			m_current_player_state == player_state.IN_NET ||
			m_current_player_state == player_state.IN_LUNAR_LANDER)
		{
			game_manager.kill_player();
		}
	}
	
	/// <summary>
	/// Stores the last cannon index for the level manager, or -1 when there is none.
	/// </summary>
	void OnDestroy()
	{
		if(game_manager.is_initialized && game_manager.current_level_manager != null)
		{
			game_manager.current_level_manager.last_attached_cannon_flurry_value = game_manager.current_level_manager.all_cannons.IndexOf(m_last_attached_cannon);
		}
	}

	/// <summary>
	/// Applies a continuous force (ForceMode.Force by default) only when the current state allows
	/// it, ignoring the request otherwise.
	/// </summary>
	public void add_external_force(Vector3 force)
	{
		if(m_can_add_force)
			m_rigidbody.AddForce(force);
	}
}
