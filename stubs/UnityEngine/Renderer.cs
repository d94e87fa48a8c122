// Stand-in of the Unity engine API (members called by the front end only; no renderer).
// Renderers keep their materials and report world-space bounds from their geometry (mesh, text,
// line points); nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MeshFilter : Component
	{
		Mesh mMesh;

		public Mesh sharedMesh
		{
			get { return mMesh; }
			set { mMesh = value; }
		}

		// As in Unity: the first access gives this filter its own copy of a shared mesh (or a new
		// empty mesh); later accesses return that copy.
		public Mesh mesh
		{
			get
			{
				if (mMesh == null)
				{
					mMesh = new Mesh();
					mMesh.instanceOwner = this;
				}
				else if (mMesh.instanceOwner != this)
				{
					mMesh = mMesh.Copy();
					mMesh.instanceOwner = this;
				}
				return mMesh;
			}
			set
			{
				mMesh = value;
				if (value != null && value.instanceOwner == null) value.instanceOwner = this;
			}
		}
	}

	public class Renderer : Component
	{
		Material[] mMaterials = new Material[0];
		bool mEnabled = true;

		public bool enabled
		{
			get { return mEnabled; }
			set { mEnabled = value; }
		}

		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public bool receiveShadows { get; set; } = true;
		public bool castShadows { get; set; } = true;
		/// <summary>
		/// In Unity, isVisible means some camera sees the renderer. Here it is only the enabled
		/// flag combined with whether the object is active in the hierarchy.
		/// </summary>
		public bool isVisible { get { return mEnabled && gameObject.activeInHierarchy; } }

		public Material sharedMaterial
		{
			get { return mMaterials.Length > 0 ? mMaterials[0] : null; }
			set
			{
				if (mMaterials.Length == 0) mMaterials = new Material[1];
				else mMaterials = (Material[])mMaterials.Clone();
				mMaterials[0] = value;
			}
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])mMaterials.Clone(); }
			set { mMaterials = value == null ? new Material[0] : (Material[])value.Clone(); }
		}

		// As in Unity: the first access copies a shared material into one that only this renderer
		// uses, so changing it does not change other renderers.
		public Material material
		{
			get
			{
				if (mMaterials.Length == 0) mMaterials = new Material[1];
				return Instance(0);
			}
			set
			{
				sharedMaterial = value;
				if (value != null && value.instanceOwner == null) value.instanceOwner = this;
			}
		}

		public Material[] materials
		{
			get
			{
				var result = new Material[mMaterials.Length];
				for (int i = 0; i < result.Length; i++) result[i] = Instance(i);
				return result;
			}
			set
			{
				sharedMaterials = value;
				foreach (var m in mMaterials)
					if (m != null && m.instanceOwner == null) m.instanceOwner = this;
			}
		}

		Material Instance(int index)
		{
			Material shared = mMaterials[index];
			if (shared != null && shared.instanceOwner == this) return shared;
			var m = new Material(shared ?? Material.Default);
			m.name = (shared ?? Material.Default).name + " (Instance)";
			m.instanceOwner = this;
			mMaterials = (Material[])mMaterials.Clone();
			mMaterials[index] = m;
			return m;
		}

		// World-space axis-aligned box around what the renderer shows; a renderer with no
		// geometry gives an empty box at its position.
		public Bounds bounds
		{
			get
			{
				Bounds local;
				if (!LocalBounds(out local)) return new Bounds(transform.position, Vector3.zero);
				return WorldBounds(transform.localToWorldMatrix, local);
			}
		}

		internal virtual bool LocalBounds(out Bounds local)
		{
			local = default(Bounds);
			return false;
		}

		// The axis-aligned box that holds the eight corners of a box moved by the matrix.
		internal static Bounds WorldBounds(Matrix4x4 m, Bounds local)
		{
			Vector3 c = m.MultiplyPoint3x4(local.center);
			Vector3 e = local.extents;
			Vector3 ax = m.MultiplyVector(new Vector3(e.x, 0, 0));
			Vector3 ay = m.MultiplyVector(new Vector3(0, e.y, 0));
			Vector3 az = m.MultiplyVector(new Vector3(0, 0, e.z));
			var ext = new Vector3(
				Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x),
				Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y),
				Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
			return new Bounds(c, ext * 2f);
		}
	}

	// Shows the MeshFilter's mesh, or the TextMesh's text, of its GameObject.
	public class MeshRenderer : Renderer
	{
		internal override bool LocalBounds(out Bounds local)
		{
			var text = GetComponent<TextMesh>();
			if (text != null)
			{
				local = text.LocalBounds();
				return true;
			}
			var filter = GetComponent<MeshFilter>();
			if (filter != null && filter.sharedMesh != null)
			{
				local = filter.sharedMesh.bounds;
				return true;
			}
			local = default(Bounds);
			return false;
		}
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh { get; set; }
		public Transform[] bones { get; set; } = new Transform[0];
		public Transform rootBone { get; set; }

		internal override bool LocalBounds(out Bounds local)
		{
			local = sharedMesh != null ? sharedMesh.bounds : default(Bounds);
			return sharedMesh != null;
		}
	}

	public class LineRenderer : Renderer
	{
		Vector3[] mPositions = new Vector3[2];

		public bool useWorldSpace { get; set; } = true;
		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;
		public Color startColor { get; set; } = Color.white;
		public Color endColor { get; set; } = Color.white;

		public int positionCount
		{
			get { return mPositions.Length; }
			set
			{
				var p = new Vector3[Math.Max(0, value)];
				Array.Copy(mPositions, p, Math.Min(p.Length, mPositions.Length));
				mPositions = p;
			}
		}

		public int numPositions { get { return positionCount; } set { positionCount = value; } }

		public void SetVertexCount(int count) { positionCount = count; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		public void SetPosition(int index, Vector3 position)
		{
			var p = (Vector3[])mPositions.Clone();
			p[index] = position;
			mPositions = p;
		}
		public Vector3 GetPosition(int index) { return mPositions[index]; }
		public void SetPositions(Vector3[] positions) { mPositions = (Vector3[])positions.Clone(); }

		internal override bool LocalBounds(out Bounds local)
		{
			local = default(Bounds);
			if (mPositions.Length == 0) return false;
			Matrix4x4 toLocal = useWorldSpace ? transform.worldToLocalMatrix : Matrix4x4.identity;
			Vector3 first = toLocal.MultiplyPoint3x4(mPositions[0]);
			local = new Bounds(first, Vector3.zero);
			foreach (var p in mPositions) local.Encapsulate(toLocal.MultiplyPoint3x4(p));
			local.Expand(Mathf.Max(startWidth, endWidth));
			return true;
		}
	}

	public class TrailRenderer : Renderer
	{
		public float time { get; set; } = 5f;
		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;
		public bool autodestruct { get; set; }
		public void Clear() { }
	}

	// Keeps the emitter settings; no particles are simulated.
	public class ParticleSystem : Component
	{
		bool mPlaying = true;

		public float emissionRate { get; set; } = 10f;
		public Color startColor { get; set; } = Color.white;
		public float startSize { get; set; } = 1f;
		public float startSpeed { get; set; } = 5f;
		public float startLifetime { get; set; } = 5f;
		public float duration { get; set; } = 5f;
		public bool loop { get; set; } = true;
		public bool isPlaying { get { return mPlaying; } }
		public bool isStopped { get { return !mPlaying; } }
		/// <summary>
		/// This is always 0, since Emit and playback create no particles.
		/// </summary>
		public int particleCount { get { return 0; } }

		public void Play() { mPlaying = true; }
		/// <summary>
		/// withChildren is ignored: child systems are not started or stopped, unlike in Unity.
		/// </summary>
		public void Play(bool withChildren) { mPlaying = true; }
		public void Stop() { mPlaying = false; }
		public void Stop(bool withChildren) { mPlaying = false; }
		/// <summary>
		/// Pause is the same as Stop here, so isStopped turns true. In Unity, a paused system
		/// reports isPaused and not isStopped.
		/// </summary>
		public void Pause() { mPlaying = false; }
		public void Clear() { }
		public void Emit(int count) { }
	}
}
