/*
 * Gives an object an integer id hashed from its name and position, computed in Awake, or on first
 * read if it is still -1.
 */
using UnityEngine;
 
public class worlds_common_script_unique_id : MonoBehaviour {
	
	protected int m_id = -1;
	public int id
	{
		get
		{
			if( m_id == -1 )
				m_id = compute_unique_id();
			return m_id;
		}
	}
	
	void Awake()
	{	
		m_id = compute_unique_id();
	}
	
	public virtual int compute_unique_id()
	{
		return string.Concat( gameObject.name, "_", transform.position.x, "_", transform.position.y, "_", transform.position.z ).GetHashCode();
	}
};
