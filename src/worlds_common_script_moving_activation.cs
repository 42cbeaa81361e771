/*
 * Sizes a tall trigger box above this object so it reaches past the highest path node or object in
 * the moving groups beneath it, then starts or pauses those groups as colliders tagged "obj_act"
 * enter or leave it. On entry, groups go through restart_behaviors, or, with m_force_sync set,
 * every group is reset first and then started unless it is waiting for player attachment or
 * already tweening. On exit, groups are paused only while this object's renderer is off screen and
 * the player is not dead. m_is_obj_act ignores repeated entries until an exit clears it.
 */
using UnityEngine;

public class worlds_common_script_moving_activation : MonoBehaviour 
{	
	public bool m_force_sync;
	
	
	public bool is_obj_act
	{
		get{return m_is_obj_act;}
	}
	
	private worlds_common_script_moving_group[] m_moving_group_scripts;
	private bool m_is_obj_act;
	
	void Start () 
	{
		// highest starts at 0, so if every node and object lies below y = 0 the box height comes
		// only from the offset and margin below.
		float highest = 0;
		
		m_moving_group_scripts = transform.GetComponentsInChildren<worlds_common_script_moving_group>();
		
		for (int i = 0; i < m_moving_group_scripts.Length; i++)
		{
			// Each group needs a "behaviors" child, because FindChild's result is used without a
			// null check.
			GoDummyPath[] path_scripts = m_moving_group_scripts[i].transform.FindChild("behaviors").GetComponentsInChildren<GoDummyPath>();
			
			foreach (GoDummyPath nodes_script in path_scripts)
			{
				foreach (Vector3 node in nodes_script.nodes)
				{
					if (node.y > highest)
					{
						highest = node.y;
					}
				}
			}
		}
		
		for (int i = 0; i < m_moving_group_scripts.Length; i++)
		{
			Transform object_parent_transform = m_moving_group_scripts[i].transform.FindChild("objects");
			if (object_parent_transform != null)
			{
				for (int j = 0; j < object_parent_transform.childCount; j++)
				{
					if (object_parent_transform.transform.GetChild(j).transform.position.y > highest)
					{
						highest = object_parent_transform.transform.GetChild(j).position.y;
					}
				}
			}
		}
		
		// Converts the peak into a height above this object plus a 100 margin; e.g. peak 400 with
		// this object at y 100 gives 400, so a box 400 tall centred at 200 spans from the origin
		// upward in local units.
		highest -= transform.position.y;
		highest += 100;
		BoxCollider col = GetComponent<BoxCollider>();
		col.size = new Vector3(1.0f, highest, 1.0f);
		col.center = new Vector3(0.0f, highest / 2, 0.0f);
	}
	
	void OnTriggerEnter (Collider collider)
	{
		if (collider.CompareTag("obj_act") && !m_is_obj_act)
		{
			m_is_obj_act = true;
			
			if (!m_force_sync)
			{
				restart_behaviors();
			}
			else
			{
				for (int i = 0; i < m_moving_group_scripts.Length; i++)
				{
					m_moving_group_scripts[i].reset_behaviors();
					//will not start the group if it is waiting for player attachment and wont if it is already playing
					if(!m_moving_group_scripts[i].m_is_wait_for_player_attachment && !m_moving_group_scripts[i].m_is_tweening)
					{
						m_moving_group_scripts[i].start_behavior();
					}
				}
			}
		}
	}
	
	
	void OnTriggerExit (Collider collider)
	{
		if (game_manager.current_level_manager != null && game_manager.current_level_manager.pause_menu_script != null &&
			game_manager.current_level_manager.pause_menu_script.m_paused && transform.renderer != null && transform.renderer.isVisible)
		{
			return;
		}
		
		// The renderer must be non-null and not visible, so a group leaving while still on screen
		// keeps running.
		if (collider.CompareTag("obj_act") &&
			game_manager.current_level_manager.player_script.get_player_state() != worlds_common_player.player_state.DEAD &&
			transform.renderer != null && !transform.renderer.isVisible)
		{
			m_is_obj_act = false;

			for (int i = 0; i < m_moving_group_scripts.Length; i++)
			{
				m_moving_group_scripts[i].pause_behavior();
			}
		}
	}
	
	/// <summary>
	/// Groups waiting for player attachment are only reset here, and only if no vehicle under
	/// "objects" carries the player; the other groups start only when not already tweening.
	/// </summary>
	private void restart_behaviors()
	{
		if ( m_is_obj_act )
		{
			for ( int j = 0;
				  j < m_moving_group_scripts.Length;
				  j++ )
			{
				if ( m_moving_group_scripts[j].m_is_wait_for_player_attachment )
				{
					Transform objects_transform = 
					    m_moving_group_scripts[j].transform.FindChild( "objects" );
					
					bool is_player_attached = false;
					
					if ( objects_transform != null )
					{
						for ( int i = 0;
							  i < objects_transform.childCount;
							  i++ )
						{
							worlds_common_script_vehicle vehicle_script = 
							    objects_transform.GetChild(i).GetComponent<worlds_common_script_vehicle>();
							
							if ( vehicle_script != null &&
								 vehicle_script.m_is_player_attached )
							{
								is_player_attached = true;
								break;
							}// end fi
						}// end for
					}// end fi
					
					if ( !is_player_attached )
					{
						m_moving_group_scripts[j].reset_behaviors();
					}// end fi
				}// end fi
				else if ( !m_moving_group_scripts[j].m_is_tweening )
				{
					m_moving_group_scripts[j].start_behavior();
				}// else
			}// end for
		}// end fi
	}
}
