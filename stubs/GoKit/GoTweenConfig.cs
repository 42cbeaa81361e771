// Stand-in for GoKit's GoTweenConfig (this project's modified version): the builders change the config in place and
// return it. Each property is kept as a binder that, when a tween starts, reads that tween's start values from its
// target and returns the setter for an eased fraction (0 to 1), so one config can drive several tweens at once.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class GoTweenConfig
{
	internal readonly List<Func<object, bool, Action<float>>> m_properties = new List<Func<object, bool, Action<float>>>();
	internal GoEaseType m_ease_type = GoEaseType.Linear;
	internal float m_delay;
	internal int m_iterations = 1;
	internal GoLoopType m_loop_type = GoLoopType.RestartFromBeginning;
	internal GoUpdateType m_update_type = GoUpdateType.Update;
	internal Action<AbstractGoTween> m_on_start;
	internal Action<AbstractGoTween> m_on_complete;

	GoTweenConfig add(Func<object, bool, Action<float>> property)
	{
		m_properties.Add(property);
		return this;
	}

	public GoTweenConfig position(Vector3 endValue, bool isRelative = false)
	{
		return add((o, from) => { Transform t = transform_of(o); return vector(() => t.position, v => t.position = v, endValue, isRelative, from); });
	}

	public GoTweenConfig localPosition(Vector3 endValue, bool isRelative = false)
	{
		return add((o, from) => { Transform t = transform_of(o); return vector(() => t.localPosition, v => t.localPosition = v, endValue, isRelative, from); });
	}

	public GoTweenConfig scale(Vector3 endValue, bool isRelative = false)
	{
		return add((o, from) => { Transform t = transform_of(o); return vector(() => t.localScale, v => t.localScale = v, endValue, isRelative, from); });
	}

	public GoTweenConfig scale(float endValue, bool isRelative = false)
	{
		return scale(new Vector3(endValue, endValue, endValue), isRelative);
	}

	// Rotations run on Euler angles.
	public GoTweenConfig rotation(Vector3 endValue, bool isRelative = false)
	{
		return eulerAngles(endValue, isRelative);
	}

	public GoTweenConfig localRotation(Vector3 endValue, bool isRelative = false)
	{
		return localEulerAngles(endValue, isRelative);
	}

	public GoTweenConfig eulerAngles(Vector3 endValue, bool isRelative = false)
	{
		return add((o, from) => { Transform t = transform_of(o); return euler(() => t.eulerAngles, v => t.eulerAngles = v, endValue, isRelative, from); });
	}

	public GoTweenConfig localEulerAngles(Vector3 endValue, bool isRelative = false)
	{
		return add((o, from) => { Transform t = transform_of(o); return euler(() => t.localEulerAngles, v => t.localEulerAngles = v, endValue, isRelative, from); });
	}

	// A relative path is offset by the start position. NextPathNode faces the point just ahead on the path.
	public GoTweenConfig positionPath(GoSpline path, bool isRelative = false, GoLookAtType lookAtType = GoLookAtType.None, Transform lookTarget = null)
	{
		return add((o, from) =>
		{
			Transform t = transform_of(o);
			Vector3 offset = isRelative ? t.position : Vector3.zero;
			return e =>
			{
				float p = from ? 1 - e : e;
				Vector3 here = offset + path.point(p);
				Vector3 look = lookAtType == GoLookAtType.NextPathNode ? offset + path.point(from ? p - 0.01f : p + 0.01f)
					: lookAtType == GoLookAtType.TargetTransform && lookTarget != null ? lookTarget.position : here;
				t.position = here;
				if (look != here)
				{
					t.rotation = Quaternion.LookRotation(look - here, Vector3.up);
				}
			};
		});
	}

	public GoTweenConfig scalePath(GoSpline path)
	{
		return add((o, from) => { Transform t = transform_of(o); return e => t.localScale = path.point(from ? 1 - e : e); });
	}

	// Shakes around the start values every frameMod-th update, dying down with the eased time, and ends on them.
	public GoTweenConfig shake(Vector3 shakeMagnitude, GoShakeType shakeType, int frameMod = 1, bool useLocalProperties = false)
	{
		return add((o, from) =>
		{
			Transform t = transform_of(o);
			Vector3 position = useLocalProperties ? t.localPosition : t.position;
			Vector3 eulers = useLocalProperties ? t.localEulerAngles : t.eulerAngles;
			Vector3 scale = t.localScale;
			int frame = 0;
			return e =>
			{
				float k = 1 - e;
				if (k > 0 && frame++ % Math.Max(1, frameMod) != 0)
				{
					return;
				}
				if (k < 0)
				{
					k = 0;
				}
				if ((shakeType & GoShakeType.Position) != 0)
				{
					Vector3 v = position + random_offset(shakeMagnitude) * k;
					if (useLocalProperties) t.localPosition = v; else t.position = v;
				}
				if ((shakeType & GoShakeType.Eulers) != 0)
				{
					Vector3 v = eulers + random_offset(shakeMagnitude) * k;
					if (useLocalProperties) t.localEulerAngles = v; else t.eulerAngles = v;
				}
				if ((shakeType & GoShakeType.Scale) != 0)
				{
					t.localScale = scale + random_offset(shakeMagnitude) * k;
				}
			};
		});
	}

	// On a Material, or the material of a Transform's, GameObject's or Component's renderer. The game tweens only
	// the main colour, so every colour type tweens Material.color.
	public GoTweenConfig materialColor(Color endValue, GoMaterialColorType colorType, bool isRelative = false)
	{
		return add((o, from) =>
		{
			Material m = o as Material ?? (o is GameObject g ? g.renderer.material : ((Component)o).renderer.material);
			return color(() => m.color, c => m.color = c, endValue, isRelative, from);
		});
	}

	public GoTweenConfig floatProp(string propertyName, float endValue, bool isRelative = false)
	{
		return add((o, from) =>
		{
			Func<object> get; Action<object> set;
			member(o, propertyName, out get, out set);
			float a = (float)get(), b = isRelative ? a + endValue : endValue;
			if (from) { float s = a; a = b; b = s; }
			return e => set(a * (1 - e) + b * e);
		});
	}

	public GoTweenConfig vector3Prop(string propertyName, Vector3 endValue, bool isRelative = false)
	{
		return add((o, from) =>
		{
			Func<object> get; Action<object> set;
			member(o, propertyName, out get, out set);
			return vector(() => (Vector3)get(), v => set(v), endValue, isRelative, from);
		});
	}

	public GoTweenConfig colorProp(string propertyName, Color endValue, bool isRelative = false)
	{
		return add((o, from) =>
		{
			Func<object> get; Action<object> set;
			member(o, propertyName, out get, out set);
			return color(() => (Color)get(), c => set(c), endValue, isRelative, from);
		});
	}

	public GoTweenConfig setEaseType(GoEaseType easeType)
	{
		m_ease_type = easeType;
		return this;
	}

	public GoTweenConfig setDelay(float seconds)
	{
		m_delay = seconds;
		return this;
	}

	// -1 runs forever.
	public GoTweenConfig setIterations(int iterations)
	{
		m_iterations = iterations;
		return this;
	}

	public GoTweenConfig setIterations(int iterations, GoLoopType loopType)
	{
		m_iterations = iterations;
		m_loop_type = loopType;
		return this;
	}

	public GoTweenConfig setUpdateType(GoUpdateType updateType)
	{
		m_update_type = updateType;
		return this;
	}

	public GoTweenConfig onStart(Action<AbstractGoTween> onStart)
	{
		m_on_start = onStart;
		return this;
	}

	public GoTweenConfig onComplete(Action<AbstractGoTween> onComplete)
	{
		m_on_complete = onComplete;
		return this;
	}

	static Transform transform_of(object o)
	{
		return o as Transform ?? (o is GameObject g ? g.transform : ((Component)o).transform);
	}

	static Action<float> vector(Func<Vector3> get, Action<Vector3> set, Vector3 value, bool isRelative, bool from)
	{
		Vector3 a = get(), b = isRelative ? a + value : value;
		if (from) { Vector3 s = a; a = b; b = s; }
		return e => set(a * (1 - e) + b * e);
	}

	// An absolute rotation turns the short way: the start angle read back is taken within 180 degrees of the end (a half
	// turn keeps the angle as read, so a cannon swinging from +90 to -90 passes through 0).
	static Action<float> euler(Func<Vector3> get, Action<Vector3> set, Vector3 value, bool isRelative, bool from)
	{
		Vector3 start = get();
		if (!isRelative)
		{
			start = new Vector3(near(start.x, value.x), near(start.y, value.y), near(start.z, value.z));
		}
		return vector(() => start, set, value, isRelative, from);
	}

	static float near(float angle, float target)
	{
		float d = ((angle - target) % 360 + 540) % 360 - 180;
		return d == -180 ? angle : target + d;
	}

	static Action<float> color(Func<Color> get, Action<Color> set, Color value, bool isRelative, bool from)
	{
		Color a = get(), b = isRelative ? new Color(a.r + value.r, a.g + value.g, a.b + value.b, a.a + value.a) : value;
		if (from) { Color s = a; a = b; b = s; }
		return e => set(new Color(a.r * (1 - e) + b.r * e, a.g * (1 - e) + b.g * e, a.b * (1 - e) + b.b * e, a.a * (1 - e) + b.a * e));
	}

	static Vector3 random_offset(Vector3 magnitude)
	{
		return new Vector3(UnityEngine.Random.Range(-magnitude.x, magnitude.x), UnityEngine.Random.Range(-magnitude.y, magnitude.y), UnityEngine.Random.Range(-magnitude.z, magnitude.z));
	}

	// A public property (or field) of the target's runtime type, base classes included.
	static void member(object o, string name, out Func<object> get, out Action<object> set)
	{
		PropertyInfo p = o.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
		if (p != null)
		{
			get = () => p.GetValue(o);
			set = v => p.SetValue(o, v);
			return;
		}
		FieldInfo f = o.GetType().GetField(name, BindingFlags.Public | BindingFlags.Instance) ?? throw new MissingMemberException(o.GetType().Name, name);
		get = () => f.GetValue(o);
		set = v => f.SetValue(o, v);
	}
}
