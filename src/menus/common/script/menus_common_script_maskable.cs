/*
 * Sets every material on this object's renderer to render queue 3020 in Awake; UpdateRenderQueue
 * runs that step again on demand.
 */
using UnityEngine;

public class menus_common_script_maskable : MonoBehaviour
{
	public menus_common_script_maskable()
	{}
	
	//
	//	Unity Overrides
	//

	private void Awake()
	{
		Material[] materials = renderer.materials;
		for (int i = 0; i < materials.Length; i++)
		{
			materials[i].renderQueue = 3020;
		}
	}
	
	//
	//	UpdateRenderQueue
	//

	public void UpdateRenderQueue()
	{
		Awake();
	}
}
