/*
 * Shows the game manager's life count in the child "text" mesh, at Start and on each set_text
 * call.
 */
using UnityEngine;

public class worlds_common_hud_lives : MonoBehaviour
{
	private tk2dTextMesh m_text_mesh;

	// Use this for initialization
	void Start()
	{
		m_text_mesh = transform.FindChild("text").GetComponent<tk2dTextMesh>();
		
		set_text();
	}

	public void set_text()
	{
		m_text_mesh.text = string.Empty + game_manager.get_lives();
		m_text_mesh.Commit();
	}
}
