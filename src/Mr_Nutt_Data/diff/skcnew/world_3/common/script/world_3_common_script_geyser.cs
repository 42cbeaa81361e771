/*
 * Drives a geyser whose shaft stretches along local Y with a top piece at its tip, bobbing at rest
 * or extending and retracting while the player rides it. Start sets the rest height and disables
 * the component; cap_is_rendered re-enables Update and starts the highlight loops.
 * on_player_attached sends the shaft down, player_collided_with_object and handle_touch_event
 * reverse it, and on_player_detach lets it sink back. m_last_collision_position links these:
 * PositiveInfinity means no collision is pending.
 */
using System;
using UnityEngine;

public class world_3_common_script_geyser : MonoBehaviour
{
	/// <summary>
	/// Rest height: movement stops at or below it, and bobbing adds 0 to 5 on top.
	/// </summary>
	private const float MIN_GEYSER_SCALE_Y = 110.0f;
	private const float MIN_GEYSER_SCALE_X = 26f;
	private const float TOP_RATIO_TO_SHAFT = 1f;
	private const float VELVEVIO_ROTATION_SPEED = 140.0f;
	/// <summary>
	/// The player must get this far past a collision height before the collider is restored or a
	/// touch can reverse the geyser.
	/// </summary>
	private const float COLLISION_BUFFER = 25f;
	private const float AMPLITUDE_Y = 5f;
	private const float OMEGA_Y = 5f;
	private const float EASETYPE_ENDING_SPEED = 700f;
	private const float EASETYPE_START_SPEED = 280f;
	private const float EASETYPE_SPEED = 5f;
	
	private worlds_common_script_audio_manager.channel_properties channle_properties = new worlds_common_script_audio_manager.channel_properties();
	public AudioClip m_audio_clip;
	public Transform m_geyser_shaft;
	public Transform m_geyser_top;
	public Transform m_geyser_cap;
	private bool m_direction_is_up;
	private bool m_player_is_attached;
	private bool m_allow_movement;
	private bool m_should_return_to_idle;
	private bool m_is_on_screen;
	private bool m_should_animate;
	/// <summary>
	/// Seconds of enabled Update; drives the bob phase, the rider spin and the acceleration.
	/// </summary>
	private float m_delta_time;
	private float m_last_collision_position;
	private float m_current_geysey_speed;
	private Transform m_player_transform;
	private Collider m_collided_with;
	/// <summary>
	/// cap_is_rendered walks every slot, so the folders are expected to supply 7 and 8 children.
	/// </summary>
	private Transform[] m_cap_highlights = new Transform[7];
	private Transform[] m_shaft_highlights = new Transform[8];
	private Transform m_shaft_highlight_folder;
	
	public world_3_common_script_geyser()
	{
	}
	
	private void Awake()
	{
		this.m_shaft_highlight_folder = this.m_geyser_shaft.parent.FindChild("shaft_highlights");
		int childCount = this.m_shaft_highlight_folder.childCount;
		for (int i = 0; i < childCount; i++)
		{
			this.m_shaft_highlights[i] = this.m_shaft_highlight_folder.GetChild(i);
		}
		Transform transform = this.m_geyser_cap.FindChild("cap_highlights");
		int childCount2 = transform.childCount;
		for (int j = 0; j < childCount2; j++)
		{
			this.m_cap_highlights[j] = transform.GetChild(j);
		}
	}
	
	private void Start()
	{
		if (base.GetComponent<sound_player>().using_sound)
		{
			base.GetComponent<sound_player>().load(new sound_player.call_back_delegate(this.load_complete));
		}
		else
		{
			this.channle_properties.audio_clip = this.m_audio_clip;
		}
		this.channle_properties.is_loop = true;
		this.channle_properties.single_channel = true;
		this.m_geyser_shaft.localScale = new Vector3(26f, 110.0f, 0.0f);
		this.m_geyser_top.localPosition = new Vector3(0.0f, this.m_geyser_shaft.localScale.y * 1f, 0.0f);
		// Update stays off until cap_is_rendered enables it.
		base.enabled = false;
	}
	
	public void load_complete()
	{
		this.m_audio_clip = base.GetComponent<sound_player>().get_audio_clip();
		this.channle_properties.audio_clip = this.m_audio_clip;
	}
	
	private void shaft_highlight_completion(int i)
	{
		float num = UnityEngine.Random.Range(0.6f, 1f);
		// The spawn point is set in folder space, then the highlight moves under the cap, keeping
		// its world position, so the tween runs toward the cap's local y of 0.
		this.m_shaft_highlights[i].parent = this.m_shaft_highlight_folder;
		this.m_shaft_highlights[i].localPosition = new Vector3(UnityEngine.Random.Range(-10f, 10f), UnityEngine.Random.Range(0f, 15f), 0.5f);
		this.m_shaft_highlights[i].parent = this.m_geyser_cap;
		this.m_shaft_highlights[i].renderer.material.color = new Color(1f, 1f, 1f, UnityEngine.Random.Range(0.2f, 1f));
		this.m_shaft_highlights[i].localScale = new Vector3(num, num, 1f);
		// Each completion restarts this method, so the loop runs until m_should_animate is
		// cleared; the last tween still finishes and resets its highlight.
		if (this.m_should_animate)
		{
			Go.to(this.m_shaft_highlights[i], UnityEngine.Random.Range(0.5f, 1f), new GoTweenConfig().localPosition(new Vector3(this.m_shaft_highlights[i].localPosition.x, 0f, this.m_shaft_highlights[i].localPosition.z)).onComplete(delegate(AbstractGoTween c)
			{
				this.shaft_highlight_completion(i);
			}));
		}
	}
	
	private void cap_highlight_completion(int i)
	{
		float num = UnityEngine.Random.Range(0.6f, 1f);
		this.m_cap_highlights[i].localPosition = new Vector3(UnityEngine.Random.Range(-49f, 51f), 0f, 0.5f);
		this.m_cap_highlights[i].renderer.material.color = Color.white;
		this.m_cap_highlights[i].localScale = new Vector3(num, num, 1f);
		if (this.m_should_animate)
		{
			// The target is relative, so the highlight drifts up to 24 sideways and 20 to 94 down
			// while fading to zero alpha.
			Go.to(this.m_cap_highlights[i], UnityEngine.Random.Range(0.5f, 0.85f), new GoTweenConfig().localPosition(new Vector3(UnityEngine.Random.Range(-24f, 24f), UnityEngine.Random.Range(-20f, -94f), 0f), true).materialColor(new Color(1f, 1f, 1f, 0f), GoMaterialColorType.Color, false).onComplete(delegate(AbstractGoTween c)
			{
				this.cap_highlight_completion(i);
			}));
		}
	}
	
	private void Update()
	{
		this.m_delta_time += Time.deltaTime;
		if (!Application.isLoadingLevel && game_manager.is_initialized)
		{
			this.m_is_on_screen = game_manager.world_audio_script.update_on_screen_only_sound(this.m_geyser_cap.position, this.channle_properties, this.m_is_on_screen, 0f);
		}
		// When attached but stopped, and not returning to idle, the geyser bobs.
		if (this.m_player_is_attached && this.m_allow_movement)
		{
			this.move_geyser();
		}
		else if (this.m_should_return_to_idle)
		{
			this.move_geyser();
		}
		else
		{
			this.bob_geysor();
		}
		if (this.m_player_is_attached && this.m_player_transform != null)
		{
			// The angle is absolute and comes from elapsed time, so the rider spins at 140 degrees
			// per second.
			this.m_player_transform.eulerAngles = new Vector3(0f, 0f, 140.0f * this.m_delta_time);
		}
	}
	
	private void move_geyser()
	{
		if (this.m_current_geysey_speed < 700f)
		{
			// Speed grows by |2 sin(0.3 t)| per frame; near t = 5 s that is about 2, so going from
			// 280 to 700 takes about 210 frames.
			this.m_current_geysey_speed += Mathf.Abs(2f * Mathf.Sin(0.3f * this.m_delta_time));
		}
		float num = this.m_geyser_shaft.localScale.y + this.m_current_geysey_speed * Time.deltaTime * ((!this.m_direction_is_up) ? -1f : 1f);
		this.m_geyser_shaft.localScale = new Vector3(26f, num, 0f);
		this.m_geyser_top.localPosition = new Vector3(0f, this.m_geyser_shaft.localScale.y * 1f, 0f);
		// The collider is re-armed once the player passes 25 beyond the hit height; for example,
		// after a hit at y 500 that reversed downward, this happens below 475.
		if ((this.m_direction_is_up && this.m_last_collision_position + 25f < this.m_player_transform.position.y) || (!this.m_direction_is_up && this.m_last_collision_position - 25f > this.m_player_transform.position.y))
		{
			if (this.m_collided_with != null)
			{
				this.m_collided_with.enabled = true;
				this.m_collided_with = null;
			}
			this.m_last_collision_position = float.PositiveInfinity;
		}
		// Reaching rest height halts movement even while attached; a return to idle also parks the
		// component and highlights if the cap is off screen.
		if (this.m_geyser_shaft.localScale.y <= 110.0f)
		{
			this.m_last_collision_position = float.PositiveInfinity;
			this.m_allow_movement = false;
			if (this.m_should_return_to_idle)
			{
				if (!this.m_geyser_cap.renderer.isVisible)
				{
					base.enabled = false;
					this.m_should_animate = false;
				}
				this.m_should_return_to_idle = false;
			}
		}
	}
	
	private void bob_geysor()
	{
		// Height pulses between 110 and 115, once every π/5 (about 0.63) seconds.
		float num = Mathf.Abs(5f * Mathf.Sin(5f * this.m_delta_time));
		this.m_geyser_shaft.localScale = new Vector3(26f, 110.0f + num, 0f);
		this.m_geyser_top.localPosition = new Vector3(0f, this.m_geyser_shaft.localScale.y * 1f, 0f);
	}
	
	public void cap_is_rendered()
	{
		base.enabled = true;
		this.m_should_animate = true;
		int num = 0;
		while (num < this.m_cap_highlights.Length)
		{
			this.cap_highlight_completion(num);
			num++;
		}
		int num2 = 0;
		while (num2 < this.m_shaft_highlights.Length)
		{
			this.shaft_highlight_completion(num2);
			num2++;
		}
	}
	
	public void handle_touch_event()
	{
		// With no pending collision the bound is infinite, so any touch reverses; after a hit at
		// 500, the player must be below 475.
		if (this.m_player_transform.position.y < this.m_last_collision_position - 25f)
		{
			game_manager.current_level_manager.camera_script.force_lock_camera(false);
			game_manager.current_level_manager.camera_script.set_damp_times(1f);
			this.m_direction_is_up = !this.m_direction_is_up;
			this.m_allow_movement = true;
			this.m_current_geysey_speed = 280f;
		}
	}
	
	public void player_collided_with_object(Collider collider_info)
	{
		// Ignored while a collision is pending, so each obstacle reverses the geyser only once.
		if (this.m_last_collision_position == float.PositiveInfinity)
		{
			this.m_collided_with = collider_info;
			this.m_collided_with.enabled = false;
			this.m_direction_is_up = !this.m_direction_is_up;
			this.m_last_collision_position = this.m_player_transform.position.y;
			this.m_current_geysey_speed = 280f;
		}
	}
	
	public void on_player_attached(Transform player)
	{
		this.m_direction_is_up = false;
		this.m_player_is_attached = true;
		this.m_player_transform = player;
		this.m_last_collision_position = float.PositiveInfinity;
		this.m_allow_movement = true;
		game_manager.current_level_manager.camera_script.set_damp_times(0f);
	}
	
	public void on_player_detach()
	{
		this.m_player_is_attached = false;
		// At or below rest height, bobbing resumes directly.
		if (this.m_geyser_shaft.localScale.y > 110.0f)
		{
			this.m_should_return_to_idle = true;
			this.m_direction_is_up = false;
		}
	}
}
