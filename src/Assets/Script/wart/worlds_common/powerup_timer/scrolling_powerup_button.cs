/*
 * Drives one powerup button in the level HUD: it keeps the owned count on a text mesh, swaps
 * between the owned pill and the add-more pill, and counts the shown number up one step at a time
 * when more are added. Callers set the type with set_powerup_type, the count with
 * set_owned_amount, add_to_owned or remove_one_from_owned, and start a timer with
 * start_timed_powerup. Each frame Update reads shared level state (pause menu, player death, level
 * ending, cannon autofire) and the powerup's static active flag to enable, disable or dim the
 * button. m_should_be_enabled remembers the wanted state, so pausing can turn the button off and
 * later restore it.
 */
using UnityEngine;

public class worlds_common_script_scrolling_powerup_button : MonoBehaviour
{
	#region constants

	private const float PILL_HALF_SIZE = 11.0f;

	/// <summary>
	/// Seconds between each +1 step while the shown count catches up with the owned count.
	/// </summary>
	private const float TIME_PER_NUMBER_TIC = 0.05f;

	#endregion

	#region list

	// add more
	public GameObject m_add_more_pill;

	// normal button
	public GameObject m_owned_pill;
	public tk2dTextMesh m_owned_number_text;
	public GameObject m_powerup_timer;
	
	#endregion
	
	#region transform variables
	
	// the transform reference
	private Transform m_transform;
	
	#endregion

	#region member variables

	/// <summary>
	/// Real count owned; m_number_shown lags behind it while the count-up runs.
	/// </summary>
	private int m_number_owned;

	private int m_number_shown;
	private float m_timer;

	/// <summary>
	/// Set while this button's timed powerup runs; Update clears it when the powerup's flag drops,
	/// the player dies or the level ends.
	/// </summary>
	private bool m_timed_powerup_active;

	// paused
	private bool m_paused;

	// powerup
	private game_data_manager.power_ups m_powerup_type = game_data_manager.power_ups.INVALID;

	// buttons
	private tk2dButton m_button_script;
	private tk2dSprite m_add_more_pill_script;
	private tk2dSprite m_power_up_sprite;

	#endregion

	public void set_powerup_type(game_data_manager.power_ups powerup)
	{
		m_powerup_type = powerup;
	}
	
	/// <summary>
	/// Sets the button's enabled flag directly rather than calling disable_button, so the button
	/// sprite keeps its alpha and only a shown add-more pill is dimmed to 0.35. m_should_be_enabled
	/// is cleared so that leaving pause does not switch the button back on.
	/// </summary>
	public void start_timed_powerup(float time)
	{
		m_powerup_timer.SetActive(true);
		m_powerup_timer.GetComponentInChildren<worlds_common_script_powerup_timer>().set_time(time);

		m_timed_powerup_active = true;
		
		m_button_script.enabled = false;
		m_should_be_enabled = false;
		
		if(null != m_add_more_pill && m_add_more_pill.activeSelf)
		{
			m_add_more_pill_script.color = new Color(1.0f, 1.0f, 1.0f, 0.35f);
		}
	}
	
	public void set_owned_amount(int amount_to_set, bool enable_add_more_at_1 = false)
	{
		// A count of 0, or of 1 when enable_add_more_at_1 is set, only rewrites the text and
		// returns, leaving both counters and the pills as they were.
		if (0 == amount_to_set || (enable_add_more_at_1 && 1 == amount_to_set))
		{
			m_owned_number_text.text = amount_to_set.ToString();
			m_owned_number_text.Commit();
			
			return;
		}
		
		// Both counters get the same value, so Update has nothing to count up.
		m_number_owned = amount_to_set;
		m_number_shown = amount_to_set;
		
		m_owned_number_text.text = m_number_owned.ToString();
		m_owned_number_text.Commit();
		
		if(null != m_add_more_pill)
		{
			m_add_more_pill.SetActive(false);
		}
		
		m_owned_pill.SetActive(true);
	}

	public void add_to_owned(int amount_to_add)
	{
		// Starting from none, the text jumps straight to 1 and Update counts the rest: adding 3
		// shows 1 and reaches 3 after two ticks of 0.05 s.
		if(0 == m_number_owned)
		{
			m_number_shown = 1;
			m_owned_number_text.text = m_number_shown.ToString();
			m_owned_number_text.Commit();
		}

		m_number_owned += amount_to_add;
		
		// Resetting the timer makes the first +1 step wait a full tick.
		m_timer = TIME_PER_NUMBER_TIC;

		if(null != m_add_more_pill)
		{
			m_add_more_pill.SetActive(false);
		}
		
		m_owned_pill.SetActive(true);
	}
	
	public void remove_one_from_owned()
	{
		--m_number_owned;

		// Clamps at zero so extra calls cannot make the count negative.
		if(0 > m_number_owned)
		{
			m_number_owned = 0;
		}

		// At zero the add-more pill replaces the owned pill; otherwise the shown value snaps to
		// the owned value, cutting short any count-up in progress.
		if(0 == m_number_owned)
		{
			if(null != m_add_more_pill)
			{
				m_add_more_pill.SetActive(true);
			}

			m_owned_pill.SetActive(false);
		}
		else
		{
			m_number_shown = m_number_owned;
			
			m_owned_number_text.text = m_number_owned.ToString();
			m_owned_number_text.Commit();
		}
	}

	/// <summary>
	/// Dims the button sprite and a shown add-more pill to 0.35 alpha only when the button was
	/// enabled, so repeated calls change nothing more. Passing true leaves m_should_be_enabled as
	/// it was, which is how pausing turns the button off without losing the wanted state.
	/// </summary>
	public void disable_button(bool dont_update_enabled_state = false)
	{
		if (null == m_button_script)
		{
			return;
		}

		if (m_button_script.enabled)
		{
			if (m_power_up_sprite != null)
			{
				m_power_up_sprite.color = new Color(1.0f, 1.0f, 1.0f, 0.35f);
			}
			
			if (null != m_add_more_pill && m_add_more_pill.activeSelf)
			{
				m_add_more_pill_script.color = new Color(1.0f, 1.0f, 1.0f, 0.35f);
			}
		}
		
		m_button_script.enabled = false;

		if(!dont_update_enabled_state)
		{
			m_should_be_enabled = false;
		}
	}
	
	/// <summary>
	/// Mirror of disable_button: restores full alpha only when switching from disabled, and
	/// restores the add-more pill's alpha even when that pill is hidden.
	/// </summary>
	public void enable_button(bool dont_update_enabled_state = false)
	{
		if (null == m_button_script)
		{
			return;
		}

		if (!m_button_script.enabled)
		{
			if (m_power_up_sprite != null)
			{
				m_power_up_sprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			}
			
			if (null != m_add_more_pill)
			{
				m_add_more_pill_script.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			}
		}
		
		m_button_script.enabled = true;
		
		if(!dont_update_enabled_state)
		{
			m_should_be_enabled = true;
		}
	}

	/// <summary>
	/// Wanted enabled state, kept apart from the tk2dButton's own enabled flag so pause handling
	/// can restore it.
	/// </summary>
	private bool m_should_be_enabled = true;

	private void Awake()
	{
		// cache variables
		m_transform = transform;
		m_button_script = GetComponent<tk2dButton>();
		m_power_up_sprite = GetComponent<tk2dSprite>();

		if (null != m_add_more_pill)
		{
			m_add_more_pill_script = m_add_more_pill.GetComponent<tk2dSprite>();
		}
	}

	private void Update()
	{
		// pausing
		if (!m_paused)
		{
			// Pause or death freezes the button. On death a running timed powerup is dropped
			// first, and its enable_button call sets m_should_be_enabled to true; the button is
			// then disabled with that wanted state kept.
			if (game_manager.current_level_manager.pause_menu_script.m_paused || worlds_common_player.player_state.DEAD == game_manager.current_level_manager.player_script.get_player_state())
			{
				if(worlds_common_player.player_state.DEAD == game_manager.current_level_manager.player_script.get_player_state() && m_timed_powerup_active)
				{
					m_timed_powerup_active = false;
					m_powerup_timer.SetActive(false);
					enable_button();
				}

				m_paused = true;
				disable_button(true);
				return;
			}
		}
		else
		{
			// Unpausing waits until neither condition holds, and the frame that unpauses still
			// returns, so the rest of Update resumes one frame later.
			if (!game_manager.current_level_manager.pause_menu_script.m_paused && worlds_common_player.player_state.DEAD != game_manager.current_level_manager.player_script.get_player_state())
			{
				m_paused = false;

				if(m_should_be_enabled)
				{
					enable_button(true);
				}
			}

			return;
		}

		// lerp grabbing more button text
		if (m_number_shown < m_number_owned)
		{
			// One step per tick: going from 2 shown to 5 owned takes three ticks, about 0.15 s.
			m_timer -= Time.deltaTime;
			if(m_timer <= 0.0f)
			{
				++m_number_shown;
				
				m_owned_number_text.text = m_number_shown.ToString();
				m_owned_number_text.Commit();
				
				m_timer = TIME_PER_NUMBER_TIC;
			}
		}

		// stop powerups from being enabled if the kahn level is already ending
		if (game_manager.current_level_manager.khan_level_ending_script.has_event_started)
		{
			// Once the level-ending event has started, a running timer is paused but left visible,
			// and the button is disabled every frame from then on.
			if (m_timed_powerup_active)
			{
				m_timed_powerup_active = false;
				m_powerup_timer.GetComponent<worlds_common_script_powerup_timer>().is_paused = true;
			}

			disable_button();
			return;
		}

		// check for disabling a timed powerup
		if (m_timed_powerup_active && !powerup_currently_active())
		{
			// The powerup's flag has dropped, so the timer is hidden, the button is enabled again
			// and a single punch tween scales it by 1.05 over 0.5 s.
			m_timed_powerup_active = false;
			m_powerup_timer.SetActive(false);

			// enable the correct button pill
			enable_button();

			GoTweenConfig end_tween = new GoTweenConfig().setEaseType(GoEaseType.Punch).scale(1.05f).setIterations(1, GoLoopType.PingPong);
						
			Go.to(m_transform, 0.5f, end_tween);
		}

		// auto-disable and -enable the powerup buttons based off of autofire state of the cannon and if they
		// own that powerup or not
		if (!m_timed_powerup_active)
		{
			// Without a type set, the button is never toggled here.
			if (game_data_manager.power_ups.INVALID == m_powerup_type)
			{
				return;
			}
			
			// A button that should be enabled but is currently off is left as it is by this check.
			if (m_should_be_enabled && null != m_button_script && !m_button_script.enabled)
			{
				return;
			}

			// Enabled when none are owned, or when the player's attached cannon has neither
			// m_Autofire nor m_force_autotarget_off set; otherwise it is disabled, which also
			// clears m_should_be_enabled.
			if (0 == m_number_owned || (game_manager.current_level_manager.player_script.attached_cannon && !game_manager.current_level_manager.player_script.attached_cannon.m_Autofire && !game_manager.current_level_manager.player_script.attached_cannon.m_force_autotarget_off))
			{
				if (null != m_button_script && !m_button_script.enabled)
				{
					enable_button();
				}
			}
			else if (null != m_button_script && m_button_script.enabled)
			{
				disable_button();
			}
		}
	}

	/// <summary>
	/// Reads the static sm_active flag of the matching powerup script. Any other type, INVALID
	/// included, returns false, so Update ends a timed powerup of such a type at its next check.
	/// </summary>
	public bool powerup_currently_active()
	{
		switch (m_powerup_type)
		{
		case game_data_manager.power_ups.LIFE:
			return worlds_common_script_powerup_life.sm_active;

		case game_data_manager.power_ups.MAGNET:
			return worlds_common_script_powerup_magnet.sm_active;
			
		case game_data_manager.power_ups.AUTO_PILOT:
			return worlds_common_auto_pilot.sm_active;
			
		case game_data_manager.power_ups.BOMB:
			return worlds_common_script_powerup_bomb.sm_active;

		case game_data_manager.power_ups.DISCO:
			return worlds_common_script_powerup_disco.sm_active;
			
		default:
			return false;
		}
	}
}
