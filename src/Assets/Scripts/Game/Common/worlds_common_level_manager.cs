/*
 * Runs one gameplay level. Awake gathers the player, camera, HUD parts, pause menu and cannons,
 * registers with game_manager, puts the equipped skin on the player and fills a pool of score
 * popups. Start then turns player collisions on and measures the screen in world units. During
 * play, display_and_add_to_score shows a popup and adds score, is_on_screen tests positions
 * against the visible area above the HUD strip, and the skrim methods hide, fade and re-layer the
 * HUD stars around an overlay. On quit or destroy it gathers level-end analytics, sends them
 * through Apsalar and saves the score.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

public class worlds_common_level_manager : MonoBehaviour
{
	/// <summary>
	/// Static, so the equipped skin stays readable through the class. Awake copies it from
	/// game_manager.skin_equipped and uses it to index the skin collection and animation tables.
	/// </summary>
	public static constants.skins sm_skin = default(constants.skins);
    public const string LEVEL_SAVE_DATA_KEY = "LEVEL_SAVE";
	public const string LEVEL_SAVE_LEVEL_NAME_KEY = "LEVEL_SAVE_LEVEL_NAME";
	/// <summary>
	/// A popup is placed at z = -80, the negated offset, when it is shown.
	/// </summary>
	public const float BOUNCING_NUMBERS_Z_OFFSET = 80.0f;
	//===================================================================================================
	public GameObject player_object;
	public GameObject gameplay_camera_object;
	public GameObject kill_trigger_object;
	public GameObject kahn_level_ending;
	public GameObject			bouncing_numbers_prefab;
	[HideInInspector]
	public GameObject			m_activation_collider;
	//===================================================================================================
	worlds_common_player				m_player_script;
	worlds_common_camera				m_camera;
	worlds_common_kill_trigger			m_kill_trigger_script;
	worlds_common_script_khan_level_ending m_khan_level_ending_script;
	List<worlds_common_cannon>			m_all_cannons = new List<worlds_common_cannon>();
	worlds_common_cannon				m_start_cannon;
	worlds_common_cannon				m_final_cannon;
	worlds_common_hud_score_text		m_hud_score_script;
	worlds_common_script_scrolling_powerup_button m_hud_lives_script;
	worlds_common_script_hud_button_pause m_hud_pause_button_script;
	worlds_common_script_audio_manager  m_world_music_script;
	worlds_common_script_hud			m_hud_script;
	worlds_common_script_hud_hearts	m_hud_hearts_script;
	worlds_common_layer_manager			m_layer_manager_script;
	tk2dSprite							m_star_sprite_0;
	tk2dSprite							m_star_sprite_1;
	tk2dSprite							m_star_sprite_2;
	/// <summary>
	/// Local z of each HUD star as set in the scene, read in Awake. move_stars_behind_renderer uses
	/// it to put the stars back after move_stars_forward_renderer has set them to z -40.
	/// </summary>
	float								m_star_0_original_z;
	float								m_star_1_original_z;
	float								m_star_2_original_z;
	GameObject							m_hud_coin;
	bool								m_is_restored = false;
	worlds_common_script_pause_menu		m_pause_menu_script = null;
	/// <summary>
	/// Set to true at the end of Start, so is_level_started reads false until Start has run.
	/// </summary>
	bool								m_level_started = false;
	//===================================================================================================
	//flurry data
	int							m_flurry_level_completed_flag = -999;
	/// <summary>
	/// The -999 defaults on this field and the two around it mean "not captured". OnDestroy sends a
	/// stored value only when it is non-negative; otherwise it computes the value live.
	/// </summary>
	int							m_flurry_last_attached_cannon_value = -999;
	float						m_flurry_time_value = -999.99f;
	game_data_manager.power_ups	m_active_power_up = game_data_manager.power_ups.INVALID;
	//===================================================================================================
	flurry_timer m_flurry_timer_script;
	bool			m_is_dynamite_on_screen = false;
	bool			m_is_cannon_frozen = false;
	Transform		m_camera_transform;
	/// <summary>
	/// Half of the converted screen corner's world coordinates, computed once in Start.
	/// is_on_screen doubles them back into a width and a height.
	/// </summary>
	float			m_screen_half_width_in_world_units;
	float			m_screen_half_height_in_world_units;
	/// <summary>
	/// World y of pixel row 72, used as the height of the HUD strip that is left out of the
	/// on-screen area.
	/// </summary>
	float           m_hud_height;
	worlds_common_script_bouncing_numbers[] m_bouncing_numbers_pool;
	const int m_bouncing_numbers_pool_size = 30;
	/// <summary>
	/// Number of pool entries handed out. display_and_add_to_score only increments it, and the
	/// public setter is the only other way to change it. Popups therefore stop appearing at 30
	/// unless other code lowers the count.
	/// </summary>
	int m_bouncing_numbers_pool_count;
	//===================================================================================================
	public tk2dSpriteCollectionData m_loaded_sprite_collection;
	//===================================================================================================
	public worlds_common_player player_script { get { return m_player_script; } }
	public worlds_common_camera camera_script { get { return m_camera; } }
	public worlds_common_kill_trigger kill_trigger_script { get { return m_kill_trigger_script; } }
	public worlds_common_script_khan_level_ending khan_level_ending_script { get { return m_khan_level_ending_script; } }
	public worlds_common_cannon start_cannon { get { return m_start_cannon; } }
	public worlds_common_cannon final_cannon { get { return m_final_cannon; } }
	public worlds_common_hud_score_text hud_coin_script { get { return m_hud_score_script; } }
	public worlds_common_script_scrolling_powerup_button hud_lives_script { get { return m_hud_lives_script; } }
	public worlds_common_script_hud_button_pause hud_pause_button_script { get { return m_hud_pause_button_script; } }
	public GameObject hud_coin { get { return m_hud_coin; } }
	public bool is_restored { get { return m_is_restored; } }
	public List<worlds_common_cannon> all_cannons { get { return m_all_cannons; } }
	public worlds_common_script_pause_menu pause_menu_script { get { return m_pause_menu_script; } }
	public worlds_common_layer_manager layer_manager_script { get { return m_layer_manager_script; } }
	public bool is_dynamite_on_screen { get { return m_is_dynamite_on_screen; } set { m_is_dynamite_on_screen = value; } }
	public bool is_cannon_frozen { get { return m_is_cannon_frozen; } set { m_is_cannon_frozen = value; } }
	public bool is_level_started { get { return m_level_started; } }
	public int level_completed_flurry_value { set { m_flurry_level_completed_flag = value; } }
	public int last_attached_cannon_flurry_value { set { m_flurry_last_attached_cannon_value = value; } }
	public float time_value_flurry_value { set { m_flurry_time_value = value; } }
	public flurry_timer flurry_timer_script { get { return m_flurry_timer_script; } }
	public worlds_common_script_hud_hearts hud_hearts_script { get { return m_hud_hearts_script; } }
	public int bouncing_numbers_pool_count { get { return m_bouncing_numbers_pool_count; } set { m_bouncing_numbers_pool_count = value; } }
	public game_data_manager.power_ups active_power_up { get { return m_active_power_up; } }
	//===================================================================================================
	//===================================================================================================
	void Awake()
	{
		m_level_started = false;
		m_is_restored = false;
		m_activation_collider = GameObject.Find("object_activation_collider");
		
		if(Debug.isDebugBuild)
		{
			Transform fps = transform.FindChild( "camera/fps_count" );	//only show in debug_velvevio builds
			
			if(fps != null)
				fps.gameObject.SetActive(true);
		}
		
		// Each lookup below needs its component, tag or child path to exist. A missing child makes
		// FindChild return null, and the chained call then throws, which leaves the later fields
		// unset.
		m_player_script = player_object.GetComponent<worlds_common_player>();
		m_camera = gameplay_camera_object.GetComponent<worlds_common_camera>();
		// The camera's common_script_camera is initialised before the rest of Awake reads the
		// camera transform.
		m_camera.GetComponent<common_script_camera>().initialize();
		m_camera_transform = m_camera.transform;
		m_kill_trigger_script = kill_trigger_object.GetComponent<worlds_common_kill_trigger>();
		m_khan_level_ending_script = kahn_level_ending.GetComponent<worlds_common_script_khan_level_ending>();
		m_start_cannon = GameObject.FindGameObjectWithTag( "start_cannon" ).GetComponent< worlds_common_cannon >();
		m_final_cannon = GameObject.FindGameObjectWithTag( "final_cannon" ).GetComponent< worlds_common_cannon >();
		m_hud_coin = gameplay_camera_object.transform.FindChild("hud/coin").gameObject;
		m_hud_score_script = m_hud_coin.GetComponent< worlds_common_hud_score_text >();
		m_hud_lives_script = gameplay_camera_object.transform.FindChild( "hud/scrollbar/lives" ).GetComponent< worlds_common_script_scrolling_powerup_button >();
		m_hud_pause_button_script = gameplay_camera_object.transform.FindChild( "hud/pause_button" ).GetComponent< worlds_common_script_hud_button_pause >();
		m_pause_menu_script = gameplay_camera_object.transform.FindChild( "pause_menu" ).GetComponent<worlds_common_script_pause_menu>();
		m_hud_script = gameplay_camera_object.transform.FindChild( "hud").GetComponent<worlds_common_script_hud>();
		m_hud_hearts_script = m_hud_script.transform.FindChild( "hearts").GetComponent< worlds_common_script_hud_hearts >();
		m_layer_manager_script = GetComponent<worlds_common_layer_manager>();

		m_star_sprite_0 = gameplay_camera_object.transform.FindChild("hud/star_0").GetComponent<tk2dSprite>();
		m_star_sprite_1 = gameplay_camera_object.transform.FindChild("hud/star_1").GetComponent<tk2dSprite>();
		m_star_sprite_2 = gameplay_camera_object.transform.FindChild("hud/star_2").GetComponent<tk2dSprite>();

		// Read in Awake, before any skrim call moves the stars, so these are the scene values.
		m_star_0_original_z = m_star_sprite_0.gameObject.transform.localPosition.z;
		m_star_1_original_z = m_star_sprite_1.gameObject.transform.localPosition.z;
		m_star_2_original_z = m_star_sprite_2.gameObject.transform.localPosition.z;

		game_manager.register_current_level_manager( this );

		GameObject[] cannons = GameObject.FindGameObjectsWithTag( "cannon" );
		foreach( GameObject c in cannons )
		{
			m_all_cannons.Add( c.GetComponent< worlds_common_cannon >() );
		}
		
		// The start and final cannons are added to the "cannon"-tagged ones, and the list is
		// sorted by world y, lowest first. An index into all_cannons is then a cannon's rank from
		// the bottom, and that index is what the last-attached-cannon analytics value reports.
		m_all_cannons.Add( m_start_cannon );
		m_all_cannons.Add( m_final_cannon );
		m_all_cannons.Sort( ( c1, c2 )=>{ return c1.transform.position.y.CompareTo( c2.transform.position.y ); } );
		// The level's coin total is the number of objects tagged "coin" that exist when Awake
		// runs.
		game_manager.set_total_coins_for_level( game_manager.get_current_world(), game_manager.get_current_level(), GameObject.FindGameObjectsWithTag("coin").GetLength(0) );

		// Creates a separate flurry_timer object. SetFlurryData reads and restarts the timer
		// through static calls.
		m_flurry_timer_script = new GameObject("flurry_timer").AddComponent<flurry_timer>();

		sm_skin = game_manager.skin_equipped;
		// The skin enum value indexes both SKIN_COLLECTIONS and SKIN_ANIMATIONS, so both arrays
		// must follow the order of constants.skins. The player's animated sprite is added at
		// runtime with this collection and animation.
		m_loaded_sprite_collection = Resources.Load(constants.SKIN_COLLECTIONS[(int)sm_skin], typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
		tk2dSpriteAnimation anim = Resources.Load(constants.SKIN_ANIMATIONS[(int)sm_skin], typeof(tk2dSpriteAnimation)) as tk2dSpriteAnimation;
		tk2dAnimatedSprite player_animated_sprite = player_object.AddComponent<tk2dAnimatedSprite>();
		player_animated_sprite.Collection = m_loaded_sprite_collection;
		player_animated_sprite.anim = anim;

		// The recent score is kept when a saved level exists, so a restored level carries on with
		// its earlier score. Otherwise it is cleared.
		if( !game_manager.has_saved_level() )	//since that event is being used to indicate a restore
		{
			game_manager.instance.clear_recent_score();
		}


		//bouncing numbers pool
		m_bouncing_numbers_pool = new worlds_common_script_bouncing_numbers[m_bouncing_numbers_pool_size];
		
		// All 30 popups are instantiated once, at the origin, and deactivated.
		// display_and_add_to_score then activates them in index order.
		for(int i = 0; i < m_bouncing_numbers_pool_size; ++i)
		{
			m_bouncing_numbers_pool[i] = (Instantiate(bouncing_numbers_prefab, Vector3.zero, Quaternion.identity) as GameObject).GetComponent<worlds_common_script_bouncing_numbers>();
			m_bouncing_numbers_pool[i].gameObject.SetActive(false);	
		}
	}



	void Start()
	{
		// Passing false turns collisions back on between the player layer and each of these six
		// layers, whatever state earlier code left.
		Physics.IgnoreLayerCollision( (int)constants.layers.E_PLAYER, (int)constants.layers.E_STOP_PLATFORM, false );
		Physics.IgnoreLayerCollision( (int)constants.layers.E_PLAYER, (int)constants.layers.E_MOVING_PLATFORM, false );
		Physics.IgnoreLayerCollision( (int)constants.layers.E_PLAYER, (int)constants.layers.E_ENEMY, false );
		Physics.IgnoreLayerCollision( (int)constants.layers.E_PLAYER, (int)constants.layers.E_POWERUP, false );
		Physics.IgnoreLayerCollision( (int)constants.layers.E_PLAYER, (int)constants.layers.E_COIN, false );
		Physics.IgnoreLayerCollision( (int)constants.layers.E_PLAYER, (int)constants.layers.E_SCORE_BONUS, false );
		
		Rect pixelRect = gameplay_camera_object.camera.pixelRect;
		// This pixel-rect corner is converted to world space, and its x and y, halved, become the
		// half screen size in world units.
		Vector3 bottomRightPixelWorld = new Vector3( (float)pixelRect.xMax - pixelRect.yMin, (float)pixelRect.yMax - pixelRect.yMin, 0);
		Vector3 bottomRightPoint = gameplay_camera_object.camera.ScreenToWorldPoint( bottomRightPixelWorld );

		m_screen_half_width_in_world_units = bottomRightPoint.x / 2.0f;
		m_screen_half_height_in_world_units = bottomRightPoint.y / 2.0f;

		// Converts pixel row 72, counted from the bottom of the screen, to a world y.
		m_hud_height = gameplay_camera_object.camera.ScreenToWorldPoint(new Vector3(0.0f, 72.0f, 0.0f)).y;

		m_level_started = true;
	}



	/// <summary>
	/// Saves the recent score plus the recent bonus as the level's score. It runs on quit, and on
	/// destroy only once the ending event has started.
	/// </summary>
	void SaveDatabaseScores()
	{
		debug_velvevio.log("worlds_common_level_manager::SaveDatabaseScores");

		game_manager.game_levels	level = game_manager.get_current_level();
		game_manager.game_worlds	world = game_manager.get_current_world();
		int score = game_manager.get_recent_score() + game_manager.instance.get_recent_bonus();

		game_manager.set_score_for_level( world, level, score );
	}




	/// <summary>
	/// Captures three analytics values: the timer's elapsed time, after which the timer restarts;
	/// the sorted-list index of the player's last attached cannon; and 1 or 0 for whether the
	/// ending event has started. IndexOf returns -1 when the cannon is not in the list, and
	/// OnDestroy treats any negative value as not captured.
	/// </summary>
	void SetFlurryData()
	{
		// Unity's bool conversion makes this false once the timer object has been destroyed, so
		// the time is captured only while it exists.
		if(flurry_timer_script)
		{
			time_value_flurry_value =  flurry_timer.get_time();
			flurry_timer.restart_timer();
		}

		if( m_player_script != null)
		{
			last_attached_cannon_flurry_value = (all_cannons.IndexOf( m_player_script.m_last_attached_cannon) );
		}

		if( m_khan_level_ending_script != null)
		{
			level_completed_flurry_value = m_khan_level_ending_script.has_event_started ? 1 : 0;
		}
	}



	/// <summary>
	/// Kills the player, captures the analytics values and saves the score, in that order.
	/// </summary>
	public void SetDataOnApplicationQuit()
	{
		player_script.kill_on_application_quit();

		SetFlurryData();
		SaveDatabaseScores();
	}


	public void OnApplicationQuit()
	{
	}


	/// <summary>
	/// Opens the pause menu only when the app is being paused and Time.timeScale is not 0. If any
	/// dialog box is present, the menu is left alone.
	/// </summary>
	public void OnApplicationPause( bool paused )
	{
		if( paused && Time.timeScale != 0 )
		{
			common_script_dialog_box_base dialog = FindObjectOfType(typeof(common_script_dialog_box_base)) as common_script_dialog_box_base;

			if(dialog == null)	//do not pull the pause menu up if another dialog is already up
			{
				pause_menu_script.enabled = true;
				pause_menu_script.pause( false );
			}
		}
	}



	/// <summary>
	/// Runs only when game_manager is initialised. It captures the analytics values again and saves
	/// the score only if the ending event has started. It then sends the level-ended event with
	/// world, level, time, completion and last cannon, and records this world and level as the
	/// previous ones.
	/// </summary>
	void OnDestroy()
	{
		if( game_manager.is_initialized )
		{
			SetFlurryData();

			if( m_khan_level_ending_script.has_event_started )
			{
				SaveDatabaseScores();
			}

			Dictionary<string, object> eventParams = new Dictionary<string, object>();

		    eventParams.Add( constants.FLURRY_PARAM_VALUES[ (int)constants.FLURRY_PARAMS.E_CURRENT_WORLD ], ((int)game_manager.get_current_world()).ToString());
			eventParams.Add( constants.FLURRY_PARAM_VALUES[ (int)constants.FLURRY_PARAMS.E_CURRENT_LEVEL ], ((int)game_manager.get_current_level()).ToString() );

			// A captured time of 12.5 is sent as "12.5". The -999.99 default means nothing was
			// captured, so the timer's current time is read instead.
			if(m_flurry_time_value >= 0.0f)
				eventParams.Add( constants.FLURRY_PARAM_VALUES[ (int)constants.FLURRY_PARAMS.E_TIME ], m_flurry_time_value.ToString() );
			else
				eventParams.Add( constants.FLURRY_PARAM_VALUES[ (int)constants.FLURRY_PARAMS.E_TIME ], flurry_timer.get_time().ToString() );

			// A stored 1 sends "1" and a stored 0 sends "0". The -999 default falls back to the
			// ending script's current state.
			if(m_flurry_level_completed_flag >= 0)
				eventParams.Add( constants.FLURRY_PARAM_VALUES[ (int)constants.FLURRY_PARAMS.E_LEVEL_COMPLETED ], m_flurry_level_completed_flag > 0 ? "1" : "0"  );
			else
				eventParams.Add( constants.FLURRY_PARAM_VALUES[ (int)constants.FLURRY_PARAMS.E_LEVEL_COMPLETED ], m_khan_level_ending_script.has_event_started ? "1" : "0" );

			// A stored -1 or the -999 default both lead to a fresh IndexOf, which can itself yield
			// "-1".
			if(m_flurry_last_attached_cannon_value >= 0)
				eventParams.Add( constants.FLURRY_PARAM_VALUES[ (int)constants.FLURRY_PARAMS.E_LAST_ATTACHED_CANNON ], m_flurry_last_attached_cannon_value.ToString() );
			else
				eventParams.Add( constants.FLURRY_PARAM_VALUES[ (int)constants.FLURRY_PARAMS.E_LAST_ATTACHED_CANNON ], (m_all_cannons.IndexOf( m_player_script.m_last_attached_cannon)).ToString() );

			Apsalar.SendEvent(eventParams, constants.FLURRY_EVENT_VALUES[ (int)constants.FLURRY_EVENTS.E_LEVEL_ENDED ]);

			//reset these for next level
			game_manager.game_worlds	last_world = game_manager.get_current_world();
			game_manager.game_levels	last_level = game_manager.get_current_level();

			game_manager.set_previous_world( last_world );
			game_manager.set_previous_level( last_level );
		}
	}
	



	public void kill_player()
	{
        game_manager.kill_player();
	}
	



	/// <summary>
	/// Stops audio, stops gameplay, then stops the player reading input. unpause reverses all
	/// three.
	/// </summary>
	public void pause()
	{
		game_manager.pause_audio( true );
		pause_game_play();
		m_player_script.m_is_listening_for_input = false;
	}
	



	public void pause_game_play()
	{
		game_manager.pause_game_play();
	}
	



	/// <summary>
	/// Runs before the overlay renders: the stars are deactivated and their alpha set to 0.5.
	/// postrender_skrim reactivates them at z -40, and skrim_deactivate later restores their z and
	/// full alpha.
	/// </summary>
	public void prerender_skrim()
	{
		disable_objects_before_rendering();
		make_objects_transparent_manually();
	}
	



	public void postrender_skrim()
	{
		enable_objects_after_rendering();
	}



	public void disable_objects_before_rendering()
	{
		disable_hud_stars_before_rendering();
	}



	void disable_hud_stars_before_rendering()
	{
		// The three stars are handled together. If any one is null, none of them changes.
		if( m_star_sprite_0 != null && m_star_sprite_1 != null && m_star_sprite_2 != null )
		{
			m_star_sprite_0.gameObject.SetActive(false);
			m_star_sprite_1.gameObject.SetActive(false);
			m_star_sprite_2.gameObject.SetActive(false);
		}
	}



	public void enable_objects_after_rendering()
	{
		enable_hud_stars_after_rendering();
		move_stars_forward_renderer();
	}



	void enable_hud_stars_after_rendering()
	{
		if( m_star_sprite_0 != null && m_star_sprite_1 != null && m_star_sprite_2 != null )
		{
			m_star_sprite_0.gameObject.SetActive(true);
			m_star_sprite_1.gameObject.SetActive(true);
			m_star_sprite_2.gameObject.SetActive(true);
		}
	}



	void move_stars_forward_renderer()
	{
		if( m_star_sprite_0 != null && m_star_sprite_1 != null && m_star_sprite_2 != null )
		{
			// The progress mask is set to -41 and the stars to -40. Both values are fixed, unlike
			// move_stars_behind_renderer, which restores the z values saved in Awake.
			m_hud_script.move_progress_mask_forward_renderer( -41.0f );
			m_star_sprite_0.gameObject.transform.localPosition = new Vector3	( m_star_sprite_0.gameObject.transform.localPosition.x, 
																	  m_star_sprite_0.gameObject.transform.localPosition.y, 
																	  -40.0f );

			m_star_sprite_1.gameObject.transform.localPosition = new Vector3	( m_star_sprite_1.gameObject.transform.localPosition.x, 
				m_star_sprite_1.gameObject.transform.localPosition.y, 
				-40.0f );

			m_star_sprite_2.gameObject.transform.localPosition = new Vector3	( m_star_sprite_2.gameObject.transform.localPosition.x, 
				m_star_sprite_2.gameObject.transform.localPosition.y, 
				-40.0f );
		}
	}



	public void move_stars_behind_renderer()
	{
		if( m_star_sprite_0 != null && m_star_sprite_1 != null && m_star_sprite_2 != null )
		{
			m_star_sprite_0.gameObject.transform.localPosition = new Vector3( m_star_sprite_0.gameObject.transform.localPosition.x, 
			                                                                  m_star_sprite_0.gameObject.transform.localPosition.y, 
			                                                                  m_star_0_original_z );

			m_star_sprite_1.gameObject.transform.localPosition = new Vector3( m_star_sprite_1.gameObject.transform.localPosition.x, 
																	  m_star_sprite_1.gameObject.transform.localPosition.y, 
																	  m_star_1_original_z );

			m_star_sprite_2.gameObject.transform.localPosition = new Vector3( m_star_sprite_2.gameObject.transform.localPosition.x, 
																	  m_star_sprite_2.gameObject.transform.localPosition.y, 
																	  m_star_2_original_z );

			m_hud_script.move_progress_mask_behind_renderer( );
		}
	}
	



	public void make_objects_transparent_manually()
	{
		make_hud_stars_transparent_manually();
	}
	



	void make_hud_stars_transparent_manually()
	{
		if( m_star_sprite_0 != null && m_star_sprite_1 != null && m_star_sprite_2 != null )
		{
			// Only alpha changes; each star keeps its RGB.
			m_star_sprite_0.color = new Color( m_star_sprite_0.color.r, m_star_sprite_0.color.g, m_star_sprite_0.color.b, 0.5f );
			m_star_sprite_1.color = new Color( m_star_sprite_1.color.r, m_star_sprite_1.color.g, m_star_sprite_1.color.b, 0.5f );
			m_star_sprite_2.color = new Color( m_star_sprite_2.color.r, m_star_sprite_2.color.g, m_star_sprite_2.color.b, 0.5f );
		}
	}
	



	public void make_hud_stars_untransparent_manually()
	{
		if( m_star_sprite_0 != null && m_star_sprite_1 != null && m_star_sprite_2 != null )
		{
			m_star_sprite_0.color = new Color( m_star_sprite_0.color.r, m_star_sprite_0.color.g, m_star_sprite_0.color.b, 1.0f );
			m_star_sprite_1.color = new Color( m_star_sprite_1.color.r, m_star_sprite_1.color.g, m_star_sprite_1.color.b, 1.0f );
			m_star_sprite_2.color = new Color( m_star_sprite_2.color.r, m_star_sprite_2.color.g, m_star_sprite_2.color.b, 1.0f );
		}
	}
	



	public void unpause()
	{
		game_manager.pause_audio( false );
		m_player_script.m_is_listening_for_input = true;
		game_manager.resume_game_play();
	}
	
	

	/// <summary>
	/// Undoes the skrim changes to the stars: their z values go back to the ones saved in Awake and
	/// their alpha returns to 1.
	/// </summary>
	public void skrim_deactivate()
	{
		move_stars_behind_renderer();
		make_hud_stars_untransparent_manually();
	}
	
	

	/// <summary>
	/// The amount comes from SCORE_VALUES indexed by the score type. With a pool count of 5, entry
	/// 5 shows the amount at (x, y, -80) and the count becomes 6. At 30, no popup appears, but the
	/// score, HUD animation and star meter still update.
	/// </summary>
	public void display_and_add_to_score( Vector3 start_position, constants.SCORE_TYPE score_type )
	{
		int score_amount = constants.SCORE_VALUES[ (int)score_type ];

		if(m_bouncing_numbers_pool_count < m_bouncing_numbers_pool_size)
		{	
			worlds_common_script_bouncing_numbers bouncer = m_bouncing_numbers_pool[m_bouncing_numbers_pool_count];
			bouncer.gameObject.SetActive(true);

			bouncer.Reset( score_amount.ToString());
			bouncer.transform.position = new Vector3( start_position.x, start_position.y, -BOUNCING_NUMBERS_Z_OFFSET );
			
			++m_bouncing_numbers_pool_count;
		}

		
		game_manager.instance.add_to_recent_score( score_type, score_amount );
		hud_coin_script.animate_hud_score();
		m_hud_script.update_star_meter();
	}
	



	/// <summary>
	/// Tests whether both the top and bottom points (position ± m_half_sprite_size in y) lie inside
	/// a rectangle. Its lower-left corner is the camera position raised by the HUD height. Its
	/// width is twice the half width, and its height is twice the half height minus the HUD height.
	/// Rect.Contains uses only x and y, so for position (1, 3) and half size 0.5 it tests (1, 3.5)
	/// and (1, 2.5).
	/// </summary>
	public bool is_on_screen( Vector3 position, float m_half_sprite_size = 0.0f )
	{
        Vector3 top_point = position + new Vector3(0, m_half_sprite_size, 0);
        Vector3 bottom_point = position - new Vector3(0, m_half_sprite_size, 0);
        

		float height = m_screen_half_height_in_world_units * 2 - m_hud_height;
		Vector3 cam_pos = m_camera_transform.position;
        Rect bounds = new Rect(cam_pos.x, cam_pos.y + m_hud_height, m_screen_half_width_in_world_units * 2, height);

		if(bounds.Contains(top_point) && bounds.Contains(bottom_point))
			return true;
		else
			return false;
	}
}
