/*
 * Destroys its own game object once its particle system stops being alive.
 */
using UnityEngine;

public class worlds_common_particles_self_destroy : MonoBehaviour
{
	void Update()
	{
		if( particleSystem.IsAlive() == false )
			Destroy( gameObject );
	}
}
