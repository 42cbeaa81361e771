using UnityEngine;

// A display item that slides in and out with its show ([0]) and hide ([1]) tween configurations.
public class common_script_base_display_item : MonoBehaviour
{
	protected const float TWEEN_DURATION = 0.35f;

	protected GoTweenConfig[] m_tween_config = new GoTweenConfig[2];

	public virtual void show()
	{
		if ( m_tween_config[0] != null )
		{
			Go.to( transform, TWEEN_DURATION, m_tween_config[0] );
		}
	}

	public virtual void hide()
	{
		if ( m_tween_config[1] != null )
		{
			Go.to( transform, TWEEN_DURATION, m_tween_config[1] );
		}
	}
}
