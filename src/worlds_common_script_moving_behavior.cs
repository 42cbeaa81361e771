/*
 * Runs one motion step for a moving group: Awake finds the group two levels up and collects the
 * sprites under its "objects" child, skipping children tagged "cannon". initialize then builds a
 * paused movement tween on the group's transform, using a path, a rotation or both, and optionally
 * a paused colour tween that fades those sprites through sprite_color. play, pause, unpause and
 * go_to_start drive both tweens. When the movement tween finishes, tween_completed plays sounds
 * and hands control back to the group through start_next_behavior, either at once or after the
 * post delay. Inspector delays and durations are in milliseconds and are stored in seconds in the
 * *_used fields.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(sound_player))]
public class worlds_common_script_moving_behavior : MonoBehaviour 
{
	public bool m_use_audio_stop;
	public AudioClip m_audio_clip_stop;
	public bool m_use_audio_rotate;
	public AudioClip m_audio_clip_rotate;
	public bool m_rotate_counter_clockwise;
	public float m_rotation;
	public float m_pre_delay;
	public float m_post_delay;
	public float m_color_delay;
	public bool m_use_constant_duration;
	public float m_duration;
	public bool m_use_color_constant_duration;
	public float m_color_duration;
	public bool m_make_invisible;
	public bool m_make_visible;
	
	public GoEaseType m_tween_ease_type;
	
	
	/// <summary>
	/// The getter reports the first collected sprite's colour, or white; the setter recolours all
	/// of them, and it is the property the colour tween animates by name.
	/// </summary>
	public Color sprite_color
	{
		get
		{
			if (m_has_sprites && m_objects_sprits[0] != null)
			{
				return m_objects_sprits[0].color;
			}
			else if (m_has_animated_sprites && m_objects_animated_sprites[0] != null)
			{
				return m_objects_animated_sprites[0].color;
			}
			return Color.white;
		}
		set{color_update(value);}
	}
	public uint playCount{get{return played_times;}}
	
	/// <summary>
	/// Counts each completion of the movement tween that happens while this object is active in the
	/// hierarchy.
	/// </summary>
	private uint played_times;
	private float m_pre_delay_used;
	private float m_post_delay_used;
	private float m_color_delay_used;
	private float m_duration_used;
	private float m_color_duration_used;
	
	private List<tk2dSprite> m_objects_sprits;
	private List<tk2dAnimatedSprite> m_objects_animated_sprites;
	private bool m_has_sprites;
	private bool m_has_animated_sprites;
	
	private GoTweenConfig m_config_color_property;
	private GoTweenConfig m_tween_config;
	private GoTween m_tween_color;
	private worlds_common_script_moving_group m_moving_objects_script;
	private worlds_common_script_audio_manager.channel_properties m_channel_properties_stop = new worlds_common_script_audio_manager.channel_properties();
	private worlds_common_script_audio_manager.channel_properties m_channel_properties_rotate = new worlds_common_script_audio_manager.channel_properties();
	
	private const float TIME_COLOR_CHANGE = 1.5f;
	/// <summary>
	/// Together with TIME_PER_CHUNK this gives one second of travel per 192 units of path.
	/// </summary>
	private const float DISTANCE_CHUNK = 192;
	private const float TIME_PER_CHUNK = 1.0f;
	
	public GoTween m_tween;
	
	void Awake()
	{
		// Assumes this object sits exactly two levels below the group object.
		m_moving_objects_script = transform.parent.parent.GetComponent<worlds_common_script_moving_group>();
		
		Transform objects = m_moving_objects_script.transform.FindChild("objects");
		m_objects_sprits = new List<tk2dSprite>();
		m_objects_animated_sprites = new List<tk2dAnimatedSprite>();
		
		for (int i = 0; i < objects.childCount; i++)
		{
			Transform child = objects.GetChild(i);
			if ( !child.CompareTag("cannon") )
			{
				tk2dSprite sprite_script = child.GetComponent<tk2dSprite>();
				
				if ( sprite_script != null )
				{
					m_objects_sprits.Add( sprite_script );
				}
				else
				{
					tk2dAnimatedSprite animated_sprite = child.GetComponent<tk2dAnimatedSprite>();
					if ( animated_sprite != null )
					{
						m_objects_animated_sprites.Add( animated_sprite );
					}// end fi
				}// end else
				
				// GetComponentsInChildren also returns the child's own component, so a sprite can
				// be listed twice; visible and color_update cope with that.
				m_objects_sprits.AddRange( child.GetComponentsInChildren<tk2dSprite>() );
				m_objects_animated_sprites.AddRange( child.GetComponentsInChildren<tk2dAnimatedSprite>() );
			}// end fi
		}
		
		if (m_objects_sprits.Count > 0)
		{
			m_has_sprites = true;
		}
		
		if (m_objects_animated_sprites.Count > 0)
		{
			m_has_animated_sprites = true;
		}
	}
	
	void Start()
	{
		sound_player player_script = GetComponent<sound_player>();
		// When sound_player loads sound, the clips arrive later through finished_loading;
		// otherwise the inspector clips are used directly.
		if (player_script != null && GetComponent<sound_player>().using_sound)
		{
			GetComponent<sound_player>().load(finished_loading);
		}
		else
		{
			m_channel_properties_stop.audio_clip = m_audio_clip_stop;
			m_channel_properties_rotate.audio_clip = m_audio_clip_rotate;
		}
		
		m_channel_properties_stop.single_channel = true;
		m_channel_properties_rotate.single_channel = true;
		m_channel_properties_rotate.is_loop = true;
	}
	
	public void finished_loading()
	{
		m_audio_clip_rotate = GetComponent<sound_player>().get_audio_clip();
		m_audio_clip_stop = GetComponent<sound_player>().get_second_audio_clip();
		m_channel_properties_rotate.audio_clip = m_audio_clip_rotate;
		m_channel_properties_stop.audio_clip = m_audio_clip_stop;
	}
	
	public bool visible()
	{
		// The [0] null check skips a whole list when its first entry has been destroyed.
		if (m_has_sprites && m_objects_sprits[0] != null)
		{
			foreach (tk2dSprite sprite in m_objects_sprits)
			{
				if (sprite != null && sprite.renderer.isVisible)
				{
					return true;
				}
			}
		}
		
		if (m_has_animated_sprites && m_objects_animated_sprites[0] != null)
		{
			foreach (tk2dAnimatedSprite sprite in m_objects_animated_sprites)
			{
				if (sprite != null && sprite.renderer.isVisible)
				{
					return true;
				}
			}
		}
		return false;
	}
	
	public void initialize(worlds_common_script_moving_group parent)
	{
		//tween config
		m_tween_config = new GoTweenConfig();
		//attack to complete
		m_tween_config.onComplete((source) => {tween_completed();});
		
		//pre delay
		if (m_pre_delay > 0)
		{
			// Milliseconds to seconds, e.g. 500 becomes 0.5; zero or negative values leave the
			// delay at 0.
			m_pre_delay_used = (float)m_pre_delay * .001f;
		}
		
		//post delay
		if (m_post_delay > 0)
		{
			m_post_delay_used = (float)m_post_delay * .001f;
		}
		
		//constant path move
		if (m_use_constant_duration)
		{
			// A path takes precedence over rotation here; with neither, m_duration_used stays 0.
			if (GetComponent<GoDummyPath>() != null)
			{
				calculate_path_time();
			}
			else if (m_rotation != 0)// rotation
			{
				calculate_rotation_time();
			}
		}
		else
		{
			//setup duration
			if (m_duration < 0.001f)
			{
				// Durations under 0.001 ms become 1 ms so the tween never gets zero length; e.g.
				// 250 becomes 0.25 s.
				m_duration_used = .001f;
			}
			else
			{
				m_duration_used = ((float)m_duration * .001f);
			}
			
			//is there a path, use it
			if (GetComponent<GoDummyPath>() != null)
			{
				m_tween_config.positionPath(new GoSpline(GetComponent<GoDummyPath>().nodes, true));
				m_tween_config.setEaseType(m_tween_ease_type);
			}
		}
		
		//rotation
		if (m_rotation != 0)
		{
			if (m_rotate_counter_clockwise)
			{
				m_tween_config.localEulerAngles(new Vector3(0, 0, -m_rotation), true);
			}
			else
			{
				m_tween_config.localEulerAngles(new Vector3(0, 0, m_rotation), true);
			}
		}
		
		//invisable
		if (m_make_invisible)
		{
			// m_make_invisible wins over m_make_visible when both are set.
			m_config_color_property = new GoTweenConfig();
			setup_colors();
			m_config_color_property.colorProp("sprite_color", Color.clear);
		}
		
		//visable
		else if (m_make_visible)
		{
			m_config_color_property = new GoTweenConfig();
			setup_colors();
			m_config_color_property.colorProp("sprite_color", Color.white);
		}
		
		if (m_config_color_property != null)
		{
			// A colour duration of 0.001 ms or less falls back to 1 ms, or to TIME_COLOR_CHANGE
			// (1.5 s) when the constant colour duration is chosen.
			if (m_color_duration > 0.001f)
			{
				m_color_duration_used = ((float)m_color_duration * .001f);
			}
			else 
			{
				if (!m_use_color_constant_duration)
				{
					m_color_duration_used = 0.001f;
				}
				else
				{
					m_color_duration_used = TIME_COLOR_CHANGE;
				}
			}
			
			// The tween targets this component, so animating "sprite_color" calls color_update on
			// every frame; autoRemoveOnComplete false keeps it available for restart and
			// playBackwards.
			m_tween_color = new GoTween(this, m_color_duration_used, m_config_color_property);
			m_tween_color.autoRemoveOnComplete = false;
			Go.addTween(m_tween_color);
			m_tween_color.pause();
		}
		
		// The movement tween targets the group transform, so every behaviour of a group moves the
		// same object.
		m_tween = new GoTween(m_moving_objects_script.transform, m_duration_used, m_tween_config);
		m_tween.autoRemoveOnComplete = false;
		Go.addTween(m_tween);
		m_tween.pause();
	}
	
	public void play(bool forward = true)
	{
		if (forward)
		{
			// Forward play waits out the pre-delay; backward play starts at once and plays the
			// rotate sound even when nothing is visible.
			Invoke("play_tween_foward", m_pre_delay_used);
		}
		else
		{
			if (m_use_audio_rotate && m_rotation != 0 )
			{
				game_manager.world_audio_script.play(m_channel_properties_rotate);
			}
			
			m_tween.playBackwards();
			
			if (m_config_color_property != null)
			{
				m_tween_color.playBackwards();
			}
		}
	}
	
	private bool is_on_screen(Transform transform_to_test)
	{
		Vector3 worldPos = game_manager.current_level_manager.gameplay_camera_object.camera.WorldToScreenPoint(transform_to_test.position);
		// Only the screen y is tested against 0 to 1024 pixels, so horizontal position is ignored.
		return (worldPos.y > 0 && worldPos.y < 1024);
	}
	
	public void pause()
	{
		// A group outside that band is not paused and keeps tweening.
		if(is_on_screen(m_moving_objects_script.transform))
		{
			m_tween.pause();
		
			if (m_config_color_property != null)
			{
				m_tween_color.pause();
			}
		}
	}
	
	public void go_to_start(bool force_foward = false)
	{
		// Rewinds to time 0 and holds there.
		m_tween.goTo(0);
		m_tween.pause();
	}

	public void unpause()
	{
		// A tween that has already finished, or is paused at its full duration, hands off to the
		// next behaviour instead of replaying; the colour tween resumes either way.
		if (m_tween.state == GoTweenState.Complete)
		{
			m_moving_objects_script.start_next_behavior();
		}
		else if (m_tween.state == GoTweenState.Paused)
		{
			if (m_tween.totalElapsedTime == m_tween.duration)
			{
				m_moving_objects_script.start_next_behavior();
			}
			else
			{
				m_tween.play();
			}
		}
		
		if (m_config_color_property != null)
		{
			m_tween_color.play();
		}
	}
	
	public void play_tween_foward()
	{
		// Restarting first makes each forward play start from the beginning.
		m_tween.restart(true);
		m_tween.playForward();
		
		if ( m_use_audio_rotate && m_rotation != 0 &&
			 visible())
		{
			game_manager.world_audio_script.play(m_channel_properties_rotate);
		}
		
		if (m_config_color_property != null)
		{
			m_tween_color.restart(true);
			m_tween_color.playForward();
		}
		
		// If the group was paused during the pre-delay, the restarted tweens are held at their
		// start.
		if (m_moving_objects_script.is_paused)
		{
			m_tween.pause();
			
			if (m_config_color_property != null)
			{
				m_tween_color.pause();
			}
		}
	}
	
	private void calculate_path_time()
	{
		List<Vector3> nodes = GetComponent<GoDummyPath>().nodes;
		
		float total_distance = 0;
		
		m_tween_config.positionPath(new GoSpline(nodes, true));
		m_tween_config.setEaseType(m_tween_ease_type);
		
		// Sums the straight-line distances between nodes, not the spline length; nodes (0,0),
		// (192,0), (192,384) give 576, so 3 seconds. With fewer than two nodes the duration is 0.
		for (int i = 0; i < nodes.Count - 1; i++)
		{
			total_distance += (nodes[i] - nodes[i + 1]).magnitude;
		}
		
		m_duration_used = total_distance / DISTANCE_CHUNK;
		
		m_duration_used *= TIME_PER_CHUNK;
	}
	
	private void calculate_rotation_time()
	{
		// Takes 0.0166 s per unit of m_rotation, so 90 gives about 1.49 s.
		m_duration_used = .0166f * m_rotation;
	}
	
	private void tween_completed()
	{
		// Completions on inactive objects are ignored entirely, so they are neither counted nor
		// passed on to the group.
		if (gameObject.activeInHierarchy)
		{
			played_times++;
			
			if (m_use_audio_stop && visible())
			{
				game_manager.world_audio_script.play(m_channel_properties_stop);
			}
			
			// to avoid error from it being deleted
			if (m_rotation != 0)
			{
				game_manager.world_audio_script.stop_if_reference_is_zero(m_channel_properties_rotate);
			}
			
			if (m_post_delay_used > 0.0f)
			{
				Invoke("tween_after_post_delay", m_post_delay_used);
			}
			else
			{
				m_moving_objects_script.start_next_behavior();
			}
		}
	}
	
	private void tween_after_post_delay()
	{
		// If the group paused during the post delay and is not resetting, the tween is rewound and
		// held rather than moving on.
		if (!m_moving_objects_script.is_paused)
		{
			m_moving_objects_script.start_next_behavior();
		}
		
		else if (!m_moving_objects_script.is_resetting)
		{
			m_tween.goTo(0);
			m_tween.pause();
		}
	}
	
	private void setup_colors()
	{
		if (m_color_delay > 0)
		{
			m_color_delay_used = ((float)m_color_delay * .001f);
			// The colour delay applies only to the colour tween, in seconds converted from
			// milliseconds.
			m_config_color_property.setDelay(m_color_delay_used);
		}
	}
	
	public void color_update(Color alpha_color)
	{
		if (m_has_sprites)
		{
			for (int i = 0; i < m_objects_sprits.Count; i++)
			{
				if (m_objects_sprits[i] != null)
				{
					m_objects_sprits[i].color = alpha_color;
				}
			}
		}
		
		if (m_has_animated_sprites)
		{
			for (int i = 0; i < m_objects_animated_sprites.Count; i++)
			{
				if (m_objects_animated_sprites[i] != null)
				{
					m_objects_animated_sprites[i].color = alpha_color;
				}
			}
		}
	}
}
