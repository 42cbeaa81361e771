/*
 * Sways the object forever with two Go tweens that rock its local Z rotation to +2 and -2 degrees,
 * each with sine easing and a random 1.1 to 1.3 second duration.
 */
using UnityEngine;

public class world_3_common_script_bush : MonoBehaviour
{
	private GoTweenConfig[] m_tween_configs = new GoTweenConfig[2];
	
	public world_3_common_script_bush()
	{
	}
	
	private void Start()
	{
		m_tween_configs[0] = new GoTweenConfig().localRotation(new Vector3(0.0f, 0.0f, 2.0f)).setEaseType(GoEaseType.SineInOut).onComplete(delegate(AbstractGoTween c)
		{
			// Each tween starts the other when it completes, so the loop never stops.
			Go.to(this.transform, UnityEngine.Random.Range(1.1f, 1.3f), this.m_tween_configs[1]);
		});
		m_tween_configs[1] = new GoTweenConfig().localRotation(new Vector3(0.0f, 0.0f, -2.0f)).setEaseType(GoEaseType.SineInOut).onComplete(delegate(AbstractGoTween c)
		{
			Go.to(this.transform, UnityEngine.Random.Range(1.1f, 1.3f), this.m_tween_configs[0]);
		});
		Go.to(this.transform, UnityEngine.Random.Range(1.1f, 1.3f), this.m_tween_configs[0]);
	}
}
