/*
 * Bakes the starting position into the object's name in Awake, so the id hashed from the name
 * stays the same after the object moves.
 */
using UnityEngine;
 
public class worlds_common_script_unique_id_moving_object : worlds_common_script_unique_id {
	
	void Awake()
	{
		gameObject.name = string.Concat( gameObject.name, "_", transform.position.x, "_", transform.position.y, "_", transform.position.z );
		//for deterministic unique id generation
		m_id = compute_unique_id();
	}
	
	public override int compute_unique_id()
	{
		return gameObject.name.GetHashCode();
	}
};
