/*
 * Drives a lander's thrust flame and back light through a three-state machine: project() starts
 * thrust and fades the light in, end_project() lets the flame shrink back, and clear() snaps to
 * rest and fades the light out. Each Update runs flame_behavior, which turns a signed speed into a
 * negative distance and the distance's magnitude into a flame scale, then applies that scale on a
 * timed flicker cycle. Start must run first, since it finds the flame child and the sprite later
 * calls use.
 */
using UnityEngine;

public class worlds_common_script_vehicle_lunar_lander_trail : MonoBehaviour
{ 
    const float TIME_SPAN = 0.002f;
    const float GLOW_FREQUENCY = 0.001f;
    const float PROJECT_ACCELERATION_FACTOR = -1200.0f;
    const float SPEED_DECREASE_ACCELERATION_FACTOR = 900.0f;
    const float MAX_SPEED = -1800.0f;
    const float MAX_DISTANCE = -200.0f;

    Vector3 flame_min_scale = new Vector3(0.5f, 0.0f, 1.0f);

    [HideInInspector]
    public tk2dSprite thrust_light_back;
    Transform m_flame;
    Vector3 m_flame_scale_backup;

    float m_project_time_backup;
    float m_glow_time_backup;
    float m_speed;
    float m_distance;
    project_status m_project_state = project_status.NONE;
    uint extending;
    int max_count;
    public bool isConsistent;
    float m_min_distance;
 
    public enum project_status:int
    {
        PROJECTING   = 0,
        ENDING      ,
        NONE
    }

    public project_status current_state
    {
        get { return m_project_state; }
    }

    /// <summary>
    /// The Go tweens in project and clear animate this property through the string "light_alpha",
    /// so renaming it breaks both fades. The setter rebuilds the whole color because Color is a
    /// struct returned by value.
    /// </summary>
    public float light_alpha
    {
        get 
        {
            return thrust_light_back.color.a;
        }
        set
        {
            thrust_light_back.color = new Color(thrust_light_back.color.r,
                                                thrust_light_back.color.g,
                                                thrust_light_back.color.b,
                                                value);
        }
    }
    
    public void project()
    {
        if (m_project_state != project_status.PROJECTING)
        {
            m_project_state = project_status.PROJECTING;
            // Killing earlier tweens first stops a running fade-out from clear fighting this
            // fade-in.
            Go.killAllTweensWithTarget(this);
            Go.to(this,
                  0.3f,
                  new GoTweenConfig()
                  .floatProp("light_alpha", 1.0f));
        }
    }

    public void end_project()
    {
        m_project_state = project_status.ENDING;
    }

    public void clear()
    {
        if (m_project_state != project_status.NONE)
        {
            m_project_state = project_status.NONE;
            m_distance = m_min_distance;
            m_speed = 0.0f;

            Go.killAllTweensWithTarget(this);
            Go.to(this,
                0.5f,
                new GoTweenConfig()
                .floatProp("light_alpha", 0.0f));
        }
    }

    void flame_behavior()
    {
        m_project_time_backup += Time.deltaTime;
        m_glow_time_backup += Time.deltaTime;

        max_count = 3;

        if (m_project_state != project_status.NONE)
        {
            if (!isConsistent)
            {
                if (m_project_state == project_status.PROJECTING)
                {
                    // Speed drops by 120 per frame while projecting and rises by 90 per frame
                    // while ending. From rest it reaches the -1800 cap after 15 frames.
                    m_speed += PROJECT_ACCELERATION_FACTOR * 0.1f;
                }
                else
                {
                    m_speed += SPEED_DECREASE_ACCELERATION_FACTOR * 0.1f;
                }

                if (m_speed <= MAX_SPEED)
                {
                    m_speed = MAX_SPEED;
                }

                // The accumulator resets to zero instead of subtracting TIME_SPAN, so at most one
                // step runs per frame. At the speed cap each step moves the distance by -1800 *
                // 0.002 = -3.6.
                if (m_project_time_backup > TIME_SPAN)
                {
                    m_project_time_backup = 0.0f;
                    m_distance += m_speed * TIME_SPAN;
                    // While active the distance stays below m_min_distance and is floored at -200.
                    // Once ending pushes it back up to m_min_distance, clear() returns the state
                    // to NONE.
                    if (m_distance < m_min_distance)
                    {
                        if (m_distance <= MAX_DISTANCE)
                        {
                            m_distance = MAX_DISTANCE;
                        }
                    }
                    else
                    {
                        clear();
                    }

                    // At -200 the scale is (0.7, 1.0, 1); at 0 it equals flame_min_scale.
                    m_flame_scale_backup = new Vector3(0.5f + Mathf.Abs(m_distance) * 0.001f, Mathf.Abs(m_distance) * 0.005f, 1.0f);
                }
            }
            else
            {
                // With isConsistent set, the ramp is skipped and the distance jumps straight to
                // full or resting length.
                if (m_project_state == project_status.PROJECTING)
                {
                    m_distance = MAX_DISTANCE;
                }
                else
                {
                    m_distance = m_min_distance;
                }

                m_flame_scale_backup = new Vector3(0.5f + Mathf.Abs(m_distance) * 0.001f, Mathf.Abs(m_distance) * 0.005f, 1.0f);
            }
        }
        else
        {
            if (m_flame_scale_backup != flame_min_scale)
            {
                m_flame_scale_backup = flame_min_scale;
            }
        }

        if (m_glow_time_backup > GLOW_FREQUENCY)
        {
            m_glow_time_backup = 0.0f;

            // Ticks with extending at 0 through 3 show the base scale. The fifth tick stretches
            // the flame 5% wider and 30% taller and enlarges the light by 10%, then restarts the
            // count, giving a periodic flicker.
            if (extending <= max_count)
            {
                m_flame.localScale = m_flame_scale_backup;
                extending += 1;

                if (light_alpha >= 0.0f)
                {
                    thrust_light_back.transform.localScale = Vector3.one;
                }
            }
            else
            {
                m_flame.localScale = new Vector3
                (
                    m_flame_scale_backup.x * 1.05f,
                    m_flame_scale_backup.y * 1.3f,
                    m_flame_scale_backup.z
                );
                
                extending = 0;

                if (light_alpha >= 0.0f)
                {
                    thrust_light_back.transform.localScale = Vector3.one * 1.1f;
                }
            }
        }
    }

    void Start()
    {
        m_project_time_backup = 0.0f;
        m_glow_time_backup    = 0.0f;
        m_speed               = 0.0f;
        m_distance            = 0.0f;
        m_project_state       = project_status.NONE;

        // m_flame is used without a null check every frame, so a child named "flame" is required.
        m_flame = this.transform.Find("flame");
        m_flame_scale_backup = new Vector3(0.5f + Mathf.Abs(m_distance) * 0.001f, Mathf.Abs(m_distance) * 0.005f, 1.0f);
        m_flame.localScale = m_flame_scale_backup;
        
        // Replaces any assigned thrust_light_back with this object's own sprite, then hides the
        // light.
        thrust_light_back = gameObject.GetComponent<tk2dSprite>();
        light_alpha = 0.0f;
    }

    void Update()
    {
        flame_behavior();
    }

}
