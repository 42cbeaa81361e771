/*
 * Kills the player when it, or a cart, ski lift or lunar lander carrying it, touches a spike or
 * icicle; boulders and bubbles that touch it without a kill are destroyed instead. Start fills the
 * death-report parameters with world, level and cause once. Each collision or trigger handler then
 * decides whether the contact is lethal, adds the index of the player's last cannon and hands the
 * parameters to the player's kill_player. No kill is issued while the auto pilot is active.
 */
using UnityEngine;
 
public class worlds_common_script_spike : MonoBehaviour
{
	private worlds_common_player.flurry_death_params m_flurry_death_params;
	
	void Start()
	{
		m_flurry_death_params.world_number = ((int)game_manager.get_current_world()).ToString();
		m_flurry_death_params.level_number = ((int)game_manager.get_current_level()).ToString();
		
		// The cause is chosen by name: a name containing "icicle" reports the icicle cause, and
		// any other name the spike cause.
		if(transform.name.Contains("icicle"))
		{
			m_flurry_death_params.cause_of_death_number = constants.FLURRY_CAUSE_OF_DEATH_VALUES[(int)constants.CAUSE_OF_DEATH_FLURRY_INDEX.ICICLE];
		}
		else // regualr spikes
		{
			m_flurry_death_params.cause_of_death_number = constants.FLURRY_CAUSE_OF_DEATH_VALUES[(int)constants.CAUSE_OF_DEATH_FLURRY_INDEX.SPIKE];
		}
		
	}
	
	void OnCollisionEnter( Collision collision_info )
	{
		bool kill_player = false;
		
		if( collision_info.collider.CompareTag( "Player" ) ) // hit by player
		{
			// A player still attaching to a cannon passes through unharmed; only the collision
			// path makes this exception.
			if( game_manager.current_level_manager.player_script.m_current_player_state != worlds_common_player.player_state.ATTACHING_TO_CANNON )
			{
				kill_player = true;
			}
		}
		else if(collision_info.collider.CompareTag( "mining_cart") ) // hit by empty mining cart or player waiting for cannon
		{
			// Carts and lifts kill only while carrying the player; an empty one just bumps the
			// spike.
			if(collision_info.transform.GetComponent<worlds_common_script_vehicle>().m_is_player_attached) // hit by player
			{
				kill_player = true;
			}
		}
		else if(collision_info.collider.CompareTag( "ski_lift") ) // hit by empty ski lift or player waiting for cannon
		{
			if(collision_info.transform.GetComponent<worlds_common_script_vehicle>().m_is_player_attached) // hit by player
			{
				kill_player = true;
			}
		}
		else if(collision_info.gameObject.CompareTag( "lunar_lander" ) || collision_info.gameObject.CompareTag( "lunar_lander_foot"))
		{
			// Either the lander body or its foot may be hit; when lunar_lander_transform returns
			// true, the attached-player flag is read from whatever transform it leaves in
			// lunar_lander.
			Transform lunar_lander = collision_info.collider.gameObject.transform;
			
			if( worlds_common_script_vehicle_lunar_lander.lunar_lander_transform( ref lunar_lander ) )
			{
				if(lunar_lander.GetComponent<worlds_common_script_vehicle_base>().m_is_player_attached)
				{
					kill_player = true;
				}
			}
		}
		
		if( kill_player )
		{
			if( worlds_common_auto_pilot.sm_active == false )
			{
				debug_velvevio.log( "killed by: " + transform.name,false );
				//set extra params for flurry
				m_flurry_death_params.cannon_number = game_manager.current_level_manager.all_cannons.IndexOf(game_manager.current_level_manager.player_script.m_last_attached_cannon).ToString();
				
				// The cannon index was just written into the shared parameters, so each death
				// report names the cannon the player last left.
				game_manager.current_level_manager.player_script.kill_player(m_flurry_death_params);
			}
		}
		else
		{
			// Non-lethal collisions break boulders; bubbles are handled by the trigger path
			// instead.
			if( collision_info.transform.CompareTag( "boulder" ) )
			{
				collision_info.transform.GetComponent<world_2_common_script_boulder>().destroy_boulder();
			}
		}
	}

	void OnTriggerEnter( Collider collider_info )
	{
		bool kill_player = false;
		
		// Unlike the collision path, a player entering the trigger dies in any state, and lunar
		// landers are not checked.
		if( collider_info.transform.CompareTag( "Player" ) ) // hit by player
		{
			kill_player = true;
		}
		else if( collider_info.transform.CompareTag( "mining_cart") ) // hit by empty mining cart
		{
			if(collider_info.transform.GetComponent<worlds_common_script_vehicle>().m_is_player_attached)
				kill_player = true;
		}
		else if( collider_info.transform.CompareTag( "ski_lift") ) // hit by empty ski lift or player waiting for cannon
		{
			if(collider_info.transform.GetComponent<worlds_common_script_vehicle>().m_is_player_attached) // hit by player
			{
				kill_player = true;
			}
		}
		
		if( kill_player )
		{
			if( worlds_common_auto_pilot.sm_active == false )
			{
				debug_velvevio.log( "killed by: " + transform.name,false );
				// Only the trigger path detaches the player from a geyser before the kill.
				game_manager.current_level_manager.player_script.detach_from_geyser();
				//set extra params for flurry
				m_flurry_death_params.cannon_number = game_manager.current_level_manager.all_cannons.IndexOf(game_manager.current_level_manager.player_script.m_last_attached_cannon).ToString();

				game_manager.current_level_manager.player_script.kill_player(m_flurry_death_params);
			}
		}
		else
		{
			// Bubbles that enter the trigger without causing a kill are popped.
			if( collider_info.transform.CompareTag( "bubble" ) )
			{
				collider_info.gameObject.transform.GetComponent<world_1_common_script_bubble>().pop_bubble();
			}
		}
	}
}
