/*
 * Destroys any boulder whose collider enters this trigger by calling its destroy_boulder.
 */
using UnityEngine;

public class world_2_common_script_boulder_kill : MonoBehaviour 
{
	void OnTriggerEnter(Collider collider_info)
    {
        if (collider_info.transform.CompareTag("boulder"))
        {
            collider_info.GetComponent<world_2_common_script_boulder>().destroy_boulder();
        }
    }
}
