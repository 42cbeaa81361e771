using UnityEngine;
using System.Collections.Generic;

// Base of the objects an enemy throws (Bobby's net, the penguin's boomerang): flies along one of its thrower's attack
// paths, then is gone; a subclass decides what a hit does.
public class worlds_common_ai_enemy_projectile : MonoBehaviour
{
	protected string m_name = "enemy projectile";

	// Seconds of flight per world unit of path.
	protected float m_move_speed = 0.001f;

	public List<GoDummyPath> m_attack_paths = new List<GoDummyPath>();

	protected virtual void Awake()
	{
	}

	protected virtual void Start()
	{
		start_tween_movement(false);
	}

	protected virtual void OnTriggerEnter(Collider collider_info)
	{
	}

	protected virtual void OnCollisionEnter(Collision collision_info)
	{
	}

	//! Called when the flight along the path is over
	protected virtual void move_complete()
	{
		Destroy(gameObject);
	}

	//! Picks one of the attack paths and flies along it, from its end nearer to the projectile, then calls move_complete
	protected void start_tween_movement(bool use_straight_lines)
	{
		List<GoDummyPath> valid_paths = new List<GoDummyPath>();
		if(m_attack_paths != null)
		{
			foreach(GoDummyPath t_path in m_attack_paths)
			{
				if(t_path != null && t_path.nodes.Count > 1)
				{
					valid_paths.Add(t_path);
				}
			}
		}

		if(valid_paths.Count == 0)
		{
			debug_velvevio.log(m_name + ": no attack path to fly along", true, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_ENEMY);
			move_complete();
			return;
		}

		List<Vector3> nodes = new List<Vector3>(valid_paths[Random.Range(0, valid_paths.Count)].nodes);
		Vector3 position = transform.position;
		if((nodes[nodes.Count - 1] - position).sqrMagnitude < (nodes[0] - position).sqrMagnitude)
		{
			nodes.Reverse();
		}

		float path_length = 0.0f;
		for(int i = 1; i < nodes.Count; ++i)
		{
			path_length += Vector3.Distance(nodes[i - 1], nodes[i]);
		}

		GoTweenConfig tween_config = new GoTweenConfig()
			.positionPath(new GoSpline(nodes, use_straight_lines), false)
			.setEaseType(GoEaseType.Linear)
			.onComplete(c => move_complete());
		Go.to(transform, path_length * m_move_speed, tween_config);
	}

	//! Kills the player, reporting the given cause of death
	protected void handle_player_kill(constants.FLURRY_CAUSE_OF_DEATH cause)
	{
		worlds_common_player player_script = game_manager.current_level_manager.player_script;

		worlds_common_player.flurry_death_params death_params;
		death_params.world_number = ((int)game_manager.get_current_world()).ToString();
		death_params.level_number = ((int)game_manager.get_current_level()).ToString();
		death_params.cannon_number = game_manager.current_level_manager.all_cannons.IndexOf(player_script.m_last_attached_cannon).ToString();
		death_params.cause_of_death_number = constants.FLURRY_CAUSE_OF_DEATH_VALUES[(int)cause];
		player_script.kill_player(death_params, false);
	}
}
