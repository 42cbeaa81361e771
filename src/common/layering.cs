using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public sealed class worlds_common_layering : MonoBehaviour
{
    public static worlds_common_layering m_current_player_layer = null;
    private const float FRAME_SET_LIMIT = 60f;
	
	// coroutine status flags
	private bool m_coroutine_below_is_running = false;
	private bool m_coroutine_above_is_running = false;
	private bool m_coroutine_above_need_stop = false;				// By using this flag you can interrupt an active above coroutine
	private bool m_coroutine_below_need_stop = false;				// By using this flag you can interrupt an active below coroutine

	// list of near object to this layer
	public List<GameObject> m_near_objects_above = null;
	public List<GameObject> m_near_objects_below = null;
	
	// reference to neighbour scripts for the somewhat recursive coroutine
	private worlds_common_layering m_layer_script_above = null;
	private worlds_common_layering m_layer_script_below = null;
	
	private worlds_common_layering m_last_player_layer = null;
	
	private int m_num_near_objects_above_per_frame = 1;
	private int m_num_near_objects_below_per_frame = 1;
	
	/// <summary>
	/// Property for layer_script_above
	/// </summary>
	public worlds_common_layering layer_script_above
	{
		get
		{
			return m_layer_script_above;
		}
		set
		{
			debug_velvevio.assert(m_layer_script_above == null, "This layer must be assigned 1 time from layer_manager");
			m_layer_script_above = value;
		}
	}
	
	/// <summary>
	/// Property for layer_script_below
	/// </summary>
	public worlds_common_layering layer_script_below
	{
		get
		{
			return m_layer_script_below;
		}
		set
		{
			debug_velvevio.assert(m_layer_script_below == null, "This layer must be assigned 1 time from layer_manager");
			m_layer_script_below = value;
		}
	}

    #region message implementation
    // Use this for initialization
    void Awake()
    {
    	foreach (GameObject l_near_obj in m_near_objects_above)
		{
			if (l_near_obj == null)
			{
				debug_velvevio.log("bad layering in active game objects. Check if there is a hole in the layer"
					+"\nThis will cause problem later", true, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_LAYER);
			}
		}
		
		foreach (GameObject l_near_obj in m_near_objects_below)
		{
			if (l_near_obj == null)
			{
				debug_velvevio.log("bad layering in active game objects. Check if there is a hole in the layer"
					+"\nThis will cause problem later", true, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_LAYER);
			}
		}
		
		m_num_near_objects_above_per_frame = Mathf.CeilToInt(m_near_objects_above.Count / FRAME_SET_LIMIT);
		m_num_near_objects_below_per_frame = Mathf.CeilToInt(m_near_objects_below.Count / FRAME_SET_LIMIT);
    }
	 #endregion // message implementation
	
    #region public_functions
	/// <summary>
	/// Sets the active state of the objects in the layer above
	/// </summary>
	/// <param name="active_flag">whether objects should be active or not</param>
    public void set_active_objects_above(bool active_flag)
    {
		if (m_coroutine_above_is_running)
		{
			m_coroutine_above_need_stop = true;
		}
		StartCoroutine( set_active_objects_above_coroutine(active_flag) );
    }
	
	private IEnumerator set_active_objects_above_coroutine(bool active_flag)
	{
		m_coroutine_above_is_running = true;
		
		yield return null;
		
		int i = 0;
		foreach( GameObject l_near_object in m_near_objects_above )
		{
			if (m_coroutine_above_need_stop)
			{
				m_coroutine_above_need_stop = false;
				yield break;
			}
			
			if (l_near_object != null)
			{
				l_near_object.SetActive(active_flag);
				
				if (++i % m_num_near_objects_above_per_frame == 0)
				{
					yield return null;
				}
				
			} //if (l_near_object != null)
		} //foreach
		
		m_coroutine_above_is_running = false;
		
		yield return null;
	} //set_active_objects_above_coroutine(active_flag)
	
	
	/// <summary>
	/// Sets the active state of the objects in the layer below
	/// </summary>
	/// <param name="active_flag">whether objects should be active or not</param>
    public void set_active_objects_below(bool active_flag)
    {
		if (m_coroutine_below_is_running)
		{
			m_coroutine_below_need_stop = true;
		}
		StartCoroutine( set_active_objects_below_coroutine( active_flag ) );
    }
	
	private IEnumerator set_active_objects_below_coroutine( bool active_flag)
	{
		m_coroutine_below_is_running = true;
		
		yield return null;
		
		int i = 0;
		foreach( GameObject l_near_object in m_near_objects_below )
		{
			if (m_coroutine_below_need_stop)
			{
				m_coroutine_below_need_stop = false;
				yield break;
			}
			
			if (l_near_object != null)
			{
				l_near_object.SetActive(active_flag);
				
				if (++i % m_num_near_objects_below_per_frame == 0)
				{
					yield return null;
				}
			} //if (l_near_object != null)
		} //foreach
		
		m_coroutine_below_is_running = false;
		
		yield return null;
	} //set_active_objects_below_coroutine(active_flag)
	
	
	
	/// <summary>
	/// Immediate sets the active state of the objects in the layer above
	/// </summary>
	/// <param name="active_flag">whether objects should be active or not</param>
	public void set_active_objects_above_in_one_frame(bool active_flag)
	{
		if (m_coroutine_above_is_running)
		{
			m_coroutine_above_need_stop = true;
			m_coroutine_above_is_running = false;
		}
		
		foreach( GameObject near_object in m_near_objects_above )
    	{
			if (near_object != null)
			{
				near_object.SetActive(active_flag);
			}
		} 
	}
	
	/// <summary>
	/// Immediate sets the active state of the objects in the layer below
	/// </summary>
	/// <param name="active_flag">whether objects should be active or not</param>
	public void set_active_objects_below_in_one_frame(bool active_flag)
	{
		if (m_coroutine_below_is_running)
		{
			m_coroutine_below_need_stop = true;
			m_coroutine_below_is_running = false;
		}
		
		foreach( GameObject near_object in m_near_objects_below )
    	{
			if (near_object != null)
			{
				near_object.SetActive(active_flag);
			}
		} 
	}
	/// <summary>
	/// control the coroutine logic on any collider entering the trigger. coroutines are used to minimize peaks in
	/// main operation load of the main thread.
	/// </summary>
	/// <param name="collider_info"></param>
    private void OnTriggerEnter(Collider collider_info)
    {
		if (collider_info.CompareTag("player_follower"))
		{
			m_last_player_layer = m_current_player_layer;
			m_current_player_layer = this;
			if (m_last_player_layer.transform.position.y > transform.position.y)
			{
				set_active_objects_below(true);
			}
			else
			{
				set_active_objects_above(true);
			}
		}
    } //OnTriggerEnter(Collider collider_info)
	
	/// <summary>
	/// Identifies when a collider, than was triggering one of these projections, exits.
	/// </summary>
	/// <param name="collider_info">Collider info.</param>
	private void OnTriggerExit(Collider collider_info)
	{
		if (collider_info.CompareTag("player_follower"))
		{
			if (collider_info.transform.position.y > transform.position.y)
			{
				set_active_objects_below(false);
			}
			else
			{
				set_active_objects_above(false);
			}
			return;
		}
	} //OnTriggerExit(Collider collider_info)
    #endregion public_functions
}
