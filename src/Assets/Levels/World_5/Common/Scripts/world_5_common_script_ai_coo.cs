/*
 * Runs an enemy whose attack throws a beaker and then a test tube. handle_animation_transition
 * drives the sequence: when attack_start finishes, start_attack tweens the beaker toward a target
 * near the player's cannons, and break_beaker shatters it, spawns a splatter and calls
 * finish_attack. When that clip stops, throw_test_tube repeats the throw with the test tube,
 * ending in break_test_tube and finish_test_tube. Update spins the flying glass each unpaused
 * frame, and attempt_death_sequence flings the body away and launches separate beaker and test
 * tube props.
 */
using UnityEngine;

public class world_5_common_script_ai_coo : worlds_common_ai_enemy {
	
	/// <summary>
	/// Indexed by (int)animation_state in finish_attack and handle_animation_transition, so the
	/// order must match the enum; attack_end_2 is played by name and is not listed here.
	/// </summary>
	public static readonly string[] ms_animation_names = {
		"pre_attack", "attack_start", "attack_hold", "attack_end_1", "idle", "taunt", 
		"pre_move", "move_hold", "move_end", "pre_dance", "dance", "post_dance", "death"
	};

    /// <summary>
    /// Seconds each thrown piece of glass takes to reach its target before shattering.
    /// </summary>
    private const float ATTACK_HOLD_TIME = 0.4f;

	/// <summary>
	/// Cloned at each shatter to leave a splatter where the glass broke.
	/// </summary>
	public Transform m_prefab_blob_piece;

	private Transform m_beaker_transform;
	private Transform m_test_tube_transform;
	private Transform m_thrown_beaker_transform;
	private Transform m_thrown_test_tube_transform;

	private Transform m_thrown_beaker_broken_transform_top;
	private Transform m_thrown_beaker_broken_transform_middle;
	private Transform m_thrown_beaker_broken_transform_bottom;

	private Transform m_thrown_test_tube_broken_transform_top;
	private Transform m_thrown_test_tube_broken_transform_bottom;

	/// <summary>
	/// Rest pose of the thrown props, captured in Start so every throw restarts from the same
	/// place, size and rotation.
	/// </summary>
	private Vector3 m_thrown_beaker_start_loc;
	private Vector3 m_thrown_test_tube_start_loc;

	private Vector3 m_thrown_beaker_start_scale;
	private Vector3 m_thrown_test_tube_start_scale;
	
	private Quaternion m_thrown_beaker_start_rotation;
	private Quaternion m_thrown_test_tube_start_rotation;

	/// <summary>
	/// Set after the test tube is thrown; while it is true, handle_animation_transition does
	/// nothing until the current clip stops, then returns to idle.
	/// </summary>
	private bool m_playing_test_tube_animation;

	private Transform m_blob_piece;
	private tk2dSprite m_blob_sprite;

	void Start(){

		IDLE_TIME = 1.5f;

		base_start();
		
		// These child names must exist in the hierarchy, because later code uses the results
		// without null checks.
		m_beaker_transform = transform.Find("beaker");
		m_test_tube_transform = transform.Find("test_tube");
		
		m_thrown_beaker_transform = transform.Find("thrown_beaker");
		m_thrown_test_tube_transform = transform.Find("thrown_test_tube");
		
		m_thrown_beaker_broken_transform_top = m_thrown_beaker_transform.Find("broken_top");
		m_thrown_beaker_broken_transform_middle = m_thrown_beaker_transform.Find("broken_middle");
		m_thrown_beaker_broken_transform_bottom = m_thrown_beaker_transform.Find("broken_bottom");
		
		m_thrown_test_tube_broken_transform_top = m_thrown_test_tube_transform.Find("broken_top");
		m_thrown_test_tube_broken_transform_bottom = m_thrown_test_tube_transform.Find("broken_bottom");
		
		m_thrown_beaker_start_loc = m_thrown_beaker_transform.localPosition;
		m_thrown_test_tube_start_loc = m_thrown_test_tube_transform.localPosition;
		
		m_thrown_beaker_start_scale = m_thrown_beaker_transform.localScale;
		m_thrown_test_tube_start_scale = m_thrown_test_tube_transform.localScale;
		
		// Rotation is saved and restored in world space through rotation, while position and scale
		// use local values.
		m_thrown_beaker_start_rotation = m_thrown_beaker_transform.rotation;
		m_thrown_test_tube_start_rotation = m_thrown_test_tube_transform.rotation;
	}
	
	void OnCollisionEnter(Collision collision_info) {
		handle_collision_enter(collision_info);
	}
	
	void Update () {

        // Spinning below is applied per frame and not scaled by Time.deltaTime, so at 60 fps the
        // 9° step gives 540° per second.
        if (is_active) {

            base_update();

            if (!game_manager.is_game_paused()) {

                // An active broken_top marks a shattered throw, since break_beaker activates it
                // and start_attack clears it, so the whole beaker spins only while intact.
                if (m_thrown_beaker_transform.gameObject.activeInHierarchy && !m_thrown_beaker_broken_transform_top.gameObject.activeInHierarchy) {
                    m_thrown_beaker_transform.localEulerAngles = new Vector3(0, 0, m_thrown_beaker_transform.localEulerAngles.z + 9.0f);
                }

                // Shards spin 3° per frame, and the middle piece turns the opposite way.
                if (m_thrown_beaker_broken_transform_top.gameObject.activeInHierarchy) {
                    m_thrown_beaker_broken_transform_top.localEulerAngles = new Vector3(0, 0, m_thrown_beaker_broken_transform_top.localEulerAngles.z + 3.0f);
                }

                if (m_thrown_beaker_broken_transform_middle.gameObject.activeInHierarchy) {
                    m_thrown_beaker_broken_transform_middle.localEulerAngles = new Vector3(0, 0, m_thrown_beaker_broken_transform_middle.localEulerAngles.z - 3.0f);
                }

                if (m_thrown_beaker_broken_transform_bottom.gameObject.activeInHierarchy) {
                    m_thrown_beaker_broken_transform_bottom.localEulerAngles = new Vector3(0, 0, m_thrown_beaker_broken_transform_bottom.localEulerAngles.z + 3.0f);
                }

                if (m_thrown_test_tube_transform.gameObject.activeInHierarchy && !m_thrown_test_tube_broken_transform_top.gameObject.activeInHierarchy) {
                    m_thrown_test_tube_transform.localEulerAngles = new Vector3(0, 0, m_thrown_test_tube_transform.localEulerAngles.z + 9.0f);
                }

                if (m_thrown_test_tube_broken_transform_top.gameObject.activeInHierarchy) {
                    m_thrown_test_tube_broken_transform_top.localEulerAngles = new Vector3(0, 0, m_thrown_test_tube_broken_transform_top.localEulerAngles.z + 3.0f);
                }

                if (m_thrown_test_tube_broken_transform_bottom.gameObject.activeInHierarchy) {
                    m_thrown_test_tube_broken_transform_bottom.localEulerAngles = new Vector3(0, 0, m_thrown_test_tube_broken_transform_bottom.localEulerAngles.z - 3.0f);
                }
            }
        }
	}

	
	/// <summary>
	/// The m_is_dead guard limits the score, sound and body launch to the first call; the prop
	/// launch after the guard runs on every call.
	/// </summary>
	public override void attempt_death_sequence() {
		
		if(!m_is_dead){
			
			stop_ai();
			// Stopping the body's tweens keeps movement tweens from fighting the physics set up
			// below.
			Go.killAllTweensWithTarget(this.transform);
			
			current_state = enemy_state.DEATH;
			
			m_sprite = GetComponent<tk2dAnimatedSprite>();
			m_current_animation = animation_state.DEATH;
			if(m_sprite != null){
				m_sprite.Stop ();
				m_sprite.Play("death");
			}
			
			play_sound();
			
			// Making the body non-kinematic lets the forces act. The sideways push of ±7500 points
			// toward the screen centre, so an x below GAME_WIDTH_HALVED gives +7500. Turning the
			// collider into a trigger stops it colliding solidly.
			rigidbody.isKinematic = false;
			constantForce.force = new Vector3(0,-2000,0);
			rigidbody.AddRelativeForce(new Vector3((transform.position.x < game_manager.GAME_WIDTH_HALVED ? 7500 : -7500), 35000, 0));
			rigidbody.AddTorque(new Vector3(0, 0, 900000));
			collider.isTrigger = true;
			
			m_is_dead = true;
			
			game_manager.current_level_manager.display_and_add_to_score(transform.position, constants.SCORE_TYPE.ENEMIES);
			
		}
		
		// Each direction is a 50/50 coin flip, where values 0–499 give 1 and 500–999 give -1.
		int random_test_tube_direction = Random.Range (0, 1000) < 500 ? 1 : -1;
		int random_beaker_direction = Random.Range (0, 1000) < 500 ? 1 : -1;
		
		// These are separate props from the thrown ones; they are switched on and flung with
		// impulses only here.
		m_beaker_transform.gameObject.SetActive(true);
		m_test_tube_transform.gameObject.SetActive(true);
		m_beaker_transform.rigidbody.AddForce (new Vector3(random_test_tube_direction*Random.Range(1400f, 3200f), Random.Range(1500f, 2200f), 0), ForceMode.Impulse);
		m_test_tube_transform.rigidbody.AddForce(new Vector3(random_test_tube_direction*Random.Range(1400f, 3200f), Random.Range(1500f, 2200f), 0), ForceMode.Impulse);
		m_beaker_transform.rigidbody.AddTorque (0, 0, random_test_tube_direction*Random.Range(400f, 600f));
		m_test_tube_transform.rigidbody.AddTorque(0, 0, random_beaker_direction*Random.Range(400f, 600f));
		
	}
	
	/// <summary>
	/// Shatters the thrown beaker. It hides the beaker by alpha instead of deactivating it,
	/// launches three shards, leaves a splatter and moves the animation on through finish_attack.
	/// </summary>
	private void break_beaker(){
		
		// The beaker object stays active; Update stops spinning it because broken_top becomes
		// active just below.
		m_thrown_beaker_transform.GetComponent<tk2dSprite>().color = new Color(0, 0, 0, 0);
		
		int random_top_direction = Random.Range (0, 1000) < 500 ? 1 : -1;
		int random_middle_direction = Random.Range (0, 1000) < 500 ? 1 : -1;
		int random_bottom_direction = Random.Range (0, 1000) < 500 ? 1 : -1;
		
		m_thrown_beaker_broken_transform_top.gameObject.SetActive(true);
		m_thrown_beaker_broken_transform_middle.gameObject.SetActive(true);
		m_thrown_beaker_broken_transform_bottom.gameObject.SetActive(true);
		
		// Velocities are zeroed so that leftover motion from an earlier break does not add to the
		// new impulse.
		m_thrown_beaker_broken_transform_top.gameObject.rigidbody.velocity = new Vector3(0,0,0);
		m_thrown_beaker_broken_transform_middle.gameObject.rigidbody.velocity = new Vector3(0,0,0);
		m_thrown_beaker_broken_transform_bottom.gameObject.rigidbody.velocity = new Vector3(0,0,0);
		
		m_thrown_beaker_broken_transform_top.gameObject.rigidbody.AddForce (new Vector3(random_top_direction*Random.Range(14000f,32000f), Random.Range (15000f, 22000f), 0), ForceMode.Impulse);
		m_thrown_beaker_broken_transform_middle.gameObject.rigidbody.AddForce (new Vector3(random_middle_direction*Random.Range(14000f,32000f), Random.Range (15000f, 22000f), 0), ForceMode.Impulse);
		m_thrown_beaker_broken_transform_bottom.gameObject.rigidbody.AddForce (new Vector3(random_bottom_direction*Random.Range(14000f,32000f), Random.Range (15000f, 22000f), 0), ForceMode.Impulse);
		
		int random_blob_side = Random.Range (0, 1000) < 500 ? 1 : -1;
		int random_blob_top = Random.Range (0, 1000) < 500 ? 1 : -1;
		
		// The splatter is mirrored at random on each axis. Random.Range(1,4) with ints yields 1 to
		// 3, so the sprite is one of three numbered splatters.
		m_blob_piece = Instantiate(m_prefab_blob_piece, m_thrown_beaker_transform.position, Quaternion.identity) as Transform;
		m_blob_piece.transform.localScale = new Vector3(random_blob_side*m_blob_piece.transform.localScale.x, random_blob_top*m_blob_piece.transform.localScale.y, m_blob_piece.transform.localScale.z);
		m_blob_sprite = m_blob_piece.GetComponent<tk2dSprite>();
		m_blob_sprite.SetSprite("dr_coo_splatter_0" + Random.Range(1,4));
		
		finish_attack();
		
	}
	
	/// <summary>
	/// Same shatter as break_beaker, but for the test tube with two shards, and it hands over to
	/// finish_test_tube instead of finish_attack.
	/// </summary>
	private void break_test_tube(){
		
		m_thrown_test_tube_transform.GetComponent<tk2dSprite>().color = new Color(0, 0, 0, 0);
		
		int random_top_direction = Random.Range (0, 1000) < 500 ? 1 : -1;
		int random_bottom_direction = Random.Range (0, 1000) < 500 ? 1 : -1;
		
		m_thrown_test_tube_broken_transform_top.gameObject.SetActive(true);
		m_thrown_test_tube_broken_transform_bottom.gameObject.SetActive(true);
		
		m_thrown_test_tube_broken_transform_top.gameObject.rigidbody.velocity = new Vector3(0,0,0);
		m_thrown_test_tube_broken_transform_bottom.gameObject.rigidbody.velocity = new Vector3(0,0,0);
		
		m_thrown_test_tube_broken_transform_top.gameObject.rigidbody.AddForce (new Vector3(random_top_direction*Random.Range(14000f,32000f), Random.Range (15000f, 22000f), 0), ForceMode.Impulse);
		m_thrown_test_tube_broken_transform_bottom.gameObject.rigidbody.AddForce (new Vector3(random_bottom_direction*Random.Range(14000f,32000f), Random.Range (15000f, 22000f), 0), ForceMode.Impulse);
		
		int random_blob_side = Random.Range (0, 1000) < 500 ? 1 : -1;
		int random_blob_top = Random.Range (0, 1000) < 500 ? 1 : -1;
		
		// This splatter is placed one unit lower in z than the test tube.
		m_blob_piece = Instantiate(m_prefab_blob_piece, new Vector3(m_thrown_test_tube_transform.position.x, m_thrown_test_tube_transform.position.y, m_thrown_test_tube_transform.position.z - 1), Quaternion.identity) as Transform;
		m_blob_piece.transform.localScale = new Vector3(random_blob_side*m_blob_piece.transform.localScale.x, random_blob_top*m_blob_piece.transform.localScale.y, m_blob_piece.transform.localScale.z);
		m_blob_sprite = m_blob_piece.GetComponent<tk2dSprite>();
		m_blob_sprite.SetSprite("dr_coo_splatter_0" + Random.Range(1,4));
		
		finish_test_tube();
	}
	
	/// <summary>
	/// Resets the beaker shards and the thrown beaker to their rest pose, picks a target and tweens
	/// the beaker there; the tween's completion calls break_beaker.
	/// </summary>
	public override void start_attack() {
		
		m_thrown_beaker_broken_transform_top.gameObject.SetActive(false);
		m_thrown_beaker_broken_transform_middle.gameObject.SetActive(false);
		m_thrown_beaker_broken_transform_bottom.gameObject.SetActive(false);
		
		m_thrown_beaker_broken_transform_top.localPosition = new Vector3(0,0,0);
		m_thrown_beaker_broken_transform_middle.localPosition = new Vector3(0,0,0);
		m_thrown_beaker_broken_transform_bottom.localPosition = new Vector3(0,0,0);
		
		m_thrown_beaker_transform.gameObject.SetActive(true);
		
		m_thrown_beaker_transform.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1);
		
		m_thrown_beaker_transform.rotation = m_thrown_beaker_start_rotation;
		m_thrown_beaker_transform.localPosition = m_thrown_beaker_start_loc;
		m_thrown_beaker_transform.localScale = m_thrown_beaker_start_scale;
		
		Vector3 move_position;
		
		worlds_common_player player = game_manager.current_level_manager.player_script;
		
		// random_family in 0–999 picks the target. Below 150 (15%), or once the last cannon is
		// tagged final_cannon, it is a random point in view; below 750 (60%), it is near the last
		// cannon the player used; otherwise (25%), it is just below the next cannon in
		// all_cannons. Without a last cannon, the last two cases fall back to a random point in
		// view.
		int random_family = Random.Range(0, 1000);
		
		if(random_family < 150 || (player.m_last_attached_cannon != null && player.m_last_attached_cannon.CompareTag("final_cannon"))){
			move_position = common_script_camera.instance.camera.ViewportToWorldPoint(new Vector3(Random.Range(0f, 1f), Random.Range(0f, 1f), 0));
			move_position = new Vector3(move_position.x, move_position.y, -25);
		} else if(random_family < 750){
			if(player.m_last_attached_cannon != null){
				move_position = player.m_last_attached_cannon.transform.position;
				// For example, a cannon at (400, 600) gives x in 272–528 and y in 664–920, and z
				// is fixed at -25 for every target.
				move_position = new Vector3(move_position.x + Random.Range(-128f, 128f), move_position.y + Random.Range(64f, 320f), -25);
			} else {
				move_position = common_script_camera.instance.camera.ViewportToWorldPoint(new Vector3(Random.Range(0f, 1f), Random.Range(0f, 1f), 0));
				move_position = new Vector3(move_position.x, move_position.y, -25);
			}
		} else {
			if(player.m_last_attached_cannon != null){
				int closest_index = game_manager.current_level_manager.all_cannons.IndexOf(player.m_last_attached_cannon.GetComponent<worlds_common_cannon>());
				// The next cannon is taken as the entry one index after the last used cannon in
				// all_cannons order.
				int final_index = closest_index + 1;
				
				move_position = game_manager.current_level_manager.all_cannons[final_index].transform.position;
				
				move_position = new Vector3(move_position.x + Random.Range(-128f, 128f),
				                            move_position.y + Random.Range(0f, -128f), -25);
			} else {
				move_position = common_script_camera.instance.camera.ViewportToWorldPoint(new Vector3(Random.Range(0f, 1f), Random.Range(0f, 1f), 0));
				move_position = new Vector3(move_position.x, move_position.y, -25);
			}
		}
		
		// Clearing earlier tweens first keeps two tweens from driving the beaker at once.
		Go.killAllTweensWithTarget(m_thrown_beaker_transform);
		
		// Over 0.4 s the beaker flies to the target and shrinks to 0.6 scale with a QuadIn ease,
		// speeding up into the break.
		Go.to(m_thrown_beaker_transform, ATTACK_HOLD_TIME, new GoTweenConfig().position(move_position).scale(new Vector3(0.6f, 0.6f, 1)).setEaseType(GoEaseType.QuadIn).onComplete(
			c => { break_beaker(); }
		));
	}

	/// <summary>
	/// Sets ATTACK_END; when its clip stops, handle_animation_transition throws the test tube.
	/// </summary>
	protected override void finish_attack() {
		m_current_animation = animation_state.ATTACK_END;
		m_sprite.Play (ms_animation_names[(int)m_current_animation]);
	}
	
	/// <summary>
	/// Same throw as start_attack, but for the test tube, and the target choice uses the cannon the
	/// player is attached to now rather than the last one used.
	/// </summary>
	private void throw_test_tube() {
		
		m_thrown_test_tube_broken_transform_top.gameObject.SetActive(false);
		m_thrown_test_tube_broken_transform_bottom.gameObject.SetActive(false);
		
		m_thrown_test_tube_broken_transform_top.localPosition = new Vector3(0,0,0);
		m_thrown_test_tube_broken_transform_bottom.localPosition = new Vector3(0,0,0);
		
		m_thrown_test_tube_transform.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1);
		
		m_thrown_test_tube_transform.rotation = m_thrown_test_tube_start_rotation;
		m_thrown_test_tube_transform.localPosition = m_thrown_test_tube_start_loc;
		m_thrown_test_tube_transform.localScale = m_thrown_test_tube_start_scale;
		
		Vector3 move_position;
		
		worlds_common_player player = game_manager.current_level_manager.player_script;
		
		int random_family = Random.Range(0, 1000);
		
		// The 15% roll needs an attached cannon here. With none, every roll still ends at a random
		// point in view: a roll of 100 skips this branch but reaches the fallback below.
		if(player.attached_cannon != null && (random_family < 150 || player.attached_cannon.CompareTag("final_cannon"))){
			move_position = common_script_camera.instance.camera.ViewportToWorldPoint(new Vector3(Random.Range(0f, 1f), Random.Range(0f, 1f), 0));
			move_position = new Vector3(move_position.x, move_position.y, -25);
		} else if(random_family < 750){
			if(player.attached_cannon != null){
				move_position = player.attached_cannon.transform.position;
				move_position = new Vector3(move_position.x + Random.Range(-128f, 128f), move_position.y + Random.Range(64f, 320f), -25);
			} else {
				move_position = common_script_camera.instance.camera.ViewportToWorldPoint(new Vector3(Random.Range(0f, 1f), Random.Range(0f, 1f), 0));
				move_position = new Vector3(move_position.x, move_position.y, -25);
			}
		} else {
			if(player.attached_cannon != null){
				int closest_index = game_manager.current_level_manager.all_cannons.IndexOf(player.attached_cannon.GetComponent<worlds_common_cannon>());
				int final_index = closest_index + 1;
				
				move_position = game_manager.current_level_manager.all_cannons[final_index].transform.position;
				
                move_position = new Vector3(move_position.x + Random.Range(-128f, 128f),
                                            move_position.y + Random.Range(0f, -128f), -25);
			} else {
				move_position = common_script_camera.instance.camera.ViewportToWorldPoint(new Vector3(Random.Range(0f, 1f), Random.Range(0f, 1f), 0));
				move_position = new Vector3(move_position.x, move_position.y, -25);
			}
		}
		
		// Activated only after the target is known, then tweened like the beaker.
		m_thrown_test_tube_transform.gameObject.SetActive(true);
		
		Go.killAllTweensWithTarget(m_thrown_test_tube_transform);
		
		Go.to(m_thrown_test_tube_transform, ATTACK_HOLD_TIME, new GoTweenConfig().position(move_position).scale(new Vector3(0.6f, 0.6f, 1)).setEaseType(GoEaseType.QuadIn).onComplete(
			c => { break_test_tube();
		}));
		
		m_sprite.Play("attack_end_2");
	}
	
	/// <summary>
	/// Returns to idle after the test tube shatters, unless death has started meanwhile.
	/// </summary>
	private void finish_test_tube() {
		if(current_state != enemy_state.DEATH){
			m_current_animation = animation_state.IDLE;
			current_state = enemy_state.IDLE;
		}
	}
	
	/// <summary>
	/// Advances the animation state machine one step once the current clip has stopped; the test
	/// tube flag short-circuits everything until attack_end_2 ends.
	/// </summary>
	protected override void handle_animation_transition(tk2dAnimatedSprite sprite) {
		
		if (m_playing_test_tube_animation) {
			if(m_sprite.Playing){
				return;
			}
			m_playing_test_tube_animation = false;
			m_current_animation = animation_state.IDLE;
			current_state = enemy_state.IDLE;
			return;
		}
		
		// Remembers the starting animation; if a case changes it, the new clip and its sound play
		// at the end.
		animation_state next_state = m_current_animation;
		bool m_playing = m_sprite.Playing;
		switch (m_current_animation){
		case animation_state.PRE_ATTACK:
			if (!m_playing) {
				m_current_animation = animation_state.ATTACK_START;
				current_state = enemy_state.ATTACK;
			}
			break;
		case animation_state.ATTACK_START:
			if (!m_playing) {
				m_current_animation = animation_state.ATTACK_HOLD;
				current_state = enemy_state.ATTACK;
				start_attack();	
			}
			break;
		case animation_state.ATTACK_END: 
			if (!m_playing) {
				// m_current_animation stays ATTACK_END, so the Play at the end is skipped, and
				// throw_test_tube plays attack_end_2 itself.
				throw_test_tube();
				m_playing_test_tube_animation = true;
			}
			break;
		case animation_state.TAUNT:
			if (!m_playing) {
				m_current_animation = animation_state.IDLE;
				current_state = enemy_state.IDLE;
			}
			break;
		case animation_state.PRE_MOVE:
			if (!m_playing) {
				m_current_animation = animation_state.MOVE_HOLD;
				current_state = enemy_state.MOVE;
				start_tween_movement();
			}
			break;
		case animation_state.MOVE_END:
			if (!m_playing) {
				
				m_current_animation = animation_state.IDLE;
				current_state = enemy_state.IDLE;
				
				// After a move the enemy turns to face the screen centre: if it is right of centre
				// and facing right it flips to face left, and the mirror case likewise.
				if(m_sprite.transform.position.x > game_manager.GAME_WIDTH_HALVED && facing_direction == constants.DIRECTION.RIGHT){
					flip_facing();
				} else if(m_sprite.transform.position.x < game_manager.GAME_WIDTH_HALVED && facing_direction == constants.DIRECTION.LEFT){
					flip_facing();
				}
				
			}
			break;
		case animation_state.PRE_DANCE:
			if (!m_playing) {
				m_current_animation = animation_state.DANCE;
				current_state = enemy_state.DANCE;
				
				tk2dSpriteAnimationClip clip = m_sprite.GetClipByName(ms_animation_names[(int)m_current_animation]);
				// A sprite without a dance clip goes straight to idle, whose clip then plays at
				// the end.
				if(clip == null){
					forced_dance_time = 0;
					m_current_animation = animation_state.IDLE;
					m_current_state = enemy_state.IDLE;
				}
			}
			break;
		case animation_state.DANCE:
			// A positive forced_dance_time holds the dance; otherwise the dance ends when the clip
			// stops or has run longer than m_dance_time.
			if(forced_dance_time > 0){
				break;
			}
			if (!m_playing || m_sprite.ClipTimeSeconds > m_dance_time){
				forced_dance_time = 0;
				m_current_animation = animation_state.POST_DANCE;
				current_state = enemy_state.DANCE;
			}
			break;
		case animation_state.POST_DANCE:
			if (!m_playing) {
				m_current_animation = animation_state.IDLE;
				current_state = enemy_state.IDLE;
			}
			break;
		default:
			break;
		}

		if (m_current_animation != next_state) {
			m_sprite.Play (ms_animation_names[(int)m_current_animation]);
			play_sound();
		}
		
	}

}
