/*
 * Keeps the player's saved game state in memory and moves it to and from Unity PlayerPrefs,
 * encrypting every value it writes except the one stored under the Facebook token key. The
 * constructor reads a key seed from a common_script_data object in the scene into a static field,
 * and the static encrypt and decrypt helpers derive their AES key from that seed, so a manager
 * must be constructed before any stored value is read or written. load_user_data reads every key,
 * but when the stored version is not exactly 0.004 it first calls reset_user_data, which deletes
 * the keys and restores defaults, so the reads after it return zeros, false and empty strings.
 * save_user_data writes the whole state back and flushes it once, while many setters change only
 * memory until that call. Per-level progression records belong to the game_progression_manager
 * passed in, and the save, load and reset loops reach them through it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;
using System;
using System.IO;
using System.Text;

public class game_data_manager
{
    /// <summary>
    /// Power-up kinds. MAX is set equal to DISCO (4), so arrays sized by MAX hold four counts,
    /// AUTO_PILOT through BOMB, and every `power_up &lt; power_ups.MAX` test below rejects DISCO as
    /// well as MAX.
    /// </summary>
    public enum power_ups
    {
        INVALID = -1,
        AUTO_PILOT,
        LIFE,
        MAGNET,
        BOMB,
        DISCO,
        MAX = DISCO
    };

    /// <summary>
    /// Indexes into m_scores. MAX is 2 and is used as the array length.
    /// </summary>
    public enum score_types
    {
        INVALID = -1,

        COINS,
        UNIQUES,

        MAX
    };

    /// <summary>
    /// Tutorial flags indexing m_has_seen_tutorial. MAX is 11, both the array length and the upper
    /// bound checked in has_completed_tutorial.
    /// </summary>
    public enum tutorial_types
    {
        INVALID = -1,

        CANNON,
        BUBBLE,
        MINE_CART,
        SKI_LIFT,
        GEYSER,
        WIDMILL,
        UFO,
        POWERUP_AUTO_PILOT,
        POWERUP_MAGNET,
        POWERUP_BOMB,
        ICE_BLOCK,

        MAX
    };

    //  SAVING KEYS
    public const string KEY_VERSION_NUMBER = "VERSION";
    public const string KEY_PROFILE_NAME = "PROFILE_NAME";
    public const string KEY_SETTINGS_SOUND = "SETTINGS_SOUND";
    public const string KEY_SETTINGS_MUSIC = "SETTINGS_MUSIC";
    public const string KEY_LIVES = "LIVES";
    public const string KEY_SCORE_COINS = "SCORE_COINS";
    public const string KEY_SCORE_UNIQUES = "SCORE_UNIQUES";
    public const string KEY_POWER_UP_1_LOCK_STATE = "POWER_UP_1_LOCK_STATE";
    public const string KEY_POWER_UP_2_LOCK_STATE = "POWER_UP_2_LOCK_STATE";
    /// <summary>
    /// Joined with the power_ups enum name, so the bomb count lives under "POWERUP_COUNT_BOMB".
    /// Save, load and reset all build the key the same way, so renaming an enum member orphans its
    /// stored count.
    /// </summary>
    public const string KEY_POWERUP_COUNT_PREFIX = "POWERUP_COUNT_";
    public const string KEY_POWERUP_STAR = "POWERUP_STAR";
    public const string KEY_POWERUP_AUTO = "POWERUP_AUTO";
    public const string KEY_PROGRESSION_CURRENT_WORLD = "PROGRESSION_CURRENT_WORLD";
    public const string KEY_PROGRESSION_CURRENT_LEVEL = "PROGRESSION_CURRENT_LEVEL";
    public const string KEY_PROGRESSION_PREVIOUS_WORLD = "PROGRESSION_PREVIOUS_WORLD";
    public const string KEY_PROGRESSION_PREVIOUS_LEVEL = "PROGRESSION_PREVIOUS_LEVEL";
    public const string KEY_PROGRESSION_HIGHEST_WORLD = "PROGRESSION_HIGHEST_WORLD";
    public const string KEY_PROGRESSION_HIGHEST_LEVEL = "PROGRESSION_HIGHEST_LEVEL";
    public const string KEY_PROGRESSION_FIRST_RUN = "PROGRESSION_FIRST_RUN";
    /// <summary>
    /// These seven LEVEL_PROG_ keys are only deleted as bare keys in reset_user_data. The per-level
    /// keys written in save_user_data repeat the same text after a
    /// "WORLD_&lt;world&gt;_LEVEL_&lt;level&gt;_" start, built from literals rather than from these
    /// constants.
    /// </summary>
    public const string KEY_LEVEL_PROGRESSION_IS_LOCKED = "LEVEL_PROG_IS_LOCKED";
    public const string KEY_LEVEL_PROGRESSION_COINS_COLLECTED = "LEVEL_PROG_COINS_COLLECTED";
    public const string KEY_LEVEL_PROGRESSION_UNIQUES_COLLECTED = "LEVEL_PROG_UNIQUE_COLLECTED";    
    public const string KEY_LEVEL_PROGRESSION_LIVES_USED = "LEVEL_PROG_LIVES_USED";
    public const string KEY_LEVEL_PROGRESSION_ENEMIES_KILLED = "LEVEL_PROG_ENEMIES_KILLED";
    public const string KEY_LEVEL_PROGRESSION_BEST_SCORE = "LEVEL_PROG_BEST_SCORE";
    public const string KEY_LEVEL_PROGRESSION_TIME_TO_FINISH = "LEVEL_PROG_TIME_TO_FINISH";
    public const string KEY_LEVEL_PROGRESSION_RATING = "LEVEL_PROG_RATING";
    /// <summary>
    /// Start of every per-level progression key. The loops append the world number and "_LEVEL_" to
    /// it.
    /// </summary>
    public const string KEY_LEVEL_PROGRESSION_WORLD_PREFIX = "WORLD_";
    public const string KEY_LEVEL_PROGRESSION_LEVEL_PREFIX = "LEVEL_";
    public const string KEY_TUTORIAL_CANNON = "TUTORIAL_CANNON";
    public const string KEY_TUTORIAL_BUBBLE = "TUTORIAL_BUBBLE";
    public const string KEY_TUTORIAL_MINE_CART = "TUTORIAL_MINE_CART";
    public const string KEY_TUTORIAL_SKI_LIFT = "TUTORIAL_SKI_LIFT";
    public const string KEY_TUTORIAL_GEYSER = "TUTORIAL_GEYSER";
    public const string KEY_TUTORIAL_WINDMILL = "TUTORIAL_WINDMILL";
    public const string KEY_TUTORIAL_UFO = "TUTORIAL_UFO";
    public const string KEY_TUTORIAL_POWERUP_AUTO_PILOT = "TUTORIAL_POWERUP_AUTO_PILOT";
    public const string KEY_TUTORIAL_POWERUP_BOMB = "TUTORIAL_POWERUP_BOMB";
    public const string KEY_TUTORIAL_POWERUP_MAGNET = "TUTORIAL_POWERUP_MAGNET";
    public const string KEY_TUTORIAL_ICE_BLOCK = "TUTORIAL_ICE_BLOCK";
    /// <summary>
    /// Joined with the constants.skins name of each of the ten slots. A slot number with no enum
    /// member gives its plain number through ToString.
    /// </summary>
    public const string KEY_SKIN_OWNED_PREFIX = "SKIN_OWNED_";
    public const string KEY_SKIN_EQUIPPED = "SKIN_EQUIPPED";
    public const string KEY_DAILY_GIFT_DATE = "DAILY_GIFT_DATE";
    public const string KEY_RECENT_SCORE_COINS              = "RECENT_SCORE_COINS";
    public const string KEY_RECENT_SCORE_BREAKABLES         = "RECENT_SCORE_BREAKABLES";
    public const string KEY_RECENT_SCORE_COLLECTIBLES       = "RECENT_SCORE_COLLECTIBLES";
    public const string KEY_RECENT_SCORE_ENEMIES            = "ECENT_SCORE_ENEMIES";
    /// <summary>
    /// Stored as plain text. Both playerprefs_encrypt_string and playerprefs_decrypt_string test
    /// for this exact key and skip the cipher.
    /// </summary>
    public const string KEY_FACEBOOK_TOKEN = "FACEBOOK_TOKEN";
    public const string KEY_DONT_USE_SERVER = "DONT_USE_SERVER";
    /// <summary>
    /// Followed by an index from 0 to 29, one key per entry of m_offline_scores.
    /// </summary>
    public const string KEY_OFFLINE_SCORE_PREFIX = "OFFLINE_SCORE_";
    /// <summary>
    /// Followed by an index from 0 to 4, one key per entry of m_world_unlocked.
    /// </summary>
    public const string KEY_UNLOCKED_WORLD_PREFIX = "UNLOCKED_WORLD_";
    public const string KEY_ENERGY = "ENERGY";
    public const string KEY_LAST_ENERGY_DATE = "LAST_ENERGY_DATE";
    public const string KEY_ENERGY_JUST_USED = "ENERGY_JUST_USED";
    public const string KEY_ENERGY_TUTORIAL = "ENERGY_TUTORIAL";

    // attributes
    static string ms_key_base = string.Empty;
    private game_progression_manager m_progression_manager;
    private game_manager.game_worlds m_current_world;
    private game_manager.game_levels m_current_level;
    private game_manager.game_worlds m_previous_world;
    private game_manager.game_levels m_previous_level;
    /// <summary>
    /// Booleans are kept as 0/1 ints so save_user_data can pass them straight to
    /// playerprefs_encrypt_int and load can read them back with playerprefs_decrypt_int.
    /// </summary>
    private int m_sound_enabled = 1;
    private int m_music_enabled = 1;
    private int m_lives;
    private int m_is_power_up_1_unlocked;
    private int m_is_power_up_2_unlocked;
    /// <summary>
    /// Indexed by score_types, two entries, persisted under SCORE_COINS and SCORE_UNIQUES.
    /// </summary>
    private int[] m_scores = new int[(int)score_types.MAX];
    /// <summary>
    /// One count per power_ups value below MAX. DISCO has no slot.
    /// </summary>
    private int[] m_power_up_count = new int[(int)power_ups.MAX];
    /// <summary>
    /// Written on every save. load_user_data and has_saved_level compare the stored value with the
    /// literal 0.004f, not with this field.
    /// </summary>
    private float m_version = 0.004f;
    private bool[] m_has_seen_tutorial = new bool[(int)tutorial_types.MAX];
    /// <summary>
    /// Ten fixed slots indexed by the constants.skins value. Each skin loop in save, load and reset
    /// also runs to 10, so the size and those loops must change together.
    /// </summary>
    private bool[] m_skin_owned = new bool[10];
    private constants.skins m_skin_equipped;
    private string m_facebook_access_token;
    /// <summary>
    /// One list per score type, sized by constants.SCORE_VALUES.Length. Each entry is one score
    /// event. Only the Count of the four SCORE_TYPE lists is persisted, never the entries
    /// themselves.
    /// </summary>
    private List<int>[] m_recent_play_score = new List<int>[(int)constants.SCORE_VALUES.Length];
    private int m_current_score;
    private string m_daily_gift_date;
    private int m_dont_use_server;
    /// <summary>
    /// Indexed by game_manager.get_level_index. These scores reach PlayerPrefs only through
    /// save_user_data.
    /// </summary>
    private int[] m_offline_scores = new int[30];
    /// <summary>
    /// 1 means unlocked. Indexed by world number 0 to 4.
    /// </summary>
    private int[] m_world_unlocked = new int[5];
    private int m_energy;
    private string m_last_energy_date;
    /// <summary>
    /// Kept as 0/1 like the other flags. Its property treats only exactly 1 as true.
    /// </summary>
    private int m_energy_just_used;
    private int m_energy_tutorial_seen;

    // constructor
    public game_data_manager(game_progression_manager progression_manager)
    {
        m_progression_manager = progression_manager;
        m_sound_enabled = 1;
        m_music_enabled = 1;
        m_lives = 3;
        m_scores[0] = 0;
        m_scores[1] = 0;
        m_current_score = 0;
        m_energy = 0;
        m_energy_just_used = 0;
        m_energy_tutorial_seen = 0;

        // Every list must exist before load_user_data or add_to_recent_play_score append to it, or
        // those calls would hit a null element.
        for (int i = 0; i < m_recent_play_score.Length; i++)
        {
            m_recent_play_score[i] = new List<int>();
        }

        for (int i = 0; i < m_world_unlocked.Length; ++i)
        {
            m_world_unlocked[i] = 0;
        }

        // `as` yields null when no common_script_data is in the scene, and reading .data then
        // throws NullReferenceException. The seed therefore has to be present when the first
        // manager is built, before any encrypted value is touched.
        ms_key_base = (GameObject.FindObjectOfType(typeof(common_script_data)) as common_script_data).data;
    }

    // properties    
    public game_manager.game_worlds current_world
    {
        get
        {
            return m_current_world;
        }
        set
        {
            // Out-of-range worlds are logged and dropped, keeping the previous value.
            // load_user_data and reset_user_data write the field directly, so values they set skip
            // this check.
            if (value >= game_manager.game_worlds.BAMBOO && value <= game_manager.game_worlds.SPACE)
            {
                m_current_world = value;
            }
            else
            {
                debug_velvevio.log("Error setting current worlds. World is invalid", true, true, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
            }
        }
    }

    public game_manager.game_levels current_level
    {
        get
        {
            return m_current_level;
        }
        set
        {
            // Only ONE through SIX are accepted; anything else is logged and the old level stays.
            if (value >= game_manager.game_levels.ONE && value <= game_manager.game_levels.SIX)
            {
                m_current_level = value;
            }
            else
            {
                debug_velvevio.log("Error setting current level. Level is invalid", true, true, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
            }
        }
    }

    public game_manager.game_levels previous_level
    {
        get
        {
            return m_previous_level;
        }
        set
        {
            // Same range rule as current_level. A rejected value leaves m_previous_level
            // unchanged.
            if (value >= game_manager.game_levels.ONE && value <= game_manager.game_levels.SIX)
            {
                m_previous_level = value;
            }
            else
            {
                debug_velvevio.log("Error setting current level. Level is invalid", true, true, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
            }
        }
    }

    public game_manager.game_worlds previous_world
    {
        get
        {
            return m_previous_world;
        }
        set
        {
            // Same range rule as current_world, applied to the previous world.
            if (value >= game_manager.game_worlds.BAMBOO && value <= game_manager.game_worlds.SPACE)
            {
                m_previous_world = value;
            }
            else
            {
                debug_velvevio.log("Error setting current worlds. World is invalid", true, true, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
            }
        }
    }

    public bool sound_enabled
    {
        get
        {
            // Any nonzero stored value counts as enabled, so a loaded 2 still reads as on. The
            // setter only ever writes 0 or 1.
            return m_sound_enabled == 0 ? false : true;
        }
        set
        {
            m_sound_enabled = value == false ? 0 : 1;
        }
    }

    public bool music_enabled
    {
        get
        {
            return m_music_enabled == 0 ? false : true;
        }
        set
        {
            m_music_enabled = value == false ? 0 : 1;
        }
    }

    public int lives
    {
        get
        {
            return m_lives;
        }
        set
        {
            m_lives = value;
        }
    }

    public bool is_power_up_1_unlocked
    {
        get
        {
            return m_is_power_up_1_unlocked == 0 ? false : true;
        }
        set
        {
            m_is_power_up_1_unlocked = value == false ? 0 : 1;
        }
    }

    public bool is_power_up_2_unlocked
    {
        get
        {
            return m_is_power_up_2_unlocked == 0 ? false : true;
        }
        set
        {
            m_is_power_up_2_unlocked = value == false ? 0 : 1;
        }
    }

    public constants.skins skin_equipped
    {
        get
        {
            return m_skin_equipped;
        }
        set
        {
            m_skin_equipped = value;
        }
    }

    /// <summary>
    /// Returns the live array, so callers can add to the lists directly and bypass the
    /// m_current_score total. clear_recent_play_score replaces the lists, and list references taken
    /// before that keep their old contents.
    /// </summary>
    public List<int>[] recent_play_score
    {
        get
        {
            return m_recent_play_score;
        }
    }    

    public string daily_gift_date
    {
        get
        {
            return m_daily_gift_date;
        }
        set
        {
            m_daily_gift_date = value;
        }
    }

    public string facebook_access_token
    {
        get
        {
            return m_facebook_access_token;
        }
        set
        {
            m_facebook_access_token = value;
        }
    }        

    public bool dont_use_server
    {
        get
        {
            // Same nonzero-means-true rule as the sound and music flags.
            return m_dont_use_server == 0 ? false : true;
        }
        set
        {
            m_dont_use_server = value == false ? 0 : 1;
        }
    }
    
    public int energy
    {
        get
        {
            return m_energy;
        }
        set
        {
            m_energy = value;
        }
    }

    public string last_energy_date
    {
        get
        {
            return m_last_energy_date;
        }
        set
        {
            m_last_energy_date = value;
        }
    }

    public bool energy_just_used
    {
        get
        {
            // Only exactly 1 counts as true, unlike the nonzero tests on the sound, music,
            // power-up and server flags. load_user_data stores the raw int, so any other saved
            // number reads as false here.
            return m_energy_just_used == 1;
        }
        set
        {
            m_energy_just_used = (value) ? 1 : 0;
        }
    }

    public bool energy_tutorial_seen
    {
        get
        {
            return m_energy_tutorial_seen == 1;
        }
        set
        {
            m_energy_tutorial_seen = (value) ? 1 : 0;
        }
    }

    // public
    public bool world_is_unlocked(int world)
    {
        // No bounds check. world must be 0 to 4, or the array access throws
        // IndexOutOfRangeException.
        return m_world_unlocked[world] == 1;
    }

    public void unlock_world(int world)
    {
        m_world_unlocked[world] = 1;
        // Persists the whole state, not just this flag, so every pending in-memory change is
        // written at the same moment.
        this.save_user_data();
    }
    
    public void add_skin(constants.skins skin)
    {
        // Values of 10 and up fall back to NORMAL so the ten-slot array is not overrun. Only the
        // upper end is clamped, and the change stays in memory until the next save.
        if ((int)skin >= 10)
        {
            skin = constants.skins.NORMAL;
        }
        m_skin_owned[(int)skin] = true;
    }

    public bool skin_owned(constants.skins skin)
    {
        // No range check. A skin value outside 0 to 9 throws IndexOutOfRangeException.
        return m_skin_owned[(int)skin];
    }

    public void set_skin_owned(constants.skins skin, bool owned)
    {
        // No range check and memory only. Ownership reaches PlayerPrefs on the next
        // save_user_data.
        m_skin_owned[(int)skin] = owned;
    }

    public bool has_completed_tutorial(tutorial_types type)
    {
        // Out-of-range types, including INVALID and MAX, report false instead of throwing.
        if (type < tutorial_types.MAX && type > tutorial_types.INVALID)
        {
            return m_has_seen_tutorial[(int)type];
        }
        return false;
    }

    public void set_tutorial_as_completed(tutorial_types type)
    {
        // Not range checked and not saved here. The flag persists only when save_user_data runs.
        m_has_seen_tutorial[(int)type] = true;
    }

    public void add_power_ups(power_ups power_up, int number_to_add)
    {
        // Counts change only for AUTO_PILOT through BOMB. A rejected index is logged under the IAP
        // error type, and the save below still runs.
        if (power_up < power_ups.MAX)
        {
            m_power_up_count[(int)power_up] += number_to_add;
        }
        else
        {
            debug_velvevio.log("Powerup index out of range", true, true, debug_velvevio.VELVEVIO_ERROR_TYPE.E_IAP);
        }
        // Writes and flushes every power-up count, so a grant survives even without a later full
        // save.
        save_power_up_data();
        PlayerPrefs.Save();
    }

    public int get_power_ups_remaining(power_ups power_up)
    {
        int result = 0;
        if (power_up < power_ups.MAX)
        {
            // Out-of-range requests fall through with the default of 0 after logging.
            result =  m_power_up_count[(int)power_up];
        }
        else
        {
            debug_velvevio.log("Powerup index out of range", true, true, debug_velvevio.VELVEVIO_ERROR_TYPE.E_IAP);
        }
        return result;
    }

    public void set_power_ups_owned(power_ups power_up, int number_to_set)
    {
        // No range check and memory only. The count persists on the next save_power_up_data or
        // save_user_data.
        m_power_up_count[(int)power_up] = number_to_set;
    }

    public void power_up_used(power_ups power_up)
    {
        if (power_up < power_ups.MAX)
        {
            // Decremented without saving and without a floor. A count already at 0 becomes -1.
            m_power_up_count[(int)power_up]--;
            //send flurry
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            // Analytics parameters: world and level as enum numbers, then the power-up number
            // under index 4 and the cannon position under index 2. The dictionary keys come from
            // constants.FLURRY_PARAM_VALUES.
            parameters.Add(constants.FLURRY_PARAM_VALUES[0], ((int)game_manager.get_current_world()).ToString());
            parameters.Add(constants.FLURRY_PARAM_VALUES[1], ((int)game_manager.get_current_level()).ToString());
            parameters.Add(constants.FLURRY_PARAM_VALUES[4], ((int)power_up).ToString());
            // Uses "-1" when no level manager is loaded. Otherwise it sends the position of the
            // player's last attached cannon in all_cannons, as returned by IndexOf.
            parameters.Add(constants.FLURRY_PARAM_VALUES[2], game_manager.current_level_manager == null ? "-1" : game_manager.current_level_manager.all_cannons.IndexOf(game_manager.current_level_manager.player_script.m_last_attached_cannon).ToString());
            // The console dump runs only in debug builds. The event below is sent in every build.
            if (Debug.isDebugBuild)
            {                   
                debug_velvevio.log("------------------------POWER UP USED------------------------", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
                debug_velvevio.log("world:  " + parameters[constants.FLURRY_PARAM_VALUES[0]], false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
                debug_velvevio.log("level:  " + parameters[constants.FLURRY_PARAM_VALUES[1]], false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
                debug_velvevio.log("last_attached_cannon_value:  " + parameters[constants.FLURRY_PARAM_VALUES[2]], false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
                debug_velvevio.log("power up used:  " + parameters[constants.FLURRY_PARAM_VALUES[4]], false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
                debug_velvevio.log("-------------------------------------------------------------", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
            }
            // Sent to Apsalar with the event name from constants.FLURRY_EVENT_VALUES[3].
            Apsalar.SendEvent(parameters, constants.FLURRY_EVENT_VALUES[3]);
        }
        else
        {
            debug_velvevio.log("Powerup index out of range", true, true, debug_velvevio.VELVEVIO_ERROR_TYPE.E_IAP);
        }
    }

    public void save_power_up_data()
    {
        for (int i = 0; i < (int)power_ups.MAX; i++)
        {
            // For example, i = 2 writes the MAGNET count under "POWERUP_COUNT_MAGNET".
            // save_user_data repeats this same loop.
            playerprefs_encrypt_int(KEY_POWERUP_COUNT_PREFIX + ((power_ups)i).ToString(), m_power_up_count[i]);
        }
        PlayerPrefs.Save();
    }  

    public void set_offline_score(game_manager.game_worlds world, game_manager.game_levels level, int score)
    {
        // Updates memory only. The Save call flushes whatever PlayerPrefs already holds, and this
        // score is written there only by save_user_data.
        m_offline_scores[game_manager.get_level_index(world, level)] = score;
        PlayerPrefs.Save();
    }   

    /// <summary>
    /// Takes the flat index that set_offline_score computes with game_manager.get_level_index.
    /// </summary>
    public int get_offline_score(int level)
    {
        return m_offline_scores[level];
    }

    public void save_user_data()
    {
        // saving and encrypting
        playerprefs_encrypt_int(KEY_RECENT_SCORE_COINS, m_recent_play_score[(int)constants.SCORE_TYPE.COINS].Count);
        // Together with the lines around it, this stores only the number of entries per score
        // type. load_user_data rebuilds each list as that many copies of the fixed SCORE_VALUES
        // entry, so per-event values that differ from it do not survive a reload.
        playerprefs_encrypt_int(KEY_RECENT_SCORE_BREAKABLES, m_recent_play_score[(int)constants.SCORE_TYPE.BREAKABLES].Count);
        playerprefs_encrypt_int(KEY_RECENT_SCORE_COLLECTIBLES, m_recent_play_score[(int)constants.SCORE_TYPE.COLLECTIBLES].Count);
        playerprefs_encrypt_int(KEY_RECENT_SCORE_ENEMIES, m_recent_play_score[(int)constants.SCORE_TYPE.ENEMIES].Count);
        // The version goes through float ToString before encryption. load_user_data needs the
        // parsed text to equal 0.004f exactly.
        playerprefs_encrypt_float(KEY_VERSION_NUMBER, m_version);
        // The profile name is always "DEFAULT" and is never read back by load_user_data.
        playerprefs_encrypt_string(KEY_PROFILE_NAME, "DEFAULT");
        playerprefs_encrypt_int(KEY_SETTINGS_SOUND, m_sound_enabled);
        playerprefs_encrypt_int(KEY_SETTINGS_MUSIC, m_music_enabled);
        playerprefs_encrypt_int(KEY_LIVES, m_lives);
        playerprefs_encrypt_int(KEY_PROGRESSION_CURRENT_WORLD, (int)m_current_world);
        playerprefs_encrypt_int(KEY_PROGRESSION_CURRENT_LEVEL, (int)m_current_level);
        playerprefs_encrypt_int(KEY_PROGRESSION_PREVIOUS_WORLD, (int)m_previous_world);
        playerprefs_encrypt_int(KEY_PROGRESSION_PREVIOUS_LEVEL, (int)m_previous_level);
        playerprefs_encrypt_int(KEY_SCORE_COINS, m_scores[(int)score_types.COINS]);
        playerprefs_encrypt_int(KEY_SCORE_UNIQUES, m_scores[(int)score_types.UNIQUES]);
        // The highest world and level come from the progression manager, and load_user_data writes
        // them back into it.
        playerprefs_encrypt_int(KEY_PROGRESSION_HIGHEST_WORLD, (int)m_progression_manager.highest_available_world);
        playerprefs_encrypt_int(KEY_PROGRESSION_HIGHEST_LEVEL, (int)m_progression_manager.highest_available_level);
        playerprefs_encrypt_int(KEY_PROGRESSION_FIRST_RUN, m_progression_manager.is_first_run == false ? 0 : 1 );
        playerprefs_encrypt_int(KEY_POWER_UP_1_LOCK_STATE, m_is_power_up_1_unlocked);
        playerprefs_encrypt_int(KEY_POWER_UP_2_LOCK_STATE, m_is_power_up_2_unlocked);
        playerprefs_encrypt_int(KEY_SKIN_EQUIPPED, (int)m_skin_equipped);
        for (int i = 0; i < (int)power_ups.MAX; i++)
        {
            playerprefs_encrypt_int(KEY_POWERUP_COUNT_PREFIX + ((power_ups)i).ToString(), m_power_up_count[i]);
        }
        // Walks every world BAMBOO..SPACE and level ONE..SIX. load_user_data and reset_user_data
        // loop over the same grid with the same key text, so a change to one loop's range or
        // suffix must be mirrored in the other two.
        for (game_manager.game_worlds world = game_manager.game_worlds.BAMBOO; world <= game_manager.game_worlds.SPACE; world++)
        {
            // Key example: world value 2 and level value 3 give
            // "WORLD_2_LEVEL_3_LEVEL_PROG_BEST_SCORE".
            string world_prefix = KEY_LEVEL_PROGRESSION_WORLD_PREFIX + (int)world + "_LEVEL_";
            for (game_manager.game_levels level = game_manager.game_levels.ONE; level <= game_manager.game_levels.SIX; level++)
            {
                game_progression_manager.level_progression_info info = m_progression_manager.get_level_progression_info_for_level(world, level);
                playerprefs_encrypt_int(world_prefix + (int)level  + "_LEVEL_PROG_COINS_COLLECTED", info.m_coins_collected);
                playerprefs_encrypt_int(world_prefix + (int)level + "_LEVEL_PROG_UNIQUE_COLLECTED", info.m_uniques_collected);
                playerprefs_encrypt_int(world_prefix + (int)level + "_LEVEL_PROG_LIVES_USED", info.m_lives_used);
                playerprefs_encrypt_int(world_prefix + (int)level + "_LEVEL_PROG_BEST_SCORE", info.m_best_score);
                playerprefs_encrypt_int(world_prefix + (int)level + "_LEVEL_PROG_ENEMIES_KILLED", info.m_enemies_killed);
                // Time is the only per-level value stored as a float and must be read back with
                // playerprefs_decrypt_float.
                playerprefs_encrypt_float(world_prefix + (int)level + "_LEVEL_PROG_TIME_TO_FINISH", info.m_time_to_finish);
                // The rating enum is stored as its int. Reset sets INVALID, so an unplayed level
                // saves INVALID's number.
                playerprefs_encrypt_int(world_prefix + (int)level + "_LEVEL_PROG_RATING", (int)info.m_rating);
            }
        }

        // Tutorial flags are stored as 1/0. load_user_data treats only 1 as seen.
        playerprefs_encrypt_int(KEY_TUTORIAL_CANNON, m_has_seen_tutorial[(int)tutorial_types.CANNON] ? 1 : 0);
        playerprefs_encrypt_int(KEY_TUTORIAL_BUBBLE, m_has_seen_tutorial[(int)tutorial_types.BUBBLE] ? 1 : 0);
        playerprefs_encrypt_int(KEY_TUTORIAL_MINE_CART, m_has_seen_tutorial[(int)tutorial_types.MINE_CART] ? 1 : 0);
        playerprefs_encrypt_int(KEY_TUTORIAL_SKI_LIFT, m_has_seen_tutorial[(int)tutorial_types.SKI_LIFT] ? 1 : 0);
        playerprefs_encrypt_int(KEY_TUTORIAL_GEYSER, m_has_seen_tutorial[(int)tutorial_types.GEYSER] ? 1 : 0);
        playerprefs_encrypt_int(KEY_TUTORIAL_WINDMILL, m_has_seen_tutorial[(int)tutorial_types.WIDMILL] ? 1 : 0);
        playerprefs_encrypt_int(KEY_TUTORIAL_UFO, m_has_seen_tutorial[(int)tutorial_types.UFO] ? 1 : 0);
        playerprefs_encrypt_int(KEY_TUTORIAL_POWERUP_AUTO_PILOT, m_has_seen_tutorial[(int)tutorial_types.POWERUP_AUTO_PILOT] ? 1 : 0);
        playerprefs_encrypt_int(KEY_TUTORIAL_POWERUP_BOMB, m_has_seen_tutorial[(int)tutorial_types.POWERUP_BOMB] ? 1 : 0);
        playerprefs_encrypt_int(KEY_TUTORIAL_POWERUP_MAGNET, m_has_seen_tutorial[(int)tutorial_types.POWERUP_MAGNET] ? 1 : 0);
        playerprefs_encrypt_int(KEY_TUTORIAL_ICE_BLOCK, m_has_seen_tutorial[(int)tutorial_types.ICE_BLOCK] ? 1 : 0);

        // Ten skin slots, each keyed by SKIN_OWNED_ plus the enum name.
        for (int i = 0; i < 10; ++i)
        {
            playerprefs_encrypt_int(KEY_SKIN_OWNED_PREFIX + ((constants.skins)i).ToString(), m_skin_owned[i] ? 1 : 0);
        }       

        // A null or empty date becomes an empty stored string, because encrypt returns empty for
        // it. On load, playerprefs_decrypt_string then logs and returns string.Empty.
        playerprefs_encrypt_string(KEY_DAILY_GIFT_DATE, m_daily_gift_date);
        // Written through the property. playerprefs_encrypt_string stores this key without
        // encryption.
        playerprefs_encrypt_string(KEY_FACEBOOK_TOKEN, facebook_access_token);
        playerprefs_encrypt_int(KEY_DONT_USE_SERVER, m_dont_use_server);


        for (int i = 0; i < m_offline_scores.Length; ++i)
        {
            string temp = KEY_OFFLINE_SCORE_PREFIX + i.ToString();
            playerprefs_encrypt_int(temp, m_offline_scores[i]);
        }    

        for (int i = 0; i < m_world_unlocked.Length; ++i)
        {
            string key = KEY_UNLOCKED_WORLD_PREFIX + i.ToString();
            playerprefs_encrypt_int(key, m_world_unlocked[i]);
        }

        playerprefs_encrypt_int(KEY_ENERGY, m_energy);
        playerprefs_encrypt_string(KEY_LAST_ENERGY_DATE, m_last_energy_date);
        playerprefs_encrypt_int(KEY_ENERGY_JUST_USED, m_energy_just_used);
        playerprefs_encrypt_int(KEY_ENERGY_TUTORIAL, m_energy_tutorial_seen);
        // One flush after every key has been set, so a failure partway leaves earlier keys set but
        // unflushed.
        PlayerPrefs.Save();       
    }

    public void load_user_data()
    {
        // A missing key decrypts to 0.0f, which fails the comparison and leads to a full reset.
        float version = playerprefs_decrypt_float(KEY_VERSION_NUMBER);
        // float.Epsilon is the smallest positive float, so this passes only when the stored text
        // parses back to exactly 0.004f.
        if (Mathf.Abs(version - 0.004f) < float.Epsilon)
        {
            // loading and decrypting
            m_sound_enabled = playerprefs_decrypt_int(KEY_SETTINGS_SOUND);
            // Pushes the audio settings into game_manager immediately, using a nonzero test.
            game_manager.set_audio_sfx_enabled(m_sound_enabled > 0 ? true : false);
            m_music_enabled = playerprefs_decrypt_int(KEY_SETTINGS_MUSIC);
            game_manager.set_audio_music_enabled(m_music_enabled > 0 ? true : false, false);
            m_lives = playerprefs_decrypt_int(KEY_LIVES);
            // The int is cast straight to the enum, without the range check the properties apply.
            m_current_world = (game_manager.game_worlds)playerprefs_decrypt_int(KEY_PROGRESSION_CURRENT_WORLD);
            m_current_level = (game_manager.game_levels)playerprefs_decrypt_int(KEY_PROGRESSION_CURRENT_LEVEL);
            m_previous_world = (game_manager.game_worlds)playerprefs_decrypt_int(KEY_PROGRESSION_PREVIOUS_WORLD);
            m_previous_level = (game_manager.game_levels)playerprefs_decrypt_int(KEY_PROGRESSION_PREVIOUS_LEVEL);
            m_scores[(int)score_types.COINS] = playerprefs_decrypt_int(KEY_SCORE_COINS);
            m_scores[(int)score_types.UNIQUES] = playerprefs_decrypt_int(KEY_SCORE_UNIQUES);
            m_progression_manager.highest_available_world = (game_manager.game_worlds)playerprefs_decrypt_int(KEY_PROGRESSION_HIGHEST_WORLD);
            m_progression_manager.highest_available_level = (game_manager.game_levels)playerprefs_decrypt_int(KEY_PROGRESSION_HIGHEST_LEVEL);
            m_progression_manager.is_first_run = playerprefs_decrypt_int(KEY_PROGRESSION_FIRST_RUN) > 0 ? true : false; 
            m_is_power_up_1_unlocked = playerprefs_decrypt_int(KEY_POWER_UP_1_LOCK_STATE);
            m_is_power_up_2_unlocked = playerprefs_decrypt_int(KEY_POWER_UP_2_LOCK_STATE);
            m_skin_equipped = (constants.skins)playerprefs_decrypt_int(KEY_SKIN_EQUIPPED);
            for (int i = 0; i < (int)power_ups.MAX; i++)
            {
                m_power_up_count[i] = playerprefs_decrypt_int(KEY_POWERUP_COUNT_PREFIX + ((power_ups)i).ToString());
            }
            for (game_manager.game_worlds world = game_manager.game_worlds.BAMBOO; world <= game_manager.game_worlds.SPACE; world++)
            {
                string world_prefix = KEY_LEVEL_PROGRESSION_WORLD_PREFIX + (int)world + "_LEVEL_";
                for (game_manager.game_levels level = game_manager.game_levels.ONE; level <= game_manager.game_levels.SIX; level++)
                {
                    // The info object is fetched from the progression manager and its fields are
                    // filled one by one from the same keys save_user_data wrote.
                    game_progression_manager.level_progression_info info = m_progression_manager.get_level_progression_info_for_level(world, level);
                    info.m_coins_collected = playerprefs_decrypt_int(world_prefix + (int)level + "_LEVEL_PROG_COINS_COLLECTED");
                    info.m_uniques_collected = playerprefs_decrypt_int(world_prefix + (int)level + "_LEVEL_PROG_UNIQUE_COLLECTED");
                    info.m_lives_used = playerprefs_decrypt_int(world_prefix + (int)level + "_LEVEL_PROG_LIVES_USED");
                    info.m_best_score = playerprefs_decrypt_int(world_prefix + (int)level + "_LEVEL_PROG_BEST_SCORE");
                    info.m_enemies_killed = playerprefs_decrypt_int(world_prefix + (int)level + "_LEVEL_PROG_ENEMIES_KILLED");
                    info.m_time_to_finish = playerprefs_decrypt_float(world_prefix + (int)level + "_LEVEL_PROG_TIME_TO_FINISH");
                    info.m_rating = (game_manager.game_ratings)playerprefs_decrypt_int(world_prefix + (int)level + "_LEVEL_PROG_RATING");
                }
            }
        }
        else
        {
            debug_velvevio.log("Save game version " + version + " does not match build version " + 0.004f, true, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);                        
            // After the reset the keys are gone, so everything read below returns 0, false or
            // string.Empty on this path.
            reset_user_data();
        }

        // The reads from here on run on both branches, so tutorials, skins, token, offline scores,
        // unlocked worlds and energy load even when the version check fails.
        m_has_seen_tutorial[(int)tutorial_types.CANNON]                 = playerprefs_decrypt_int(KEY_TUTORIAL_CANNON) == 1 ? true : false;
        m_has_seen_tutorial[(int)tutorial_types.BUBBLE]                 = playerprefs_decrypt_int(KEY_TUTORIAL_BUBBLE) == 1 ? true : false;
        m_has_seen_tutorial[(int)tutorial_types.MINE_CART]              = playerprefs_decrypt_int(KEY_TUTORIAL_MINE_CART) == 1 ? true : false;
        m_has_seen_tutorial[(int)tutorial_types.SKI_LIFT]               = playerprefs_decrypt_int(KEY_TUTORIAL_SKI_LIFT) == 1 ? true : false;
        m_has_seen_tutorial[(int)tutorial_types.GEYSER]                 = playerprefs_decrypt_int(KEY_TUTORIAL_GEYSER) == 1 ? true : false;
        m_has_seen_tutorial[(int)tutorial_types.WIDMILL]                = playerprefs_decrypt_int(KEY_TUTORIAL_WINDMILL) == 1 ? true : false;
        m_has_seen_tutorial[(int)tutorial_types.UFO]                    = playerprefs_decrypt_int(KEY_TUTORIAL_UFO) == 1 ? true : false;
        m_has_seen_tutorial[(int)tutorial_types.POWERUP_AUTO_PILOT]     = playerprefs_decrypt_int(KEY_TUTORIAL_POWERUP_AUTO_PILOT) == 1 ? true : false;
        m_has_seen_tutorial[(int)tutorial_types.POWERUP_BOMB]           = playerprefs_decrypt_int(KEY_TUTORIAL_POWERUP_BOMB) == 1 ? true : false;
        m_has_seen_tutorial[(int)tutorial_types.POWERUP_MAGNET]         = playerprefs_decrypt_int(KEY_TUTORIAL_POWERUP_MAGNET) == 1 ? true : false;
        m_has_seen_tutorial[(int)tutorial_types.ICE_BLOCK]              = playerprefs_decrypt_int(KEY_TUTORIAL_ICE_BLOCK) == 1 ? true : false;

        m_daily_gift_date = playerprefs_decrypt_string(KEY_DAILY_GIFT_DATE);
        facebook_access_token = playerprefs_decrypt_string(KEY_FACEBOOK_TOKEN);
        m_dont_use_server = playerprefs_decrypt_int(KEY_DONT_USE_SERVER);

        for (int i = 0; i < 10; ++i)
        {
            m_skin_owned[i] = playerprefs_decrypt_int(KEY_SKIN_OWNED_PREFIX + ((constants.skins)i).ToString()) == 1 ? true : false;
        }

        // Zeroed here and then rebuilt from the restored lists below.
        m_current_score = 0;

        // If the stored coin count is 3, the coin list gains three copies of SCORE_VALUES[COINS].
        // The lists are not cleared first, so calling load twice appends onto entries already
        // present.
        for (int i = playerprefs_decrypt_int(KEY_RECENT_SCORE_COINS); i > 0; --i)
        {            
            m_recent_play_score[(int)constants.SCORE_TYPE.COINS].Add(constants.SCORE_VALUES[(int)constants.SCORE_TYPE.COINS]);
        }

        for (int i = playerprefs_decrypt_int(KEY_RECENT_SCORE_BREAKABLES); i > 0; --i)
        {
            m_recent_play_score[(int)constants.SCORE_TYPE.BREAKABLES].Add(constants.SCORE_VALUES[(int)constants.SCORE_TYPE.BREAKABLES]);
        }

        for (int i = playerprefs_decrypt_int(KEY_RECENT_SCORE_COLLECTIBLES); i > 0; --i)
        {            
            m_recent_play_score[(int)constants.SCORE_TYPE.COLLECTIBLES].Add(constants.SCORE_VALUES[(int)constants.SCORE_TYPE.COLLECTIBLES]);
        }

        for (int i = playerprefs_decrypt_int(KEY_RECENT_SCORE_ENEMIES); i > 0; --i)
        {            
            m_recent_play_score[(int)constants.SCORE_TYPE.ENEMIES].Add(constants.SCORE_VALUES[(int)constants.SCORE_TYPE.ENEMIES]);
        }

        // Sums every restored entry, the same way calculate_recent_score does, so the two totals
        // agree right after a load.
        for (int i = 0; i < m_recent_play_score.Length; i++)
        {
            List<int> score_list = m_recent_play_score[i];
            for (int j = 0; j < score_list.Count; j++)
            {
                m_current_score += score_list[j];
            }
        }

        for (int i = 0; i < m_offline_scores.Length; ++i)
        {
            string temp = KEY_OFFLINE_SCORE_PREFIX + i.ToString();
            // A missing or undecryptable key gives 0 for that slot.
            m_offline_scores[i] = playerprefs_decrypt_int(temp);
        }

        for (int i = 0; i < m_world_unlocked.Length; ++i)
        {
            string key = KEY_UNLOCKED_WORLD_PREFIX + i.ToString();
            // A missing key gives 0, meaning locked.
            m_world_unlocked[i] = playerprefs_decrypt_int(key);
        }

        m_energy = playerprefs_decrypt_int(KEY_ENERGY);
        m_last_energy_date = playerprefs_decrypt_string(KEY_LAST_ENERGY_DATE);
        m_energy_just_used = playerprefs_decrypt_int(KEY_ENERGY_JUST_USED);
        m_energy_tutorial_seen = playerprefs_decrypt_int(KEY_ENERGY_TUTORIAL);
    }

    public void reset_user_data()
    {        
        // Removes the stored keys first, then restores the in-memory defaults below. This method
        // does not call PlayerPrefs.Save.
        PlayerPrefs.DeleteKey(KEY_VERSION_NUMBER);
        PlayerPrefs.DeleteKey(KEY_PROFILE_NAME);
        PlayerPrefs.DeleteKey(KEY_SETTINGS_SOUND);
        PlayerPrefs.DeleteKey(KEY_SETTINGS_MUSIC);
        PlayerPrefs.DeleteKey(KEY_LIVES);
        PlayerPrefs.DeleteKey(KEY_SCORE_COINS);
        PlayerPrefs.DeleteKey(KEY_SCORE_UNIQUES);
        PlayerPrefs.DeleteKey(KEY_POWERUP_STAR);
        PlayerPrefs.DeleteKey(KEY_POWERUP_AUTO);
        PlayerPrefs.DeleteKey(KEY_PROGRESSION_CURRENT_WORLD);
        PlayerPrefs.DeleteKey(KEY_PROGRESSION_CURRENT_LEVEL);
        PlayerPrefs.DeleteKey(KEY_PROGRESSION_PREVIOUS_WORLD);
        PlayerPrefs.DeleteKey(KEY_PROGRESSION_PREVIOUS_LEVEL);
        PlayerPrefs.DeleteKey(KEY_PROGRESSION_HIGHEST_WORLD);
        PlayerPrefs.DeleteKey(KEY_PROGRESSION_HIGHEST_LEVEL);
        PlayerPrefs.DeleteKey(KEY_PROGRESSION_FIRST_RUN);
        PlayerPrefs.DeleteKey(KEY_LEVEL_PROGRESSION_IS_LOCKED);
        PlayerPrefs.DeleteKey(KEY_LEVEL_PROGRESSION_COINS_COLLECTED);
        PlayerPrefs.DeleteKey(KEY_LEVEL_PROGRESSION_UNIQUES_COLLECTED);
        PlayerPrefs.DeleteKey(KEY_LEVEL_PROGRESSION_LIVES_USED);
        PlayerPrefs.DeleteKey(KEY_LEVEL_PROGRESSION_ENEMIES_KILLED);
        PlayerPrefs.DeleteKey(KEY_LEVEL_PROGRESSION_BEST_SCORE);
        PlayerPrefs.DeleteKey(KEY_LEVEL_PROGRESSION_TIME_TO_FINISH);
        PlayerPrefs.DeleteKey(KEY_LEVEL_PROGRESSION_RATING);
        PlayerPrefs.DeleteKey(KEY_POWER_UP_1_LOCK_STATE);
        PlayerPrefs.DeleteKey(KEY_POWER_UP_2_LOCK_STATE);
        PlayerPrefs.DeleteKey(KEY_SKIN_EQUIPPED);        
        for (int i = 0; i < (int)power_ups.MAX; i++)
        {
            PlayerPrefs.DeleteKey(KEY_POWERUP_COUNT_PREFIX + ((power_ups)i).ToString());
        }        
        for (game_manager.game_worlds world = game_manager.game_worlds.BAMBOO; world <= game_manager.game_worlds.SPACE; world++)
        {
            string world_prefix = KEY_LEVEL_PROGRESSION_WORLD_PREFIX + (int)world + "_LEVEL_";
            for (game_manager.game_levels level = game_manager.game_levels.ONE; level <= game_manager.game_levels.SIX; level++)
            {
                PlayerPrefs.DeleteKey(world_prefix + (int)level  + "_LEVEL_PROG_COINS_COLLECTED");
                PlayerPrefs.DeleteKey(world_prefix + (int)level + "_LEVEL_PROG_UNIQUE_COLLECTED");
                PlayerPrefs.DeleteKey(world_prefix + (int)level + "_LEVEL_PROG_LIVES_USED");
                PlayerPrefs.DeleteKey(world_prefix + (int)level + "_LEVEL_PROG_BEST_SCORE");
                PlayerPrefs.DeleteKey(world_prefix + (int)level + "_LEVEL_PROG_ENEMIES_KILLED");
                PlayerPrefs.DeleteKey(world_prefix + (int)level + "_LEVEL_PROG_TIME_TO_FINISH");
                PlayerPrefs.DeleteKey(world_prefix + (int)level + "_LEVEL_PROG_RATING");
            }
        }
        // Also discards any in-progress level save and its level name.
        PlayerPrefs.DeleteKey("LEVEL_SAVE");
        PlayerPrefs.DeleteKey("LEVEL_SAVE_LEVEL_NAME");
        PlayerPrefs.DeleteKey(KEY_TUTORIAL_CANNON);
        PlayerPrefs.DeleteKey(KEY_TUTORIAL_BUBBLE);
        PlayerPrefs.DeleteKey(KEY_TUTORIAL_MINE_CART);
        PlayerPrefs.DeleteKey(KEY_TUTORIAL_SKI_LIFT);
        PlayerPrefs.DeleteKey(KEY_TUTORIAL_GEYSER);
        PlayerPrefs.DeleteKey(KEY_TUTORIAL_WINDMILL);
        PlayerPrefs.DeleteKey(KEY_TUTORIAL_UFO);
        PlayerPrefs.DeleteKey(KEY_TUTORIAL_POWERUP_AUTO_PILOT);
        PlayerPrefs.DeleteKey(KEY_TUTORIAL_POWERUP_BOMB);
        PlayerPrefs.DeleteKey(KEY_TUTORIAL_POWERUP_MAGNET);
        PlayerPrefs.DeleteKey(KEY_TUTORIAL_ICE_BLOCK);
        PlayerPrefs.DeleteKey(KEY_RECENT_SCORE_COINS);
        PlayerPrefs.DeleteKey(KEY_RECENT_SCORE_BREAKABLES);
        PlayerPrefs.DeleteKey(KEY_RECENT_SCORE_COLLECTIBLES);
        PlayerPrefs.DeleteKey(KEY_RECENT_SCORE_ENEMIES);
        for (int i = 0; i < 10; ++i)
        {
            PlayerPrefs.DeleteKey(KEY_SKIN_OWNED_PREFIX + ((constants.skins)i).ToString());
        }
        PlayerPrefs.DeleteKey(KEY_DAILY_GIFT_DATE);
        PlayerPrefs.DeleteKey(KEY_FACEBOOK_TOKEN);
        PlayerPrefs.DeleteKey(KEY_DONT_USE_SERVER);

        for (int i = 0; i < m_offline_scores.Length; ++i)
        {
            string temp = KEY_OFFLINE_SCORE_PREFIX + i.ToString();
            PlayerPrefs.DeleteKey(temp);
        }

        for (int i = 0; i < m_world_unlocked.Length; ++i)
        {
            string key = KEY_UNLOCKED_WORLD_PREFIX + i.ToString();
            PlayerPrefs.DeleteKey(key);
        }

        PlayerPrefs.DeleteKey(KEY_ENERGY);
        PlayerPrefs.DeleteKey(KEY_LAST_ENERGY_DATE);
        PlayerPrefs.DeleteKey(KEY_ENERGY_JUST_USED);
        PlayerPrefs.DeleteKey(KEY_ENERGY_TUTORIAL);

        // The defaults match the constructor: sound and music on, 3 lives, first world and level.
        m_sound_enabled = 1;
        m_music_enabled = 1;
        m_lives = 3;
        m_current_world = game_manager.game_worlds.BAMBOO;
        m_current_level = game_manager.game_levels.ONE;
        m_previous_world = game_manager.game_worlds.BAMBOO;
        m_previous_level = game_manager.game_levels.ONE;
        m_scores[(int)score_types.COINS] = 0;
        m_scores[(int)score_types.UNIQUES] = 0;
        m_progression_manager.highest_available_world = game_manager.game_worlds.BAMBOO;
        m_progression_manager.highest_available_level = game_manager.game_levels.ONE;
        // Marks the next run as a first run for the progression manager.
        m_progression_manager.is_first_run = true;
        m_skin_equipped = constants.skins.NORMAL;
        for (int i = 0; i < (int)power_ups.MAX; i++)
        {
            m_power_up_count[i] = 0;
        }
        for (game_manager.game_worlds world = game_manager.game_worlds.BAMBOO; world <= game_manager.game_worlds.SPACE; world++)
        {
            for (game_manager.game_levels level = game_manager.game_levels.ONE; level <= game_manager.game_levels.SIX; level++)
            {
                game_progression_manager.level_progression_info info = m_progression_manager.get_level_progression_info_for_level(world, level);
                info.m_coins_collected = 0;
                info.m_uniques_collected = 0;
                info.m_lives_used = 0;
                info.m_best_score = 0;
                info.m_enemies_killed = 0;
                info.m_time_to_finish = 0;
                // INVALID marks the level as unrated.
                info.m_rating = game_manager.game_ratings.INVALID;
            }
        }

        for (int i = 0; i < 10; ++i)
        {
            m_skin_owned[i] = false;
        }
        // Strings reset to empty rather than null. Empty strings are what save writes and what
        // load returns for missing keys.
        m_daily_gift_date = string.Empty;
        m_facebook_access_token = string.Empty;

        m_dont_use_server = 0;

        for (int i = 0; i < m_offline_scores.Length; ++i)
        {
            m_offline_scores[i] = 0;
        }

        for (int i = 0; i < m_world_unlocked.Length; ++i)
        {
            m_world_unlocked[i] = 0;
        }

        m_energy = 0;
        m_last_energy_date = string.Empty;
        m_energy_just_used = 0;
        m_energy_tutorial_seen = 0;
    }    

    public void add_to_recent_play_score(constants.SCORE_TYPE score_type, int score)
    {
        // Adds the event to its type's list and keeps the running total in step. score_type must
        // index an existing list.
        m_recent_play_score[(int)score_type].Add(score);
        m_current_score += score;          
    }

    public void clear_recent_play_score()
    {
        // The total is always zeroed, but the lists are replaced only when a level manager exists.
        // Otherwise old entries remain, and calculate_recent_score can then differ from
        // get_current_score.
        m_current_score = 0;

        if (game_manager.current_level_manager != null)
        {
            for (int i = 0; i < m_recent_play_score.Length; i++)
            {
                m_recent_play_score[i] = new List<int>();
            }
        }
    }

    public int get_current_score()
    {
        // Returns the running total kept by add_to_recent_play_score, without re-summing the
        // lists.
        return m_current_score;
    }

    /// <summary>
    /// Re-sums every entry of every list. For example, lists {10, 10} and {5} give 25.
    /// </summary>
    public int calculate_recent_score()
    {
        int result_score = 0;
        for (int i = 0; i < m_recent_play_score.Length; i++)
        {
            List<int> score_list = m_recent_play_score[i];
            for (int j = 0; j < score_list.Count; j++)
            {
                result_score += score_list[j];
            }
        }
        return result_score;
    }

    public bool has_saved_level()
    {
        // if version number doesn't match, clear saved level.
        float version = -1.0f;
        // A missing key keeps the version at -1, which fails the match below.
        if (PlayerPrefs.HasKey(KEY_VERSION_NUMBER))
        {
            version = playerprefs_decrypt_float(KEY_VERSION_NUMBER);
        }

        // Uses the same exact-match test as load_user_data.
        if (Mathf.Abs(version - 0.004f) < float.Epsilon)
        {
            return PlayerPrefs.HasKey("LEVEL_SAVE");
        }
        else
        {
            // A save from another version is removed but not flushed here.
            PlayerPrefs.DeleteKey("LEVEL_SAVE");
            return false;
        }
    }

    public void clear_saved_level()
    {
        // Flushes only when there was something to remove.
        if (PlayerPrefs.HasKey("LEVEL_SAVE"))
        {
            PlayerPrefs.DeleteKey("LEVEL_SAVE");
            PlayerPrefs.Save();
        }
    }

    // encrypting/decrypting functions
    public static void playerprefs_encrypt_string(string playerprefs_key, string data_to_encrypt)
    {
        // The token key is stored as plain text. Every other string key goes through encrypt.
        if (playerprefs_key == KEY_FACEBOOK_TOKEN)
        {
            PlayerPrefs.SetString(playerprefs_key, data_to_encrypt);
        }
        else
        {
            // encrypt string
            string encrypted_string = encrypt(data_to_encrypt);
            PlayerPrefs.SetString(playerprefs_key, encrypted_string);
        }
    }

    /// <summary>
    /// The int is turned into decimal text and then encrypted into a string, so these keys must be
    /// read with playerprefs_decrypt_int, not PlayerPrefs.GetInt.
    /// </summary>
    public static void playerprefs_encrypt_int(string playerprefs_key, int data_to_encrypt)
    {
        // encrypt string
        string encrypted_string = encrypt(data_to_encrypt.ToString());        
        PlayerPrefs.SetString(playerprefs_key, encrypted_string);        
    }

    public static void playerprefs_encrypt_float(string playerprefs_key, float data_to_encrypt)
    {
        // encrypt string
        string encrypted_string = encrypt(data_to_encrypt.ToString());
        PlayerPrefs.SetString(playerprefs_key, encrypted_string);        
    }

    public static string playerprefs_decrypt_string(string playerprefs_key)
    {
        string encrypted_string = PlayerPrefs.GetString(playerprefs_key);
        // An empty or missing value is logged and returned as string.Empty without attempting to
        // decrypt.
        if (string.IsNullOrEmpty(encrypted_string))
        {            
            debug_velvevio.log("NULL DATA " + playerprefs_key , false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
            return string.Empty;
        }
        if (playerprefs_key == KEY_FACEBOOK_TOKEN)
        {            
            return encrypted_string;
        }
        return decrypt(encrypted_string);        
    }

    public static int playerprefs_decrypt_int(string playerprefs_key)
    {
        // PlayerPrefs.GetString returns an empty string for a missing key, so a missing key takes
        // the 0 path.
        string encrypted_string = PlayerPrefs.GetString(playerprefs_key);
        if (string.IsNullOrEmpty(encrypted_string))
        {            
            return 0;
        }
        int result = 0;                 
        // decrypt returns empty on a malformed value, which TryParse rejects. Missing, malformed
        // and non-numeric values all come back as 0, indistinguishable from a stored 0.
        if (int.TryParse(decrypt(encrypted_string), out result))
        {
            return result;
        }
        return 0;
    }

    public static float playerprefs_decrypt_float(string playerprefs_key)
    {        
        string encrypted_string = PlayerPrefs.GetString(playerprefs_key);
        if (string.IsNullOrEmpty(encrypted_string))
        {
            return 0.0f;
        }
        float result = 0.0f;
        // Same fallback as the int reader. Any failure yields 0.0f.
        if (float.TryParse(decrypt(encrypted_string), out result))
        {
            return result;
        }
        return 0.0f;
    }

    private static string encrypt(string string_to_encrypt)
    {
        // Empty or null input is stored as an empty string and never encrypted.
        if (string.IsNullOrEmpty(string_to_encrypt))
        {
            return string.Empty;
        }
        SHA256 sha = SHA256.Create();
        // SHA-256 gives 32 bytes, so Rijndael runs with a 256-bit key. The same seed always
        // produces the same key, which is what lets decrypt reproduce it.
        byte[] key = sha.ComputeHash(Encoding.ASCII.GetBytes(ms_key_base));
        RijndaelManaged rijndael = new RijndaelManaged();
        rijndael.Key = key;
        // A fresh random IV on each call means the same value encrypts to different text on every
        // save. The IV travels with the ciphertext so decrypt can reverse it.
        rijndael.GenerateIV();
        ICryptoTransform encryptor = rijndael.CreateEncryptor(rijndael.Key, rijndael.IV);
        byte[] plain_bytes = Encoding.ASCII.GetBytes(string_to_encrypt);
        byte[] encrypted_bytes = encryptor.TransformFinalBlock(plain_bytes, 0, plain_bytes.Length);
        // Stored form is base64 ciphertext, the "$1234$" separator, then the base64 IV. The base64
        // alphabet has no '$', so the separator cannot occur inside either part.
        return Convert.ToBase64String(encrypted_bytes) + "$1234$" + Convert.ToBase64String(rijndael.IV);
    }

    private static string decrypt(string string_to_decrypt)
    {
        SHA256 sha = SHA256.Create();
        byte[] key = sha.ComputeHash(Encoding.ASCII.GetBytes(ms_key_base));
        // Splitting on the separator gives [ciphertext, IV]. RemoveEmptyEntries drops empty
        // pieces, so text with no separator yields a single part.
        string[] parts = string_to_decrypt.Split(new string[] { "$1234$" }, StringSplitOptions.RemoveEmptyEntries);
        // Anything without both parts is logged and returned empty, which the typed readers turn
        // into 0 or string.Empty.
        if (parts.Length < 2)
        {
            debug_velvevio.log("DECRYPT PROBLEM!  " + string_to_decrypt, false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
            return string.Empty;
        }
        RijndaelManaged rijndael = new RijndaelManaged();
        rijndael.Key = key;
        // Both sides use RijndaelManaged's default mode and padding, so only the key and the
        // stored IV must match.
        rijndael.IV = Convert.FromBase64String(parts[1]);
        ICryptoTransform decryptor = rijndael.CreateDecryptor(rijndael.Key, rijndael.IV);
        byte[] encrypted_bytes = Convert.FromBase64String(parts[0]);
        // A wrong seed or damaged ciphertext throws CryptographicException here, and bad base64
        // above throws FormatException. Neither is caught in this class.
        byte[] plain_bytes = decryptor.TransformFinalBlock(encrypted_bytes, 0, encrypted_bytes.Length);
        // Decodes with ASCII to mirror encrypt. Characters outside ASCII are already lost at
        // encryption.
        return Encoding.ASCII.GetString(plain_bytes);
    }
}
