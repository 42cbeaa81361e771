using UnityEngine;

// The after-image Juan leaves where he was when he fades away: its alpha is tweened out, then it is destroyed.
public class world_5_common_script_ai_juan_residual : MonoBehaviour
{
	private tk2dSprite m_sprite = null;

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

	void Awake()
	{
		m_sprite = GetComponentInChildren<tk2dSprite>();
	}

	public void destroy_residual_image()
	{
		Destroy(gameObject);
	}
}
