/*
 * Makes a star sprite twinkle without end. It starts at a random alpha, and after a random pause
 * of up to 3 seconds it tweens alpha to 1 if alpha is below 1, or to 0 otherwise, then schedules
 * the next pause. The alpha property exists so Go can tween it by name.
 */
using UnityEngine;

public class menus_common_script_star : MonoBehaviour {
	
    public float alpha
    {
        get
        {
            return m_sprite.color.a;
        }
        set
        {
            m_sprite.color = new Color(m_sprite.color.r,m_sprite.color.g,m_sprite.color.b, value);
        }
    }

	private tk2dSprite m_sprite;
	private float m_fade_duration;
    GoTweenConfig m_tween_config_fade_in;
    GoTweenConfig m_tween_config_fade_out;
	
	// Use this for initialization
	void Start () 
    {
        //need this otherwise the reference is to the sprite base
		m_sprite = GetComponent<tk2dSprite>();
        m_sprite.color = new Color(m_sprite.color.r, m_sprite.color.g, m_sprite.color.b, UnityEngine.Random.Range (0.0f, 1.0f));
        // The fade time is picked once per star, between 1 and 2 seconds, and reused for every
        // fade.
        m_fade_duration = UnityEngine.Random.Range(1.0f, 2.0f);

        m_tween_config_fade_in = new GoTweenConfig().floatProp("alpha", 1.0f).onComplete(c => { tween_completed(); } );
		m_tween_config_fade_out = new GoTweenConfig().floatProp("alpha", 0.0f).onComplete(c => { tween_completed(); } );
		
		tween_completed ();
	}


	void tween_start()
    {
        // A star at alpha 0.4 fades in to 1; the next call finds exactly 1 and fades out to 0,
        // then fades in again.
        Go.to(this, m_fade_duration, m_sprite.color.a < 1.0f ? m_tween_config_fade_in : m_tween_config_fade_out);
	}

	void tween_completed()
    {
	 	Invoke("tween_start", UnityEngine.Random.Range(0.0f, 3.0f));
	}
}
