/*
 * Hides this object and all its children on start by disabling every renderer.
 */
using UnityEngine;
 
public class worlds_common_script_turn_invisable : MonoBehaviour
{
	void Start()
	{
		//turn off child renderers
		Renderer[] all_renderers = GetComponentsInChildren<Renderer>();

		foreach(Renderer renderer_object in all_renderers)
		{
			renderer_object.enabled = false;
		}
	}
}
