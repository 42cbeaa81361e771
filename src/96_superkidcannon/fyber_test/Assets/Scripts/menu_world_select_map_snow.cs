/*
 * Drifts a snow sprite down the world-select map and fades it in and out, forever. Start places it
 * at a random x at height 2328 and starts two tweens of the same random length: one moves it to a
 * random x at height 1565 while turning its z angle to 1080, and the other runs alpha_marker from
 * 0 to 2. When the move ends, reset puts the flake back on top and restarts both tweens, and
 * Update turns alpha_marker into sprite alpha each frame.
 */
using UnityEngine;

public class menu_world_select_map_snow : MonoBehaviour 
{

	private float m_alpha_marker;
	private tk2dSprite sprite;
	private GoTweenConfig m_tween_config_position;
	private GoTweenConfig m_float_prop_tween;

	
	/// <summary>
	/// Tweened by name through floatProp, so renaming it breaks the fade.
	/// </summary>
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
		transform.position = new Vector3(Random.Range(60f,700f), 2328f, transform.position.z);

		sprite = GetComponent<tk2dSprite>();
		sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, Mathf.Clamp(transform.localScale.x, 0.25f, 1f));
		m_tween_config_position = new GoTweenConfig().position(new Vector3(Random.Range(60f,700f), 1565f, transform.position.z)).localEulerAngles(new Vector3(0f, 0f, 1080f)).onComplete(c => {reset();} );
		m_float_prop_tween = new GoTweenConfig().floatProp("alpha_marker", 2f);

		// Smaller flakes fall slower: scale 0.5 gives 26 to 36 seconds.
		float time = Random.Range(13f/transform.localScale.x, 18f/transform.localScale.x);

		Go.to(transform, time, m_tween_config_position);
		Go.to(this, time, m_float_prop_tween);
	}

	void reset()
	{
		m_alpha_marker = 0;
		transform.position = new Vector3(Random.Range(60f,700f), 2328f, transform.position.z);
		
		m_tween_config_position = new GoTweenConfig().position(new Vector3(Random.Range(60f,700f), 1565, transform.position.z)).localEulerAngles(new Vector3(0f, 0f, 1080f)).onComplete(c => {reset();} );

		float time = Random.Range(13f/transform.localScale.x, 18f/transform.localScale.x);

		Go.to(transform, time, m_tween_config_position);
		Go.to(this, time, m_float_prop_tween);
	}
	
	
	
	// Update is called once per frame
	void Update () 
	{
		if(m_alpha_marker <= 0.5f)
		{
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
