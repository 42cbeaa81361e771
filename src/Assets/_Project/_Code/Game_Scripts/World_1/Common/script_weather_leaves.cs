/*
 * Runs a leaf weather effect that follows the gameplay camera. It parents itself to the camera at
 * a fixed local offset and creates the particle system under itself with emission at zero. It then
 * repeats a cycle: wait, start, ramp emission from 0 to 3 over 3 s, hold, ramp back to 0 over 3 s,
 * stop emitting, wait 20 to 60 s. The first start comes after a random 0 to 30 s.
 */
using UnityEngine;

public class world_1_common_script_weather_leaves : MonoBehaviour
{
	public ParticleSystem prefab_particles;
	
	private ParticleSystem m_weather;
	private common_script_particle_manager.particle_system_properties[] m_particle_system_properties;
	
	private readonly Vector3 WEATHER_POSITION = new Vector3(384.0f, 1370.0f, 185.0f);
	
	/// <summary>
	/// Tweened by name as "emit_rate" in start_weather and tween_completed.
	/// </summary>
	public float emit_rate
	{
		get { return m_weather.emissionRate; }
		set { m_weather.emissionRate = value; }
	}
	
	void Start () 
	{
		transform.parent = game_manager.current_level_manager.gameplay_camera_object.transform;
		transform.localPosition = WEATHER_POSITION;
		
		// The system is rotated 90 degrees about x before being placed at the parent's origin.
		m_weather = Instantiate(prefab_particles, Vector3.zero, Quaternion.Euler( new Vector3(90.0f, 0.0f, 0.0f) )) as ParticleSystem;
		m_weather.emissionRate = 0.0f;
		m_weather.transform.parent = transform;
		m_weather.transform.localScale = Vector3.one;
		m_weather.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		
		System.Collections.Generic.List<ParticleSystem> list = new System.Collections.Generic.List<ParticleSystem>();
		list.Add(m_weather);
		list.AddRange( m_weather.GetComponentsInChildren<ParticleSystem>() );
		
		// Holds every list entry except the last. For example, three systems in the list give two
		// properties.
		m_particle_system_properties = new common_script_particle_manager.particle_system_properties[list.Count - 1];
		
		for(int i = 0; i < list.Count - 1; i++)
		{
			m_particle_system_properties[i].m_particle_system = list[i];
		}
		
		for(int i = 0; i < m_particle_system_properties.Length; i++)
		{
			m_particle_system_properties[i].just_emit_dont_play = false;
		}
		
		Invoke("start_weather", Random.Range(0.0f, 30.0f));
	}
	
	public void start_weather()
	{
		game_manager.particle_manager_script.play(m_particle_system_properties);
		Go.to(this, 3.0f, new GoTweenConfig().floatProp("emit_rate", 3.0f) );
		
		// Fires 11 to 23 s after the start, so the full rate holds for 8 to 20 s after the 3 s
		// ramp.
		Invoke("tween_completed",  3.0f + Random.Range(8.0f, 20.0f));
	}
	
	void tween_completed()
	{
		Go.to(this, 3.0f, new GoTweenConfig().floatProp("emit_rate", 0.0f).onComplete(p=> { finished_weather(); }) );
	}
	
	void finished_weather()
	{
		game_manager.particle_manager_script.stop_emitting(m_particle_system_properties);
		Invoke("start_weather", Random.Range(20.0f, 60.0f));
	}
}
