using UnityEngine;

// VG_NOTE - Is a sprite that gets its scale set to what its from the small lightning prefab,
// it then has its scale changed so it never shows the same scaling twice.

public class world_4_common_script_lightning : MonoBehaviour {

	const float m_move_speed = 0.0011f;
	
	private tk2dSprite 	m_sprite;
	
	float				m_strike_timer;

	// Use this for initialization
	void Start () 
	{
		m_strike_timer = 1.0f;
	}
	
	// Update is called once per frame
	
	void Update () 
	{
		// Count down until we destroy our lightning,
		m_strike_timer -= Time.deltaTime;
		if(m_strike_timer < 0.0f)
		{
			UnityEngine.Object.Destroy(this.gameObject);
			
		} else 
		{
			int random = Random.Range(0, 4);
			
			switch(random)
			{
				case 0:
				{
					transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z);
					break;
				}
				case 1:
				{
					transform.localScale = new Vector3(transform.localScale.x, -transform.localScale.y, transform.localScale.z);
					break;
				}
				case 2:
				{
					transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
					break;
				}
				default:
				{
					transform.localScale = new Vector3(-transform.localScale.x, -transform.localScale.y, transform.localScale.z);
					break;
				}
			}
		}
	}
	
	// VG_NOTE - Should have this sprite hurt the player if the player collides with
	// the lightning.
	void Awake ()
	{
		
	}
	
	void OnCollisionEnter(Collision collision_info)
	{
		if(collision_info.gameObject.CompareTag("Player") && worlds_common_auto_pilot.sm_active == false)
        {
			debug_velvevio.log("killed by lightning.");
            worlds_common_player.flurry_death_params death_params;

            death_params.world_number = ((int)game_manager.get_current_world()).ToString();
            death_params.level_number = ((int)game_manager.get_current_level()).ToString();
            death_params.cause_of_death_number = constants.FLURRY_CAUSE_OF_DEATH_VALUES[(int)constants.FlURRY_CAUSE_OF_DEATH_KEYS.LIGHTNING];
            death_params.cannon_number = game_manager.current_level_manager.all_cannons.IndexOf(game_manager.current_level_manager.player_script.m_last_attached_cannon).ToString();

            game_manager.current_level_manager.player_script.kill_player(death_params);
        }      
	}
}
