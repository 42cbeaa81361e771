using UnityEngine;

/** @brief Stores data about a collision. */
public class worlds_common_script_collision_information
{
	/** @brief The GameObject that VELVEVIO collided with. */
	private GameObject m_collide_object;
	/** @brief The name of the GameObject that VELVEVIO collided with. */
	private string m_collide_object_name;
	/** @brief The world space position of the GameObject that VELVEVIO collided with. */
	private Vector3 m_collide_object_position;
	/** @brief The world space position of VELVEVIO at the moment of collision. */
	private Vector3 m_collision_position;
	/** @brief The world space position(s) of the contact point(s) of the collision. */
	private Vector3[] m_contact_points;
	/** @brief The world space vertical of VELVEVIO at the moment of collision. */
	private Vector3 m_vertical_from_VELVEVIO;
	
	/** @brief Default constructor.
	 * 
	 * @param collision_info What object it collided with.
	 * @param vertical The world space vertical of VELVEVIO at the moment of collision.
	 * 
	 * @return N/A
	*/
	public worlds_common_script_collision_information(
		Collision collision_info, Vector3 vertical)
	{
		m_collide_object = collision_info.collider.gameObject;
		m_collide_object_name = collision_info.collider.gameObject.name;
		// Snapshot at collision time; later movement of the collider does not change this value.
		m_collide_object_position = new Vector3(
			collision_info.collider.transform.position.x,
			collision_info.collider.transform.position.y,
			collision_info.collider.transform.position.z);		
		// With no contact points this falls back to Collision.transform, and the contact array
		// below is then empty.
		m_collision_position = (collision_info.contacts.Length > 0)
			? collision_info.contacts[0].thisCollider.transform.position
			: collision_info.transform.position;
		
		m_contact_points = new Vector3[collision_info.contacts.Length];
		
		for (int i = 0; i != collision_info.contacts.Length; ++i)
		{
			m_contact_points[i].x = collision_info.contacts[i].point.x;
			m_contact_points[i].y = collision_info.contacts[i].point.y;
			m_contact_points[i].z = collision_info.contacts[i].point.z;
		}
		
		m_vertical_from_VELVEVIO = vertical;
	}
	
	/** @brief Copy constructor for making a deep-copy of objects.
	 * 
	 * @param other The object from which to copy.
	 * 
	 * @return N/A
	*/
	public worlds_common_script_collision_information(
		worlds_common_script_collision_information other)
	{
		m_collide_object = other.m_collide_object;
		m_collide_object_name = other.m_collide_object_name;
		m_collide_object_position = other.m_collide_object_position;
		m_collision_position = other.m_collision_position;
		m_vertical_from_VELVEVIO = other.m_vertical_from_VELVEVIO;
		
		// A fresh array keeps the copies independent when one is modified through contacts. The
		// GameObject reference above stays shared.
		m_contact_points = new Vector3[other.m_contact_points.Length];
		
		for (int i = 0; i != other.m_contact_points.Length; ++i)
		{
			m_contact_points[i] = other.m_contact_points[i];
		}
	}
	
	public GameObject collide_object
	{
		get
		{
			return m_collide_object;
		}
	}
	
	public string collide_object_name
	{
		get
		{
			return m_collide_object_name;
		}
	}
	
	public Vector3 collide_object_position
	{
		get
		{
			return m_collide_object_position;
		}
	}
	
	public Vector3 collision_position
	{
		get
		{
			return m_collision_position;
		}
	}
	
	/// <summary>
	/// Returns the stored array itself, so callers can change this record's points.
	/// </summary>
	public Vector3[] contacts
	{
		get
		{
			return m_contact_points;
		}
	}
	
	public Vector3 vertical_from_VELVEVIO
	{
		get
		{
			return m_vertical_from_VELVEVIO;
		}
	}
	
	/** @brief Returns true if two collision objects are the identical.
	 * 
	 * @param other The collision object to be compared with.
	 * 
	 * @return True if the same.
	*/
	public bool SameWith(worlds_common_script_collision_information other)
	{
		// other must not be null. Unity's == on GameObject also counts a destroyed object as equal
		// to null, so two records of destroyed objects match here.
		if (m_collide_object == other.collide_object)
		{
			// Vector3 == is approximate: vectors closer than about 1e-5 compare equal, so tiny
			// position jitter still counts as the same collision.
			if (m_collide_object_position == other.m_collide_object_position)
			{
				if (m_collision_position == other.m_collision_position)
				{
					if (m_vertical_from_VELVEVIO == other.m_vertical_from_VELVEVIO)
					{
						// Contact points are compared in order, so the same points in a different
						// order do not match.
						if (m_contact_points.Length == other.m_contact_points.Length)
						{
							bool contact_points_equivalent = true;
							
							for (int i = 0; i != m_contact_points.Length; ++i)
							{
								if (m_contact_points[i] != other.m_contact_points[i])
								{
									contact_points_equivalent = false;
								}
							}
							
							if (contact_points_equivalent)
							{
								return true;
							}
						}
					}
				}
			}
		}
				
		return false;
	}
	
	/** @brief Returns true if the object has missing VELVEVIO object data.
	 * 
	 * @return True if m_collide_object is null.
	*/
	bool IsMissingReference()
	{
		// Unity's overloaded null check is also true once the collided GameObject has been
		// destroyed, not only when it was never set.
		if (m_collide_object == null)
		{
			return true;
		}
		
		return false;
	}
	
	/** @brief Checks whether the object has a missing reference.
	 * 
	 * @return void.
	*/
	public void CheckMissingReference()
	{
		if (IsMissingReference())
		{
		}
	}
}
