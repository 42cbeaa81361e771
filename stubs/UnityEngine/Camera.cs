// Stand-in for Unity's Camera: settings kept, real viewport/screen/world conversions from the camera's transform; nothing is rendered.
using System;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		Matrix4x4? m_projection;

		// The first enabled camera of an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (Object o in FindObjectsOfType(typeof(Camera)))
				{
					Camera c = o as Camera;
					if (c != null && c.enabled && c.gameObject.activeInHierarchy && c.CompareTag("MainCamera"))
						return c;
				}
				return null;
			}
		}

		/// <summary>
		/// A new camera is orthographic in this stub, unlike Unity, where a new camera starts in
		/// perspective mode.
		/// </summary>
		public bool orthographic { get; set; } = true;
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float depth { get; set; }
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
		public int cullingMask { get; set; } = -1;
		public RenderTexture targetTexture { get; set; }

		public Rect pixelRect
		{
			get
			{
				float w = targetTexture != null ? targetTexture.width : Screen.width;
				float h = targetTexture != null ? targetTexture.height : Screen.height;
				return new Rect(rect.x * w, rect.y * h, rect.width * w, rect.height * h);
			}
		}
		public float pixelWidth { get { return pixelRect.width; } }
		public float pixelHeight { get { return pixelRect.height; } }
		public float aspect { get { return pixelHeight > 0f ? pixelWidth / pixelHeight : 1f; } }

		public Matrix4x4 projectionMatrix
		{
			get
			{
				if (m_projection.HasValue) return m_projection.Value;
				float s = orthographicSize;
				// A perspective camera also gets this orthographic matrix here, unlike Unity,
				// whose default projection follows fieldOfView when orthographic is off.
				return Matrix4x4.Ortho(-s * aspect, s * aspect, -s, s, nearClipPlane, farClipPlane);
			}
			set { m_projection = value; }
		}
		public void ResetProjectionMatrix() { m_projection = null; }

		// Half the perspective view's height in world units at distance z.
		float HalfHeight(float z)
		{
			return z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
		}

		// Orthographic views go through the projection matrix (a script may set one whose origin is the view's corner).
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 local;
			if (orthographic)
			{
				Matrix4x4 p = projectionMatrix;
				local = new Vector3((2f * v.x - 1f - p.m03) / p.m00, (2f * v.y - 1f - p.m13) / p.m11, v.z);
			}
			else
			{
				float hh = HalfHeight(v.z);
				local = new Vector3((v.x - 0.5f) * 2f * hh * aspect, (v.y - 0.5f) * 2f * hh, v.z);
			}
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToViewportPoint(Vector3 w)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			if (orthographic)
			{
				Matrix4x4 p = projectionMatrix;
				return new Vector3((p.m00 * local.x + p.m03 + 1f) / 2f, (p.m11 * local.y + p.m13 + 1f) / 2f, local.z);
			}
			float hh = HalfHeight(local.z);
			return new Vector3(local.x / (2f * hh * aspect) + 0.5f, local.y / (2f * hh) + 0.5f, local.z);
		}

		public Vector3 ViewportToScreenPoint(Vector3 v)
		{
			Rect r = pixelRect;
			return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 s)
		{
			Rect r = pixelRect;
			return new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewportPoint(s)); }
		public Vector3 WorldToScreenPoint(Vector3 w) { return ViewportToScreenPoint(WorldToViewportPoint(w)); }

		// From the near plane under the screen point, along the camera's forward (orthographic) or through the point.
		public Ray ScreenPointToRay(Vector3 s)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane));
			Vector3 dir = orthographic ? transform.rotation * Vector3.forward : near - transform.position;
			return new Ray(near, dir);
		}

		// Copies the settings and the transform's position and rotation.
		public void CopyFrom(Camera other)
		{
			orthographic = other.orthographic;
			orthographicSize = other.orthographicSize;
			fieldOfView = other.fieldOfView;
			nearClipPlane = other.nearClipPlane;
			farClipPlane = other.farClipPlane;
			depth = other.depth;
			rect = other.rect;
			clearFlags = other.clearFlags;
			backgroundColor = other.backgroundColor;
			cullingMask = other.cullingMask;
			targetTexture = other.targetTexture;
			m_projection = other.m_projection;
			// The object's layer is not copied here, unlike Unity's CopyFrom, which also gives
			// this camera's object the other camera's layer.
			transform.position = other.transform.position;
			transform.rotation = other.transform.rotation;
		}

		/// <summary>
		/// Draws nothing here, unlike Unity, which renders the camera's view once.
		/// </summary>
		public void Render() { }
	}
}
