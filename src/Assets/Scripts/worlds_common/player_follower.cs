/*
 * Copies the player's world position onto this object every frame, using both transforms cached
 * once in Start.
 */
using UnityEngine;

public sealed class worlds_common_player_follower : MonoBehaviour
{
	private Transform m_follower_transform;
	private Transform m_player_transform;
	
	
	void Start()
	{
		m_follower_transform = transform;
		m_player_transform = game_manager.current_level_manager.player_object.transform;
	}

	void Update()
	{
		m_follower_transform.position = m_player_transform.position;
	}
}
