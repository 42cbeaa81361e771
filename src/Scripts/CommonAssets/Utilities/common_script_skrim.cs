using UnityEngine;

//this script takes screenshots of the screen to provide covering for loading scenes and such.
public class common_script_skrim : MonoBehaviour
{
	public Camera m_camera;
	
	private const float m_skrim_z_position = -101.0f;
	
	private Transform m_transform;
	private bool m_activated = false;
	private bool m_wait_for_scene_load = false;

	private float m_screen_width = 768.0f;
	private float m_screen_height;

	private Color m_original_color = new Vector4( 0.15f, 0.15f, 0.15f, 1.0f );

	private bool render_texture_lost = false;
	private const int FRAMES_TO_WAIT = 5;
	private int frames_to_wait = 0;

	private int projection_cushion = 250; //extra height
	// Use this for initialization
	
	static private common_script_skrim ms_skrim = null;
	static public common_script_skrim instance
	{
		get
		{
			return ms_skrim;
		}
	}

	public void activate()
	{
		if ( m_activated == false )
		{
			m_activated = true;
			m_wait_for_scene_load = false;

			if ( ( Application.loadedLevelName != "world_select_map" ) &&
			    ( game_manager.current_level_manager == null ) &&
			    ( Application.loadedLevelName.Contains("level_results_scene") == false ) )
			{
				m_wait_for_scene_load = true;
				return;
			}

			take_picture_and_enable();
		}
	}

	public void deactivate()
	{
		if ( ( this != null ) && ( renderer != null ) )
		{
			renderer.enabled = false;
			m_activated = false;
			m_wait_for_scene_load = false;
			// Unpause gameplay
			game_manager.instance.skrim_deactivate();
		}
	}

	void Start ()
	{
		DontDestroyOnLoad( gameObject );
		m_transform = transform;

		renderer.enabled = false;

		m_screen_height = ( (float)Screen.height + (float)projection_cushion ) 
			/ (float)Screen.width * m_screen_width;
		m_transform.localScale = new Vector3( m_screen_width, m_screen_height, 1.0f );

		ms_skrim = this;
	}
	
	// Update is called once per frame
	void LateUpdate()
	{
		if( m_activated && render_texture_lost )
		{
			if( frames_to_wait > 0 )
			{
				take_picture_and_enable();
				frames_to_wait--;
			}
			else
			{
				render_texture_lost = false;
				renderer.material.color = m_original_color;
			}
		}
	}

	//once the scene is loaded, a skrim script still exists in game
	void OnLevelWasLoaded( int level )
	{
		if ( m_wait_for_scene_load == true )
		{
			if ( ( Application.loadedLevelName == "world_select_map" ) ||
			    ( game_manager.current_level_manager != null ) )
			{
				m_wait_for_scene_load = false;
				take_picture_and_enable();
			}
		}
	}

	private void take_picture_and_enable()
	{
		game_manager.broadcast_message( "OnBeforeSkrim", SendMessageOptions.DontRequireReceiver );
		//disable skrim render object
		renderer.enabled = false;
		menus_common_script_scrolling_widget.hide_dialog();
		common_script_dialog_box_base.hide_all_dialog( "skrim" );

		game_manager.instance.prerender_skrim();

		m_camera.CopyFrom( common_script_camera.instance.camera );
		
// SUPERBHACK: this must denormalize the projectionMatrix; possibly there is a better way (or another more logical version)
		Matrix4x4 _projection_matrix = m_camera.projectionMatrix;
		_projection_matrix[1,1] = 2.0f / (m_camera.pixelHeight + projection_cushion )
			* ( m_camera.pixelWidth / 768.0f);
		m_camera.projectionMatrix = _projection_matrix;

		m_camera.targetTexture = (RenderTexture)renderer.material.mainTexture;
		m_camera.Render();


		m_transform.position = new Vector3( m_screen_width / 2.0f, 
		                                    m_camera.transform.position.y - 1.0f + ( m_screen_height / 2.0f ),
		                                   m_skrim_z_position );
					
		//enable skrim render
		renderer.enabled = true;

		game_manager.instance.postrender_skrim();

		menus_common_script_scrolling_widget.reveal_dialog();
		common_script_dialog_box_base.show_all_dialog( "skrim" );
		game_manager.broadcast_message( "OnAfterSkrim", SendMessageOptions.DontRequireReceiver );
	}

    // this function captures when iOS / Android application is minimized or can't be interacted
    private void OnApplicationPause(bool paused)
    {
        if (paused == false)
        {
            render_texture_lost = true;
            frames_to_wait = FRAMES_TO_WAIT;

            // hack
            renderer.material.color = Color.black;
        }
    }

    // complimentary
    private void OnApplicationFocus(bool focused)
    {
    }
}
