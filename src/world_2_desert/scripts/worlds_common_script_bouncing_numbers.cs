/*
 * Pooled floating text that rises 128 units per second while its alpha falls linearly over 1.5
 * seconds. After that it returns itself to the pool by moving to the origin, decrementing the
 * level manager's pool count and deactivating.
 */
using UnityEngine;

public class worlds_common_script_bouncing_numbers : MonoBehaviour
{
	private const float DURATION 		   = 1.5f;
	private const float TRAVEL_DISTANCE_UP = 128f;
	
	private tk2dTextMesh m_text_mesh;
	private float m_timer = 0f;

	void Awake() 
	{
		m_text_mesh 		= GetComponent<tk2dTextMesh>();
		m_text_mesh.maxChars = 10;
	}

	/// <summary>
	/// Restarting the timer is enough to restore full opacity, because Update recomputes alpha from
	/// the timer every frame.
	/// </summary>
	public void Reset(string text)
	{
		m_timer 		   = 0f;
		m_text_mesh.text   = text;
		m_text_mesh.Commit();
	}
	
	// Fade up text across screen
	void Update()
	{
		if(!game_manager.is_game_paused())
		{
			m_timer += Time.deltaTime;
			
			if(m_timer > DURATION)
			{
				// Reset values
				gameObject.transform.position = Vector3.zero;
				
				// Decrement counter
				--game_manager.current_level_manager.bouncing_numbers_pool_count;
				
				// And hide
				gameObject.SetActive(false);
				return;
			}
	
			// Fade to completely transparent
			float normalized_time = m_timer / DURATION;
			
			// Stretch towards the top
			float speed = TRAVEL_DISTANCE_UP * Time.deltaTime;
			
			// Update pos
			transform.localPosition = new Vector3(	transform.localPosition.x,
													transform.localPosition.y + speed,
													transform.localPosition.z);
			
			Color clr       = m_text_mesh.color;
			// Alpha is 1 minus the elapsed fraction, so at 0.75 seconds it is 0.5.
			m_text_mesh.color = new Color(clr.r, clr.g, clr.b, 1f - normalized_time);
			m_text_mesh.Commit();
		}
	}
}
