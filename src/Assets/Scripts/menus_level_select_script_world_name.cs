/*
 * Writes the English name of world m_world_index into the text mesh at start, then removes only
 * this component after its first frame.
 */
using UnityEngine;

public class menus_level_select_script_world_name : MonoBehaviour 
{
	public int m_world_index;
	
    void Start()
    {
		tk2dTextMesh temp_text_mesh = GetComponent<tk2dTextMesh>();
        temp_text_mesh.text = locale.WORLD_NAMES_ENGLISH[m_world_index];
        temp_text_mesh.Commit();
	}
	
	void LateUpdate()
    {
		Destroy(this);
	}
}
