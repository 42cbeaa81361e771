/*
 * Shows one number on a tk2d text mesh: the current world, the current level, or the coins
 * collected for the current level, chosen by m_number_type. Start reads that value and writes it
 * once. Update reads it again every frame and rewrites the text only when it differs from the
 * cached m_current_number.
 */
using UnityEngine;

public class menus_cheat_script_world_level_number : MonoBehaviour 
{
	public enum number_types { WORLD, LEVEL, COINS };
	public number_types m_number_type;
	private tk2dTextMesh m_text;
	private int m_current_number;
	
	void Start () 
	{		
		m_text = GetComponent<tk2dTextMesh>();
		
		if(m_number_type == number_types.WORLD) 
		{
			m_current_number = (int)game_manager.get_current_world();
		}
		else if(m_number_type == number_types.LEVEL) 
		{
			m_current_number = (int)game_manager.get_current_level();
		}
		else 
		{
			m_current_number = game_manager.get_coins_collected_for_current_level();
		}
		
		m_text.text = m_current_number.ToString();
		m_text.Commit();
	}
	
	void Update () 
	{	
		int new_number = 0;
		
		if(m_number_type == number_types.WORLD) 
		{
			new_number = (int)game_manager.get_current_world();
		}
		else if(m_number_type == number_types.LEVEL) 
		{
			new_number = (int)game_manager.get_current_level();
		}
		else 
		{
			new_number = game_manager.get_coins_collected_for_current_level();
		}
		
		// Comparing against the cached number means the text is reset and committed only on frames
		// where the value actually changes.
		if(new_number != m_current_number) 
		{
			m_current_number = new_number;
			m_text.text = m_current_number.ToString();
			m_text.Commit();
		}	
	}
}
