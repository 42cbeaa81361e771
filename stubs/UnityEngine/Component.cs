// Stand-in for UnityEngine.Component and Behaviour: the owning GameObject, its component accessors and lookups, and
// Behaviour.enabled (OnEnable/OnDisable on change).
using System;

namespace UnityEngine
{
	/// <summary>
	/// Unlike a Unity component, which always belongs to a GameObject, one here may have none; its
	/// accessors and lookups then give null, default or empty results, and setting tag throws.
	/// </summary>
	public class Component : Object
	{
		internal GameObject m_game_object;
		internal bool m_awoken, m_started, m_enable_sent;

		internal override string read_name() { return m_game_object != null ? m_game_object.name : base.read_name(); }
		internal override void write_name(string value) { if (m_game_object != null) m_game_object.name = value; else base.write_name(value); }

		public GameObject gameObject { get { return m_game_object; } }
		public Transform transform { get { return m_game_object?.transform; } }
		public string tag { get { return m_game_object?.tag; } set { m_game_object.tag = value; } }
		public bool CompareTag(string tag) { return m_game_object != null && m_game_object.tag == tag; }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public ConstantForce constantForce { get { return GetComponent<ConstantForce>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public T GetComponent<T>() { return m_game_object != null ? m_game_object.GetComponent<T>() : default(T); }
		public Component GetComponent(Type type) { return m_game_object?.GetComponent(type); }
		public Component GetComponent(string type) { return m_game_object?.GetComponent(type); }
		public T GetComponentInChildren<T>() { return m_game_object != null ? m_game_object.GetComponentInChildren<T>() : default(T); }
		public T[] GetComponentsInChildren<T>() { return m_game_object != null ? m_game_object.GetComponentsInChildren<T>() : new T[0]; }
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set { if (m_enabled == value) return; m_enabled = value; Engine.update_enabled(this); }
		}
	}
}
