/*
 * Calls init on each foreground ambient component found under this object when init_ambients runs.
 */
using UnityEngine;

public class worlds_common_script_foreground : MonoBehaviour
{
	public void init_ambients()
	{
		worlds_common_script_foreground_ambient_base[] obj = GetComponentsInChildren<worlds_common_script_foreground_ambient_base>();
		
		foreach( worlds_common_script_foreground_ambient_base item in obj )
		{
			item.init();	
		}	
	}
}
