/*
 * Shows the recent score and counts up to new values. animate_hud_score reads the new target and
 * enables Update, which adds one step per frame until it reaches the target and then disables
 * itself.
 */
using UnityEngine;

public class worlds_common_hud_score_text : MonoBehaviour
{
	public common_script_set_position position_script;
	private tk2dTextMesh m_text_mesh;
	
	private int m_target_score;
	private int m_current_score;
	private int m_increment = 1;

	private void Start()
	{		
		enabled = false;
		m_target_score = game_manager.get_recent_score();
		m_current_score = m_target_score;
		
		m_text_mesh = transform.FindChild("text").GetComponent<tk2dTextMesh>();
		m_text_mesh.text = m_current_score.ToString();
		m_text_mesh.anchor = TextAnchor.UpperLeft;
		m_text_mesh.Commit();

		// You can't gaurantee the right position until all late updates and draws are finished
		Invoke("place_score_text", 0);
	}

	public void animate_hud_score()
	{
		m_target_score = game_manager.get_recent_score();
		
		// The step covers the gap in about 60 frames. For example, going from 100 to 400 gives a
		// step of 5. Gaps under 60 divide to 0, which is raised to 1.
		m_increment = (m_target_score - m_current_score) / 60;
		if (m_increment < 1)
		{
			m_increment = 1;
		}
		
		enabled = true;
	}
	
	// Update is called once per frame
	private void Update()
	{
		if (m_current_score < m_target_score)
		{
			m_current_score = Mathf.Min(m_current_score + m_increment, m_target_score);
			m_text_mesh.text = m_current_score.ToString();
			
			m_text_mesh.Commit();
			
			if (m_current_score == m_target_score)
			{
				m_increment = 1;
				enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Runs through Invoke with zero delay. It enables the position script once and then drops the
	/// reference, so later calls do nothing.
	/// </summary>
	private void place_score_text()
	{
		if (position_script != null)
		{
			position_script.enabled = true;
			position_script = null;
		}
	}
}
