using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using Facebook;
using Facebook.MiniJSON;

public class menu_world_select_map_message_board : MonoBehaviour {
//======================================================================================
//		Public properties
//======================================================================================
	#region Public properties
	public GameObject	m_beat_old_score;
	public GameObject	m_completed_level;
	public GameObject	m_first_place;
	public GameObject	m_just_played;
	public GameObject	m_profile_pic_left;
	public GameObject	m_profile_pic_right;
	public GameObject	m_text;
	public GameObject	m_moving_profile_picture;

	public GameObject	m_winner_text;

	public GameObject	m_left_firstname_text;
	public GameObject	m_left_lastname_text;
	public GameObject	m_right_firstname_text;
	public GameObject	m_right_lastname_text;

	//the level range for this message board (mininium level number is 1 , max is 54)
	public int			m_lowest_level_num;
	public int			m_highest_level_num;

	//this is a list of all the covered levels on the world select map
	public List<GameObject> m_covered_levels;

	public AudioClip m_inflation_audio_1;
	public AudioClip m_inflation_audio_2;

	[HideInInspector]
	public List<game_db.news_event>	m_messages;
	#endregion // Public properties

//======================================================================================
// 		Private properties
//======================================================================================
	#region Private properties
	GameObject m_network_error_box;

	tk2dTextMesh	m_text_script;
	tk2dTextMesh	m_left_firstname_text_script;
	tk2dTextMesh	m_left_lastname_text_script;
	tk2dTextMesh	m_right_firstname_text_script;
	tk2dTextMesh	m_right_lastname_text_script;

	float			m_timer = 13.0f;
	bool			m_displayed	= false;
	bool			m_init_success = false;
	bool			m_server_polled = false;
	bool			m_first_time = true;
	bool			m_paused = false;
	bool 			m_should_play_inlation_1 = true;

	//tweening values
	bool			m_is_tweening		= false;
	bool 			m_pre_tween_called 	= false;
	Vector3			m_original_position;
	Vector3 		m_tween_out_position;
	Vector3			m_moving_friend_start;

	int				m_current_message;
	int				m_moving_pic_message;
	/// <summary>
	/// -1 means no triangle is lit. The &gt; 0 test in update_message_board relies on level numbers
	/// starting at 1.
	/// </summary>
	int				m_current_message_level	= -1;
	/// <summary>
	/// -1 means no skip scan is running. Otherwise it holds the message index where skipping of
	/// blocked messages began.
	/// </summary>
	int				m_message_checker_counter_start = -1;

	List<menu_world_select_map_message_board> m_message_boards;
	static readonly float TWEEN_OUT_SCALE 	= 0.2f;
	static readonly float TWEEN_TIME 		= 0.5f;

	worlds_common_script_audio_manager.channel_properties m_channel_properties = new worlds_common_script_audio_manager.channel_properties();
	#endregion //Private properties
//======================================================================================
// 		Main functions
//======================================================================================
	#region Main functions

	void Awake() 
	{
		m_message_boards = new List<menu_world_select_map_message_board>();

		//add all other message boards to the list so i can refrence them
		foreach (Transform child in transform.parent)
		{
			if ( child != transform )
			{
				m_message_boards.Add( child.GetComponent<menu_world_select_map_message_board>() );
			}
		}

		//start pos
		m_original_position = transform.position;

		//init the message boared but is needs to be called in Update for it to be complete
		push_behind_map();
		// This may do nothing yet. Update keeps calling it until get_news_callback starts the
		// messages.
		init_message_board();
	}

	void Start()
	{
		if ( GetComponent<sound_player>().using_sound )
		{
			// The loaded clips replace the inflation clips set in the inspector once loading
			// completes.
			GetComponent<sound_player>().load( load_complete );
		}

		m_channel_properties.single_channel = false;
		m_channel_properties.is_sound_effect = true;
		m_channel_properties.volume = 1.0f;
	}

	public void restart_message_board()
	{
		//reset all message pop ups
		gameObject.SetActive( true );
		m_beat_old_score.SetActive( false );
		m_completed_level.SetActive( false );
		m_first_place.SetActive( false );
		m_just_played.SetActive( false );
		m_profile_pic_left.SetActive( false );
		m_profile_pic_right.SetActive( false );
		m_text.SetActive( false );
		m_moving_profile_picture.SetActive( false );
		m_winner_text.SetActive( false );
		m_left_firstname_text.SetActive( false );
		m_right_lastname_text.SetActive( false );

		m_first_time 		= true;
		m_server_polled		= false;
		m_init_success		= false;
		m_paused			= false;
		m_should_play_inlation_1 = true;

		// A pending or running tween could still move or rescale the board, so tweens are killed
		// and the scale and position restored.
		if ( m_pre_tween_called || m_is_tweening || m_displayed )
		{
			Go.killAllTweensWithTarget( transform );
			m_is_tweening 	 	= false;
			m_pre_tween_called	= false;
			m_displayed			= false;
			transform.localScale = Vector3.one;
			transform.position = m_original_position;
			push_behind_map();
		}

		m_current_message_level 		= -1;
		m_message_checker_counter_start = -1;

		//turn off highlights
		for(int i = 1; i <= 6; ++i)
		{
			// The board has triangle_1 to triangle_6, one per covered level. The triangle number
			// is level - m_lowest_level_num + 1.
			transform.FindChild( "triangle_" + i.ToString() ).gameObject.SetActive( false );
		}

		//reset flags
		m_timer = 13.0f;
		if ( m_messages != null)
		{
			m_messages.Clear();
		}

		//reinit message boeard
		game_db.instance.m_server_db.OnLevelWasLoaded( Application.loadedLevel );
		init_message_board();
	}

	public void load_complete()
	{
		m_inflation_audio_1 = GetComponent<sound_player>().get_audio_clip();
		m_inflation_audio_2 = GetComponent<sound_player>().get_second_audio_clip();

	}

	public void init_message_board()
	{
		// Until Facebook is connected and the graph API has been called, m_init_success stays
		// false, so Update retries this each frame.
		if (game_db.instance.m_facebook_db.connection_state == constants.STATE.SUCCESS &&
			game_db.instance.m_facebook_db.graphical_api_called)
		{
			if (!m_server_polled)
			{
				m_first_time = true;
				//get the news event
				m_text_script = m_text.GetComponent<tk2dTextMesh>();
				m_left_firstname_text_script = m_left_firstname_text.GetComponent<tk2dTextMesh>();
				m_left_lastname_text_script = m_left_lastname_text.GetComponent<tk2dTextMesh>();
				m_right_firstname_text_script = m_right_firstname_text.GetComponent<tk2dTextMesh>();
				m_right_lastname_text_script = m_right_lastname_text.GetComponent<tk2dTextMesh>();

				game_db.instance.get_news( m_lowest_level_num, m_highest_level_num, get_news_callback );
				// Set right after the request so later Update calls don't send a second get_news
				// before get_news_callback arrives.
				m_server_polled = true;
			}
			//continue in the get news callback
		}
		else
		{
			m_init_success = false;
		}
	}
	/**
	 * handles all the updating of the message board 
	 * the update loop will not function until the get news callback has 
	 * returned successfuly
	 * and the m_init_success flag has been set to true
	 */
	void Update()
	{
		//dont update the message board till the map is in its normal state
		if( GameObject.Find("map").transform.GetComponent<menus_world_select_map_script>().current_state != menus_world_select_map_script.MAP_STATE.DONE) 
		{
			return;
		}

		// init_message_board returns quickly until Facebook is ready, and m_server_polled stops it
		// polling twice while the reply is pending.
		if (!m_init_success)
		{
			init_message_board();
			return;
		}

		if (is_fully_visable())
		{
		// Profile pictures can arrive after the message was built, so they are looked up again
		// every visible frame until found.
		if (m_messages.Count >= 1 && m_current_message < m_messages.Count)
			{
				if (m_messages[m_current_message].facebook_pic_0 == null)
				{
					check_profile_pic_updated_pic_0();
				}
				if (m_messages[m_current_message].event_code == game_db.event_types.BEAT_PLAYER &&
					m_messages[m_current_message].facebook_pic_1 == null)
				{
					check_profile_pic_updated_pic_1();
				}
			}
			if (m_displayed && m_init_success)
			{
				m_timer -= Time.deltaTime;
				//display given time
				if (m_timer <= 0.0f)
				{
					// A single message has nothing to rotate to. It stays up and the timer is
					// pushed to Single.MaxValue so it never fires again.
					if (m_messages.Count > 1)
					{
						tween_out();
					}
					else
					{
						if ( m_messages.Count == 1 )
						{
							//do not save the level on the info wheel if the starting message is not shown
							m_messages[0].has_been_displayed = true;
						}

						m_timer = Single.MaxValue;
					}
				}
			}
			else
			{
				//tween in a new message
				if ( m_first_time && m_init_success )
				{
					pre_tween_in();
					m_first_time = false;
				}
				else if ( m_paused)
				{
					pre_tween_in();
				}

			}
		}
		else
		{
			// When covered, the board shrinks away without advancing or marking the message
			// displayed.
			if (m_displayed && !m_paused)
			{
				updateless_tween_out();
			}
		}
	}

/**
 * this function looks through the message queue and finds a message to display
 * will not display a message from a level already on display
 */
	void update_message_board()
	{
		//there are no messages to be displayed yet there is also no reason to shutdown this message
		// board just do not display any messages. Or the message board shutsdown if there are 
		// no messages to begin with
		if (m_messages.Count == 0) 
		{
			shutdown();
			return;
		}
		m_displayed = false;
		bool is_last_message = false;
		//case where all of the messages are being displayed and the counter has been reset
		if ( m_current_message >= m_messages.Count ) 
		{
			m_current_message = 0;
			is_last_message = true;
		}
		else
		{
			//set async variabel to false so that when this get loaded anther objects could possibly load the photo
			m_messages[m_current_message].being_displayed = false;

			++m_current_message;
			if (m_current_message >= m_messages.Count)
			{
				m_current_message = 0;
				is_last_message = true;
			}
		}
		if ( m_current_message_level > 0 )
		{
			transform.FindChild( "triangle_" + (m_current_message_level - m_lowest_level_num + 1).ToString() ).gameObject.SetActive( false );
		}
		m_current_message_level = m_messages[m_current_message].level_num;

		// A message whose level is already on screen on an overlapping board is skipped.
		// m_message_checker_counter_start remembers where the skipping began. Coming back to that
		// index means every message is blocked, so the board shuts down instead of recursing
		// forever.
		if ( check_message_already_displayed( m_messages[m_current_message] ) )
		{
			debug_velvevio.log("update message is already being displayed.");
			if (m_message_checker_counter_start == -1)
			{
				m_message_checker_counter_start = m_current_message;
				update_message_board();
			}
			else if ( m_current_message == m_message_checker_counter_start)
			{
				shutdown();
			}
			else
			{
				update_message_board();
			}
			return;
		}
		// A displayable message was found, so the skip scan ends.
		if ( m_message_checker_counter_start > -1)
		{
			m_message_checker_counter_start = -1;
		}
		
		switch ( m_messages[m_current_message].event_code )
		{
			case game_db.event_types.FIRST_PLACE:
				m_beat_old_score.SetActive( false );
				m_just_played.SetActive( false );
				m_completed_level.SetActive( false );
				m_profile_pic_right.SetActive( false );
				m_winner_text.SetActive( false );

				m_first_place.SetActive( true );
				m_text.transform.localScale = new Vector3(100, 100, 1);
				m_text_script.text = locale.FIRST_PLACE;

				m_text_script.Commit();
				break;

			case game_db.event_types.BEAT_PLAYER:
				m_beat_old_score.SetActive( false );
				m_just_played.SetActive( false );
				m_completed_level.SetActive( false );
				m_first_place.SetActive( false );
				
				m_winner_text.SetActive( true );
				m_profile_pic_right.SetActive( true );

				
				if (m_messages[m_current_message].facebook_pic_1 == null)
				{
					check_profile_pic_updated_pic_1();
				}
				else
				{
					m_right_firstname_text.SetActive( false );
					m_right_lastname_text.SetActive( false );
					m_profile_pic_right.transform.FindChild("profile_pic_quad").renderer.material.mainTexture = m_messages[m_current_message].facebook_pic_1;
				}

				m_text.transform.localScale = new Vector3(125, 125, 1);

				
				m_text_script.text = locale.VS;
				m_text_script.Commit();				
				break;
			case game_db.event_types.FINISHED_CURRENT_LEVEL:
				m_beat_old_score.SetActive( false );
				m_just_played.SetActive( false );
				m_first_place.SetActive( false );
				m_profile_pic_right.SetActive( false );
				m_winner_text.SetActive( false );

				m_completed_level.SetActive( true );
				m_text.transform.localScale = new Vector3(100, 100, 1);

				// Every sixth level ends a world. For example, levels 6, 12 and 18 show
				// WORLD_COMPLETE and level 13 shows LEVEL_COMPLETE.
				if (m_messages[m_current_message].level_num % 6 != 0 )
				{
					m_text_script.text = locale.LEVEL_COMPLETE;
				}
				else
				{
					m_text_script.text = locale.WORLD_COMPLETE;
				}
				m_text_script.Commit();
				break;

			case game_db.event_types.BEAT_OLD_SCORE:
				m_beat_old_score.SetActive( true );
				m_just_played.SetActive( false );
				m_first_place.SetActive( false );
				m_profile_pic_right.SetActive( false );
				m_winner_text.SetActive( false );
				m_completed_level.SetActive( false );

				m_text.transform.localScale = new Vector3(100, 100, 1);

				m_text_script.text = locale.BEAT_OLD_SCORE;
				m_text_script.Commit();				
				break;

			case game_db.event_types.PLAYED_LEVEL:
				m_beat_old_score.SetActive( false );
				m_completed_level.SetActive( false );
				m_first_place.SetActive( false );
				m_profile_pic_right.SetActive( false );
				m_winner_text.SetActive( false );

				m_just_played.SetActive( true );

				m_text.transform.localScale = new Vector3(100, 100, 1);
				m_text_script.text = locale.JUST_PLAYED;
				m_text_script.Commit();				
				break;

			case game_db.event_types.CURRENTLY_PLAYING_LEVEL:
				m_beat_old_score.SetActive( false );
				m_completed_level.SetActive( false );
				m_first_place.SetActive( false );
				m_profile_pic_right.SetActive( false );
				m_winner_text.SetActive( false );

				m_just_played.SetActive( true );

				m_text.transform.localScale = new Vector3(95, 95, 1);
				m_text_script.text = locale.CURRENTLY_PLAYED;
				m_text_script.Commit();				
				break;

			// Unknown codes are marked displayed so they are not written back to file, and the
			// next message is tried.
			default:
				debug_velvevio.log("Incorrect message news event type.");
				debug_velvevio.log("The Incorrect (game_db.event_types.ENUM_VALUE) : "+ m_messages[m_current_message].event_code.ToString());

				m_messages[m_current_message].has_been_displayed = true;

				update_message_board();
				return;
		}
		if (m_messages[m_current_message].facebook_pic_0 == null)
		{
			check_profile_pic_updated_pic_0();
		}
		else
		{
			m_left_firstname_text.SetActive( false );
			m_left_lastname_text.SetActive( false );
			m_profile_pic_left.transform.FindChild("profile_pic_quad").renderer.material.mainTexture = m_messages[m_current_message].facebook_pic_0;
		}
		// Requires m_lowest_level_num <= level <= m_highest_level_num. For example, lowest 7 and
		// level 9 give index 2 here and triangle_3 below.
		m_tween_out_position = m_covered_levels[m_current_message_level-m_lowest_level_num].transform.position;

		//set highlight
		transform.FindChild( "triangle_" + (m_current_message_level - m_lowest_level_num + 1).ToString() ).gameObject.SetActive( true );

		//shrink down to the tween out size
		transform.localScale = new Vector3(TWEEN_OUT_SCALE, TWEEN_OUT_SCALE, 1);
		m_timer = 12.0f;

		//mark this message as being displayed so we dont try to load these photos again
		m_messages[m_current_message].being_displayed = true;
		// When visible, the next tween-in comes after 1.5 s, or 15 s after a full cycle. When
		// covered, m_first_time lets Update start it once the board is visible again.
		if ( is_fully_visable() )
		{
			if (!is_last_message)
			{
				// Invoke finds the method by its string name, so renaming pre_tween_in breaks this
				// call silently.
				Invoke("pre_tween_in", 1.5f);
			}
			else
			{
				Invoke("pre_tween_in", 15.0f);
			}
		}
		else
		{
			m_first_time = true;
		}
	}

	/**
	 * This function starts the inital message
	 * inits values, sets profile pictures, puts the message board behind the map
	 * and turns on those triangles. It marks this message board as ready to run
	 */
	void start_messages()
	{
		//there are no messages to be displayed yet there is also no reason to shutdown this message
		// board just do not display any messages. Or the message board shutsdown if there are 
		// no messages to begin with
		if (m_messages.Count == 0) 
		{
			shutdown();
			return;
		}
		// Unity's overloaded == makes a destroyed component compare equal to null.
		if (this == null || transform == null)
		{
			debug_velvevio.log("a message board's script or transform is null. bad stuff");
			return;
		}
		//turns off triangle
		for(int i = 1; i <= 6; ++i)
		{
			transform.FindChild( "triangle_" + i.ToString() ).gameObject.SetActive( false );
		}
		//assign string data
		m_current_message = 0;
		m_current_message_level = m_messages[0].level_num;

		// Even when the first message is blocked, the board is marked initialised and its text and
		// picture turned on so Update can keep cycling. The skip scan starts at index 0.
		if ( check_message_already_displayed( m_messages[0] ) )
		{
			debug_velvevio.log("start message is already beig displayed or the a messagefor the level is already being displayed.");
			//start the post script that was skipped early since that early in the game we could be stuck in a soft lock
			m_text.SetActive( true );
			m_profile_pic_left.SetActive( true );
			m_init_success = true;

			m_message_checker_counter_start = 0;
			update_message_board();
			return;
		}
		//reset loop back to intial message
		m_message_checker_counter_start = -1;

		switch ( m_messages[0].event_code )
		{
			case game_db.event_types.FIRST_PLACE:
				m_first_place.SetActive( true );
				m_text.SetActive( true );
				
				m_text_script.text = locale.FIRST_PLACE;
				m_text_script.Commit();			
				break;
			case game_db.event_types.BEAT_PLAYER:
				m_winner_text.SetActive( true );
				m_profile_pic_right.SetActive( true );

				
				if (m_messages[0].facebook_pic_1 == null)
				{
					check_profile_pic_updated_pic_1();
				}
				else
				{
					m_right_firstname_text.SetActive( false );
					m_right_lastname_text.SetActive( false );
					m_profile_pic_right.transform.FindChild("profile_pic_quad").renderer.material.mainTexture = m_messages[0].facebook_pic_1;
				}

				m_text.SetActive( true );
				m_text.transform.localScale = new Vector3(125, 125, 1);


				m_text_script.text = locale.VS;
				m_text_script.Commit();				
				break;
			case game_db.event_types.FINISHED_CURRENT_LEVEL:
				m_completed_level.SetActive( true );
				m_text.SetActive( true );

				if (m_messages[0].level_num % 6 != 0 )
				{
					m_text_script.text = locale.LEVEL_COMPLETE;
				}
				else
				{
					m_text_script.text = locale.WORLD_COMPLETE;
				}
				m_text_script.Commit();
				
				break;

			case game_db.event_types.BEAT_OLD_SCORE:
				m_beat_old_score.SetActive( true );
				m_text.SetActive( true );

				m_text_script.text = locale.BEAT_OLD_SCORE;
				m_text_script.Commit();				
				break;

			case game_db.event_types.PLAYED_LEVEL:
				m_just_played.SetActive( true );
				m_text.SetActive( true );

				m_text_script.text = locale.JUST_PLAYED;
				m_text_script.Commit();				
				break;

			case game_db.event_types.CURRENTLY_PLAYING_LEVEL:
				m_just_played.SetActive( true );
				m_text.SetActive( true );
				m_text.transform.localScale = new Vector3(95, 95, 1);

				m_text_script.text = locale.CURRENTLY_PLAYED;
				m_text_script.Commit();				
				break;

			default:
				debug_velvevio.log("Incorrect message news event type.");
				
				m_messages[0].has_been_displayed = true;

				update_message_board();
				m_init_success = true;
				m_profile_pic_left.SetActive( true );
				m_text.SetActive( true );
				return;
		}
		//left profile picture - for everytown its the user - within a friend group is the person who did the action

		m_profile_pic_left.SetActive( true );
		if ( m_messages[0].facebook_pic_0 == null)
		{
			check_profile_pic_updated_pic_0();
		}
		else
		{
			m_left_firstname_text.SetActive( false );
			m_left_lastname_text.SetActive( false );
			m_profile_pic_left.transform.FindChild("profile_pic_quad").renderer.material.mainTexture = m_messages[0].facebook_pic_0;
		}

		//validate levels
		m_tween_out_position = m_covered_levels[m_current_message_level-m_lowest_level_num].transform.position;

		//set highlight
		transform.FindChild( "triangle_" + (m_current_message_level - m_lowest_level_num + 1).ToString() ).gameObject.SetActive( true );

		//set position to last post
		transform.position = new Vector3(m_tween_out_position.x, m_tween_out_position.y, 5);
		transform.localScale = new Vector3(TWEEN_OUT_SCALE, TWEEN_OUT_SCALE, 1);

		// From here Update runs the display loop instead of retrying init_message_board.
		m_init_success = true;

		//mark this message as being displayed so we dont try to load these photos again
		m_messages[0].being_displayed = true;
		
	}


	 /** 
	  * \Brief Loads the stored old messages, parses the returned json data, keeps only the news events
	  * that belong to the user or the user's friends, prunes the messages against the other message boards
	  * and itself, and finally starts the messages 
	  */
	void get_news_callback(string news)
	{
		m_messages = new List<game_db.news_event>();
		if (news != null)
		{
			// Stored events are read first, so they sit ahead of the server events in m_messages
			// before pruning.
			load_events_from_file();
			// parse the json response
			Dictionary<string, object> response = (Dictionary<string, object>)Json.Deserialize(news);
			foreach ( KeyValuePair<string, object> events in response)
			{
				int current_level_num = int.Parse(events.Key);
				// Levels outside this board's range are ignored. That keeps level -
				// m_lowest_level_num a valid index into m_covered_levels and the triangles.
				if ( current_level_num < m_lowest_level_num || current_level_num > m_highest_level_num )
				{
					continue;
				}
				Dictionary<string, object> event_type_node = (Dictionary<string, object>) events.Value;
				foreach (KeyValuePair<string, object> event_type_subnode in event_type_node)
				{
					List<object> user_ids = (List<object>)event_type_subnode.Value;
					foreach (object facebook_ids in user_ids)
					{
						// An event is kept only if every id it needs is the current user or a
						// cached friend. Those same lookups fill in the cached profile pictures.
						bool valid_event = true; // a flag used to determine if a valid event has already been made i.e. replace same player beat, same person getting first place and so on
						game_db.news_event local_event = new game_db.news_event();
						local_event.level_num = current_level_num;
						local_event.event_code = (game_db.event_types)int.Parse(event_type_subnode.Key);
						
						string[] ids = ((string)facebook_ids).Split(',');
						local_event.facebook_id_0 = ids[0];
						if ( ids.Length > 1 )
						{
							local_event.facebook_id_1 = ids[1];
						}
						
						//preload profiles pictures - pull the informaiton from the cashed users 
						//friends and or the current user
						bool valid_friendship = false;
						
						for(int i = 0; i != game_db.instance.m_facebook_db.user_info.friends_count; ++i)
						{
							if ( game_db.instance.m_facebook_db.user_info.get_friend_at(i).user_id == ids[0] )
							{
								valid_friendship = true;
								local_event.facebook_pic_0 = game_db.instance.m_facebook_db.user_info.get_friend_at(i).user_profile_picture;
								break;
							}
						}
						if (!valid_friendship)
						{
							if ( ids[0] == game_db.instance.m_facebook_db.user_info.user_id )
							{
								local_event.facebook_pic_0 = game_db.instance.m_facebook_db.user_info.user_profile_picture;
							}
							else
							{
								debug_velvevio.log("THIS GUY IS A BAD FRIEND! " + ids[0]);
								//we have to drop this particuler message
								valid_event = false;
							}
						}
						
						//do second profile for only unique events
						if ( local_event.event_code == game_db.event_types.BEAT_PLAYER )
						{
							
							//preload profiles pictures - pull the informaiton from the cashed users 
							//friends and or the current user
							valid_friendship = false;
							
							for(int i = 0; i != game_db.instance.m_facebook_db.user_info.friends_count; ++i)
							{
								if ( game_db.instance.m_facebook_db.user_info.get_friend_at(i).user_id == ids[1] )
								{
									valid_friendship = true;
									local_event.facebook_pic_1 = game_db.instance.m_facebook_db.user_info.get_friend_at(i).user_profile_picture;
									break;
								}
							}
							if (!valid_friendship)
							{
								if ( ids[1] == game_db.instance.m_facebook_db.user_info.user_id )
								{
									local_event.facebook_pic_1 = game_db.instance.m_facebook_db.user_info.user_profile_picture;
								}
								else
								{
									debug_velvevio.log("THIS GUY IS A BAD FRIEND! " + ids[1]);
									//we have to drop this particuler message
									valid_event = false;
								}
							}
						}
						else
						{
							local_event.facebook_pic_1 = null;
						}
						local_event.day_created = DateTime.Now;
						//drop milliseconds from this date time - so when comparing the server day created we only need to deal with seconds
						local_event.day_created = local_event.day_created.AddMilliseconds(-(local_event.day_created.Millisecond) );
						local_event.day_created = local_event.day_created.AddSeconds(-(local_event.day_created.Second) );
					
						//assemble the message
						if ( valid_event == true )
						{
							m_messages.Add( local_event );
						}
						
					}
				}
			}
		}
		else if (game_db.instance.m_server_db.is_session_valid == 1 && game_db.instance.is_login())
		{
			m_network_error_box = game_db.instance.create_dialog_with_message(true, String.Empty);
			common_script_dialog_box_base box_base_script = m_network_error_box.GetComponent<common_script_dialog_box_base>();
			box_base_script.set_up_as_genaric_error(String.Empty, locale.DOUBLE_ACCOUNT_LOGIN, null, true);
			box_base_script.button_1_button_script.ButtonPressedEvent += delegate(tk2dButton source) { box_base_script.shutdown(null); };
			box_base_script.button_x_button_script.ButtonPressedEvent += delegate(tk2dButton source) { box_base_script.shutdown(null); };
			box_base_script.on_destroy_remove_pause = true;
			box_base_script.on_destory_remove_fade = true;
			game_db.instance.facebook_disconnect();
			GameObject.Find("map").transform.GetComponent<menus_world_select_map_script>().clear_intro_sequence();
			
			for (int i = 0; i < m_message_boards.Count; ++i)
			{
				if (m_message_boards[i] != null)
						m_message_boards[i].shutdown();
			}
			
			shutdown();
			return;
		}
		// Pruning can empty the list, so the count is checked again before starting.
		if (m_messages.Count > 0)
		{
			prune_list();
		}
		if (m_messages.Count > 0)
		{
			start_messages();
		}
		else
		{
			shutdown();
		}
	}


/**
 * checks to see if the profile picture has been updated
 */
	void check_profile_pic_updated_pic_0()
	{
		// If the first id is neither the user nor a friend, the loop falls through and the board
		// moves on to the next message. Without a picture the name is shown instead.
		if (m_messages[m_current_message].facebook_id_0 == game_db.instance.m_facebook_db.user_info.user_id)
		{
			if ( game_db.instance.m_facebook_db.user_info.user_profile_picture != null )
			{
				m_messages[m_current_message].facebook_pic_0 = game_db.instance.m_facebook_db.user_info.user_profile_picture;
				m_left_firstname_text.SetActive( false );
				m_left_lastname_text.SetActive( false );
				
				m_profile_pic_left.transform.FindChild("profile_pic_quad").gameObject.SetActive( true );
				m_profile_pic_left.transform.FindChild("profile_pic_quad").renderer.material.mainTexture = m_messages[m_current_message].facebook_pic_0;

			}
			else
			{
				set_profile_name( ref m_left_firstname_text_script,	game_db.instance.m_facebook_db.user_info.m_user_first_name);
				set_profile_name( ref m_left_lastname_text_script,	game_db.instance.m_facebook_db.user_info.m_user_last_name );
				m_left_firstname_text_script.Commit();
				m_left_lastname_text_script.Commit();
				
				m_left_firstname_text.SetActive( true );
				m_left_lastname_text.SetActive( true );
				
				m_profile_pic_left.transform.FindChild("profile_pic_quad").gameObject.SetActive( false );
			}
			return;
		}
		else
		{
			for(int i = 0; i != game_db.instance.m_facebook_db.user_info.friends_count; ++i)
			{
				if ( m_messages[m_current_message].facebook_id_0 == game_db.instance.m_facebook_db.user_info.get_friend_at(i).user_id )
				{
					if ( game_db.instance.m_facebook_db.user_info.get_friend_at(i).user_profile_picture != null )
					{
						m_messages[m_current_message].facebook_pic_0 = game_db.instance.m_facebook_db.user_info.get_friend_at(i).user_profile_picture;
						m_left_firstname_text.SetActive( false );
						m_left_lastname_text.SetActive( false );
						
						m_profile_pic_left.transform.FindChild("profile_pic_quad").gameObject.SetActive( true );
						m_profile_pic_left.transform.FindChild("profile_pic_quad").renderer.material.mainTexture = m_messages[m_current_message].facebook_pic_0;
					}
					else
					{
						set_profile_name( ref m_left_firstname_text_script,	game_db.instance.m_facebook_db.user_info.get_friend_at(i).m_user_first_name);
						set_profile_name( ref m_left_lastname_text_script,	game_db.instance.m_facebook_db.user_info.get_friend_at(i).m_user_last_name );
						m_left_firstname_text_script.Commit();
						m_left_lastname_text_script.Commit();
						
						m_left_firstname_text.SetActive( true );
						m_left_lastname_text.SetActive( true );
						
						m_profile_pic_left.transform.FindChild("profile_pic_quad").gameObject.SetActive( false );
					}
					return;
				}
			}// end for loop
		}// end else
		update_message_board();
	}

	void check_profile_pic_updated_pic_1()
	{
		if ( m_messages[m_current_message].facebook_id_1 == game_db.instance.m_facebook_db.user_info.user_id )
		{
			if ( game_db.instance.m_facebook_db.user_info.user_profile_picture != null )
			{
				m_messages[m_current_message].facebook_pic_1 = game_db.instance.m_facebook_db.user_info.user_profile_picture;
				m_right_firstname_text.SetActive( false );
				m_right_lastname_text.SetActive( false );
				
				m_profile_pic_right.transform.FindChild("profile_pic_quad").gameObject.SetActive( true );
				m_profile_pic_right.transform.FindChild("profile_pic_quad").renderer.material.mainTexture = m_messages[m_current_message].facebook_pic_1;
				
			}
			else
			{
				set_profile_name( ref m_right_firstname_text_script,	game_db.instance.m_facebook_db.user_info.m_user_first_name);
				set_profile_name( ref m_right_lastname_text_script,	game_db.instance.m_facebook_db.user_info.m_user_last_name );
				m_right_firstname_text_script.Commit();
				m_right_lastname_text_script.Commit();
				
				m_right_firstname_text.SetActive( true );
				m_right_lastname_text.SetActive( true );
				
				m_profile_pic_right.transform.FindChild("profile_pic_quad").gameObject.SetActive( false );
			}
			return;
		}
		else
		{
			//preload profiles pictures - pull the informaiton from the cashed users 
			//friends and or the current user
			for(int i = 0; i != game_db.instance.m_facebook_db.user_info.friends_count; ++i)
			{
				if ( m_messages[m_current_message].facebook_id_1 == game_db.instance.m_facebook_db.user_info.get_friend_at(i).user_id )
				{
					if ( game_db.instance.m_facebook_db.user_info.get_friend_at(i).user_profile_picture != null )
					{
						m_messages[m_current_message].facebook_pic_1 = game_db.instance.m_facebook_db.user_info.get_friend_at(i).user_profile_picture;
						m_right_firstname_text.SetActive( false );
						m_right_lastname_text.SetActive( false );

						m_profile_pic_right.transform.FindChild("profile_pic_quad").gameObject.SetActive( true );
						m_profile_pic_right.transform.FindChild("profile_pic_quad").renderer.material.mainTexture = m_messages[m_current_message].facebook_pic_1;
					}
					else
					{
						set_profile_name( ref m_right_firstname_text_script,	game_db.instance.m_facebook_db.user_info.get_friend_at(i).m_user_first_name);
						set_profile_name( ref m_right_lastname_text_script,	game_db.instance.m_facebook_db.user_info.get_friend_at(i).m_user_last_name );
						m_right_firstname_text_script.Commit();
						m_right_lastname_text_script.Commit();
						
						m_right_firstname_text.SetActive( true );
						m_right_lastname_text.SetActive( true );

						m_profile_pic_right.transform.FindChild("profile_pic_quad").gameObject.SetActive( false );
					}
					return;
				}
			}//end for loop
		}
		update_message_board();
	}

	/// <summary>
	/// Boards count as overlapping only under strict inequalities. For example, this 1-6 against
	/// another 4-9 overlaps (6 &gt; 4 and 6 &lt; 9), but two boards with identical bounds do not.
	/// An overlapping board blocks a message if it is showing the same message or any message on
	/// the same level.
	/// </summary>
	bool check_message_already_displayed( game_db.news_event event_to_be_displayed)
	{
		foreach (menu_world_select_map_message_board message_board in m_message_boards)
		{
			if ( m_lowest_level_num > message_board.m_lowest_level_num && m_lowest_level_num < message_board.m_highest_level_num ||
				m_highest_level_num > message_board.m_lowest_level_num && m_highest_level_num < message_board.m_highest_level_num)
			{
				if (message_board.m_messages != null && message_board.m_messages.Count > 0)
				{
					if (message_board.m_current_message < message_board.m_messages.Count &&
						event_to_be_displayed.are_same_message(message_board.m_messages[message_board.m_current_message] ) )
					{
						return true;
					}
					if ( m_current_message_level == message_board.m_current_message_level)
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// The file name joins the user id and both bounds with no separator. For example, user id + 1
	/// + 6 gives "...16.bin". Records must be read in the order save_events_to_file writes them:
	/// int64 DateTime binary, int32 level, int32 event code, id0, then id1 with "null" meaning no
	/// second id.
	/// </summary>
	void load_events_from_file()
	{
		if (!Directory.Exists(Application.persistentDataPath + "/old_news"))
		{
			return;
		}
		if (File.Exists(Application.persistentDataPath + "/old_news/" + game_db.instance.m_facebook_db.user_info.user_id + m_lowest_level_num + m_highest_level_num+".bin"))
		{
			FileStream file_stream = new FileStream(Application.persistentDataPath + "/old_news/" + game_db.instance.m_facebook_db.user_info.user_id + m_lowest_level_num + m_highest_level_num+".bin", FileMode.Open);
			BinaryReader binaryReader = new BinaryReader(file_stream);
			while ( binaryReader.BaseStream.Position != binaryReader.BaseStream.Length)
			{
				game_db.news_event local_event = new game_db.news_event();
				local_event.being_displayed = false;
				local_event.has_been_displayed = false;

				local_event.day_created = DateTime.FromBinary(binaryReader.ReadInt64());
				local_event.level_num = binaryReader.ReadInt32();
				local_event.event_code = (game_db.event_types)binaryReader.ReadInt32();
				local_event.facebook_id_0 = binaryReader.ReadString();
				local_event.facebook_id_1 = binaryReader.ReadString();
				if (local_event.facebook_id_1 == "null")
				{
					local_event.facebook_id_1 = null;
				}
				TimeSpan ts = (DateTime.Now - local_event.day_created);
				//messages expire after 30 days
				if (ts.TotalDays < 30)
				{
					//events that are kept for the full 30 days
					switch(local_event.event_code)
					{
					case game_db.event_types.FIRST_PLACE:
					case game_db.event_types.FINISHED_CURRENT_LEVEL:
					case game_db.event_types.BEAT_OLD_SCORE:
					case game_db.event_types.BEAT_PLAYER:
						m_messages.Add( local_event );
						break;
						//events that will expire after 3 hours
					case game_db.event_types.PLAYED_LEVEL:
						if (ts.TotalHours <= 3 )
						{
							m_messages.Add( local_event );
						}
						break;
						//events that will expire after 30 minutes
					case game_db.event_types.CURRENTLY_PLAYING_LEVEL:
						if (ts.TotalMinutes <= 30 )
						{
							m_messages.Add( local_event );
						}
						break;
					default:
						break;
					}
				}
			}
			binaryReader.Close();
			file_stream.Close();
		}
	}

	void save_events_to_file()
	{
		if (m_messages == null)
			return;
		
		if (!Directory.Exists(Application.persistentDataPath + "/old_news"))
		{
			Directory.CreateDirectory(Application.persistentDataPath + "/old_news");
		}
		
		// FileMode.Create replaces the previous file. Only messages not yet displayed are written,
		// so shown messages are not loaded again next time.
		FileStream file_stream = new FileStream(Application.persistentDataPath + "/old_news/" + game_db.instance.m_facebook_db.user_info.user_id + m_lowest_level_num + m_highest_level_num + ".bin", FileMode.Create);
		BinaryWriter binaryWriter = new BinaryWriter(file_stream);
		foreach(game_db.news_event news in m_messages)
		{
			if ( !news.has_been_displayed)
			{
				binaryWriter.Write(news.day_created.ToBinary());
				binaryWriter.Write(news.level_num);
				binaryWriter.Write((int)news.event_code);
				binaryWriter.Write(news.facebook_id_0);
				if (news.facebook_id_1 != null)
				{
					binaryWriter.Write(news.facebook_id_1);
				}
				else
				{
					// BinaryWriter.Write(string) needs a non-null value, so a missing second id is
					// stored as the text "null" and mapped back on load.
					binaryWriter.Write("null");
				}
			}
		}
		binaryWriter.Close();
		file_stream.Close();
	}

	void prune_list()
	{
		//loop through all news events 
		for (int i = 0; i < m_messages.Count; ++i)
		{
			//loop through all other message boards to validate these messages against there other messages
			foreach (menu_world_select_map_message_board message_board in m_message_boards)
			{
				if (message_board.m_messages != null && message_board.m_messages.Count > 0)
				{
					//loop through these messages ids to check messages
					for (int j = 0; j < message_board.m_messages.Count; ++j)
					{
						// Pairs this board's messages with every sibling's and removes the older
						// of two matching events. When res > 0 this message is newer, so the
						// sibling's copy goes and --j keeps j on the element that slid into its
						// slot. When res < 0 this copy goes. With equal times both stay, except in
						// the played cases below. This edits the siblings' m_messages lists
						// directly.
						if (m_messages.Count == 0 || i == m_messages.Count)
						{
							return;
						}
						switch ( m_messages[i].event_code )
						{
						case game_db.event_types.FIRST_PLACE:
							if (message_board.m_messages[j].event_code == game_db.event_types.FIRST_PLACE || 
							    message_board.m_messages[j].event_code == game_db.event_types.BEAT_OLD_SCORE)
							{
								//intersection of levels
								if (m_messages[i].level_num == message_board.m_messages[j].level_num )
								{
									int res = System.DateTime.Compare(m_messages[i].day_created, message_board.m_messages[j].day_created );
									//trying to place an older not original message onto the message board - drop this message
									if (res > 0 )
									{
										//erase all old message that point to the same user
										// and first place locations
										if (message_board.m_messages[j].event_code == game_db.event_types.FIRST_PLACE ||
										    (message_board.m_messages[j].event_code == game_db.event_types.BEAT_OLD_SCORE &&
										     message_board.m_messages[j].facebook_id_0 == m_messages[i].facebook_id_0 ) )
										{
											message_board.m_messages.RemoveAt(j);
											--j;
										}
									}
									//messages gets moved from the old message board and onto this message board
									else if (res < 0 && message_board.m_messages[j].event_code != game_db.event_types.BEAT_OLD_SCORE)
									{
										m_messages.RemoveAt(i);
									}
								}
							}
							break;
						case game_db.event_types.BEAT_OLD_SCORE:
							if (message_board.m_messages[j].event_code == game_db.event_types.BEAT_OLD_SCORE &&
							    m_messages[i].level_num == message_board.m_messages[j].level_num &&
							    m_messages[i].facebook_id_0 == message_board.m_messages[j].facebook_id_0)
							{
								int res = System.DateTime.Compare(m_messages[i].day_created, message_board.m_messages[j].day_created );
								//trying to place an older not original message onto the message board - drop this message
								if (res > 0 )
								{
									message_board.m_messages.RemoveAt(j);
									--j;
								}
								//messages gets moved from the old message board and onto this message board
								else if (res < 0)
								{
									m_messages.RemoveAt(i);
								}
							}
							break;
						case game_db.event_types.BEAT_PLAYER:
							if (message_board.m_messages[j].event_code == game_db.event_types.BEAT_PLAYER &&
							    m_messages[i].level_num == message_board.m_messages[j].level_num)
							{
								if ((m_messages[i].facebook_id_0 == message_board.m_messages[j].facebook_id_0 && 
								     m_messages[i].facebook_id_1 == message_board.m_messages[j].facebook_id_1 ) ||
								    (m_messages[i].facebook_id_0 == message_board.m_messages[j].facebook_id_1 && 
								     m_messages[i].facebook_id_1 == message_board.m_messages[j].facebook_id_0 ) )
								{
									int res = System.DateTime.Compare(m_messages[i].day_created, message_board.m_messages[j].day_created );
									//trying to place an older not original message onto the message board - drop this message
									if (res > 0 )
									{
										message_board.m_messages.RemoveAt(j);
										--j;
									}
									//messages gets moved from the old message board and onto this message board
									else if (res < 0)
									{
										m_messages.RemoveAt(i);
									}
								}
							}
							break;
						// The same person finishing two different levels keeps only the higher
						// level. For example, a finish on 9 here and on 4 on a sibling removes the
						// one for 4.
						case game_db.event_types.FINISHED_CURRENT_LEVEL:
							//not placing into an area where there have already been a level completed at.. (its def not the same)
							if (message_board.m_messages[j].event_code == game_db.event_types.FINISHED_CURRENT_LEVEL
							    && m_messages[i].facebook_id_0 == message_board.m_messages[j].facebook_id_0)
							{
								//need to determine if it is the case that this person has finished the current level twice
								if (m_messages[i].level_num == message_board.m_messages[j].level_num )
								{
									int res = System.DateTime.Compare(m_messages[i].day_created, message_board.m_messages[j].day_created );
									//trying to place an older not original message onto the message board - drop this message
									if (res > 0 )
									{
										message_board.m_messages.RemoveAt(j);
										--j;
									}
									//messages gets moved from the old message board and onto this message board
									else if (res < 0)
									{
										m_messages.RemoveAt(i);
									}
								}
								else
								{
									if (m_messages[i].level_num > message_board.m_messages[j].level_num)
									{
										message_board.m_messages.RemoveAt(j);
										--j;
									}
									else
									{
										m_messages.RemoveAt(i);
									}
								}
							}
							break;
						case game_db.event_types.PLAYED_LEVEL:
								if (message_board.m_messages[j].event_code == game_db.event_types.PLAYED_LEVEL ||
								    message_board.m_messages[j].event_code == game_db.event_types.CURRENTLY_PLAYING_LEVEL)
								{
									//if this person has already played the level
									if (m_messages[i].facebook_id_0 == message_board.m_messages[j].facebook_id_0 )
									{
										int res = System.DateTime.Compare(m_messages[i].day_created, message_board.m_messages[j].day_created );
										//remove the old message
										if (res > 0 )
										{
											message_board.m_messages.RemoveAt(j);
											--j;
										}
										//messages gets moved from the old message board and onto this message board
										else if (res < 0)
										{
											m_messages.RemoveAt(i);
										}
										//case where we have two events one is already being
										else if (m_messages[i].event_code != message_board.m_messages[j].event_code )
										{
											message_board.m_messages.RemoveAt(j);
											--j;
										}
										//prioritizes furthest away level
										else if (m_messages[i].level_num >= message_board.m_messages[j].level_num )
										{
											message_board.m_messages.RemoveAt(j);
											--j;

										}
										else 
										{
											m_messages.RemoveAt(i);
										}
									}
								}
								break;
						case game_db.event_types.CURRENTLY_PLAYING_LEVEL:
								if (message_board.m_messages[j].event_code == game_db.event_types.PLAYED_LEVEL||
								    message_board.m_messages[j].event_code == game_db.event_types.CURRENTLY_PLAYING_LEVEL)
								{
									
									//if this person has already played the level
									if (m_messages[i].facebook_id_0 == message_board.m_messages[j].facebook_id_0 )
									{
										int res = System.DateTime.Compare(m_messages[i].day_created, message_board.m_messages[j].day_created );
										//trying to place an older not original message onto the message board - drop this message
										if (res > 0 )
										{
											message_board.m_messages.RemoveAt(j);
											--j;
										}
										//messages gets moved from the old message board and onto this message board
										else if (res < 0)
										{
											m_messages.RemoveAt(i);
										}
										//case where we have two events one is already being
										else if (m_messages[i].event_code != message_board.m_messages[j].event_code )
										{
											m_messages.RemoveAt(i);
										}
										//prioritizes furthest away level
										else if (m_messages[i].level_num >= message_board.m_messages[j].level_num )
										{
											message_board.m_messages.RemoveAt(j);
											--j;
										}
										else 
										{
											m_messages.RemoveAt(i);
										}
									}
								}						
								break;

						// Unknown event codes are removed here. This only runs when some sibling
						// has messages; otherwise prune_self does it.
						default:
							m_messages.RemoveAt(i);
							break;
						}
					}
				}
			}
		}
		debug_velvevio.log ("size before self prune - " + m_messages.Count);
		prune_self();
		
	}

	/// <summary>
	/// Applies the same newer-wins rules inside this board's own list, comparing each message with
	/// the ones after it. Unlike prune_list, events of the same person at the same minute are all
	/// kept.
	/// </summary>
	void prune_self()
	{
		//loop through all news events 
		for (int i = 0; i < m_messages.Count - 1; ++i)
		{
			for ( int j = i + 1; j < m_messages.Count; ++j)
			{
				if (m_messages.Count == 0 || i >= m_messages.Count)
				{
					return;
				}
				switch ( m_messages[i].event_code )
				{
				case game_db.event_types.FIRST_PLACE:
					if (m_messages[j].event_code == game_db.event_types.FIRST_PLACE || 
					    m_messages[j].event_code == game_db.event_types.BEAT_OLD_SCORE)
					{
						//intersection of levels
						if (m_messages[i].level_num == m_messages[j].level_num )
						{
							int res = System.DateTime.Compare(m_messages[i].day_created, m_messages[j].day_created );
							//trying to place an older not original message onto the message board - drop this message
							if (res > 0 )
							{
								//erase all old message that point to the same user
								// and first place locations
								if (m_messages[j].event_code == game_db.event_types.FIRST_PLACE ||
								    (m_messages[j].event_code == game_db.event_types.BEAT_OLD_SCORE &&
								     m_messages[j].facebook_id_0 == m_messages[i].facebook_id_0 ) )
								{
									m_messages.RemoveAt(j);
									--j;
								}
							}
							//messages gets moved from the old message board and onto this message board
							else if (res < 0 && m_messages[j].event_code != game_db.event_types.BEAT_OLD_SCORE)
							{
								m_messages.RemoveAt(i);
							}
						}
					}
					break;
				case game_db.event_types.BEAT_OLD_SCORE:
					if (m_messages[j].event_code == game_db.event_types.BEAT_OLD_SCORE &&
					    m_messages[i].level_num == m_messages[j].level_num &&
					    m_messages[i].facebook_id_0 == m_messages[j].facebook_id_0)
					{
						int res = System.DateTime.Compare(m_messages[i].day_created, m_messages[j].day_created );
						//trying to place an older not original message onto the message board - drop this message
						if (res > 0 )
						{
							m_messages.RemoveAt(j);
							--j;
						}
						//messages gets moved from the old message board and onto this message board
						else if (res < 0)
						{
							m_messages.RemoveAt(i);
						}
					}
					break;
				case game_db.event_types.BEAT_PLAYER:
					if (m_messages[j].event_code == game_db.event_types.BEAT_PLAYER &&
					    m_messages[i].level_num == m_messages[j].level_num)
					{
						if ((m_messages[i].facebook_id_0 == m_messages[j].facebook_id_0 && 
						     m_messages[i].facebook_id_1 == m_messages[j].facebook_id_1 ) ||
						    (m_messages[i].facebook_id_0 == m_messages[j].facebook_id_1 && 
						     m_messages[i].facebook_id_1 == m_messages[j].facebook_id_0 ) )
						{
							int res = System.DateTime.Compare(m_messages[i].day_created, m_messages[j].day_created );
							//trying to place an older not original message onto the message board - drop this message
							if (res > 0 )
							{
								m_messages.RemoveAt(j);
								--j;
							}
							//messages gets moved from the old message board and onto this message board
							else if (res < 0)
							{
								m_messages.RemoveAt(i);
							}
						}
					}
					break;
				case game_db.event_types.FINISHED_CURRENT_LEVEL:
					//not placing into an area where there have already been a level completed at.. (its def not the same)
					if (m_messages[j].event_code == game_db.event_types.FINISHED_CURRENT_LEVEL
					    && m_messages[i].facebook_id_0 == m_messages[j].facebook_id_0)
					{
						//need to determine if it is the case that this person has finished the current level twice
						if (m_messages[i].level_num == m_messages[j].level_num )
						{
							int res = System.DateTime.Compare(m_messages[i].day_created, m_messages[j].day_created );
							//trying to place an older not original message onto the message board - drop this message
							if (res > 0 )
							{
								m_messages.RemoveAt(j);
								--j;
							}
							//messages gets moved from the old message board and onto this message board
							else if (res < 0)
							{
								m_messages.RemoveAt(i);
							}
						}
						else
						{
							if (m_messages[i].level_num > m_messages[j].level_num)
							{
								m_messages.RemoveAt(j);
								--j;
							}
							else
							{
								m_messages.RemoveAt(i);
							}
						}
					}
					break;
				case game_db.event_types.PLAYED_LEVEL:
					if (m_messages[j].event_code == game_db.event_types.PLAYED_LEVEL ||
					    m_messages[j].event_code == game_db.event_types.CURRENTLY_PLAYING_LEVEL)
					{
						//if this person has already played the level
						if (m_messages[i].facebook_id_0 == m_messages[j].facebook_id_0 )
						{
							int res = System.DateTime.Compare(m_messages[i].day_created, m_messages[j].day_created );
							//remove the old message
							if (res > 0 )
							{
								m_messages.RemoveAt(j);
								--j;
							}
							//messages gets moved from the old message board and onto this message board
							else if (res < 0)
							{
								m_messages.RemoveAt(i);
							}
								
						}
					}
					break;
				case game_db.event_types.CURRENTLY_PLAYING_LEVEL:
					if (m_messages[j].event_code == game_db.event_types.PLAYED_LEVEL||
					    m_messages[j].event_code == game_db.event_types.CURRENTLY_PLAYING_LEVEL)
					{
						//if this person has already played the level
						if (m_messages[i].facebook_id_0 == m_messages[j].facebook_id_0 )
						{
							int res = System.DateTime.Compare(m_messages[i].day_created, m_messages[j].day_created );
							//trying to place an older not original message onto the message board - drop this message
							if (res > 0 )
							{
								m_messages.RemoveAt(j);
								--j;
							}
							//messages gets moved from the old message board and onto this message board
							else if (res < 0)
							{
								m_messages.RemoveAt(i);
							}
						}
					}						
					break;
				default:
					m_messages.RemoveAt(i);
					break;
				}
			}
		}
		debug_velvevio.log ("size after self prune - " + m_messages.Count);
		
	}


	void pre_tween_in()
	{
		if (m_pre_tween_called)
		{
			return;
		}
		// The random delay of 0.25 to 1.25 s keeps boards from popping in together.
		// m_pre_tween_called stops a second Invoke until the tween finishes.
		Invoke("tween_in", UnityEngine.Random.Range(0.25f , 1.25f));
		m_pre_tween_called = true;
	}

	void tween_in()
	{
		//validate flags
		if (m_is_tweening)
		{
			return;
		}
		// check for messages already being displayed and that this message is set to be loaded
		if ( m_current_message >= m_messages.Count || 
		     check_message_already_displayed( m_messages[m_current_message] ) )
		{
			update_message_board();
			return;
		}
		m_is_tweening = true;
		transform.position = m_tween_out_position; 
       
		// The previous clip is stopped before the channel's clip is swapped. The two inflation
		// clips alternate on each tween-in.
		game_manager.world_audio_script.stop(m_channel_properties);
		if (m_should_play_inlation_1)
		{
			m_channel_properties.audio_clip = m_inflation_audio_1;
		}
		else
		{
			m_channel_properties.audio_clip = m_inflation_audio_2;
		}
		m_should_play_inlation_1 = !m_should_play_inlation_1;

		if (!m_paused)
		{
			transform.position = m_tween_out_position; 

       	}
		//start the tween in
		// tween in with the pop emit
		GoTweenConfig config = new GoTweenConfig()
			.position( m_original_position, false)
			.scale( Vector3.one, false )
			.setEaseType(GoEaseType.BounceOut)
			.onComplete( (c)=> 
            {
				// The sound plays only once the bounce finishes. Clearing m_pre_tween_called here
				// allows the next pre_tween_in.
				m_displayed = true;
				m_paused = false;
				m_is_tweening = false;
				m_pre_tween_called = false;
				game_manager.world_audio_script.play(m_channel_properties);
			});
		Go.to(transform, TWEEN_TIME, config);
	}

	/**
	 * this fuctions validates flags and then tweens out the message
	 */
	void tween_out()
	{
		//validate flags
		if (m_is_tweening)
		{
			return;
		}
		//start the tween out
		// pop whiple shrinking inwards
		m_is_tweening = true;
		GoTweenConfig config = new GoTweenConfig()
			.position( m_tween_out_position, false)
			.scale( new Vector3( TWEEN_OUT_SCALE, TWEEN_OUT_SCALE, 1), false )
				.setEaseType(GoEaseType.BackIn)
				.onComplete( (c)=> 
				    {
						transform.position = m_original_position; 
						push_behind_map();
						m_is_tweening = false;
						// Marking the message displayed keeps it out of the save file.
						// update_message_board then picks the next one.
						m_messages[m_current_message].has_been_displayed = true;
						update_message_board();
					});
		Go.to(transform, TWEEN_TIME, config);
	}

	/**
	 * this function tweens this message out without looking at the timer
	 */

	void updateless_tween_out()
	{
		//vsalidate flags
		if(m_is_tweening)
		{
			return;
		}

		m_is_tweening = true;
		m_displayed = false;
		m_paused = true;
		GoTweenConfig config = new GoTweenConfig()
			.position( m_tween_out_position, false)
			.scale( new Vector3( TWEEN_OUT_SCALE, TWEEN_OUT_SCALE, 1), false )
			.setEaseType(GoEaseType.BackIn)
			.onComplete( (c)=> 
             {
				// Unlike tween_out, nothing is marked displayed and the index does not move, so
				// the same message returns.
				transform.position = m_original_position; 
				push_behind_map();
				m_is_tweening = false;
			});
		Go.to(transform, TWEEN_TIME, config);
	}
	
	void shutdown()
	{
		if (this != null && gameObject != null)
		{
			gameObject.SetActive( false );
		}
	}

	/** 
	 * When the app is closing store off all the new events to file.
	 */
	void OnDestroy()
	{
		// Saving needs game_db state, so it is skipped when the game manager never initialised.
		if (game_manager.is_initialized)
		{
			save_events_to_file();
		}
	}
	#endregion // Main functions
//======================================================================================
// 		Helper functions
//======================================================================================
	#region helper functions

	/**
	 * Take this object and put it behind all the levels. used for tweening
	 */
	void push_behind_map()
	{
		// z = 5 places the board behind the level pieces, as in start_messages.
		transform.position = new Vector3( transform.position.x, transform.position.y, 5 );
	}

	/**
	 * This function checks to make sure that any covering piece to the message board is still visable. 
	 * If it is not then do not let the message board update since there is no reason to
	 */
	bool is_fully_visable()
	{
		//check if there is nothing covering the message loard, if there is something covering then do not update this message board
		if ( m_covered_levels[2].renderer.isVisible && m_covered_levels[3].renderer.isVisible)
		{
			return true;
		}
		return false;
	}

  /// <summary>
  /// Cuts the name to the prefix that fits wordWrapWidth, measured in font texels times the mesh
  /// scale. Characters missing from the font are replaced by glyph 0, so the font must contain it.
  /// </summary>
  public void set_profile_name( ref tk2dTextMesh profile_name, string name_source)
  {
    if ( name_source == null)
      return;

  tk2dFontData inst = profile_name.font;

  float targetWidth = inst.texelSize.x * profile_name.wordWrapWidth;
  float currWidth = 0.0f;
  int lastIndex = -1;
  System.Text.StringBuilder builder = new System.Text.StringBuilder( name_source.Length );
  for (int i = 0; i < name_source.Length; ++i) 
  {
    char c = name_source[i];
    tk2dFontChar chr;
    if (inst.useDictionary) 
    {
      if (!inst.charDict.ContainsKey((int)c)) 
      {
        c = (char)0;
      }
      chr = inst.charDict[(int)c];
    }
    else 
    {
      if (c >= inst.chars.Length) 
      {
        c = (char)0;
      }
      chr = inst.chars[c];
    }

    // A space that would overflow ends the name before it. Any other overflowing character also
    // ends it, leaving only the characters that fit.
    if (c == ' ') 
    {
      if (currWidth + (chr.p1.x * profile_name.scale.x)  > targetWidth) 
      {
        break;
      }
      currWidth += chr.advance * profile_name.scale.x;
      lastIndex = i;
    }
    else 
    {
      if (currWidth + (chr.p1.x * profile_name.scale.x) > targetWidth) 
      {
        currWidth = 0f;
        i = lastIndex;
        break;
      }
      currWidth += chr.advance * profile_name.scale.x;
    }
    builder.Append(c);
  }
  profile_name.text = builder.ToString();
  }
	#endregion
}
