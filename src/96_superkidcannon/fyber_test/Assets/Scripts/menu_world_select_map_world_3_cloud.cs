/*
 * Unless the logo flag is set, Start sends a cloud sprite along one of two scene paths in an
 * endless loop, raised by a random 1950 to 2370 units.
 */
using UnityEngine;

public class menu_world_select_map_world_3_cloud : MonoBehaviour 
{
    private GoTweenConfig m_tween_config_position;
	
	// Use this for initialization
	void Start () 
	{
		if(!game_manager.was_logo_displayed)
		{
			// Scale 0.5 pushes z back by 1, and scale 1 leaves it unchanged.
			transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + 1f/transform.localScale.x - 1f);
			
			tk2dSprite sprite = GetComponent<tk2dSprite>();
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, Mathf.Clamp(transform.localScale.x, 0.25f, 1f));
			
			// Integer Range excludes its maximum, so this picks path 1 or 2.
			int tween_path_number = UnityEngine.Random.Range(1,3);
			
			//get path
			System.Collections.Generic.List<Vector3> temp_dummy_path = GameObject.Find("cloud_path_" + tween_path_number).GetComponent<GoDummyPath>().nodes;
			System.Collections.Generic.List<Vector3> temp_list = new System.Collections.Generic.List<Vector3>();
			
			float y_move_top = UnityEngine.Random.Range(0, 420f) + 1950f;
			
			foreach(var val in temp_dummy_path)
			{
				temp_list.Add(new Vector3(val.x, val.y + y_move_top, transform.position.z));
			}
			m_tween_config_position = new GoTweenConfig().positionPath(new GoSpline(temp_list), false, GoLookAtType.None).onComplete(c => { Go.to(transform, 20f/transform.localScale.x, m_tween_config_position); });
			// Duration grows as scale shrinks, and goTo starts each cloud at a random point along
			// its first pass.
			Go.to(transform, 20f/transform.localScale.x, m_tween_config_position).goTo(Random.Range(0,20f/transform.localScale.x));
		}
	}
}
