using UnityEngine;

/// <summary>
/// World 2's projectile that the player must guide to the target enemy
/// </summary>
public class world_2_common_script_ai_pei_pei_projectile : MonoBehaviour {

    /// <summary>
    /// Its fireball particles when it's flying through air
    /// </summary>
    public ParticleSystem m_fireball_particles_prefab;
    //Instantiated from the prefab
    private ParticleSystem ms_fireball_particles;
    //The launch direction so we know which way the particles should face initially
    private constants.DIRECTION m_launch_dir;

    public constants.DIRECTION launch_dir
    {
        get { return m_launch_dir; }
        set { m_launch_dir = value; }
    }

	/// <summary>
	/// Called at the start of the game.
	/// </summary>
	void Start () {
        // The instance is parented after creation and its local position is zeroed again, so the
        // particles sit at the projectile's origin.
        ms_fireball_particles = Instantiate(m_fireball_particles_prefab, Vector3.zero, Quaternion.identity) as ParticleSystem;
        ms_fireball_particles.transform.localPosition = Vector3.zero;
        ms_fireball_particles.transform.parent = transform;
        ms_fireball_particles.transform.localPosition = new Vector3(0f, 0f, 0f);
        // launch_dir must be set before Start runs. Only LEFT gives 90 degrees, and every other
        // direction gets -90.
        if(m_launch_dir == constants.DIRECTION.LEFT)
        {
            ms_fireball_particles.transform.eulerAngles = new Vector3(0f, 90f, 0f);
        }
        else
        {
            ms_fireball_particles.transform.eulerAngles = new Vector3(0f, -90f, 0f);
        }
	}
	
	/// <summary>
	/// Performs per-frame updates.
	/// </summary>
	void Update () {
        // Removes the projectile once it is more than one collider width outside 0..768 in local
        // x. For example, a 40-wide collider goes when x < -40 or x > 808.
        if(transform.localPosition.x < -collider.bounds.size.x
            || transform.localPosition.x > 768f + collider.bounds.size.x)
        {
            Destroy(gameObject);
        }
	}

    /// <summary>
    /// Handles a collision event with another collider.
    /// </summary>
    void OnCollisionEnter(Collision collision_info)
    {
        // Auto pilot suppresses the kill, but the projectile still explodes below.
        if (collision_info.gameObject.CompareTag("Player") &&
            !worlds_common_auto_pilot.sm_active)
        {
			debug_velvevio.log("killed by Pei Pei projectile.",false,false,debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
            worlds_common_player.flurry_death_params cod;
            cod.world_number = ((int)game_manager.get_current_world()).ToString();
            cod.level_number = ((int)game_manager.get_current_level()).ToString();
            cod.cause_of_death_number = constants.FLURRY_CAUSE_OF_DEATH_VALUES[(int)constants.CAUSE_OF_DEATH_LEVEL_VALUES.WORLD2_PEIPEI];
            cod.cannon_number = game_manager.current_level_manager.all_cannons.IndexOf(game_manager.current_level_manager.player_script.m_last_attached_cannon).ToString();
            game_manager.current_level_manager.player_script.kill_player(cod,false);
        }
        // This runs for every collision, whether or not the player was hit.
        explode();
    }
    
    /// <summary>
    /// 	OnTriggerEnter is called when the Collider enters the trigger.
    /// </summary>
    /// <param name="collider_info">Itself handles on its trigger.</param>
    void OnTriggerEnter(Collider collider_info)
    {
        // A mining cart with the player attached kills the player, but a trigger touch does not
        // destroy the projectile. A mining_cart-tagged object is expected to carry
        // worlds_common_script_vehicle.
        if (collider_info.transform.CompareTag("mining_cart") &&
            collider_info.transform.GetComponent<worlds_common_script_vehicle>().m_is_player_attached &&
            !worlds_common_auto_pilot.sm_active)
        {
			debug_velvevio.log("killed by Pei Pei projectile.",false,false,debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
            worlds_common_player.flurry_death_params cod;
            cod.world_number = ((int)game_manager.get_current_world()).ToString();
            cod.level_number = ((int)game_manager.get_current_level()).ToString();
            cod.cause_of_death_number = constants.FLURRY_CAUSE_OF_DEATH_VALUES[(int)constants.CAUSE_OF_DEATH_LEVEL_VALUES.WORLD2_PEIPEI];
            cod.cannon_number = game_manager.current_level_manager.all_cannons.IndexOf(game_manager.current_level_manager.player_script.m_last_attached_cannon).ToString();
            game_manager.current_level_manager.player_script.kill_player(cod,false);
        }
    }

    /// <summary>
    /// Kill itself when colliding with anyting (via OnCollisionEnter
    /// </summary>
    private void explode()
    {
        Destroy(gameObject);
    }
}
