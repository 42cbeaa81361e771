/*
 * Drives the options button on the world-select map. Start wires the button's camera, its press
 * sound and its press handler, and looks up the map script. Update then enables the button only
 * while the map state is DONE. A press opens one settings menu at a time: it moves the map to
 * STORE, which disables the button again, activates the skrim and spawns the menu at the view
 * centre.
 */
using UnityEngine;

public class common_script_options : MonoBehaviour
{
	[HideInInspector] public bool m_reset_auto_hide;
	public GameObject m_settings_menu;

	private GameObject m_menu;
	
	private menus_world_select_map_script map_script;

	private tk2dButton m_button;

	public AudioClip m_buttton_press;
	private worlds_common_script_audio_manager.channel_properties m_channel_properties = new worlds_common_script_audio_manager.channel_properties();
	// Use this for initialization

	void Awake()
	{
		// Moved this to Start() to avoid error on menus_world_select_map_script.Awake().
	}

	void Start ()
	{
		// Calls to GetComponent here assume the tk2dButton and sound_player components are on the
		// same object.
		GetComponent<tk2dButton>().viewCamera = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();

		if ( GetComponent<sound_player>().using_sound == true )
		{
			// With sound loading on, the clip arrives later through load_complete, so a press
			// before loading finishes plays the channel without its clip.
			GetComponent<sound_player>().load( load_complete );
		}
		else
		{
			m_channel_properties.audio_clip = m_buttton_press;
		}
		m_channel_properties.single_channel = false;
		m_channel_properties.is_sound_effect = true;

		GameObject map_object = GameObject.Find( "map" );
		debug_velvevio.assert( map_object != null, "Option button could not find map object" );
		map_script = ( map_object.transform.GetComponent<menus_world_select_map_script>() );
		debug_velvevio.assert( map_script != null, "Option button could not find map object's script" );

		m_button = transform.GetComponent<tk2dButton>();
		m_button.ButtonPressedEvent += handle_pressed_event;
	}

	void Update()
	{
		// Moved to Update instead of Start to fix NullReferenceException from tk2d button.
		if ( map_script.current_state == menus_world_select_map_script.MAP_STATE.DONE )
		{
			m_button.enabled = true;
		}
		else
		{
			m_button.enabled = false;
		}
	}

	public void load_complete()
	{
		m_channel_properties.audio_clip = GetComponent<sound_player>().get_audio_clip();
	}

	public void handle_pressed_event( tk2dButton source )
	{
		// A destroyed Unity object compares equal to null, so a new menu can open once the
		// previous one is destroyed.
		if ( m_menu == null )
		{
			menus_world_select_map_script map_script = ( menus_world_select_map_script ) FindObjectOfType( typeof( menus_world_select_map_script ) );

			// The state is checked again because the button can be pressed before Update disables
			// it.
			if( map_script.current_state != menus_world_select_map_script.MAP_STATE.DONE )
			{
				return;
			}

			game_manager.world_audio_script.play( m_channel_properties );
			map_script.current_state = menus_world_select_map_script.MAP_STATE.STORE;

			common_script_skrim.instance.activate();

			Vector3 screen_pos = common_script_camera.instance.camera.ViewportToWorldPoint( new Vector3( 0.5f, 0.5f, 0.0f ) );
			// z -150 places the menu in front of the skrim, which sits at -101.
			m_menu = Instantiate( m_settings_menu, 
				                 new Vector3( screen_pos.x, screen_pos.y, -150.0f ), 
				                 Quaternion.identity ) as GameObject;
		}
	}
}
