// Stand-in for TubeRenderer (a Unity plug-in that draws a tube along points): only the members that 010 calls,
// written from its caller (PieChartControlScript). The component keeps a MeshFilter and a MeshRenderer on its
// GameObject and rebuilds the tube mesh as soon as a setting changes (the caller reads the mesh bounds right
// after setting points and radiuses): one ring of edgeCount sides around each point, with that point's radius,
// square to the path; Smooth normals point away from the path; CapMode.Begin closes the first ring with a disc;
// invertMesh turns every face (and normal) inwards.
using UnityEngine;

public class TubeRenderer : MonoBehaviour
{
	public enum CapMode { None, Begin }

	public enum NormalMode { Smooth }

	private Vector3[] mPoints;
	private float[] mRadiuses;
	private int mEdgeCount = 12;
	private CapMode mCaps;
	private NormalMode mNormalMode;
	private bool mInvertMesh;

	public Vector3[] points { get { return mPoints; } set { mPoints = value; Rebuild(); } }

	public float[] radiuses { get { return mRadiuses; } set { mRadiuses = value; Rebuild(); } }

	public int edgeCount { get { return mEdgeCount; } set { mEdgeCount = value; Rebuild(); } }

	public CapMode caps { get { return mCaps; } set { mCaps = value; Rebuild(); } }

	public NormalMode normalMode { get { return mNormalMode; } set { mNormalMode = value; Rebuild(); } }

	public bool invertMesh { get { return mInvertMesh; } set { mInvertMesh = value; Rebuild(); } }

	/// <summary>Marks the tube mesh as one that changes often.</summary>
	public void MarkDynamic()
	{
		EnsureMesh().MarkDynamic();
	}

	private void Awake()
	{
		EnsureMesh();
	}

	private Mesh EnsureMesh()
	{
		var filter = GetComponent<MeshFilter>();
		if (filter == null)
			filter = gameObject.AddComponent<MeshFilter>();
		if (GetComponent<MeshRenderer>() == null)
			gameObject.AddComponent<MeshRenderer>();
		// Assigned through .mesh, so the filter owns it and reading .mesh later gives this same mesh.
		if (filter.sharedMesh == null)
			filter.mesh = new Mesh { name = "Tube" };
		return filter.sharedMesh;
	}

	private void Rebuild()
	{
		var mesh = EnsureMesh();
		mesh.Clear();
		if (mPoints == null || mPoints.Length < 2 || mRadiuses == null || mRadiuses.Length == 0 || mEdgeCount < 3)
			return;

		int count = mPoints.Length, ringSize = mEdgeCount + 1;
		bool cap = mCaps == CapMode.Begin;
		int total = count * ringSize + (cap ? ringSize + 1 : 0);
		var vertices = new Vector3[total];
		var normals = new Vector3[total];
		var uv = new Vector2[total];
		var triangles = new System.Collections.Generic.List<int>();
		float facing = mInvertMesh ? -1f : 1f;

		Vector3 side = Vector3.zero, firstTangent = Vector3.zero;
		for (int i = 0; i < count; i++)
		{
			var tangent = (mPoints[System.Math.Min(i + 1, count - 1)] - mPoints[System.Math.Max(i - 1, 0)]).normalized;
			if (i == 0)
			{
				firstTangent = tangent;
				var reference = Mathf.Abs(tangent.y) < 0.99f ? Vector3.up : Vector3.right;
				side = Vector3.Cross(reference, tangent).normalized;
			}
			else
			{
				// The side direction is carried along the path so the rings do not twist.
				side = (side - tangent * Vector3.Dot(side, tangent)).normalized;
			}
			var up = Vector3.Cross(tangent, side);
			float radius = mRadiuses[System.Math.Min(i, mRadiuses.Length - 1)];
			for (int j = 0; j < ringSize; j++)
			{
				float angle = 2f * Mathf.PI * j / mEdgeCount;
				var outward = side * Mathf.Cos(angle) + up * Mathf.Sin(angle);
				int k = i * ringSize + j;
				vertices[k] = mPoints[i] + outward * radius;
				normals[k] = outward * facing;
				uv[k] = new Vector2(j / (float)mEdgeCount, i / (float)(count - 1));
			}
		}

		for (int i = 0; i + 1 < count; i++)
		{
			for (int j = 0; j < mEdgeCount; j++)
			{
				int a = i * ringSize + j, b = a + 1, c = a + ringSize, d = c + 1;
				AddTriangle(triangles, a, b, c);
				AddTriangle(triangles, b, d, c);
			}
		}

		if (cap)
		{
			int center = count * ringSize + ringSize;
			vertices[center] = mPoints[0];
			normals[center] = -firstTangent * facing;
			uv[center] = new Vector2(0.5f, 0.5f);
			for (int j = 0; j < ringSize; j++)
			{
				int k = count * ringSize + j;
				vertices[k] = vertices[j];
				normals[k] = normals[center];
				float angle = 2f * Mathf.PI * j / mEdgeCount;
				uv[k] = new Vector2(0.5f + 0.5f * Mathf.Cos(angle), 0.5f + 0.5f * Mathf.Sin(angle));
			}
			for (int j = 0; j < mEdgeCount; j++)
				AddTriangle(triangles, center, count * ringSize + j + 1, count * ringSize + j);
		}

		mesh.vertices = vertices;
		mesh.normals = normals;
		mesh.uv = uv;
		mesh.triangles = triangles.ToArray();
		mesh.RecalculateBounds();
	}

	private void AddTriangle(System.Collections.Generic.List<int> triangles, int a, int b, int c)
	{
		triangles.Add(a);
		triangles.Add(mInvertMesh ? c : b);
		triangles.Add(mInvertMesh ? b : c);
	}
}
