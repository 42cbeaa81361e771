/*
 * Enemy that throws a net: start_attack spawns the net beside the enemy, mirrored to the side it
 * faces, and hands it the attack paths. Update then counts down a short hold before finish_attack
 * passes control back to the base enemy logic. m_attack_started and m_attack_hold_timer carry the
 * state between these steps.
 */
using UnityEngine;
using System.Collections.Generic;

public class world_1_common_ai_bobby_enemy : worlds_common_ai_enemy
{
    /// <summary>
    /// Seconds between spawning the net and ending the attack state.
    /// </summary>
    const float ATTACK_HOLD_TIME = 0.35f;

    public GameObject m_net_prefab;
    GameObject m_net;
    float m_attack_hold_timer;
    bool m_attack_started;
    public List<GoDummyPath> m_attack_paths;
    /// <summary>
    /// Spawn offset for a left-facing enemy; the x value is mirrored when the enemy faces right.
    /// </summary>
    Vector3 m_offset = new Vector3(-130.0f, 20.0f, 0.0f);

    void Start()
    {
        base_start();
        m_dance_time = 2.25f;
    }

    void OnCollisionEnter(Collision collision_info)
    {
        handle_collision_enter(collision_info);
    }

    void Update()
    {
        if (is_active)
        {
            base_update();
           
            // check to see if we need to end the attack state
            if (m_attack_started)
            {
                m_attack_hold_timer -= Time.deltaTime;
                if (m_attack_hold_timer < 0.0f)
                {
                    // finish_attack clears m_attack_started first, so this countdown fires once
                    // per attack.
                    finish_attack();
                }
            }
        }
    }

    public override void start_attack()
    {
        // check if player is in the attack zone
        GameObject player_object = game_manager.current_level_manager.player_object;
        // Only the player's existence is checked, not its position; without a player nothing
        // spawns and the attack flag stays unset.
        if (player_object)
        {
            // spawn a new enemy projectile
            if (facing_direction == constants.DIRECTION.RIGHT)
            {
                // When facing right the offset becomes (130, 20, 0), and the net's x scale is
                // negated so the sprite faces the other way.
                Vector3 reversed_offset = new Vector3(m_offset.x * -1.0f, m_offset.y, m_offset.z);
                m_net = Instantiate(m_net_prefab, gameObject.transform.position + reversed_offset, Quaternion.identity) as GameObject;
                m_net.transform.localScale = new Vector3(m_net.transform.localScale.x * -1.0f, m_net.transform.localScale.y, m_net.transform.localScale.z);
            }
            else
            {
                m_net = Instantiate(m_net_prefab, gameObject.transform.position + m_offset, Quaternion.identity) as GameObject;
            }

            m_net.GetComponent<world_1_common_ai_bobby_net>().m_attack_paths = m_attack_paths;

            // update state so you dont spawn multiple projectiles
            m_attack_started = true;
            m_attack_hold_timer = ATTACK_HOLD_TIME;
        }
    }

    protected override void finish_attack()
    {
        m_attack_started = false;
        base.finish_attack();
    }
}
