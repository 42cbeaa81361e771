/*
 * Takes any value and does nothing with it.
 */
using UnityEngine;

public static class common_unused
{
	public static void unused<T>( T variable )
	{

	}
}
