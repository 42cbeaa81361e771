/*
 * Shows the daily gift box on the map and decides whether to open the gift spin dialog. Awake
 * takes the local date, and server_date_callback can replace it with a server date or remove the
 * button when the server call failed. display_daily_gift compares that date with
 * game_manager.daily_gift_date and then either destroys the button or records the date and opens
 * the dialog. free_gift_spin opens the same dialog with no date check.
 */
using UnityEngine;
using System;

public class menus_world_select_map_daily_gift_button : MonoBehaviour
{
	public Transform m_daily_gift_box;
	public AudioClip m_buttton_press;
	Vector3 m_top_left;
	menus_world_select_map_script m_map_script;
	
	readonly Vector3 VIEWPORT_POSITION = new Vector3(0.0f, 1.0f, 0f);
	readonly Vector3 OFFSCREEN_OFFSET_POSITION = new Vector3(-64,64,150);
	
	string m_current_date = string.Empty;
	
	void Awake()
	{
		m_map_script = FindObjectOfType(typeof(menus_world_select_map_script)) as menus_world_select_map_script;
		m_current_date = DateTime.Now.Date.ToString();
	}
	
	
	// Use this for initialization	
	void Start ()
	{
		// Viewport (0,1) is the camera's top-left corner; only its world y is kept, so the button
		// is anchored at world x 0 on the top edge before the offset is added.
		float y = common_script_camera.instance.camera.ViewportToWorldPoint(VIEWPORT_POSITION).y;
		m_top_left = new Vector3(0,y,0f);
		
		this.gameObject.transform.position = m_top_left + OFFSCREEN_OFFSET_POSITION;
		// Parenting after placing keeps the world position just set, and the button then moves
		// with the camera.
		this.transform.parent = common_script_camera.instance.camera.transform;
	}
	
	void server_date_callback( DateTime current_date )
	{
		// this means that the call failed
		if( current_date == DateTime.MinValue )
		{
			Destroy( this.gameObject );
			return;
		}
		
		// A successful reply overrides the local date from Awake, so the server date decides
		// whether today's gift was already taken.
		m_current_date = current_date.ToString();
		debug_velvevio.log("TIME: Last Daily Gift date was " + game_manager.daily_gift_date + ", and current Daily Gift date is " + m_current_date, false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
	}
	
	bool tween_side = true;
	
	/// <summary>
	/// Each half-second tween calls this again when it completes, so once started the box swaps
	/// between the two squashed scales forever; the negative y keeps it flipped throughout.
	/// </summary>
	void switch_tweens()
	{
		tween_side = !tween_side;
		
		if(tween_side)
		{
			Go.to( m_daily_gift_box, 0.5f, new GoTweenConfig().scale( new Vector3(0.9f, -1.0f, 1.0f), false ).setEaseType(GoEaseType.SineInOut).onComplete((c) => switch_tweens()));
		}
		else
		{
			Go.to( m_daily_gift_box, 0.5f, new GoTweenConfig().scale( new Vector3(1.0f, -0.9f, 1.0f), false ).setEaseType(GoEaseType.SineInOut).onComplete((c) => switch_tweens()));
		}
	}
	
	public void display_daily_gift()
	{
		debug_velvevio.log("Current date: " + m_current_date + " Daily gift date: " + game_manager.daily_gift_date, false,false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		if (m_current_date.Equals(string.Empty) || game_manager.daily_gift_date == m_current_date)
		{
			// No date known, or the user has already gotten a gift today
			Destroy(this.gameObject);
			debug_velvevio.log("Not displaying daily gift.", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
			return;
		}
		
		m_map_script.current_state = menus_world_select_map_script.MAP_STATE.GIFT_SEND_REQUEST;		
		
		// Stored before the dialog opens, so another call on the same date takes the early-return
		// branch.
		game_manager.daily_gift_date = m_current_date;
		
		//Pause map music
		game_manager.world_audio_script.pause_stream_channel();

		GameObject dialog_spinner = game_db.instance.create_dialog_with_message(true, "dialogs/dialog_box_simple_burst");
		common_script_dialog_box_base box_base_script = dialog_spinner.GetComponent<common_script_dialog_box_base>();
		
		box_base_script.setup_as_daily_gift(1,3,false);
	}
	
	public static void free_gift_spin(int min_multiplier = 1, int max_multiplier = 3)
	{
		menus_world_select_map_script map_script = FindObjectOfType(typeof(menus_world_select_map_script)) as menus_world_select_map_script;
		map_script.current_state = menus_world_select_map_script.MAP_STATE.GIFT_SEND_REQUEST;
		//Pause map music
		game_manager.world_audio_script.pause_stream_channel();

		GameObject dialog_spinner = game_db.instance.create_dialog_with_message(true, "dialogs/dialog_box_simple_burst");
		common_script_dialog_box_base box_base_script = dialog_spinner.GetComponent<common_script_dialog_box_base>();
		
		// Differs from display_daily_gift only in the caller's multiplier range, the last argument
		// being true, and skipping both the date check and the date update.
		box_base_script.setup_as_daily_gift(min_multiplier,max_multiplier,true);
	}
}
