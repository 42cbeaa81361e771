// Stand-in for UnityEngine.Object: names, instance ids, Unity's destroyed-equals-null rule, Instantiate (clones the
// object tree with its components and serialized field values), Destroy, DontDestroyOnLoad and FindObject(s)OfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Object carries a name and a counter-assigned id, and its == and bool treat a destroyed
	/// object as null. Instantiate hands off to Cloner, which rebuilds the tree, maps each source
	/// object to its copy, then copies component fields with references redirected through that map
	/// before registering the root.
	/// </summary>
	public class Object
	{
		static int ms_next_id;
		internal static int next_id() { return ++ms_next_id; }
		internal int m_id = next_id();
		internal bool m_destroyed;
		string m_name = "";

		public string name { get { return read_name(); } set { write_name(value); } }
		internal virtual string read_name() { return m_name; }
		internal virtual void write_name(string value) { m_name = value ?? ""; }

		public int GetInstanceID() { return m_id; }
		internal Object copy() { return (Object)MemberwiseClone(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && !alive(this)); }
		public override int GetHashCode() { return m_id; }

		static bool alive(Object o) { return !ReferenceEquals(o, null) && !o.m_destroyed; }
		public static implicit operator bool(Object o) { return alive(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool la = alive(a), lb = alive(b);
			if (!la || !lb) return la == lb;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		// Destroy takes effect at the end of the frame; DestroyImmediate at once.
		public static void Destroy(Object obj) { Engine.queue_destroy(obj); }
		public static void DestroyObject(Object obj) { Engine.queue_destroy(obj); }
		public static void DestroyImmediate(Object obj) { if (alive(obj)) Engine.destroy_now(obj, true); }

		/// <summary>
		/// Called on a child, this marks the whole root hierarchy, whereas Unity warns that it only
		/// works for root objects and does nothing.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.m_keep_on_load = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Engine.find_objects(type)) return o;
			return null;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = Engine.find_objects(type);
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Object[])result;
		}

		public static Object Instantiate(Object original)
		{
			return Cloner.instantiate(original, false, default(Vector3), default(Quaternion));
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.instantiate(original, true, position, rotation);
		}
	}

	// Copies an object tree as Unity's Instantiate does: every GameObject and component, the public (serialized) fields of
	// scripts and all fields of engine components, with references into the copied tree pointing at their copies.
	static class Cloner
	{
		internal static Object instantiate(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				// MemberwiseClone is shallow, so reference fields such as a Material's property
				// dictionaries stay shared with the original, whereas Unity's clone of an asset
				// has its own data.
				Object copy = original.copy();
				copy.m_id = Object.next_id();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject root = copy_tree(source, null, map);
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform)) copy_fields(c, (Component)pair.Value, map);
			root.name = source.name + "(Clone)";
			Transform t = root.transform;
			if (place) { t.localPosition = position; t.localRotation = rotation; }
			else { t.localPosition = source.transform.position; t.localRotation = source.transform.rotation; }
			Engine.register_tree(root);
			return map[original];
		}

		static GameObject copy_tree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name, true);
			go.tag = src.tag;
			go.layer = src.layer;
			go.m_active_self = src.m_active_self;
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.m_components)
			{
				if (c is Transform || c.m_destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.m_game_object = go;
				go.m_components.Add(copy);
				map[c] = copy;
			}
			Transform t = go.transform, st = src.transform;
			t.m_local_position = st.m_local_position;
			t.m_local_rotation = st.m_local_rotation;
			t.m_local_scale = st.m_local_scale;
			if (parent != null) t.parent_raw(parent);
			foreach (Transform child in st.m_children.ToArray()) copy_tree(child.gameObject, t, map);
			return go;
		}

		static readonly Dictionary<Type, FieldInfo[]> ms_fields = new Dictionary<Type, FieldInfo[]>();

		static FieldInfo[] fields_of(Type type)
		{
			if (ms_fields.TryGetValue(type, out FieldInfo[] cached)) return cached;
			var list = new List<FieldInfo>();
			for (Type t = type; t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				if (engine && (t == typeof(Behaviour) || t == typeof(MonoBehaviour))) continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					// Script fields are copied only when public, so private SerializeField fields
					// are not carried over and public NonSerialized ones are, both unlike Unity.
					if (engine || (f.IsPublic && serializable(f.FieldType))) list.Add(f);
				}
			}
			return ms_fields[type] = list.ToArray();
		}

		static bool serializable(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return serializable(t.GetGenericArguments()[0]);
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t);
		}

		static void copy_fields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			if (src is Behaviour b) ((Behaviour)dst).m_enabled = b.m_enabled;
			foreach (FieldInfo f in fields_of(src.GetType())) f.SetValue(dst, remap(f.GetValue(src), map));
		}

		static object remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
			if (value is Array a)
			{
				Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(remap(a.GetValue(i), map), i);
				return na;
			}
			if (value is IList l && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList nl = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in l) nl.Add(remap(item, map));
				return nl;
			}
			return value;
		}
	}
}
