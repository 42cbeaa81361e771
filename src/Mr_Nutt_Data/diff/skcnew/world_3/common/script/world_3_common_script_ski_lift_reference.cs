/*
 * Holds the ski-lift vehicle that cable wheels look up in Start.
 */
using UnityEngine;

public class world_3_common_script_ski_lift_reference : MonoBehaviour
{
	public worlds_common_script_vehicle m_connected_ski_lift;
}
