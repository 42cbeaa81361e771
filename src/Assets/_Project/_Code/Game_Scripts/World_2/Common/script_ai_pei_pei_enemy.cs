/*
 * Enemy AI that fires a volley of projectiles while in the ATTACK state. start_attack fires the
 * first shot. After that, Update counts a hold timer down and fires the next shot when it drops
 * below zero, and the delay after each shot comes from attack_timing. One expiry after the last
 * shot, do_the_attack resets the volley and calls finish_attack. The volley also resets if the
 * player dies or the state leaves ATTACK.
 */
using UnityEngine;

public class world_2_common_script_ai_pei_pei_enemy : worlds_common_ai_enemy
{
    /// <summary>
    /// Spawn offset 80 units to the left; do_the_attack mirrors it when facing right.
    /// </summary>
    private Vector3 m_offset = new Vector3(-80.0f, 0.0f, 0.0f);
    
	public GameObject m_projectile_prefab;
	
	private int m_attack_count;

    private const float WAIT_FOR_ATTACK_RECYCLE_TIME = 5.0f;
    private const float PROJECTILE_FORCE = 50000.0f;
    /// <summary>
    /// Used as the y part of a direction whose x is ±1, so shots spread about 10 degrees up or
    /// down. After scaling by PROJECTILE_FORCE, y is at most ±8800 against an x of ±50000.
    /// </summary>
    private const float SPREAD_ANGLE = 0.176f;
    private int m_max_attacks;

    /// <summary>
    /// Nine entries, so max_attacks is 9. Entry i is the wait after shot i.
    /// </summary>
    private float[] attack_timing = { 0.5f, 0.3f, 0.3f, 0.3f, 0.5f, 0.5f, 0.2f, 0.2f, 0.2f };
	
	private GameObject m_projectile;
	
	private float m_attack_hold_timer;
	private bool m_attack_started;

    private System.Action m_base_animation_end_delegate;

    public int attack_count
    {
        get { return m_attack_count;  }
        set { m_attack_count = value; }
    }

    public int max_attacks
    {
        get{ return m_max_attacks; }
    }

    void Start()
    {
        base_start();

        m_max_attacks = attack_timing.Length;
        m_attack_count = 0;
    }
    
    void Update()
	{
		if(is_active == true)
		{
			bool player_dead = game_manager.current_level_manager.player_script.m_current_player_state == worlds_common_player.player_state.DEAD;

			if(m_attack_started == true && player_dead == false && m_current_state == worlds_common_ai_enemy.enemy_state.ATTACK)
			{
				m_attack_hold_timer -= Time.deltaTime;
				
				if(m_attack_hold_timer < 0.0f)
				{
                    // Allows a count equal to max_attacks, so after shot 9 (count 9) the next
                    // expiry reaches do_the_attack's else branch and ends the volley.
                    if (attack_count < max_attacks + 1)
                    {
    					do_the_attack();
                    }
                    else
                    {
                        debug_velvevio.log("Pei pei should not be trying to attack.", true, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
                    }
				}
			}   //if a ttack has been started
			
			//if attack had started and the player is dead so you may need to cancel it
			else if(m_attack_started == true)
			{
				if(player_dead == true || m_current_state != worlds_common_ai_enemy.enemy_state.ATTACK)
				{
					reset_attack();
				}
			}
			
			base_update();
		}
	}
	
	protected void OnCollisionEnter(Collision collision_info)
	{
		handle_collision_enter(collision_info);
	}
	
	public override void start_attack()
	{
        if (attack_count < max_attacks )
        {
            do_the_attack();
        }
        else
        {
            debug_velvevio.log("Pei pei should not be trying to attack.", true, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
        }
	}
	
	void do_the_attack()
	{
        if (attack_count < max_attacks )
        {
            Vector3 offset = m_offset;
            // Shots go toward -x by default; facing right flips both the direction and the spawn
            // offset.
            float dir_mult = -1.0f;
            if (facing_direction == constants.DIRECTION.RIGHT)
            {
                offset = new Vector3(m_offset.x * -1.0f, m_offset.y, m_offset.z);
                dir_mult *= -1.0f;
            }

            Vector3 direction_vector = new Vector3(dir_mult, Random.Range(-SPREAD_ANGLE, SPREAD_ANGLE), 0.0f);
            direction_vector *= PROJECTILE_FORCE;
            m_projectile = Instantiate(m_projectile_prefab, transform.position + offset, Quaternion.identity) as GameObject;
            m_projectile.GetComponent<world_2_common_script_ai_pei_pei_projectile>().launch_dir = facing_direction;
            m_projectile.rigidbody.AddForce(direction_vector.x, direction_vector.y, direction_vector.z);

            // The wait is taken before the count is incremented, so shot 1 waits attack_timing[0],
            // which is 0.5 s.
            m_attack_hold_timer = attack_timing[attack_count];
            m_attack_started = true;
            m_attack_count++;
        }
        else
        {
            // The count briefly goes past max_attacks, then reset_attack sets it back to 0.
            m_attack_count++;
            reset_attack();
        }
	}
	
	public void reset_attack()
	{
		m_attack_count = 0;
		m_attack_started = false;

        // Lets the base enemy logic end the attack state.
        finish_attack();
	}
	
    protected override void stop_ai()
	{
		base.stop_ai();
	}
}
