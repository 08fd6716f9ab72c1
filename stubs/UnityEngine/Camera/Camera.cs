// Stand-in for Unity's UnityEngine.Camera and CameraClearFlags: a camera's settings and its projection
// between world, viewport and screen points (orthographic, or perspective with a 60 degree vertical
// view). Camera.main is the first enabled camera whose object is tagged "MainCamera". Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags
	{
		Skybox = 1,
		SolidColor = 2,
		Depth = 3,
		Nothing = 4,
	}

	public sealed class Camera : Behaviour
	{
		static readonly List<Camera> s_enabled = new List<Camera>();

		private const float FieldOfView = 60f;

		private bool m_Orthographic;
		private float m_OrthographicSize = 5f;
		private float m_NearClipPlane = 0.3f;
		private float m_FarClipPlane = 1000f;
		private float m_Aspect = -1f;
		private Rect m_Rect = new Rect(0f, 0f, 1f, 1f);
		private Color m_BackgroundColor = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0.019607844f);
		private CameraClearFlags m_ClearFlags = CameraClearFlags.Skybox;
		private RenderTexture m_TargetTexture;

		/// <summary>The first enabled camera tagged "MainCamera", or null.</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in s_enabled)
					if (c != null && c.gameObject.CompareTag("MainCamera"))
						return c;
				return null;
			}
		}

		public bool orthographic
		{
			get { return m_Orthographic; }
			set { m_Orthographic = value; }
		}

		/// <summary>Half the height of the view in world units (orthographic).</summary>
		public float orthographicSize
		{
			get { return m_OrthographicSize; }
			set { m_OrthographicSize = value; }
		}

		public float nearClipPlane
		{
			get { return m_NearClipPlane; }
			set { m_NearClipPlane = value; }
		}

		public float farClipPlane
		{
			get { return m_FarClipPlane; }
			set { m_FarClipPlane = value; }
		}

		/// <summary>Width over height: of the pixel rect unless set.</summary>
		public float aspect
		{
			get
			{
				if (m_Aspect > 0f)
					return m_Aspect;
				Rect p = pixelRect;
				return p.height > 0f ? p.width / p.height : 1f;
			}
			set { m_Aspect = value; }
		}

		/// <summary>Where on the screen (or target texture) the camera draws, from 0 to 1.</summary>
		public Rect rect
		{
			get { return m_Rect; }
			set { m_Rect = value; }
		}

		/// <summary>rect in pixels of the screen or the target texture.</summary>
		public Rect pixelRect
		{
			get
			{
				float w = m_TargetTexture != null ? m_TargetTexture.width : Screen.width;
				float h = m_TargetTexture != null ? m_TargetTexture.height : Screen.height;
				float x0 = Mathf.Clamp01(m_Rect.xMin), x1 = Mathf.Clamp01(m_Rect.xMax);
				float y0 = Mathf.Clamp01(m_Rect.yMin), y1 = Mathf.Clamp01(m_Rect.yMax);
				return new Rect(x0 * w, y0 * h, (x1 - x0) * w, (y1 - y0) * h);
			}
		}

		public Color backgroundColor
		{
			get { return m_BackgroundColor; }
			set { m_BackgroundColor = value; }
		}

		public CameraClearFlags clearFlags
		{
			get { return m_ClearFlags; }
			set { m_ClearFlags = value; }
		}

		public RenderTexture targetTexture
		{
			get { return m_TargetTexture; }
			set { m_TargetTexture = value; }
		}

		/// <summary>Nothing is drawn.</summary>
		public void RenderWithShader(Shader shader, string replacementTag)
		{
		}

		// ---- projection -------------------------------------------------------------------------

		/// <summary>Half the view's width and height at distance z in front of the camera.</summary>
		void HalfExtents(float z, out float halfW, out float halfH)
		{
			halfH = m_Orthographic ? m_OrthographicSize : z * (float)Math.Tan(FieldOfView * 0.5f * Mathf.Deg2Rad);
			halfW = halfH * aspect;
		}

		/// <summary>x, y from 0 to 1 across the view; z the distance in front of the camera.</summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Transform t = transform;
			Vector3 local = Quaternion.Inverse(t.rotation) * (position - t.position);
			HalfExtents(local.z, out float halfW, out float halfH);
			if (halfW == 0f || halfH == 0f)
				return new Vector3(0.5f, 0.5f, local.z);
			return new Vector3(local.x / halfW * 0.5f + 0.5f, local.y / halfH * 0.5f + 0.5f, local.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			HalfExtents(position.z, out float halfW, out float halfH);
			Vector3 local = new Vector3((position.x - 0.5f) * 2f * halfW, (position.y - 0.5f) * 2f * halfH, position.z);
			Transform t = transform;
			return t.position + t.rotation * local;
		}

		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			Rect p = pixelRect;
			return new Vector3(p.x + position.x * p.width, p.y + position.y * p.height, position.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect p = pixelRect;
			return new Vector3(p.width == 0f ? 0f : (position.x - p.x) / p.width, p.height == 0f ? 0f : (position.y - p.y) / p.height, position.z);
		}

		/// <summary>Screen pixels; z is the distance in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return ViewportToScreenPoint(WorldToViewportPoint(position));
		}

		/// <summary>The world point at screen pixel (x, y) and distance z in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(ScreenToViewportPoint(position));
		}

		/// <summary>The ray through a screen point: from the near plane, away from the camera.</summary>
		internal void ScreenPointToRay(Vector2 position, out Vector3 origin, out Vector3 direction)
		{
			origin = ScreenToWorldPoint(new Vector3(position.x, position.y, m_NearClipPlane));
			direction = m_Orthographic ? transform.rotation * Vector3.forward : (origin - transform.position).normalized;
		}

		// ---- registry ---------------------------------------------------------------------------

		internal override void CallOnEnable()
		{
			base.CallOnEnable();
			if (!s_enabled.Contains(this))
				s_enabled.Add(this);
		}

		internal override void CallOnDisable()
		{
			s_enabled.Remove(this);
			base.CallOnDisable();
		}

		internal override void CallOnDestroy()
		{
			s_enabled.Remove(this);
			base.CallOnDestroy();
		}
	}
}
