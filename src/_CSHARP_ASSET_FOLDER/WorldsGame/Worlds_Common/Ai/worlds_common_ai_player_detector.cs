/*
 * Empty MonoBehaviour component with no fields or methods.
 */
using UnityEngine;

public class worlds_common_ai_player_detector : MonoBehaviour {
}
