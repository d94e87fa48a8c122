// Stand-in of the Unity engine API (members called by the front end only; no renderer).
// RectTransform keeps its anchors, pivot and size; rect follows sizeDelta (anchors are not resolved against a parent).
namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
		/// <summary>
		/// Unlike Unity, where offsetMin and offsetMax are worked out from the anchors, sizeDelta
		/// and anchoredPosition, here they are plain values that neither follow nor change the size
		/// or position.
		/// </summary>
		public Vector2 offsetMin { get; set; }
		public Vector2 offsetMax { get; set; }
		public Vector2 anchoredPosition
		{
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
		public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
		public Rect rect
		{
			get { Vector2 s = sizeDelta; return new Rect(-pivot.x * s.x, -pivot.y * s.y, s.x, s.y); }
		}

		public enum Axis { Horizontal = 0, Vertical = 1 }
		public enum Edge { Left = 0, Right = 1, Top = 2, Bottom = 3 }

		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			Vector2 s = sizeDelta;
			s[(int)axis] = size;
			sizeDelta = s;
		}
		public void GetWorldCorners(Vector3[] corners)
		{
			Rect r = rect;
			corners[0] = TransformPoint(new Vector3(r.xMin, r.yMin, 0f));
			corners[1] = TransformPoint(new Vector3(r.xMin, r.yMax, 0f));
			corners[2] = TransformPoint(new Vector3(r.xMax, r.yMax, 0f));
			corners[3] = TransformPoint(new Vector3(r.xMax, r.yMin, 0f));
		}

		internal override void OnCopied(Transform o)
		{
			RectTransform r = o as RectTransform;
			if (r == null) return;
			anchorMin = r.anchorMin; anchorMax = r.anchorMax; pivot = r.pivot; sizeDelta = r.sizeDelta;
			offsetMin = r.offsetMin; offsetMax = r.offsetMax;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		/// <summary>
		/// The scene name, build index and loaded flag are fixed here, unlike Unity, which reports
		/// them for the scene actually open.
		/// </summary>
		public string name { get { return "Main"; } }
		public int buildIndex { get { return 0; } }
		public bool isLoaded { get { return true; } }
		public GameObject[] GetRootGameObjects() { return UnityEngine.Internal.Player.RootObjects(); }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() { return new Scene(); }
		public static int sceneCount { get { return 1; } }
	}
}
