/*
 * Yeti enemy that throws a snowball at the cannon the player is attached to and, on a hit, freezes
 * that cannon in an ice block. Start creates one snowball, inactive and linked back to this yeti,
 * and one ice block parked off-screen; both are reused for every attack. decide_ai_action turns
 * the yeti toward its target, then uses a weighted roll to choose attack, taunt, move, dance or
 * idle. It attacks only when is_attack_allowed finds a valid cannon, and start_attack then
 * launches the snowball. The snowball reports back through snowball_hit, snowball_miss or
 * snowball_killed_player. A static flag lets only one yeti attack at a time, so every exit path
 * clears it together with m_attack_started.
 */
using System;
using UnityEngine;
public class world_3_common_script_ai_yeti_enemy : worlds_common_ai_enemy
{
    /// <summary>
    /// Largest center-to-center distance from the yeti to the target cannon at which an attack may
    /// start.
    /// </summary>
    const float MAX_ATTACK_DIST = 1200.0f;
    /// <summary>
    /// is_attack_allowed sets the hold timer to ten times this (5 s) for the wind-up; start_attack
    /// resets it to 0.5 s once the snowball is thrown.
    /// </summary>
    const float ATTACK_HOLD_TIME = 0.5f;
    public GameObject m_snowball_prefab;
    public GameObject m_ice_block_prefab;
    world_3_common_script_ice_block m_ice_block;
    worlds_common_cannon m_target_cannon;
    world_3_common_script_ai_yeti_snowball m_snowball;
    Vector3 m_offset = new Vector3(50, 0, 0);

    float m_attack_hold_timer;
    bool m_attack_started;
    /// <summary>
    /// Shared by every yeti; while true, is_attack_allowed refuses for all of them.
    /// </summary>
    static bool m_is_any_yeti_attacking = false;
    // Use this for initialization
    void Start()
    {
        base_start();
        // create the snowball
        GameObject ammo_object = Instantiate(m_snowball_prefab, transform.position, Quaternion.identity) as GameObject;
        // The snowball stays inactive between throws; is_attack_allowed reads activeSelf to tell
        // whether one is still in flight.
        ammo_object.SetActive(false);
        m_snowball = ammo_object.GetComponent<world_3_common_script_ai_yeti_snowball>();
        m_snowball.yeti = this;

        GameObject ice_cube = Instantiate(m_ice_block_prefab) as GameObject;
        // Parked far outside the play area until snowball_hit activates and initializes it.
        ice_cube.transform.position = new Vector3(-10000, 0, 0);
        m_ice_block = ice_cube.GetComponent<world_3_common_script_ice_block>();
        m_ice_block.ice_block_prefab = m_ice_block_prefab;
    }

    void OnCollisionEnter(Collision collision_info)
    {
        handle_collision_enter(collision_info);
    }
    // Update is called once per frame
    void Update()
    {
        if (is_active)
        {
            base_update();
            // The timer counts down only in the ATTACK state. When it goes below zero both flags
            // are cleared and the attack ends: 0.5 s at 60 frames per second is about 31 frames.
            if (m_attack_started == true && m_current_state == enemy_state.ATTACK)
            {
                m_attack_hold_timer -= Time.deltaTime;
                if (m_attack_hold_timer < 0.0f)
                {
                    m_attack_started = false;
                    m_is_any_yeti_attacking = false;
                    finish_attack();
                }
            }
        }
    }
    protected override void stop_enemy( )
    {
        base.stop_enemy();
        // Clearing both flags here keeps a stopped yeti from holding the shared attack lock.
        m_attack_hold_timer = 0;
        m_attack_started = false;
        m_is_any_yeti_attacking = false;
        finish_attack();
    }
    protected override void decide_ai_action()
    {
        bool playing = m_sprite.Playing;
        // True when the top of the sprite is less than 72 units above the camera's y. With the
        // camera at 1000 and a half height of 40, a yeti at 1050 (top 1090) is clear, but one at
        // 1020 (top 1060) is in the zone and cannot attack, taunt or dance.
        bool in_danger_zone = transform.position.y + m_sprite_half_height < game_manager.current_level_manager.gameplay_camera_object.transform.position.y + 72;

        if( m_maintain_facing == false )
        {
            float target_x = 0.0f;
            if( game_manager.current_level_manager.player_object.GetComponent<worlds_common_player>().attached_cannon != null)
            {
                target_x = game_manager.current_level_manager.player_object.GetComponent<worlds_common_player>().attached_cannon.transform.position.x;
            }
            else
            {
                target_x = game_manager.current_level_manager.player_object.transform.position.x;
            }

            if( m_sprite.transform.position.x > target_x && facing_direction == constants.DIRECTION.RIGHT)
            {
                flip_facing();
            }
            else if( m_sprite.transform.position.x < target_x && facing_direction == constants.DIRECTION.LEFT)
            {
                flip_facing();
            }
        }

        // A new decision is made only when the animation has stopped, or the yeti has idled longer
        // than IDLE_TIME, or a forced dance time is pending.
        if ( playing == false || ( m_current_state == enemy_state.IDLE && ( m_sprite.ClipTimeSeconds > IDLE_TIME || forced_dance_time > 0.0f)))
        {

            // The weights form cumulative bands on 0 to 100. With attack 20, taunt 10, move 30 and
            // dance 10, a roll of 25 taunts, 45 moves, 65 dances and 85 idles. In the danger zone
            // a roll of 25 fails the taunt test and the move test (it is below 30) and falls
            // through to idle.
            float next_decision = UnityEngine.Random.Range(0, 100.0f);
            if (next_decision < m_attack_weight)
            {
                // The yeti must also be visible on screen and outside the danger zone; otherwise
                // the attack roll turns into idle.
                if( is_attack_allowed() == true && transform.renderer.isVisible == true && in_danger_zone == false)
                {
                    m_current_animation = animation_state.PRE_ATTACK;
                    m_current_state = enemy_state.PRE_ATTACK;
                    m_attack_started = true;
                    m_is_any_yeti_attacking = true;
                    m_sprite.Play(ms_animation_names[(int)m_current_animation]);
                }
                else
                {
                    // Idle is set here without calling Play, so the current clip keeps running.
                    m_current_animation = animation_state.IDLE;
                    m_current_state = enemy_state.IDLE;
                }
            }
            else if (next_decision < m_attack_weight + m_taunt_weight && in_danger_zone == false)
            {
                m_current_animation = animation_state.TAUNT;
                m_current_state = enemy_state.TAUNT;
                m_sprite.Play(ms_animation_names[(int)m_current_animation]);
                play_sound();
            }
            else if (next_decision < m_attack_weight + m_taunt_weight + m_move_weight && next_decision >= m_attack_weight + m_taunt_weight )
            {
                m_current_animation = animation_state.PRE_MOVE;
                m_wait_state = wait_state.PRE_WAIT;
                m_current_state = enemy_state.PRE_MOVE;
                m_sprite.Play(ms_animation_names[(int)m_current_animation]);
                play_sound();
            }
            else if(next_decision < m_attack_weight + m_taunt_weight + m_move_weight + m_dance_weight && in_danger_zone == false)
            {
                m_current_animation = animation_state.PRE_DANCE;
                m_current_state = enemy_state.PRE_DANCE;
                // Falls back to idle when the sprite has no PRE_DANCE clip.
                tk2dSpriteAnimationClip test = m_sprite.GetClipByName(ms_animation_names[(int)m_current_animation]);
                if ( test == null)
                {
                    m_current_animation = animation_state.IDLE;
                    m_current_state = enemy_state.IDLE;
                }
                m_sprite.Play(ms_animation_names[(int)m_current_animation]);
            }
            else
            {
                m_current_animation = animation_state.IDLE;
                m_current_state = enemy_state.IDLE;
            }
        }
    }
    public bool is_attack_allowed()
    {
        bool retValue = false;
        // An attack needs all of these: no yeti attacking, this yeti not mid-attack, the cannon
        // not frozen, the snowball not in flight, and the ice block not holding a cannon.
        if ( m_is_any_yeti_attacking == false && m_attack_started == false && game_manager.current_level_manager.is_cannon_frozen == false && m_snowball.gameObject.activeSelf == false && m_ice_block.attached_cannon == null)
        {
            m_target_cannon = game_manager.current_level_manager.player_script.attached_cannon;
            // The level's final cannon is never a target.
            if (m_target_cannon != null && m_target_cannon != game_manager.current_level_manager.final_cannon )
            {
                // The yeti must be higher than the cannon and closer than MAX_ATTACK_DIST, so it
                // throws only downward.
                if (transform.position.y > m_target_cannon.transform.position.y &&
                    Vector3.Distance(transform.position, m_target_cannon.transform.position) < MAX_ATTACK_DIST)
                {
                    retValue = true;
                    // Besides answering, a true result stores the target in m_target_cannon for
                    // start_attack and starts the wind-up timer.
                    m_attack_hold_timer = ATTACK_HOLD_TIME*10.0f;
                }
            }
            if (retValue == false)
            {
                // Cleared on refusal so a later start_attack logs an error instead of throwing at
                // a stale cannon.
                m_target_cannon = null;
            }
        }
        return retValue;
    }

        

    public override void start_attack()
    {
        if ( m_target_cannon != null )
        {
            Vector3 offset = m_offset;
            if (facing_direction == constants.DIRECTION.LEFT)
            {
                offset = new Vector3(m_offset.x * -1, m_offset.y, m_offset.z);
                // A left-facing yeti mirrors the snowball sprite horizontally.
                m_snowball.transform.localScale = new Vector3(-1, 1, 1);
            }
            m_snowball.transform.position = transform.position + offset;
            m_is_any_yeti_attacking = true;
            m_attack_started = true;
            m_attack_hold_timer = ATTACK_HOLD_TIME;
            m_snowball.gameObject.SetActive(true);
            // disable the snowball renderer until the tween has fired because it can be a frame before the tween actually starts and we have extended the yeti in this first frame which 
            // causes the snowball to look like it's jumping slighly towards its target cannon for one frame.
            m_snowball.renderer.enabled = false;
            m_snowball.launch(m_target_cannon);
        }
        else
        {
            debug_velvevio.log("Trying to start attack without target cannon (yeti)", true, true, debug_velvevio.VELVEVIO_ERROR_TYPE.E_ENEMY);
        }

    }
    public void snowball_hit()
    {
        
        // A hit on a cannon the player still occupies freezes it and leaves the attack flags set.
        // If the cannon was already frozen, neither branch runs and nothing changes.
        if ( m_target_cannon.is_player_attached && game_manager.current_level_manager.is_cannon_frozen == false)
        {
            m_ice_block.gameObject.SetActive(true);
            m_ice_block.init(m_target_cannon);
        }
        else if( game_manager.current_level_manager.is_cannon_frozen == false)
        {
            // A hit on a cannon the player has left ends the attack just as a miss does.
            m_attack_started = false;
            m_is_any_yeti_attacking = false;
            finish_attack();
        }

    }
    public void snowball_miss()
    {
        m_attack_started = false;
        m_is_any_yeti_attacking = false;
        finish_attack();
    }

    /// <summary>
    /// Public exit that other objects can call to end the attack and release the shared lock.
    /// </summary>
    public void leave_attack_mode()
    {
        m_attack_started = false;
        m_is_any_yeti_attacking = false;
        finish_attack();
    }

    public void snowball_killed_player()
    {
        leave_attack_mode();
    }
}
