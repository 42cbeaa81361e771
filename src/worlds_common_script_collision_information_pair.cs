using UnityEngine;

/** @brief Stores a pair of VELVEVIO collision objects. */
public class worlds_common_script_collision_information_pair
{
	/** @brief The collision of VELVEVIO with the first object of the pair. */
	private worlds_common_script_collision_information m_collision_A;
	/** @brief The collision of VELVEVIO with the second object of the pair. */
	private worlds_common_script_collision_information m_collision_B;
	
	private int tested_times;
	
	/** @brief Constructor.
	 * 
	 * @param a The collision of VELVEVIO with the first object of the pair.
	 * @param b The collision of VELVEVIO with the second object of the pair.
	 * 
	 * @return N/A
	*/
	public worlds_common_script_collision_information_pair(
		worlds_common_script_collision_information a,
		worlds_common_script_collision_information b)
	{
		m_collision_A = a;
		m_collision_B = b;
		tested_times = 0;
	}
	
	public worlds_common_script_collision_information A
	{
		get
		{
			return m_collision_A;
		}
	}
	
	public worlds_common_script_collision_information B
	{
		get
		{
			return m_collision_B;
		}
	}
	
	public int times
	{
		get
		{
			return tested_times;
		}
		set
		{
			tested_times = value;
		}
	}
	
	/** @brief Check whether two collision pairs involve the same objects.
	 * 
	 * @param a The first pair.
	 * @param b The second pair.
	 *
	 * @return True pairs are the same.
	*/
	public static bool IsSamePair(worlds_common_script_collision_information_pair a, 
		worlds_common_script_collision_information_pair b)
	{
		if (a.A.collide_object == b.A.collide_object)
			if (a.B.collide_object == b.B.collide_object)
				return true;
			else
				return false;
		else if (a.A.collide_object == b.B.collide_object)
			if (a.B.collide_object == b.A.collide_object)
				return true;
			else
				return false;
		return false;
	}
	
	public bool IsSamePair(worlds_common_script_collision_information_pair other)
	{
		return IsSamePair (this, other);
	}
	
	
	public bool IsSamePair(
		worlds_common_script_collision_information a, 
		worlds_common_script_collision_information b)
	{
		worlds_common_script_collision_information_pair other = new worlds_common_script_collision_information_pair(a, b);
		
		return this.IsSamePair(other);
	}
}
