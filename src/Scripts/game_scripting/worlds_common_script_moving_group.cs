using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Script that handles the move behaviors.
/// </summary>
public class worlds_common_script_moving_group : MonoBehaviour
{
    /// <summary>
    /// True while a behavior is playing; start_behavior only plays the next behavior when this is
    /// false.
    /// </summary>
    [HideInInspector] public bool m_is_tweening = false;
    public bool m_is_return_on_end = false;
    public bool m_is_wait_for_player_attachment = false;
    public bool m_is_play_only_once = false;

    /// <summary>
    /// Index of the behavior play_next will play next. It has already moved past the one in
    /// progress, by one step in the current direction.
    /// </summary>
    private int m_index = 0;
    private Vector3 m_starting_rotation;
    private Vector3 m_starting_position;
    private bool m_is_returning;
    private bool m_is_paused = false;
    private bool m_is_initialized = false;

    private bool m_is_resetting;
    private List<worlds_common_script_moving_behavior> m_tween_configs;

    // Properties
    public bool is_paused
    {
        get { return m_is_paused; }
    }

    public bool is_resetting
    {
        get { return m_is_resetting; }
    }

    // Start is called just before any of the Update methods is called the first time.
    private void Start()
    {
        m_starting_rotation = transform.eulerAngles;
        m_starting_position = transform.position;

        // Gather all the behaviors.
        m_tween_configs = new List<worlds_common_script_moving_behavior>();
        // The "behaviors" child must exist. Its children must be named behavior_1 to behavior_N,
        // one per child, and the list follows that number rather than sibling order.
        var behavior_configs = transform.FindChild("behaviors").transform;
        for (int index = 0; index < behavior_configs.childCount; ++index)
        {
            m_tween_configs.Add(behavior_configs.FindChild(string.Format("behavior_{0}", index + 1)).GetComponent<worlds_common_script_moving_behavior>());
        }

        init_behaviors();
    }

    // This method will pause the moving behavior
    // If this is in the middle of a move, it will not stop in the middle,
    // it will stop when it reaches its destination.
    public void pause_behavior()
    {
        // Resuming only happens through start_behavior, which calls unpause_behavior while this
        // flag is set.
        m_is_paused = true;
        m_is_tweening = false;
        for (int index = 0; index < m_tween_configs.Count; ++index)
        {
            if (m_tween_configs[index] != null)
            {
                m_tween_configs[index].pause();
            }
        }
    }

    // This method will unpause pause the moving behavior
    private void unpause_behavior()
    {
        m_is_paused = false;
        m_is_tweening = true;
        
        // if it is resetting
        if (m_is_resetting)
        {
            // After a reset, play restarts from behavior 0 going forward, and m_index advances the
            // same way play_next would. With a single behavior, m_index stays 0 and return_on_end
            // switches straight to returning.
            m_is_resetting = false;
            m_tween_configs[0].play_tween_foward();
            if (m_tween_configs.Count > 1)
            {
                m_index = 1;
            }
            else
            {
                m_index = 0;
                if (m_is_return_on_end)
                {
                    m_is_returning = true;
                }
            }
        }

        // if the list is more than one, we want to see which one the user paused on
        // and then pick it up from there
        else if (m_tween_configs.Count > 1)
        {
            if (!m_is_returning)
            {
                // if the previous behavior is in the queue
                if (m_tween_configs.Count > m_index - 1 && m_index - 1 >= 0)
                {
                    m_tween_configs[m_index - 1].unpause();
                }
                else
                {
                    m_tween_configs[m_index].unpause();
                }
            }
            else
            {
                // Returning, the paused behavior sits one step ahead of m_index. At the last index
                // m_index itself is resumed.
                if (m_tween_configs.Count > m_index + 1 && m_index + 1 >= 0)
                {
                    m_tween_configs[m_index + 1].unpause();
                }
                else
                {
                    m_tween_configs[m_index].unpause();
                }
            }
        }
        // otherwise just unpause
        else
        {
            m_tween_configs[m_index].unpause();
        }
    }

	// Reset back to initializers
	public void reset_behaviors()
	{
		// stop any behaviors
		pause_behavior();

        // reset itself to the starting position
        transform.position = m_starting_position;
        // Pausing first stops running tweens before the transform is moved back. m_is_resetting
        // makes the next start_behavior replay behavior 0 forward.
        transform.eulerAngles = m_starting_rotation;
        m_index = 0;
        m_is_returning = false;
        m_is_resetting = true;

        // get ready to start again
		m_tween_configs[0].go_to_start(true);

        // reset color
        m_tween_configs[0].color_update(Color.white);
    }

    // Initializes all the moving behaviors
    private void init_behaviors()
    {
        // Runs once, so each behavior is initialized only one time.
        if (!m_is_initialized)
        {
            for (int index = 0; index < m_tween_configs.Count; ++index)
            {
                m_tween_configs[index].initialize(this);
            }

            m_tween_configs[0].color_update(Color.white);
            m_is_initialized = true;
        }
    }

    // The callback for starting the next behavior on the queue.
    public void start_next_behavior()
    {
        m_is_tweening = false;
        // Clears m_is_tweening so start_behavior can play again. When waiting for player
        // attachment and the player is dead, the chain stops here until start_behavior is called
        // again.
        if (m_is_wait_for_player_attachment && game_manager.current_level_manager.player_script.get_player_state() == worlds_common_player.player_state.DEAD)
        {
            return;
        }
        start_behavior();
    }

    // See what the next behavior is and play it.
    private void play_next()
    {
        // let the script know it is playing an animation
        m_is_tweening = true;

        // tell the current one to play
        m_tween_configs[m_index].play(!m_is_returning);

        // setting up the next one to play
        if (m_is_returning)
        {
            --m_index;
        }
        else
        {
            ++m_index;
        }

        // see if we need to loop
        if (m_index >= m_tween_configs.Count)
        {
            if (m_is_return_on_end)
            {
                // Example with 3 behaviors: forward plays 0, 1, 2, then index 3 becomes 2
                // returning, so 2, 1, 0 play backward. At -1 it becomes 0 forward. Without
                // return_on_end it plays 0, 1, 2, 0, 1, and so on.
                m_index = m_tween_configs.Count - 1;
                m_is_returning = true;
            }
            else
            {
                m_index = 0;
            }
        }
        else if (m_index < 0)
        {
            m_is_returning = false;
            m_index = 0;
        }
    }

    // the public method to allow to start a new behavior in the queue
    // it will only play if the previous one has completed it's amount.
    public void start_behavior()
    {
        // if it is unpausing
        if (m_is_paused)
        {
            if (m_is_play_only_once)
            {
                // In play-only-once mode, nothing resumes or plays once the current behavior's
                // playCount reaches 1.
                if (m_tween_configs[m_index].playCount < 1)
                    unpause_behavior();
            }
            else
            {
                unpause_behavior();
            }
        }

        // if it is not playing the animation or is waiting for the player from being snatched
        // then play the next one
        else if (!m_is_tweening)
        {
            if (m_is_play_only_once)
            {
                if (m_tween_configs[m_index].playCount < 1)
                    play_next();
            }
            else
            {
                // delay auto pilots platforms
                if (worlds_common_auto_pilot.sm_active)
                {
                    // While auto pilot is active, this retries every 2 seconds instead of playing.
                    // The string must match this method's name.
                    Invoke("start_behavior", 2.0f);
                }
                else
                {
                    play_next();
                }
            }
        }
    }

    private void OnDestroy()
    {
        print("Moving group get destroyed " + name);
    }
}
