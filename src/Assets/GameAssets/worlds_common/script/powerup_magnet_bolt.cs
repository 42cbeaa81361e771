/*
 * Animates one magnet bolt. initialize places it 256 units from its spawn point in a random
 * direction and makes it transparent. Update then flies it toward the target, turning it to face
 * the target and fading it in, and destroys it on arrival or when the target is gone.
 */
using UnityEngine;

public class worlds_common_script_powerup_magnet_bolt : MonoBehaviour {
    private static readonly float START_DISTANCE = 256.0f;
    private static readonly float START_TIME = 0.5f;

    private Transform m_transform;
    private Transform m_target;
    private Vector3 m_start_position;
    private float m_start_time;
    private float m_timer;
    private Quaternion m_facing_rotation;
    private float m_speed_multiplier = 1.0f;

    private tk2dSprite m_sprite;

    public void initialize(Transform target)
    {
        m_transform = base.transform;
        m_target = target;
        m_sprite = GetComponent<tk2dSprite>();

        m_transform.position = new Vector3(m_transform.position.x, m_transform.position.y, -20.0f);
        m_transform.eulerAngles = new Vector3(0.0f, 0.0f, Random.value * 360.0f);
        m_transform.Translate(Vector3.up * START_DISTANCE);
        m_start_time = START_TIME;
        m_timer = m_start_time;
        m_start_position = m_transform.position;

        m_sprite.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
    }

    void Update()
    {
        if (m_target == null) {
            Destroy(gameObject);
            return;
        }

        m_transform.rotation = Quaternion.LookRotation(Vector3.forward, m_target.position - m_transform.position);

        // Time drains faster as the multiplier grows by 4 per second, so the bolt accelerates;
        // after 0.25 seconds it drains about twice as fast.
        m_timer -= Time.deltaTime * m_speed_multiplier;
        m_speed_multiplier += Time.deltaTime * 4.0f;
        float alpha = m_timer / m_start_time;

        m_transform.position = Vector3.Lerp(m_start_position, m_target.position, 1.0f - alpha);
        // Alpha is progress times 1.5, so it reaches 1.0 at two thirds of the way.
        m_sprite.color = new Color(1.0f, 1.0f, 1.0f, (1.0f - alpha) * 1.5f);
        
        if (m_timer <= 0.0f) {
            Destroy(gameObject);
        }
    }

    public void OnPauseGame()
    {
        enabled = false;
    }

    public void OnResumeGame()
    {
        enabled = true;
    }
}
