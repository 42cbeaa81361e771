// The engine's frame loop and host API (not a Unity type): the host runs frames with Engine.RunFrame and ends the
// "process" with Engine.Reset. Also the scene's object list, the lifecycle (Awake, OnEnable, Start, OnDisable, OnDestroy),
// the dispatch of Unity messages by name, and OnBecameVisible/OnBecameInvisible when a renderer's visibility changes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// The last exceptions thrown by scripts' messages, invokes and coroutines (logged and swallowed, as Unity does).
		public static readonly List<Exception> exceptions = new List<Exception>();
		// The build-settings scene list: Application.loadedLevel is a level's index here (-1 when absent).
		public static readonly List<string> scenes = new List<string>();
		// Called with the level name when a level loads, after the old scene is gone; the host may build the scene there.
		public static Action<string> sceneLoader;
		// What Application.OpenURL and Application.Quit were asked.
		public static readonly List<string> openedURLs = new List<string>();
		public static bool quitRequested;

		internal static readonly List<GameObject> ms_objects = new List<GameObject>();
		static readonly List<Object> ms_pending_destroy = new List<Object>();
		internal static int ms_frame;

		// One frame: pending Awake/Start, FixedUpdate, Update, invokes, coroutines, LateUpdate, the renderers' visibility
		// messages, then the end of the frame (pending destroys and level loads).
		public static void RunFrame(float deltaTime = 1f / 60f)
		{
			ms_frame++;
			Time.begin_frame(deltaTime);
			Input.begin_frame();
			each("Start");
			if (Time.timeScale > 0f) each("FixedUpdate");
			each("Update");
			Scheduler.run_invokes();
			Scheduler.run_coroutines();
			each("LateUpdate");
			send_visibility();
			run_destroys();
			Application.end_of_frame();
			run_destroys();
		}

		// Ends the "process": every object is gone (without callbacks), invokes and coroutines stop, Time, Input and the
		// loaded level are reset and PlayerPrefs will re-read its file.
		public static void Reset()
		{
			foreach (GameObject go in ms_objects)
			{
				go.m_destroyed = true;
				foreach (Component c in go.m_components) c.m_destroyed = true;
			}
			ms_objects.Clear();
			ms_pending_destroy.Clear();
			Scheduler.clear();
			Time.reset();
			Input.reset();
			Application.reset();
			PlayerPrefs.drop_cache();
			Resources.clear();
			exceptions.Clear();
			openedURLs.Clear();
			quitRequested = false;
		}

		internal static GameObject[] scene_objects() { return ms_objects.ToArray(); }

		// Calls Start where due, or the message on every enabled component of every active object.
		static void each(string message)
		{
			foreach (GameObject go in scene_objects())
			{
				if (go.m_destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.m_components.ToArray())
				{
					if (!go.activeInHierarchy) break;
					if (c.m_destroyed || !c.m_awoken || (c is Behaviour b && !b.m_enabled)) continue;
					if (!c.m_started)
					{
						c.m_started = true;
						call(c, "Start");
						if (c.m_destroyed || !go.activeInHierarchy) continue;
					}
					if (message != "Start") call(c, message);
				}
			}
		}

		// OnBecameVisible or OnBecameInvisible to the object of each renderer whose visibility changed since it was last sent.
		static void send_visibility()
		{
			Object[] cameras = Object.FindObjectsOfType(typeof(Camera));
			foreach (GameObject go in scene_objects())
				foreach (Component c in go.m_components.ToArray())
				{
					if (!(c is Renderer r) || r.m_destroyed) continue;
					bool seen = r.seen_by(cameras);
					if (seen == r.m_was_visible) continue;
					r.m_was_visible = seen;
					go.SendMessage(seen ? "OnBecameVisible" : "OnBecameInvisible", SendMessageOptions.DontRequireReceiver);
				}
		}

		internal static void register_tree(GameObject root)
		{
			foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
			{
				t.m_game_object.m_in_scene = true;
				ms_objects.Add(t.m_game_object);
			}
			update_active(root);
		}

		// After an activity change: Awake and OnEnable for what became active, OnDisable for what did not.
		internal static void update_active(GameObject root)
		{
			if (!root.m_in_scene || root.m_destroyed) return;
			foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
			{
				GameObject go = t.m_game_object;
				bool active = go.activeInHierarchy;
				foreach (Component c in go.m_components.ToArray())
				{
					if (c.m_destroyed) continue;
					if (active) activate(c);
					else
					{
						if (c is Behaviour b) update_enabled(b);
						if (c is MonoBehaviour mb) Scheduler.stop_coroutines(mb);
					}
				}
			}
		}

		internal static void activate(Component c)
		{
			if (!c.m_awoken)
			{
				c.m_awoken = true;
				call(c, "Awake");
			}
			if (c is Behaviour b) update_enabled(b);
		}

		internal static void update_enabled(Behaviour b)
		{
			GameObject go = b.m_game_object;
			bool on = b.m_enabled && !b.m_destroyed && b.m_awoken && go != null && go.m_in_scene && go.activeInHierarchy;
			if (on == b.m_enable_sent) return;
			b.m_enable_sent = on;
			call(b, on ? "OnEnable" : "OnDisable");
		}

		internal static void queue_destroy(Object obj)
		{
			if (obj && !ms_pending_destroy.Contains(obj)) ms_pending_destroy.Add(obj);
		}

		static void run_destroys()
		{
			while (ms_pending_destroy.Count > 0)
			{
				Object o = ms_pending_destroy[0];
				ms_pending_destroy.RemoveAt(0);
				if (o) destroy_now(o, true);
			}
		}

		internal static void destroy_now(Object obj, bool callbacks)
		{
			if (obj is GameObject go)
			{
				foreach (Component c in go.m_components.ToArray()) if (!(c is Transform)) destroy_component(c, callbacks);
				foreach (Transform child in go.transform.m_children.ToArray()) destroy_now(child.m_game_object, callbacks);
				Transform t = go.transform;
				if (t.m_parent != null) t.m_parent.m_children.Remove(t);
				t.m_parent = null;
				t.m_destroyed = true;
				go.m_destroyed = true;
				ms_objects.Remove(go);
			}
			else if (obj is Transform tr) Debug.LogError("Can't destroy Transform component of '" + tr.name + "'.");
			else if (obj is Component c) destroy_component(c, callbacks);
			else obj.m_destroyed = true;
		}

		static void destroy_component(Component c, bool callbacks)
		{
			if (c.m_destroyed) return;
			if (callbacks && c is Behaviour b && b.m_enable_sent)
			{
				b.m_enable_sent = false;
				call(b, "OnDisable");
			}
			if (callbacks && c.m_awoken) call(c, "OnDestroy");
			c.m_destroyed = true;
			if (c is MonoBehaviour mb) Scheduler.forget(mb);
			c.m_game_object?.m_components.Remove(c);
		}

		// Live scene objects of the type (GameObjects or components) on active objects.
		internal static List<Object> find_objects(Type type)
		{
			var list = new List<Object>();
			bool components = typeof(Component).IsAssignableFrom(type) || type.IsAssignableFrom(typeof(Component));
			foreach (GameObject go in ms_objects)
			{
				if (go.m_destroyed || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) list.Add(go);
				if (components)
					foreach (Component c in go.m_components)
						if (!c.m_destroyed && type.IsInstanceOfType(c)) list.Add(c);
			}
			return list;
		}

		static readonly Dictionary<string, Type> ms_types = new Dictionary<string, Type>();
		static int ms_assembly_count;

		// A component class by its simple name across the loaded assemblies that build on this one.
		internal static Type find_type(string name)
		{
			Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
			if (ms_types.TryGetValue(name, out Type found) && (found != null || assemblies.Length == ms_assembly_count)) return found;
			ms_assembly_count = assemblies.Length;
			Assembly engine = typeof(Object).Assembly;
			foreach (Assembly a in assemblies)
			{
				if (a != engine && !Array.Exists(a.GetReferencedAssemblies(), r => r.Name == engine.GetName().Name)) continue;
				Type[] types;
				try { types = a.GetTypes(); }
				catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type t in types)
					if (t != null && t.Name == name && typeof(Component).IsAssignableFrom(t)) found = t;
			}
			return ms_types[name] = found;
		}

		static readonly Dictionary<(Type, string), MethodInfo[]> ms_methods = new Dictionary<(Type, string), MethodInfo[]>();

		// The methods of that name on the type and its bases, any access level, the most derived first.
		internal static MethodInfo[] methods(Type type, string name)
		{
			if (ms_methods.TryGetValue((type, name), out MethodInfo[] found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsAbstract && !m.ContainsGenericParameters) list.Add(m);
			return ms_methods[(type, name)] = list.ToArray();
		}

		// A method to call with no argument (preferred) or with one argument that accepts `value`.
		internal static MethodInfo pick(Type type, string name, object value, bool has_value)
		{
			MethodInfo[] all = methods(type, name);
			foreach (MethodInfo m in all)
				if (m.GetParameters().Length == 0 && !has_value) return m;
			foreach (MethodInfo m in all)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1 && has_value && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) return m;
			}
			foreach (MethodInfo m in all)
				if (m.GetParameters().Length == 0) return m;
			return null;
		}

		static readonly Dictionary<(Type, string), MethodInfo> ms_calls = new Dictionary<(Type, string), MethodInfo>();

		// Calls a Unity message by name if the component has it; a returned IEnumerator runs as a coroutine.
		internal static bool call(Component c, string name)
		{
			if (!ms_calls.TryGetValue((c.GetType(), name), out MethodInfo m))
				ms_calls[(c.GetType(), name)] = m = pick(c.GetType(), name, null, false);
			return m != null && run(c, m, null);
		}

		internal static bool send_message(Component c, string name, object value, bool has_value)
		{
			MethodInfo m = pick(c.GetType(), name, value, has_value);
			return m != null && run(c, m, m.GetParameters().Length == 1 ? new[] { value } : null);
		}

		static bool run(Component c, MethodInfo m, object[] args)
		{
			object result = invoke(c, m, args);
			if (result is IEnumerator routine && c is MonoBehaviour mb) Scheduler.start(mb, routine);
			return true;
		}

		internal static object invoke(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (Exception e) { Debug.LogException(e); }
			return null;
		}

		internal static void record(Exception e)
		{
			exceptions.Add(e);
			if (exceptions.Count > 100) exceptions.RemoveAt(0);
		}
	}
}
