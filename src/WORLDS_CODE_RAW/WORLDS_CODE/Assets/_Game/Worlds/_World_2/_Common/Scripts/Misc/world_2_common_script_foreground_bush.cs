/*
 * Sways a bush while an object tagged "obj_act" is inside its trigger. Start builds two tween
 * configs that turn the local Z rotation to +2 and to -2 degrees, and each config's completion
 * starts the other, so they ping-pong endlessly. Entering the trigger starts the loop; leaving
 * kills every tween on the transform and leaves the bush at whatever angle it had reached.
 */
using UnityEngine;

public class world_2_common_script_foreground_bush : MonoBehaviour
{

    /// <summary>
    /// The configs are kept in a field array so each completion lambda reads its partner when it
    /// fires, even though config 1 does not exist yet when config 0's lambda is written.
    /// </summary>
    GoTweenConfig[] m_tween_configs = new GoTweenConfig[2];
    // Use this for initialization
    void Start()
    {
        m_tween_configs[0] = new GoTweenConfig()
            .localRotation(new Vector3(0.0f, 0.0f, 2.0f), false)
            .setEaseType(GoEaseType.SineInOut)
            .onComplete(c =>
                {
                    Go.to(transform, Random.Range(1.1f, 1.3f), m_tween_configs[1]);
                }
            );
        m_tween_configs[1] = new GoTweenConfig()
            .localRotation(new Vector3(0.0f, 0.0f, -2.0f), false)
            .setEaseType(GoEaseType.SineInOut)
            .onComplete(c =>
                {
                    Go.to(transform, Random.Range(1.1f, 1.3f), m_tween_configs[0]);
                }
            );
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.CompareTag("obj_act"))
        {
            Go.to(transform, Random.Range(1.1f, 1.3f), m_tween_configs[0]);
        }
    }
    void OnTriggerExit(Collider collider)
    {
        if (collider.CompareTag("obj_act"))
        {
            Go.killAllTweensWithTarget(transform);
        }
    }
}
