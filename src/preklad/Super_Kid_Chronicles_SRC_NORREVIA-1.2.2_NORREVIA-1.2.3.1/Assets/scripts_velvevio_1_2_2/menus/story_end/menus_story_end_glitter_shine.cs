/*
 * Fades a glitter's alpha to zero and back forever. Each glitter gets a random 0.7 to 1.3 s period
 * so they pulse out of step. stop kills the tween, leaving alpha wherever it was.
 */
using System;
using UnityEngine;

public class menus_story_end_glitter_shine : MonoBehaviour
{
	public float alpha
	{
		get { return renderer.material.color.a; }
		set
		{
			renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, value);
		}
	}

	// Use this for initialization
	private void Start()
	{		
		GoTweenConfig tween_config_translucent = new GoTweenConfig()
			.floatProp("alpha", 0.0f)
				.setIterations(-1, GoLoopType.PingPong);

		Go.to(this, UnityEngine.Random.Range(0.7f, 1.3f), tween_config_translucent);
	}

	public void stop()
	{
		Go.killAllTweensWithTarget(this);
	}
}
