using UnityEngine;

public class world_4_common_script_ai_djin_wind_pivot : MonoBehaviour 
{	
	// VG_NOTE - added in force so the animation can be adjusted based on the force,
	// also doesn't need to calculate distance or anything.
	[HideInInspector]
	public float m_force_value = 0.0f;
	
	public Transform m_wind_transform = null;
	
	private tk2dSprite m_sprite = null;
	
	private float m_timer = 3.0f;
	
	public float speed_factor = 0.008f;
	
	public float alpha
	{
		get
		{
			return m_sprite.color.a;
		}
		set
		{
			m_sprite.color = new Color(m_sprite.color.r, m_sprite.color.g, m_sprite.color.b, value);
		}		
	}
		
	
	void Start()
	{
		m_timer = 3.0f;
		
		m_wind_transform = transform.Find("wind_circle");
				
		m_wind_transform.gameObject.SetActive(true);
		
		m_sprite = m_wind_transform.GetComponent<tk2dSprite>();
		
		alpha = 0.10f;
		
		// VG_NOTE - unparent ourself
		
		transform.parent = null;
	}
		
	void Update()
	{
	}
	
	public void wind_fade()
	{		
		// VG_NOTE - Setup the tween for the movement and scale of the wind circle,
		// and for the fade in and fade out of it.
		
		Go.to(m_wind_transform, m_timer, new GoTweenConfig()
		      .localPosition(-transform.parent.right * m_force_value * speed_factor, false)
		      .scale(new Vector3(60, 60, 1), false)
		      .setEaseType(GoEaseType.SineInOut));
		
		Go.to(this, 0.5f * m_timer / (m_force_value * 0.00045f), new GoTweenConfig().floatProp("alpha", 1.0f, false)
		    .onComplete((c) => {
				Go.to(this, 0.5f * m_timer / (m_force_value * 0.00035f), new GoTweenConfig().floatProp("alpha", 0.0f, false)
				    .onComplete((d) => {
						wind_reset();
					}));
				}));
	}
	
	public void wind_reset()
	{
		Go.killAllTweensWithTarget(m_wind_transform);
		
		m_timer = 3.0f;
		
		// VG_NOTE - Set all the values back to their default values
	    alpha = 0.10f;
		transform.position = new Vector3(-128.0f, -128.0f, -21.0f);
		m_wind_transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		m_wind_transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		
		transform.parent = null;
	}
}
