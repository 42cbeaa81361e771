/*
 * Keeps three foreground tiles stacked vertically, FOREGROUND_SIZE apart, with m_foreground_2 as
 * the middle one. When the camera's local y goes above the middle tile or below the bottom one,
 * Update rotates the three references. reposition_foregrounds then places the outer tiles around
 * the new middle. move_foregrounds shifts the parent object by half the given amount, downward for
 * positive values.
 */
using UnityEngine;

public class worlds_common_script_foregrounds : MonoBehaviour
{
	private readonly Vector3 FOREGROUND_SIZE = new Vector3(0, 1551.36f, 0);
	
	public Transform m_foreground_1 = null;
	public Transform m_foreground_2 = null;
	public Transform m_foreground_3 = null;
	Transform m_camera_object = null; 
	Transform m_transform;
	
	void OnLevelWasLoaded(int level)
	{
		m_foreground_1.GetComponent<worlds_common_script_foreground>().init_ambients();
		m_foreground_2.GetComponent<worlds_common_script_foreground>().init_ambients();
		m_foreground_3.GetComponent<worlds_common_script_foreground>().init_ambients();
	}

	void Awake()
	{
		m_camera_object = GameObject.FindWithTag("MainCamera").transform;
		transform.position = new Vector3(384.0f, -2300.0f, -2.0f);
		m_transform = transform;
	}
	
	public void setup()
	{
		reposition_foregrounds();
	}
	
	void Update()
	{
		// Moving up: the old top becomes the middle, the old middle becomes the bottom, and the
		// old bottom is moved to the top.
		if (m_camera_object.localPosition.y > m_foreground_2.position.y)
		{
			Transform temp = m_foreground_2;
			m_foreground_2 = m_foreground_3;
			m_foreground_3 = m_foreground_1;
			m_foreground_1 = temp;
	
			reposition_foregrounds();
		}
		else if (m_camera_object.localPosition.y < m_foreground_1.position.y)
		{
			Transform temp = m_foreground_2;
			m_foreground_2 = m_foreground_1;
			m_foreground_1 = m_foreground_3;
			m_foreground_3 = temp;
		
			reposition_foregrounds();
		}
	}

	void reposition_foregrounds()
	{
		m_foreground_3.position = m_foreground_2.position + FOREGROUND_SIZE;
		m_foreground_1.position = m_foreground_2.position - FOREGROUND_SIZE;
	}
	
	public void move_foregrounds(float amount)
	{
		// For example, an amount of 10 moves the parent down by 5.
		if(m_transform != null)
			m_transform.position += (new Vector3(0,(-1.0f * amount)/2.0f,0));
	}
}
