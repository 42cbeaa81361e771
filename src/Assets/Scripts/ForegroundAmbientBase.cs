/*
 * Base for foreground ambients; init does nothing unless a subclass overrides it.
 */
using UnityEngine;

public abstract class worlds_common_script_foreground_ambient_base : MonoBehaviour
{
	protected worlds_common_script_foreground_ambient_base()
	{
	}

	public virtual void init()
	{
	}
}
