/*
 * Plays an endless pulse of three rings that shrink inwards: each ring starts at scale 5 and alpha
 * 0, then loops shrinking to scale 0 over 2 s with a sine-out ease while its alpha rises to 1. The
 * three rings use the same tweens, except that rings 2 and 3 are delayed by 0.6 s and 1.2 s, so
 * they follow one another. Everything starts in Start and runs until OnDestroy kills the tweens.
 */
using UnityEngine;

public class worlds_common_script_ring_magnet_pulse : MonoBehaviour
{
	#region constants
	
	private const float TWEEN_DURATION = 2.0f;
	
	private const float PULSE_TIME = 0.6f;
	private const float DELAY = 0.6f;
	private const float DELAY2 = 1.2f;

	/// <summary>
	/// Starting scale of every ring; each loop restarts from here and shrinks to SCALE_END.
	/// </summary>
	private readonly Vector3 SCALE_START = new Vector3(5.0f, 5.0f, 5.0f);
	private const float SCALE_END = 0.0f;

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
		
		// make invisible
		ring_1_alpha = 0.0f;
		// Alpha 0 is the start value the fade tweens rise from.
		ring_2_alpha = 0.0f;
		ring_3_alpha = 0.0f;
		
		// hide
		m_ring_1.localScale = SCALE_START;
		m_ring_2.localScale = SCALE_START;
		m_ring_3.localScale = SCALE_START;
		
		// setup tween configs
		m_ring_1_tween_config = new GoTweenConfig();
		m_ring_1_tween_config.scale(SCALE_END).setIterations(-1, GoLoopType.RestartFromBeginning).setEaseType(GoEaseType.SineOut);
		
		m_ring_2_tween_config = new GoTweenConfig();
		m_ring_2_tween_config.scale(SCALE_END).setIterations(-1, GoLoopType.RestartFromBeginning).setEaseType(GoEaseType.SineOut).setDelay(DELAY);
		
		m_ring_3_tween_config = new GoTweenConfig();
		m_ring_3_tween_config.scale(SCALE_END).setIterations(-1, GoLoopType.RestartFromBeginning).setEaseType(GoEaseType.SineOut).setDelay(DELAY2);
		
		// configs
		m_ring_1_fade_tween_config = new GoTweenConfig();
		// Scale and fade share duration and delay, so a ring is faint while large and fully opaque
		// by the time it shrinks to nothing.
		m_ring_1_fade_tween_config.floatProp("ring_1_alpha", 1.0f).setIterations(-1, GoLoopType.RestartFromBeginning);
		
		m_ring_2_fade_tween_config = new GoTweenConfig();
		m_ring_2_fade_tween_config.floatProp("ring_2_alpha", 1.0f).setIterations(-1, GoLoopType.RestartFromBeginning).setDelay(DELAY);
		
		m_ring_3_fade_tween_config = new GoTweenConfig();
		m_ring_3_fade_tween_config.floatProp("ring_3_alpha", 1.0f).setIterations(-1, GoLoopType.RestartFromBeginning).setDelay(DELAY2);
		
		// start tweens
		Go.to(m_ring_1, TWEEN_DURATION, m_ring_1_tween_config);
		Go.to(m_ring_2, TWEEN_DURATION, m_ring_2_tween_config);
		Go.to(m_ring_3, TWEEN_DURATION, m_ring_3_tween_config);
		
		Go.to(this, TWEEN_DURATION, m_ring_1_fade_tween_config);
		Go.to(this, TWEEN_DURATION, m_ring_2_fade_tween_config);
		Go.to(this, TWEEN_DURATION, m_ring_3_fade_tween_config);
	}
	
	/// <summary>
	/// The fades target this script and the scale tweens target the ring transforms, so both kinds
	/// are killed.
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
