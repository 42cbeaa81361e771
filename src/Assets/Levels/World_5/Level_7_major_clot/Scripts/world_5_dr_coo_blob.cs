/*
 * Animates a splatter left by the thrown glass, then removes it. Start stretches it over 2 s and
 * moves it down by half the added height, then slowly_slide_down drifts it 1024 units lower with a
 * bouncing ease. Separately, Update counts down 20 s, fades the sprite out over 5 s and destroys
 * it.
 */
using UnityEngine;

public class world_5_common_script_ai_coo_blob : MonoBehaviour {

    private const float WAIT_TO_FADE_TIME = 20.0f;

	private tk2dSprite m_sprite;

	/// <summary>
	/// Exposes the sprite color as a property so the GoKit fade can tween it by name.
	/// </summary>
	public Color tk2d_sprite_color{
		get {return m_sprite.color;}
		set {m_sprite.color = value;}
	}

	private float m_blob_wait_time;
	/// <summary>
	/// True while the countdown is pending, and cleared when the fade starts so the fade starts
	/// only once.
	/// </summary>
	private bool no_more_waiting;

	void Start () {

		no_more_waiting = true;
		m_blob_wait_time = WAIT_TO_FADE_TIME;
		m_sprite = this.transform.GetComponent<tk2dSprite>();

		// For a mirrored blob (negative y scale) the delta is negated so its size still grows. The
		// offset uses the absolute value so the blob always moves down, by 328 × 0.25 × 0.5 = 41
		// units.
		float delta_y = 0.25f;
		if(transform.localScale.y < 0){
			delta_y = -delta_y;
		}

		float absolute_delta_y = Mathf.Abs (delta_y);
		float height = 328;

		Go.to (transform, 2.0f, new GoTweenConfig().scale(new Vector3(transform.localScale.x, transform.localScale.y + delta_y, transform.localScale.z))
		                                .position(new Vector3(transform.position.x, transform.position.y - height*absolute_delta_y*0.5f, transform.position.z))
		                                .setEaseType(GoEaseType.SineOut).onComplete(c => {
												         slowly_slide_down();
		}));
	}

	void Update () {
		m_blob_wait_time -= Time.deltaTime;

		if(no_more_waiting && m_blob_wait_time < 0){
			no_more_waiting = false;
			Go.to (this, 5f, new GoTweenConfig().colorProp("tk2d_sprite_color", new Color(1,1,1,0)).onComplete(c => { Destroy (gameObject); }));
		}
	}

	private void slowly_slide_down(){
		// The slide lasts WAIT_TO_FADE_TIME × 3–9, which is 60–180 s, well past the fade that
		// destroys the blob about 25 s after Start.
		float time = Random.Range (3f, 9f);
		Go.to (transform, WAIT_TO_FADE_TIME*time, new GoTweenConfig().position(new Vector3(transform.position.x, transform.position.y - 1024, transform.position.z))
		                                .setEaseType(GoEaseType.BounceOut));
	}

}
