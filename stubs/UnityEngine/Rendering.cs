// Stand-in for Unity's rendering types: renderers, meshes, materials, shaders and textures keep their values; nothing is drawn.
// A renderer is visible while it is enabled, its object active and its bounds overlap the view of an enabled camera; the
// frame loop sends OnBecameVisible/OnBecameInvisible to its object when that changes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7 }

	public class Renderer : Component
	{
		Material m_shared_material;
		Material m_material;

		internal bool m_was_visible;

		public bool enabled { get; set; } = true;
		public bool isVisible { get { return seen_by(FindObjectsOfType(typeof(Camera))); } }

		// Enabled, on an active object, and its bounds overlap the view (viewport and near to far plane) of one of the
		// enabled cameras.
		internal bool seen_by(Object[] cameras)
		{
			if (!enabled || gameObject == null || !gameObject.activeInHierarchy) return false;
			Bounds b = bounds;
			foreach (Camera c in cameras)
			{
				if (!c.enabled) continue;
				Vector3 lo = c.WorldToViewportPoint(b.min), hi = c.WorldToViewportPoint(b.max);
				if (Math.Min(lo.x, hi.x) <= 1f && Math.Max(lo.x, hi.x) >= 0f && Math.Min(lo.y, hi.y) <= 1f && Math.Max(lo.y, hi.y) >= 0f
					&& Math.Min(lo.z, hi.z) <= c.farClipPlane && Math.Max(lo.z, hi.z) >= c.nearClipPlane)
					return true;
			}
			return false;
		}

		public Material sharedMaterial
		{
			get { return m_shared_material; }
			set { m_shared_material = value; m_material = null; }
		}

		// This renderer's own copy of the shared material, made on first access (a clone makes its own).
		public Material material
		{
			get
			{
				if (m_material == null || !ReferenceEquals(m_material.m_owner, this))
				{
					m_material = m_shared_material != null ? new Material(m_shared_material) : new Material((Shader)null);
					m_material.name = (m_shared_material != null ? m_shared_material.name : "Default-Material") + " (Instance)";
					m_material.m_owner = this;
					m_shared_material = m_material;
				}
				return m_material;
			}
			set { m_shared_material = value; m_material = value; if (value != null) value.m_owner = this; }
		}

		public Material[] sharedMaterials
		{
			get { return m_shared_material != null ? new[] { m_shared_material } : new Material[0]; }
			set { sharedMaterial = value != null && value.Length > 0 ? value[0] : null; }
		}
		public Material[] materials { get { return new[] { material }; } }

		// World box of the mesh's vertices, or of a unit quad when there is no mesh.
		public Bounds bounds
		{
			get
			{
				MeshFilter f = GetComponent<MeshFilter>();
				Mesh m = f != null ? f.sharedMesh : null;
				if (m == null || m.vertices.Length == 0)
					return Collider.WorldBox(transform, Vector3.zero, new Vector3(1f, 1f, 0f));
				Vector3 s = transform.lossyScale, p = transform.position;
				Quaternion r = transform.rotation;
				Vector3 lo = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), hi = -lo;
				foreach (Vector3 v in m.vertices)
				{
					Vector3 w = p + r * Vector3.Scale(v, s);
					lo = new Vector3(Math.Min(lo.x, w.x), Math.Min(lo.y, w.y), Math.Min(lo.z, w.z));
					hi = new Vector3(Math.Max(hi.x, w.x), Math.Max(hi.y, w.y), Math.Max(hi.z, w.z));
				}
				return new Bounds((lo + hi) * 0.5f, hi - lo);
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
		public Mesh mesh
		{
			get { if (sharedMesh == null) sharedMesh = new Mesh(); return sharedMesh; }
			set { sharedMesh = value; }
		}
	}

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Color[] colors { get; set; } = new Color[0];
	}

	// Colours, textures and offsets by property name; "_Color" is color and "_MainTex" is mainTexture.
	public class Material : Object
	{
		readonly Dictionary<string, Color> m_colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> m_offsets = new Dictionary<string, Vector2>();
		internal object m_owner;

		public Material(Shader shader) { this.shader = shader; }
		Material() { } // the blank placeholder that a typed Resources.Load of a material with no file gives
		public Material(Material source)
		{
			shader = source.shader;
			renderQueue = source.renderQueue;
			name = source.name;
			foreach (var kv in source.m_colors) m_colors[kv.Key] = kv.Value;
			foreach (var kv in source.m_textures) m_textures[kv.Key] = kv.Value;
			foreach (var kv in source.m_offsets) m_offsets[kv.Key] = kv.Value;
		}

		public Shader shader { get; set; }
		public int renderQueue { get; set; } = 3000;

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }

		public Color GetColor(string property) { Color c; return m_colors.TryGetValue(property, out c) ? c : Color.white; }
		public void SetColor(string property, Color c) { m_colors[property] = c; }
		public Texture GetTexture(string property) { Texture t; return m_textures.TryGetValue(property, out t) ? t : null; }
		public void SetTexture(string property, Texture t) { m_textures[property] = t; }
		public Vector2 GetTextureOffset(string property) { Vector2 v; return m_offsets.TryGetValue(property, out v) ? v : Vector2.zero; }
		public void SetTextureOffset(string property, Vector2 offset) { m_offsets[property] = offset; }
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> ms_shaders = new Dictionary<string, Shader>();

		// Any name is found: the same Shader object each time.
		public static Shader Find(string name)
		{
			Shader s;
			if (!ms_shaders.TryGetValue(name, out s) || s == null)
			{
				s = new Shader();
				s.name = name;
				ms_shaders[name] = s;
			}
			return s;
		}
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	// Keeps the image bytes it loads; LoadImage reads the size from a PNG or JPEG header.
	public class Texture2D : Texture
	{
		byte[] m_bytes;

		public Texture2D() : this(2, 2) { }
		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			this.format = format;
		}

		public TextureFormat format { get; private set; }

		public bool LoadImage(byte[] data)
		{
			m_bytes = data;
			if (data == null) return false;
			if (data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				width = BigEndian(data, 16);
				height = BigEndian(data, 20);
				return true;
			}
			if (data.Length >= 4 && data[0] == 0xFF && data[1] == 0xD8)
			{
				for (int i = 2; i + 9 < data.Length;)
				{
					if (data[i] != 0xFF) { i++; continue; }
					byte marker = data[i + 1];
					if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
					{
						height = (data[i + 5] << 8) | data[i + 6];
						width = (data[i + 7] << 8) | data[i + 8];
						return true;
					}
					i += 2 + ((data[i + 2] << 8) | data[i + 3]);
				}
			}
			return false;
		}

		static int BigEndian(byte[] d, int i) { return (d[i] << 24) | (d[i + 1] << 16) | (d[i + 2] << 8) | d[i + 3]; }

		public byte[] EncodeToPNG() { return m_bytes != null ? (byte[])m_bytes.Clone() : new byte[0]; }
	}

	public class RenderTexture : Texture
	{
		public RenderTexture() : this(256, 256, 0) { }
		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
			this.depth = depth;
		}

		public int depth { get; set; }
	}
}
