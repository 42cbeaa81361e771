// Stand-in for GoKit's tweens (this project's modified version): a tween runs its config's properties on one target
// over its duration, with delay, iterations, loop type, ease and callbacks; each tween keeps its own start values.
using System;
using System.Collections.Generic;

// The base of GoTween; the callbacks' parameter type.
public class AbstractGoTween
{
}

public class GoTween : AbstractGoTween
{
	public bool m_ignore_gameplay_pause;
	public bool autoRemoveOnComplete = true;
	public float duration { get; private set; }
	public float totalElapsedTime { get; private set; }
	public GoTweenState state { get; private set; }

	internal readonly object m_target;
	internal readonly GoUpdateType m_update_type;
	internal bool m_registered;
	internal bool m_is_from;
	readonly List<Func<object, bool, Action<float>>> m_properties;
	readonly GoEaseType m_ease_type;
	readonly float m_delay;
	readonly int m_iterations;
	readonly GoLoopType m_loop_type;
	readonly Action<AbstractGoTween> m_on_start;
	Action<AbstractGoTween> m_on_complete;
	List<Action<float>> m_appliers;	// built from the start values the first time the tween runs
	float m_delay_left;
	bool m_reversed;
	bool m_started;

	public GoTween(object target, float duration, GoTweenConfig config)
	{
		m_target = target;
		this.duration = duration;
		m_properties = new List<Func<object, bool, Action<float>>>(config.m_properties);
		m_ease_type = config.m_ease_type;
		m_delay = m_delay_left = config.m_delay;
		m_iterations = config.m_iterations;
		m_loop_type = config.m_loop_type;
		m_update_type = config.m_update_type;
		m_on_start = config.m_on_start;
		m_on_complete = config.m_on_complete;
	}

	float total_duration { get { return m_iterations < 0 ? float.PositiveInfinity : duration * m_iterations; } }

	bool target_destroyed { get { return m_target is UnityEngine.Object o && o == null; } }

	internal void update(float delta)
	{
		if (state != GoTweenState.Running)
		{
			return;
		}
		if (target_destroyed)
		{
			destroy();
			return;
		}
		if (m_delay_left > 0)
		{
			m_delay_left -= delta;
			if (m_delay_left > 0)
			{
				return;
			}
			delta = -m_delay_left;
			m_delay_left = 0;
		}
		init();
		if (!m_started && state == GoTweenState.Running)
		{
			m_started = true;
			if (m_on_start != null)
			{
				m_on_start(this);
			}
		}
		if (state != GoTweenState.Running)
		{
			return;
		}
		totalElapsedTime = Math.Clamp(totalElapsedTime + (m_reversed ? -delta : delta), 0, total_duration);
		apply();
		if (state == GoTweenState.Running && m_iterations >= 0 && (m_reversed ? totalElapsedTime <= 0 : totalElapsedTime >= total_duration))
		{
			state = GoTweenState.Complete;
			if (autoRemoveOnComplete)
			{
				Go.remove(this);
			}
			if (m_on_complete != null)
			{
				m_on_complete(this);
			}
		}
	}

	// Reads the start values once; a property's getter may kill this very tween.
	void init()
	{
		if (m_appliers != null)
		{
			return;
		}
		m_appliers = new List<Action<float>>();
		foreach (Func<object, bool, Action<float>> property in m_properties)
		{
			m_appliers.Add(property(m_target, m_is_from));
			if (state == GoTweenState.Destroyed)
			{
				return;
			}
		}
	}

	void apply()
	{
		float fraction = 1;
		if (duration > 0)
		{
			int iteration = (int)Math.Floor(totalElapsedTime / duration);
			float local = totalElapsedTime - iteration * duration;
			if (m_iterations >= 0 && iteration >= m_iterations)
			{
				iteration = m_iterations - 1;
				local = duration;
			}
			if (m_loop_type == GoLoopType.PingPong && (iteration & 1) == 1)
			{
				local = duration - local;
			}
			fraction = local / duration;
		}
		float eased = ease(m_ease_type, fraction);
		foreach (Action<float> applier in m_appliers.ToArray())
		{
			if (state == GoTweenState.Destroyed)
			{
				return;
			}
			applier(eased);
		}
	}

	public void play()
	{
		if (state != GoTweenState.Destroyed)
		{
			state = GoTweenState.Running;
		}
	}

	public void pause()
	{
		if (state != GoTweenState.Destroyed)
		{
			state = GoTweenState.Paused;
		}
	}

	public void playForward()
	{
		m_reversed = false;
		play();
	}

	public void playBackwards()
	{
		m_reversed = true;
		play();
	}

	// Back to the start, playing forward; onStart fires again.
	public void restart(bool skipDelay)
	{
		m_reversed = false;
		m_started = false;
		m_delay_left = skipDelay ? 0 : m_delay;
		goTo(0);
		play();
	}

	// Back to the start, paused.
	public void rewind()
	{
		goTo(0);
		pause();
	}

	// Shows the tween at that time (reading the start values if not yet done); the state stays as it is.
	public void goTo(float time)
	{
		if (state == GoTweenState.Destroyed || target_destroyed)
		{
			return;
		}
		init();
		totalElapsedTime = Math.Clamp(time, 0, total_duration);
		apply();
	}

	public void destroy()
	{
		Go.remove(this);
		state = GoTweenState.Destroyed;
	}

	// False once killed or destroyed, or when the target is a destroyed object; a finished tween stays valid.
	public bool isValid()
	{
		return state != GoTweenState.Destroyed && !target_destroyed;
	}

	public GoTween setOnCompleteHandler(Action<AbstractGoTween> onComplete)
	{
		m_on_complete = onComplete;
		return this;
	}

	static float ease(GoEaseType type, float t)
	{
		const float PI = MathF.PI;
		if (t <= 0 || t >= 1)
		{
			return t <= 0 || type == GoEaseType.Punch ? 0 : 1;
		}
		switch (type)
		{
			case GoEaseType.SineIn: return 1 - MathF.Cos(t * PI / 2);
			case GoEaseType.SineOut: return MathF.Sin(t * PI / 2);
			case GoEaseType.SineInOut: return (1 - MathF.Cos(t * PI)) / 2;
			case GoEaseType.QuadIn: return power_in(t, 2);
			case GoEaseType.QuadOut: return 1 - power_in(1 - t, 2);
			case GoEaseType.QuadInOut: return power_in_out(t, 2);
			case GoEaseType.CubicIn: return power_in(t, 3);
			case GoEaseType.CubicOut: return 1 - power_in(1 - t, 3);
			case GoEaseType.CubicInOut: return power_in_out(t, 3);
			case GoEaseType.QuartIn: return power_in(t, 4);
			case GoEaseType.QuartOut: return 1 - power_in(1 - t, 4);
			case GoEaseType.QuartInOut: return power_in_out(t, 4);
			case GoEaseType.QuintIn: return power_in(t, 5);
			case GoEaseType.QuintOut: return 1 - power_in(1 - t, 5);
			case GoEaseType.QuintInOut: return power_in_out(t, 5);
			case GoEaseType.ExpoIn: return MathF.Pow(2, 10 * t - 10);
			case GoEaseType.ExpoOut: return 1 - MathF.Pow(2, -10 * t);
			case GoEaseType.ExpoInOut: return t < 0.5f ? MathF.Pow(2, 20 * t - 10) / 2 : (2 - MathF.Pow(2, 10 - 20 * t)) / 2;
			case GoEaseType.CircIn: return 1 - MathF.Sqrt(1 - t * t);
			case GoEaseType.CircOut: return MathF.Sqrt(1 - (t - 1) * (t - 1));
			case GoEaseType.CircInOut:
				return t < 0.5f ? (1 - MathF.Sqrt(1 - 4 * t * t)) / 2 : (MathF.Sqrt(1 - (2 - 2 * t) * (2 - 2 * t)) + 1) / 2;
			case GoEaseType.ElasticIn: return -MathF.Pow(2, 10 * t - 10) * MathF.Sin((10 * t - 10.75f) * 2 * PI / 3);
			case GoEaseType.ElasticOut: return MathF.Pow(2, -10 * t) * MathF.Sin((10 * t - 0.75f) * 2 * PI / 3) + 1;
			case GoEaseType.ElasticInOut:
				float s = MathF.Sin((20 * t - 11.125f) * 2 * PI / 4.5f);
				return t < 0.5f ? -MathF.Pow(2, 20 * t - 10) * s / 2 : MathF.Pow(2, 10 - 20 * t) * s / 2 + 1;
			// Punch: a damped swing around the start, towards the end value and past the start, back on the start at 1.
			case GoEaseType.Punch: return (1 - t) * MathF.Sin(4 * PI * t);
			case GoEaseType.BackIn: return 2.70158f * t * t * t - 1.70158f * t * t;
			case GoEaseType.BackOut: return 1 - ease(GoEaseType.BackIn, 1 - t);
			case GoEaseType.BackInOut:
				const float C = 1.70158f * 1.525f;
				return t < 0.5f ? 4 * t * t * ((C + 1) * 2 * t - C) / 2 : ((2 * t - 2) * (2 * t - 2) * ((C + 1) * (2 * t - 2) + C) + 2) / 2;
			case GoEaseType.BounceIn: return 1 - bounce_out(1 - t);
			case GoEaseType.BounceOut: return bounce_out(t);
			case GoEaseType.BounceInOut: return t < 0.5f ? (1 - bounce_out(1 - 2 * t)) / 2 : (1 + bounce_out(2 * t - 1)) / 2;
			// The game's reversed curves are the mirrored ones: Rev X(t) = 1 - X(1 - t), still from 0 to 1.
			case GoEaseType.QuadRevInOut: return 1 - ease(GoEaseType.QuadInOut, 1 - t);
			case GoEaseType.SineRevIn: return 1 - ease(GoEaseType.SineIn, 1 - t);
			case GoEaseType.SineRevOut: return 1 - ease(GoEaseType.SineOut, 1 - t);
			case GoEaseType.SineRevInOut: return 1 - ease(GoEaseType.SineInOut, 1 - t);
			default: return t;
		}
	}

	static float power_in(float t, int power)
	{
		return MathF.Pow(t, power);
	}

	static float power_in_out(float t, int power)
	{
		return t < 0.5f ? MathF.Pow(2, power - 1) * MathF.Pow(t, power) : 1 - MathF.Pow(2 - 2 * t, power) / 2;
	}

	static float bounce_out(float t)
	{
		const float N = 7.5625f, D = 2.75f;
		if (t < 1 / D) return N * t * t;
		if (t < 2 / D) { t -= 1.5f / D; return N * t * t + 0.75f; }
		if (t < 2.5f / D) { t -= 2.25f / D; return N * t * t + 0.9375f; }
		t -= 2.625f / D;
		return N * t * t + 0.984375f;
	}
}
