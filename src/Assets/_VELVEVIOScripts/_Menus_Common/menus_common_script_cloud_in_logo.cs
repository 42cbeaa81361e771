/*
 * Slides a cloud 700 units further out on whichever side of its parent it sits, then destroys it.
 * If the logo was already shown, the cloud is destroyed at once. Clouds flagged
 * m_starting_over_cloud start leaving immediately, and any mouse press starts the same exit.
 */
using UnityEngine;

public class menus_common_script_cloud_in_logo : MonoBehaviour 
{
	public bool m_starting_over_cloud = false;
	
	void Start () 
	{
		if(!game_manager.was_logo_displayed)
		{
			//make the top clouds dissapear sooner so the logo can appear
			if(m_starting_over_cloud)
			{
				// Bigger clouds leave faster: localScale.y 3 takes 2.0 s and 5 takes 1.75 s.
				Go.to(transform, 
					  2.0f - 0.125f * (transform.localScale.y - 3.0f),
			 		  new GoTweenConfig()
					  .setEaseType(GoEaseType.CubicIn)
					  .position(new Vector3((transform.localPosition.x > 0.0f) ? 700.0f : -700.0f, 0.0f, 0.0f), true)
					  .onComplete(delegate(AbstractGoTween t){
							finished();	  
					  }));
			}			
		}
		else
		{
			Destroy(gameObject);
		}
	}

	void Update () 
	{	
		if(Input.GetMouseButtonDown(0))
		{
			Go.to(transform, 
				  2.0f - 0.125f * (transform.localScale.y - 3.0f),
				  new GoTweenConfig()
				  .setEaseType(GoEaseType.CubicIn)
				  .position(new Vector3((transform.localPosition.x > 0.0f) ? 700.0f : -700.0f, 0.0f, 0.0f), true)
				  .onComplete(delegate(AbstractGoTween t){
						finished();	  
				  }));			
		}		
	}
	
	void finished()
	{	
		Destroy(gameObject);	
	}
}
