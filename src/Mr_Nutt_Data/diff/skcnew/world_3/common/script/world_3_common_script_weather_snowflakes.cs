/*
 * Runs a repeating snowfall cycle on a particle system parented to the gameplay camera. Emission
 * rate tweens up to 7 over 3 seconds, holds, tweens to 0 over 3 seconds, then rests 10 to 15
 * seconds before starting_weather again.
 */
using UnityEngine;

public class world_3_common_script_weather_snowflakes : MonoBehaviour
{
	protected ParticleSystem m_weather;
	public ParticleSystem prefab_particles;
	private readonly Vector3 WEATHER_POSITION = new Vector3(384f, 1370f, 185f);
	
	public world_3_common_script_weather_snowflakes()
	{
	}
	
	/// <summary>
	/// Wraps emissionRate so Go's floatProp tweens can drive it by name.
	/// </summary>
	public float emit_rate
	{
		get
		{
			return this.m_weather.emissionRate;
		}
		set
		{
			this.m_weather.emissionRate = value;
		}
	}
	
	private void Start()
	{
		base.transform.parent = game_manager.current_level_manager.gameplay_camera_object.transform;
		base.transform.localPosition = this.WEATHER_POSITION;
		this.m_weather = (UnityEngine.Object.Instantiate(this.prefab_particles, Vector3.zero, Quaternion.Euler(new Vector3(90f, 0f, 0f))) as ParticleSystem);
		this.m_weather.emissionRate = 0f;
		// Emission starts off until start_weather runs.
		this.m_weather.enableEmission = false;
		this.m_weather.transform.parent = base.transform;
		this.m_weather.transform.localScale = Vector3.one;
		this.m_weather.transform.localPosition = new Vector3(0f, 0f, 0f);
		base.Invoke("start_weather", 0f);
	}
	
	public void start_weather()
	{
		this.m_weather.enableEmission = true;
		Go.to(this, 3f, new GoTweenConfig().floatProp("emit_rate", 7f, false));
		// The delay counts from the start of the fade-in; a roll of 35 schedules the fade-out 38
		// seconds later.
		base.Invoke("tween_completed", 3f + UnityEngine.Random.Range(30f, 40f));
	}
	
	private void tween_completed()
	{
		Go.to(this, 3f, new GoTweenConfig().floatProp("emit_rate", 0f, false).onComplete(delegate(AbstractGoTween c)
		{
			this.finished_weather();
		}));
	}
	
	private void finished_weather()
	{
		// Emission is switched off once the rate reaches 0, then the next cycle is scheduled.
		this.m_weather.enableEmission = false;
		base.Invoke("start_weather", UnityEngine.Random.Range(10f, 15f));
	}
}
