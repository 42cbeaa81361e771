/*
 * Button targets for the simple dialogue: one opens the store page and quits, and the others
 * remove the dialogue.
 */
using UnityEngine;

public class common_script_simple_dialodue_handler : MonoBehaviour
{	
	
	public GameObject object_to_destryoed;

	public void need_to_update()
	{
		Application.OpenURL( "market://details?id=com.dralelia.superkidcannon");
		Application.Quit();
	}

	public void no_internet()
	{
		Destroy( object_to_destryoed );
	}

	public void default_call()
	{
		Destroy( object_to_destryoed );
	}
}
