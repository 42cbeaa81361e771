using UnityEngine;
using System.Collections.Generic;

// VG_NOTE - This script is for the wind modifier area for ai_djin

public class world_4_common_script_ai_djin_wind_force_area : MonoBehaviour 
{
	private const float weakened_duration = 4.0f;
	
	private worlds_common_player player_script;
	
	[HideInInspector]
	public	Vector3		m_force = Vector3.zero;
	[HideInInspector]
	public	float		m_prev_angle = 0.0f;
	[HideInInspector]
	public	Vector3     m_origin = Vector3.zero;
	
	private GoTweenConfig weakened_force = new GoTweenConfig();
	
	private List<world_4_common_script_propeller> windmill_scripts = new List<world_4_common_script_propeller>();
	
	/// <summary>
	/// Start is called before the first frame update.
	/// </summary>
	
	void Start() 
	{
		player_script = game_manager.current_level_manager.player_script;		
	}
	
	/// <summary>
	/// Calculate weakened force
	/// </summary>
	
	Vector3 calculate_weakened_force(Vector3 effect_pos)
	{
		float distance = Vector3.Distance(m_origin, effect_pos);
		float influence_factor;
		
		// Falls off with distance from m_origin but never reaches zero: 0 units gives full
		// m_force, 69 units about half, 100 units about 0.37 of it.
		influence_factor = (float)Mathf.Pow(0.99f, distance);
		return m_force * influence_factor;
	}
	
	/// <summary>
	/// Is called when a collider enters the djin wind field.
	/// </summary>
	
	void OnTriggerEnter(Collider collider_info)
	{
		if(collider_info.CompareTag("propeller"))
		{
			world_4_common_script_propeller windmill_script;
			
			// The propeller script sits either on the collider's own object or on its parent,
			// chosen by the object's name.
			if(collider_info.gameObject.name.Contains("propeller"))
			{
				windmill_script = collider_info.gameObject.GetComponent<world_4_common_script_propeller>();
			} else {
			    windmill_script = collider_info.transform.parent.GetComponent<world_4_common_script_propeller>();
			}
					
			// Several colliders of one propeller may enter, so each script is listed once.
			if(!windmill_scripts.Contains(windmill_script))
			{
				windmill_scripts.Add(windmill_script);
			}
			// Running tweens are killed first so none keeps driving the propeller against the new
			// flags.
			Go.killAllTweensWithTarget(windmill_script);
			windmill_script.m_should_speed_up = true;
			windmill_script.m_should_slow_down = false;
		}
	}
	
	/// <summary>
	/// Is called when the player stays in the djin wind field.
	/// </summary>
	
	void OnTriggerStay(Collider collider_info)
	{
		// A player on a propeller gets no wind force from this area.
		if(collider_info.CompareTag("Player") && player_script.m_current_player_state != worlds_common_player.player_state.ON_PROPELLER)
		{		
			Vector3 pos = collider_info.gameObject.transform.position;
			
				Vector3 new_force = calculate_weakened_force(pos);
			
			player_script.add_external_force(new_force);
		}
	}
	
	/// <summary>
	/// Is called when a collider exits the djin wind field.
	/// </summary>
	
	void OnTriggerExit(Collider collider_info)
	{
		if(collider_info.CompareTag("propeller"))
		{
			world_4_common_script_propeller windmill_script;
			
			if(collider_info.gameObject.name.Contains("propeller"))
			{
				windmill_script = collider_info.gameObject.GetComponent<world_4_common_script_propeller>();
			} else {
			    windmill_script = collider_info.transform.parent.GetComponent<world_4_common_script_propeller>();
			}
				
			if(windmill_scripts.Contains(windmill_script))
			{
				windmill_scripts.Remove(windmill_script);
			}
				
			windmill_script.m_should_speed_up = false;
			windmill_script.m_should_slow_down = true;
			Go.killAllTweensWithTarget(windmill_script);
		}
	}
	
	/// <summary>
	/// Clear this instance.
	/// </summary>
	
	public void clear()
	{
		for(int i = 0; i != windmill_scripts.Count; ++i)
		{
			windmill_scripts[i].m_should_speed_up = false;
			windmill_scripts[i].m_should_slow_down = true;
			Go.killAllTweensWithTarget(windmill_scripts[i]);
			
			// Each released propeller gets a single tween over weakened_duration seconds.
			Go.to(windmill_scripts[i], weakened_duration, weakened_force);
			
			windmill_scripts[i] = null;
		}
		
		windmill_scripts.Clear();
	}
	
	/// <summary>
	/// Raises the disable event.
	/// </summary>
	
	void OnDisable()
	{
		// Disabling the area releases every propeller still inside it.
		clear();
	}
}
