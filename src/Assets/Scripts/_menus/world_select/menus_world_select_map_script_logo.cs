/*
 * Runs the title screen over the world-select map, showing the logo, clouds and a tap-to-start
 * text while game_manager.was_logo_displayed is false. Awake finds the map and the sibling objects
 * under the same parent. Start either shows them and plays the intro sound after half a second, or
 * removes the logo at once. A tap tweens the logo out; when the tween ends, the flag is set, the
 * map starts its level display, and the logo is destroyed.
 */
using UnityEngine;

public class menus_world_select_map_script_logo : MonoBehaviour {

	private const float TWEEN_TIME = 1.25f;

	public AudioClip    m_intro_sfx;
	private menus_world_select_map_script map_script;
	
	private GameObject 	m_press_start_text;
	private GameObject 	m_clouds;
	private tk2dSprite 	m_logo_sprite;
	private tk2dSprite 	m_button_sprite;

	private worlds_common_script_audio_manager.channel_properties channle_properties = new worlds_common_script_audio_manager.channel_properties();

	private void Awake() {
		// find the sibling and map objects
		map_script = GameObject.Find( "map" ).GetComponent<menus_world_select_map_script>();
		// Set in Awake, before any Start runs, so the map sees the logo state early.
		map_script.current_state = menus_world_select_map_script.MAP_STATE.DISPLAYING_LOGO;	
		
		// clouds
		Transform tr = base.transform.parent.FindChild( "clouds" ) as Transform;
		if ( tr != null ) {
			m_clouds = tr.gameObject;
		}
		
		// the tap to start object
		tr = base.transform.parent.FindChild( "start_game_text" ) as Transform;
		if ( tr != null ) {
			m_press_start_text = tr.gameObject;
		}

		// logo sprite
		m_logo_sprite = base.gameObject.GetComponent<tk2dSprite>();
	}
	
	private void Start() {
		if ( game_manager.was_logo_displayed == false ) {
			// turn on our objects
			base.gameObject.SetActive( true );
			if ( m_clouds != null ) {
				m_clouds.SetActive( true );
			}
			if ( m_logo_sprite != null ) {
				m_logo_sprite.enabled = true;
			}
			if ( m_press_start_text != null ) {
				m_press_start_text.SetActive( true );
				
				tk2dTextMesh tapStartText = m_press_start_text.GetComponentInChildren<tk2dTextMesh>();
				if (tapStartText != null) {
					tapStartText.transform.localScale = new Vector3(1.5f, 2, 0);
					tapStartText.text = locale.TAP_TO_START;
					tapStartText.Commit();
				}
			}
			
			// With sound_player in use, the clip arrives later through load_complete; otherwise
			// the inspector clip is used directly.
			if (GetComponent<sound_player>().using_sound)
				GetComponent<sound_player>().load(load_complete);
			else
				channle_properties.audio_clip = m_intro_sfx;
			
			channle_properties.is_loop = false;
			channle_properties.single_channel = true;

			map_script.hide_level_buttons();
			
			// invoke play the sfx
			Invoke ("play_sfx", 0.5f );
		}
		// logo already displayed so just move on to the map
		else {
			finished();
		}

	}

   private void Update() {
		if ( Input.GetMouseButtonDown( 0 ) ) {
			// Disabling the component stops Update, so further taps cannot start the tween again.
			enabled = false;
			
			if ( m_press_start_text != null ) {
				Destroy( m_press_start_text );
			}

			// tween the start screen out
			Go.to( transform, TWEEN_TIME, new GoTweenConfig()
			    .scale( 4, false )
			    .setEaseType( GoEaseType.ExpoOut )
			    .materialColor( new Color(1.15f, 1.15f, 1.15f, 0.0f), GoMaterialColorType.Color, false )
			    .onComplete( delegate( AbstractGoTween v ) {
						// start the loading sequence
						game_manager.was_logo_displayed = true;

						// The map takes over only after the tween ends, with its levels animating
						// in.
						map_script.m_bloop_in_levels = true;
						map_script.start_map_state();

						finished();
				}
			 )
			 );
		}
	}

	private void play_sfx() {
		game_manager.world_audio_script.play(channle_properties);
	}
	/// <summary>
	/// Callback for sound_player.load; it fills in the clip that play_sfx passes to the audio
	/// manager.
	/// </summary>
	public void load_complete()
	{
		m_intro_sfx = GetComponent<sound_player>().get_audio_clip(); 
		channle_properties.audio_clip = m_intro_sfx;
	}
	/// <summary>
	/// Removes the logo and the tap text; the clouds are left in place.
	/// </summary>
	private void finished() {
		Destroy( gameObject );
		if ( m_press_start_text != null ) {
			Destroy( m_press_start_text );
		}
	}
}
