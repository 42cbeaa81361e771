// Stand-in for UnityEngine.Transform: local position/rotation/scale, world values through the parent chain (TRS math),
// the ordered children, Find by path, Translate/Rotate/RotateAround in self space as Unity's defaults.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Vector3 m_local_position;
		internal Quaternion m_local_rotation = Quaternion.identity;
		internal Vector3 m_local_scale = Vector3.one;
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();

		public Vector3 localPosition { get { return m_local_position; } set { m_local_position = value; } }
		public Quaternion localRotation { get { return m_local_rotation; } set { m_local_rotation = value; } }
		public Vector3 localScale { get { return m_local_scale; } set { m_local_scale = value; } }
		public Vector3 localEulerAngles
		{
			get { return m_local_rotation.eulerAngles; }
			set { m_local_rotation = Quaternion.Euler(value); }
		}

		public Vector3 position
		{
			get { return m_parent == null ? m_local_position : m_parent.TransformPoint(m_local_position); }
			set { m_local_position = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return m_parent == null ? m_local_rotation : m_parent.rotation * m_local_rotation; }
			set { m_local_rotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		/// <summary>
		/// The stub multiplies scales per axis and ignores rotation, unlike Unity. For example, a
		/// parent with scale (2,1,1) and a child turned 90 degrees about z give (2,1,1) here. Unity
		/// gives about (1,2,1) for the same pair.
		/// </summary>
		public Vector3 lossyScale
		{
			get { return m_parent == null ? m_local_scale : Vector3.Scale(m_parent.lossyScale, m_local_scale); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = m_local_rotation * Vector3.Scale(m_local_scale, p) + m_local_position;
			return m_parent == null ? local : m_parent.TransformPoint(local);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = (m_parent == null ? p : m_parent.InverseTransformPoint(p)) - m_local_position;
			local = Quaternion.Inverse(m_local_rotation) * local;
			return new Vector3(div(local.x, m_local_scale.x), div(local.y, m_local_scale.y), div(local.z, m_local_scale.z));
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		static float div(float a, float b) { return b == 0f ? 0f : a / b; }

		// Setting the parent keeps the world position, rotation and scale, as Unity's `parent =` does.
		public Transform parent
		{
			get { return m_parent; }
			set
			{
				if (value == m_parent) return;
				for (Transform t = value; t != null; t = t.m_parent) if (t == this) return;
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				parent_raw(value);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				m_local_scale = new Vector3(div(s.x, ps.x), div(s.y, ps.y), div(s.z, ps.z));
			}
		}

		internal void parent_raw(Transform value)
		{
			bool was_active = m_game_object.activeInHierarchy;
			if (m_parent != null) m_parent.m_children.Remove(this);
			m_parent = value;
			if (value != null) value.m_children.Add(this);
			if (was_active != m_game_object.activeInHierarchy) Engine.update_active(m_game_object);
		}

		public Transform root { get { Transform t = this; while (t.m_parent != null) t = t.m_parent; return t; } }
		public int childCount { get { return m_children.Count; } }
		public Transform GetChild(int index) { return m_children[index]; }
		public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }

		// Finds a child by name or by a path of names such as "jet_pack/smoke_trail" (inactive children too).
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform next = null;
				foreach (Transform c in t.m_children)
					if (c.name == part && !c.m_destroyed) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }

		public void Translate(Vector3 translation) { position += TransformDirection(translation); }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 eulerAngles) { m_local_rotation = m_local_rotation * Quaternion.Euler(eulerAngles); }
		public void Rotate(Vector3 axis, float angle) { m_local_rotation = m_local_rotation * Quaternion.AngleAxis(angle, axis); }
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}
}
