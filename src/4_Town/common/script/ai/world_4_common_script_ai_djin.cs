/*
 * Drives a flying djinn enemy that hovers with a looping bob tween, picks its next action by
 * weighted random rolls, and during an attack aims a staff arm at the player, pushes the player
 * through a force area and sprays wind puffs from a shared pool. The base enemy class calls
 * decide_ai_action, start_attack, start_tween_movement, move_complete and attempt_death_sequence,
 * while Update only does per-frame attack work. m_attack_started links start_attack to Update and
 * done_with_attack, and m_start_local_position is the home point that every return tween targets
 * before start_bobbing resumes the hover. Awake must run before Start because Start uses the arm
 * transform found there.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class world_4_common_script_ai_djin : worlds_common_ai_enemy
{
    /// <summary>
    /// Countdown to the next wind puff. It starts below zero so the first attack frame spawns a
    /// puff at once.
    /// </summary>
    private float m_time_between_art = -1.0f;
    private const float m_z_arm_transform = 0.1f;
    /// <summary>
    /// Seconds an attack lasts unless the player dies first.
    /// </summary>
    private const float ATTACK_HOLD_TIME = 5.0f;
    /// <summary>
    /// Puff interval, so roughly ten puffs per second while attacking.
    /// </summary>
    private const float ART_DELAY = 0.1f;
    private const float DJINN_BOB_SPEED = 1.5f;
    /// <summary>
    /// Upward bob offset in local units. Each tween picks a value between 9 and 11.
    /// </summary>
    private const float DJINN_BOB_RANGE = 10.0f;

    /// <summary>
    /// Multiplies the raw, unnormalized aim vector, so the push grows with distance: an aim of
    /// (100, 0, 0) gives a force of (1500000, 0, 0).
    /// </summary>
    private float PLAYER_PUSH_FORCE = 15000.0f;
    private float m_attack_hold_timer = 0.0f;
    private bool m_attack_started = false;
    private bool is_flipped = false;
    private Transform m_muzzle_location_transform = null;
    private Transform m_arm_transform = null;

    public GameObject m_wind_pivot_prefab = null;
    private world_4_common_script_ai_djin_wind_pivot wind_script = null;

    public Transform m_prefab_death_piece = null;
    /// <summary>
    /// Offsets from the djinn's position where each death piece spawns. Index i pairs with sprite
    /// "jin_death_piece_" + (i + 1).
    /// </summary>
    private readonly Vector3[] m_death_pieces_start_positions = new Vector3[] {
        new Vector3(0, -45, -19),
        new Vector3(-43, 0, -21),
    };
    private Transform[] m_death_pieces = new Transform[2];
    private tk2dSprite[] m_sprites = new tk2dSprite[2];

    private Vector3 m_aim_dir = Vector3.zero;
    private Vector3 m_start_local_position;

    private const int MAX_WIND_POOL_SIZE = 25;
    /// <summary>
    /// Static, so every djinn shares these 25 objects and one round-robin cursor.
    /// </summary>
    private static GameObject[] ms_wind_pool = new GameObject[MAX_WIND_POOL_SIZE];
    private static int wind_pool_iterator = 0;
    private static bool wind_pool_initialized = false;

    private GameObject m_force_area;
    private world_4_common_script_ai_djin_wind_force_area m_force_area_script;

    /// <summary>
    /// Needs the child chain arm_staff/muzzle_location/world_4_common_prefab_djin_force_area,
    /// because each Find result is dereferenced straight away.
    /// </summary>
    void Awake()
    {
        m_sprite = GetComponent<tk2dAnimatedSprite>();
        m_arm_transform = transform.Find("arm_staff");
        m_muzzle_location_transform = m_arm_transform.Find("muzzle_location");

        m_force_area = m_muzzle_location_transform.Find("world_4_common_prefab_djin_force_area").gameObject;
        m_force_area_script = m_force_area.GetComponent<world_4_common_script_ai_djin_wind_force_area>();
        // Only a starting value. Update refreshes the origin on every attack frame.
        m_force_area_script.m_origin = transform.position;

        m_transform = transform;
        m_sprite_transform = m_sprite.transform;

        // Create 25 wind objects in the beginning
        if (!wind_pool_initialized)
        {
            wind_pool_initialized = true;
            for (int i = 0; i < MAX_WIND_POOL_SIZE; ++i)
            {
                // Puffs are parked at (-128, -128, -21) until add_wind_at_position moves and
                // reparents them.
                ms_wind_pool[i] = Object.Instantiate(m_wind_pivot_prefab, new Vector3(-128.0f, -128.0f, -21.0f), m_muzzle_location_transform.rotation) as GameObject;
            }
        }
    }

    void Start()
    {
        // Captured before the bob tween starts, so every later return tween aims at the un-bobbed
        // spot.
        m_start_local_position = transform.localPosition;

        // Matches the bob period, so decide_ai_action leaves IDLE once the idle clip has run for
        // more than 1.5 seconds.
        IDLE_TIME = DJINN_BOB_SPEED;
        // Seconds per unit of path length in start_tween_movement. A 1000-unit path takes 5.5
        // seconds.
        m_move_speed = 0.0055f;
        base_start();

        // Always idle bob
        GoTweenConfig config = new GoTweenConfig().localPosition(new Vector3(transform.localPosition.x, 
                                                                                    transform.localPosition.y + Random.Range(DJINN_BOB_RANGE - 1.0f, DJINN_BOB_RANGE + 1.0f), 
                                                                                    transform.localPosition.z), false).setIterations(-1, GoLoopType.PingPong).setEaseType(GoEaseType.SineInOut);
        // An iteration count of -1 with PingPong makes the bob run until a tween kill removes it.
        Go.to(transform, DJINN_BOB_SPEED, config);

        if (transform.forward.normalized.z > 0)
        {
            m_arm_transform.localPosition = new Vector3(m_arm_transform.localPosition.x, m_arm_transform.localPosition.y, m_z_arm_transform);
        }
        else
        {
            m_arm_transform.localPosition = new Vector3(m_arm_transform.localPosition.x, m_arm_transform.localPosition.y, m_z_arm_transform);
        }

        // Re-initialize wind pool inside of Start, because this object is powered on/off through parent
        wind_pool_initialized = false;
    }

    void OnCollisionEnter(Collision collision_info)
    {
        handle_collision_enter(collision_info);
    }

    void OnTriggerEnter(Collider collider)
    {
        // A dying djinn ignores activation triggers so it cannot be restarted mid-fall.
        if (current_state == enemy_state.DEATH) return;
        if (collider.CompareTag("obj_act"))
        {
            // Restarts when visible, or when the djinn is not active yet.
            if ((renderer != null && renderer.isVisible) || !is_active)
            {
                restart_enemy();

                m_trigger_entered = true;
            }
        }
    }

    void Update()
    {
        if (!is_active) return;
        
        base_update();

        switch (m_current_state)
        {
            case enemy_state.ATTACK:
                // Attack work only runs after start_attack has set the flag and the hold timer.
                if (m_attack_started)
                {
                    m_attack_hold_timer -= Time.deltaTime;
                    m_time_between_art -= Time.deltaTime;

                    GameObject player_obj = game_manager.current_level_manager.player_object;
                    m_arm_transform.gameObject.SetActive(true);

                    // Point it at the player
                    m_aim_dir = player_obj.transform.position - transform.position;
                    // Vector3.Angle is unsigned (0 to 180) and is measured from the side the djinn
                    // faces. The y test below supplies the sign, then the clamp limits the result
                    // to ±45: a player below at 60 degrees ends up at 45.
                    float rz = Vector3.Angle(m_aim_dir, -transform.right);
                    // Set the signs correctly
                    if (player_obj.transform.position.y > transform.position.y)
                    {
                        rz *= -1;
                    }

                    // Keeps the staff from going so low it animates into the ground
                    if (rz < -45)
                    {
                        rz = -45;
                    }
                    else if (rz > 45)
                    {
                        rz = 45;
                    }

                    // Only the world z rotation changes, so the arm keeps the body's facing on x
                    // and y.
                    m_arm_transform.eulerAngles = new Vector3(m_arm_transform.eulerAngles.x, m_arm_transform.eulerAngles.y, rz);
                    m_force_area_script.m_origin = transform.position;
                    m_force_area_script.gameObject.SetActive(true);

                    // The force is the unnormalized aim vector scaled, so a farther player gets a
                    // stronger push.
                    m_force_area_script.m_force = m_aim_dir * PLAYER_PUSH_FORCE;
                    m_force_area_script.m_prev_angle = rz;

                    // Facing left (forward.z > 0) puts the arm at +0.1 z, and otherwise at -0.1,
                    // so the staff stays on the visible side of the body after a flip.
                    if (transform.forward.z > 0)
                    {
                        m_arm_transform.localPosition = new Vector3(m_arm_transform.localPosition.x, m_arm_transform.localPosition.y, m_z_arm_transform);
                    }
                    else
                    {
                        m_arm_transform.localPosition = new Vector3(m_arm_transform.localPosition.x, m_arm_transform.localPosition.y, -m_z_arm_transform);
                    }

                    if (m_time_between_art < 0.0f)
                    {
                        m_time_between_art = ART_DELAY;

                        // insideUnitCircle is 2D, so the jitter is up to 20 units in x and y only.
                        // Puffs are 0.3 scale with a random speed of 0.6 to 3.8.
                        add_wind_at_position(m_muzzle_location_transform.position + (Vector3)Random.insideUnitCircle * 20.0f, Vector3.one * 0.3f, Random.Range(0.6f, 3.8f));
                    }

                    // done_with_attack clears m_attack_started, so this shutdown runs once per
                    // attack.
                    if (m_attack_hold_timer < 0.0f || player_script.m_current_player_state == worlds_common_player.player_state.DEAD)
                    {
                        done_with_attack();
                        finish_attack();
                        m_arm_transform.gameObject.SetActive(false);
                    }
                }
                break;
            // Leaving ATTACK while an attack is still flagged ends it here, and the arm is hidden
            // in every non-attack state.
            case enemy_state.IDLE:
            case enemy_state.MOVE:
            case enemy_state.PRE_ATTACK:
            case enemy_state.PRE_DANCE:
            case enemy_state.DANCE:
            case enemy_state.TAUNT:
            case enemy_state.DEATH:
                {
                    if (m_attack_started)
                    {
                        done_with_attack();
                        finish_attack();
                    }
                    m_arm_transform.gameObject.SetActive(false);
                }
                break;
            case enemy_state.PRE_MOVE:
                {
                    // Clearing is_flipped lets decide_ai_action turn the djinn toward the player
                    // again.
                    is_flipped = false;

                    if (m_attack_started)
                    {
                        done_with_attack();
                        finish_attack();
                    }
                    m_arm_transform.gameObject.SetActive(false);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Chooses the next state once the current clip has finished, or once IDLE has run past
    /// IDLE_TIME, or when a forced dance is pending. Unless m_maintain_facing is set, it first
    /// faces the target x: the attached cannon, else the attached propeller, else the player. A
    /// forced dance comes first, then a dance when the player is dead, then a return toward the
    /// player when following, and then the weighted roll.
    /// </summary>
    protected override void decide_ai_action()
    {
        bool sprite_playing = m_sprite.Playing;
        if (!m_maintain_facing)
        {
            float x_desired;
            worlds_common_player m_player = game_manager.current_level_manager.player_object.GetComponent<worlds_common_player>();

            if (m_player.attached_cannon != null)
            {
                x_desired = m_player.attached_cannon.transform.position.x;
            }
            else if (m_player.attached_propeller != null)
            {
                x_desired = m_player.attached_propeller.transform.position.x;
            }
            else
            {
                x_desired = game_manager.current_level_manager.player_object.transform.position.x;
            }

            // After one flip, further flips are blocked until a PRE_MOVE state resets is_flipped.
            if (!is_flipped)
            {
                if (m_sprite.transform.position.x > x_desired && facing_direction == constants.DIRECTION.RIGHT)
                {
                    flip_facing();
                }
                else if (m_sprite.transform.position.x < x_desired && facing_direction == constants.DIRECTION.LEFT)
                {
                    flip_facing();
                }
            }
        }

        if (!sprite_playing ||
            (m_current_state == enemy_state.IDLE && (m_sprite.ClipTimeSeconds > IDLE_TIME || forced_dance_time > 0.0f)))
        {
            // Only leave idle if sprite clip is done
            if (forced_dance_time > 0.0f && m_current_state != enemy_state.DEATH)
            {
                m_current_animation = animation_state.PRE_DANCE;
                m_current_state = enemy_state.PRE_DANCE;

                // Without a PRE_DANCE clip, the djinn falls back to IDLE, glides home and resumes
                // bobbing. The Play call below then runs with IDLE.
                tk2dSpriteAnimationClip test_clip = m_sprite.GetClipByName(ms_animation_names[(int)m_current_animation]);
                if (test_clip == null)
                {
                    // Clearing the forced time stops the next decision from trying the missing
                    // dance again.
                    forced_dance_time = 0.0f;

                    m_current_animation = animation_state.IDLE;
                    m_current_state = enemy_state.IDLE;

                    GoTweenConfig config = new GoTweenConfig().localPosition(m_start_local_position, false).setIterations(1).setEaseType(GoEaseType.SineInOut).onComplete(
                        (c) =>
                        {
                            start_bobbing();
                        });
                    Go.to(transform, 0.75f, config);
                }

                m_sprite.Play(ms_animation_names[(int)m_current_animation]);
            }
            else if (m_player_script.get_player_state() == worlds_common_player.player_state.DEAD && m_current_state != enemy_state.DEATH)
            {
                // The player is dead, so the djinn dances. The same clip fallback applies, but
                // forced_dance_time is left as it is.
                m_current_animation = animation_state.PRE_DANCE;
                m_current_state = enemy_state.PRE_DANCE;

                tk2dSpriteAnimationClip test_clip = m_sprite.GetClipByName(ms_animation_names[(int)m_current_animation]);
                if (test_clip == null)
                {
                    m_current_animation = animation_state.IDLE;
                    m_current_state = enemy_state.IDLE;

                    GoTweenConfig config = new GoTweenConfig().localPosition(m_start_local_position, false).setIterations(1).setEaseType(GoEaseType.SineInOut).onComplete(
                        (c) =>
                        {
                            start_bobbing();
                        });
                    Go.to(transform, 0.75f, config);
                }

                m_sprite.Play(ms_animation_names[(int)m_current_animation]);
            }
            else
            {
                if (m_should_follow)
                {
                    // In follow mode the djinn moves when it is more than 256 below or 640 above
                    // the player, skipping the roll. With the player at y 1000, a djinn at y 700
                    // moves because 700 < 744.
                    if (transform.position.y < m_player_script.transform.position.y - 256.0f ||
                        transform.position.y > m_player_script.transform.position.y + 640.0f)
                    {
                        m_current_animation = animation_state.PRE_MOVE;
                        m_wait_state = wait_state.PRE_WAIT;
                        m_current_state = enemy_state.PRE_MOVE;
                        m_sprite.Play(ms_animation_names[(int)m_current_animation]);
                        return;
                    }
                }

                bool is_in_range = is_on_screen();

                // The roll is checked against cumulative weights. With attack 30, taunt 20, move
                // 10 and dance 10, a roll of 25 attacks, 40 taunts, 55 moves, 65 dances and 90
                // idles. Off screen, every roll ends in idle.
                float random_next_action = Random.Range(0.0f, 100.0f);
                if (is_in_range && random_next_action < m_attack_weight)
                {
                    // Do attack: clear tween
                    Go.killAllTweensWithTarget(transform);

                    m_current_animation = animation_state.PRE_ATTACK;
                    m_current_state = enemy_state.PRE_ATTACK;

                    m_sprite.Play(ms_animation_names[(int)m_current_animation]);
                }
                else if (is_in_range && random_next_action < (m_attack_weight + m_taunt_weight))
                {
                    // The bob is stopped so the djinn holds still while it taunts.
                    Go.killAllTweensWithTarget(transform);

                    m_current_animation = animation_state.TAUNT;
                    m_current_state = enemy_state.TAUNT;

                    m_sprite.Play(ms_animation_names[(int)m_current_animation]);
                    play_sound();
                }
                else if (is_in_range && (random_next_action < (m_attack_weight + m_taunt_weight + m_move_weight)) && (random_next_action >= (m_attack_weight + m_taunt_weight)))
                {
                    Go.killAllTweensWithTarget(transform);
                    // The extra >= test in this branch is already implied by the two branches
                    // above failing.
                    m_move_anyway = true;

                    m_current_animation = animation_state.PRE_MOVE;
                    m_wait_state = wait_state.PRE_WAIT;
                    m_current_state = enemy_state.PRE_MOVE;

                    m_sprite.Play(ms_animation_names[(int)m_current_animation]);
                }
                else if (is_in_range && random_next_action < (m_attack_weight + m_taunt_weight + m_move_weight + m_dance_weight))
                {
                    // Do dance: clear tween
                    Go.killAllTweensWithTarget(transform);

                    m_current_animation = animation_state.PRE_DANCE;
                    m_current_state = enemy_state.PRE_DANCE;

                    tk2dSpriteAnimationClip test_clip = m_sprite.GetClipByName(ms_animation_names[(int)m_current_animation]);
                    if (test_clip == null)
                    {
                        m_current_animation = animation_state.IDLE;
                        m_current_state = enemy_state.IDLE;

                        GoTweenConfig config = new GoTweenConfig().localPosition(m_start_local_position, false).setIterations(1).setEaseType(GoEaseType.SineInOut).onComplete(
                        (c) =>
                        {
                            start_bobbing();
                        });
                        // The return is shorter here (0.5 s) than after a move or an attack (0.75
                        // s).
                        Go.to(transform, 0.5f, config);
                    }

                    m_sprite.Play(ms_animation_names[(int)m_current_animation]);
                }
                else
                {
                    // Restarting the idle clip resets ClipTimeSeconds, so the next decision waits
                    // another IDLE_TIME.
                    m_current_animation = animation_state.IDLE;
                    m_current_state = enemy_state.IDLE;

                    m_sprite.Play(ms_animation_names[(int)m_current_animation]);
                    GoTweenConfig config = new GoTweenConfig().localPosition(m_start_local_position, false).setIterations(1).setEaseType(GoEaseType.SineInOut).onComplete(
                        (c) =>
                        {
                            start_bobbing();
                        });
                    Go.to(transform, 0.5f, config);
                }
            }
        }
    }

    /// <summary>
    /// Takes the next pool slot in round-robin order, reusing the oldest puff even if it is still
    /// fading. It places the puff at the given x and y, parents it to the arm so it follows the
    /// staff's rotation, sets its look and starts the fade. The default scale is the zero vector,
    /// which is treated as full scale.
    /// </summary>
    private void add_wind_at_position(Vector3 pos, Vector3 scale = new Vector3(), float speed = 0.8f)
    {
        GameObject new_wind = ms_wind_pool[wind_pool_iterator];
        wind_pool_iterator++;
        if (wind_pool_iterator >= MAX_WIND_POOL_SIZE)
        {
            wind_pool_iterator = 0;
        }

        // The world z is forced to -22, and setting the parent afterwards keeps this world
        // position.
        new_wind.transform.position = new Vector3(pos.x, pos.y, -22.0f);

        // This field is overwritten on each call, so it only ever refers to the latest puff.
        wind_script = new_wind.GetComponent<world_4_common_script_ai_djin_wind_pivot>();
        wind_script.m_force_value = PLAYER_PUSH_FORCE;

        new_wind.transform.parent = m_arm_transform;
        wind_script.speed_factor = speed;
        wind_script.alpha = 0.1f;
        wind_script.m_wind_transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        wind_script.m_wind_transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        if (scale == Vector3.zero)
        {
            scale = Vector3.one;
        }
        // Set after parenting, so the scale is relative to the arm.
        new_wind.transform.localScale = scale;
        // Gives each puff a random world tilt of ±35 degrees.
        new_wind.transform.eulerAngles = new Vector3(0.0f, 0.0f, Random.Range(-35.0f, 35.0f));
        // Called last, so speed, alpha, transforms and scale are all in place when the fade
        // begins.
        wind_script.wind_fade();
    }

    /// <summary>
    /// Arms the 5-second hold timer and the flag that Update checks. The djinn then faces the
    /// target x (cannon, else propeller, else player) and only flips when its current facing
    /// disagrees: the target lies to the left while forward.z &lt; 0, or to the right while
    /// forward.z &gt; 0.
    /// </summary>
    public override void start_attack()
    {
        m_attack_hold_timer = ATTACK_HOLD_TIME;
        m_attack_started = true;

        // Turn to face player in beginning of attack
        float x_desired;
        worlds_common_player m_player = game_manager.current_level_manager.player_object.GetComponent<worlds_common_player>();

        if (m_player.attached_cannon != null)
        {
            x_desired = m_player.attached_cannon.transform.position.x;
        }
        else if (m_player.attached_propeller != null)
        {
            x_desired = m_player.attached_propeller.transform.position.x;
        }
        else
        {
            x_desired = game_manager.current_level_manager.player_object.transform.position.x;
        }

        if (m_sprite.transform.position.x > x_desired)
        {
            // face left
            if (transform.forward.z < 0)
            {
                flip_facing();
            }
        }
        else if (m_sprite.transform.position.x < x_desired)
        {
            // face right
            if (transform.forward.z > 0)
            {
                flip_facing();
            }
        }
    }

    /// <summary>
    /// Picks a movement path whose start lies within MIN_X_DIST_FOR_VALID_PATH in x and 128 in y of
    /// the sprite, or whose end does (the path is then reversed). It tweens along the path as a
    /// spline, with the duration taken from the path length, and move_complete runs at the end.
    /// With no match, or no paths at all, the djinn goes home, bobs and idles.
    /// </summary>
    protected override void start_tween_movement()
    {
        if (m_movement_paths.Count > 0)
        {
            List<List<Vector3>> applicable_paths = new List<List<Vector3>>();

            for (int i = 0; i < m_movement_paths.Count; ++i)
            {
                if (m_movement_paths[i] == null)
                {
                    continue;
                }

                int one_vert = 0;
                int two_vert = m_movement_paths[i].nodes.Count - 1;

                // On paths with more than 4 nodes, the first and last nodes are skipped, so the
                // second and second-to-last nodes serve as endpoints.
                if (m_movement_paths[i].nodes.Count > 4)
                {
                    one_vert += 1;
                    two_vert -= 1;
                }

                if (m_should_follow)
                {
                    GameObject player_obj = game_manager.current_level_manager.player_object;

                    // If the "start" point is on our y-center, then this is the correct movement path
                    if (Mathf.Abs(m_movement_paths[i].nodes[one_vert].x - m_sprite.transform.position.x) <= MIN_X_DIST_FOR_VALID_PATH &&
                        Mathf.Abs(m_movement_paths[i].nodes[one_vert].y - m_sprite.transform.position.y) <= 128.0f)
                    {
                        // Follow mode also needs the far end's absolute y to lie strictly between
                        // player y - 256 and player y + 640. With the player at y 1000, that is
                        // 744 to 1640.
                        if (Mathf.Abs(m_movement_paths[i].nodes[two_vert].y) > player_obj.transform.position.y - 256.0f &&
             Mathf.Abs(m_movement_paths[i].nodes[two_vert].y) < player_obj.transform.position.y + 640.0f)
                        {
                            applicable_paths.Add(m_movement_paths[i].nodes);
                            continue;
                        }
                    }

                    // If the "end" point is on our y-center, get reversed path
                    if (Mathf.Abs(m_movement_paths[i].nodes[two_vert].x - m_sprite.transform.position.x) <= MIN_X_DIST_FOR_VALID_PATH &&
                        Mathf.Abs(m_movement_paths[i].nodes[two_vert].y - m_sprite.transform.position.y) <= 128.0f)
                    {
                        if (Mathf.Abs(m_movement_paths[i].nodes[one_vert].y) > player_obj.transform.position.y - 256.0f &&
Mathf.Abs(m_movement_paths[i].nodes[one_vert].y) < player_obj.transform.position.y + 640.0f)
                        {
                            // Reverse MOVES THE ENDPOINT
                            m_movement_paths[i].nodes.Reverse();

                            applicable_paths.Add(m_movement_paths[i].nodes);
                        }
                    }
                }
                else
                {
                    // If the "start" point is on our y-center, then this is the correct movement path
                    if (Mathf.Abs(m_movement_paths[i].nodes[one_vert].x - m_sprite.transform.position.x) <= MIN_X_DIST_FOR_VALID_PATH &&
                        Mathf.Abs(m_movement_paths[i].nodes[one_vert].y - m_sprite.transform.position.y) <= 128.0f)
                    {
                        applicable_paths.Add(m_movement_paths[i].nodes);
                        continue;
                    }

                    // If the "end" point is on our y-center, get reversed path
                    if (Mathf.Abs(m_movement_paths[i].nodes[two_vert].x - m_sprite.transform.position.x) <= MIN_X_DIST_FOR_VALID_PATH &&
                        Mathf.Abs(m_movement_paths[i].nodes[two_vert].y - m_sprite.transform.position.y) <= 128.0f)
                    {
                        m_movement_paths[i].nodes.Reverse();
                        applicable_paths.Add(m_movement_paths[i].nodes);
                    }
                }
            }

            if (applicable_paths.Count > 0)
            {
                // Random.Range with int bounds excludes the upper bound, so every candidate can be
                // picked.
                List<Vector3> final_path = applicable_paths[Random.Range(0, applicable_paths.Count)];

                int one_vert = 0;
                int two_vert = final_path.Count - 1;

                if (final_path.Count > 4)
                {
                    one_vert += 1;
                    two_vert -= 1;
                }

                GoSpline spline = new GoSpline(final_path);

                GoTweenConfig config = new GoTweenConfig().positionPath(spline).onComplete(
                (c) =>
                {
                    move_complete();
                })
                .setEaseType(GoEaseType.SineInOut);

                // Sums only the inner segments between the chosen endpoints. With 6 nodes, that is
                // 1-2, 2-3 and 3-4, and three 200-unit segments give 600 × 0.0055 = 3.3 seconds.
                float total_length = 0.0f;
                for (int i = one_vert; i < two_vert; i++)
                {
                    total_length += Vector3.Distance(final_path[i], final_path[i + 1]);
                }

                float m_time = total_length * m_move_speed;

                Go.to(transform, m_time, config);
            }
            else
            {
                // If there are no paths to front, then we just want to stay where we were
                // Make sure we get back to the floor, even if they've moved the character up
                // Only give "start_bobbing" call if we need to move back
                if (transform.localPosition != m_start_local_position)
                {
                    GoTweenConfig config = new GoTweenConfig().localPosition(m_start_local_position, false).setIterations(1).setEaseType(GoEaseType.SineInOut).onComplete(
                        (c) =>
                        {
                            start_bobbing();
                        });
                    Go.to(transform, 0.75f, config);
                }
                else
                {
                    start_bobbing();
                }

                // With no usable path, the djinn idles in place so the next decision can try
                // again.
                m_current_animation = animation_state.IDLE;
                current_state = enemy_state.IDLE;
                m_sprite.Play(ms_animation_names[(int)m_current_animation]);
            }
        }
        else
        {
            // Make sure we get back to the floor, even if they've moved the character up
            // Only give "start_bobbing" call if we need to move back
            if (transform.localPosition != m_start_local_position)
            {
                GoTweenConfig config = new GoTweenConfig().localPosition(m_start_local_position, false).setIterations(1).setEaseType(GoEaseType.SineInOut).onComplete(
                    (c) =>
                    {
                        start_bobbing();
                    });
                Go.to(transform, 0.75f, config);
            }
            else
            {
                start_bobbing();
            }

            m_current_animation = animation_state.IDLE;
            current_state = enemy_state.IDLE;
            m_sprite.Play(ms_animation_names[(int)m_current_animation]);
        }
    }

    /// <summary>
    /// Runs once, guarded by m_is_dead. It stops the AI and tweens, plays the death clip, ends any
    /// attack, hands the body to physics, adds the score and throws two death pieces.
    /// </summary>
    public override void attempt_death_sequence()
    {
        if (!m_is_dead)
        {
            m_sprite = GetComponent<tk2dAnimatedSprite>();

            stop_ai();
            Go.killAllTweensWithTarget(transform);

            current_state = enemy_state.DEATH;

            m_arm_transform.gameObject.SetActive(false);

            m_current_animation = animation_state.DEATH;
            if (m_sprite != null) { m_sprite.Stop(); m_sprite.Play("death"); }

            play_sound();
            done_with_attack();

            Go.killAllTweensWithTarget(transform);

            // Turning kinematic off lets the constant downward force and the launch below act on
            // the body.
            rigidbody.isKinematic = false;
            constantForce.force = new Vector3(0.0f, -2000.0f, 0.0f);

            // A relative force uses local axes, and a facing flip rotates y by 180, so the world
            // direction of the ±7500 push depends on facing as well as on the x < 384 test.
            rigidbody.AddRelativeForce(new Vector3((transform.position.x < 384) ? 7500.0f : -7500.0f, 35000.0f, 0.0f));
            rigidbody.AddTorque(new Vector3(0.0f, 0.0f, 900000.0f));

            // As a trigger, the falling body passes through level colliders instead of landing on
            // them.
            collider.isTrigger = true;

            m_is_dead = true;

            game_manager.current_level_manager.display_and_add_to_score(transform.position, constants.SCORE_TYPE.ENEMIES);

            for (int i = 0; i < m_death_pieces.Length; ++i)
            {
                // The int range 0 to 999 splits evenly: 0 to 499 gives +1, and 500 to 999 gives
                // -1.
                int signage = Random.Range(0, 1000) < 500 ? 1 : -1;
                m_death_pieces[i] = Object.Instantiate(m_prefab_death_piece, transform.position + m_death_pieces_start_positions[i], Quaternion.identity) as Transform;
                m_death_pieces[i].rigidbody.AddForce(new Vector3(signage * Random.Range(1400.0f, 3500.0f), Random.Range(1500.0f, 2200.0f), 0), ForceMode.Impulse);
                m_death_pieces[i].rigidbody.AddTorque(0, 0, signage * Random.Range(400.0f, 600.0f));

                m_sprites[i] = m_death_pieces[i].GetComponent<tk2dSprite>();
                m_sprites[i].SetSprite("jin_death_piece_" + (i + 1));
            }
        }
    }

    /// <summary>
    /// Clears the attack flag and turns off the force area. It is called on attack end, state
    /// change, stop, restart and death, so an attack cannot outlive any of them.
    /// </summary>
    private void done_with_attack()
    {
        m_attack_started = false;
        m_force_area_script.clear();
        m_force_area_script.gameObject.SetActive(false);
    }

    /// <summary>
    /// After the base handling, the djinn glides home over 0.75 seconds and then resumes bobbing.
    /// </summary>
    protected override void finish_attack()
    {
        base.finish_attack();

        GoTweenConfig config = new GoTweenConfig().localPosition(m_start_local_position, false).setIterations(1).setEaseType(GoEaseType.SineInOut).onComplete(
                    (c) =>
                    {
                        start_bobbing();
                    });
        Go.to(transform, 0.75f, config);
    }

    /// <summary>
    /// The attack and arm are shut down before the base stop runs.
    /// </summary>
    protected override void stop_enemy()
    {
        done_with_attack();

        m_arm_transform.gameObject.SetActive(false);

        base.stop_enemy();
    }

    protected override void restart_enemy()
    {
        done_with_attack();
        
        base.restart_enemy();
    }

    /// <summary>
    /// Runs when a path tween ends. With m_maintain_facing, it faces x 384, and otherwise the
    /// target x (cannon, else propeller, else player). It sets the y rotation directly, with 0
    /// facing left and 180 facing right. It then makes the arrival point the new home, idles and
    /// resumes bobbing.
    /// </summary>
    protected override void move_complete()
    {
        float x_desired;

        if (m_maintain_facing)
        {
            x_desired = 384.0f;
        }
        else
        {
            worlds_common_player m_player = game_manager.current_level_manager.player_object.GetComponent<worlds_common_player>();

            if (m_player.attached_cannon != null)
            {
                x_desired = m_player.attached_cannon.transform.position.x;
            }
            else if (m_player.attached_propeller != null)
            {
                x_desired = m_player.attached_propeller.transform.position.x;
            }
            else
            {
                x_desired = game_manager.current_level_manager.player_object.transform.position.x;
            }
        }

        if (transform.position.x > x_desired)
        {
            // face left
            if (transform.forward.z < 0)
            {
                transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, 0.0f, transform.localEulerAngles.z);
                m_arm_transform.localPosition = new Vector3(m_arm_transform.localPosition.x, m_arm_transform.localPosition.y, m_z_arm_transform);
            }
        }
        else if (transform.position.x < x_desired)
        {
            // face right
            if (transform.forward.z > 0)
            {
                transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, 180.0f, transform.localEulerAngles.z);
                m_arm_transform.localPosition = new Vector3(m_arm_transform.localPosition.x, m_arm_transform.localPosition.y, m_z_arm_transform);
            }
        }
        
        m_start_local_position = transform.localPosition;   // In case they move us while we're away
        m_current_animation = animation_state.IDLE;
        m_current_state = enemy_state.IDLE;
        m_sprite.Play(ms_animation_names[(int)m_current_animation]);

        // The target equals the current position, so this tween acts as a 0.75-second pause before
        // bobbing starts.
        GoTweenConfig config = new GoTweenConfig().localPosition(m_start_local_position, false).setIterations(1).setEaseType(GoEaseType.SineInOut).onComplete(
                    (c) =>
                    {
                        start_bobbing();
                    });
        Go.to(transform, 0.75f, config);
    }

    /// <summary>
    /// The bob band is measured from the current local position, not from home, so the djinn should
    /// already be home when this is called.
    /// </summary>
    protected void start_bobbing()
    {
        GoTweenConfig config = new GoTweenConfig().localPosition(new Vector3(transform.localPosition.x,
                                                                                    transform.localPosition.y + Random.Range(DJINN_BOB_RANGE - 1.0f, DJINN_BOB_RANGE + 1.0f),
                                                                                    transform.localPosition.z), false).setIterations(-1, GoLoopType.PingPong).setEaseType(GoEaseType.SineInOut);
        Go.to(transform, DJINN_BOB_SPEED, config);
    }

    /// <summary>
    /// Marks the djinn as flipped, then faces the cannon's x, or otherwise the player's x. A y
    /// angle above 175 counts as facing right and is set to 0 (left), and one below 1 counts as
    /// facing left and is set to 180 (right). Angles in between are left unchanged.
    /// </summary>
    public override void flip_facing()
    {
        is_flipped = true;

        float x_desired;
        worlds_common_player m_player = game_manager.current_level_manager.player_object.GetComponent<worlds_common_player>();

        if (m_player.attached_cannon != null)
        {
            x_desired = m_player.attached_cannon.transform.position.x;
        }
        else { 
            x_desired = game_manager.current_level_manager.player_object.transform.position.x; 
        }

        if (m_sprite.transform.position.x > x_desired)
        {
            // face left
            if (transform.eulerAngles.y > 175.0f)
            {
                transform.eulerAngles = new Vector3(0.0f, 0.0f, transform.eulerAngles.z);
                // Abs keeps the arm's world z non-negative after the turn.
                m_arm_transform.position = new Vector3(m_arm_transform.position.x, m_arm_transform.position.y, Mathf.Abs(m_arm_transform.position.z));
            }
        }
        else if (m_sprite.transform.position.x < x_desired)
        {
            // face right
            if (transform.eulerAngles.y < 1.0f)
            {
                transform.eulerAngles = new Vector3(0.0f, 180.0f, transform.eulerAngles.z);
                m_arm_transform.position = new Vector3(m_arm_transform.position.x, m_arm_transform.position.y, Mathf.Abs(m_arm_transform.position.z));
            }
        }
    }
}
