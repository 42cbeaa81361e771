/*
 * Empty MonoBehaviour with no fields or methods and no behaviour.
 */
using UnityEngine;

public class worlds_common_script_level_restore : MonoBehaviour 
{
}
