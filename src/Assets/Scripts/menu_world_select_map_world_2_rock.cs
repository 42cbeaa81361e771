/*
 * Rocks the object back and forth around z. init picks a random starting side, then
 * tween_rotate_left and tween_rotate_right alternate, each turning to a random 4 to 14 degrees on
 * its own side over 0.8 to 1 second.
 */
using UnityEngine;

public class menu_world_select_map_world_2_rock : worlds_common_script_foreground_ambient_base 
{
	private GoTweenConfig m_tween_config;
	private float m_tween_time = 0.5f;

	
	void Awake()
	{
		init();
	}
	
	void OnDestroy()
	{
		Go.killAllTweensWithTarget(this);
	}
	
	public override void init()
	{
		// Odd results start with the left rotation.
		if(UnityEngine.Random.Range(0, 10000) % 2 > 0)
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
		m_tween_time =  UnityEngine.Random.Range(0.8f, 1f);
		Vector3 temp_vector = new Vector3(0, 0, UnityEngine.Random.Range(4f, 14f));
		// Invoke finds the next method by its name string and waits 0 to 0.75 seconds, so renaming
		// either method breaks the loop.
		m_tween_config = new GoTweenConfig()
			.rotation( temp_vector)
				.setEaseType(GoEaseType.SineRevIn)
				.onComplete( c => { Invoke("tween_rotate_right", UnityEngine.Random.Range(0f, 0.75f)); } );
		
		Go.to(transform, m_tween_time, m_tween_config);
	}
	
	void tween_rotate_right()
	{
		m_tween_time =  UnityEngine.Random.Range(0.8f, 1f);
		Vector3 temp_vector = new Vector3(0, 0, UnityEngine.Random.Range(-14f, -4f));
		m_tween_config = new GoTweenConfig()
			.rotation( temp_vector)
				.setEaseType(GoEaseType.SineRevIn)
				.onComplete( c => { Invoke("tween_rotate_left", UnityEngine.Random.Range(0f, 0.75f)); } );
		
		Go.to(transform, m_tween_time, m_tween_config);
	}
}
