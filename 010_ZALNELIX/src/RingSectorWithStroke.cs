/*
 * Builds a procedural ring-sector solid around local Y (a slice of an annulus between two radii
 * and two angles, extruded upward) together with a coarser collider mesh, and reports clicks on
 * that collider. Awake creates or reuses the mesh, renderer, material and collider, registers the
 * click handler with InputMaster and deactivates the object. Recreate rebuilds both meshes only
 * while the object is active; otherwise it sets a dirty flag that the Enabled setter acts on at
 * the next activation. The stroke is carried in UVs: u tracks position around the cross-section
 * and v tracks position along the arc, with 0.3 and 0.7 marking one stroke width from an edge.
 */
using UnityEngine;
using System.Collections.Generic;
using evvoLin.Platform.Entity;
using System;
using Color = UnityEngine.Color;

public class RingSectorWithStroke : MonoBehaviour
{
	/// <summary>
	/// One side of a closed cross-section outline, as two indices into that outline; each sweep
	/// step turns every edge into a quad between two consecutive frames.
	/// </summary>
	private struct Edge
	{
		public int	mIndex0;
		public int 	mIndex1;
	}

	/// <summary>
	/// Sweep state in Recreate: the current frame angle is still inside the start stroke band,
	/// between the bands, or past the stop stroke band.
	/// </summary>
	private enum LocationOverStroke
	{
		BeforeFistStrokeBorder,
		BetweenStrokeBorders,
		AfterSecondStrokeBorder
	}

	/// <summary>
	/// Inner and outer radii are mBaseRadius plus mInnerOffset and mOuterOffset; the defaults give
	/// 9.5 and 11.
	/// </summary>
	public float mBaseRadius = 10f;
	public float mInnerOffset = -0.5f;
	public float mOuterOffset = 1f;
	/// <summary>
	/// Degrees about local Y. A start above stop wraps, so 330 to 60 becomes -30 to 60, a 90°
	/// sector.
	/// </summary>
	public float mStartAngle = 330f;
	public float mStopAngle = 60f;
	public float mHeight = 3f;
	/// <summary>
	/// Used both as a distance in the cross-section and, divided by the mid radius, as an angle at
	/// the sector ends.
	/// </summary>
	public float mStrokeWidth = 0.5f;
	/// <summary>
	/// Largest angular step between visual frames; mColliderAngle plays the same role for the
	/// collider.
	/// </summary>
	public float mFaceAngle = 5f;
	public float mColliderAngle = 20f;

	/// <summary>
	/// Set when Recreate is called while inactive; the Enabled setter then rebuilds on activation.
	/// </summary>
	private bool mIsDurty = false;
	private bool mHighlited = false;

	public bool Highlited {
		get { return mHighlited; }
		// Recolours at once, so this needs Awake to have created mMaterial.
		set { 
			mHighlited = value; 
			Colorize();
		}
	}

	public bool Enabled {
		get { return gameObject.activeSelf; }
		set { 
			// Activation must come before the rebuild because Recreate returns early while the
			// object is inactive.
			gameObject.SetActive(value);
			if (value && mIsDurty)
			{
				Recreate();	
			}
		}	
	}

	public InquisitionHelpZoneName mName;
	public Action<string> mClick;

	private Mesh 			mMeshFilterMesh;
	private Mesh 			mColliderMesh;
	private MeshCollider 	mCollider;
	private Material 		mMaterial;

	void Awake()
	{
		var mf = gameObject.GetComponent<MeshFilter>();
		if (mf == null)
		{
			mf = gameObject.AddComponent<MeshFilter>();
		}
		// The mesh objects are created once here and only refilled by Recreate, so renderer and
		// collider keep the same references.
		mMeshFilterMesh = mf.sharedMesh = new Mesh { name = "SectorWithStrokeMesh" };

		if (gameObject.GetComponent<MeshRenderer>() == null)
		{
			var mr = gameObject.AddComponent<MeshRenderer>();
			// Only a newly added renderer gets a fresh material with this shader; an existing
			// renderer's material is kept.
			mMaterial = new Material(Shader.Find("Custom/StrokedOpacity"));
			mr.material = mMaterial;
		}
		else
		{
			mMaterial = gameObject.GetComponent<MeshRenderer>().material;
		}

		// Moves this material one step later in the render queue than it was.
		mMaterial.renderQueue = mMaterial.renderQueue + 1;
		Colorize();

		mCollider = gameObject.GetComponent<MeshCollider>();
		if (mCollider == null)
		{
			mCollider = gameObject.AddComponent<MeshCollider>();
		}
		mColliderMesh = mCollider.sharedMesh = new Mesh { name = "SectorWithStrokeColliderMesh" };

		// Handlers are keyed by the collider, and Destroy unregisters with the same key. The
		// object then starts inactive, so a Recreate before the first activation only marks it
		// dirty.
		InputMaster.Instance.AddPointClickEventHandler(mCollider, OnClick);
		Enabled = false;
	}

	private void OnDestroy()
	{
		Destroy();
	}

	private void Destroy()
	{
		// Unregistering is skipped when no InputMaster instance exists.
		if (InputMaster.Instance != null)
		{
			InputMaster.Instance.RemovePointClickHandler(mCollider);
		}
	}

	public void Recreate()
	{
		if (!Enabled)
		{
			mIsDurty = true;
			return;
		}

		var innerRadius = mBaseRadius + mInnerOffset;
		var outerRadius = mBaseRadius + mOuterOffset;
		var startAngle = mStartAngle;
		var stopAngle = mStopAngle;
		while (startAngle > stopAngle)
		{
			startAngle -= 360f;
		}
		// Splits the span evenly into steps no larger than mFaceAngle; the defaults give
		// ceil(90/5) = 18 faces of 5°.
		var faceCount = Mathf.CeilToInt((stopAngle - startAngle) / mFaceAngle);
		var frameAngle = (stopAngle - startAngle) / faceCount;
		// Stroke width turned into degrees at the mid radius: with the defaults, 0.5 / 10.25 rad ≈
		// 2.8°.
		var deltaStrokeAngle = mStrokeWidth / ((outerRadius + innerRadius) * 0.5f) * Mathf.Rad2Deg;

		// End-cap grid of 4 rows by height (0, stroke, height-stroke, height) times 4 columns by
		// radius; vertex i*4+j is row i, column j.
		var contourPoints = new Vector3[]{
			new Vector3(0, 0, innerRadius), 						new Vector3(0, 0, innerRadius + mStrokeWidth), 					new Vector3(0, 0, outerRadius - mStrokeWidth), 					new Vector3(0, 0, outerRadius), 
			new Vector3(0, mStrokeWidth, innerRadius), 				new Vector3(0, mStrokeWidth, innerRadius + mStrokeWidth), 		new Vector3(0, mStrokeWidth, outerRadius - mStrokeWidth), 		new Vector3(0, mStrokeWidth, outerRadius), 
			new Vector3(0, mHeight - mStrokeWidth, innerRadius), 	new Vector3(0, mHeight - mStrokeWidth, innerRadius + mStrokeWidth), 		new Vector3(0, mHeight - mStrokeWidth, outerRadius - mStrokeWidth), 		new Vector3(0, mHeight - mStrokeWidth, outerRadius), 
			new Vector3(0, mHeight, innerRadius), 					new Vector3(0, mHeight, innerRadius + mStrokeWidth), 			new Vector3(0, mHeight, outerRadius - mStrokeWidth), 			new Vector3(0, mHeight, outerRadius)
		};

		// Cap UVs on the same 4x4 layout, with 0.3 and 0.7 on the stroke lines in both directions.
		var basePoints = new Vector2[]{
			new Vector2(0f, 0f), 	new Vector2(0.3f, 0f), 	new Vector2(0.7f, 0f), 	new Vector2(1f, 0f), 
			new Vector2(0f, 0.3f), 	new Vector2(0.3f, 0.3f), 	new Vector2(0.7f, 0.3f), 	new Vector2(1f, 0.3f), 
			new Vector2(0f, 0.7f), 	new Vector2(0.3f, 0.7f), 	new Vector2(0.7f, 0.7f), 	new Vector2(1f, 0.7f), 
			new Vector2(0f, 1f), 	new Vector2(0.3f, 1f), 	new Vector2(0.7f, 1f), 	new Vector2(1f, 1f)
		};

		// Closed cross-section outline of 12 points: bottom from inner to outer, up the outer
		// side, across the top back to inner, then down the inner side.
		var framePoints = new Vector3[]{
			new Vector3(0, 0, innerRadius), 						new Vector3(0, 0, innerRadius + mStrokeWidth), 					new Vector3(0, 0, outerRadius - mStrokeWidth), 					new Vector3(0, 0, outerRadius), 
			new Vector3(0, mStrokeWidth, outerRadius), 				new Vector3(0, mHeight - mStrokeWidth, outerRadius), 							new Vector3(0, mHeight, outerRadius), 								new Vector3(0, mHeight, outerRadius - mStrokeWidth), 
			new Vector3(0, mHeight, innerRadius + mStrokeWidth), 	new Vector3(0, mHeight, innerRadius), 							new Vector3(0, mHeight - mStrokeWidth, innerRadius), 		new Vector3(0, mStrokeWidth, innerRadius)
		};

		// u for each outline point is 0 or 1 at corners and 0.3 or 0.7 one stroke width from a
		// corner, so stroke bands lie below 0.3 and above 0.7.
		var frameUvs = new float[]{
			0f, 0.3f, 0.7f, 1f, 
			0.7f, 0.3f, 0f, 0.3f,
			0.7f, 1f, 0.7f, 0.3f
		};

		var frameEdges = new Edge[framePoints.Length];
		for (int i = 0; i < framePoints.Length; i++)
		{
			// Wraps the last point back to the first, so the swept surface is closed.
			frameEdges[i] = new Edge { mIndex0 = i, mIndex1 = (i + 1) % framePoints.Length };
		}

		var frameTransforms = new List<Matrix4x4>();
		var strokeMasks = new List<float>();

		// Places frames every frameAngle, plus one extra frame exactly at each stroke border. It
		// assigns the along-arc mask v as 0 before, 0.3 at the first border, 0.5 between, 0.7 at
		// the second border and 1 after. With the defaults, 5° passes 2.8°, adding frames at 2.8°
		// and 5°, and 90° passes 87.2°, adding frames at 87.2° and 90°, for 21 frames in all.
		var strokeLocation = LocationOverStroke.BeforeFistStrokeBorder;
		for (int i = 0; i < faceCount + 1; i++)
		{
			var currAngle = frameAngle * i;
			switch (strokeLocation)
			{
			case LocationOverStroke.BeforeFistStrokeBorder:
				if (currAngle > deltaStrokeAngle)
				{
					frameTransforms.Add(Matrix4x4.TRS(Vector3.zero, Quaternion.AngleAxis(startAngle + deltaStrokeAngle, Vector3.up), Vector3.one));
					strokeMasks.Add(0.3f);
					frameTransforms.Add(Matrix4x4.TRS(Vector3.zero, Quaternion.AngleAxis(startAngle + currAngle, Vector3.up), Vector3.one));
					strokeMasks.Add(0.5f);
					strokeLocation = LocationOverStroke.BetweenStrokeBorders;
				}
				else
				{
					frameTransforms.Add(Matrix4x4.TRS(Vector3.zero, Quaternion.AngleAxis(startAngle + currAngle, Vector3.up), Vector3.one));
					strokeMasks.Add(0f);
				}
				break;

			case LocationOverStroke.BetweenStrokeBorders:
				if (currAngle > stopAngle - startAngle - deltaStrokeAngle)
				{
					frameTransforms.Add(Matrix4x4.TRS(Vector3.zero, Quaternion.AngleAxis(stopAngle - deltaStrokeAngle, Vector3.up), Vector3.one));
					strokeMasks.Add(0.7f);
					frameTransforms.Add(Matrix4x4.TRS(Vector3.zero, Quaternion.AngleAxis(startAngle + currAngle, Vector3.up), Vector3.one));
					strokeMasks.Add(1f);
					strokeLocation = LocationOverStroke.AfterSecondStrokeBorder;
				}
				else
				{
					frameTransforms.Add(Matrix4x4.TRS(Vector3.zero, Quaternion.AngleAxis(startAngle + currAngle, Vector3.up), Vector3.one));
					strokeMasks.Add(0.5f);
				}
				break;

			case LocationOverStroke.AfterSecondStrokeBorder:
				frameTransforms.Add(Matrix4x4.TRS(Vector3.zero, Quaternion.AngleAxis(startAngle + currAngle, Vector3.up), Vector3.one));
				strokeMasks.Add(1f);
				break;
			}
		}

		// The two 16-point caps take the first 32 vertices, and swept frames start at
		// vertexSectionBase. Indices cover one quad per edge per frame gap plus 9 per cap; the
		// defaults give (20*12+18)*6 = 1548.
		var meshPoints = new Vector3[frameTransforms.Count * framePoints.Length + contourPoints.Length * 2];
		var meshUvs = new Vector2[frameTransforms.Count * framePoints.Length + contourPoints.Length * 2];
		var meshTriangles = new int[ ((frameTransforms.Count - 1) * frameEdges.Length + 18) * 6];

		var vertexSectionBase = contourPoints.Length * 2;

		int prevSectionBase = 0;
		int currSectionBase = vertexSectionBase;
		int indicesIndex = 0;
		for (int i = 0; i < frameTransforms.Count; i++)
		{
			for (int j = 0; j < framePoints.Length; j++)
			{
				// The matrices hold only a rotation; angle 0 lies on +Z.
				meshPoints[currSectionBase + j] = frameTransforms[i].MultiplyVector(framePoints[j]);
				meshUvs[currSectionBase + j] = new Vector2(frameUvs[j], strokeMasks[i]);
			}

			// Each outline edge becomes two triangles between the previous and current frames;
			// this index order sets which way the faces point, and swapping two indices flips
			// them.
			if (i != 0)
			{
				foreach (var edge in frameEdges)
				{
					meshTriangles[indicesIndex] = prevSectionBase + edge.mIndex0;	
					meshTriangles[indicesIndex + 1] = currSectionBase + edge.mIndex1;	
					meshTriangles[indicesIndex + 2] = prevSectionBase + edge.mIndex1;
					meshTriangles[indicesIndex + 3] = prevSectionBase + edge.mIndex0;	
					meshTriangles[indicesIndex + 4] = currSectionBase + edge.mIndex0;	
					meshTriangles[indicesIndex + 5] = currSectionBase + edge.mIndex1;	
					indicesIndex += 6;
				}
			}
			prevSectionBase = currSectionBase;
			currSectionBase += framePoints.Length;
		}

		currSectionBase = 0;
		// Cap vertices duplicate frame positions so they can carry grid UVs instead of the outline
		// u and mask v.
		for (int i = 0; i < contourPoints.Length; i++)
		{
			meshPoints[currSectionBase + i] = frameTransforms[0].MultiplyVector(contourPoints[i]);
			meshUvs[currSectionBase + i] = basePoints[i];
		}
		// 3x3 cells of the start cap, with corners written in the opposite order to the stop cap
		// because the two caps face opposite ways.
		for (int i = 0; i < 3; i++)
		{
			for (int j = 0; j < 3; j++)
			{
				meshTriangles[indicesIndex] = currSectionBase + i * 4 + j;	
				meshTriangles[indicesIndex + 2] = currSectionBase + (i + 1) * 4 + j;	
				meshTriangles[indicesIndex + 1] = currSectionBase + (i + 1) * 4 + (j + 1);
				meshTriangles[indicesIndex + 3] = currSectionBase + i * 4 + j;	
				meshTriangles[indicesIndex + 5] = currSectionBase + (i + 1) * 4 + (j + 1);	
				meshTriangles[indicesIndex + 4] = currSectionBase + i * 4 + (j + 1);	
				indicesIndex += 6;
			}
		}
		currSectionBase += contourPoints.Length;

		for (int i = 0; i < contourPoints.Length; i++)
		{
			// The stop cap sits on the last frame, which is always the one at startAngle plus the
			// full span.
			meshPoints[currSectionBase + i] = frameTransforms[frameTransforms.Count - 1].MultiplyVector(contourPoints[i]);
			meshUvs[currSectionBase + i] = basePoints[i];
		}
		for (int i = 0; i < 3; i++)
		{
			for (int j = 0; j < 3; j++)
			{
				meshTriangles[indicesIndex] = currSectionBase + i * 4 + j;	
				meshTriangles[indicesIndex + 1] = currSectionBase + (i + 1) * 4 + j;	
				meshTriangles[indicesIndex + 2] = currSectionBase + (i + 1) * 4 + (j + 1);
				meshTriangles[indicesIndex + 3] = currSectionBase + i * 4 + j;	
				meshTriangles[indicesIndex + 4] = currSectionBase + (i + 1) * 4 + (j + 1);	
				meshTriangles[indicesIndex + 5] = currSectionBase + i * 4 + (j + 1);	
				indicesIndex += 6;
			}
		}

		// Clear drops the old triangles, so a vertex array shorter than before is not rejected for
		// out-of-range indices; triangles are set after vertices for the same reason.
		mMeshFilterMesh.Clear();
		mMeshFilterMesh.name = "SectorWithStrokeMesh";
		mMeshFilterMesh.vertices = meshPoints;
		mMeshFilterMesh.uv = meshUvs;
		mMeshFilterMesh.triangles = meshTriangles;

		// COLLIDER
		var framePoints2 = new Vector3[]{
			new Vector3(0, 0, innerRadius), 						new Vector3(0, 0, outerRadius / Mathf.Cos(mColliderAngle * 0.5f * Mathf.Deg2Rad)), 							new Vector3(0, mHeight, outerRadius / Mathf.Cos(mColliderAngle * 0.5f * Mathf.Deg2Rad)), 								new Vector3(0, mHeight, innerRadius)
		};

		// The collider outline's outer edge is pushed to outerRadius/cos(mColliderAngle/2), e.g.
		// 11/cos 10° ≈ 11.17, so flat faces no wider than mColliderAngle still reach the outer
		// radius at their middle.
		var frame2Edges = new Edge[framePoints2.Length];
		for (int i = 0; i < framePoints2.Length; i++)
		{
			frame2Edges[i] = new Edge { mIndex0 = i, mIndex1 = (i + 1) % framePoints2.Length };
		}

		// Coarser collider steps: the defaults give ceil(90/20) = 5 faces of 18°, which is six
		// frames.
		faceCount = Mathf.CeilToInt((stopAngle - startAngle) / mColliderAngle);
		frameAngle = (stopAngle - startAngle) / faceCount;

		var frame2Transforms = new Matrix4x4[faceCount + 1];
		for (int i = 0; i < frame2Transforms.Length; i++)
		{
			var currAngle = frameAngle * i;
			frame2Transforms[i] = Matrix4x4.TRS(Vector3.zero, Quaternion.AngleAxis(startAngle + currAngle, Vector3.up), Vector3.one);
		}

		meshPoints = new Vector3[frame2Transforms.Length * framePoints2.Length];
		meshTriangles = new int[ ((frame2Transforms.Length - 1) * frame2Edges.Length + 4) * 6];

		prevSectionBase = 0;
		currSectionBase = 0;
		indicesIndex = 0;
		for (int i = 0; i < frame2Transforms.Length; i++)
		{
			for (int j = 0; j < framePoints2.Length; j++)
			{
				meshPoints[currSectionBase + j] = frame2Transforms[i].MultiplyVector(framePoints2[j]);
			}

			if (i != 0)
			{
				foreach (var edge in frame2Edges)
				{
					meshTriangles[indicesIndex] = prevSectionBase + edge.mIndex0;	
					meshTriangles[indicesIndex + 1] = currSectionBase + edge.mIndex1;	
					meshTriangles[indicesIndex + 2] = prevSectionBase + edge.mIndex1;
					meshTriangles[indicesIndex + 3] = prevSectionBase + edge.mIndex0;	
					meshTriangles[indicesIndex + 4] = currSectionBase + edge.mIndex0;	
					meshTriangles[indicesIndex + 5] = currSectionBase + edge.mIndex1;	
					indicesIndex += 6;
				}
			}
			prevSectionBase = currSectionBase;
			currSectionBase += framePoints2.Length;
		}

		// Closes the ends with one quad each, over the first frame's four vertices and the last
		// frame's four, wound in opposite directions.
		meshTriangles[indicesIndex] = 0;	
		meshTriangles[indicesIndex + 1] = 1;	
		meshTriangles[indicesIndex + 2] = 3;
		meshTriangles[indicesIndex + 3] = 1;	
		meshTriangles[indicesIndex + 5] = 3;	
		meshTriangles[indicesIndex + 4] = 2;	
		indicesIndex += 6;
		meshTriangles[indicesIndex] = meshPoints.Length - 4;	
		meshTriangles[indicesIndex + 2] = meshPoints.Length - 3;	
		meshTriangles[indicesIndex + 1] = meshPoints.Length - 1;
		meshTriangles[indicesIndex + 3] = meshPoints.Length - 3;	
		meshTriangles[indicesIndex + 4] = meshPoints.Length - 1;	
		meshTriangles[indicesIndex + 5] = meshPoints.Length - 2;	
		indicesIndex += 6;

		// COLLIDER
		mCollider.enabled = false;

		// The collider stays disabled from here until the new vertices and triangles are both set.
		mColliderMesh.Clear ();
		mColliderMesh.name = "SectorWithStrokeColliderMesh";
		mColliderMesh.vertices = meshPoints;
		mColliderMesh.triangles = meshTriangles;
		mCollider.enabled = true;

		// Marks the build as current, so the next activation does not rebuild again.
		mIsDurty = false;
	}

	/// <summary>
	/// Forwards a click on this collider as the string form of mName; with no listener the click is
	/// ignored.
	/// </summary>
	private void OnClick(Collider col, InputMaster.PointerClickArgs args)
	{
		if (mClick != null)
		{
			mClick(mName.ToString());
		}
	}

	/// <summary>
	/// Both states use a fill alpha of 103/255 (about 0.4) and an opaque stroke; highlighting
	/// switches fill and stroke to the same hue, (0, 1, 228/255).
	/// </summary>
	private void Colorize()
	{
		if (mHighlited)
		{
			mMaterial.SetColor("_ColorFill", new Color(0, 1, 228f / 255, 103f / 255));
			mMaterial.SetColor("_ColorStroke", new Color(0, 1, 228f / 255, 1));
		}
		else
		{
			mMaterial.SetColor("_ColorFill", new Color(45f / 255, 154f / 255, 182f / 255, 103f / 255));
			mMaterial.SetColor("_ColorStroke", new Color(80f / 255, 238f / 255, 1, 1));
		}
	}
	
}
