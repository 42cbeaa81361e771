/*
 * Acts as a scene-surviving Unity singleton and a mostly static facade over the game's state,
 * saved data, level progression, audio, buttons and camera settings. The `instance` getter creates
 * the singleton lazily on first access. It either adopts a game_manager already in the scene or
 * builds a new persistent game object, then runs `init` to create the sub-managers. Saved player
 * data (current world and level, lives, energy, skins) lives in the data manager, and per-level
 * statistics live in the progression manager, which the data manager also receives at
 * construction. Pausing and resuming message every active GameObject and switch `Time.timeScale`.
 * Scene changes go through "loading_scene", with the target name kept in a static field.
 */
using UnityEngine;
using System.Collections.Generic;

public class game_manager : MonoBehaviour
{
    /// <summary>
    /// Starting lives for each world. DEFAULT has the same value as BAMBOO, so both resolve to 3.
    /// `set_initial_lives` picks a value from the current world, while `get_initial_lives` picks
    /// one from the highest available world.
    /// </summary>
    public enum game_initial_lives
    {
        BAMBOO         = 3,
        MOUNTAIN_BASE  = 4,
        MOUNTAIN_PEAKS = 5,
        SKY            = 6,
        SPACE          = 7,
        
        DEFAULT        = 3
    }
    
    /// <summary>
    /// Worlds are numbered from 1, and INVALID (0) falls outside every range check. NUM_WORLDS
    /// equals SPACE's value of 5, so it is a count rather than a past-the-end sentinel. Loops and
    /// range checks treat BEGIN..END (BAMBOO..SPACE) as inclusive.
    /// </summary>
    public enum game_worlds
    {
        INVALID = 0,
        
        BAMBOO = 1,
        MOUNTAIN_BASE = 2,
        MOUNTAIN_PEAKS = 3,
        SKY = 4,
        SPACE = 5,
        
        NUM_WORLDS = 5,
        
        /* for compatibility */
        BEGIN = BAMBOO,
        END = SPACE
    }
    
    /// <summary>
    /// Levels are numbered 1 to 6, and NUM_LEVELS aliases SIX. `get_level_index` uses END (6) as
    /// the number of levels per world when it flattens a world/level pair into one index.
    /// </summary>
    public enum game_levels : int
    {
        INVALID = 0,
        
        ONE = 1,
        TWO = 2,
        THREE = 3,
        FOUR = 4,
        FIVE = 5,
        SIX = 6,
        
        NUM_LEVELS = SIX,
        
        /* for compatibility */
        BEGIN = ONE,
        END = SIX
    }
    
    /// <summary>
    /// Ratings are ordered from LOCKED (0) up to THREE_STAR (4), and INVALID is -1, below all of
    /// them.
    /// </summary>
    public enum game_ratings : int
    {
        INVALID = -1,
        LOCKED  = 0,
        UNLOCKED = 1,
        ONE_STAR = 2,
        TWO_STAR = 3,
        THREE_STAR = 4
    }
    
    /// <summary>
    /// The static `beat_me_player_db_info` property reads and writes this field through `instance`.
    /// </summary>
    public player_info m_beat_me_player_db_info = new player_info();
    
    /* width of the world the camera shows, in world units */
    public const float GAME_WIDTH = 768.0f;
    /// <summary>
    /// Half of GAME_WIDTH, which is 384 world units.
    /// </summary>
    public const float GAME_WIDTH_HALVED = GAME_WIDTH / 2.0f;
    
    /// <summary>
    /// These statics belong to the class and not to the instance. Their properties therefore read
    /// and write them without going through `instance`, so they never trigger creation of the
    /// manager.
    /// </summary>
    public static float ms_foreground_offset_from_previus_level;
    public static float ms_background_offset;
    public static bool m_bg_sprites_fade;
    
    /// <summary>
    /// Holds the scene name that `load_screen` stores before switching to "loading_scene". As a
    /// static, it keeps its value across that scene change.
    /// </summary>
    private static string m_level_for_loading_scene;

    /// <summary>
    /// Set to true in OnApplicationQuit. From then on the `instance` getter skips both the scene
    /// lookup and the creation of a new object, and returns the null left in ms_instance.
    /// </summary>
    private static bool ms_application_quit;
    
    /// <summary>
    /// Write-once token; see the `pushwoosh_token` setter.
    /// </summary>
    private static string m_pushwoosh_token;
    
    /* This should always be set to point to the instance of this script attached to the game manager game object in the scene */
    private static game_manager ms_instance;
    
    /// <summary>
    /// The state, progression, data and button managers are all created in `init`. Every static
    /// accessor that goes through `instance` depends on them.
    /// </summary>
    private game_state_manager m_state_manager;
    private game_data_manager m_data_manager;
    private game_progression_manager m_progression_manager;
    /// <summary>
    /// Set through register_current_level_manager. Null means no level is running, which is what
    /// is_in_game and the skin setter test for.
    /// </summary>
    private worlds_common_level_manager m_current_level_manager;
    private common_button_manager m_button_manager;
    private tk2dCameraResolutionOverride m_camera_resolution_override;
    /// <summary>
    /// These two components are assigned only on the path where the `instance` getter builds a new
    /// game object. If an existing game_manager is found instead, this code leaves them unassigned.
    /// </summary>
    private worlds_common_script_audio_manager m_world_audio_script;
    private common_script_particle_manager m_particle_manager_script;
    /// <summary>
    /// Stays null until init_iap_manager is called.
    /// </summary>
    private common_script_iap_manager m_iap_manager;
    private bool m_has_fb_challenger;
    private bool m_level_was_restarted;
    private bool m_restarting_level;
    
    /// <summary>
    /// In-memory flags kept on the instance; this class does not save them.
    /// </summary>
    private bool m_progressed_level;
    private bool m_finished_level;

    /* async loading */
    private AsyncOperation m_async_scene;

    /* whether we've seen the logo or not on the title page */
    private bool m_was_logo_displayed;

    /// <summary>
    /// Mirrors of the last audio settings applied through set_audio_music_enabled and
    /// set_audio_sfx_enabled. Both start as true.
    /// </summary>
    private bool is_audio_music_enabled = true;
    private bool is_audio_sfx_enabled = true;

    public static float foreground_offset_from_previus_level
    {
        get { return ms_foreground_offset_from_previus_level; }
        set { ms_foreground_offset_from_previus_level = value; }
    }

    /// <summary>
    /// Lazy singleton access. The getter does work only while nothing is cached and the application
    /// is not quitting, so `init` runs once per cached instance. After OnApplicationQuit, the
    /// getter returns null.
    /// </summary>
    public static game_manager instance
    {
        get
        {
            if (ms_instance == null && !ms_application_quit)
            {       
                // A game_manager already placed in the scene is adopted and initialised. This code
                // does not mark that object DontDestroyOnLoad.
                ms_instance = (game_manager)FindObjectOfType(typeof(game_manager));
                if (ms_instance == null)
                {
                    if (ms_application_quit == true)
                    {
                        debug_velvevio.log("Game Manager is being instantiated after OnApplicationQuit()", true, true);
                        return null;
                    }
                    
                    // No game_manager exists, so one is built on a new game object. The audio and
                    // particle components are added before `init`, and the object is kept across
                    // scene loads.
                    GameObject obj = new GameObject("game_manager");
                    ms_instance = obj.AddComponent<game_manager>();
                    
                    //add the audio script
                    ms_instance.m_world_audio_script = ms_instance.gameObject.AddComponent<worlds_common_script_audio_manager>();
                    
                    //add the particle manager script
                    ms_instance.m_particle_manager_script = ms_instance.gameObject.AddComponent<common_script_particle_manager>();
                    
                    DontDestroyOnLoad(obj);
                    ms_instance.init();
                }
                else
                {
                    ms_instance.init();
                }
            }
            
            return ms_instance;
        }
    }
    
    /* Use this to see if the instance is valid, or the code used to create it
    has run (for both on or off the main thread).  This is preferrable if you are
    just trying to find out if the instance is valid. */
    public static bool is_initialized
    {
        // Unlike `instance`, this test never finds or creates the manager. It only reports whether
        // one is currently cached.
        get { return ms_instance == null ? false : true; }
    }
    
    /* For external access to the current level manager */
    public static worlds_common_level_manager current_level_manager
    {
        // Goes through `instance`, so calling it can create the manager. The result is null
        // outside a level.
        get { return instance.m_current_level_manager; }
    }
    
    public static tk2dCameraResolutionOverride camera_resolution_override
    {
        get { return instance.m_camera_resolution_override; }
    }
    
    public static common_button_manager button_manager
    {
        get { return instance.m_button_manager; }
    }
    
    public static worlds_common_script_audio_manager world_audio_script
    {
        get { return instance.m_world_audio_script; }
    }
    
    /* For external access to the particle manager script */
    public static common_script_particle_manager particle_manager_script
    {
        get { return instance.m_particle_manager_script; }
    }
    
    public static common_script_iap_manager iap_manager_script
    {
        get { return instance.m_iap_manager; }
    }
    
    public static bool has_fb_challenger
    {
        get { return instance.m_has_fb_challenger; }
        set { instance.m_has_fb_challenger = value; }
    }

    public static bool was_logo_displayed
    {
        get { return instance.m_was_logo_displayed; }
        set { instance.m_was_logo_displayed = value; }
    }

    public static player_info beat_me_player_db_info
    {
        get { return instance.m_beat_me_player_db_info; }
        set { instance.m_beat_me_player_db_info = value; }
    }
    
    /// <summary>
    /// These properties forward to the data manager. They need `init` to have run, which the
    /// `instance` getter guarantees.
    /// </summary>
    public static string facebook_access_token_data
    {
        get { return instance.m_data_manager.facebook_access_token; }
        set { instance.m_data_manager.facebook_access_token = value;}
    }

    public static bool dont_use_server
    { 
        get { return instance.m_data_manager.dont_use_server; }
        set { instance.m_data_manager.dont_use_server = value; }
    }

    public static constants.skins skin_equipped
    {
        get { return instance.m_data_manager.skin_equipped; }
        // Stores the new skin. When no level manager is registered, it also refreshes the
        // "player_icon" object's skin, but only if that object and its map icon component are both
        // present.
        set
        {
            instance.m_data_manager.skin_equipped = value;
             // not in game
             if (instance.m_current_level_manager == null)
             {
                 GameObject icon_object = GameObject.Find("player_icon");
                 if (icon_object != null)
                 {
                     menu_world_select_map_player_icon icon_script = icon_object.GetComponent<menu_world_select_map_player_icon>();
                     if (icon_script != null)
                     {
                         icon_script.update_icon_skin();
                     }
                 }
             }
         }
     }

    public static string level_for_loading_scene
    {
        get { return m_level_for_loading_scene; }
        set { m_level_for_loading_scene = value; }
    }

    public static string daily_gift_date
	{	
        get { return instance.m_data_manager.daily_gift_date; }
        set { instance.m_data_manager.daily_gift_date = value; }
	}
	
    public static bool level_was_restarted
    {
        get { return instance.m_level_was_restarted; }
        set { instance.m_level_was_restarted = value; }
    }
    
    public static float background_offset
    {
        get { return ms_background_offset; }
        set { ms_background_offset = value; }
    }
    
    public static string pushwoosh_token
    {
        get { return m_pushwoosh_token; }
        // Only the first non-null value sticks. For example, setting "a" and then "b" leaves "a".
        // Setting null leaves the field null, so a later non-null value can still be stored.
        set
        {
            if (m_pushwoosh_token == null)
            {
                m_pushwoosh_token = value;
            }
        }
    }

    public static int energy
    {
        get { return instance.m_data_manager.energy;  }
        set { instance.m_data_manager.energy = value; }
    }

    public static string last_energy_date
    {
        get { return instance.m_data_manager.last_energy_date; }
        set { instance.m_data_manager.last_energy_date = value; }
    }

    public static bool energy_just_used
    {
        get { return instance.m_data_manager.energy_just_used; }
        set { instance.m_data_manager.energy_just_used = value; }
    }

    public static bool energy_tutorial_seen
    {
        get { return instance.m_data_manager.energy_tutorial_seen; }
        set { instance.m_data_manager.energy_tutorial_seen = value; }
    }

    public static bool bg_sprites_faded
    {
        get { return m_bg_sprites_fade; }
        set { m_bg_sprites_fade = value; }
    }

    /* We are trying to follow a model where anything that needs to be saved off that CANNOT be done in OnApplicationPause (like saving to player prefs, sending data to push notification server, etc..),
       put that in OnApplicationQuit. That can then call some function (SetDataOnApplicationQuit, or something of that ilk) to save off any vital save data */
    public void OnApplicationQuit()
    {
        // The level manager's quit hook runs before save_user_data, so anything it hands over in
        // that call is in place when the save runs.
        if (current_level_manager != null)
            current_level_manager.SetDataOnApplicationQuit();

        save_user_data();
        
        debug_velvevio.log("calling cache profile pictures");
        game_db.instance.facebook_cache_profile_pictures();
        // Clearing the instance and raising the quit flag means later `instance` reads return null
        // instead of building a new game object while the application shuts down.
        ms_instance = null;
        ms_application_quit = true;
        debug_velvevio.log("Game manager OnApplicationQuit");
    }

    public void OnApplicationPause(bool paused)
    {
        // Data is saved and pictures are cached only when the application is being paused, not
        // when it resumes.
        if (paused)
        {
            save_user_data();
            
            debug_velvevio.log("calling cache profile pictures");
            game_db.instance.facebook_cache_profile_pictures();
        }
    }

    void OnDestroy()
    {
        debug_velvevio.log("Game manager being destroyed");
    }

    public static bool has_saved_level()
    {
        return instance.m_data_manager.has_saved_level();
    }

    /// <summary>
    /// Loads the scene for the current world and level. For example, SKY and THREE give
    /// "world_4_level_3".
    /// </summary>
    public void load_saved_level()
    {
        load_screen(get_level_name(m_data_manager.current_world, m_data_manager.current_level));
    }

    public void clear_saved_level()
    {
        if (m_data_manager != null)
        {
            m_data_manager.clear_saved_level();
        }
        
    }

    /// <summary>
    /// Builds the camera override from the current screen size, fitting the width with a constant
    /// fit mode, and then creates the sub-managers. The progression manager must exist before the
    /// data manager, because it is passed to the data manager's constructor.
    /// </summary>
    private void init()
    {
        m_camera_resolution_override = new tk2dCameraResolutionOverride();
        m_camera_resolution_override.name = "camera_override";
        m_camera_resolution_override.height = Screen.height;
        m_camera_resolution_override.width = Screen.width;
        m_camera_resolution_override.autoScaleMode = tk2dCameraResolutionOverride.AutoScaleMode.FitWidth;
        m_camera_resolution_override.fitMode = tk2dCameraResolutionOverride.FitMode.Constant; 
        
        m_state_manager = new game_state_manager();
        m_progression_manager = new game_progression_manager();
        m_data_manager = new game_data_manager(m_progression_manager);
        m_button_manager = new common_button_manager();

        // The game keeps running when it loses focus, and the screen is kept from dimming or
        // sleeping.
        Application.runInBackground = true;

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
    
    /* Entry point for initialization of iap for platforms that support it (Android, iOS). */ 
    public static void init_iap_manager()
    {
        instance.m_iap_manager = new common_script_iap_manager();
    }

    /// <summary>
    /// Paused is judged only from Time.timeScale being zero, not from the state manager's state.
    /// </summary>
    public static bool is_game_paused()
    {
        if (Time.timeScale == 0.0f)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Sends the message to every active GameObject that FindObjectsOfType returns. Objects without
    /// a matching method are skipped by default, because the option is DontRequireReceiver.
    /// </summary>
    public static void broadcast_message(string method, SendMessageOptions option = SendMessageOptions.DontRequireReceiver)
    {
        GameObject[] game_objects = (GameObject[])FindObjectsOfType(typeof(GameObject));

        foreach (GameObject game_obj in game_objects)
        {
            game_obj.SendMessage(method, option);
        }
    }

    /// <summary>
    /// Order matters here. The state becomes PAUSED first, then every active object gets
    /// OnPauseGame, and only after that is time stopped. Handlers therefore see the PAUSED state
    /// while timeScale is still unchanged.
    /// </summary>
    public static void pause_game_play()
    {
        debug_velvevio.log("PAUSE_GAME_PLAY");
        instance.m_state_manager.set_state(game_state_manager.game_state.PAUSED);
        GameObject[] game_objects = (GameObject[])FindObjectsOfType(typeof(GameObject));

        foreach (GameObject game_obj in game_objects)
        {
            game_obj.SendMessage("OnPauseGame", SendMessageOptions.DontRequireReceiver);
        }

        Time.timeScale = 0.0f;
    }

    /// <summary>
    /// The three skrim methods forward to the level manager and do nothing when no level is
    /// registered.
    /// </summary>
    public void prerender_skrim()
    {
        if (current_level_manager != null)
        {
            current_level_manager.prerender_skrim();
        }
    }

    public void postrender_skrim()
    {
        if (current_level_manager != null)
        {
            current_level_manager.postrender_skrim();
        }
    }

    public void skrim_deactivate()
    {
        if (current_level_manager != null)
        {
            current_level_manager.skrim_deactivate();
        }
    }

    /// <summary>
    /// This mirrors the pause sequence in reverse. OnResumeGame is sent while timeScale is still 0,
    /// then time restarts, and finally the state manager goes back to its previous state.
    /// </summary>
    public static void resume_game_play()
    {
        debug_velvevio.log("RESUME_GAME_PLAY");

        GameObject[] game_objects = (GameObject[])FindObjectsOfType(typeof(GameObject));

        foreach (GameObject game_obj in game_objects)
        {
            game_obj.SendMessage("OnResumeGame", SendMessageOptions.DontRequireReceiver);
        }

        Time.timeScale = 1.0f;

        instance.m_state_manager.set_state(instance.m_state_manager.get_previous_state());
    }

    /// <summary>
    /// Stores the target name, stops every Go tween and the audio stream, and then loads
    /// "loading_scene" synchronously. The target name travels in the static
    /// `level_for_loading_scene` field.
    /// </summary>
    public void load_screen(string screen_name)
    {   
        level_for_loading_scene = screen_name;
        Go.killAllTweens();
        world_audio_script.stop_stream();
        Application.LoadLevel("loading_scene");
    }
    
    /// <summary>
    /// The -1 and +1 cancel out, so the numbers are the enum values themselves. For example,
    /// MOUNTAIN_PEAKS (3) and FIVE (5) give "world_3_level_5".
    /// </summary>
    public static string get_level_name(game_worlds world, game_levels level)
    {
        return "world_" + ((int)world - 1 + 1) + "_level_" + ((int)level - 1 + 1);  
    }

    /// <summary>
    /// Starts loading the scene but holds back its activation. Only one pending operation is kept,
    /// so a second call replaces the first.
    /// </summary>
    public void load_in_background_next_level(string level_name_to_load)
    {
        m_async_scene = Application.LoadLevelAsync(level_name_to_load);
        m_async_scene.allowSceneActivation = false;
    }

    /// <summary>
    /// Lets the scene held by load_in_background_next_level activate. That method must have run
    /// first, or m_async_scene is null.
    /// </summary>
    public void start_loaded_level_from_background()
    {
        m_async_scene.allowSceneActivation = true;
    }
    
    /// <summary>
    /// Passing null marks the game as not in a level for is_in_game and the skin setter.
    /// </summary>
    public static void register_current_level_manager(worlds_common_level_manager level_manager)
    {
        instance.m_current_level_manager = level_manager;
    }

    /// <summary>
    /// Loading and resetting happen only when PlayerPrefs has a "PROFILE_NAME" key; otherwise the
    /// data manager keeps its current values. Saving has no such check.
    /// </summary>
    public static void load_user_data()
    {
        if (PlayerPrefs.HasKey("PROFILE_NAME"))
        {
            instance.m_data_manager.load_user_data();
        }
    }

    public static void save_user_data()
    {
        instance.m_data_manager.save_user_data();
    }

    public static void reset_user_data()
    {
        if (PlayerPrefs.HasKey("PROFILE_NAME"))
        {
            instance.m_data_manager.reset_user_data();
        }
    }

    /// <summary>
    /// The highest available world and level are kept in the progression manager, while the current
    /// and previous world and level are kept in the data manager.
    /// </summary>
    public static game_worlds get_highest_world()
    {
        return instance.m_progression_manager.highest_available_world;
    }
    
    public static void set_highest_world(game_worlds world)
    {
        instance.m_progression_manager.highest_available_world = world;
    }

    public static game_levels get_highest_level()
    {
        return instance.m_progression_manager.highest_available_level;
    }

    public static void set_highest_level(game_levels level)
    {
        instance.m_progression_manager.highest_available_level = level;
    }

    public static game_worlds get_current_world()
    {
        return instance.m_data_manager.current_world;
    }

    public static void set_current_world(game_worlds world)
    {
        instance.m_data_manager.current_world = world;
    }   

    public static game_levels get_current_level()
    {
        return instance.m_data_manager.current_level;
    }

    public static void set_current_level(game_levels level)
    {
        instance.m_data_manager.current_level = level;
    }

    public static game_worlds get_previous_world()
    {
        return instance.m_data_manager.previous_world;
    }
    
    public static void set_previous_world(game_worlds world)
    {
        instance.m_data_manager.previous_world = world;
    }   

    public static game_levels get_previous_level()
    {
        return instance.m_data_manager.previous_level;
    }

    public static void set_previous_level(game_levels level)
    {
        instance.m_data_manager.previous_level = level;
    }

    public static bool get_progressed_level()
    {
        return instance.m_progressed_level;
    }

    public static void set_progressed_level(bool progressed_level)
    {
        instance.m_progressed_level = progressed_level;
    }

    public static bool get_finished_level()
    {
        return instance.m_finished_level;
    }

    public static void set_finished_level(bool finished_level)
    {
        instance.m_finished_level = finished_level;
    }

    public static int get_lives()
    {
        return instance.m_data_manager.lives;
    }
    
    /// <summary>
    /// Negative values are clamped to 0 before being stored, and the stored value is returned. For
    /// example, -2 stores and returns 0, and 4 stores and returns 4.
    /// </summary>
    public static int set_lives(int num_lives)
    {
        int lives = (num_lives > 0) ? num_lives : 0;
        instance.m_data_manager.lives = lives;
        return lives;
    }

    public static bool world_is_unlocked(int world)
    {
        return instance.m_data_manager.world_is_unlocked(world);
    }

    public static void unlock_world(int world)
    {
        instance.m_data_manager.unlock_world(world);
    }

    /// <summary>
    /// Records a death in the progression data for the current world and level, then removes one
    /// life. Because set_lives clamps, 1 life becomes 0, and 0 lives stays 0. The variable `num` is
    /// used only for logging.
    /// </summary>
    public static void kill_player()
    {
        instance.m_progression_manager.kill_player(instance.m_data_manager.current_world, instance.m_data_manager.current_level);
        debug_velvevio.log("lives before : " + get_lives());
        int num = get_lives() - 1;
        debug_velvevio.log("set lives : " + num);
        set_lives(get_lives() - 1);
        debug_velvevio.log("lives after : " + get_lives());
    }

    public static int get_num_power_ups_remaining(game_data_manager.power_ups power_up)
    {
        return instance.m_data_manager.get_power_ups_remaining(power_up);
    }
    
    /// <summary>
    /// Adding power-ups saves user data at once. power_up_used and set_power_ups_owned do not save
    /// anything themselves.
    /// </summary>
    public static void add_power_ups(game_data_manager.power_ups power_up, int number_to_add)
    {
        instance.m_data_manager.add_power_ups(power_up, number_to_add);
        instance.m_data_manager.save_user_data();
    }

    public static void power_up_used(game_data_manager.power_ups power_up)
    {
        instance.m_data_manager.power_up_used(power_up);
    }
    
    public static void set_power_ups_owned(game_data_manager.power_ups power_up, int number_to_set)
    {
        instance.m_data_manager.set_power_ups_owned(power_up, number_to_set);
    }

    public static void save_power_up_data()
    {
        instance.m_data_manager.save_power_up_data();
    }

    public static int get_score_for_level(game_worlds world, game_levels level)
    {
        return instance.m_progression_manager.get_score_for_level(world, level);
    }

    /// <summary>
    /// Offline scores go through the data manager, while level scores go through the progression
    /// manager.
    /// </summary>
    public static void set_offline_score(game_manager.game_worlds world, game_manager.game_levels level, int score)
    {
        instance.m_data_manager.set_offline_score(world, level, score);
    }

    public static int get_offline_score(int level)
    {
        return instance.m_data_manager.get_offline_score(level);
    }

    public static void set_score_for_level(game_worlds world, game_levels level, int score)
    {
        instance.m_progression_manager.set_score_for_level(world, level, score);
    }

    public static int get_total_coins_for_level(game_worlds world, game_levels level)
    {
        return instance.m_progression_manager.get_total_coins_for_level(world, level);
    }

    public static void set_total_coins_for_level(game_worlds world, game_levels level, int total_coins)
    {
        instance.m_progression_manager.set_total_coins_for_level(world, level, total_coins);
    }

    /// <summary>
    /// The current-level helpers use the data manager's current world and level as the key into the
    /// progression data.
    /// </summary>
    public static int get_coins_collected_for_current_level()
    {
        return instance.m_progression_manager.get_coins_collected_for_level(instance.m_data_manager.current_world, instance.m_data_manager.current_level);
    }

    public static void reset_coins_collected_for_current_level()
    {
        instance.m_progression_manager.set_coins_collected_for_level(instance.m_data_manager.current_world, instance.m_data_manager.current_level, 0);
    }

    /// <summary>
    /// Unlike its neighbours, this is an instance method. It must be called on `instance`.
    /// </summary>
    public int get_coins_collected_for_level(game_worlds world, game_levels level)
    {
        return m_progression_manager.get_coins_collected_for_level(world, level);
    }
    
    public static void collect_coin()
    {
        instance.m_progression_manager.collect_coin(instance.m_data_manager.current_world, instance.m_data_manager.current_level);
    }

    public static int get_total_uniques_for_level(game_worlds world, game_levels level)
    {
        return instance.m_progression_manager.get_total_uniques_for_level(world, level);
    }

    public static void set_total_uniques_for_level(game_worlds world, game_levels level, int total_uniques)
    {
        instance.m_progression_manager.set_total_uniques_for_level(world, level, total_uniques);
    }
 
    public static int get_uniques_collected_for_level(game_worlds world, game_levels level)
    {
        return instance.m_progression_manager.get_uniques_collected_for_level(world, level);
    }

    public static void set_uniques_collected_for_level(game_worlds world, game_levels level, int uniques_collected)
    {
        instance.m_progression_manager.set_uniques_collected_for_level(world, level, uniques_collected);
    }

    public static void unique_collected(game_worlds world, game_levels level)
    {
        instance.m_progression_manager.unique_collected(world, level);
    }

    public static void unique_collected()
    {
        instance.m_progression_manager.unique_collected(instance.m_data_manager.current_world, instance.m_data_manager.current_level);
    }

    public static int get_lives_used_for_level(game_worlds world, game_levels level)
    {
        return instance.m_progression_manager.get_lives_used_for_level(world, level);
    }

    public static void set_lives_used_for_level(game_worlds world, game_levels level, int lives_used)
    {
        instance.m_progression_manager.set_lives_used_for_level(world, level, lives_used);
    }

    public static int get_lives_used_for_current_level()
    {
        return instance.m_progression_manager.get_lives_used_for_level(instance.m_data_manager.current_world, instance.m_data_manager.current_level);
    }

    /// <summary>
    /// This overload records a death for the given world and level only. It leaves lives untouched,
    /// unlike the parameterless kill_player.
    /// </summary>
    public static void kill_player(game_worlds world, game_levels level)
    {
        instance.m_progression_manager.kill_player(world, level);
    }

    public static int get_total_enemies_for_level(game_worlds world, game_levels level)
    {
        return instance.m_progression_manager.get_total_enemies_for_level(world, level);
    }
    
    public static void set_total_enemies_for_level(game_worlds world, game_levels level, int total_enemies)
    {
        instance.m_progression_manager.set_total_enemies_for_level(world, level, total_enemies);
    }

    public static int get_enemies_killed_for_level(game_worlds world, game_levels level)
    {
        return instance.m_progression_manager.get_enemies_killed_for_level(world, level);
    }

    public static void set_enemies_killed_for_level(game_worlds world, game_levels level, int enemies_killed)
    {
        instance.m_progression_manager.set_enemies_killed_for_level(world, level, enemies_killed);
    }

    public static void kill_enemy(game_worlds world, game_levels level)
    {
        instance.m_progression_manager.kill_enemy(world, level);
    }

    public static int get_best_score_for_level(game_worlds world, game_levels level)
    {
        return instance.m_progression_manager.get_best_score_for_level(world, level);
    }

    public static void set_best_score_for_level(game_worlds world, game_levels level, int best_score)
    {
        instance.m_progression_manager.set_best_score_for_level(world, level, best_score);
    }

    public static float get_time_to_finish_for_level(game_worlds world, game_levels level)
    {
        return instance.m_progression_manager.get_time_to_finish_for_level(world, level);
    }

    public static void set_time_to_finish_for_level(game_worlds world, game_levels level, float time_to_finish)
    {
        instance.m_progression_manager.set_time_to_finish_for_level(world, level, time_to_finish);
    }

    public static game_ratings get_rating_for_level(game_worlds world, game_levels level)
    {
        return instance.m_progression_manager.get_rating_for_level(world, level);
    }
    
    public static void set_rating_for_level(game_worlds world, game_levels level, game_ratings rating)
    {
        instance.m_progression_manager.set_rating_for_level(world, level, rating);
    }

    public static game_state_manager.game_state get_current_state()
    {
        return instance.m_state_manager.get_state();
    }
    
    /// <summary>
    /// Passing true pauses all audio, and passing false calls resume with null.
    /// </summary>
    public static void pause_audio(bool pause_it)
    {
        if (pause_it)
        {
            instance.m_world_audio_script.pause_all_audio();
        }
        else
        {
            instance.m_world_audio_script.resume(null);
        }
    }
    
    /// <summary>
    /// The flag works the other way from its name. True pauses only the music, while false calls
    /// resume(null), the same call that pause_audio(false) makes.
    /// </summary>
    public static void pause_audio_music(bool is_enabled)
    {
        if (!is_enabled)
        {
            instance.m_world_audio_script.resume(null);
        }
        else
        {
            instance.m_world_audio_script.pause_music();
        }
    }
    
    /// <summary>
    /// Caches the flag, fades the stream channel to 1.0 when enabled or 0.0 when disabled, and
    /// copies the flag into the data manager's music_enabled. It does not save the data itself.
    /// </summary>
    public static void set_audio_music_enabled(bool is_enabled, bool save_setting = false)
    {
        instance.is_audio_music_enabled = is_enabled;

        if (is_enabled)
        {
            instance.m_world_audio_script.fade_stream_channel(0.0f, 1.0f);
        }
        else
        {
            instance.m_world_audio_script.fade_stream_channel(0.0f, 0.0f);
        }

        instance.m_data_manager.music_enabled = is_enabled;
    }
    
    public static bool get_is_audio_music_enabled()
    {
        return instance.is_audio_music_enabled;
    }
    
    public static void pause_audio_sfx(bool is_enabled)
    {
        if (!is_enabled)
        {
            instance.m_world_audio_script.resume(null);
        }
        else
        {
            instance.m_world_audio_script.pause_sfx();
        }
    }
    
    /// <summary>
    /// Caches the flag, sets the overall effects volume to 1.0 when enabled or -float.MaxValue when
    /// disabled, and copies the flag into the data manager's sound_enabled.
    /// </summary>
    public static void set_audio_sfx_enabled(bool is_enabled)
    {
        instance.is_audio_sfx_enabled = is_enabled;

        if (is_enabled)
        {
            instance.m_world_audio_script.all_sfx_volume = 1.0f;
        }
        else
        {
            instance.m_world_audio_script.all_sfx_volume = -float.MaxValue;
        }

        instance.m_data_manager.sound_enabled = is_enabled;
    }
    
    public static bool get_is_audio_sfx_enabled()
    {
        return instance.is_audio_sfx_enabled;
    }

    /// <summary>
    /// True only while a level manager is registered. This read goes through `instance` and so can
    /// create the manager.
    /// </summary>
    public static bool is_in_game()
    {
        return current_level_manager == null ? false : true;
    }

    public static bool is_restarting_level()
    {
        return instance.m_restarting_level;
    }

    public static void clear_restart_flag()
    {
        instance.m_restarting_level = false;
    }
    
    public bool has_completed_tutorial(game_data_manager.tutorial_types type)
    {
        return instance.m_data_manager.has_completed_tutorial(type);
    }

    public void set_tutorial_as_completed(game_data_manager.tutorial_types type)
    {
        instance.m_data_manager.set_tutorial_as_completed(type);
    }
    
    /// <summary>
    /// Adding a skin saves user data immediately, while set_skin_owned leaves saving to a later
    /// call.
    /// </summary>
    public static void add_skin(constants.skins skin)
    {
        instance.m_data_manager.add_skin(skin);
        instance.m_data_manager.save_user_data();
    }
    
    /// <summary>
    /// The NORMAL skin counts as owned without asking the data manager.
    /// </summary>
    public static bool skin_owned(constants.skins skin)
    {
        if (skin == constants.skins.NORMAL)
            return true;

        return instance.m_data_manager.skin_owned(skin);
    }

    public static void set_skin_owned(constants.skins skin, bool owned)
    {
        instance.m_data_manager.set_skin_owned(skin, owned);
    }

    public void clear_recent_score ()
    {
        instance.m_data_manager.clear_recent_play_score();
    }

    public void add_to_recent_score (constants.SCORE_TYPE score_type,int score)
    {
        instance.m_data_manager.add_to_recent_play_score(score_type,score);
    }

    public List<int>[] get_recent_score_list ()
    {
        return instance.m_data_manager.recent_play_score;
    }

    // return only aggregate score
    public static int get_recent_score ()
    {
        return instance.m_data_manager.get_current_score();
    }
    /// <summary>
    /// SKIN_BONUSES is indexed by the equipped skin's enum value and read as a percentage of the
    /// recent score. For example, a bonus of 10 on a score of 1234 gives 0.1 × 1234 = 123.4, which
    /// the cast truncates to 123.
    /// </summary>
    public int get_recent_bonus ()
    {
        float bonus = (float)((float)constants.SKIN_BONUSES[(int)skin_equipped] / 100);
        return (int)(bonus * get_recent_score());
    }
    
    /// <summary>
    /// Looks up the level's maximum score at its flat index. An invalid world or level maps to
    /// index 0 and so returns the first level's maximum.
    /// </summary>
    public static int get_max_score(game_worlds world, game_levels level)
    {
        int level_index = get_level_index(world, level);
        return (int)constants.SCORE_LEVEL_MAX[level_index];
    }
    
    public int get_max_score_for_current_level()
    {
        int level_index = get_level_index(instance.m_data_manager.current_world, instance.m_data_manager.current_level);
        return (int)constants.SCORE_LEVEL_MAX[level_index];
    }
    
    /// <summary>
    /// Stars come from the score as a fraction of the level's maximum. Above 0.96 earns 3 stars,
    /// above 0.55 earns 2, any positive fraction earns 1, and otherwise 0. With a maximum of 1000,
    /// scores of 980, 600, 100 and 0 give 3, 2, 1 and 0 stars.
    /// </summary>
    public int get_num_stars_score(int score, game_worlds world = game_worlds.INVALID, game_levels level = game_levels.INVALID)
    {
        int stars = 0;
        float ratio = 0;
        //if you pass in a specific world and level, it will return the star count
        if (world >= game_worlds.BEGIN && world <= game_worlds.END && level >= game_levels.BEGIN && level <= game_levels.END)
        {
            ratio = (float)score / (float)get_max_score(world, level);
        }
        else
        {
            ratio = (float)score / (float)get_max_score(instance.m_data_manager.current_world, instance.m_data_manager.current_level);
        }
        if (ratio > 0.96f)
        {
            stars = 3;
        }
        else if (ratio > 0.55f)
        {
            stars = 2;
        }
        else if (ratio > 1e-09f)
        {
            stars = 1;
        }
        
        return stars;
    }
    
    /// <summary>
    /// Flattens a world and level into one row-major index, with six levels per world. For example,
    /// SKY (4) and THREE (3) give (4-1)×6 + (3-1) = 20, and valid pairs cover 0 to 29.
    /// </summary>
    public static int get_level_index(game_worlds world, game_levels level)
    {
        int index = 0;
        
        if (world >= game_worlds.BEGIN && world <= game_worlds.END)
        {
            if (level >= game_levels.BEGIN && level <= game_levels.END)
            {
                index = ((int)world - 1) * ((int)game_levels.END) + ((int)level - 1);
            }
            else
            {
                // After the error is logged, index stays 0, which is the same index as BAMBOO
                // level ONE.
                debug_velvevio.log("get_level_progression_info_for_level(): invalid level specified", true, true);
            }
        }
        else
        {
            debug_velvevio.log("get_level_progression_info_for_level(): invalid world specified", true, true);
        }
        
        return index;
    }

    /// <summary>
    /// Sets and returns the starting lives for the current world. For example, MOUNTAIN_PEAKS
    /// stores and returns 5, and INVALID or any other unmatched value falls back to DEFAULT, which
    /// is 3.
    /// </summary>
    public static int set_initial_lives()
    {
        int lives = 0;
        switch (instance.m_data_manager.current_world)
        {
            case game_worlds.BAMBOO:
            {
                lives = (int)game_initial_lives.BAMBOO;
                instance.m_data_manager.lives = lives;
                return lives;    
            }

            case game_worlds.MOUNTAIN_BASE:
            {
                lives = (int)game_initial_lives.MOUNTAIN_BASE;    
                instance.m_data_manager.lives = lives;
                return lives;
            }
                
            case game_worlds.MOUNTAIN_PEAKS:
            {
                lives = (int)game_initial_lives.MOUNTAIN_PEAKS;
                instance.m_data_manager.lives = lives;
                return lives;
            }

            case game_worlds.SKY:
            {
                lives = (int)game_initial_lives.SKY;
                instance.m_data_manager.lives = lives;
                return lives;
            }

            case game_worlds.SPACE:
            {
                lives = (int)game_initial_lives.SPACE;
                instance.m_data_manager.lives = lives;
                return lives;
            }

            default:
            {
                lives = (int)game_initial_lives.DEFAULT;
                instance.m_data_manager.lives = lives;
                return lives;
            }
        }
    }

    /// <summary>
    /// Reads the starting lives for the highest available world, not the current one, and changes
    /// no stored value.
    /// </summary>
    public static int get_initial_lives()
    {
        switch (get_highest_world())
        {
            case game_worlds.BAMBOO:
            {
                return (int)game_initial_lives.BAMBOO;
            }

            case game_worlds.MOUNTAIN_BASE:
            {
                return (int)game_initial_lives.MOUNTAIN_BASE;
            }
                
            case game_worlds.MOUNTAIN_PEAKS:
            {
                return (int)game_initial_lives.MOUNTAIN_PEAKS;
            }

            case game_worlds.SKY:
            {
                return (int)game_initial_lives.SKY;
            }

            case game_worlds.SPACE:
            {
                return (int)game_initial_lives.SPACE;
            }

            default:
            {
                return (int)game_initial_lives.DEFAULT;
            }
        }
    }

    /// <summary>
    /// Adds up stars from the best scores across all 30 levels (5 worlds × 6 levels). Each level
    /// contributes 0 to 3 stars, so the total ranges from 0 to 90.
    /// </summary>
    public static int calculate_total_stars()
    {
        int sum = 0;

        for (game_worlds world = game_worlds.BAMBOO; world <= game_worlds.SPACE; world++)
        {
            for (game_levels level = game_levels.ONE; level <= game_levels.SIX; level++)
            {
                int score = game_manager.get_best_score_for_level(world, level);
                
                // A best score of zero or below would earn 0 stars anyway, so those levels are
                // skipped without computing their star count.
                if (score > 0)
                {
                    sum += instance.get_num_stars_score(score, world, level);
                }
            }
        }

        return sum;
    }
}
