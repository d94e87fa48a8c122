// Stand-in of the Unity engine API (members called by the front end only; no renderer).
// Camera computes Unity's projections and screen/viewport/world conversions from its transform
// (position and rotation; it looks along +Z). Render() draws nothing: it counts, and leaves the
// target cleared to the background colour.
using System;

namespace UnityEngine
{
	public enum CameraClearFlags
	{
		Skybox = 1,
		SolidColor = 2,
		Depth = 3,
		Nothing = 4
	}

	public enum TransparencySortMode
	{
		Default = 0,
		Perspective = 1,
		Orthographic = 2
	}

	public class Camera : Behaviour
	{
		float? mAspect;
		Matrix4x4? mProjection;
		Rect mRect = new Rect(0f, 0f, 1f, 1f);

		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Color backgroundColor { get; set; } = new Color(0.192f, 0.302f, 0.475f, 0f);
		public RenderTexture targetTexture { get; set; }
		public TransparencySortMode transparencySortMode { get; set; }
		public bool useOcclusionCulling { get; set; } = true;
		public bool hdr { get; set; }

		// How many times Render() was called (nothing is drawn).
		public int renderCount { get; private set; }

		// The first enabled camera of an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (Camera c in Object.FindObjectsOfType(typeof(Camera)))
					if (c != null && c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera")
						return c;
				return null;
			}
		}

		public static Camera[] allCameras
		{
			get
			{
				var result = new System.Collections.Generic.List<Camera>();
				foreach (Camera c in Object.FindObjectsOfType(typeof(Camera)))
					if (c != null && c.enabled && c.gameObject.activeInHierarchy) result.Add(c);
				return result.ToArray();
			}
		}

		// Normalised viewport rectangle, clamped to 0..1 as in Unity.
		public Rect rect
		{
			get { return mRect; }
			set
			{
				float xMin = Mathf.Clamp01(value.xMin), yMin = Mathf.Clamp01(value.yMin);
				float xMax = Mathf.Clamp01(value.xMax), yMax = Mathf.Clamp01(value.yMax);
				mRect = Rect.MinMaxRect(xMin, yMin, Math.Max(xMin, xMax), Math.Max(yMin, yMax));
			}
		}

		float TargetWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
		float TargetHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }

		public Rect pixelRect
		{
			get { return new Rect(mRect.x * TargetWidth, mRect.y * TargetHeight, mRect.width * TargetWidth, mRect.height * TargetHeight); }
			set
			{
				float w = TargetWidth, h = TargetHeight;
				rect = new Rect(value.x / w, value.y / h, value.width / w, value.height / h);
			}
		}

		public int pixelWidth { get { return (int)pixelRect.width; } }
		public int pixelHeight { get { return (int)pixelRect.height; } }

		// Width over height of the pixel rectangle unless set.
		public float aspect
		{
			get
			{
				if (mAspect.HasValue) return mAspect.Value;
				Rect r = pixelRect;
				return r.height > 0 ? r.width / r.height : 1f;
			}
			set { mAspect = value; }
		}

		public void ResetAspect() { mAspect = null; }

		// Unity's GL-style projection, or the one set.
		public Matrix4x4 projectionMatrix
		{
			get
			{
				if (mProjection.HasValue) return mProjection.Value;
				if (orthographic)
				{
					float h = orthographicSize, w = orthographicSize * aspect;
					return Matrix4x4.Ortho(-w, w, -h, h, nearClipPlane, farClipPlane);
				}
				return Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane);
			}
			set { mProjection = value; }
		}

		public void ResetProjectionMatrix() { mProjection = null; }

		// From world space to camera space, where the camera looks down -Z (OpenGL convention).
		public Matrix4x4 worldToCameraMatrix
		{
			get { return Matrix4x4.Scale(new Vector3(1f, 1f, -1f)) * CameraToWorldRigid().inverse; }
		}

		public Matrix4x4 cameraToWorldMatrix { get { return worldToCameraMatrix.inverse; } }

		Matrix4x4 CameraToWorldRigid() { return Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one); }

		public void Render()
		{
			renderCount++;
			if (clearFlags == CameraClearFlags.SolidColor || clearFlags == CameraClearFlags.Skybox)
			{
				if (targetTexture != null) targetTexture.clearColor = backgroundColor;
				else RenderTexture.screenClearColor = backgroundColor;
			}
		}

		// Screen point: pixels from the bottom left; z is the distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			Rect r = pixelRect;
			return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 view = worldToCameraMatrix.MultiplyPoint3x4(position);
			Vector4 clip = projectionMatrix * new Vector4(view.x, view.y, view.z, 1f);
			float w = Math.Abs(clip.w) > 1e-12f ? clip.w : 1e-12f;
			return new Vector3((clip.x / w + 1f) * 0.5f, (clip.y / w + 1f) * 0.5f, -view.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 near, far;
			ViewLine(ScreenToNdc(position), out near, out far);
			// The point of the line whose distance in front of the camera is position.z.
			float dz = far.z - near.z;
			float t = Math.Abs(dz) > 1e-12f ? (-position.z - near.z) / dz : 0f;
			return cameraToWorldMatrix.MultiplyPoint3x4(near + (far - near) * t);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position) { return ScreenToWorldPoint(ViewportToScreenPoint(position)); }

		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z);
		}

		// A ray from the near plane through the screen point.
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 near, far;
			ViewLine(ScreenToNdc(position), out near, out far);
			Matrix4x4 toWorld = cameraToWorldMatrix;
			Vector3 origin = toWorld.MultiplyPoint3x4(near);
			return new Ray(origin, toWorld.MultiplyPoint3x4(far) - origin);
		}

		public Ray ViewportPointToRay(Vector3 position) { return ScreenPointToRay(ViewportToScreenPoint(position)); }

		Vector2 ScreenToNdc(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector2((position.x - r.x) / r.width * 2f - 1f, (position.y - r.y) / r.height * 2f - 1f);
		}

		// The points of the near and far planes (camera space) that project to the NDC point.
		void ViewLine(Vector2 ndc, out Vector3 near, out Vector3 far)
		{
			Matrix4x4 inv = projectionMatrix.inverse;
			near = Unproject(inv, new Vector4(ndc.x, ndc.y, -1f, 1f));
			far = Unproject(inv, new Vector4(ndc.x, ndc.y, 1f, 1f));
		}

		static Vector3 Unproject(Matrix4x4 inverseProjection, Vector4 ndc)
		{
			Vector4 v = inverseProjection * ndc;
			float w = Math.Abs(v.w) > 1e-12f ? v.w : 1e-12f;
			return new Vector3(v.x / w, v.y / w, v.z / w);
		}
	}
}
