/*
 * Swings two hands forever, ping-ponging one toward a z rotation of 3 and the other toward -15,
 * taking 0.85 s each way.
 */
using UnityEngine;

public class menus_story_end_khan_hand_movement : MonoBehaviour 
{
	public Transform m_hand_1;
	public Transform m_hand_2;

	private void Start()
	{
		Vector3 new_rotation = new Vector3(0, 0, 3);
		Vector3 original_rotation = new Vector3(0, 0, -15);
		float time = 0.85f;

		Go.to(m_hand_1, time, new GoTweenConfig().localRotation(new_rotation).setIterations(-1, GoLoopType.PingPong));
		Go.to(m_hand_2, time, new GoTweenConfig().localRotation(original_rotation).setIterations(-1, GoLoopType.PingPong));
	}
}
