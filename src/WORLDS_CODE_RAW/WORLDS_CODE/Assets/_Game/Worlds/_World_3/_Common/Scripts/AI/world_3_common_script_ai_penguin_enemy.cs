/*
 * Penguin enemy that attacks by spawning a boomerang. start_attack instantiates the boomerang
 * prefab at an offset mirrored to the side the penguin faces. It passes the penguin's attack paths
 * to the boomerang and marks the attack as started. Each frame after the base update, Update
 * checks whether the boomerang object has been destroyed, and if so calls finish_attack to play
 * the ATTACK_END animation. Start sets the dance time before calling the shared base_start.
 */
using System.Collections.Generic;
using UnityEngine;
public class world_3_common_script_ai_penguin_enemy : worlds_common_ai_enemy
{
    public GameObject m_boomerang_prefab;
    /// <summary>
    /// The offset is used as is when facing left; facing right negates x. A penguin at (500, 0, 0)
    /// spawns the boomerang at (370, 20, 0) facing left and at (630, 20, 0) facing right.
    /// </summary>
    private Vector3 m_offset = new Vector3(-130, 20, 0);
    private GameObject m_boomerang;
    private bool m_attack_started;
    public List<GoDummyPath> m_attack_paths;
    void Start()
    {
        // 0.1 × 36.25 = 3.625.
        m_dance_time = 0.1f * 36.25f;
        base_start();
    }
    protected override void finish_attack()
    {
        if (m_current_animation != animation_state.ATTACK_HOLD)
        {
            // Only logged; the attack is finished from whatever animation is current.
            debug_velvevio.log("Enemy anim: " + m_current_animation + ", is not ATTACK_HOLD anim when attack is complete", true);
        }
        m_attack_started = false;
        m_current_animation = animation_state.ATTACK_END;
        m_sprite.Play(ms_animation_names[(int)m_current_animation]);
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
            if (m_attack_started == true)
            {
                // Unity's overloaded null test is also true for a destroyed object, so this fires
                // once the boomerang has been destroyed. finish_attack clears m_attack_started, so
                // it runs only once.
                if (m_boomerang == null)
                {
                    finish_attack();
                }
            }
        }
    }
    public override void start_attack()
    {
        GameObject player = game_manager.current_level_manager.player_object;
        // With no player object nothing is spawned and m_attack_started stays false.
        if (player)
        {
            if ( facing_direction == constants.DIRECTION.RIGHT)
            {
                Vector3 offset = new Vector3(m_offset.x*-1, m_offset.y, m_offset.z);
                m_boomerang = Instantiate(m_boomerang_prefab, gameObject.transform.position + offset, Quaternion.identity) as GameObject;
                m_boomerang.transform.localScale = new Vector3(m_boomerang.transform.localScale.x,m_boomerang.transform.localScale.y,  m_boomerang.transform.localScale.z);
                m_boomerang.GetComponent<world_3_common_script_ai_penguin_boomerang>().m_attack_paths = m_attack_paths;
            }
            else
            {
                m_boomerang = Instantiate(m_boomerang_prefab, gameObject.transform.position + m_offset, Quaternion.identity) as GameObject;
                m_boomerang.transform.localScale = new Vector3(m_boomerang.transform.localScale.x,m_boomerang.transform.localScale.y,  m_boomerang.transform.localScale.z);
                m_boomerang.GetComponent<world_3_common_script_ai_penguin_boomerang>().m_attack_paths = m_attack_paths;
            }
            m_attack_started = true;
        }
    }
}
