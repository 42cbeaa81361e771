/*
 * Drives the end-of-story cutscene. It places a black backdrop and two comic panels around the
 * camera center and plays an opening clip. After 2.5 s it grays the top panel, starts the
 * hammering, plays a second clip and fades the bottom panel's black cover away. The credit scene
 * loads in the background from the first frame but is held inactive. Only after the fade ends is
 * the button wired, and pressing it fades to black before the credit scene is allowed to activate.
 */
using ArabicSupport;
using UnityEngine;

public class menus_story_end_background_set_up : MonoBehaviour 
{
	private readonly Color COLOR_FOR_QUAD = Color.black;
	private readonly Vector3 TOP_COMIC_OFF_SET = new Vector3(0,75,0);
	private readonly Vector3 BOTTOM_COMIC_OFF_SET = new Vector3(0,30,0);
	private readonly Vector3 QUAD_OFF_SET = new Vector3(0,0,1);

	public Transform m_top_comic;
	public Transform m_quad;
	public Transform m_bottom_comic;
	public Transform m_bottom_comic_quad;
	public Transform m_fade_screen_quad;
	public tk2dButton m_button_script;

	public menus_story_end_monkey_hammering monkey_hammer_script;

	public AudioClip m_justine_velvevio_end_comic;
	public AudioClip m_khan_laugh;

	private Shader m_gray_scale_shader;
	private Transform m_hearts_container;
	private Transform m_glitters_container;

	/// <summary>
	/// The Go float tween in Start reads and writes this property by name, so its name must match
	/// that string.
	/// </summary>
	public float bottom_comic_quad_alpha
	{
		get { return m_bottom_comic_quad.renderer.material.color.a; }
		set
		{
			m_bottom_comic_quad.renderer.material.color = new Color(m_bottom_comic_quad.renderer.material.color.r, m_bottom_comic_quad.renderer.material.color.g, m_bottom_comic_quad.renderer.material.color.b, value);
		}
	}

	/// <summary>
	/// Both plays in Start use this one object, and load_complete may replace its clip when
	/// sound_player finishes, so the clip is swapped between plays.
	/// </summary>
	private worlds_common_script_audio_manager.channel_properties channle_properties = new worlds_common_script_audio_manager.channel_properties();
	private AsyncOperation m_async_scene;

	// Use this for initialization
	void Awake()
	{						
		m_gray_scale_shader = Shader.Find("Mobile/GreyScale");			
		m_hearts_container = transform.FindChild("top_comic/hearts").transform;
		m_glitters_container = transform.FindChild("top_comic/glitters").transform;

		this.channle_properties.is_sound_effect = true;
		this.channle_properties.single_channel = true;
		this.channle_properties.is_loop = false;
	}

	private void Start()
	{
		common_script_camera.instance.initialize();

		if (GetComponent<sound_player>().using_sound)
		{
			GetComponent<sound_player>().load(load_complete);
		}
		else
		{
			this.channle_properties.audio_clip = m_khan_laugh;
		}

		// Whichever branch ran above, the opening comic clip plays first. The laugh clip is put
		// back afterwards for the tween's onStart play.
		this.channle_properties.audio_clip = m_justine_velvevio_end_comic;

		game_manager.world_audio_script.play(this.channle_properties);

		this.channle_properties.audio_clip = m_khan_laugh;

		Vector3 camera_center = common_script_camera.instance.camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0));

		m_quad.renderer.material.color = COLOR_FOR_QUAD;

		m_fade_screen_quad.renderer.material.shader = Shader.Find("Mobile/Particles/Alpha Blended with Color");

		m_bottom_comic_quad.renderer.material.shader = Shader.Find("Mobile/Particles/Alpha Blended with Color");
		m_bottom_comic_quad.renderer.material.color = COLOR_FOR_QUAD;
		m_fade_screen_quad.renderer.material.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);


		m_quad.position = new Vector3(camera_center.x + QUAD_OFF_SET.x, camera_center.y + QUAD_OFF_SET.y, 0);
		m_top_comic.position = new Vector3(camera_center.x + TOP_COMIC_OFF_SET.x, camera_center.y + TOP_COMIC_OFF_SET.y, -1);
		m_bottom_comic.position = new Vector3(camera_center.x + BOTTOM_COMIC_OFF_SET.x, camera_center.y + BOTTOM_COMIC_OFF_SET.y, -1);

		// Timeline: a 2.5 s delay, then a 1.35 s alpha fade of the bottom cover to 0. The button
		// therefore responds only about 3.85 s after Start.
		Go.to(this, 1.35f, new GoTweenConfig()
			.floatProp("bottom_comic_quad_alpha", 0.0f)
			.setDelay(2.5f)
			.onStart((_) =>
				{
					gray_out();
					monkey_hammer_script.start_hammering();

					game_manager.world_audio_script.play(channle_properties);
				})
					.onComplete((_) =>
				{
					Destroy(m_bottom_comic_quad.gameObject);
					// The button handler is attached only here, by which time LateUpdate has
					// already set m_async_scene on the first frame.
					m_button_script.ButtonPressedEvent += pressed_event;
				})
			);				
	}

	public void load_complete()
	{
		m_khan_laugh = GetComponent<sound_player>().get_audio_clip();
		this.channle_properties.audio_clip = m_khan_laugh;
	}

	//Prevents shortcut skip of cinematic
	void LateUpdate()
	{
		// Runs once. With activation off, the credit scene loads but does not replace this one
		// until pressed_event's fade completes.
		m_async_scene = Application.LoadLevelAsync("credit_scene");
		m_async_scene.allowSceneActivation = false;

		this.enabled = false;
	}

	private void gray_out()
	{		
		for(int ii = 0; ii < this.m_hearts_container.childCount; ++ii)
		{
			this.m_hearts_container.GetChild(ii).GetComponent<menus_story_end_heart_movement>().stop_movement();
		}

		for(int ii = 0; ii < this.m_glitters_container.childCount; ++ii)
		{
			this.m_glitters_container.GetChild(ii).GetComponent<menus_story_end_glitter_shine>().stop();
		}

		m_top_comic.renderer.material.shader = m_gray_scale_shader;

		// Only the panel, its children and its grandchildren get the grayscale shader. Deeper
		// descendants keep their shader.
		for (int ii = 0; ii < m_top_comic.childCount; ++ii)
		{
			if(m_top_comic.GetChild(ii).childCount > 0)
			{	
				if(m_top_comic.GetChild(ii).renderer != null)
				{
					m_top_comic.GetChild(ii).renderer.material.shader = m_gray_scale_shader;
				}
				
				for(int jj = 0; jj < m_top_comic.GetChild(ii).childCount; ++jj)
				{
					if(m_top_comic.GetChild(ii).GetChild(jj).renderer != null)
					{
						m_top_comic.GetChild(ii).GetChild(jj).renderer.material.shader = m_gray_scale_shader;
					}					
				}
			}
			else if(m_top_comic.GetChild(ii).renderer != null)
			{
				m_top_comic.GetChild(ii).renderer.material.shader = m_gray_scale_shader;
			}
		}
	}

	private void pressed_event(tk2dButton source)
	{
		// Moves the fade quad to z -160, well past the comics at z -1. It then tweens the quad
		// from transparent black to opaque black over 2 s.
		m_fade_screen_quad.position = new Vector3(m_fade_screen_quad.position.x, m_fade_screen_quad.position.y, -160.0f);

		Go.to(m_fade_screen_quad, 2.0f, new GoTweenConfig().materialColor(Color.black, GoMaterialColorType.Color).onComplete((_) => {
			this.m_async_scene.allowSceneActivation = true;
		}));
	}
}
