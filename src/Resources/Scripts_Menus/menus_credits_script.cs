/*
 * Plays the credits scene. It builds one text block from the localized sections, scrolls it up
 * over two minutes and brightens the background from black. When the scroll ends or the player
 * taps, it fades everything out and loads the world select map.
 */
using UnityEngine;

public class menus_credits_script : MonoBehaviour
{
    private const string SECTION_SEPARATOR = "\n\n";

    private const float CREDITS_SCROLL_TIME = 120.0f;
    private const float CREDITS_SCROLL_HEIGHT = 5350.0f;
    private const float FADE_TIME = 1.0f;
    private const float LIMIT_CLOSE_TIME = 1.5f;

    public GameObject m_scroll_text;

	private tk2dTextMesh m_text_mesh_script;
	private Vector3 m_text_mesh_block_size;

	private float m_fade_timer = FADE_TIME;
	private float m_limit_close_timer = LIMIT_CLOSE_TIME;

	private Material m_bg_material;
	private bool m_fade_away;
	private float m_start_fade;

	public float y_pos
	{
		get { return m_scroll_text.transform.position.y; }
		set { m_scroll_text.transform.position = new Vector3(m_scroll_text.transform.position.x, value, m_scroll_text.transform.position.z); }
	}

	void Awake()
	{
		m_text_mesh_script = m_scroll_text.GetComponent<tk2dTextMesh>();
		m_text_mesh_script.text = string.Empty;

		foreach(string section in locale.CREDITS)
		{
			// Each section is followed by a blank line, including the last one.
			m_text_mesh_script.text += section + SECTION_SEPARATOR;
		}

		m_text_mesh_script.Commit();


		Shader unlitShader = Shader.Find("Mobile/Unlit with Color");
		m_bg_material = renderer.material;
		m_bg_material.shader = unlitShader;
		m_bg_material.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);
	}

	// Use this for initialization
	void Start ()
	{
		GoTweenConfig tween_config = new GoTweenConfig().floatProp("y_pos", CREDITS_SCROLL_HEIGHT);
		// Scrolls y_pos to 5350 over 120 seconds; reaching the end starts the same fade-out as a
		// tap.
		Go.to(this, CREDITS_SCROLL_TIME, tween_config).setOnCompleteHandler(c => { exit_credits(); });
	}
	
	// Update is called once per frame
	void Update()
	{
		if (m_fade_away)
		{
			if (m_fade_timer > 0.0f)
			{
				m_fade_timer -= Time.deltaTime;
				// The fade-out lasts half a second and starts from the brightness at exit time:
				// with m_start_fade 0.75 and 0.25 s left, the background is 0.375. Mathf.Lerp
				// clamps, so the value never exceeds m_start_fade.
				float fade_amount = Mathf.Lerp(0.0f, m_start_fade, m_fade_timer / (FADE_TIME / 2.0f));
				m_bg_material.color = new Color(fade_amount, fade_amount, fade_amount, 1.0f);
				
				fade_amount = Mathf.Lerp(0.0f, 1.0f, m_fade_timer / (FADE_TIME / 2.0f));
				
				//fade text
				m_text_mesh_script.color = new Color(m_text_mesh_script.color.r, m_text_mesh_script.color.g, m_text_mesh_script.color.b, fade_amount);
				m_text_mesh_script.Commit();
			}
			else
			{
                // Once the timer is spent, load_screen is called on every frame until the scene
                // changes.
                game_manager.instance.load_screen("world_select_map");
			}
		}
		else
		{
			if (m_fade_timer > 0.0f)
			{
				m_fade_timer -= Time.deltaTime;
				// Fades in over 1 second toward grey 0.75; halfway through (timer 0.5) the color
				// is 0.375.
				float fade_amount = Mathf.Lerp(0.0f, 0.75f, 1.0f - (m_fade_timer / FADE_TIME));
				m_bg_material.color = new Color(fade_amount, fade_amount, fade_amount, 1.0f);
			}

			// Taps are ignored for the first 1.5 seconds.
			if (m_limit_close_timer > 0.0f)
			{
				m_limit_close_timer -= Time.deltaTime;
			}
			else if (Input.GetMouseButtonDown(0))
			{
				//HACK: not checking for pause menu (if it's implemented)
				exit_credits();
			}
		}
	}

	private void exit_credits()
	{
		Go.killAllTweensWithTarget(this);
		m_fade_away = true;
		m_fade_timer = FADE_TIME / 2.0f;
		// Reading the current red channel lets an early tap fade out from a partly lit background
		// without a jump.
		m_start_fade = m_bg_material.color.r;
	}
}
