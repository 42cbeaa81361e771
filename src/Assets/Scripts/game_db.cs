/// <summary>
/// Gives the game one scene-persistent access point for Facebook and backend work: the instance
/// getter finds an existing game_db or builds a GameObject carrying game_db, game_db_facebook and
/// game_db_server, with both helpers' m_db_root pointing back to the root. Most public methods
/// forward directly to m_facebook_db or m_server_db, so those two fields must be set before any of
/// them is called. is_login reports readiness only after Facebook initialization, Facebook login,
/// the graph call and the server login have all succeeded. The class also defines news_event
/// ordering, bit flags for selecting player fields, an HTTP request for the server's daily time,
/// and a helper that spawns dialog prefabs.
/// </summary>
public class game_db : UnityEngine.MonoBehaviour {
  
  #region DB Single Star
  
  /// <summary>
  /// Cached singleton. It stays null until the instance getter first runs.
  /// </summary>
  private static game_db ms_instance = null; 
  
  public static game_db instance {
    get {
      if ( ms_instance == null ) {
        
        // An instance found in the scene keeps whatever m_facebook_db and m_server_db it already
        // has. Only the newly created path below adds and wires those components.
        ms_instance = FindObjectOfType( typeof( game_db ) ) as game_db;
        
        //Tell unity to not destroy this object when loading a new scene!
        if ( ms_instance == null ) {
          
          var obj = new UnityEngine.GameObject( "game_db" );
          ms_instance = obj.AddComponent< game_db >();
          // Each helper gets a back-reference to this root so it can reach the other helper
          // through it.
          ms_instance.m_facebook_db = obj.AddComponent<game_db_facebook>();
          ms_instance.m_facebook_db.m_db_root = ms_instance;
          ms_instance.m_server_db = obj.AddComponent<game_db_server>();
          ms_instance.m_server_db.m_db_root = ms_instance;
          
          UnityEngine.Object.DontDestroyOnLoad( obj );
        }
      }
      return ms_instance;
    }
  }
  
  #endregion // DB Single Star
  
  #region Helper Classes
  
  /// <summary>
  /// CompareTo subtracts these numeric values, so an ascending sort runs BEAT_PLAYER (1),
  /// FIRST_PLACE (10), WORLD_COMPLETE (11), FINISHED_CURRENT_LEVEL (12), BEAT_OLD_SCORE (13),
  /// PLAYED_LEVEL (20), CURRENTLY_PLAYING_LEVEL (30). Renumbering these changes the sorted order.
  /// </summary>
  public enum event_types {
    FIRST_PLACE = 10,
    BEAT_PLAYER = 1,
    WORLD_COMPLETE = 11,
    FINISHED_CURRENT_LEVEL = 12,
    PLAYED_LEVEL = 20,
    BEAT_OLD_SCORE = 13,
    CURRENTLY_PLAYING_LEVEL = 30
  }
  
  public class news_event : System.IComparable<news_event> {
    
    public int level_num;
    public event_types event_code;
    public UnityEngine.Texture facebook_pic_0;
    public UnityEngine.Texture facebook_pic_1;
    public string facebook_id_0;
    public string facebook_id_1;
    public bool being_displayed;
    public bool has_been_displayed;
    
    public System.DateTime day_created;

    #region IComparable implementation
    
    /// <summary>
    /// Orders events by event code first and by level number second. For example, BEAT_PLAYER on
    /// level 5 against FIRST_PLACE on level 2 gives 1 - 10 = -9, so it sorts first. Two events with
    /// the same code on levels 7 and 3 give 4. A null argument throws.
    /// </summary>
    public int CompareTo (news_event compare_event) {
      
      int foo = (int)event_code;
      int bar = (int)compare_event.event_code;
      
      int result = foo - bar;
      
      //if they are the same kind of event then 
      if (result == 0 ) {
        
        result = level_num - compare_event.level_num;
      }
      
      return result;
    }
    
    #endregion
    
    /// <summary>
    /// Treats two events as the same message when level, code and both ids match. Pictures, display
    /// flags and day_created are ignored. The string == operator compares ids by value, so two null
    /// ids count as equal.
    /// </summary>
    public bool are_same_message( news_event compare_event ) {
      
      if( level_num == compare_event.level_num 
        && event_code == compare_event.event_code
        && facebook_id_0 == compare_event.facebook_id_0
        && facebook_id_1 == compare_event.facebook_id_1 ) {
        return true;
      } else {
        return false;
      }
    }
    
  }

  #endregion
  
  #region DB MEMBER VARIABLES
  
  /// <summary>
  /// Set by the instance getter when it creates the object. HideInInspector keeps them out of the
  /// editor.
  /// </summary>
  [UnityEngine.HideInInspector]  public  game_db_facebook           m_facebook_db;
  [UnityEngine.HideInInspector]  public  game_db_server             m_server_db;
  
  private const string NEED_TO_UPDATE_TEXT = "A new update is availible";
  private const string NO_INTERNET_AVAILIBLE = "Unable to connect to network";
  
  #endregion // DB MEMBER VARIABLES
  
  /// <summary>
  /// Single-bit flags that are ORed together into fields_to_get for update_player_info_on_server.
  /// For example, FB_ID | COSTUME = 1 | 4 = 5.
  /// </summary>
  public const int FB_ID          = 1 << 0;
  public const int FULL_NAME      = 1 << 1;
  public const int COSTUME        = 1 << 2;
  public const int UTC_STARTED    = 1 << 3;
  public const int UTC_LAST       = 1 << 4;
  public const int UTC_DAILY      = 1 << 5;
  public const int IMAGE          = 1 << 6;
  public const int LEVEL_SCORE    = 1 << 7;
  
  #region AUTHENTICATION
  
  #region FACEBOOK

  
  /// <summary>
  /// Runs the checks in a fixed order and logs and returns false at the first one that fails, so
  /// the log names the earliest missing step.
  /// </summary>
  public bool is_login() {
    
    if ( m_facebook_db.initialization_state != constants.STATE.SUCCESS ) {
      //ERROR! FACEBOOK NOT INITIALIZED!
      debug_velvevio.log( "Error : facebook not initialized" );
      return false;
    }
    
    if ( m_facebook_db.connection_state != constants.STATE.SUCCESS ) {
      //ERROR! FACEBOOK_LOGIN_FAILED OR haven't logged in
      debug_velvevio.log( "facebook login failed" );
      return false;
    }
    
    if( !m_facebook_db.graphical_api_called ) {
      //NOT ABLE TO GET ADDITIONAL PLAYER INFO
      debug_velvevio.log( "facebook graphic api not been called." );
      return false;
    }
    
    if ( !m_server_db.is_logged_in_server ) {
      //ERROR! Not logged in to server!
      debug_velvevio.log( "not loged in to back end, can not talk to server." );
      return false;
    }
    
    return true;
  }
  
  /// <summary>
  /// Receives the server time in local time, or DateTime.MinValue when the request fails.
  /// </summary>
  public delegate void get_time_callback( System.DateTime current_time );
  
  /// <summary>
  /// Calls init only while the state is FAIL. In any other state it just logs and never invokes the
  /// callback.
  /// </summary>
  public void facebook_init(game_db_facebook.after_init callback = null) {
    
    if (m_facebook_db.initialization_state == constants.STATE.FAIL ) {
      debug_velvevio.log( "Calling facebook_db.init()" );
      m_facebook_db.init(callback);
    } else {
      debug_velvevio.log( "facebook already initialized" );
    }
  }
  
  public void facebook_login(game_db_facebook.login_callback callback, bool should_show_up_invite = true) {
    
    // Stores the invite flag on the server component before login starts.
    m_server_db.m_shutdown_fb_dialog_with_invite_showup = should_show_up_invite;
    
    
    //This is just to compensate if they were in offline mode,
    //then use again the main menu.
    game_manager.dont_use_server = false;
    m_facebook_db.login(callback);
    
  }
  
  public void facebook_login_cancel() {
    m_facebook_db.login_cancel();
  }
  
  public void facebook_get_friends( game_db_facebook.get_friends_callback callback ) {
    m_facebook_db.get_friends(callback);
  }
  
  public void facebook_cache_profile_pictures() {
    m_facebook_db.cache_profile_pictures();
  }
  
  /// <summary>
  /// Disconnects Facebook and the server, then sets dont_use_server to switch the game offline and
  /// saves user data.
  /// </summary>
  public void facebook_disconnect() {
    m_facebook_db.disconnect();
    m_server_db.shutdown_server();
    game_manager.dont_use_server = true;
    game_manager.save_user_data();
  }
  
  #endregion

  #region SERVER
  
  public void initialize_server() {
    
    m_server_db.initialize_server();
  }
  
  public void shutdown_server() {
    m_server_db.shutdown_server();
  }
  
  /// <summary>
  /// These server methods pass their arguments and optional callbacks straight to m_server_db
  /// unchanged.
  /// </summary>
  public void update_current_score( game_db_server.get_news_callback callback = null) {
    m_server_db.update_current_score(callback);
  }
  
  public void update_player_info_on_server(int fields_to_get, game_db_server.get_news_callback callback = null ) {
    m_server_db.update_player_info_on_server(fields_to_get, callback);
  }
  
  public void store_all_progress( game_db_server.get_news_callback callback = null ) {
    m_server_db.store_all_progress(callback);
  }
  
  public void synch_offline_changes() {
    m_server_db.synch_offline_changes();
  }
  
  public void store_skin_on_server(constants.skins skin_to_store, game_db_server.get_news_callback callback = null ) {
    m_server_db.store_skin_on_server(skin_to_store, callback);
  }
  
  public void store_powerup_on_server(game_data_manager.power_ups powerup_to_store, int number, game_db_server.get_news_callback callback = null ) {
    m_server_db.store_powerup_on_server(powerup_to_store, number, callback);
  }
  
  public void store_powerup_on_server(System.Collections.Generic.List<game_data_manager.power_ups> powerups_to_store, System.Collections.Generic.List<int> numbers, game_db_server.get_news_callback callback = null ) {
    m_server_db.store_powerup_on_server(powerups_to_store, numbers, callback);
  }
  
  /// <summary>
  /// Sends the remaining count for power_ups values 0 to 3. The two lists stay aligned by index, so
  /// nums[i] is the count for powerups[i]. No callback is passed.
  /// </summary>
  public void store_powerup_changes_to_server() {
    
    System.Collections.Generic.List<game_data_manager.power_ups> powerups = new System.Collections.Generic.List<game_data_manager.power_ups>();
    System.Collections.Generic.List<int> nums = new System.Collections.Generic.List<int>();
    
    for(int i = 0; i < 4; i++) {
      powerups.Add((game_data_manager.power_ups)i);
      nums.Add(game_manager.get_num_power_ups_remaining((game_data_manager.power_ups)i));
    }
    
    game_db.instance.store_powerup_on_server( powerups, nums);
  }
  
  public void get_news(int first_level, int max_level, game_db_server.get_news_callback callback ) {
    m_server_db.get_news(first_level, max_level, callback);
  }
  
  public void get_friend_level_scores(string level,  game_db_server.player_info_multiple_callback callback) {
    
    m_server_db.get_friend_level_scores(level, callback);
  }
  
  public void get_player_to_beat(string level,  game_db_server.player_info_multiple_callback callback) {
    
    m_server_db.get_player_to_beat(level, callback);
  }
  
  //--------------------------------
  // INVITE STUFF!
  //--------------------------------
  public void put_invite_list(System.Collections.Generic.List<string> friends ) {
    m_server_db.put_invite_list(friends);
  }
  
  public void get_invite_list(game_db_server.player_info_multiple_callback callback) {
    m_server_db.get_invite_list(callback);
  }
  
  //--------------------------------
  // Date stuff!
  //--------------------------------
  
  private HTTP.Request m_daily_post;
  private get_time_callback m_time_callback;
  /// <summary>
  /// Keeps the callback and the request in fields so the coroutine can reach them after the request
  /// completes. The request posts an empty form.
  /// </summary>
  public void get_date_from_server( get_time_callback date_callback ) {
    
    m_time_callback = date_callback;
    m_daily_post = new HTTP.Request( game_db_server.server_url( game_db_server.URL_DAILY ), new UnityEngine.WWWForm() );
    StartCoroutine( wait_for_daily_response() );
  }
  
  /// <summary>
  /// Success requires a finished request with no exception and a response that is neither empty nor
  /// "-". The text is read as seconds since the Unix epoch, so "86400" becomes 2 Jan 1970 00:00.
  /// ToLocalTime treats that unspecified-kind value as UTC. Non-numeric text makes double.Parse
  /// throw.
  /// </summary>
  public System.Collections.IEnumerator  wait_for_daily_response() {
    
    yield return m_daily_post.Send();
    
    if( m_daily_post != null && m_daily_post.isDone && m_daily_post.exception == null && !string.IsNullOrEmpty( m_daily_post.response.Text ) && m_daily_post.response.Text != "-" ) {
      
      System.DateTime time = new System.DateTime( 1970, 1, 1, 0, 0, 0, 0 );
      double daily_seconds = double.Parse( m_daily_post.response.Text );
      time = time.AddSeconds( daily_seconds );
      
      m_time_callback( time.ToLocalTime() );
    } else {
      m_time_callback( System.DateTime.MinValue );
    }
  }
  
  //--------------------------------
  // Generic Dialog Stuff!
  //--------------------------------
  private System.Collections.IEnumerator get_official_version_num() {
    
    //check for antenna of existent with the packet-switching of modern telecommunications networks
    UnityEngine.WWW web = new UnityEngine.WWW( "http://itunes.apple.com/" );
    
    //now try to get the stats of the game with the given Version number
    //android market//
    web = new UnityEngine.WWW( "market://details?id=com.dralelia.superkidcannon" );
    
    //Wait for a response
    yield return web;
    
    //ohh shit...
    if( web.error != null ) {
      
      // On a network error, shows a generic error dialog whose main and close buttons both shut it
      // down.
      common_script_dialog_box_base box_base_script = instance.create_dialog_with_message().GetComponent<common_script_dialog_box_base>();
      box_base_script.set_up_as_genaric_error( string.Empty, NO_INTERNET_AVAILIBLE, null, true);
      box_base_script.button_1_button_script.ButtonPressedEvent += delegate( tk2dButton source ) { box_base_script.shutdown(); };
      box_base_script.button_x_button_script.ButtonPressedEvent += delegate( tk2dButton source ) { box_base_script.shutdown(); };
      
      debug_velvevio.log( "version check failed - error :::  " + web.error );
      
      // The outcome is the last value yielded: false on any failure, true when all checks pass.
      yield return false;
      yield break;
    }
    
    //now parse the version number and check it against what we have locally
    System.Collections.Generic.Dictionary<string, object> bundle_info = ( System.Collections.Generic.Dictionary<string, object> ) Facebook.MiniJSON.Json.Deserialize( web.text );
    
    //now try to extract the version number manually
    object garbage;
    // The casts expect the JSON top level to be an object containing a "dialog" object that may
    // hold "Version".
    object version_num;
    bundle_info.TryGetValue( "dialog", out garbage );
    
    //try to get the version number
    ( ( System.Collections.Generic.Dictionary<string, object> ) garbage ).TryGetValue( "Version", out version_num );
    
    // A missing Version is treated as a pass.
    if( version_num != null ) {
      
      // Compares text, not numbers. The remote value must print exactly as the local float's
      // ToString does.
      if( version_num.ToString() != 0.004f.ToString() ) {
        
        //Version Check failed we cant let them play since they have the wrong version!
        debug_velvevio.log( "WRONG VERSION NUMBER!!!  " + 0.004f.ToString() + " / " + version_num );
        common_script_dialog_box_base box_base_script = instance.create_dialog_with_message().GetComponent<common_script_dialog_box_base>();

        box_base_script.set_up_as_genaric_error( string.Empty, NEED_TO_UPDATE_TEXT, null, true);
        box_base_script.button_1_button_script.ButtonPressedEvent += delegate( tk2dButton source ) { box_base_script.shutdown(); };
        box_base_script.button_x_button_script.ButtonPressedEvent += delegate( tk2dButton source ) { box_base_script.shutdown(); };
        yield return false;
        yield break;
      }
    }
    
    //OK everything passed!
    yield return true;
  }
  
  /// <summary>
  /// Spawns a dialog prefab at the centre of the camera view: viewport (0.5, 0.5) maps to the
  /// middle of the screen. An empty path selects the default small simple dialog. By default it
  /// also adds common_script_dialog_box_base.
  /// </summary>
  public UnityEngine.GameObject create_dialog_with_message( bool add_box_base_script = true, string specialized_dialogue_path = "" ) {
    
    var position = common_script_camera.instance.camera.ViewportToWorldPoint( new UnityEngine.Vector3( .5f, .5f, 0 ) );
    // Replaces the depth from the viewport conversion with a fixed -120.
    position.z = -120;
    
    UnityEngine.GameObject foo;
    if( string.IsNullOrEmpty( specialized_dialogue_path ) ) {
      foo = Instantiate( UnityEngine.Resources.Load( "dialogs/dialog_box_simple_small" ), position, UnityEngine.Quaternion.identity ) as UnityEngine.GameObject;
    } else {
      foo = Instantiate( UnityEngine.Resources.Load ( specialized_dialogue_path ), position, UnityEngine.Quaternion.identity ) as UnityEngine.GameObject;
    }
    
    if(add_box_base_script) {
      foo.gameObject.AddComponent<common_script_dialog_box_base>();
    }

    return foo;
  }
  
  #endregion // SERVER
  
  #endregion // AUTHENTICATION
}
