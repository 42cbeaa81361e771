/*
 * Runs the world-select map screen. Awake moves the HUD bars under the camera and caches the
 * scripts it needs. Start sets up the server and records max_height. start_map_state then shows a
 * Facebook login prompt, a connecting dialogue, or the daily gift with a scroll to the player.
 * While the state is DONE, Update turns mouse drags into camera movement, lets flicks fade over
 * 2.5 seconds, and snaps the camera back when it ends near either end of the map. Every scroll
 * limit is FIRST_WORLD_CENTER_TO_LAST_WORLD_CENTER minus max_height, so max_height must be set
 * before any scroll or snap uses it.
 */
using UnityEngine;
using System.Collections.Generic;

public class menus_world_select_map_script : MonoBehaviour
{
	private const float FLICK_THERSHOLD = 20.0f;

	/// <summary>
	/// Compared with the total vertical pixel travel between press and release, not with a speed; a
	/// release that moves less than this starts no flick.
	/// </summary>
	private const float MIN_FLICK_VELOCITY = 11f;
	
	private const float WORLD_CENTER_TO_WORLD_CENTER = 768.0f;

	/// <summary>
	/// Base of the top scroll limit: the camera's y is kept below this value minus max_height.
	/// </summary>
	private const float FIRST_WORLD_CENTER_TO_LAST_WORLD_CENTER = 3974.0f;
	
	/// <summary>
	/// Seconds of tween per level node when scrolling to the current level, so node index 13 gives
	/// a 2.6 second scroll.
	/// </summary>
	private const float TWEEN_TIME_RATIO = 0.2f;
	
	/// <summary>
	/// Update reads input only in DONE; within this class only DONE, LOGIN_PROMPT and SCROLLING_MAP
	/// are assigned.
	/// </summary>
	public enum MAP_STATE {
		DONE,
		PROFILE,
		STORE,
		GIFT_SEND_REQUEST,
		LOGIN_PROMPT,
		DISPLAYING_LOGO,
		SCROLLING_MAP,
		FADING_TO_MAIN_MENU
	};

	/// <summary>
	/// Static, so the login prompt is offered at most once while the process runs, even when the
	/// map is loaded again.
	/// </summary>
	private static bool m_fb_login_prompted = false;

	private MAP_STATE m_current_state;

	private Vector3 m_touch_start_position;
	private Vector3 m_touch_last_position;

	private float m_flick_start_time = 0.0f;
	/// <summary>
	/// Vertical pixels per frame applied to the camera after a release; any nonzero value means a
	/// flick is in progress.
	/// </summary>
	private float m_flick_velocity = 0.0f;
	/// <summary>
	/// Vertical mouse change since the previous frame while the button is held.
	/// </summary>
	private float m_distance_moved = 0.0f;
	/// <summary>
	/// World y of the top edge of the view, measured from the camera's position at Start.
	/// </summary>
	private float max_height;

	/// <summary>
	/// Set on press and used on the first frame with no button activity to run snap_into_place
	/// once.
	/// </summary>
	private bool m_snap_when_done = false;

	public bool m_prompt_connecting_dialogue  = false;
	public bool m_lock_worlds = false;

	public bool m_bloop_in_levels = false;

	public int m_max_world_unlock = 0;

	public GameObject m_purchase_menu_object;
	public GameObject m_profile_screen_object;
	public GameObject m_leaderboard_screen_object;
	public GameObject m_fb_login_dialogue_object;

	 private menus_world_select_map_daily_gift_button m_daily_gift;
	 private menu_world_select_map_player_icon m_icon_script;
	 private menu_world_select_map_message_board[] m_message_board_scripts;
	 private menus_world_select_map_facebook_button m_fb_button_script;
	 private menu_world_select_map_level_indicator m_tap_script;
	 private menu_world_select_map_player_icon m_player_icon_script;

	 private menus_level_select_script_level[] m_level_scripts;

	public menus_world_select_map_script.MAP_STATE current_state {
		get{ return m_current_state; }
		set{ m_current_state = value; }
	}
	
	public bool snap_when_done {
		get{ return this.m_snap_when_done; }
		set{ this.m_snap_when_done = value; }
	}
	
	/// <summary>
	/// True only during a flick; a plain drag leaves the velocity at zero.
	/// </summary>
	public bool map_is_scrolling {
		get { return this.m_flick_velocity != 0.0f; }
	}

	private void Awake()
	{
		// move the hud bar to be a child of the camera
		Transform map_hud_bar = GameObject.Find( "map_hud_bar" ).transform;
		map_hud_bar.parent = common_script_camera.instance.camera.transform;
		
		Transform energy_bar = GameObject.Find( "map_energy" ).transform;  
		energy_bar.parent = common_script_camera.instance.camera.transform; // move the energy bar to be a child of the camera
		energy_bar.position += new Vector3( 0, 0, 20.0f); // move the bar forward 

		Transform star_bar = GameObject.Find( "map_stars" ).transform;  
		star_bar.parent = common_script_camera.instance.camera.transform;
		star_bar.position += new Vector3( 0, 0, 20.0f);

		// May stay null if no gift button exists; display_daily_gift checks for that.
		m_daily_gift = FindObjectOfType( typeof( menus_world_select_map_daily_gift_button ) ) as menus_world_select_map_daily_gift_button;

		// Update the player icon
		m_icon_script = base.transform.Find( "player_icon" ).GetComponent<menu_world_select_map_player_icon>();

		m_fb_button_script = GameObject.Find( "facebook_button" ).GetComponent<menus_world_select_map_facebook_button>();

		// Handle tap and player icon
		m_tap_script = GameObject.Find( "level_indicator" ).GetComponent<menu_world_select_map_level_indicator>();
		
		m_player_icon_script = GameObject.Find( "player_icon" ).GetComponent<menu_world_select_map_player_icon>();
	   
		// grab all message boards
		m_message_board_scripts = FindObjectsOfType( typeof( menu_world_select_map_message_board ) ) as menu_world_select_map_message_board[];

		// Cached once, so level buttons created later are not included here, unlike
		// show_level_stars, which searches by tag on each call.
		m_level_scripts = FindObjectsOfType( typeof(menus_level_select_script_level) ) as menus_level_select_script_level[];

		// The energy tutorial runs at most once: the seen flag is saved before the dialog is
		// created.
		if ( game_manager.was_logo_displayed == true ) 
		{
			if ((game_manager.energy > 0) || (game_manager.energy_just_used))
			{
				if (!game_manager.energy_tutorial_seen)
				{
					game_manager.energy_tutorial_seen = true;
					game_manager.save_user_data();
					GameObject energy_dialog = game_db.instance.create_dialog_with_message( true, "dialogs/dialog_box_nobutton" );
					energy_dialog.GetComponent<common_script_dialog_box_base>().setup_as_energy_tutorial();
				}
			} 
		}
	}

	private void Start()
	{
		// initialize the server
		game_db.instance.initialize_server();

		// synch any changes saved on the previous transaction
		game_db.instance.synch_offline_changes();

		// Must run before any scroll, snap or move_camera call, because they all subtract it from
		// the map length.
		max_height = common_script_camera.instance.camera.ViewportToWorldPoint(new Vector3(0,1,0)).y;

		// Start the map state
		if ( game_manager.was_logo_displayed == true ) {
			start_map_state();
		}
	}

	/// <summary>
	/// Tweens the camera over 0.75 s so the player icon sits 512 units above the camera's y, with
	/// the top limit as a ceiling, and moves the icon when the tween finishes. With max_height 512
	/// the limit is 3462: an icon at y 2000 gives 1488, and an icon at 4100 is clamped to 3462.
	/// </summary>
	public void set_camera_scroll_to_player_pos()
	{
		// if the player icon is in the first 512 units of the map scrolling would be pointless.
		if ( m_icon_script.icons_final_y - 512 > 0.0f ) {
			Vector3 destination;

			// The scroll test uses icons_final_y, while the destination uses the icon's current
			// transform y.
			if ( m_icon_script.transform.position.y - 512 < FIRST_WORLD_CENTER_TO_LAST_WORLD_CENTER - max_height ) {
				destination = new Vector3(
					common_script_camera.instance.camera.transform.position.x, 
					m_icon_script.transform.position.y - 512,
					common_script_camera.instance.camera.transform.position.z);	
			} else {
				destination = new Vector3(
					common_script_camera.instance.camera.transform.position.x, 
					FIRST_WORLD_CENTER_TO_LAST_WORLD_CENTER - max_height,
					common_script_camera.instance.camera.transform.position.z);	
			}
			
			// pass a callback for tweening completion which moves the player icon
			if ( m_icon_script != null ) {
				Go.to( common_script_camera.instance.camera.transform, 0.75f, new GoTweenConfig()
				    .position( destination, false )
				    .setEaseType( GoEaseType.ExpoInOut )
				    .onComplete( delegate(AbstractGoTween c) {
							m_icon_script.move_player_icon( true );
					}
				    )
				 );
			} else {
				Go.to( common_script_camera.instance.camera.transform, 0.75f, new GoTweenConfig()
				    .position( destination, false )
				    .setEaseType( GoEaseType.ExpoInOut )
				);
			}
		} else {
			// make sure the indicator is updated
			if ( m_icon_script != null ) {
				m_icon_script.move_player_icon( true );
			}
			// The icon is near the bottom, so there is no scroll; the level indicator is
			// re-initialised here because no tween callback will do it.
			GameObject go = GameObject.Find( "level_indicator" ) as GameObject;
			if ( go != null ) {
				Transform tr = go.transform;
				menu_world_select_map_level_indicator level_indicator = tr.GetComponent<menu_world_select_map_level_indicator>();
				if ( level_indicator != null ) {
					level_indicator.init();
				}
			}
		}
	}
	
	public void set_camera_scroll_to_player_current_level()
	{
		try
		{
			// Zero-based level index with six levels per world: world 2, level 3 gives 1*6 + 2 =
			// 8.
			int node_index = (((int)game_manager.get_highest_world() - 1 ) * 6 + ( (int)game_manager.get_highest_level() - 1));
			// m_icon_script.nodes maps the level index to an index in this path's node list.
			List<Vector3> nodes = GameObject.Find( "path" ).GetComponent<GoDummyPath>().nodes;

			// Scrolls only when the target node lies more than 512 units up; otherwise the state
			// is left unchanged.
			if ( nodes[m_icon_script.nodes[node_index]].y - 512 > 0.0f ) {
				// SCROLLING_MAP blocks touch input in Update until the tween's onComplete sets
				// DONE again.
				current_state = MAP_STATE.SCROLLING_MAP;
				Vector3 destination;

				// The clamp tests the icon's current y, while the unclamped destination uses the
				// node's y.
				if ( m_icon_script.transform.position.y - 512 < FIRST_WORLD_CENTER_TO_LAST_WORLD_CENTER - max_height ) {
					destination = new Vector3(
						common_script_camera.instance.camera.transform.position.x, 
						nodes[m_icon_script.nodes[node_index]].y - 512,
						common_script_camera.instance.camera.transform.position.z);	
				} else {
					destination = new Vector3(
						common_script_camera.instance.camera.transform.position.x, 
						FIRST_WORLD_CENTER_TO_LAST_WORLD_CENTER - max_height,
						common_script_camera.instance.camera.transform.position.z);	
				}

				debug_velvevio.log 
				(
					"from : " + common_script_camera.instance.camera.transform.position.ToString() 
			    	+ "to : " + destination.ToString() + "during : " + (node_index * TWEEN_TIME_RATIO).ToString()
				);
			
				// The duration grows with progress: index 8 takes 8 * 0.2 = 1.6 seconds.
				Go.to( common_script_camera.instance.camera.transform, node_index * TWEEN_TIME_RATIO,
				   	new GoTweenConfig()
				    .position( destination, false )
				    .setEaseType( GoEaseType.SineIn )
				    .onComplete( delegate(AbstractGoTween c) { 
				    	current_state = MAP_STATE.DONE; 
					}
				   )
				);
			}
		}
		catch (System.Exception e) { 
			// A bad node index or a missing path object ends the method here with only a log
			// entry.
			debug_velvevio.log( e.Message );
		}
	}
	
	private void Update()
	{
		// Drag and flick handling is active only in DONE, so tweens and dialogs that change the
		// state stop input.
		if ( m_current_state == MAP_STATE.DONE ) {
			if ( Input.GetMouseButtonDown( 0 ) ) {
				// position the touch
				m_touch_start_position = Input.mousePosition;
				m_touch_last_position = m_touch_start_position;
				
				// reset the flick
				m_flick_velocity = 0.0f;
				m_distance_moved = 0.0f;
				// Arms a single snap that runs on the first idle frame after release.
				m_snap_when_done = true;
			}
			else if ( Input.GetMouseButton( 0 ) ) {
				// set a distance moved so we can set a velocity
				m_distance_moved = Input.mousePosition.y - m_touch_last_position.y;
				m_touch_last_position = Input.mousePosition;
				// While held, the map follows the finger directly, and any running flick stops.
				m_flick_velocity = 0.0f;
			}
			else if ( Input.GetMouseButtonUp( 0 ) ) {
				m_touch_last_position = Input.mousePosition;

				// make sure the player moved at least X pixels before we moved the map
				if ( Mathf.Abs( m_touch_last_position.y - m_touch_start_position.y ) >= MIN_FLICK_VELOCITY ) {
					// The last frame's change must exceed 1 pixel, so a drag that stops before
					// release does not flick.
					if ( m_distance_moved > 1 || m_distance_moved < -1 ) {
						m_flick_velocity = m_distance_moved;
						m_flick_start_time = Time.realtimeSinceStartup;
					}
				}
				// Cleared so that the drag branch below does not move the camera again after
				// release.
				m_distance_moved = 0.0f;
			}
			else if ( m_snap_when_done ) {
				// This runs on the frame after release, after the flick has started;
				// snap_into_place stops the flick only near either end.
				snap_into_place();
				m_snap_when_done = false;
			}
			
			if ( m_flick_velocity != 0 ) {
				// Negated so the map follows the finger: dragging up moves the camera down.
				move_camera( -m_flick_velocity );
				
				// fade out the flick
				float time_active = Time.realtimeSinceStartup - m_flick_start_time;
				if ( time_active >= 2.5f ) {
					m_flick_start_time = 0.0f;
					m_flick_velocity = 0.0f;
				}
				else {
					// t grows with time, so the decay speeds up. At 1.25 s, t is 0.5 and each
					// frame halves the velocity, e.g. 40 becomes 20.
					m_flick_velocity = Mathf.Lerp( m_flick_velocity, 0.0f, time_active/2.5f );
				}
			} else {
				if ( m_distance_moved != 0 ) {
					move_camera( -m_distance_moved );
				}
			}
		}
	}

	private void move_camera( float distance_moved )
	{
		// Moves only if the new y stays strictly between 0 and the top limit; a drag past either
		// end just stops.
		if ((common_script_camera.instance.camera.transform.position + new Vector3(0, distance_moved, 0)).y < FIRST_WORLD_CENTER_TO_LAST_WORLD_CENTER - max_height
			&& (common_script_camera.instance.camera.transform.position + new Vector3(0, distance_moved, 0)).y > 0) {
			common_script_camera.instance.camera.transform.Translate( 0, distance_moved, 0);
		}
		else {
			if ( m_flick_velocity != 0 ) {
				// A flick that hits a limit bounces back at a quarter speed, so 40 becomes -10,
				// until it decays or hits again.
				m_flick_velocity = -m_flick_velocity / 4.0f;
			}
		}
	}

	public void start_map_state() {
		// If Facebook is already connected, the prompt is marked as used without showing it;
		// otherwise the first call prompts and later calls go straight to DONE.
		if ( game_db.instance.m_facebook_db.connection_state == constants.STATE.SUCCESS && !m_fb_login_prompted) {
			m_fb_login_prompted = true;
			m_current_state = MAP_STATE.DONE;
		} else if ( m_fb_login_prompted == false ) {
			m_current_state = MAP_STATE.LOGIN_PROMPT;
		} else {
			m_current_state = MAP_STATE.DONE;
		}

		if ( m_current_state == MAP_STATE.LOGIN_PROMPT ) {
			m_fb_login_prompted = true;

			GameObject obj = GameObject.Find( "apsalar_metrics" ) as GameObject;
			menu_main_script_facebook facebook_script = obj.GetComponent<menu_main_script_facebook>();

			// A null token means no login has been tried, so the dialog is shown with true; a
			// non-empty token shows it with false; an empty token skips the dialog and starts the
			// intro.
			bool fb_not_null = game_manager.facebook_access_token_data != string.Empty;
			bool fb_is_null = game_manager.facebook_access_token_data == null;

			if ( fb_is_null ) {
				// Set to empty so the null case is not seen again.
				game_manager.facebook_access_token_data = string.Empty;
				facebook_script.show_login_dialog(true);
				// The callback runs when the Facebook dialog shuts down and decides what happens
				// next.
				facebook_script.m_on_shutdown_delegate += (facebook_login_callback);
			}
			else if ( !fb_is_null && fb_not_null ) {
				facebook_script.show_login_dialog(false);
				facebook_script.m_on_shutdown_delegate += (facebook_login_callback);
			} else {
				m_current_state = MAP_STATE.DONE;
				m_bloop_in_levels = true;
				
				start_intro_sequence();
				return;
			}
		}
		else if (m_prompt_connecting_dialogue == true) {
			
			// Acts as if the Facebook button had been pressed, to show the connecting flow.
			GameObject obj = GameObject.Find( "apsalar_metrics" ) as GameObject;
			menu_main_script_facebook facebook_script = obj.GetComponent<menu_main_script_facebook>();
			facebook_script.handle_pressed_event(null, null, false);
		}
		else {
			// Normal entry: the gift appears after 1 s while the camera scrolls to the player.
			validate_daily_gift();
			set_camera_scroll_to_player_pos();
		}
	}

	/// <summary>
	/// A successful login goes on to the invite dialog, and closing it removes the fade and pause;
	/// a failed login resumes play and starts the intro.
	/// </summary>
	private void facebook_login_callback( bool logged_in ) {
		if ( logged_in == true ) {
			menu_main_script_facebook facebook_script = GameObject.Find( "apsalar_metrics" ).GetComponent<menu_main_script_facebook>();
			facebook_script.show_invite_dialog(logged_in, null);
			facebook_script.dialog_box.on_destory_remove_fade = true;
			facebook_script.dialog_box.on_destroy_remove_pause = true;
		} else {
			game_manager.resume_game_play();
			m_bloop_in_levels = true;
			
			start_intro_sequence();
		}
	}

	private void display_daily_gift() {
		if ( m_daily_gift != null ) {
			m_daily_gift.display_daily_gift();
		}
	}

	private void validate_daily_gift() {
		debug_velvevio.log("Invoking daily gift.");
		// Invoke looks the method up by name, so renaming display_daily_gift breaks this call
		// without a compile error.
		Invoke( "display_daily_gift", 1.0f );
	}

	private void snap_into_place()
	{
		// Within 128 units of either end, the camera tweens for 0.05 s to that exact end, with x
		// set to 0 and z to -200, and the flick is stopped.
		if ( common_script_camera.instance.camera.transform.position.y < 128 ) {
			GoTweenConfig tweenConfig = new GoTweenConfig()
							.setEaseType( GoEaseType.SineInOut )
							.position( new Vector3( 0, 0, -200 ), false );
			Go.to( common_script_camera.instance.camera.transform, 0.05f, tweenConfig );
			m_flick_velocity = 0;
		}
		else if ( common_script_camera.instance.camera.transform.position.y > FIRST_WORLD_CENTER_TO_LAST_WORLD_CENTER - max_height - 128 ) {
			GoTweenConfig tweenConfig = new GoTweenConfig()
							.setEaseType( GoEaseType.SineInOut )
							.position( new Vector3( 0, FIRST_WORLD_CENTER_TO_LAST_WORLD_CENTER - max_height, -200 ), false );
			Go.to( common_script_camera.instance.camera.transform, 0.05f, tweenConfig );
			m_flick_velocity = 0;
		}
	}

	/// <summary>
	/// Puts the Facebook button, icon and message boards back at their start without starting the
	/// intro animation.
	/// </summary>
	public void clear_intro_sequence() {

		// first move things off-screen
		m_fb_button_script.init_button_placement();
		
		m_player_icon_script.restart_player_icon();
		m_player_icon_script.move_player_icon( true );
		
		for ( int i = 0; i < m_message_board_scripts.Length; i++ ) {
			m_message_board_scripts[i].restart_message_board();
		}
	}
	
	// animate in the objects
	public void start_intro_sequence()
	{
		// Errors anywhere in the sequence are logged and end it early, so steps after the failing
		// one are skipped.
		try
		{
			debug_velvevio.log ( "start_intro_sequence" );
			validate_daily_gift();

			brighten_sprites();

			for ( int i = 0; i < m_message_board_scripts.Length; i++ ) {
				m_message_board_scripts[i].restart_message_board();
			}
			
			m_fb_button_script.init_button_placement();
			m_tap_script.init();
			m_tap_script.enable_level_indicators();

			m_player_icon_script.set_profile_pic();
			m_player_icon_script.move_player_icon( true );
			
			common_script_camera camera = common_script_camera.instance;
			
			if ( camera != null ) {
				debug_velvevio.log ("Camera position before reset in star_intro : " + camera.transform.position.ToString());
				
				// The camera is reset to y 0 so that set_camera_scroll_to_player_current_level
				// tweens upward from the bottom.
				camera.transform.position = new Vector3( camera.transform.position.x, 0, camera.transform.position.z );
				
				debug_velvevio.log ("Camera position after reset in star_intro : " + camera.transform.position.ToString() );
			}
			else {
				debug_velvevio.log ( "Error : can't find camera" );
			}
			
			set_camera_scroll_to_player_current_level();
			
			if ( camera != null ) {
				debug_velvevio.log ("Camera position after scroll to level in star_intro : " + camera.transform.position.ToString());
			}

			// Runs after the scroll has started, so the level buttons animate while the camera
			// moves.
			for ( int i=0; i < m_level_scripts.Length; i++ ) {
				m_level_scripts[i].initialize_level_buttons( false );
				m_level_scripts[i].fire_tween_out();
			}
		}
		catch (System.Exception e) {
			debug_velvevio.log( e.Message );
		}
	}

	public void brighten_sprites() {
		// Resumes every paused tween, not only the ones on this map.
		Go.unpauseAllTweens();
		game_manager.bg_sprites_faded = false;
		common_script_skrim.instance.deactivate();
	}

	// animate in the level stars
	public void show_level_stars()
	{
		// Searches by tag on each call, so buttons missing from m_level_scripts are still
		// included.
		GameObject[] levelButtons = GameObject.FindGameObjectsWithTag("level_select_button");
		if (levelButtons != null && levelButtons.Length > 0)
		{
			for (int i = 0; i < levelButtons.Length; i++)
			{
				menus_level_select_script_level b = levelButtons[i].transform.GetComponent<menus_level_select_script_level>();
				
				if ( b != null ) {
					b.show_stars();
					b.fire_tween_out();
				}
			}
		}
	}

	public void hide_level_buttons() {
		for ( int i=0; i < m_level_scripts.Length; i++ ) {
				m_level_scripts[i].shrink_button();
		}
	}

	public void show_level_buttons() {
		for ( int i=0; i < m_level_scripts.Length; i++ ) {
				m_level_scripts[i].unshrink_button();
		}
	}
}
