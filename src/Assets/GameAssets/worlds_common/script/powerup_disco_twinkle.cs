/*
 * Animates one twinkle spawned by the disco power-up and destroys it after SCALE_TIME. In the
 * first half it grows from zero to a random goal of 0.5 to 1.5, and in the second half it shrinks
 * back, spinning at 90 degrees per second throughout.
 */
using UnityEngine;

public class worlds_common_script_powerup_disco_twinkle : MonoBehaviour {
    private static readonly float SCALE_TIME = 1.0f;

    private Transform m_transform;
    private float m_scale_goal;
    private float m_scale_timer;
    private float m_parent_scale;

    void Start()
    {
        m_transform = base.transform;
        m_transform.localScale = Vector3.zero;
        m_scale_goal = 1.0f + Random.Range(-0.5f, 0.5f);
        m_parent_scale = m_transform.parent.localScale.x;
        m_scale_timer = SCALE_TIME;
    }

    void Update()
    {
        m_transform.Rotate(new Vector3(0.0f, 0.0f, Time.deltaTime * -90.0f));
        m_scale_timer -= Time.deltaTime;
        if (m_scale_timer <= 0.0f) {
            Destroy(gameObject);
        }

        if (m_scale_timer > SCALE_TIME / 2.0f) {
            // Dividing by the parent's x scale makes the goal hold after parent scaling. For
            // example, with 0.75 seconds left, (1 - 0.75) * 2 = 0.5 gives half the goal.
            float scale = Mathf.Lerp(0.0f, m_scale_goal, ((1.0f - (m_scale_timer / SCALE_TIME)) * 2.0f)) / m_parent_scale;
            m_transform.localScale = new Vector3(scale, scale, 1.0f);
        } else {
            float scale = Mathf.Lerp(0.0f, m_scale_goal, m_scale_timer / (SCALE_TIME / 2.0f)) / m_parent_scale;
            m_transform.localScale = new Vector3(scale, scale, 1.0f);
        }
    }
}
