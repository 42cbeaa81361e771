/*
 * Drives an enemy that throws bombs at the cannon the player rides or is about to reach.
 * decide_ai_action picks, whenever an animation ends or idle has run over a second, between
 * dancing when the player is dead, moving to follow the player vertically, or a weighted random
 * attack, taunt, move, dance or idle. The attack path spawns a bomb in start_attack and passes it
 * a target chosen by is_attack_allowed. Update counts down the short attack hold and notices when
 * the bomb has been destroyed. Only one bomb is allowed at a time, gated by m_bomb_active and the
 * level's is_dynamite_on_screen flag.
 */
using UnityEngine;

/// <summary>
/// World 2's Level 3 Enemy Scorpion Jack
/// </summary>
public class world_2_common_script_ai_scorpion_jack_enemy : worlds_common_ai_enemy
{
    /// <summary>
    /// Targets at 1200 units or more are not attacked; the attack pose is held 0.35 s after the
    /// bomb spawns before finish_attack runs.
    /// </summary>
    const float MAX_ATTACK_DIST = 1200f;
    const float ATTACK_HOLD_TIME = 0.35f;

    public GameObject m_bomb_prefab;

    //Offset of the bomb for when spawning at the correct location
    private Vector3 m_offset = new Vector3(-40f, 40f, 0f);

    //Targeting cannon
    private worlds_common_cannon m_target_cannon;


    /// <summary>
    /// Compares equal to null once the bomb destroys itself, which Update uses to release the
    /// one-bomb lock.
    /// </summary>
    private GameObject m_bomb;
    private float m_attack_hold_timer;
    private bool m_attack_started;
    private bool m_bomb_active;

    /// <summary>
    /// Use this for initialization
    /// </summary>
    void Start()
    {
        base_start();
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

            // Ends the attack pose after the hold time even though the bomb is still flying.
            if (m_attack_started)
            {
                m_attack_hold_timer -= Time.deltaTime;

                if (m_attack_hold_timer < 0f)
                {
                    m_attack_started = false;
                    finish_attack();
                }
            }

            if (m_bomb_active)
            {
                //Check if bomb is destroyed yet
                if (m_bomb == null)
                {
                    m_attack_started = false;
                    m_bomb_active = false;
                }
            }
        }
    }

    #region AI_BEHAVIOUR

    protected override void decide_ai_action()
    {
        bool is_attack_done;
        // An attack or other animation counts as done when the sprite stops playing.
        is_attack_done = !m_sprite.Playing;

        if (!m_maintain_facing)
        {
            float x_to_face;
            // Faces the cannon the player rides if there is one, otherwise the player itself.
            if (game_manager.current_level_manager.player_object.GetComponent<worlds_common_player>().attached_cannon != null)
            {
                x_to_face = game_manager.current_level_manager.player_object.GetComponent<worlds_common_player>().attached_cannon.transform.position.x;
            }
            else
            {
                x_to_face = game_manager.current_level_manager.player_object.transform.position.x;
            }

            //Always Check which x location to face!
            if (m_sprite.transform.position.x > x_to_face &&
                facing_direction == constants.DIRECTION.RIGHT)
            {
                flip_facing();
            }
            else if (m_sprite.transform.position.x < x_to_face
                && facing_direction == constants.DIRECTION.LEFT)
            {
                flip_facing();
            }
        }

        // A new action is chosen only when the current animation has ended, or after more than 1 s
        // of a looping idle.
        if (is_attack_done || (m_current_state == enemy_state.IDLE && (m_sprite.ClipTimeSeconds > 1f)))
        {
            if (game_manager.current_level_manager.player_script.get_player_state() == worlds_common_player.player_state.DEAD)
            {
                m_current_animation = animation_state.PRE_DANCE;
                m_current_state = enemy_state.PRE_DANCE;

                // Falls back to idle when this sprite has no dance clip.
                tk2dSpriteAnimationClip clip = m_sprite.GetClipByName(ms_animation_names[(int)m_current_animation]);
                if (clip == null)
                {
                    m_current_animation = animation_state.IDLE;
                    m_current_state = enemy_state.IDLE;
                }
                m_sprite.Play(ms_animation_names[(int)m_current_animation]);
            }
            else if (m_should_follow && ((transform.position.y < game_manager.current_level_manager.player_object.transform.position.y - 256f) ||
            (transform.position.y > game_manager.current_level_manager.player_object.transform.position.y + 640f)))
            {
                m_current_animation = animation_state.PRE_MOVE;
                m_wait_state = wait_state.PRE_WAIT;
                m_current_state = enemy_state.PRE_MOVE;
                m_sprite.Play(ms_animation_names[(int)m_current_animation]);
            }
            else
            {
                // One roll from 0 to 100 is tested against cumulative weights. With attack 20,
                // taunt 10, move 30 and dance 10: a roll of 25 taunts, 45 moves, 65 dances and 90
                // idles. Attack, taunt and dance also need the enemy on screen, so off screen a
                // roll of 5 skips them and ends in idle.
                float action_taken = UnityEngine.Random.Range(0f, 100f);
                if (is_on_screen() && action_taken < m_attack_weight)
                    {
                        if (is_attack_allowed())
                        {
							// Turns toward the target only when it lies more than about 97 units
							// to the side it is facing away from.
							float x_offset = m_target_cannon.transform.position.x - transform.position.x;
                            if (x_offset >= 97f && facing_direction == constants.DIRECTION.LEFT ||
                                x_offset < -97f && facing_direction == constants.DIRECTION.RIGHT)
                            {
                                flip_facing();
                            }

                            m_current_animation = animation_state.PRE_ATTACK;
                            m_current_state = enemy_state.PRE_ATTACK;
                            m_sprite.Play(ms_animation_names[(int)m_current_animation]);
                        }
                        else
                        {
                            //this shouldnt be possible
                            m_current_animation = animation_state.IDLE;
                            m_current_state = enemy_state.IDLE;
                        }
                    }
                    else if (is_on_screen() && action_taken < m_attack_weight + m_taunt_weight)
                    {
                        m_current_animation = animation_state.TAUNT;
                        m_current_state = enemy_state.TAUNT;
                        m_sprite.Play(ms_animation_names[(int)m_current_animation]);
                        play_sound();
                    }
                    else if (action_taken < m_attack_weight + m_taunt_weight + m_move_weight && 
                        action_taken >= m_attack_weight + m_taunt_weight)
                    {
                        m_current_animation = animation_state.PRE_MOVE;
                        m_wait_state = wait_state.PRE_WAIT;
                        m_current_state = enemy_state.PRE_MOVE;
                        m_sprite.Play(ms_animation_names[(int)m_current_animation]);
                    }
                    else if (is_on_screen() && action_taken < m_attack_weight + m_taunt_weight + m_move_weight + m_dance_weight)
                    {
                        m_current_animation = animation_state.PRE_DANCE;
                        m_current_state = enemy_state.PRE_DANCE;

                        tk2dSpriteAnimationClip clip = m_sprite.GetClipByName(ms_animation_names[(int)m_current_animation]);
                        if (clip == null)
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
                        m_sprite.Play(ms_animation_names[(int)m_current_animation]);
                    }
                }
            }
        }

    /// <summary>
    /// Checks again at the moment of throwing, since the player may have left the cannon since the
    /// decision.
    /// </summary>
    public override void start_attack()
    {
        if (is_attack_allowed())
        {
            Vector3 bomb_offset = m_offset;

            if (facing_direction == constants.DIRECTION.RIGHT)
            {
                // Mirrors the spawn offset, e.g. (-40,40,0) becomes (40,40,0) when facing right.
                bomb_offset = new Vector3(m_offset.x * -1, m_offset.y, m_offset.z);
            }

            m_bomb = Instantiate(m_bomb_prefab, transform.position + bomb_offset, Quaternion.identity) as GameObject;
            // Must be set before the bomb's Start runs next frame, because that Start builds its
            // flight path from this cannon.
            m_bomb.GetComponent<world_2_common_script_ai_scorpion_jack_bomb>().target_cannon = m_target_cannon;
            m_attack_started = true;
            m_bomb_active = true;
            // Set here and cleared by the bomb, so no second bomb is thrown while one is on
            // screen.
            game_manager.current_level_manager.is_dynamite_on_screen = true;
            m_attack_hold_timer = ATTACK_HOLD_TIME;
        }
        else
        {
            m_attack_started = false;
            finish_attack();
        }
    }

    public bool is_attack_allowed()
    {
        bool allow_attack = false;

        // Needs the enemy rendered, no bomb of any thrower on screen and no bomb of its own.
        if (transform.renderer.isVisible && !game_manager.current_level_manager.is_dynamite_on_screen && !m_bomb_active)
        {
            // Also stores the target for start_attack, even when the attack is finally refused.
            m_target_cannon = game_manager.current_level_manager.player_script.attached_cannon;

            //attached on vehicle? skip! they shouldnt be attacking you while you are on a cart
            if (m_target_cannon == null)
            {
                if (game_manager.current_level_manager.player_script.attached_vehicle != null)
                {
                    allow_attack = false;
                }
                else
                {
                    worlds_common_cannon last_cannon = game_manager.current_level_manager.player_script.m_last_attached_cannon;
                    if (last_cannon != null)
                    {
                        // A last cannon missing from the list gives index -1, so the first cannon
                        // becomes the target.
                        int last_cannon_index = (game_manager.current_level_manager.all_cannons.IndexOf(last_cannon));
                        int next_cannon_index = (last_cannon_index + 1);
                        if (next_cannon_index < game_manager.current_level_manager.all_cannons.Count)
                        {
                            m_target_cannon = game_manager.current_level_manager.all_cannons[next_cannon_index];
                        }
                    }
                }
            }

            // The level's final cannon is never targeted.
            if (m_target_cannon != null && m_target_cannon != game_manager.current_level_manager.final_cannon &&
                Vector3.Distance(transform.position, m_target_cannon.transform.position) < MAX_ATTACK_DIST)
            {
                allow_attack = true;
            }
        }

        return allow_attack;
    }

    #endregion
}
