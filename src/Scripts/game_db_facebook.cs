/*
 * Wraps the FB calls a game needs: init, login, logout, app-request invites, Graph queries for the
 * player and friends, and profile-picture download and disk caching. Each public request stores
 * its caller's delegate in a single field, records a name/state pair as PROCESSING, and passes a
 * private handler to FB. That handler checks the FBResult with is_FBResult_correct, decodes it
 * with get_Json_dictionary, updates m_user_info, invokes the stored delegate and then marks the
 * pair SUCCESS. The record holds one request at a time: a request that starts while another is
 * pending only logs a warning, then runs and overwrites the record. login runs init first when
 * initialization has not succeeded. pre_load_pictures reads cached .bin files or downloads
 * pictures, and cache_profile_pictures writes downloaded ones back.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.MiniJSON;

/// <summary>
/// It is a MonoBehaviour so handlers can start coroutines for picture downloads and call
/// FindObjectOfType. m_db_root is the link to the game server's invite list. When it is unassigned,
/// invite_friends reports an empty list and get_uinstalled_friends_list only logs.
/// </summary>
public class game_db_facebook : MonoBehaviour
{
	#region Delegates
	/// <summary>
	/// The login, disconnect, get-friends and after_init delegates carry no data, so callers read
	/// the outcome from the state properties and user_info after being notified.
	/// </summary>
	public delegate void login_callback();
	public delegate void disconnect_callback();
	public delegate void get_friends_callback();
	/// <summary>
	/// Receives the ids the server reports as invited. handle_player_info passes null when the
	/// server lookup itself returned null.
	/// </summary>
	public delegate void get_unistalled_friends_callback( List<string> friend_list );
	/// <summary>
	/// Receives the ids the dialog reported as invited once the server accepted them, or an empty
	/// list on any failure along the way.
	/// </summary>
	public delegate void invite_friends_callback( List<string> friend_list );
	/// <summary>
	/// Receives the decoded top-level JSON object of one Graph lookup. It is not called when the
	/// response is rejected or fails to parse.
	/// </summary>
	public delegate void get_user_data_by_id_callback( Dictionary<string, object> json_user_data );
	public delegate void after_init();
	#endregion
	

	#region Constants
	/// <summary>
	/// This text is logged, not thrown, when a request starts while another is still PROCESSING.
	/// The FB_* strings below are the labels stored in m_current_calling_function_name.
	/// </summary>
	private const string ERROR_WITH_FB_API						= "Error : already a FB API processing, may not advisable to process a other FB API.";
	private const string FB_APP_REQEUST							= "FB.AppReqeust";
	private const string FB_API									= "FB.API";
	private const string FB_INIT								= "FB.Init";
	private const string FB_LOGOUT								= "FB.Logout";
	private const string FB_LOGIN								= "FB.Login";
	#endregion
	
	#region Static Properties
//------------------------------------------------------------------------------------------------------------------------------------
	public static int MAX_INVITE_LIMIT { get { return 50; } }
	#endregion
	
	#region Variables
//------------------------------------------------------------------------------------------------------------------------------------
	[HideInInspector]
	public game_db				m_db_root					= null;
	/// <summary>
	/// Set by on_init_complete or on_facebook_login when FB.IsLoggedIn holds, and filled with names
	/// and friends by graph_api_callback. The Graph and picture handlers dereference it without a
	/// check, so they need a prior successful init or login.
	/// </summary>
	private facebook_user_info	m_user_info					= null;
	private List<string>		m_uninstalled_user_list		= null;
	
	/// <summary>
	/// Each delegate field holds only the most recent caller's handler. Starting the same request
	/// again before the reply arrives replaces it, so the earlier caller is not notified.
	/// </summary>
	public after_init			m_init_callback				= null;
	public login_callback		m_login_callback			= null;
	public disconnect_callback	m_disconnected_callback		= null;
	public get_friends_callback m_get_friends_callback		= null;
	
	public invite_friends_callback			m_invite_friends_callback		= null;
	public get_unistalled_friends_callback	m_uninstalled_friends_callback	= null;
	public get_user_data_by_id_callback		m_get_user_data_by_id_callback	= null;

	/// <summary>
	/// Set at the end of graph_api_callback and cleared by disconnect. login_cancel uses it to
	/// choose between a full disconnect and closing the login menu.
	/// </summary>
	private bool m_graphical_api_called			= false;
	/// <summary>
	/// Raised by login_cancel. login, on_facebook_login and graph_api_callback each clear it when
	/// they see it and return early; load_all_profile_pictures only reads it.
	/// </summary>
	private bool m_canceled_login				= false;
	/// <summary>
	/// Cleared at the start of invite_friends and raised when the dialog reply has an "error" key
	/// instead of "request".
	/// </summary>
	private bool m_did_invite_fail_cause_of_no_internet = false;

//------------------------------------------------------------------------------------------------------------------------------------
	private List<string>	put_list				= new List<string>();
	[HideInInspector]
	public int				m_friends_search_limit	= 10;
	/// <summary>
	/// Stays string.Empty until init or login picks up a session. The property logs empty reads and
	/// writes but never blocks them.
	/// </summary>
	private string			m_user_access_token		= string.Empty;

	/// <summary>
	/// Both start at FAIL. init moves m_initialization through PROCESSING to SUCCESS or FAIL.
	/// m_connection follows login, init with an existing session, and disconnect.
	/// </summary>
	private constants.STATE		m_initialization			= constants.STATE.FAIL;
	private constants.STATE		m_connection				= constants.STATE.FAIL;

//------------------------------------------------------------------------------------------------------------------------------------
	private constants.STATE		m_calling_FB_API_state		= constants.STATE.SUCCESS;
	/// <summary>
	/// Together with m_calling_FB_API_state this is the one-slot record of the latest request. It
	/// starts as "default"/SUCCESS, so the first request finds nothing pending.
	/// </summary>
	private string				m_current_calling_function_name	= "default";
	#endregion


	#region No_Code_Property
//------------------------------------------------------------------------------------------------------------------------------------
	public facebook_user_info		user_info
	{
		get { return m_user_info; }
		// A null assignment is logged and ignored, so user_info keeps the previous player rather
		// than becoming null.
		set
		{
			if ( value != null )
			{
				m_user_info = value;
			}
			else
			{
				debug_velvevio.log( "passing a null value to user info" );
			}
		}
	}
	

//------------------------------------------------------------------------------------------------------------------------------------
	public string			user_access_token
	{
		// An empty token is logged on read but still returned; callers must check it themselves.
		get
		{ 	
			if ( m_user_access_token == string.Empty )
			{
				debug_velvevio.log( "trying to use a invalid user access token" );
			}
			return m_user_access_token;
		}
		set
		{
			// Only string.Empty is logged. Both it and null are stored, and a null passes without
			// any log line because null does not equal string.Empty.
			if ( value == string.Empty )
			{
				debug_velvevio.log( "trying to assign a invalid user access token" );
			}
			m_user_access_token = value;
		}
	}
	

//------------------------------------------------------------------------------------------------------------------------------------
	public bool				canceled_login
	{
		get{ return m_canceled_login; }
	}
	

//------------------------------------------------------------------------------------------------------------------------------------
	public bool				did_invite_fail_cause_of_no_internet
	{
		get { return m_did_invite_fail_cause_of_no_internet; }
	}
	

//------------------------------------------------------------------------------------------------------------------------------------
	public bool				graphical_api_called
	{
		get { return m_graphical_api_called; }
	}
	

//------------------------------------------------------------------------------------------------------------------------------------
	public constants.STATE	initialization_state
	{
		get { return m_initialization; }
	}
	

//------------------------------------------------------------------------------------------------------------------------------------
	public constants.STATE	connection_state
	{
		get { return m_connection; }
	}
	#endregion


	#region Common_Code_Function
	////////////////////////////////////////////////////////////////////////////
	//
	// name			is_FB_API_processing
	//
	// in  param	object - current_FB_API_state
	//				string - current_FB_APIi_function_name
	//
	//
	// create date	2013/01/23 ~ 
	//
	// maintain log 
	//		1		first create
	//
	// desc			when calling any facebook API, if there's any pernding calling ( which means you call it twice ),
	//				return True, else return False.
	//
	////////////////////////////////////////////////////////////////////////////
	private bool				is_FB_API_processing()
	{
		constants.STATE current_FB_API_state	= constants.STATE.FAIL;
		string			name					= string.Empty;

		// The overload that takes no arguments discards the state and name, for callers that only
		// need the yes/no answer and the log line.
		return is_FB_API_processing( out current_FB_API_state, out name );
	}
	
	/// <summary>
	/// Returns true only for PROCESSING and hands back the recorded state and name. This lets login
	/// and get_friends tolerate specific overlaps instead of logging them.
	/// </summary>
	private bool				is_FB_API_processing( out constants.STATE current_FB_API_state, out string name )
	{
		current_FB_API_state = get_FB_API_state( out name );
		if ( current_FB_API_state == constants.STATE.PROCESSING )
		{
			debug_velvevio.log( "There is already a FB API processing. If it is not just for know current status or not \"init\" calling \"login\" then it is an ERROR. " );
			return true;
		}
		return false;
	}
	
	////////////////////////////////////////////////////////////////////////////
	//
	// name			get_FB_API_state
	//
	// in  param	none
	//
	//
	// create date	2013/01/23 ~ 
	//
	// maintain log 
	//		1		first create
	//
	// desc			provided for facebook API modifying functions, telling you what is now calling (the name) and 
	//				what is the current stage of this API ( PROCESSING, SUCCESS, FAIL ).
	//
	////////////////////////////////////////////////////////////////////////////
	private constants.STATE		get_FB_API_state()
	{
		string	API_name	= string.Empty;
		return get_FB_API_state( out API_name );
	}
	
	/// <summary>
	/// Reads the record and logs it. The catch blocks call it only for that log line, so the state
	/// stays as it was before the exception.
	/// </summary>
	private constants.STATE		get_FB_API_state( out string API_name )
	{
		API_name = m_current_calling_function_name;
		debug_velvevio.log( "FB API name : " + m_current_calling_function_name +
				"                        STATE : " + m_calling_FB_API_state.ToString() );
		return m_calling_FB_API_state;
	}
	
	////////////////////////////////////////////////////////////////////////////
	//
	// name			set_FB_API_state
	//
	// in  param	constants.STATE	_state	- new state to update
	//				string			_name	- new name to update
	//
	//
	// create date	2013/01/23 ~ 
	//
	// maintain log 
	//		1		first create
	//
	// desc			for update current state and name of what facebook API calling.
	//
	////////////////////////////////////////////////////////////////////////////
	private void				set_FB_API_state( constants.STATE _state, string _function_name )
	{
		// A null or empty name leaves both fields untouched, so the state change is dropped as
		// well and the log line then shows the old pair.
		if ( _function_name == null|| _function_name == string.Empty )
		{
			debug_velvevio.log( "Error : function name invalid." );
		}
		else
		{
			m_current_calling_function_name	= _function_name;
			m_calling_FB_API_state			= _state;
		}
		
		debug_velvevio.log( "FB API name : " + m_current_calling_function_name +
						"                        STATE : " + m_calling_FB_API_state.ToString() );
	}

	#endregion
	
	
	#region Init_Disconnect
	////////////////////////////////////////////////////////////////////////////
	//
	// name			init
	//
	// in  param	after_init callback : callback function when init complete.
	//
	//
	// create date	2013/01/23 ~ 
	//
	// maintain log 
	//		1		error handling
	//		2		update to user new sdk architecture.
	//
	// desc			calling init when using facebook api.
	//				main fucntion for initialize facebook.
	//
	////////////////////////////////////////////////////////////////////////////
	public void					init( after_init callback = null )
	{
		// Marked PROCESSING before the call so that a login arriving meanwhile sees init under
		// way. on_init_complete later replaces it with SUCCESS or FAIL.
		m_initialization		= constants.STATE.PROCESSING;
		m_init_callback			= callback;
		
		// An overlapping request only produces a log line; init still proceeds and overwrites the
		// record.
		if ( is_FB_API_processing() )
		{
			debug_velvevio.log( ERROR_WITH_FB_API );
		}
		set_FB_API_state( constants.STATE.PROCESSING, FB_INIT );
		
		try
		{
			// on_init_complete is passed to FB.Init as its handler, and everything that follows
			// initialization happens there.
			FB.Init( on_init_complete );
		}
		catch ( System.Exception e )
		{
			debug_velvevio.log( e.Message );
			// If FB.Init throws, m_initialization and the request record both stay PROCESSING and
			// m_init_callback is not invoked.
			get_FB_API_state();
		}
	}
	
	private void				on_init_complete()
	{
		// FB.isFBExist alone decides the outcome. When it is false only m_initialization changes
		// to FAIL, and the player data and connection state are left as they were.
		if ( FB.isFBExist )
		{
			m_initialization			= constants.STATE.SUCCESS;
			debug_velvevio.log( "FB Initialized!" );
			
			// An existing session is picked up here without FB.Login. The connection becomes
			// SUCCESS and a new facebook_user_info holds just the user id; names and friends
			// arrive later from graph_api_callback.
			if ( FB.IsLoggedIn )
			{
				m_connection			= constants.STATE.SUCCESS;
				
				facebook_user_info user	= new facebook_user_info();
				user.user_id			= FB.UserId;
				user_access_token		= FB.AccessToken;
				debug_velvevio.log( "setting m_user_info" );
				m_user_info				= user;
			}
		}
		else
		{
			m_initialization		= constants.STATE.FAIL;
			debug_velvevio.log( "ERROR : facebook initialize failed" );
		}
		
		// The caller's callback runs before the record is set to SUCCESS. When that callback is
		// post_init_login, the nested login call sees FB.Init still PROCESSING, which login
		// accepts without logging.
		if ( m_init_callback != null )
		{
			m_init_callback();
		}
		
		// This runs after the callback returns, so it overwrites whatever the callback recorded,
		// including an FB.Login entry written by login through post_init_login.
		set_FB_API_state( constants.STATE.SUCCESS, FB_INIT );
	}
	
	
	
//------------------------------------------------------------------------------------------------------------------------------------
	////////////////////////////////////////////////////////////////////////////
	//
	// name			disconnect
	//
	// in  param	disconnect_callback callback
	//
	//
	// create date	2013/01/24 ~ 
	//
	// maintain log 
	//				error handling
	//
	// desc			for delogin facebook
	//
	////////////////////////////////////////////////////////////////////////////
	public void					disconnect( disconnect_callback callback = null )
	{
		// Logout has no reply handler. The record goes to PROCESSING and straight back to SUCCESS
		// around the FB.Logout call.
		if ( is_FB_API_processing() )
		{
			debug_velvevio.log( ERROR_WITH_FB_API );
		}
		set_FB_API_state( constants.STATE.PROCESSING, FB_LOGOUT );
		
		try
		{
			FB.Logout();
		}
		catch ( System.Exception e )
		{
			debug_velvevio.log( e.Message );
			// On a throw the exception is only logged, and the code below still marks the logout
			// SUCCESS and clears the connection.
			get_FB_API_state();
		}
		
		set_FB_API_state( constants.STATE.SUCCESS, FB_LOGOUT );
		
		
		//force fail to make sure to call init again while calling login
		m_connection				= constants.STATE.FAIL;
		// Clearing this makes a later login_cancel take the branch that closes the login menu
		// until graph_api_callback runs again.
		m_graphical_api_called		= false;
		// The callback is invoked synchronously, before disconnect returns. m_initialization is
		// not changed by disconnect.
		m_disconnected_callback		= callback;
		if ( m_disconnected_callback != null )
		{
			m_disconnected_callback();
		}
	}
	#endregion
	
	
	#region Common_Code_In_Facebook_API
	////////////////////////////////////////////////////////////////////////////
	//
	// name			is_FBResult_correct
	//
	// in  param	FBResult result : the result return from Facebook API
	//
	//
	// create date	2013/01/23 ~ 
	//
	// maintain log 
	//		1		initial
	//
	// desc			when calling the facebook api, return result, using this funtion to check is the user info
	//				user get correct.
	//
	////////////////////////////////////////////////////////////////////////////
	private bool				is_FBResult_correct( FBResult result )
	{
		// Accepts a result only when it is non-null, its Error is null or empty, and its Text is
		// non-empty. An empty Text with no error is still treated as a failure.
		if ( result != null)
		{
			if ( result.Error != null && result.Error.Length > 0 )
			{
				debug_velvevio.log( "FBResult Error : " + result.Error );
				return false;
			}
			else if ( result.Text == null || result.Text == string.Empty )
			{
				debug_velvevio.log( "FBResult Text is null or empty" );
				return false;
			}
			else
			{
				return true;
			}
		}
		else
		{
			debug_velvevio.log( "FBResult is NULL" );
			return false;
		}
	}
	
	
//------------------------------------------------------------------------------------------------------------------------------------
	////////////////////////////////////////////////////////////////////////////
	//
	// name			get_Json_dictionary
	//
	// in  param	string _Json_string : the string you want to decode it.
	//
	//
	// create date	2013/01/23 ~ 
	//
	// maintain log 
	//		1		initial
	//
	// desc			to get back data we return which is in JSon format into the Dictionary format.
	//
	////////////////////////////////////////////////////////////////////////////
	private Dictionary<string, object>	get_Json_dictionary( string _Json_string )
	{
		// Null or empty input returns null without calling Json.Deserialize, and every caller
		// treats that null as a failed reply.
		if ( _Json_string == null || _Json_string == string.Empty )
		{
			debug_velvevio.log( "Error : Json string passing in is null or empty" );
			return null;
		}
		debug_velvevio.log( "Json string : " + _Json_string );
		
		Dictionary<string, object> json_dictionary = null;
		try
		{
			// The as cast yields null when the top-level JSON is not an object; for example,
			// "[1,2]" deserializes to a list and comes back as null here. Exceptions thrown while
			// parsing are logged and also end as null.
			json_dictionary = Json.Deserialize( _Json_string ) as Dictionary<string, object>;
		}
		catch ( System.Exception e )
		{
			debug_velvevio.log( e.Message );
		}
		
		if ( json_dictionary == null )
		{
			debug_velvevio.log( "Facebook.MiniJson Deserialize failed" );
		}
		return json_dictionary;
	}
	#endregion


	#region Invite_Friends
	////////////////////////////////////////////////////////////////////////////
	//
	// name			invite_friends
	//
	// in  param	invite_friends_callback callback
	//				string[] to
	//				string message - apprequest's parameter message
	//				string title - appreqeust's parameter title
	//
	//
	// create date	2013/01/24 ~ 
	//
	// maintain log 
	//		1		adapt to the new facebook SDK
	//
	// desc			invite friends functions.
	//
	////////////////////////////////////////////////////////////////////////////
	public void					invite_friends( invite_friends_callback callback,
												string[] _to	= null,
												string _message	= "", string _title = "" )
	{
		// Only string.Empty triggers the locale defaults, so a null message or title is passed on
		// to FB.AppRequest as null.
		if ( _message == string.Empty )
		{
			_message	= locale.FACEBOOK_APPREQUEST_MESSAGE;
		}
		if ( _title == string.Empty )
		{
			_title		= locale.FACEBOOK_APPREQUEST_TITLE;
		}
		// Cleared up front so the flag only ever describes the reply to this invite.
		m_did_invite_fail_cause_of_no_internet = false;
		
		if ( callback == null )
		{
			debug_velvevio.log( "Error : callback param is null" );
		}
		// Stored even when null. on_facebook_invite and put_list_response then log and skip the
		// notification.
		m_invite_friends_callback = callback;
		
		
		debug_velvevio.log( "invite list : (length : " + ( _to == null ? 0 : _to.Length ).ToString() + ")" );
		for ( int i = 0; _to != null && i != _to.Length; ++i )
		{
			debug_velvevio.log( _to[i] + "," );
		}
		
		string[] invite_list = null;
		// Recipients beyond MAX_INVITE_LIMIT are dropped. With 70 ids, indices 0 to 49 are copied
		// into a new 50-slot array and the last 20 are not sent. Arrays of 50 or fewer ids, and
		// null, pass through as the same reference.
		if ( _to != null && _to.Length > MAX_INVITE_LIMIT )
		{
			invite_list = new string[MAX_INVITE_LIMIT];
			for ( int i = 0; i != MAX_INVITE_LIMIT; ++i )
			{
				invite_list[i] = _to[i];
			}
		}
		else
		{
			invite_list = _to;
		}
		
		// An overlapping request is only logged; the app request is still sent and takes over the
		// record.
		if ( is_FB_API_processing() )
		{
			debug_velvevio.log( ERROR_WITH_FB_API );
		}
		set_FB_API_state( constants.STATE.PROCESSING, FB_APP_REQEUST );

		debug_velvevio.log( "FB.AppRequest params :" );
		debug_velvevio.log( "message : " + _message );
		debug_velvevio.log( "title : " + _title );
		try
		{
			// Only the message, recipient array, title and handler carry data; the other arguments
			// are String.Empty or null.
			FB.AppRequest( _message,
						invite_list,
						String.Empty,
						null,
						null,
						String.Empty,
						_title,
						on_facebook_invite );
		}
		catch ( System.Exception e )
		{
			debug_velvevio.log( e.Message );
			get_FB_API_state();
		}
	}
	
//------------------------------------------------------------------------------------------------------------------------------------
	////////////////////////////////////////////////////////////////////////////
	//
	// name			on_facebook_invite
	//
	// in  param	FBResult result - result info return from FB API
	//				
	//
	//
	// create date	2013/01/24 ~ 
	//
	// maintain log 
	//				rename to avoid name conflict with 2 function, rename to put_list when returned showing user not
	//				install this app.
	//
	// desc			will pass out those user not install the app, so we have to then send invite to those user which wcan
	//				appear on facebook.
	//
	////////////////////////////////////////////////////////////////////////////
	private void				on_facebook_invite( FBResult result )
	{
		if ( m_invite_friends_callback == null )
		{
			debug_velvevio.log( " Error : m_invite_friends_callback is NULL" );
		}

		// response becomes true only when the ids are handed to the server. Every path that does
		// not reach the server ends in pass_empty, which reports an empty list to the caller.
		bool response	= false;
		List<object> to_array	= new List<object>();
		if ( is_FBResult_correct( result ) )
		{
			Dictionary<string, object> json_dictionary	= get_Json_dictionary( result.Text );
			if ( json_dictionary != null )
			{
				object request_value	= null;
				// A successful reply must hold both "request" and "to". A reply without "request"
				// is checked for "error" instead, and one with "request" but no "to" ends as an
				// empty list.
				if( json_dictionary.TryGetValue( "request", out request_value ) )
				{
					object to_value			= null;
					if ( json_dictionary.TryGetValue( "to", out to_value ) )
					{
						// The casts require "to" to be a JSON array of strings; any other shape
						// throws here.
						to_array			= (List<object>) to_value;
						
						// A fresh list replaces the previous invite's ids, so put_list_response
						// reports the recipients of the latest dialog.
						put_list			= new List<string>();
						for ( int i = 0; i != to_array.Count; ++i )
						{
							put_list.Add( (string)to_array[i] );
						}
						
						debug_velvevio.log( "invited : \n" );
						for ( int i = 0; i != put_list.Count; ++i )
						{
							debug_velvevio.log( put_list[i] + "," );
						}
						
						// The ids go to the server first, and the caller only hears back once
						// put_list_response receives the server's answer.
						if ( m_db_root != null && m_db_root.m_server_db != null )
						{
							response		= true;
							m_db_root.m_server_db.put_invite_list( put_list, put_list_response );
						}
						else
						{
							debug_velvevio.log( "Error : either game_db or game_db_server is null." );
						}
						
					}
					else
					{
						debug_velvevio.log( "can't find to" );
					}
				}
				else
				{
					object error_value = null;
					if( json_dictionary.TryGetValue( "error", out error_value ) )
					{
						// Any "error" key raises the flag; its value is not inspected.
						m_did_invite_fail_cause_of_no_internet = true;
					}
					debug_velvevio.log( "can't find request" );
				}
			}
			else
			{
				debug_velvevio.log( "json dictionary is NULL, Invite Cancelled" );
			}
		}
		else
		{
			debug_velvevio.log( "Facebook response error : FBResult is not correct" );
		}
		
		if ( response == false )
		{
			pass_empty();
		}
		
		// The record is reset once the reply is handled, including the pass_empty path. The server
		// round trip that follows is not tracked by it.
		set_FB_API_state( constants.STATE.SUCCESS, FB_APP_REQEUST );
	}
	
//------------------------------------------------------------------------------------------------------------------------------------
	private void				pass_empty()
	{
		// A new list is created for each call, so a caller may keep or change it without touching
		// put_list.
		List<string> empty		= new List<string>();
		if ( m_invite_friends_callback != null )
		{
			m_invite_friends_callback( empty );
		}
	}
	
	private void				put_list_response( string response )
	{
		if ( m_invite_friends_callback != null )
		{
			// Only a response of exactly "+" counts as stored. Any other text, including null,
			// sends the caller an empty list.
			if ( response == "+" )
			{
				if ( put_list != null )
				{
					if ( put_list.Count == 0 )
					{
						debug_velvevio.log( "put_list is Empty" );
					}
					
					// Passes the put_list instance itself. The next invite assigns a new list to
					// the field, so a caller holding this one keeps the old ids.
					m_invite_friends_callback( put_list );
				}
				else
				{
					debug_velvevio.log( "put_list is NULL" );
					pass_empty();
				}
			}
			else
			{
				debug_velvevio.log( "response not correct." );
				pass_empty();
			}
		}
		else
		{
			debug_velvevio.log( "Error : m_invite_friends_callback is NULL" );
		}
	}
	#endregion
	
	
	#region compare Friend of Facebook
	////////////////////////////////////////////////////////////////////////////
	//
	// name			is_sent_to_at_least_1_user
	//
	// in  param	id_array : an array storing user id need to check
	//
	//
	// create date	2013/01/24 ~ 
	//
	// maintain log 
	//		1		first create
	//
	// desc			check to see if there is any user. return True for yes.
	//
	////////////////////////////////////////////////////////////////////////////
	public bool	is_sent_to_at_least_1_user( List<string> id_array )
	{
		// A null list throws a NullReferenceException rather than returning false. An empty list
		// gives false, and any entry gives true.
		if ( id_array.Count > 0 )
		{
			return true;
		}
		return false;
	}
	

//------------------------------------------------------------------------------------------------------------------------------------
	////////////////////////////////////////////////////////////////////////////
	//
	// name			get_uinstalled_friends_list
	//
	// in  param	get_unistalled_friends_callback callback
	//
	//
	// create date	2013/01/24 ~ 
	//
	// maintain log 
	//
	// desc			use to compare if there is any user receive invitation are not installed
	//
	////////////////////////////////////////////////////////////////////////////
	public void					get_uinstalled_friends_list( get_unistalled_friends_callback callback )
	{
		if ( callback == null )
		{
			debug_velvevio.log( "callback param is null" );
		}
		// This goes to the game server, not to FB, and does not touch the FB request record.
		m_uninstalled_friends_callback = callback;

		if ( m_db_root != null && m_db_root.m_server_db != null )
		{
			// If the server link is missing, the callback is never invoked, so a caller waiting on
			// it gets no answer.
			m_db_root.m_server_db.get_invite_list( handle_player_info );
		}
		else
		{
			debug_velvevio.log( "either game_db or game_db_server is null." );
		}
	}
	
	private void				handle_player_info( List<player_info> returned_info )
	{
		// Only user_id is copied from each entry, keeping the server's order and any duplicates. A
		// null list is forwarded as null, which callers can tell apart from an empty list.
		if ( returned_info != null )
		{
			List<string>	invited_list	= new List<string>();
			for ( int i = 0; i != returned_info.Count; ++i )
			{
				string player_id	= returned_info[i].user_id;
				invited_list.Add( player_id );
			}
			
			debug_velvevio.log( "invite list from back end: \n" );
			for ( int i = 0; i != invited_list.Count; ++i )
			{
				debug_velvevio.log( invited_list[i] + ", " );
			}
			
			if ( m_uninstalled_friends_callback != null )
			{
				m_uninstalled_friends_callback( invited_list );
			}
		}
		else
		{
			if ( m_uninstalled_friends_callback != null )
			{
				m_uninstalled_friends_callback( null );
			}
		}
	}
	#endregion


	#region Get_Friends_Info
	////////////////////////////////////////////////////////////////////////////
	//
	// name			get_user_data_by_id
	//
	// in  param	string						id					: 
	//				get_user_data_by_id_callback callback			:
	//
	//
	// create date	2013/01/24 ~ 
	//
	// maintain log 
	//		1		error handling
	//
	// desc			
	//
	////////////////////////////////////////////////////////////////////////////
	public void get_user_data_by_id( string id, string http_data_request, get_user_data_by_id_callback callback )
	{
		if ( callback == null )
		{
			debug_velvevio.log( "callback param is null" );
		}
		m_get_user_data_by_id_callback = callback;

		
		if ( is_FB_API_processing() )
		{
			debug_velvevio.log( ERROR_WITH_FB_API );
		}
		set_FB_API_state( constants.STATE.PROCESSING, FB_API );
		
		try
		{
			// id and http_data_request are joined as they are, with no escaping. For example, id
			// "me" with "name,picture" requests "me?fields=name,picture".
			FB.API( id + "?fields=" + http_data_request, Facebook.HttpMethod.GET, on_get_user_data_by_id );
		}
		catch ( System.Exception e )
		{
			debug_velvevio.log( e.Message );
			get_FB_API_state();
		}
	}
	
	private void on_get_user_data_by_id( FBResult response )
	{
		// A rejected or unparsable response is only logged. The callback is not invoked, but the
		// record is still reset to SUCCESS.
		if ( is_FBResult_correct( response ) )
		{
			Dictionary<string,object> user_info_dictionary = get_Json_dictionary( response.Text );
			if ( user_info_dictionary != null )
			{
				if( m_get_user_data_by_id_callback != null )
				{
					m_get_user_data_by_id_callback( user_info_dictionary );
				}
			}
			else
			{
				debug_velvevio.log( "json dictionary is null" );
			}
		}
		else
		{
			debug_velvevio.log( "facebook response error : FBResult is not correct" );
		}
		set_FB_API_state( constants.STATE.SUCCESS, FB_API );
	}
	#endregion


	#region Login
	////////////////////////////////////////////////////////////////////////////
	//
	// name			post_init_login
	//
	// in  param	none
	//
	//
	// create date	2013/01/24 ~ 
	//
	// maintain log 
	//		1		add for login process
	//
	// desc			this is called after init complete. Continue after failed init
	//
	////////////////////////////////////////////////////////////////////////////
	private void				post_init_login()
	{
		// Runs as init's callback when login started an init. On success it calls login again,
		// which now takes the FB.Login branch. On failure it still invokes the login callback, so
		// the caller can read the result from the state properties.
		if ( m_initialization == constants.STATE.SUCCESS )
		{
			login( m_login_callback );
		}
		else
		{
			if ( m_login_callback != null )
			{
				m_login_callback();
			}
		}
	}
	
	
//------------------------------------------------------------------------------------------------------------------------------------
	////////////////////////////////////////////////////////////////////////////
	//
	// name			login
	//
	// in  param	login_callback callback
	//
	//
	// create date	2013/01/24 ~ 
	//
	// maintain log 
	//		1		update for new sdk architecture
	//
	// desc			use to login facebook, if already init, it will login only, if not, init facebook first then login.
	//
	////////////////////////////////////////////////////////////////////////////
	public void					login( login_callback callback )
	{
		if ( callback == null )
		{
			debug_velvevio.log( "callback param is null" );
		}
		m_login_callback = callback;
		
		
		// Any state other than SUCCESS starts another init with post_init_login as its callback,
		// including PROCESSING from an init already under way.
		if ( m_initialization != constants.STATE.SUCCESS )
		{
			init( post_init_login );
		}
		else
		{
			// connection_state reads PROCESSING from here until on_facebook_login sets SUCCESS or
			// FAIL.
			m_connection			= constants.STATE.PROCESSING;

			constants.STATE current_FB_API_state = constants.STATE.FAIL;
			string	name = string.Empty;
			if ( is_FB_API_processing( out current_FB_API_state, out name ) )
			{
				// An FB.Init still PROCESSING (login re-entered through post_init_login) or an
				// earlier FB.Login still PROCESSING is not logged; any other pending request is.
				if ( name != FB_INIT || current_FB_API_state != constants.STATE.PROCESSING )
				{
					if ( name != FB_LOGIN || current_FB_API_state != constants.STATE.PROCESSING )
					{
						debug_velvevio.log( ERROR_WITH_FB_API );
					}
				}
			}
			set_FB_API_state( constants.STATE.PROCESSING, FB_LOGIN );
			
			
			// A cancel raised before this point is consumed here: the flag is cleared and FB.Login
			// is not called, while the record already reads FB.Login PROCESSING.
			if ( m_canceled_login )
			{
				m_canceled_login	= false;
				return;
			}
			try
			{
				// string.Empty is passed as the first FB.Login argument, and on_facebook_login
				// receives the reply.
				FB.Login( string.Empty, on_facebook_login );
			}
			catch ( System.Exception e )
			{
				debug_velvevio.log( e.Message );
				get_FB_API_state();
			}
		}
	}
	
//------------------------------------------------------------------------------------------------------------------------------------
	////////////////////////////////////////////////////////////////////////////
	//
	// name			login_cancel
	//
	// in  param	none
	//
	//
	// create date	2013/01/24 ~ 
	//
	// maintain log 
	//
	// desc			when login has any problem, this function will close off facebook login.
	//
	////////////////////////////////////////////////////////////////////////////
	public void					login_cancel()
	{
		// There is nothing to cancel while the connection is FAIL; with PROCESSING or SUCCESS the
		// cancel goes ahead.
		if ( m_connection == constants.STATE.FAIL )
		{
			return;
		}
		
		// The next login, on_facebook_login or graph_api_callback that checks this flag clears it
		// and returns early.
		free_unused_memory();
		m_canceled_login = true;
		// After graph_api_callback has run, the invite dialog found by name is shut down and the
		// session is torn down through m_db_root.facebook_disconnect. The flag is then cleared at
		// once.
		if ( m_graphical_api_called )
		{
			debug_velvevio.log( "Logged into Facebook but canceling" );
			GameObject invite_dialog_go = GameObject.Find( "invite_dialog" );
			if ( invite_dialog_go != null )
			{
				common_script_dialog_box_base invite_dialog_script
						= invite_dialog_go.GetComponent<common_script_dialog_box_base>();
				invite_dialog_script.shutdown();
			}

			m_db_root.facebook_disconnect();
			m_canceled_login = false;
		}
		else
		{
			debug_velvevio.log( "Canceling, not logged in" );
			// Before graph_api_callback has run, only the menu_main_script_facebook component on a
			// scene object found by name is shut down. The flag stays raised for the next handler
			// that checks it.
			GameObject map_script_go = GameObject.Find( "apsalar_metrics" );
			if ( map_script_go != null )
			{
				menu_main_script_facebook fb_script
						= map_script_go.GetComponent<menu_main_script_facebook>() as menu_main_script_facebook;
				if ( fb_script != null )
				{
					fb_script.shutdown();
				}
			}
		}
	}
	
	
//------------------------------------------------------------------------------------------------------------------------------------
	////////////////////////////////////////////////////////////////////////////
	//
	// name			on_facebook_login
	//
	// in  param	FBResult results : the result return from facebook API
	//
	//
	// create date	2013/01/24 ~ 
	//
	// maintain log 
	//		1		update for new SDK architecture
	//
	// desc			this is the callback type function passing to the callback of FB.Login()
	//
	////////////////////////////////////////////////////////////////////////////
	private void on_facebook_login( FBResult results )
	{
		// A reply that arrives after login_cancel is dropped. The flag is cleared, no callback
		// runs, and the record keeps FB.Login PROCESSING.
		if ( m_canceled_login )
		{
			debug_velvevio.log( "CANCELED FACEBOOK GOT CALLBACK. IGNORING!" );
			m_canceled_login	= false;
			return;
		}
		
		free_unused_memory();
		
		// A bad FBResult is only logged; FB.IsLoggedIn alone decides success below.
		if ( is_FBResult_correct( results ) == false )
		{
			debug_velvevio.log( "facebook response error : FBResult is not correct in on_facebook_login" );
		}
		
		// On success the id and token are copied as in on_init_complete. A new facebook_user_info
		// replaces the previous one, so any friends it held are no longer reachable through
		// m_user_info.
		if ( FB.IsLoggedIn )
		{
			m_connection				= constants.STATE.SUCCESS;
			
			facebook_user_info user_info= new facebook_user_info();
			user_info.user_id			= FB.UserId;
			user_access_token			= FB.AccessToken;
			
			debug_velvevio.log( "setting m_user_info" );
			m_user_info					= user_info;
		}
		else
		{
			m_connection				= constants.STATE.FAIL;
			debug_velvevio.log( "facebook login failed" );
		}
		
		
		// The callback is invoked before the record is reset. A get_friends call made from inside
		// it therefore sees FB.Login still PROCESSING, which get_friends accepts without logging.
		if ( m_login_callback != null )
		{
			m_login_callback();
		}
		else
		{
			debug_velvevio.log( "facebook login callback is null" );
		}
		set_FB_API_state( constants.STATE.SUCCESS, FB_LOGIN );
	}
	#endregion


	#region Get_Friends
	////////////////////////////////////////////////////////////////////////////
	//
	// name			get_missing_friends_info_graph_query
	//
	// in  param	get_friends_callback callback
	//
	//
	// create date	2013/01/24 ~ 
	//
	// maintain log 
	//				error handling
	//
	// desc			this will call the SDK graphic API for get friends info.
	//				FB.API will be called at the end, and in callback	
	//				get_friend_info_graph_query_callback will be called.
	//				the callback is the passing in callback by this function caller.
	//
	////////////////////////////////////////////////////////////////////////////
	public void					get_missing_friends_info_graph_query( get_friends_callback callback = null )
	{
		m_get_friends_callback = callback;
		
		if ( is_FB_API_processing() )
		{
			debug_velvevio.log( ERROR_WITH_FB_API );
		}
		set_FB_API_state( constants.STATE.PROCESSING, FB_API );
		
		try
		{
			// Requests only the friends edge with names, id, installed flag and picture. The reply
			// is matched against the server's level score list rather than replacing the friend
			// list.
			FB.API( "/me?fields=friends.fields(name,first_name,last_name,id,installed,picture)", Facebook.HttpMethod.GET,
					get_friend_info_graph_query_callback );
		}
		catch ( System.Exception e )
		{
			debug_velvevio.log( e.Message );
			get_FB_API_state();
		}
	}
	
//------------------------------------------------------------------------------------------------------------------------------------
	////////////////////////////////////////////////////////////////////////////
	//
	// name			get_friend_info_graph_query_callback
	//
	// in  param	FBResult response : 
	//
	//
	// create date	2013/01/24 ~ 
	//
	// maintain log 
	//		1		set friend new user full name
	//
	// desc			callback function for get_missing_friends_info_graph_query(), update friend info.
	//				callback function for graphic query
	//
	////////////////////////////////////////////////////////////////////////////
	private void				get_friend_info_graph_query_callback( FBResult response )
	{
		// Unused assets are released and a collection is forced before parsing. Unlike
		// graph_api_callback, this handler never calls set_FB_API_state, so the record still reads
		// FB.API PROCESSING after it returns.
		free_unused_memory();
		
		debug_velvevio.log( "game_db friend info request call back" );
		if ( is_FBResult_correct( response ) )
		{
			Dictionary<string, object>			dictionary = get_Json_dictionary( response.Text );
			if ( dictionary != null )
			{
				// get the "friends" section
				object friends_value											= null;
				// A reply without "friends" skips the matching but still notifies the caller.
				if( dictionary.TryGetValue( "friends", out friends_value ) )
				{
					// get the data section inside "friends" section
					List<object> data_from_friends_section	= (List<object>)((Dictionary<string, object>)friends_value)["data"];
					
					// if there's more than one user, then we proceed to update them
					if ( data_from_friends_section.Count > 0 )
					{
						// The typed foreach variable casts each element, so every entry of "data"
						// must be a JSON object.
						foreach( Dictionary<string, object> single_user in data_from_friends_section )
						{
							// only friends without the "installed" flag are matched against the level score list
							object friend_value		= null;
							// Only the presence of "installed" is tested, never its value. Entries
							// that carry the key are skipped here.
							if( !single_user.TryGetValue("installed", out friend_value) )
							{	
								// Linear scan of m_level_score_list by user_id. The break stops at
								// the first match, so a friend adds one facebook_user_info per
								// reply even if the id appears several times in the score list.
								for(int i=0; i<game_db.instance.m_server_db.m_level_score_list.Count; ++i)
								{
									if( (string)single_user["id"] == game_db.instance.m_server_db.m_level_score_list[i].user_id )
									{
										facebook_user_info friend_info = new facebook_user_info();
										friend_info.m_user_first_name	= (string)single_user["first_name"];
										friend_info.m_user_last_name		= (string)single_user["last_name"];
										friend_info.m_user_full_name		= (string)single_user["name"];
										
										friend_info.user_id				= (string)single_user["id"];
										
										// The path picture.data.is_silhouette must exist and hold
										// a JSON bool. has_profile_picture is its negation: a
										// silhouette of true gives false.
										bool silhouette			= (bool)((Dictionary<string, object>)((Dictionary<string, object>)single_user["picture"])["data"])["is_silhouette"];
										if( silhouette == false )
											friend_info.m_user_has_profile_picture = true;
										else
											friend_info.m_user_has_profile_picture = false;					
										
										// A download starts for every matched friend whatever the
										// silhouette flag says. The coroutine runs only to its
										// first yield now, so add_friend below has already run by
										// the time the downloaded picture is matched by id.
										StartCoroutine( load_profile_picture( friend_info.user_id ) );
										
										m_user_info.add_friend( friend_info );
										// Copies the full name from the Graph reply into the
										// matching level score entry as well.
										game_db.instance.m_server_db.m_level_score_list[i].m_user_full_name = (string)single_user["name"];
										break;									// break out of for loop as a match has been found
									}
								}
							}
						}
					}


				}
			}
			else
			{
				debug_velvevio.log( "dictionary is null" );
			}
		}
		else
		{
			debug_velvevio.log( "facebook response error : FBResult is not correct" );
			debug_velvevio.log( "FBResult is null inside get_friend_info_graph_query_callback." );
		}
		
		// default null, just for safty check
		if ( m_get_friends_callback != null )
		{
			// call the game's get_friend finish callback
			m_get_friends_callback();
		}
	}
	#endregion
	
	
	#region Get_Friends_Graph_API
	////////////////////////////////////////////////////////////////////////////
	//
	// name			get_friends
	//
	// in  param	get_friends_callback callback
	//
	//
	// create date	2013/01/28 ~ 
	//
	// maintain log 
	//
	// desc			for getting data from the result of FB.API call.
	//
	////////////////////////////////////////////////////////////////////////////
	public void get_friends( get_friends_callback callback = null )
	{
		m_get_friends_callback = callback;
		
		constants.STATE current_FB_API_state = constants.STATE.FAIL;
		string	name = string.Empty;
		// A pending FB.Login is accepted without logging, which covers a call from inside the
		// login callback; any other pending request is logged.
		if ( is_FB_API_processing( out current_FB_API_state, out name ) )
		{
			if ( name != FB_LOGIN || current_FB_API_state != constants.STATE.PROCESSING )
			{
				debug_velvevio.log( ERROR_WITH_FB_API );
			}
		}
		set_FB_API_state( constants.STATE.PROCESSING, FB_API );
		
		try
		{
			// Fetches the player's own names together with each friend's names, id, picture and
			// installed flag in a single request.
			FB.API( "/me?fields=id,first_name,last_name,name,friends.fields(name,first_name,last_name,id,picture,installed)", Facebook.HttpMethod.GET, graph_api_callback );
		}
		catch ( System.Exception e )
		{
			debug_velvevio.log( e.Message );
			get_FB_API_state();
		}
	}
		

//------------------------------------------------------------------------------------------------------------------------------------
	private void graph_api_callback( FBResult response )
	{
		// A reply that arrives after login_cancel is dropped, and the record keeps FB.API
		// PROCESSING.
		if ( m_canceled_login )
		{
			debug_velvevio.log( "CANCELED FACEBOOK GOT CALLBACK. IGNORING!" );
			m_canceled_login	= false;
			return;
		}
		
		free_unused_memory();
		
		debug_velvevio.log( "game_db friend list request call back" );
		if ( is_FBResult_correct( response ) )
		{
			Dictionary<string, object> dictionary = get_Json_dictionary( response.Text );
			if ( dictionary != null )
			{
				// The top-level first_name, last_name and name are read with hard casts into
				// m_user_info. A missing key throws here, before the friend list or any state
				// below is touched.
				m_user_info.m_user_first_name				= (string)dictionary["first_name"];
				m_user_info.m_user_last_name				= (string)dictionary["last_name"];
				m_user_info.m_user_full_name				= (string)dictionary["name"];

				// get the "friends" section
				object friends_value						= null;
				if( dictionary.TryGetValue( "friends", out friends_value ) )
				{
					// The friend list is cleared only when "friends" is present; without it the
					// previous friends stay.
					m_user_info.clear_all_friends();

					// get the data section inside "friends" section
					List<object> data_from_friends_section	= (List<object>)((Dictionary<string, object>)friends_value)["data"];

					// if there's more than one user, then we proceed to update them
					if ( data_from_friends_section.Count > 0 )
					{
						// The typed foreach variable casts each element, so every entry of "data"
						// must be a JSON object.
						foreach( Dictionary<string, object> single_user in data_from_friends_section )
						{
							// only friends who have the app installed are added
							object friend_value		= null;
							// Unlike get_friend_info_graph_query_callback, this keeps only the
							// entries that carry "installed".
							if( single_user.TryGetValue("installed", out friend_value) )
							{
								facebook_user_info friend_info = new facebook_user_info();
								
								friend_info.m_user_first_name		= (string)single_user["first_name"];
								friend_info.m_user_last_name		= (string)single_user["last_name"];
								friend_info.m_user_full_name		= (string)single_user["name"];
								
								friend_info.user_id				= (string)single_user["id"];

								bool silhouette			= (bool)((Dictionary<string, object>)((Dictionary<string, object>)single_user["picture"])["data"])["is_silhouette"];
								if( silhouette == false )
									friend_info.m_user_has_profile_picture = true;
								else
									friend_info.m_user_has_profile_picture = false;
								
								m_user_info.add_friend( friend_info );
							}
						}
						debug_velvevio.log( "finished for loop in graph_api_callback" );
					}
				}
			}
			else
			{
				debug_velvevio.log( "dictionary is null" );
			}
		}
		else
		{
			debug_velvevio.log( "facebook response error : FBResult is not correct" );
			debug_velvevio.log( "FBResult is null inside fb_graph_api_callback." );
		}
		
		// Set even when the reply was rejected, so from here on login_cancel disconnects fully.
		m_graphical_api_called = true;
		// When the game server session is not open, this starts it. Otherwise the open Facebook
		// menu is shut with (null, true) and the map's Facebook button is laid out again.
		if ( game_db.instance.m_server_db.is_logged_in_server == false )
		{
			game_db.instance.initialize_server();
		}
		else
		{
			menu_main_script_facebook fb_script
						= FindObjectOfType( typeof( menu_main_script_facebook ) ) as menu_main_script_facebook;
			if ( fb_script != null )
			{
				fb_script.shutdown( null, true );
			}

			menus_world_select_map_facebook_button fb_button_setter
						= FindObjectOfType( typeof( menus_world_select_map_facebook_button ) ) as menus_world_select_map_facebook_button;

			if (fb_button_setter != null )
			{
				fb_button_setter.init_button_placement();
			}
		}

		// default null, just for safty check
		
		pre_load_pictures();
		// pre_load_pictures runs before the caller is notified. With no cache folder it starts a
		// coroutine that finishes on later frames, so pictures may still be missing when the
		// callback runs.
		if ( m_get_friends_callback != null )
		{
			// call the game's get_friend finish callback
			m_get_friends_callback();
		}
		
		// Reset last, after the callback, so any FB request the callback starts sees FB.API
		// PROCESSING and logs the overlap.
		set_FB_API_state( constants.STATE.SUCCESS, FB_API );
	}
	#endregion
	
	
	#region Profile_Picture
	//
	// Profile Picture Caching
	//   Here we handle caching profile pictures locally on the device.
	// files are stored with the format:
	/////////////////////////////////
	//   20 bytes of information
	// 8 Bytes   Date the picture was created
	// 4 Bytes   Bytes the picture data takes up
	// 4 Bytes   Width of picture
	// 4 Bytes   Height of picture
	//   variable bytes for image data
	///////////////////////////////////
	//
	//
	// cache_profile_pictures
	//
//------------------------------------------------------------------------------------------------------------------------------------
	public void cache_profile_pictures()
	{
		try {
			
			// The folder is created even when there is no player, so a later pre_load_pictures
			// takes the cache branch.
			if(System.IO.Directory.Exists(Application.persistentDataPath + "/profile_pictures") == false )
				System.IO.Directory.CreateDirectory( Application.persistentDataPath + "/profile_pictures" );
			
			if( m_user_info == null )
				return;
			
			// Only pictures that came from a download are written. Pictures set from the cache do
			// not raise m_loaded_profile_picture_from_www, so they are not rewritten here.
			if( m_user_info.m_loaded_profile_picture_from_www == true )
			{
				// FileMode.Create truncates any older file for this id before the size check
				// below.
				System.IO.FileStream file = new System.IO.FileStream(Application.persistentDataPath + "/profile_pictures/" + m_user_info.user_id + ".bin",System.IO.FileMode.Create);
				System.IO.BinaryWriter writer = new System.IO.BinaryWriter( file );
				
				Texture2D profile_picture_texture = (Texture2D)m_user_info.user_profile_picture;
				int width = m_user_info.user_profile_picture.width;
				int height = m_user_info.user_profile_picture.height;
				
				// The stored data is PNG bytes, and the length field holds their count. A picture
				// that encodes to 40000 bytes gives a 40020-byte file: 8 + 4 + 4 + 4 header bytes,
				// then the data.
				byte[] image_data = profile_picture_texture.EncodeToPNG();
				// A picture of 8 pixels or less on either side is not written, which leaves the
				// file just created empty. load_cache_profile_pictures then fails to read its
				// header and falls back to load_all_profile_pictures.
				if( width > 8 && height > 8 )
				{
					// write the 20 bytes of info to the file.
					writer.Write( m_user_info.profile_picture_date_created.ToBinary() ); 
					writer.Write( image_data.Length );
					writer.Write( width );
					writer.Write( height );
					writer.Write( image_data );
				}
				else
				{
					debug_velvevio.log( "Looks like the image to cache was smaller than 8x8. Question mark?" );
				}
				
				writer.Close();
				file.Close();
			}
			
			// Friends use the same layout, one file per friend id.
			for( int i = 0; i != m_user_info.friends_count; ++i )
			{
				if( m_user_info.get_friend_at( i ).m_loaded_profile_picture_from_www == true )
				{
					System.IO.FileStream file = new System.IO.FileStream(Application.persistentDataPath + "/profile_pictures/" + m_user_info.get_friend_at( i ).user_id + ".bin",System.IO.FileMode.Create);
					System.IO.BinaryWriter writer = new System.IO.BinaryWriter( file ); 
					
					Texture2D profile_picture_texture = (Texture2D)m_user_info.get_friend_at( i ).user_profile_picture;
					int width = m_user_info.get_friend_at( i ).user_profile_picture.width;
					int height = m_user_info.get_friend_at( i ).user_profile_picture.height;
				
					byte[] image_data = profile_picture_texture.EncodeToPNG();
					if( width > 8 && height > 8 )
					{
						writer.Write( m_user_info.get_friend_at( i ).profile_picture_date_created.ToBinary() ); // write the 20 bytes of info
						writer.Write( image_data.Length );
						writer.Write( width );
						writer.Write( height );
						writer.Write( image_data );
					}
					else
					{
						debug_velvevio.log( "Looks like the image to cache was smaller than 8x8. Question mark?" );
					}
				
					writer.Close();
					file.Close();
				}
			}
			
		}
		catch(System.Exception e)
		{
			// One failing write ends the whole pass; files already written stay on disk.
			debug_velvevio.log( "Something went wrong trying to cache profile pictures: " + e.Message );
		}
		
		free_unused_memory();
	}
	
	
//------------------------------------------------------------------------------------------------------------------------------------
	public void	pre_load_pictures()
	{
		debug_velvevio.log( "pre_load_pictures" );
		// A missing folder means nothing was ever cached, so every picture is downloaded.
		// Otherwise the per-id files are read and only the gaps are fetched.
		if( System.IO.Directory.Exists( Application.persistentDataPath + "/profile_pictures"  ) == false )
		{
			StartCoroutine(load_all_profile_pictures());
		}
		else
		{
			load_cache_profile_pictures();
		}
	}
	
//------------------------------------------------------------------------------------------------------------------------------------
	public void	load_cache_profile_pictures()
	{
		try  
		{
			// When FB.IsLoggedIn is false nothing is loaded, and the catch fallback does not run
			// either.
			if(FB.IsLoggedIn)
			{
				
				if( System.IO.File.Exists( Application.persistentDataPath + "/profile_pictures/" + m_user_info.user_id + ".bin" ) )
				{
					System.IO.FileStream file = new System.IO.FileStream(Application.persistentDataPath + "/profile_pictures/" + m_user_info.user_id + ".bin",System.IO.FileMode.Open);
					System.IO.BinaryReader reader = new System.IO.BinaryReader( file );
					
					// Fields are read in the order cache_profile_pictures wrote them: the Int64
					// from DateTime.ToBinary, then length, width and height as Int32.
					DateTime profile_picture_date_created = DateTime.FromBinary( reader.ReadInt64() );
					int	image_data_length				= reader.ReadInt32();
					int image_width						= reader.ReadInt32();
					int image_height					= reader.ReadInt32();
					// ReadBytes returns fewer bytes if the file is cut short, while a missing
					// header throws and sends the whole load to the catch below.
					byte[] image_data					= reader.ReadBytes( image_data_length );
					
					// Age example: a file written 31 days ago gives a TotalDays of 31, which is
					// over 30, so the cached picture is shown now and a download replaces it
					// later. A file exactly 30 days old is not refreshed.
					TimeSpan difference = DateTime.Now - profile_picture_date_created;
					// Header sizes outside 9 to 1000 count as bad and trigger a fresh download.
					// For example, 8x256 and 1024x512 both fail, while 256x256 passes.
					if ( image_width <= 8 || image_height <= 8 || 
						image_width > 1000 || image_height > 1000 )
					{
						//picture corrupt or naughty. Download it again or download it for the first time.
						StartCoroutine( load_profile_picture( m_user_info.user_id ) );
					}
					else
					{
						// LoadImage decodes the PNG and resizes the texture to the image's own
						// size, so the header width and height only serve the range check above.
						Texture2D profile_pic_texture = new Texture2D( image_width, image_height, TextureFormat.ARGB32, false );
						profile_pic_texture.LoadImage( image_data );
						
						m_user_info.user_profile_picture = profile_pic_texture;
						m_user_info.m_user_picture_loaded = true;
						m_user_info.profile_picture_date_created = profile_picture_date_created;
						
						// Make sure the user's pic is refreshed after 30 days
						if( difference.TotalDays > 30 )
						{		
							StartCoroutine( load_profile_picture( m_user_info.user_id ) );
						}
					}
					reader.Close();
					file.Close();
				}
				else
				{
					//get em fresh
					StartCoroutine( load_profile_picture( m_user_info.user_id ) );
				}
				
				// Get all friends profile pics


				for( int i = 0; i != m_user_info.friends_count; ++i )
				{
					// Each friend's file is read with the same header order, range check and age
					// rule as the player's.
					if( System.IO.File.Exists( Application.persistentDataPath + "/profile_pictures/" + m_user_info.get_friend_at( i ).user_id + ".bin" ) )
					{
						System.IO.FileStream file = new System.IO.FileStream(Application.persistentDataPath + "/profile_pictures/" + m_user_info.get_friend_at( i ).user_id + ".bin",System.IO.FileMode.Open);
						System.IO.BinaryReader reader = new System.IO.BinaryReader( file );
						
						DateTime profile_picture_date_created = DateTime.FromBinary( reader.ReadInt64() );
						int	image_data_length				= reader.ReadInt32();
						int image_width						= reader.ReadInt32();
						int image_height					= reader.ReadInt32();
						byte[] image_data					= reader.ReadBytes( image_data_length );
						
						TimeSpan difference = DateTime.Now - profile_picture_date_created;
						if ( image_width <= 8 || image_height <= 8 ||
							image_width > 1000 || image_height > 1000 )
						{
							//Something went wrong. Download the picture again.
							StartCoroutine( load_profile_picture( m_user_info.get_friend_at( i ).user_id ) );
						}
						else
						{
							Texture2D profile_pic_texture = new Texture2D( image_width, image_height, TextureFormat.ARGB32, false );
							profile_pic_texture.LoadImage( image_data );
							
							m_user_info.get_friend_at( i ).user_profile_picture = profile_pic_texture;
							m_user_info.get_friend_at( i ).m_user_picture_loaded = true;
							m_user_info.get_friend_at( i ).profile_picture_date_created = profile_picture_date_created;
	
							// Make sure the user's pic is refreshed after 30 days
							if( difference.TotalDays > 30 )
							{		
								StartCoroutine( load_profile_picture( m_user_info.get_friend_at( i ).user_id ) );
							}
						}
						reader.Close();
						file.Close();
					}
					else if ( m_user_info.get_friend_at( i ).m_user_has_profile_picture )
					{
						// With no cached file, only friends flagged as having a real picture are
						// downloaded, whereas the player's own picture is fetched regardless.
						StartCoroutine( load_profile_picture( m_user_info.get_friend_at( i ).user_id ) );
					}
					
				}
			}
		}
		catch(Exception e)
		{	
			// Any exception falls back to load_all_profile_pictures, which downloads every picture
			// again, including ones already loaded above.
			debug_velvevio.log( "Error loading profile pics from cache: " + e.Message );
			StartCoroutine(load_all_profile_pictures());
		}
		free_unused_memory();
	}
	
//------------------------------------------------------------------------------------------------------------------------------------
	public IEnumerator	load_all_profile_pictures()
	{	
		// The player's request is created before the cancel check, so it is already started even
		// when the coroutine then stops.
		WWW loader  = new WWW("http://graph.facebook.com/" + m_user_info.user_id + "/picture?width=256&height=256");
		
		// The flag is checked once, at the start. A cancel raised after this point does not stop
		// the friend downloads below.
		if ( m_canceled_login )
		{
			debug_velvevio.log( "login cancelled, stop loading profile picture from facebook" );
			yield break;
		}
		// yield return on the WWW resumes this coroutine when the download finishes.
		yield return loader;
		
		if(loader.error != null && loader.error.Length > 0)
		{
			debug_velvevio.log( "Loader error downloading profile pics: " + loader.error );
		}
		else if ( loader.texture.width > 8 && loader.texture.height > 8 )
		{
			m_user_info.profile_picture_date_created			= DateTime.Now;

			m_user_info.user_profile_picture					= loader.texture;
			m_user_info.m_user_picture_loaded					= true;
			m_user_info.m_loaded_profile_picture_from_www		= true;
			
			// picture is shown as soon as it is downloaded
			GameObject player_icon								= GameObject.Find( "player_icon" );
			
			// The map's player icon, if present, refreshes right away; friend pictures have no
			// such refresh here.
			if ( player_icon != null )
			{
				menu_world_select_map_player_icon icon_script	= player_icon.transform.GetComponent<menu_world_select_map_player_icon>();
				if ( icon_script != null )
				{
					icon_script.set_profile_pic();
				}
			}
		}
		else
		{
			debug_velvevio.log( "Looks like the image to cache was smaller than 8x8. Question mark?" );
		}

		// Friends are downloaded one at a time in list order, each waiting for the previous one.
		// Friends without a real picture are skipped.
		for( int i = 0; i != m_user_info.friends_count; ++i )
		{
			if( m_user_info.get_friend_at( i ).m_user_has_profile_picture )
			{
				loader  = new WWW("http://graph.facebook.com/" + m_user_info.get_friend_at( i ).user_id + "/picture?width=256&height=256");
				yield return loader;
				
				if(loader.error != null && loader.error.Length > 0)
				{
					debug_velvevio.log( loader.error );
				}
				else if ( loader.texture.width > 8 && loader.texture.height > 8 )
				{
					m_user_info.get_friend_at( i ).user_profile_picture						= loader.texture;
					m_user_info.get_friend_at( i ).m_user_picture_loaded					= true;
					m_user_info.get_friend_at( i ).m_loaded_profile_picture_from_www		= true;
					m_user_info.get_friend_at( i ).profile_picture_date_created				= DateTime.Now;
					}
				else
				{
					debug_velvevio.log( "Looks like the image to cache was smaller than 8x8. Question mark?" );
				}
				free_unused_memory();
			}
		}
	}
	
	
//------------------------------------------------------------------------------------------------------------------------------------
	public IEnumerator load_profile_picture( string user_id ) 
	{
		WWW loader  = new WWW("http://graph.facebook.com/" + user_id + "/picture?=large?width=256&height=256");
		// Resumes when the download completes. The id is then matched against the player first and
		// then against each friend.
		yield return loader;

		if(loader.error != null && loader.error.Length > 0)
		{
			debug_velvevio.log( "Loader error downloading profile pic." );
			debug_velvevio.log( loader.error );
		}
		else if ( user_id == m_user_info.user_id )
		{
			if ( loader.texture.width > 8 && loader.texture.height > 8 )
			{
				m_user_info.user_profile_picture					= loader.texture;
				m_user_info.m_user_picture_loaded					= true;
				m_user_info.m_loaded_profile_picture_from_www		= true;
				m_user_info.profile_picture_date_created			= DateTime.Now;

				
				GameObject player_icon								= GameObject.Find( "player_icon" );
				if ( player_icon != null )
				{
					menu_world_select_map_player_icon icon_script= player_icon.transform.GetComponent<menu_world_select_map_player_icon>();
					if ( icon_script != null )
					{
						icon_script.set_profile_pic();
					}
				}
			}
			else
			{
				debug_velvevio.log( "Looks like the image to cache was smaller than 8x8. Question mark?" );
			}
		}
		else
		{
			// The first friend with this id receives the texture. If none matches, for example
			// after graph_api_callback cleared the list, the download is discarded.
			for( int i = 0; i != m_user_info.friends_count; ++i )
			{
				if ( user_id == m_user_info.get_friend_at( i ).user_id )
				{
					if ( loader.texture.width > 8 && loader.texture.height > 8 )
					{
						m_user_info.get_friend_at( i ).user_profile_picture					= loader.texture;
						m_user_info.get_friend_at( i ).m_user_picture_loaded				= true;
						m_user_info.get_friend_at( i ).m_loaded_profile_picture_from_www	= true;
						m_user_info.get_friend_at( i ).profile_picture_date_created			= DateTime.Now;
					}
					else
					{
						debug_velvevio.log( "Looks like the image to cache was smaller than 8x8. Question mark?" );
					}
					free_unused_memory();
					break;
				}
			}
		}
	}
	#endregion
	
	
	#region Misc
//------------------------------------------------------------------------------------------------------------------------------------
	private void free_unused_memory()
	{
		// Called after Graph replies and picture work. It unloads assets that are no longer
		// referenced and forces a full garbage collection, both of which can stall a frame.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	#endregion
}
