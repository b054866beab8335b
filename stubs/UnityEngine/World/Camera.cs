// Stand-in for the Unity engine (UnityEngine): cameras keep their settings and do the screen/world math; nothing is drawn.
using System;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public int cullingMask = -1;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public float depth;
		public RenderTexture targetTexture;
		[SerializeField] float m_Aspect;

		[Obsolete("Property fov has been deprecated. Use Camera.fieldOfView instead.")]
		public float fov { get { return fieldOfView; } set { fieldOfView = value; } }

		/// <summary>Width over height: the screen's (or target texture's) unless set.</summary>
		public float aspect
		{
			get { return m_Aspect > 0f ? m_Aspect : pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f; }
			set { m_Aspect = value; }
		}
		public void ResetAspect() { m_Aspect = 0f; }

		/// <summary>
		/// Here this is always the full width of the screen or target texture (pixelHeight
		/// likewise), while Unity scales both by the camera's viewport rect, so they agree only
		/// when that rect covers the whole view.
		/// </summary>
		public int pixelWidth => targetTexture != null ? targetTexture.width : Screen.width;
		public int pixelHeight => targetTexture != null ? targetTexture.height : Screen.height;

		/// <summary>The first enabled camera tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in Object.FindObjectsOfType<Camera>())
					if (c.enabled && c.CompareTag("MainCamera")) return c;
				return null;
			}
		}

		/// <summary>Drawing is not rebuilt: rendering into a target texture only clears it to the background colour.</summary>
		public void Render()
		{
			if (targetTexture != null && (clearFlags == CameraClearFlags.SolidColor || clearFlags == CameraClearFlags.Skybox))
				targetTexture.m_Cleared = backgroundColor;
		}

		// Viewport (0..1) to a camera-local point at the given distance along the view axis.
		Vector3 ViewportToLocal(float vx, float vy, float distance)
		{
			float nx = vx * 2f - 1f, ny = vy * 2f - 1f;
			if (orthographic)
				return new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, distance);
			float t = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector3(nx * t * aspect * distance, ny * t * distance, distance);
		}

		public Ray ViewportPointToRay(Vector3 position)
		{
			Transform tr = transform;
			Vector3 near = ViewportToLocal(position.x, position.y, nearClipPlane);
			Vector3 dir = orthographic ? Vector3.forward : near;
			return new Ray(tr.position + tr.rotation * near, tr.rotation * dir);
		}

		public Ray ScreenPointToRay(Vector3 position) =>
			ViewportPointToRay(new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z));

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Transform tr = transform;
			return tr.position + tr.rotation * ViewportToLocal(position.x, position.y, position.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Transform tr = transform;
			Vector3 local = Quaternion.Inverse(tr.rotation) * (position - tr.position);
			float z = local.z;
			float nx, ny;
			if (orthographic)
			{
				nx = local.x / (orthographicSize * aspect);
				ny = local.y / orthographicSize;
			}
			else
			{
				float t = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
				nx = local.x / (z * t * aspect);
				ny = local.y / (z * t);
			}
			return new Vector3((nx + 1f) * 0.5f, (ny + 1f) * 0.5f, z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
		}
	}
}
