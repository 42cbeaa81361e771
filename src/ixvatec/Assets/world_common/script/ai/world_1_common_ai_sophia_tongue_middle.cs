/*
 * Script for the stretchable middle of the tongue: on start it looks for the enemy two levels up
 * the hierarchy and logs an error if it is absent, and any collision with the middle is only
 * logged.
 */
using UnityEngine;

public class world_1_common_ai_sophia_tongue_middle : MonoBehaviour
{
    world_1_common_ai_sophia_enemy m_sophia;

    void Start()
    {
        m_sophia = transform.parent.parent.GetComponent<world_1_common_ai_sophia_enemy>();

        if (m_sophia == null)
        {
            debug_velvevio.log(" Tongue script is not attached properly to the tongue child of the sophia enemy", true, true, debug_velvevio.VELVEVIO_ERROR_TYPE.E_ENEMY);
        }
    }

    // call here checks to see if the middle of the tongue collided.
    void OnCollisionEnter(Collision collision_info)
    {
        debug_velvevio.log(" velvevio hit the middle of the tongue.", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
    }
}
