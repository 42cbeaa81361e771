/*
 * Shows up to three star sprites for a score. set_up takes the sprite under each of the three
 * sockets, asks the game manager how many stars the score earns, and moves that many stars onto
 * their sockets, starting with the first.
 */
using UnityEngine;

public class worlds_common_fb_challenger_stars : MonoBehaviour 
{
	public Transform m_star_socket_1;
	public Transform m_star_socket_2;
	public Transform m_star_socket_3;
	
	private tk2dSprite star_1;
	private tk2dSprite star_2;
	private tk2dSprite star_3;

	/// <summary>
	/// Sets the score for the star.
	/// </summary>
	/// <param name="score">Score.</param>
	public void set_up(int score)
	{
		star_1 = m_star_socket_1.GetChild(0).GetComponent< tk2dSprite >();
		star_2 = m_star_socket_2.GetChild(0).GetComponent< tk2dSprite >();
		star_3 = m_star_socket_3.GetChild(0).GetComponent< tk2dSprite >();
		int num_stars = game_manager.instance.get_num_stars_score(score);
		// Stars are placed from 1 upward. For two stars the loop calls place_star(1) and
		// place_star(2), and the third star stays where it already was.
		for (int i=1; i<=num_stars; i++)
		{
			place_star(i);
		}
	}

	/// <summary>
	/// Places the star.
	/// </summary>
	/// <param name="star_index">Star index.</param>
	private void place_star(int star_index)
	{
		tk2dSprite current_star = null;
		Transform current_star_socket = null;
		switch (star_index)
		{
			case 3:
				current_star = star_3;
				current_star_socket = m_star_socket_3;
				break;
			case 2:
				current_star = star_2;
				current_star_socket = m_star_socket_2;
				break;
			case 1:
				current_star = star_1;
				current_star_socket = m_star_socket_1;
				break;
			default: break;
		}
		

		// The star snaps to the socket's world position first, and only then shifts by -1 on its
		// local z, so the offset is measured from the socket spot.
		current_star.transform.position = current_star_socket.position;
		current_star.transform.localPosition += new Vector3(0,0,-1);
	}
}
