/*
 * Turns on the "main_logo" child only while game_manager reports that the logo has not yet been
 * displayed.
 */
using UnityEngine;

public class common_script_logo_animation : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		if( game_manager.was_logo_displayed == false )
		{
			Transform obj = this.transform.FindChild( "main_logo" );
			if( obj !=  null )
			{
				obj.gameObject.SetActive( true );
			}
		}
	}
}
