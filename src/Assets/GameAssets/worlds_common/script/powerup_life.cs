/*
 * Spawns a pulse ring at this object's position, clears the shared active flag, then destroys
 * itself, all on its first frame.
 */
using UnityEngine;

public class worlds_common_script_powerup_life : MonoBehaviour {

    public GameObject m_pulse_ring;

    public static bool sm_active = false;

	// Use this for initialization
	void Start () {
        transform.localScale = Vector3.one;

        GameObject pulse_ring = Instantiate(m_pulse_ring, transform.position, Quaternion.identity) as GameObject;
        // Parenting the ring to our parent rather than to us lets it survive the Destroy below.
        pulse_ring.transform.parent = transform.parent;

        sm_active = false;
        Destroy(gameObject);
	}
}
