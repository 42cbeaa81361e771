/*
 * Spins its object about local z at 360 degrees per second, independent of frame rate.
 */
using UnityEngine;

public class world_4_common_script_ai_djin_wind : MonoBehaviour {
	void Start () {
	
	}
	
	void Update () {
        transform.localEulerAngles = new Vector3(0, 0, transform.localEulerAngles.z + Time.deltaTime * 60.0f * 6.0f);
    }

    void Awake()
    {

    }
}
