/*
 * Bounces a HUD sprite 10 units up over 0.04 s, then back down to the local position saved in
 * Start.
 */
using UnityEngine;

public class worlds_common_hud_coin_bounce : MonoBehaviour
{
	private Vector3 m_starting_pos;
	private bool m_is_tweening = false;

	private void Start()
	{
		m_starting_pos = transform.localPosition;
	}
	
	public void bounce_sprite()
	{
		// Calls made during a bounce are ignored. The flag clears only when the return tween
		// completes.
		if (!m_is_tweening)
		{
			m_is_tweening = true;
			Go.to(transform, 0.04f, new GoTweenConfig().localPosition(m_starting_pos + new Vector3(0, 10, 0)).onComplete(c =>
			{
				bounce_to_starting_posistion();
				
			}));
		}
	}
	
	private void bounce_to_starting_posistion()
	{
		Go.to(transform, 0.04f, new GoTweenConfig().localPosition(m_starting_pos).onComplete(c =>
		{
			m_is_tweening = false;
		}));
	}
}
