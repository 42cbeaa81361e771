/*
 * Trims the trajectory line where it hits something: each segment sends trigger contacts to the
 * trajectory component on its parent, ignoring a fixed set of tags, so the line stops at the first
 * blocking collider.
 */
using UnityEngine;

public class worlds_common_script_powerup_trajectory_dash : MonoBehaviour
{
	private worlds_common_script_powerup_trajectory m_parent;
	private Transform m_transform;
	
	// Use this for initialization
	private void Start ()
	{
		// cache variables
		m_transform = transform;
		m_parent = m_transform.parent.GetComponent<worlds_common_script_powerup_trajectory>();
	}
	
	private void OnTriggerEnter(Collider collider_info)
	{
		// don't stop the line from drawing due to these collisions
		if (collider_info.CompareTag("Player")
		    || collider_info.CompareTag("mining_cart")
		    || collider_info.CompareTag("ski_lift")
		    || collider_info.CompareTag("bubble")
		    || collider_info.CompareTag("coin")
		    || collider_info.CompareTag("collectible")
		    || collider_info.CompareTag("cannon")
		    || collider_info.CompareTag("obj_act")
		    || collider_info.CompareTag("Untagged"))
		{
			return;
		}
		
		// Later segments are destroyed and this one stays; the parent waits briefly, then regrows
		// the line one segment per frame.
		m_parent.clear_segments_after_this(m_transform);
	}
}
