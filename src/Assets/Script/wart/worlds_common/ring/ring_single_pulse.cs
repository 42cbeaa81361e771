/*
 * Plays one expanding, fading pulse of the "ring_1" child, then destroys its own object. Start
 * shrinks the ring to 0.75 and tweens it to 1.25 scale over half a second, while a second tween
 * fades its alpha to zero over one second.
 */
using UnityEngine;

public class worlds_common_script_ring_single_pulse : MonoBehaviour
{
	#region constants

	private const float TWEEN_DURATION = 0.5f;

	private const float TWEEN_ALPHA_DURATION = 1.0f;

	private const float SACLE = 1.25f;

	#endregion

	#region transform variables

	private Transform m_transform;

	private Transform m_ring_1;

	private tk2dSprite m_ring_1_sprite;

	private GoTweenConfig m_ring_1_tween_config;

	private GoTweenConfig m_ring_1_fade_tween_config;

	/// <summary>
	/// The fade tween drives this property through the "ring_1_alpha" string in Start, so renaming
	/// it breaks the fade; the setter keeps the sprite's RGB and changes only alpha.
	/// </summary>
	public float ring_1_alpha
	{
		get
		{
			return m_ring_1_sprite.color.a;
		}
		set
		{
			m_ring_1_sprite.color = new Color(m_ring_1_sprite.color.r, m_ring_1_sprite.color.g, m_ring_1_sprite.color.b, value);
		}
	}

	#endregion
	
	private void Start ()
	{
		// cache variables
		m_transform = transform;

		m_ring_1 = m_transform.FindChild("ring_1");

		m_ring_1_sprite = m_ring_1.GetComponent<tk2dSprite>();

		// hide
		m_ring_1.localScale = new Vector3(0.75f, 0.75f, 0.75f);

		// setup tween configs
		m_ring_1_tween_config = new GoTweenConfig();
		m_ring_1_tween_config.scale(SACLE).setEaseType(GoEaseType.SineOut);

		m_ring_1_fade_tween_config = new GoTweenConfig();
		m_ring_1_fade_tween_config.floatProp("ring_1_alpha", 0.0f).onComplete(c =>
		                                                                      {
			destroy_game_object();
		});

		// start tweens
		Go.to(m_ring_1, TWEEN_DURATION, m_ring_1_tween_config);

		// The object's lifetime is set by this longer fade, since its completion destroys the
		// object.
		Go.to(this, TWEEN_ALPHA_DURATION, m_ring_1_fade_tween_config);
	}

	private void destroy_game_object()
	{
		Destroy(gameObject);
	}

	private void OnDestroy()
	{
		// stop tweens animations
		Go.killAllTweensWithTarget(this);
		Go.killAllTweensWithTarget(m_transform);
	}
}
