/*
 * Holds per-level progress records for a fixed array of 30 levels, along with the furthest world
 * and level the player has unlocked and a first-run flag. The constructor fills every slot with a
 * fresh record marked LOCKED, then unlocks slot 0. Every per-level getter, setter and counter
 * method first resolves a world and level pair to one record through
 * get_level_progression_info_for_level. It then reads or writes a single field of that record, so
 * all of them share that method's range checks and its fallback to slot 0.
 */
using UnityEngine;

// Stores level progression data, including high score and best time
public class game_progression_manager
{
    /// <summary>
    /// Size of the record array; every index that game_manager.get_level_index returns must be
    /// below this value for the lookup to find a record.
    /// </summary>
    static private int      ms_total_levels = 30;
    private bool            m_is_first_run;
    private game_manager.game_worlds m_highest_available_world;   // the petal is always first in each world; this variable stores the highest world in which the player can enter a petal
    /// <summary>
    /// One record per level, indexed by game_manager.get_level_index and created once in the
    /// constructor; since lookups hand back these same objects, a record held by a caller reflects
    /// later changes made through this class.
    /// </summary>
    private level_progression_info[] m_level_progression_info_array;

    public bool is_first_run
    {
        get
        {
            return (m_is_first_run);
        }
        set
        {
            m_is_first_run = value;
        }
    }

    /// <summary>
    /// Plain mutable record; a caller holding one from get_level_progression_info_for_level can
    /// change its fields directly, without going through the per-field setters.
    /// </summary>
    public class level_progression_info
    {
        public int          m_score;
        public int          m_total_coins;
        public int          m_coins_collected;
        public int          m_total_uniques;        // hidden items but not lily pads
        public int          m_uniques_collected;
        public int          m_lives_used;           // number of lives used to complete this level; the player may currently have lives but the number of lives is not stored
        public int          m_total_enemies;
        public int          m_enemies_killed;
        public int          m_best_score;
        public float        m_time_to_finish;
        /// <summary>
        /// Starts as INVALID, but the constructor overwrites it with LOCKED, or UNLOCKED for slot
        /// 0, before any caller can reach the record.
        /// </summary>
        public game_manager.game_ratings       m_rating    = game_manager.game_ratings.INVALID;
    }
    
    public game_manager.game_worlds highest_available_world
    {
        get
        {
            return (m_highest_available_world);
        }
        set
        {
            // The check compares enum numbers, so any value numbered from BAMBOO to SPACE passes;
            // anything else is dropped without a log and the previous world stays in place.
            if (value >= game_manager.game_worlds.BAMBOO && value <= game_manager.game_worlds.SPACE)
            {
                m_highest_available_world = value;
            }
        }
    }

    private game_manager.game_levels m_highest_available_level;   // the water stream is always first in each world; this variable stores the highest level in which the player can enter the next petal
    public game_manager.game_levels highest_available_level
    {
        get
        {
            return (m_highest_available_level);
        }
        set
        {
            // Out-of-range values are ignored silently, keeping the previously stored level.
            if (value >= game_manager.game_levels.ONE && value <= game_manager.game_levels.SIX)   // the highest level you can unlock is lily garden - the rest are hidden
            {
                m_highest_available_level = value;
            }
        }
    }

    // constructor
    public game_progression_manager()
    {
        // Starting state is a first run at the first level of the first world, with every record
        // built before any accessor can run.
        m_is_first_run              = true;
        m_highest_available_level   = game_manager.game_levels.ONE;
        m_highest_available_world   = game_manager.game_worlds.BAMBOO;
        m_level_progression_info_array = new level_progression_info[ms_total_levels];
        // A new array holds null entries, so each slot needs its own object before init_level_info
        // writes to it.
        for (int index = 0; index < ms_total_levels; ++index)
        {
            m_level_progression_info_array[index] = new level_progression_info();
            init_level_info(index);
        }
    }

    /// <summary>
    /// Resets one record to LOCKED with no lives used, leaving the other counters at their zero
    /// defaults. It also writes UNLOCKED into slot 0 on every call, so after the constructor's loop
    /// slot 0 is the only unlocked level, even though it was first set to LOCKED like the rest.
    /// </summary>
    void init_level_info(int level_index)
    {
        m_level_progression_info_array[level_index].m_lives_used    = 0;
        m_level_progression_info_array[level_index].m_rating        = game_manager.game_ratings.LOCKED;

        // the first level is always accessable
        m_level_progression_info_array[0].m_rating                  = game_manager.game_ratings.UNLOCKED;
    }

    /// <summary>
    /// Maps a world and level to its record through game_manager.get_level_index and returns the
    /// stored object itself. When the world is outside BAMBOO to SPACE, or the level is outside ONE
    /// to SIX, it logs an error and the index stays 0. For example, a level past SIX in any world
    /// reads or writes the first level's record.
    /// </summary>
    public level_progression_info get_level_progression_info_for_level(game_manager.game_worlds world, game_manager.game_levels level)
    {
        // Default index used when either range check fails.
        int level_index = 0;
        
        if (world >= game_manager.game_worlds.BAMBOO && world <= game_manager.game_worlds.SPACE)
        {
            if (level >= game_manager.game_levels.ONE && level <= game_manager.game_levels.SIX)
            {
                level_index = game_manager.get_level_index(world, level);
            }
            else
            {
                debug_velvevio.log("get_level_progression_info_for_level(): invalid level specified", true, true, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
            }
        }
        else
        {
            debug_velvevio.log("get_level_progression_info_for_level(): invalid level specified", true, true, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
        }

        // Logs the raw world, level and computed index as numbers when the index is not below the
        // array length, before the array is indexed.
        if (level_index >= m_level_progression_info_array.Length)
        {
            debug_velvevio.log("world " + (int)world + " level " + (int)level + " index " + level_index, false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
        }
        return (m_level_progression_info_array[level_index]);
    }

    public int get_score_for_level(game_manager.game_worlds world, game_manager.game_levels level)
    {
        // Like every accessor below, an invalid world or level resolves to slot 0 instead of
        // raising an error here.
        level_progression_info lpi = get_level_progression_info_for_level(world, level);
        return (lpi.m_score);
    }

    public void set_score_for_level(game_manager.game_worlds world, game_manager.game_levels level, int score)
    {
        level_progression_info lpi = get_level_progression_info_for_level(world, level);
        lpi.m_score = score;
    }

    public int get_total_coins_for_level(game_manager.game_worlds world, game_manager.game_levels level)
    {
        level_progression_info lpi = get_level_progression_info_for_level(world, level);
        return (lpi.m_total_coins);
    }

    public void set_total_coins_for_level(game_manager.game_worlds world, game_manager.game_levels level, int total_coins)
    {
        level_progression_info lpi = get_level_progression_info_for_level(world, level);
        lpi.m_total_coins = total_coins;
    }

    public int get_total_uniques_for_level(game_manager.game_worlds world, game_manager.game_levels level)
    {
        level_progression_info lpi = get_level_progression_info_for_level(world, level);
        return (lpi.m_total_uniques);
    }

    public int get_coins_collected_for_level(game_manager.game_worlds world, game_manager.game_levels level)
    {
        level_progression_info lpi = get_level_progression_info_for_level(world, level);
        return (lpi.m_coins_collected);
    }

    public void set_coins_collected_for_level(game_manager.game_worlds world, game_manager.game_levels level, int amount)
    {
        level_progression_info lpi = get_level_progression_info_for_level(world, level);
        lpi.m_coins_collected = amount;
    }

    /// <summary>
    /// Adds one per call with no cap against m_total_coins, so repeated calls can push the
    /// collected count above the total.
    /// </summary>
    public void collect_coin(game_manager.game_worlds world, game_manager.game_levels level)
    {
        level_progression_info lpi = get_level_progression_info_for_level(world, level);
        ++lpi.m_coins_collected;
    }

	public void set_total_uniques_for_level(game_manager.game_worlds world, game_manager.game_levels level, int total_uniques)
    {
        level_progression_info lpi = get_level_progression_info_for_level(world, level);
        lpi.m_total_uniques = total_uniques;
    }

	public int get_uniques_collected_for_level(game_manager.game_worlds world, game_manager.game_levels level)
    {
        level_progression_info lpi = get_level_progression_info_for_level(world, level);
        return (lpi.m_uniques_collected);
    }

	public void set_uniques_collected_for_level(game_manager.game_worlds world, game_manager.game_levels level, int uniques_collected)
    {
        level_progression_info lpi = get_level_progression_info_for_level(world, level);
        lpi.m_uniques_collected = uniques_collected;
    }

	/// <summary>
	/// Raises the count of collected hidden items by one; nothing compares it with m_total_uniques.
	/// </summary>
	public void unique_collected(game_manager.game_worlds world, game_manager.game_levels level)
    {
        level_progression_info lpi = get_level_progression_info_for_level(world, level);
        ++lpi.m_uniques_collected;
    }

    public int get_lives_used_for_level(game_manager.game_worlds world, game_manager.game_levels level)
    {
        level_progression_info lpi = get_level_progression_info_for_level(world, level);
        return (lpi.m_lives_used);
    }

    public void set_lives_used_for_level(game_manager.game_worlds world, game_manager.game_levels level, int lives_used)
    {
        level_progression_info lpi = get_level_progression_info_for_level(world, level);
        lpi.m_lives_used = lives_used;
    }

    /// <summary>
    /// Counts a death against the level by raising m_lives_used; no current life count is kept or
    /// changed by this class.
    /// </summary>
    public void kill_player(game_manager.game_worlds world, game_manager.game_levels level)
    {
        level_progression_info lpi = get_level_progression_info_for_level(world, level);
        ++lpi.m_lives_used;
    }

    public int get_total_enemies_for_level(game_manager.game_worlds world, game_manager.game_levels level)
    {
        level_progression_info lpi = get_level_progression_info_for_level(world, level);
        return (lpi.m_total_enemies);
    }

    public void set_total_enemies_for_level(game_manager.game_worlds world, game_manager.game_levels level, int total_enemies)
    {
        level_progression_info lpi = get_level_progression_info_for_level(world, level);
        lpi.m_total_enemies = total_enemies;
    }

    public int get_enemies_killed_for_level(game_manager.game_worlds world, game_manager.game_levels level)
    {
        level_progression_info lpi = get_level_progression_info_for_level(world, level);
        return (lpi.m_enemies_killed);
    }

    public void set_enemies_killed_for_level(game_manager.game_worlds world, game_manager.game_levels level, int enemies_killed)
    {
        level_progression_info lpi = get_level_progression_info_for_level(world, level);
        lpi.m_enemies_killed = enemies_killed;
    }

    /// <summary>
    /// Raises m_enemies_killed by one with no bound against m_total_enemies.
    /// </summary>
    public void kill_enemy(game_manager.game_worlds world, game_manager.game_levels level)
    {
        level_progression_info lpi = get_level_progression_info_for_level(world, level);
        ++lpi.m_enemies_killed;
    }

    public int get_best_score_for_level(game_manager.game_worlds world, game_manager.game_levels level)
    {
        level_progression_info lpi = get_level_progression_info_for_level(world, level);
        return (lpi.m_best_score);
    }

    /// <summary>
    /// Stores the value as given; nothing here compares it with m_score or the previous best, so
    /// keeping the higher value is up to the caller.
    /// </summary>
    public void set_best_score_for_level(game_manager.game_worlds world, game_manager.game_levels level, int best_score)
    {
        level_progression_info lpi = get_level_progression_info_for_level(world, level);
        lpi.m_best_score = best_score;
    }

    public float get_time_to_finish_for_level(game_manager.game_worlds world, game_manager.game_levels level)
    {
        level_progression_info lpi = get_level_progression_info_for_level(world, level);
        return (lpi.m_time_to_finish);
    }

    /// <summary>
    /// The time is stored unchanged; nothing here checks its units or whether it beats an earlier
    /// time.
    /// </summary>
    public void set_time_to_finish_for_level(game_manager.game_worlds world, game_manager.game_levels level, float time_to_finish)
    {
        level_progression_info lpi = get_level_progression_info_for_level(world, level);
        lpi.m_time_to_finish = time_to_finish;
    }

    public game_manager.game_ratings get_rating_for_level(game_manager.game_worlds world, game_manager.game_levels level)
    {
        level_progression_info lpi = get_level_progression_info_for_level(world, level);
        return (lpi.m_rating);
    }

    /// <summary>
    /// Overwrites the rating with any value, LOCKED and UNLOCKED included, so this call is also how
    /// a level gets unlocked or locked again.
    /// </summary>
    public void set_rating_for_level(game_manager.game_worlds world, game_manager.game_levels level, game_manager.game_ratings rating)
    {
        level_progression_info lpi = get_level_progression_info_for_level(world, level);
        lpi.m_rating = rating;
    }
}
