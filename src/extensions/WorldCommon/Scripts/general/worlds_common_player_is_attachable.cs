/*
 * Callbacks run when a game object attaches or detaches.
 */
using UnityEngine;

public interface worlds_common_player_is_attachable
	{
	void did_attach(GameObject game_object);
	void did_detach(GameObject game_object);
	}
