/*
 * Loops a heart along a random curved path while it fades out. Each cycle resets its start
 * position, rotation and white color and builds a new spline. It then tweens along the spline over
 * a random 1 to 1.5 s, fading alpha to zero in the same time, and restarts. stop_movement snaps
 * the heart back and kills both tweens.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class menus_story_end_heart_movement : MonoBehaviour 
{
	private Vector3 m_starting_position;
	private GoTweenConfig m_tween_config_alpha;
	private GoSpline m_path;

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
		m_tween_config_alpha = new GoTweenConfig()
			.floatProp("alpha", 0.0f);

		m_starting_position = transform.localPosition;

		restart();
	}

	private void move()
	{
		Go.killAllTweensWithTarget(transform);
		Go.killAllTweensWithTarget(this);

		float time = UnityEngine.Random.Range(1.0f, 1.5f);
		GoTweenConfig tween_config_alpha_wait = new GoTweenConfig()
			.positionPath(m_path)
			.onStart((_) => Go.to(this, time, m_tween_config_alpha))
			.onComplete((_) => restart());

		Go.to(transform, time, tween_config_alpha_wait);
	}

	private void restart()
	{
		transform.localPosition = m_starting_position;
		transform.eulerAngles = Vector3.zero;

		renderer.material.SetColor("_Color", Color.white);

		int change_sign_for_x = 1;

		// Range(1,11) yields 1 to 10, so values 6 to 10 flip the sideways offsets, giving a 50%
		// chance of mirroring the curve.
		if(UnityEngine.Random.Range(1,11) > 5)
		{
			change_sign_for_x = -1;
		}

		List<Vector3> path = new List<Vector3>();

		path.Add(transform.position);
		// The points are world offsets: up 256, then back down to a height of 128 at x +64 and
		// then x -64 (or mirrored).
		path.Add(transform.position + new Vector3(0, 256, 0));
		path.Add(transform.position + new Vector3(change_sign_for_x * 64, 128, 0));
		path.Add(transform.position + new Vector3(change_sign_for_x * -64, 128, 0));

		m_path = new GoSpline(path);
		m_path.buildPath();

		move();
	}

	public void stop_movement()
	{
		transform.localPosition = m_starting_position;

		Go.killAllTweensWithTarget(transform);
		Go.killAllTweensWithTarget(this);
	}
}
