// Stand-in for GoKit's Go (this project's modified version): keeps the running tweens and updates them each frame
// from a MonoBehaviour on a hidden GameObject that it creates itself; plus the GoKit extension methods.
using System.Collections.Generic;
using UnityEngine;

public class Go : MonoBehaviour
{
	static Go ms_instance;
	static readonly List<GoTween> ms_tweens = new List<GoTween>();
	static readonly List<GoTween> ms_paused_by_all = new List<GoTween>();

	// Every update type runs in Update; scaled time, except tweens that ignore the gameplay pause.
	void Update()
	{
		foreach (GoTween tween in ms_tweens.ToArray())
		{
			if (tween.m_registered)
			{
				tween.update(tween.m_ignore_gameplay_pause || tween.m_update_type == GoUpdateType.TimeScaleIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
			}
		}
	}

	// A destroyed runner (Unity's null rule) means the process was reset: its tweens go with it.
	static List<GoTween> tweens()
	{
		if ((object)ms_instance != null && ms_instance == null)
		{
			foreach (GoTween tween in ms_tweens)
			{
				tween.m_registered = false;
			}
			ms_tweens.Clear();
			ms_paused_by_all.Clear();
			ms_instance = null;
		}
		return ms_tweens;
	}

	public static GoTween to(object target, float duration, GoTweenConfig config)
	{
		GoTween tween = new GoTween(target, duration, config);
		addTween(tween);
		return tween;
	}

	// Runs from the config's values to the target's current ones.
	public static GoTween from(object target, float duration, GoTweenConfig config)
	{
		GoTween tween = new GoTween(target, duration, config);
		tween.m_is_from = true;
		addTween(tween);
		return tween;
	}

	public static void addTween(GoTween tween)
	{
		tweens();
		if ((object)ms_instance == null)
		{
			GameObject runner = new GameObject("GoKit");
			DontDestroyOnLoad(runner);
			ms_instance = runner.AddComponent<Go>();
		}
		if (!tween.m_registered && tween.state != GoTweenState.Destroyed)
		{
			tween.m_registered = true;
			ms_tweens.Add(tween);
		}
	}

	internal static void remove(GoTween tween)
	{
		if (tween.m_registered)
		{
			tween.m_registered = false;
			ms_tweens.Remove(tween);
		}
	}

	public static List<GoTween> tweensWithTarget(object target)
	{
		return tweens().FindAll(t => ReferenceEquals(t.m_target, target));
	}

	// Removes the tweens of that very object without their onComplete; safe from inside a tweened property.
	public static void killAllTweensWithTarget(object target)
	{
		foreach (GoTween tween in tweensWithTarget(target))
		{
			tween.destroy();
		}
	}

	public static void killAllTweens()
	{
		foreach (GoTween tween in tweens().ToArray())
		{
			tween.destroy();
		}
		ms_paused_by_all.Clear();
	}

	// Pauses the tweens running now; tweens added later run. unpauseAllTweens resumes those it paused.
	public static void pauseAllTweens()
	{
		foreach (GoTween tween in tweens())
		{
			if (tween.state == GoTweenState.Running)
			{
				tween.pause();
				ms_paused_by_all.Add(tween);
			}
		}
	}

	public static void unpauseAllTweens()
	{
		tweens();
		foreach (GoTween tween in ms_paused_by_all)
		{
			if (tween.state == GoTweenState.Paused)
			{
				tween.play();
			}
		}
		ms_paused_by_all.Clear();
	}
}

public static class GoKitTweenExtensions
{
	public static GoTween localPositionTo(this Transform self, float duration, Vector3 endValue)
	{
		return Go.to(self, duration, new GoTweenConfig().localPosition(endValue));
	}

	public static GoTween colorTo(this Material self, float duration, Color endValue, GoMaterialColorType colorType)
	{
		return Go.to(self, duration, new GoTweenConfig().materialColor(endValue, colorType));
	}
}
