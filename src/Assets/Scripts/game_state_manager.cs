using UnityEngine;

public class game_state_manager
{
	public enum game_state
	{
		INVALID = -1,
		UI,
		GAMEPLAY,
		PAUSED,
		CHARACTER_INTRO,
		INACTIVE,
		CUTSCENE,

        // These should be conceptualized as gameplay actually
		LEVEL_BEGIN = CUTSCENE,
		LEVEL_END = CUTSCENE,
		PLAYER_DEATH = CUTSCENE
    }

	private game_state m_state;
    private game_state m_previous_state;	// need this just in case a script freaks out and doesn't set the state correctly; no way to return to a state in the stack by this method

    public game_state_manager()
    {
        m_state         = game_state.INVALID;
        m_previous_state = game_state.INVALID;
    }

    public void set_state(game_state new_state)
    {
		if (m_state != new_state)
		{
			m_previous_state = m_state;
	        m_state = new_state;
            if (m_state != game_state.PAUSED)
            {
                flurry_timer.paused = false;
            }
            else
            {
                flurry_timer.paused = true;
            }
        }
    }

    public game_state get_state()
    {
		return (m_state);
    }

    public game_state get_previous_state()
    {
		return (m_previous_state);
    }
}
