/*
 * Wakes the geyser when its cap becomes visible: Awake finds the geyser on the grandparent if it
 * is unset, and OnBecameVisible calls cap_is_rendered.
 */
using UnityEngine;

public class world_3_common_script_geyse_rendered : MonoBehaviour
{
	public world_3_common_script_geyser geyser;
	
	public world_3_common_script_geyse_rendered()
	{
	}
	
	private void Awake()
	{
		if (this.geyser == null && base.transform.parent.transform.parent != null)
		{
			this.geyser = base.transform.parent.transform.parent.GetComponent<world_3_common_script_geyser>();
		}
	}
	
	private void OnBecameVisible()
	{
		this.geyser.cap_is_rendered();
	}
}
