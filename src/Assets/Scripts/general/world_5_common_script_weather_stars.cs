/*
 * Runs an endless random star-shower cycle on a particle system parented to the gameplay camera.
 * After a random 0–30 s delay, emission ramps from 0 to 30 over 3 s from a randomly chosen side.
 * It holds, then fades to 0 over 3 s, stops, and schedules the next shower 20–60 s later. The Go
 * tweens drive emission through the string-named emit_rate property.
 */
using UnityEngine;
public class world_5_common_script_weather_stars : MonoBehaviour 
{
	#region protected members
	protected ParticleSystem m_weather;
	private readonly Vector3 WEATHER_POSITION = new Vector3 (64.0f, 1000.0f, 199.0f);
	#endregion
	#region public 
	public ParticleSystem prefab_particles;
	/// <summary>
	/// Exposed as a property so Go can tween the emission rate by name.
	/// </summary>
	public float emit_rate 
	{
		get 
		{
			return m_weather.emissionRate;
		}
		set
		{
			m_weather.emissionRate = value;
		}
	}
	#endregion
	void Start () 
	{
		transform.parent = game_manager.current_level_manager.gameplay_camera_object.transform;
		transform.localPosition = WEATHER_POSITION ;
		m_weather = Instantiate(prefab_particles,Vector3.zero,Quaternion.Euler(new Vector3(13.0f,90.0f,180.0f))) as ParticleSystem;
		m_weather.emissionRate = 0.0f;
		m_weather.enableEmission = false;
		m_weather.startRotation = -0.3f;
		m_weather.transform.parent = transform;
		m_weather.transform.localScale = Vector3.one;
		m_weather.transform.localPosition = new Vector3 (0.0f, -160.0f, 15.0f);
		Invoke ("start_weather",UnityEngine.Random.Range(0.0f,30.0f));
	}
	#region tween animation methods
	public void start_weather ()
	{
		// Range(0, 1000) yields 0–999, so each side has 500 of the 1000 values, even odds.
		int direction = ((UnityEngine.Random.Range (0, 1000) < 500)? 1 : -1);
		if (direction < 0) {
			m_weather.transform.localPosition = new Vector3 (636, m_weather.transform.localPosition.y, m_weather.transform.localPosition.z);
			m_weather.transform.localEulerAngles = new Vector3 (m_weather.transform.localEulerAngles.x, 270.0f, m_weather.transform.localEulerAngles.z);
		} else {
			m_weather.transform.localPosition = new Vector3 (0, m_weather.transform.localPosition.y, m_weather.transform.localPosition.z);
			m_weather.transform.localEulerAngles = new Vector3 (m_weather.transform.localEulerAngles.x, 90.0f, m_weather.transform.localEulerAngles.z);
		}
		// Multiplies rather than assigns, so each -1 draw flips the sign left by earlier showers.
		m_weather.startRotation *= direction;
		
		Go.to (this, 3.0f, new GoTweenConfig ().floatProp ("emit_rate", 30.0f, false));
		m_weather.enableEmission = true;
		// The 3 s ramp plus a 3–15 s hold means the fade begins 6–18 s after start_weather.
		Invoke ("tween_completed", 3.0f + UnityEngine.Random.Range (3.0f, 15.0f));
		
	}
	private void tween_completed ()
	{
		Go.to (this, 3.0f, new GoTweenConfig().floatProp("emit_rate",0.0f,false).onComplete(delegate (AbstractGoTween c ) {
			finished_weather();
		}));
		
	}
	private void finished_weather ()
	{
		m_weather.enableEmission = false;
		Invoke ("start_weather",UnityEngine.Random.Range(20.0f,60.0f));
	}
	#endregion
}
