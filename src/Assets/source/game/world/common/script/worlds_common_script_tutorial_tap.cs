/*
 * Animates a tutorial hand that taps toward a spot over and over, with a touch indicator that
 * flashes and fades at each tap. Awake records the hand's start position, builds the tween configs
 * and hides both objects. start_tutorial shows them and starts the first forward tween; its
 * completion shows the indicator, fades it and sends the hand back, and the backward completion
 * sends it forward again. The loop runs until stop_tutorial kills the tweens and resets the hand
 * and indicator. Update can also destroy the object after a countdown set through destroy_timer,
 * or on a mouse press when destroy_after_touch is set.
 */
using UnityEngine;
 
public class worlds_common_script_tutorial_tap : MonoBehaviour
{
	public enum pointing_direction
	{
		poinr_right = 0,
		point_left = 1
	}
	
	/// <summary>
	/// One tap stroke is relative: 25 units right and 25 down in local space. The backward tween
	/// uses the negated offset, so the hand ends each cycle where it began.
	/// </summary>
	private readonly Vector3 TAP_MOTION_DISTANCE = new Vector3(25.0f, -25.0f, 0.0f);
	private const float TAP_MOTION_DURATION = 0.6f;
	private const float TAP_INDICATOR_FADE_DURATION = 0.6f;
	private const float TAP_OFFSET_CENTER_X = -76.0f;
	private const float TAP_OFFSET_CENTER_Y = 47.0f;
	private const float TAP_OFFSET_CENTER_Z = -1.5f;

	public Transform m_hand;
	public Transform m_touch_indicator;
	public pointing_direction m_pointing_direction = pointing_direction.poinr_right;
	private bool m_ignore_pause = false;
	private bool m_destroy_after_touch = false;
	
	private bool m_destroy_timer_active = false;
	private float m_destroy_timer = 0.0f;
	
	private GoTweenConfig m_tap_motion_foward;
	private GoTweenConfig m_tap_motion_backwards;
	private GoTweenConfig m_tap_indicator_fade;
	
	private tk2dSprite m_2dsprite_touch_indicator;
	
	/// <summary>
	/// Lets the fade tween drive only the indicator's alpha by name and leaves its colour channels
	/// as they are.
	/// </summary>
	public float touch_indicator_alpha_for_tween
	{
		get
		{
			return m_2dsprite_touch_indicator.color.a;
		}
		
		set
		{
			m_2dsprite_touch_indicator.color = new Color(m_2dsprite_touch_indicator.color.r,m_2dsprite_touch_indicator.color.g,m_2dsprite_touch_indicator.color.b, value );
		}
	}
	
	public bool ignore_pause
	{
		set
		{
			m_ignore_pause = value;
		}
		
		get
		{
			return m_ignore_pause;
		}
	}
	
	public bool destroy_after_touch
	{
		get
		{
			return m_destroy_after_touch;
		}
		
		set
		{
			m_destroy_after_touch = value;
		}
	}
	
	/// <summary>
	/// Write-only. Setting any value, even zero or a negative one, arms the countdown, which then
	/// destroys the object on the next Update.
	/// </summary>
	public float destroy_timer
	{
		set
		{
			m_destroy_timer = value;
			m_destroy_timer_active = true;
		}
	}
	
	private Vector3 m_starting_position;
	
	void Awake()
	{
		m_starting_position = m_hand.localPosition;
		
		m_tap_indicator_fade = new GoTweenConfig();
		m_tap_indicator_fade.floatProp( "touch_indicator_alpha_for_tween", 0.0f );
		
		m_tap_motion_foward = new GoTweenConfig();
		m_tap_motion_foward.localPosition(TAP_MOTION_DISTANCE, true);
		m_tap_motion_foward.setEaseType(GoEaseType.SineInOut);
		m_tap_motion_foward.onComplete( delegate(AbstractGoTween c) { on_complete_motion_forward_delegate(); } );
		
		m_tap_motion_backwards = new GoTweenConfig();
		m_tap_motion_backwards.localPosition(-TAP_MOTION_DISTANCE, true);
		m_tap_motion_backwards.setEaseType(GoEaseType.SineInOut);
		m_tap_motion_backwards.onComplete( delegate(AbstractGoTween c) { on_complete_motion_backward_delegate(); } );
		
		m_2dsprite_touch_indicator = m_touch_indicator.GetComponent<tk2dSprite>();
		m_2dsprite_touch_indicator.color = Color.clear;
		m_touch_indicator.gameObject.SetActive(false);
		m_hand.gameObject.SetActive(false);
		
	}
	
	void Update()
	{
		if(m_destroy_timer_active)
		{
			m_destroy_timer -= Time.deltaTime;

			if(m_destroy_timer <= 0.0f)
			{
				Destroy(gameObject);
			}
		}
		
		if(Input.GetMouseButtonDown(0))
		{
			if(m_destroy_after_touch)
			{
				Destroy(gameObject);
			}
		}
			
	}
	
	//used incase tutorial object is created before we know what the initial state will be ( for example: the fist cannon cutscene )
	public void stop_tutorial()
	{
		// Calls made while the tutorial is not running do nothing.
		if(m_tutorial_enabled == true)
		{
			m_tutorial_enabled = false;
			
			Go.killAllTweensWithTarget(m_hand);
			Go.killAllTweensWithTarget(transform);
			Go.killAllTweensWithTarget(m_touch_indicator);
			
			//reset objects to starting values.
			m_2dsprite_touch_indicator.color = Color.clear;
			m_hand.localPosition = m_starting_position;
		}
	}
	
	public void start_tutorial()
	{
		if(m_tutorial_enabled == false)
		{
			
			m_touch_indicator.gameObject.SetActive(true);
			m_hand.gameObject.SetActive(true);
			
			m_tutorial_enabled = true;
			// Every tween in the loop copies m_ignore_pause when it starts, so changing
			// ignore_pause later only affects strokes that start afterwards.
			Go.to( m_hand, TAP_MOTION_DURATION, m_tap_motion_foward).m_ignore_gameplay_pause = m_ignore_pause;
		}
	}
	
	private bool m_tutorial_enabled = false;
	
	public void align_to_object_center( Vector3 position )
	{
		// Puts this object at a fixed offset from the given point. For example, a point at (100,
		// 0, 0) places it at (24, 47, -1.5).
		transform.position = new Vector3( position.x + TAP_OFFSET_CENTER_X, position.y + TAP_OFFSET_CENTER_Y, position.z + TAP_OFFSET_CENTER_Z );
	}
	
	/// <summary>
	/// Shows the hand and indicator without starting any tween.
	/// </summary>
	public void enable_level_indicator()
	{
		if(m_hand != null)
		{
			m_hand.gameObject.SetActive(true);
		}
		if(m_touch_indicator != null)
		{
			m_touch_indicator.gameObject.SetActive(true);
		}
	}
	
	private void on_complete_motion_forward_delegate()
	{
		//make touch indicator visible
		m_2dsprite_touch_indicator.color = Color.white;
		
		Go.to( this, TAP_INDICATOR_FADE_DURATION, m_tap_indicator_fade).m_ignore_gameplay_pause = m_ignore_pause;
		Go.to( m_hand, TAP_MOTION_DURATION, m_tap_motion_backwards).m_ignore_gameplay_pause = m_ignore_pause;
	}
	
	private void on_complete_motion_backward_delegate()
	{
		//motion back
		Go.to( m_hand,TAP_MOTION_DURATION, m_tap_motion_foward).m_ignore_gameplay_pause = m_ignore_pause;
	}
}
