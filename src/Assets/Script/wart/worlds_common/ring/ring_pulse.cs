/*
 * Shows an outward pulse of three rings while an object tagged obj_act is inside this trigger.
 * Start hides the rings at scale 0 and builds six looping tween configs: each ring grows to SACLE
 * over 2 s with a sine-out ease while its alpha fades to 0, with rings 2 and 3 delayed by 0.6 s
 * and 1.2 s. OnTriggerEnter starts tweens from these shared configs, and OnTriggerExit kills them
 * and resets scale and alpha, so each entry starts the pulse afresh.
 */
using UnityEngine;

public class worlds_common_script_ring_pulse : MonoBehaviour
{
	#region constants

	private const float TWEEN_DURATION = 2.0f;

	private const float DELAY_1 = 0.6f;
	private const float DELAY_2 = 1.2f;

	/// <summary>
	/// Target scale each ring grows to, starting from zero.
	/// </summary>
	private const float SACLE = 1.0f;

	#endregion

	#region transform variables

	private Transform m_transform;

	private Transform m_ring_1;
	private Transform m_ring_2;
	private Transform m_ring_3;

	private tk2dSprite m_ring_1_sprite;
	private tk2dSprite m_ring_2_sprite;
	private tk2dSprite m_ring_3_sprite;

	private GoTweenConfig m_ring_1_tween_config;
	private GoTweenConfig m_ring_2_tween_config;
	private GoTweenConfig m_ring_3_tween_config;

	private GoTweenConfig m_ring_1_fade_tween_config;
	private GoTweenConfig m_ring_2_fade_tween_config;
	private GoTweenConfig m_ring_3_fade_tween_config;

	/// <summary>
	/// The fade configs reach these properties by name through floatProp, so renaming a property
	/// breaks its fade.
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

	public float ring_2_alpha
	{
		get
		{
			return m_ring_2_sprite.color.a;
		}
		set
		{
			m_ring_2_sprite.color = new Color(m_ring_1_sprite.color.r, m_ring_1_sprite.color.g, m_ring_1_sprite.color.b, value);
		}
	}

	public float ring_3_alpha
	{
		get
		{
			return m_ring_3_sprite.color.a;
		}
		set
		{
			m_ring_3_sprite.color = new Color(m_ring_1_sprite.color.r, m_ring_1_sprite.color.g, m_ring_1_sprite.color.b, value);
		}
	}

	#endregion

	private void Start ()
	{
		// cache variables
		m_transform = transform;

		m_ring_1 = m_transform.FindChild("ring_1");
		m_ring_2 = m_transform.FindChild("ring_2");
		m_ring_3 = m_transform.FindChild("ring_3");

		m_ring_1_sprite = m_ring_1.GetComponent<tk2dSprite>();
		m_ring_2_sprite = m_ring_2.GetComponent<tk2dSprite>();
		m_ring_3_sprite = m_ring_3.GetComponent<tk2dSprite>();

		// hide
		m_ring_1.localScale = Vector3.zero;
		m_ring_2.localScale = Vector3.zero;
		m_ring_3.localScale = Vector3.zero;

		// setup tween configs
		m_ring_1_tween_config = new GoTweenConfig();
		m_ring_1_tween_config.scale(SACLE).setIterations(-1, GoLoopType.RestartFromBeginning).setEaseType(GoEaseType.SineOut);

		m_ring_2_tween_config = new GoTweenConfig();
		m_ring_2_tween_config.scale(SACLE).setIterations(-1, GoLoopType.RestartFromBeginning).setEaseType(GoEaseType.SineOut).setDelay(DELAY_1);

		m_ring_3_tween_config = new GoTweenConfig();
		m_ring_3_tween_config.scale(SACLE).setIterations(-1, GoLoopType.RestartFromBeginning).setEaseType(GoEaseType.SineOut).setDelay(DELAY_2);

		m_ring_1_fade_tween_config = new GoTweenConfig();
		// Fades from the alpha the sprite has when the tween starts down to 0 each loop, so a ring
		// vanishes as it reaches full size.
		m_ring_1_fade_tween_config.floatProp("ring_1_alpha", 0.0f).setIterations(-1, GoLoopType.RestartFromBeginning);

		m_ring_2_fade_tween_config = new GoTweenConfig();
		m_ring_2_fade_tween_config.floatProp("ring_2_alpha", 0.0f).setIterations(-1, GoLoopType.RestartFromBeginning).setDelay(DELAY_1);

		m_ring_3_fade_tween_config = new GoTweenConfig();
		m_ring_3_fade_tween_config.floatProp("ring_3_alpha", 0.0f).setIterations(-1, GoLoopType.RestartFromBeginning).setDelay(DELAY_2);
	}

	private void OnTriggerEnter(Collider collider_event)
	{
		// Only colliders tagged obj_act start or stop the pulse.
		if (collider_event.CompareTag("obj_act"))
		{
			// start tweens
			Go.to(m_ring_1, TWEEN_DURATION, m_ring_1_tween_config);
			Go.to(m_ring_2, TWEEN_DURATION, m_ring_2_tween_config);
			Go.to(m_ring_3, TWEEN_DURATION, m_ring_3_tween_config);
			
			Go.to(this, TWEEN_DURATION, m_ring_1_fade_tween_config);
			Go.to(this, TWEEN_DURATION, m_ring_2_fade_tween_config);
			Go.to(this, TWEEN_DURATION, m_ring_3_fade_tween_config);
		}
	}

	private void OnTriggerExit(Collider collider_event)
	{
		if (collider_event.CompareTag("obj_act"))
		{
			// stop tweens animations
			Go.killAllTweensWithTarget(this);
			Go.killAllTweensWithTarget(m_ring_1);
			Go.killAllTweensWithTarget(m_ring_2);
			Go.killAllTweensWithTarget(m_ring_3);

			// hide
			m_ring_1.localScale = Vector3.zero;
			m_ring_2.localScale = Vector3.zero;
			m_ring_3.localScale = Vector3.zero;

			// bring back to full alpha
			m_ring_1_sprite.color = new Color(m_ring_1_sprite.color.r, m_ring_1_sprite.color.g, m_ring_1_sprite.color.b, 1.0f);
			m_ring_2_sprite.color = new Color(m_ring_2_sprite.color.r, m_ring_2_sprite.color.g, m_ring_2_sprite.color.b, 1.0f);
			m_ring_3_sprite.color = new Color(m_ring_3_sprite.color.r, m_ring_3_sprite.color.g, m_ring_3_sprite.color.b, 1.0f);
		}
	}

	/// <summary>
	/// The fades target this script and the scale tweens target the ring transforms, so both kinds
	/// are killed when the object is destroyed.
	/// </summary>
	private void OnDestroy()
	{
		// stop tweens animations
		Go.killAllTweensWithTarget(this);
		Go.killAllTweensWithTarget(m_transform);
		Go.killAllTweensWithTarget(m_ring_1);
		Go.killAllTweensWithTarget(m_ring_2);
		Go.killAllTweensWithTarget(m_ring_3);
	}
}
