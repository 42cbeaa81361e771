/*
 * Makes a foreground branch sway by tweening its local z rotation between 2 and -2 degrees, half a
 * second each way. Each tween's completion starts the other.
 */
using UnityEngine;

public class world_1_common_script_branch : worlds_common_script_foreground_ambient_base
{
    GoTween m_tween;
    GoTweenConfig[] m_tween_config = new GoTweenConfig[2];

    void Start()
    {
        init();
    }

    void OnDestroy()
    {
        // Kills the endless tween chain so no callback queues a new tween on a destroyed
        // transform.
        Go.killAllTweensWithTarget(transform);
    }

    #region implementing specifics for the branch only...
    public override void init()
    {
        if (m_tween == null || m_tween.isValid() == false)
        {
            m_tween_config[0] = new GoTweenConfig()
                .localRotation(new Vector3(0.0f, 0.0f, 2.0f), false)
                .setEaseType(GoEaseType.SineInOut)
                .onComplete(c =>
                {
                    // The lambda reads m_tween_config[1] only when it runs, so assigning that
                    // config below is fine.
                    Go.to(transform, 0.5f, m_tween_config[1]);
                });

            m_tween_config[1] = new GoTweenConfig()
                .localRotation(new Vector3(0.0f, 0.0f, -2.0f), false)
                .setEaseType(GoEaseType.SineInOut)
                .onComplete(c =>
                {
                    Go.to(transform, 0.5f, m_tween_config[0]);
                });

            Go.to(transform, 0.5f, m_tween_config[0]);
        }
    }
    #endregion
}
