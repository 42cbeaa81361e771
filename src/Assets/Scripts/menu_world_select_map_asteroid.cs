/*
 * Moves this object along one of two scene cloud paths, lifted upward, while it spins. When the
 * tween finishes, the same tween config starts it again, so the drift repeats.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class menu_world_select_map_asteroid : MonoBehaviour
{
    GoTweenConfig m_tween_config_position;

	private void Start ()
    {
        // Shifts depth by 1/scale - 1, so a scale of 0.5 moves it 1 unit back and a scale of 1
        // leaves it in place.
        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + (1 / transform.localScale.x) - 1);
        // The integer Random.Range excludes its upper bound, so only cloud_path_1 or cloud_path_2
        // is chosen.
        List<Vector3> path = GameObject.Find("cloud_path_" + UnityEngine.Random.Range(1, 3)).GetComponent<GoDummyPath>().nodes;
        List<Vector3> _path = new List<Vector3>();
        // Vertical lift of 3400 to 3820, applied to every node.
        float random = UnityEngine.Random.Range(0f, 420f) + 3400;
        foreach (Vector3 node in path)
            _path.Add(new Vector3(node.x, node.y + random, transform.position.z));

        m_tween_config_position = new GoTweenConfig()
          .positionPath(new GoSpline(_path))
          .localEulerAngles(new Vector3(0, 0, UnityEngine.Random.Range(540f, 1080f)))
          .onComplete(c => { Go.to(transform, UnityEngine.Random.Range(10 / transform.localScale.x, 20 / transform.localScale.x), m_tween_config_position); });

        // The duration scales inversely with size, so a scale of 0.5 gives 20 to 40.
        Go.to(transform, UnityEngine.Random.Range(10 / transform.localScale.x, 20 / transform.localScale.x), m_tween_config_position);
	}
}
