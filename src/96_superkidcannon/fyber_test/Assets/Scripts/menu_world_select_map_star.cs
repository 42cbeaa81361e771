/*
 * Makes a star sprite twinkle by tweening alpha_marker from 0 to 2 over and over, first over 5 to
 * 15 seconds and after each completion over 5 to 20. Update maps the marker to alpha: rising from
 * 0 to 0.5, held at the clamped scale in the middle, and falling from 1.5 to 2.
 */
using UnityEngine;

public class menu_world_select_map_star : MonoBehaviour 
{
	
	private float m_alpha_marker;
	private tk2dSprite sprite;
	private GoTweenConfig m_float_prop_tween;
	
	
	public float alpha_marker
	{
		get { return m_alpha_marker; }
		set 
		{
			m_alpha_marker = value;
		}
	}
	
	// Use this for initialization
	void Start () {
		sprite = GetComponent<tk2dSprite>();
		sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, Mathf.Clamp(transform.localScale.x, 0.25f, 1f));
		m_float_prop_tween = new GoTweenConfig().floatProp("alpha_marker", 2f).onComplete(c => {reset();} );
		
		float time = Random.Range(5f, 15f);
		
		Go.to(this, time, m_float_prop_tween);
	}
	
	void reset()
	{
		// Zeroed before the stored config is reused, so each cycle starts again from 0.
		m_alpha_marker = 0;
		
		float time = Random.Range(5f, 20f);
		
		Go.to(this, time, m_float_prop_tween);
	}
	
	
	
	// Update is called once per frame
	void Update () 
	{
		if(m_alpha_marker <= 0.5f)
		{
			// Scale 0.8 and marker 0.25 give alpha 0.4.
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, transform.localScale.x * (m_alpha_marker * 2));
		}
		else if(m_alpha_marker >= 1.5f)
		{
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, transform.localScale.x * ((2-m_alpha_marker) * 2));
		}
		else
		{
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, Mathf.Clamp(transform.localScale.x, 0.25f, 1f));
		}
	}
}
