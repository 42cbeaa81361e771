// Stand-in for UnityEngine.GameObject: components (a Transform always first), tag, layer, SetActive, AddComponent,
// GetComponent(s) by type and by class name, Find by name or path, FindWithTag, SendMessage and BroadcastMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_active_self = true, m_in_scene, m_keep_on_load;
		Transform m_transform;
		string m_tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { Engine.register_tree(this); }

		// An object outside the scene (a prefab asset, or a copy still being built).
		internal GameObject(string name, bool detached)
		{
			this.name = name;
			m_transform = new Transform();
			m_transform.m_game_object = this;
			m_components.Add(m_transform);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_transform; } }
		/// <summary>
		/// Any string is accepted here and null becomes "Untagged", unlike Unity, which throws for
		/// a tag missing from the project's tag list.
		/// </summary>
		public string tag { get { return m_tag; } set { m_tag = value ?? "Untagged"; } }
		public int layer { get; set; }
		/// <summary>
		/// An undefined tag just compares unequal here, while Unity also logs an error for it.
		/// </summary>
		public bool CompareTag(string tag) { return m_tag == tag; }

		public bool activeSelf { get { return m_active_self; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_transform; t != null; t = t.m_parent)
					if (!t.m_game_object.m_active_self) return false;
				return true;
			}
		}
		public void SetActive(bool value)
		{
			if (m_active_self == value) return;
			m_active_self = value;
			Engine.update_active(this);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public ConstantForce constantForce { get { return GetComponent<ConstantForce>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform)) return m_transform;
			// Only the first type a RequireComponent names is added here, while Unity also adds
			// its second and third types.
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_game_object = this;
			m_components.Add(c);
			if (m_in_scene && activeInHierarchy) Engine.activate(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_components)
				if (c is T t && !c.m_destroyed) return t;
			return default(T);
		}
		public Component GetComponent(Type type)
		{
			if (type == null) return null;
			foreach (Component c in m_components)
				if (type.IsInstanceOfType(c) && !c.m_destroyed) return c;
			return null;
		}
		public Component GetComponent(string type) { return GetComponent(Engine.find_type(type)); }
		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>(false);
			return all.Length > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			collect(this, includeInactive, list);
			return list.ToArray();
		}
		static void collect<T>(GameObject go, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.m_components)
				if (c is T t && !c.m_destroyed) list.Add(t);
			foreach (Transform child in go.m_transform.m_children) collect(child.m_game_object, includeInactive, list);
		}

		public static GameObject Find(string name)
		{
			if (name == null) return null;
			bool rooted = name.StartsWith("/");
			string path = rooted ? name.Substring(1) : name;
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			foreach (GameObject go in Engine.ms_objects)
			{
				if (go.name != first || !go.activeInHierarchy || (rooted && go.m_transform.m_parent != null)) continue;
				if (slash < 0) return go;
				Transform t = go.m_transform.Find(path.Substring(slash + 1));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		/// <summary>
		/// An undefined tag just finds nothing here, unlike Unity, which throws for a tag missing
		/// from the tag list.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.ms_objects)
				if (go.m_tag == tag && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var list = new List<GameObject>();
			foreach (GameObject go in Engine.ms_objects)
				if (go.m_tag == tag && go.activeInHierarchy) list.Add(go);
			return list.ToArray();
		}

		// Calls the method on every component that has it (messages reach active objects only, as in Unity).
		public void SendMessage(string methodName) { send(methodName, null, false, SendMessageOptions.RequireReceiver, false); }
		public void SendMessage(string methodName, object value) { send(methodName, value, true, SendMessageOptions.RequireReceiver, false); }
		public void SendMessage(string methodName, SendMessageOptions options) { send(methodName, null, false, options, false); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { send(methodName, value, true, options, false); }
		public void BroadcastMessage(string methodName) { send(methodName, null, false, SendMessageOptions.RequireReceiver, true); }
		public void BroadcastMessage(string methodName, object value) { send(methodName, value, true, SendMessageOptions.RequireReceiver, true); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { send(methodName, null, false, options, true); }

		void send(string method, object value, bool has_value, SendMessageOptions options, bool children)
		{
			bool received = false;
			var targets = new List<GameObject> { this };
			if (children) foreach (Transform t in GetComponentsInChildren<Transform>(false)) if (t.m_game_object != this) targets.Add(t.m_game_object);
			foreach (GameObject go in targets)
			{
				if (!go.activeInHierarchy || go.m_destroyed) continue;
				foreach (Component c in go.m_components.ToArray())
					if (!c.m_destroyed && Engine.send_message(c, method, value, has_value)) received = true;
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}
	}
}
