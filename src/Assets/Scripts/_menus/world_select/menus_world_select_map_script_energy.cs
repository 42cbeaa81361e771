/*
 * Shows a three-step energy bar on the world-select map, with a mm:ss countdown to the next refill
 * based on the server clock. Start counts any pending use, draws the bar and, if energy is not
 * full, asks the server for the date. The callback stores the offset between server and local time
 * so Update can keep counting on the local clock. game_manager.energy counts spent units, and
 * last_energy_date marks the start of the current 20-minute interval; update_energy restores units
 * once intervals pass.
 */
using UnityEngine;

public class menus_world_select_map_script_energy : MonoBehaviour
{
    public tk2dTextMesh m_time_text;
    public tk2dSprite m_energy_bar;

    private int m_current_energy;
    /// <summary>
    /// Indexed by available energy, 0 to 3, so index 3 is a full bar.
    /// </summary>
    private string[] ENERGY_SPRITES = new string[]{ "life_bar_empty", "life_bar_red", "life_bar_yellow", "life_bar_green" };

    private System.DateTime m_server_time;
    private System.TimeSpan m_time_difference;
    private System.DateTime m_displayed_time;
    private int m_minutes_per_energy;

    private void Start()
    {
        // A flagged use is counted here, before the bar is drawn; the flag itself is cleared later
        // in server_date_callback.
        if (game_manager.energy_just_used)
        {
            game_manager.energy += 1;
            game_manager.save_user_data();
        }

        m_minutes_per_energy = 20;

        // Spent units become available units, so 1 spent gives index 2.
        m_current_energy = 3 - game_manager.energy;

        // no time left
        m_time_text.text = "00:00";
        m_time_text.Commit();

        m_energy_bar.SetSprite(ENERGY_SPRITES[m_current_energy]);

        // MinValue marks the server date as not yet received, which keeps Update idle until the
        // callback runs.
        m_server_time = System.DateTime.MinValue;
        if (m_current_energy < 3)
            game_db.instance.get_date_from_server(server_date_callback);
    }

    private void Update()
    {
        if (m_current_energy < 3 && m_server_time != System.DateTime.MinValue)
        {
            System.DateTime time_of_last_energy = System.DateTime.Parse(game_manager.last_energy_date);
            // Local clock shifted by the stored server offset, so the countdown follows server
            // time without further requests.
            System.DateTime time_current = System.DateTime.Now.Add(m_time_difference);
            
            System.DateTime time_lapsed = new System.DateTime(time_current.Subtract(time_of_last_energy).Ticks);
            // Time left until the next refill is 20 minutes minus elapsed, e.g. 7m30s elapsed
            // gives 12m30s; it turns negative once a refill is due.
            System.TimeSpan result = (new System.DateTime().AddMinutes(m_minutes_per_energy).Subtract(time_lapsed));

            if (result.Ticks < 0)
            {
                update_energy(result);
            }
            else
            {
                time_lapsed = new System.DateTime(new System.DateTime().AddMinutes(m_minutes_per_energy).Subtract(time_lapsed).Ticks);

                // Redraws only when the shown minute or second changes, not every frame.
                if (time_lapsed.Minute != m_displayed_time.Minute ||
                    time_lapsed.Second != m_displayed_time.Second)
                {
                    m_displayed_time = time_lapsed;
                    m_time_text.text = time_lapsed.ToString("mm:ss");
                    m_time_text.Commit();
                }
            }
        }
    }

    private void server_date_callback(System.DateTime time)
    {
        m_server_time = time;
        // A MinValue reply falls back to the local clock.
        if (m_server_time == System.DateTime.MinValue)
        {
            m_server_time = System.DateTime.Now;
        }

        // check if an energy was just used 
        if (game_manager.energy_just_used)
        {
            // time is only set the first time when the 
            // energy is removed, not on successive times
            if (m_current_energy == 2)
            {
                game_manager.last_energy_date = m_server_time.ToString();
            }
            
            game_manager.energy_just_used = false;
            game_manager.save_user_data();
        }

        // With no interval start stored, one spent unit is given back; if the bar is still not
        // full, a new interval starts at the server time.
        if (string.IsNullOrEmpty(game_manager.last_energy_date))
        {
            game_manager.energy -= 1;

            m_current_energy = 3 - game_manager.energy;
            m_energy_bar.SetSprite(ENERGY_SPRITES[m_current_energy]);

            if (m_current_energy < 3)
            {
                game_manager.last_energy_date = m_server_time.ToString();
                game_manager.save_user_data();
            }
        }

        // time taken since the last energy was deducted
        System.DateTime time_of_last_energy = System.DateTime.Parse(game_manager.last_energy_date);
        System.DateTime time_current = m_server_time;

        // Server minus local time, later added to DateTime.Now in Update and update_energy.
        m_time_difference = m_server_time.Subtract(System.DateTime.Now);
        
        debug_velvevio.log( "TIME " + time_current.ToString() + " - " + time_of_last_energy.ToString() + " = " + time_current.Subtract(time_of_last_energy).ToString() );
        
        System.DateTime time_lapsed = new System.DateTime(time_current.Subtract(time_of_last_energy).Ticks);
        System.TimeSpan result = (new System.DateTime().AddMinutes(m_minutes_per_energy).Subtract(time_lapsed));
        
        // Same check as in Update, run once on arrival so the text is right before the next frame.
        if (result.Ticks < 0)
        {
            update_energy(result);
        }
        else
        {
            time_lapsed = new System.DateTime( new System.DateTime().AddMinutes(m_minutes_per_energy).Subtract(time_lapsed).Ticks);

            m_time_text.text = time_lapsed.ToString("mm:ss");
            m_displayed_time = time_lapsed;
        }
        
        m_time_text.Commit();
    }

    private void update_energy(System.TimeSpan time_remaining)
    {
        // time_remaining arrives zero or negative, meaning overdue. Each pass restores one unit
        // and adds one interval: 45 minutes elapsed gives -25, then -5, then 15, so two units
        // return and 15:00 is shown.
        do
        {
            game_manager.energy -= 1;
            m_current_energy = 3 - game_manager.energy;
            m_energy_bar.SetSprite(ENERGY_SPRITES[m_current_energy]);

            time_remaining = time_remaining.Add(System.TimeSpan.FromMinutes(m_minutes_per_energy));

        } while (m_current_energy < 3 && time_remaining.Ticks <= 0);

        if (m_current_energy < 3)
        {
            System.DateTime new_time = new System.DateTime(time_remaining.Ticks);
            m_displayed_time = new_time;
            m_time_text.text = new_time.ToString("mm:ss");
            m_time_text.Commit();

            // Backdates the interval start so the next refill falls after time_remaining; in the
            // example above it is now + 15 - 20 minutes, i.e. 5 minutes ago.
            game_manager.last_energy_date = System.DateTime.Now.Add(m_time_difference).Add(time_remaining).AddMinutes(-m_minutes_per_energy).ToString();
            game_manager.save_user_data();
        }
        else
        {
            m_time_text.text = "00:00";
            m_time_text.Commit();

            // An empty date means no interval is running.
            game_manager.last_energy_date = string.Empty;
            game_manager.save_user_data();
        }

        // Any open energy dialog is closed after a refill.
        menus_common_script_energy_dialog energy_dialog = (menus_common_script_energy_dialog)FindObjectOfType(typeof(menus_common_script_energy_dialog));
        if (energy_dialog != null)
        {
            energy_dialog.close();
        }
    }

    /// <summary>
    /// Fills the bar at once: 0 spent, no interval date, saved.
    /// </summary>
    public void reset_energy()
    {
        m_time_text.text = "00:00";
        m_time_text.Commit();

        m_current_energy = 3;
        m_energy_bar.SetSprite(ENERGY_SPRITES[m_current_energy]);
        game_manager.energy = 0;
        game_manager.last_energy_date = string.Empty;
        game_manager.save_user_data();
    }
}
