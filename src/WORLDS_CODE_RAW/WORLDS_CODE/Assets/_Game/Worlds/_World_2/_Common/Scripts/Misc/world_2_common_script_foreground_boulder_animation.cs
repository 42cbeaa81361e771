/*
 * Rocks a foreground object back and forth about its Z axis without end. init picks the first
 * direction with a coin flip. Each half-swing tweens the transform's rotation to a random tilt of
 * 8 to 14 degrees over 1.3 to 1.4 seconds. Its completion callback then schedules the opposite
 * half-swing after a random pause of up to 0.75 seconds.
 */
using UnityEngine;

public class world_2_common_script_foreground_boulder_animation : worlds_common_script_foreground_ambient_base
{
    GoTweenConfig m_tween_config;
    private float m_tween_time = 0.5f;
    
    void OnDestroy()
    {
        Go.killAllTweensWithTarget(this);
    }

    public override void init()
    {
        // Random.Range with ints excludes 10000, so odd and even rolls are about equally likely;
        // for example 4321 is odd and starts a left swing.
        if( Random.Range(0, 10000) % 2 > 0)
        {
            tween_rotate_left();
        }
        else
        {
            tween_rotate_right();
        }
    }

    void tween_rotate_left()
    {
        m_tween_time = Random.Range(1.3f, 1.4f);
        Vector3 rotation_to = new Vector3(0.0f, 0.0f, Random.Range(8.0f, 14.0f));
        m_tween_config = new GoTweenConfig()
            .rotation(rotation_to, false)
            .setEaseType(GoEaseType.SineRevIn)
            .onComplete(c =>
                {
                    // Invoke finds the method by its name string, so renaming either swing method
                    // silently breaks the loop.
                    Invoke("tween_rotate_right", Random.Range(0.0f, 0.75f));
                }
            );
        Go.to(transform, m_tween_time, m_tween_config);
    }
    void tween_rotate_right()
    {
        m_tween_time = Random.Range(1.3f, 1.4f);
        Vector3 rotation_to = new Vector3(0.0f, 0.0f, Random.Range(-8.0f, -14.0f));
        m_tween_config = new GoTweenConfig()
            .rotation(rotation_to, false)
            .setEaseType(GoEaseType.SineRevIn)
            .onComplete(c =>
            {
                Invoke("tween_rotate_left", Random.Range(0.0f, 0.75f));
            }
        );
        Go.to(transform, m_tween_time, m_tween_config);
    }
}
