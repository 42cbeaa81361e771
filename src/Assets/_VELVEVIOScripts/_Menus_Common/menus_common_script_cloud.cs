using UnityEngine;
using System.Collections.Generic;

public class menus_common_script_cloud : MonoBehaviour 
{			
	GoTweenConfig m_tween_config_position;
	
	void Start () 
	{
		//this is so the cloud is always behind other things
		transform.position = new Vector3(transform.position.x,  transform.position.y, transform.position.z + (1.0f/transform.localScale.x) - 1.0f);
		
		//randomizes the cloud look
		tk2dSprite cloud_sprite = GetComponent<tk2dSprite>();
		cloud_sprite.SetSprite("z_screen_main_menu_cloud_" + Random.Range(1, 4));
		
		//make the cloud fade based on its distance
		cloud_sprite.color = new Color(cloud_sprite.color.r, cloud_sprite.color.g, cloud_sprite.color.b,
		                               Mathf.Clamp(transform.localScale.x, 0.25f, 1.0f));
		
		//randomizes the cloud route
		List<Vector3> path_nodes = GameObject.Find("path_" + Random.Range(1, 3)).GetComponent<GoDummyPath>().nodes;
		List<Vector3> new_path = new List<Vector3>();
		
		float random_path_height = Random.Range(0.0f, 100.0f) + common_script_camera.instance.camera.ViewportToWorldPoint(new Vector3(0.5f, 0.75f, 0)).y;
		
		foreach(Vector3 path_point in path_nodes)
		{
			new_path.Add(new Vector3(path_point.x, path_point.y + random_path_height, transform.position.z));
		}
		m_tween_config_position = new GoTweenConfig()
				.positionPath (new GoSpline(new_path), false)
				.onComplete(delegate(AbstractGoTween t){Go.to (transform, 20.0f/transform.localScale.x, m_tween_config_position);});
		
		//do first movement of cloud
		Go.to (transform, 20.0f/transform.localScale.x, m_tween_config_position).goTo(Random.Range(0.0f, 20.0f / transform.localScale.x));
	}
}
