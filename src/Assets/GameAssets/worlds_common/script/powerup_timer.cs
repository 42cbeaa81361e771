/*
 * Shows a power-up's remaining seconds over its icon. set_time starts the countdown, and Update
 * counts down unless is_paused is set, dimming the parent tk2dSprite to 0.35 alpha while time runs
 * and restoring full alpha at zero. Each time the shown whole number changes, update_time redraws
 * the text with a punch scale tween.
 */
using UnityEngine;

public class worlds_common_script_powerup_timer : MonoBehaviour {
    public Transform m_background;
    public Transform m_foreground;
    public Transform m_line;
    public tk2dTextMesh m_time_text;

    private Transform m_transform;
    private float m_total_time;
    private float m_timer;
    private int m_displayed_time;
    private bool m_is_paused;
    private tk2dSprite m_power_up_sprite;

    public bool is_paused
    {
        get
        {
            return m_is_paused;
        }
        set
        {
            m_is_paused = value;
        }
    }

    public void set_time(float time)
    {
        m_total_time = time;
        m_timer = m_total_time;
        // Truncates the starting value, so 10.0 shows 10; Update later shows the rounded-up value.
        m_displayed_time = (int)m_total_time;
        m_time_text.text = m_displayed_time.ToString();
        m_time_text.Commit();
    }

    public void pause_timer()
    {
    }

	void Awake () {
        m_transform = base.transform;
        Vector3 pos = base.transform.localPosition;
        pos.z = -4.0f;
        m_transform.localPosition = pos;
        m_power_up_sprite = base.transform.parent.GetComponent<tk2dSprite>();
	}
	
	void Update () {
        if (is_paused) {
            return;
        }

        if (m_power_up_sprite.color.a != 0.35f) {
            m_power_up_sprite.color = new Color(1.0f, 1.0f, 1.0f, 0.35f);
        }

        m_timer -= Time.deltaTime;
        // Once time has run out, the parent icon is set back to full alpha every frame, after the
        // 0.35 dimming above.
        if (m_timer <= 0.0f) {
            m_timer = 0.0f;
            m_power_up_sprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        }

        // Shows the remaining time rounded up, so 2.3 seconds shows 3 and 2.0 also shows 3.
        int time = (int)m_timer + 1;
        if (time != m_displayed_time) {
            m_displayed_time = time;
            update_time();
        }
	}

    private void update_time()
    {
        m_time_text.text = m_displayed_time.ToString();
        m_time_text.Commit();
        GoTweenConfig go_config = new GoTweenConfig()
                       .setEaseType(GoEaseType.Punch)
                       .scale(1.35f, false)
                       .setIterations(1, GoLoopType.PingPong);
        Go.to(m_time_text.transform, 0.5f, go_config);
    }
}
