using UnityEngine;

public class worlds_common_layer_manager : MonoBehaviour 
{
	// Array of layer scripts (ordered from lowest layer to highest)
	private worlds_common_layering[] m_layer_scripts;
	
	// Use this for initialization
	void Awake () 
	{
		// Get the ordered layer gameobjects in an array
		GameObject[] l_layer_gos = GameObject.FindGameObjectsWithTag("layering");
		
		// Sort the layers in array (low number to high number)
		if (l_layer_gos != null && l_layer_gos.Length > 0)
		{
			debug_velvevio.log("LAYERS ARE ACTIVE!!!!!!", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
			Debug.Break();
			m_layer_scripts = new worlds_common_layering[l_layer_gos.Length];
			insertion_sort(ref l_layer_gos);
			
			// Store our sorted layer scripts inside a scripts array
			for (int i = 0; i < l_layer_gos.Length; i++)
			{
				// Every tagged object needs a worlds_common_layering component, or the neighbour
				// linking below fails on null.
				m_layer_scripts[i] = l_layer_gos[i].GetComponent<worlds_common_layering>();
			}
			
			// set references between neighbour scripts layers
			for (int i = 0; i < l_layer_gos.Length; i++)
			{
				// Layer 0 keeps a null layer_script_below, and the top layer keeps a null
				// layer_script_above.
				if ((i-1) >= 0)
				{
					m_layer_scripts[i].layer_script_below = m_layer_scripts[i-1];
				}
				if ((i+1) < m_layer_scripts.Length)
				{
					m_layer_scripts[i].layer_script_above = m_layer_scripts[i+1];
				}
			}
			
			// initialize a starting layer script
			worlds_common_layering.m_current_player_layer = m_layer_scripts[0];
			
		} //if (l_layer_gos != null && l_layer_gos.Length > 0)
		
	} //void Awake ()
	
	/// <summary>
	/// Implementation of insertion sort to sort the layers by name
	///     The default sorting type does not seem to sort like you would expect, it puts the
	///     larger numbers first and then making it difficult to properly tween layers from the
	///     bottom up, so we have this fix.
	/// </summary>
	/// <param name="layers"></param>
	private void insertion_sort(ref GameObject[] layers)
	{
		// Store game objects name as an integer
		int[] l_layer_name_list = new int[ layers.Length ];
		// Names must be a 5-character prefix followed by an integer, e.g. "layer12" gives 12. A
		// shorter name or a non-numeric suffix throws. The numeric key puts "layer9" before
		// "layer10", which plain string order would reverse.
		for (int i = 0; i < layers.Length; i++)
		{
			// Convert layers name from string into int then store
			// i.e. "layer12" -> "12" -> 12
			l_layer_name_list[i] = System.Convert.ToInt32( layers[i].name.Substring( 5 ) );
		}
		
		// Jump through and sort based on layer name
		GameObject go_temp;
		int n_temp;
		for (int i = 1; i < layers.Length; i++)
		{
			// Swaps move the object and its number together so the two arrays stay aligned. Equal
			// numbers keep their found order.
			for (int j = i; j > 0 && l_layer_name_list[j - 1] > l_layer_name_list[j]; j--)
			{
				// Sort for gose
				go_temp = layers[j];
				layers[j] = layers[j - 1];
				layers[j - 1] = go_temp;
				
				// Sort for the integer conversion array for the game object name
				n_temp = l_layer_name_list[j];
				l_layer_name_list[j] = l_layer_name_list[j - 1];
				l_layer_name_list[j - 1] = n_temp;
			} //for j
		} //for i
		
	} //insertion_sort(ref GameObject[] layers)
	
	/// <summary>
	/// Turns all lower layers on if the player is at the begining of the game or a new checkpoint.
	/// Turns off all layers except the 1st layer
	/// </summary>
	public void player_entrance()
	{
		// Stays null when Awake found no "layering" objects, so this does nothing.
		if (m_layer_scripts != null)
		{
			// First deactive the above objects
			//   skipping 0 because there is nothing in the layer below it
			for (int i = 1; i < m_layer_scripts.Length; i++)
			{
				m_layer_scripts[i].set_active_objects_above_in_one_frame(false);
			}
		}
	} //player_entrance()
	
	/// <summary>
	/// Player respawn should trigger different set of active layers depending on
	/// where the cannon is that it was attached to.
	/// </summary>
	public void player_respawn()
	{
		if (m_layer_scripts != null)
		{
			worlds_common_cannon l_last_cannon = game_manager.current_level_manager.player_script.m_last_attached_cannon;
			l_last_cannon.gameObject.SetActive(true);
			
			if (m_layer_scripts.Length > 0)
			{
				// List of current layers that have the respawn do gameObject within
				worlds_common_layering[] l_layers_of_respawn_problem = new worlds_common_layering[2];
				int l_num_respawn_layers = 0;
				// -1 means no intersecting layer. If none is found, the lower loop never runs and
				// the higher loop starts at 0, hiding the objects above every layer.
				int l_current_layer_index = -1;
				int l_second_layer_index = -1;
				
				// Find which layers the collider resides within (could only be one or two at any given time)
				for (int i = 0; i < m_layer_scripts.Length; i++)
				{
					if (m_layer_scripts[i].collider.bounds.Intersects(l_last_cannon.gameObject.collider.bounds))
					{
						// At most two layers may intersect the cannon. A third would index past
						// the two-slot array.
						l_layers_of_respawn_problem[l_num_respawn_layers] = m_layer_scripts[i];
						l_num_respawn_layers++;
						
						if (l_num_respawn_layers == 1)
						{
							l_current_layer_index = i;
						}
						else if (l_num_respawn_layers == 2)
						{
							l_second_layer_index = i;
						}
					}
				} //for i
				
				// Now Do a safety check (there has to exist 2 layers where the respawn object is)
				foreach (worlds_common_layering layer_script in l_layers_of_respawn_problem)
				{
					// Layer 0 has no layer below, so it is never switched on here.
					if (layer_script != null && layer_script.layer_script_below != null)
					{
						layer_script.set_active_objects_above_in_one_frame(true);
						layer_script.set_active_objects_below_in_one_frame(true);
						layer_script.layer_script_below.set_active_objects_above_in_one_frame(true);
					}
				}
				
				// Turn off all other layers
				int l_loop_start = l_current_layer_index;
				int l_loop_end = l_current_layer_index;
				// If there is a 2nd layer, check which layer is lowest and start from there
				if (l_second_layer_index != -1)
				{
					l_loop_end = l_second_layer_index;
				}
				
				// Deactivate all lower layers (skipping the first layer becuase there is nothing below it)
				for (int i = l_loop_start-1; i > 0; i--)
				{
					// Index 0 is excluded by the loop bound.
					if (m_layer_scripts[i] != null)
					{
						m_layer_scripts[i].set_active_objects_below_in_one_frame(false);
					}
				}
				
				// Deactivate all higher layers
				for (int i = l_loop_end+1; i < m_layer_scripts.Length; i++)
				{
					// Only layers above the highest intersecting one are turned off.
					if (m_layer_scripts[i] != null)
					{
						m_layer_scripts[i].set_active_objects_above_in_one_frame(false);
					}
				}
			}
			else
			{
				debug_velvevio.log("The cannon doesn't belong to any layer", true,
					false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_LAYER);
			}
			
		} //if (m_layer_scripts != null)
	} //player_respawn()
}
