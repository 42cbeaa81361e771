// Stand-in for Unity's coroutines and Invoke: YieldInstruction, WaitForSeconds and Coroutine, and the scheduler that
// resumes coroutines and fires invokes once per frame on scaled time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Coroutines step once in StartCoroutine and then at most once a frame, after Update and the
	/// invokes, on scaled time; invokes are checked only at that point in each frame.
	/// </summary>
	public class YieldInstruction { }

	// Resumes the coroutine once that many seconds of scaled time have passed (never while timeScale is 0).
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_seconds;
		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		internal object m_wait;
		internal double m_resume_at;
		internal int m_frame;
		internal bool m_done;
	}

	static class Scheduler
	{
		class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public double due;
			public float repeat;
		}

		static readonly List<Invocation> ms_invokes = new List<Invocation>();
		static readonly List<Coroutine> ms_coroutines = new List<Coroutine>();
		static readonly Dictionary<Type, PropertyInfo> ms_is_done = new Dictionary<Type, PropertyInfo>();

		internal static void clear()
		{
			foreach (Coroutine co in ms_coroutines) co.m_done = true;
			ms_invokes.Clear();
			ms_coroutines.Clear();
		}

		internal static void forget(MonoBehaviour mb)
		{
			ms_invokes.RemoveAll(i => i.target == (object)mb);
			stop_coroutines(mb);
		}

		internal static void invoke(MonoBehaviour mb, string method, float delay, float repeat)
		{
			ms_invokes.Add(new Invocation { target = mb, method = method, due = Time.ms_time + delay, repeat = repeat });
		}

		internal static void cancel(MonoBehaviour mb, string method)
		{
			ms_invokes.RemoveAll(i => i.target == (object)mb && (method == null || i.method == method));
		}

		internal static bool is_invoking(MonoBehaviour mb, string method)
		{
			return ms_invokes.Exists(i => i.target == (object)mb && (method == null || i.method == method));
		}

		internal static void run_invokes()
		{
			foreach (Invocation i in ms_invokes.ToArray())
			{
				if (!ms_invokes.Contains(i)) continue;
				if (i.target.m_destroyed) { ms_invokes.Remove(i); continue; }
				if (i.due > Time.ms_time + 1e-5) continue;
				if (i.repeat > 0f) i.due += i.repeat;
				else ms_invokes.Remove(i);
				MethodInfo m = Engine.pick(i.target.GetType(), i.method, null, false);
				if (m == null) Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
				else Engine.invoke(i.target, m, m.GetParameters().Length == 0 ? null : new object[m.GetParameters().Length]);
			}
		}

		internal static Coroutine start(MonoBehaviour mb, IEnumerator routine)
		{
			if (routine == null) return null;
			GameObject go = mb.m_game_object;
			if (go == null || !go.m_in_scene || !go.activeInHierarchy || mb.m_destroyed)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { m_owner = mb };
			co.m_stack.Push(routine);
			ms_coroutines.Add(co);
			step(co);
			return co;
		}

		internal static void stop_coroutines(MonoBehaviour mb)
		{
			foreach (Coroutine co in ms_coroutines)
				if (co.m_owner == (object)mb) co.m_done = true;
		}

		internal static void run_coroutines()
		{
			foreach (Coroutine co in ms_coroutines.ToArray())
			{
				if (co.m_done) continue;
				GameObject go = co.m_owner.m_game_object;
				if (co.m_owner.m_destroyed || go == null || !go.activeInHierarchy) { co.m_done = true; continue; }
				if (co.m_frame != Engine.ms_frame && ready(co)) step(co);
			}
			ms_coroutines.RemoveAll(c => c.m_done);
		}

		static bool ready(Coroutine co)
		{
			object w = co.m_wait;
			if (w == null) return true;
			if (w is WaitForSeconds) return Time.ms_time + 1e-5 >= co.m_resume_at;
			if (w is Coroutine other) return other.m_done;
			// Any other yielded object with a bool isDone property, public or not, holds the
			// coroutine until that property reads true, whereas Unity waits only on its own types
			// such as AsyncOperation; an object without one resumes the next frame.
			Type t = w.GetType();
			if (!ms_is_done.TryGetValue(t, out PropertyInfo p))
			{
				p = t.GetProperty("isDone", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				ms_is_done[t] = p = p != null && p.PropertyType == typeof(bool) ? p : null;
			}
			return p == null || (bool)p.GetValue(w);
		}

		// Runs the coroutine to its next yield; a yielded IEnumerator runs nested until it ends.
		static void step(Coroutine co)
		{
			co.m_frame = Engine.ms_frame;
			while (!co.m_done)
			{
				if (co.m_stack.Count == 0) { co.m_done = true; return; }
				IEnumerator top = co.m_stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); co.m_done = true; return; }
				if (!moved) { co.m_stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { co.m_stack.Push(nested); continue; }
				co.m_wait = y;
				if (y is WaitForSeconds w) co.m_resume_at = Time.ms_time + w.m_seconds;
				return;
			}
		}
	}
}
