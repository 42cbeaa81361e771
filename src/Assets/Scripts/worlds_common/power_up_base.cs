/*
 * Base for power-ups: Awake caches the child "text" label, and set_text writes game_manager's
 * remaining count for m_type into it; subclasses implement end_power_up.
 */
using UnityEngine;

public abstract class worlds_common_power_up_base : MonoBehaviour
{
	protected game_data_manager.power_ups m_type;

	public game_data_manager.power_ups type
	{
		get
		{
			return m_type;
		}
	}

	protected tk2dTextMesh m_text_mesh;
	
	void Awake()
	{
		m_text_mesh = (transform.FindChild("text")).GetComponent<tk2dTextMesh>();
	}
	
	public void set_text()
	{
		m_text_mesh.text = (game_manager.get_num_power_ups_remaining(m_type).ToString());
		m_text_mesh.Commit();
	}
	
	public abstract void end_power_up();
}
