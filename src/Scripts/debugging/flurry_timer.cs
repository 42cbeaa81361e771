using UnityEngine;

/// <summary>
/// Timer for recording run time of the game.
/// </summary>
public class flurry_timer : MonoBehaviour
{
	/// <summary>
	/// Stores the flurry time.
	/// </summary>
	static float 	m_flurry_time 										= 0.0f;


	private static bool m_paused = false;

	/// <summary>
	/// Gets or sets the paused.
	/// </summary>
	/// <value>
	/// The paused.
	/// </value>
	public static bool paused 
	{ 
		get { return m_paused; }
		set { m_paused = value; }
	}

	void Update()
	{
		if(!paused)
		{
			m_flurry_time						+= Time.deltaTime;
		}
	}
	
	/// <summary>
	/// Gets the timer time.
	/// </summary>
	/// <returns>
	/// The time.
	/// </returns>
	public static float get_time()
	{
		return m_flurry_time;
	}
	
	/// <summary>
	/// Restarts the timer.
	/// </summary>
	public static void restart_timer()
	{
		m_flurry_time						= 0.0f;
	}

	void OnDestroy()
	{
		debug_velvevio.log("metrics timer Destroyed");
	}
}
