/*
 * Shows how many lives or units of one power-up the player owns, as a number inside a three-piece
 * pill whose center stretches with the digit count; a press empties that stock. set_owned_amount
 * jumps the display straight to a value. add_to_owned raises the target, and Update then counts
 * the shown value up by one every 0.05 s until it matches. Start and reset_number read the count
 * from game_manager.
 */
using UnityEngine;

public class menus_cheat_script_powerup_button : MonoBehaviour 
{
	
	public tk2dTextMesh 			m_owned_number_text;
	public Transform 				m_owned_pill_left;
	public Transform 				m_owned_pill_center;
	public Transform 				m_owned_pill_right;
	public game_data_manager.power_ups		m_powerup;
	
	/// <summary>
	/// Center half-width by text length minus one, so one to four characters are covered: "7" gives
	/// 2, "42" gives 12, "1000" gives 24.
	/// </summary>
	private readonly float[] CENTER_SIZE_DIGIT = new float[]{2, 12, 18, 24};
	private const float PILL_HALF_SIZE = 11;
	
	/// <summary>
	/// m_number_owned is the real count; m_number_shown trails it while Update ticks upward.
	/// </summary>
	private int m_number_owned;
	private int m_number_shown;

	private const float TIME_PER_NUMBER_TIC = 0.05f;
	private float m_timer;

	public void set_owned_amount(int amount_to_set)
	{
		// Set the text
		m_number_owned = amount_to_set;
		m_number_shown = amount_to_set;
		m_owned_number_text.text = m_number_owned.ToString();
		m_owned_number_text.Commit();
		
		set_pill_size();
	}

	public void add_to_owned(int amount_to_add)
	{
		// Starting from zero, the first unit is shown at once. Example: owned 0, adding 3 shows 1
		// now, then Update shows 2 and 3 at 0.05 s steps.
		if(m_number_owned == 0)
		{
			m_number_shown = 1;
			m_owned_number_text.text = m_number_shown.ToString();
			m_owned_number_text.Commit();
			
			set_pill_size();
		}
		
		m_number_owned += amount_to_add;
		// Restarting the timer makes the next tick wait a full step.
		m_timer = TIME_PER_NUMBER_TIC;
	}

	public void remove_one_from_owned(bool enable_add_more_at_1 = false)
	{
		// Drops the display straight to the new value, with no tick animation and no call to
		// set_pill_size.
		m_number_owned--;
		m_number_shown = m_number_owned;
		m_owned_number_text.text = m_number_owned.ToString();
		m_owned_number_text.Commit();
	}
	
	public void reset_number()
	{
		int amount_to_set = 0;
		
		// Set the text
		if(m_powerup == game_data_manager.power_ups.LIFE)
		{
			amount_to_set = game_manager.get_lives();
		}
		else
		{
			amount_to_set = game_manager.get_num_power_ups_remaining(m_powerup);
		}
		
		set_owned_amount(amount_to_set);
	}
	
	void Start () 
	{
		int amount_to_set = 0;
		
		// Set the text
		if(m_powerup == game_data_manager.power_ups.LIFE)
		{
			amount_to_set = game_manager.get_lives();
		}
		else
		{
			amount_to_set = game_manager.get_num_power_ups_remaining(m_powerup);
		}
	
		set_owned_amount(amount_to_set);
		
		this.GetComponent<tk2dButton>().ButtonPressedEvent += handle_pressed_event;
	}
	
	void Update()
	{
		if(m_number_shown < m_number_owned)
		{
			m_timer -= Time.deltaTime;
			if(m_timer <= 0)
			{
				m_number_shown++;
				m_owned_number_text.text = m_number_shown.ToString();
				m_owned_number_text.Commit();
				
				set_pill_size();
				
				m_timer = TIME_PER_NUMBER_TIC;
			}
		}
	}

	void set_pill_size()
	{
		// The text length picks the size, so the display must already hold the new number when
		// this runs.
		int index = m_owned_number_text.text.Length -1;

		float center_size = CENTER_SIZE_DIGIT[index];
		
		m_owned_pill_center.localScale = new Vector3(center_size * 2, 1, 1);
		
		// The pill is anchored on the right piece and grows leftward. Example with right piece at
		// x = R and two digits: the center scales to 24 and sits at R − 11 − 24, the text at that
		// + 12, and the left cap at that − 11.
		m_owned_pill_center.localPosition = new Vector3(m_owned_pill_right.localPosition.x - PILL_HALF_SIZE - (center_size * 2), m_owned_pill_center.localPosition.y , m_owned_pill_center.localPosition.z);
		
		m_owned_number_text.transform.localPosition = new Vector3(m_owned_pill_center.localPosition.x + center_size, m_owned_number_text.transform.localPosition.y , m_owned_number_text.transform.localPosition.z);
		
		m_owned_pill_left.localPosition = new Vector3(m_owned_pill_center.localPosition.x - PILL_HALF_SIZE, m_owned_pill_left.localPosition.y, m_owned_pill_left.localPosition.z);
	}
	
	void handle_pressed_event(tk2dButton source)
    {
		int amount_to_set = 0;
		
		if(m_powerup == game_data_manager.power_ups.LIFE)
		{
			debug_velvevio.log("lives before : " + game_manager.get_lives());
			debug_velvevio.log("set lives : 1");
			// Lives are set to exactly 1, not zero.
			game_manager.set_lives(1);
			debug_velvevio.log("lives after : " + game_manager.get_lives());
			amount_to_set = game_manager.get_lives();
		}
		else
		{
			int remaining = game_manager.get_num_power_ups_remaining(m_powerup);
			// Spends one unit per call, then rereads the count from game_manager instead of
			// assuming it is zero.
			for(int i = 0; i < remaining; i++)
				game_manager.power_up_used(m_powerup);
			
			amount_to_set = game_manager.get_num_power_ups_remaining(m_powerup);
		}
		
		set_owned_amount(amount_to_set);
	}
}
