/*
 * Enables gravity on every child boulder when a collider tagged obj_act enters this trigger, and
 * deactivates them all when it leaves; the boulder list is collected once in Start.
 */
using UnityEngine;

public class world_2_common_script_boulder_activate : MonoBehaviour 
{
    private System.Collections.Generic.List<world_2_common_script_boulder> m_boulder_scripts = new System.Collections.Generic.List<world_2_common_script_boulder>();

	void Start () 
    {
        // Only boulders present as children at Start are controlled.
        m_boulder_scripts.AddRange(transform.GetComponentsInChildren<world_2_common_script_boulder>());
	}

    void OnTriggerEnter(Collider collider)
    {
        foreach (world_2_common_script_boulder boulder in m_boulder_scripts)
        {
            //the trigger that starts the boulders in a section
            if (collider.CompareTag ("obj_act"))
            {
                boulder.rigidbody.useGravity = true;
            }
        }
    }

    void OnTriggerExit(Collider collider)
    {
        for (int i = 0; i < m_boulder_scripts.Count; i++)
        {
            if (collider.CompareTag("obj_act"))
            {
                m_boulder_scripts[i].deactivate_boulder();
            }
        }
    }
}
