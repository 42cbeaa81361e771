/*
 * Runs an intermittent rain shower that follows the gameplay camera. Start parents this object to
 * the camera, spawns the particle prefab as a child with emission off, and schedules the first
 * shower within 0 to 30 seconds. Each shower mirrors the emitter left or right at random, then
 * tweens emit_rate up to 30 over three seconds. It holds, tweens back down to 0, disables emission
 * and schedules the next shower 20 to 60 seconds later. Every step is chained through Invoke by
 * method name, so those names must not change.
 */
using UnityEngine;

public class world_2_common_script_weather_rain : MonoBehaviour {
  
    protected ParticleSystem m_weather;
    public ParticleSystem prefab_particles;

    /// <summary>
    /// GoKit's floatProp tweens this property by its name "emit_rate", which is how the emission
    /// rate is ramped.
    /// </summary>
    public float emit_rate
    {
        get{return m_weather.emissionRate;}
        set{m_weather.emissionRate = value;}
    }

    void Start () 
    {
        transform.parent = game_manager.current_level_manager.gameplay_camera_object.transform;
        transform.localPosition = WEATHER_POSITION;
        m_weather = Instantiate(prefab_particles, Vector3.zero, Quaternion.Euler(new Vector3(85f, 90.0f, 0.0f)))as ParticleSystem;
        m_weather.emissionRate = 0;
        m_weather.enableEmission = false;
        m_weather.startRotation =  -0.3f;
        m_weather.transform.parent = transform;
        m_weather.transform.localScale = Vector3.one;
        m_weather.transform.localPosition = new Vector3(0,0,0);
        Invoke("start_weather", Random.Range(0f, 30f));
    }

    public void start_weather()
    {
        // rotation_x is +1 or -1 with even odds; it negates the x position, the y Euler angle and
        // the particle start rotation together so the whole shower is mirrored.
        int rotation_x = Random.Range(0, 1000) < 500 ? 1: -1;
        m_weather.transform.localPosition = new Vector3(m_weather.transform.localPosition.x * rotation_x, 
            m_weather.transform.localPosition.y, 
            m_weather.transform.localPosition.z);
        m_weather.transform.localEulerAngles = new Vector3(m_weather.transform.localEulerAngles.x, 
            m_weather.transform.localEulerAngles.y * rotation_x,
            m_weather.transform.localEulerAngles.z);
        // The start rotation is multiplied each cycle, so it keeps its last sign: -0.3 becomes 0.3
        // after a -1 roll and returns to -0.3 after another -1.
        m_weather.startRotation *= rotation_x;

        Go.to(this, 3.0f, new GoTweenConfig().floatProp("emit_rate", 30, false));
        m_weather.enableEmission = true;
        // The ramp-down starts 6 to 18 seconds from now: three seconds for the ramp-up plus a hold
        // of 3 to 15 seconds.
        Invoke("tween_completed", 3.0f + Random.Range(3.0f, 15f));
    }
    void tween_completed()
    {
        Go.to(this , 3.0f, new GoTweenConfig().floatProp("emit_rate", 0, false).onComplete(c =>
            { 
                finished_weather(); 
            }));
    }
    void finished_weather()
    {
        m_weather.enableEmission = false;
        Invoke("start_weather", Random.Range(20.0f, 60.0f));
    }
    /// <summary>
    /// Local position under the camera object, applied in Start.
    /// </summary>
    private readonly Vector3 WEATHER_POSITION = new Vector3(384, 1370, 185);
}
