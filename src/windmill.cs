/*
 * Spins a windmill propeller whose rotation step can be ramped between a minimum and a maximum,
 * and tracks a player attached to it. Awake collects the child arms and turns the component off.
 * An activation trigger switches Update and the arm animations on and off, and player_attached and
 * player_launched switch Update around a player ride. Update clamps the step, rotates the object
 * and keeps a looping idle sound tied to whether the propeller is on screen.
 */
using UnityEngine;

public class world_4_common_script_propeller : MonoBehaviour
{
	/// <summary>
	/// Degrees per frame at 60 fps; Update scales by Time.deltaTime * 60, so 3 gives 180 degrees
	/// per second and 7 gives 420.
	/// </summary>
	private		const float		MIN_ANGLE_CHANGE	= 3.0f;
	private		const float		MAX_ANGLE_CHANGE	= 7.0f;
	/// <summary>
	/// Step change per Update while ramping, not scaled by frame time; going from 3 to 7 takes 40
	/// frames.
	/// </summary>
	private		const float		RATE_OF_INCREASE	= 0.1f;
	
	public	bool	m_counter_clockwise	= false;
	
	public	float	m_angle_change	= MIN_ANGLE_CHANGE;
	private	float	m_starting_global_y;
	
	[HideInInspector]
	public	bool	m_should_speed_up = false;
	[HideInInspector]
	public	bool	m_should_slow_down = false;
	
	private	float	m_angular_rate_change = RATE_OF_INCREASE;
	/// <summary>
	/// The arrays hold four arms; Awake fills them from the children in order.
	/// </summary>
	private	Transform[] m_windmill_arms	= new Transform[4];
    private tk2dAnimatedSprite[] m_windmill_arm_animated_sprite = new tk2dAnimatedSprite[4];

	private Transform m_player_attach_transform;
	
	private bool m_is_player_attached;
	private bool m_is_on_screen;

	private FixedJoint m_fixed_joint;
	
	/// <summary>
	/// Static, so every propeller shares this one set of sound settings.
	/// </summary>
	private static worlds_common_script_audio_manager.channel_properties m_channel_properties_idle = new worlds_common_script_audio_manager.channel_properties();
	public AudioClip m_propeller_idle;
	
	public float 			starting_global_y
	{
		get { return m_starting_global_y; }
	}
	
	public Transform		player_attach_transform
	{
		get { return m_player_attach_transform; }
	}
	
	public bool				is_player_attached
	{
		get { return m_is_player_attached; }
	}
	
	public FixedJoint fixed_joint
	{
		get { return m_fixed_joint; }
	}
	
	void Awake()
	{
		m_starting_global_y = transform.position.y;
		
		m_fixed_joint = GetComponent<FixedJoint>();
		// Starts disabled so Update does not run until an activation trigger or player_attached
		// turns it on.
		enabled = false;
		
		for(int index = 0; index < transform.childCount; ++index)
		{
			m_windmill_arms[index] = transform.GetChild(index).transform;
		}

        for (int index = 0; index < m_windmill_arms.Length; ++index)
        {
            m_windmill_arm_animated_sprite[index] = m_windmill_arms[index].GetComponent<tk2dAnimatedSprite>();
        }
        
        for (int index = 0; index < m_windmill_arms.Length; ++index)
        {
            m_windmill_arm_animated_sprite[index].enabled = false;
        }
	}
	
void Start()
	{
		// The idle clip comes either from sound_player, assigned later in load_complete, or
		// directly from the inspector field.
		if (GetComponent<sound_player>().using_sound)
			GetComponent<sound_player>().load(load_complete);
		else 
			m_channel_properties_idle.audio_clip = m_propeller_idle;
		
		
		m_channel_properties_idle.is_loop = true;
		m_channel_properties_idle.single_channel = true;
		m_channel_properties_idle.is_sound_effect = true;
		
		if(m_counter_clockwise)
		{
			m_angle_change = MIN_ANGLE_CHANGE;
			m_angular_rate_change = RATE_OF_INCREASE;
		}
		else
		{
			// Clockwise spin uses a negative step and rate, and flips the x scale so the art is
			// mirrored to match.
			m_angle_change = -MIN_ANGLE_CHANGE;
			m_angular_rate_change = -RATE_OF_INCREASE;
			
			transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
		}
	}
	
	void Update()
	{
		// Sound tracking is skipped while a level loads or before game_manager is ready; the
		// returned flag is passed back in on the next frame.
		if (!Application.isLoadingLevel && game_manager.is_initialized)
		{
			m_is_on_screen = game_manager.world_audio_script.update_on_screen_only_sound(transform.position, m_channel_properties_idle, m_is_on_screen);
		}
		
		// The rate has the same sign as the step, so adding it grows the step's size in either
		// spin direction.
		if(m_should_speed_up)
		{
			m_angle_change += m_angular_rate_change;
		}
		else if(m_should_slow_down)
		{
			m_angle_change -= m_angular_rate_change;
		}
		
		// Clamps the step's size to between 3 and 7 while keeping its sign; reaching a limit ends
		// the ramp that hit it.
		if(Mathf.Abs( m_angle_change ) > MAX_ANGLE_CHANGE)
		{
			if(m_angle_change > 0)
			{
				m_angle_change = MAX_ANGLE_CHANGE;
			}
			else
			{
				m_angle_change = -MAX_ANGLE_CHANGE;
			}
			
			m_should_speed_up = false;
		}
		else if(Mathf.Abs(m_angle_change) < MIN_ANGLE_CHANGE)
		{
			if(m_angle_change > 0)
			{
				m_angle_change = MIN_ANGLE_CHANGE;
			}
			else
			{
				m_angle_change = -MIN_ANGLE_CHANGE;
			}
			
			m_should_slow_down = false;
		}
		
		transform.localEulerAngles = new Vector3(	0, 
		                                         	0, 
		                                         	transform.localEulerAngles.z + (Time.deltaTime * 60 * m_angle_change)	);	
	}
	
	public void load_complete()
	{
		m_channel_properties_idle.audio_clip = GetComponent<sound_player>().get_audio_clip();
	}

	void OnTriggerEnter(Collider collider_info)
	{
        // When the component is already active, for example after player_attached, the trigger
        // returns early.
        if (enabled) return;
		 
		if(collider_info.CompareTag("obj_act"))
		{
			enabled = true;

            for ( int index = 0; index < m_windmill_arms.Length; ++index )
		    {
                m_windmill_arm_animated_sprite[index].enabled = true;
		    }
		}
	}
	
	void OnTriggerExit(Collider collider_info)
	{
		if(enabled == false) return;
		
		if(collider_info.CompareTag("obj_act"))
		{
			enabled = false;
			
			for(int index = 0; index < m_windmill_arms.Length; ++index)
			{
                m_windmill_arm_animated_sprite[index].enabled = false;
			}
		}
	}
	
	public void player_launched()
	{
		enabled = false;
		m_is_player_attached = false;
	}
	
	public void player_attached()
	{
		enabled = true;
		m_is_player_attached = true;
	}
	
	public void detach_player()
	{
		if(m_is_player_attached == false) return;
		
		m_is_player_attached = false;
		
		// The body and every arm collider stay off until reset_collision turns them back on.
		collider.enabled = false;
		for(int index = 0; index < m_windmill_arms.Length; ++index)
		{
			m_windmill_arms[index].collider.enabled = false;
		}
	}
	
	public void reset_collision()
	{
		collider.enabled = true;
		for(int index = 0; index < m_windmill_arms.Length; ++index)
		{
			m_windmill_arms[index].collider.enabled = true;
		}
	}
}
