/*
 * Draws a stacked area chart that can be zoomed and scrolled sideways, with an optional background
 * grid. SetData keeps per-index series values and grid levels, UpdateMeshes builds both meshes in
 * index units, and UpdateVisibleRange scales and offsets graphRoot so the chosen index range fills
 * windowGraph's unit width. Pointer drags and pinches, registered in Start, zoom and pan by
 * briefly parenting graphRoot under dragPoint; GraphBoundsFix then clamps the result to the data.
 * Update recomputes the visible index range whenever graphRoot's transform changes, and LateUpdate
 * passes that range to the materials as _Limits.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GraphBase : MonoBehaviour {
	#region Data
	// Graph
	public Vector2 graphLimits;
	/// <summary>
	/// One entry per stacked series; GraphMesh draws only as many series as the shorter of this
	/// array and the first point's value count.
	/// </summary>
	public GraphColor[] graphColor;
	public Color32 backLineColor;
	public Color32 backColor;
	public float lineWeight;
	public bool drawGrid;
	public bool drawLine;
	/// <summary>
	/// Grid levels; GridMesh draws lines at the interior values, and the last value sets
	/// graphRoot's vertical scale.
	/// </summary>
	protected List<float> valuesAxisY;
	/// <summary>
	/// One entry per x index, each holding one value per stacked series, drawn bottom to top in
	/// list order.
	/// </summary>
	protected List<KeyValuePair<DateTime, List<float>>> valuesAxisX;
	protected Transform textClickPoint;
	protected Vector3 lastGraphRootScale;
	protected Vector3 lastGraphRootPos;
	protected int beginIndex;
	protected int endIndex;
	/// <summary>
	/// Fractional visible index range that UpdateBounds derives from graphRoot; beginIndex and
	/// endIndex are its floor and ceiling.
	/// </summary>
	protected float beginIndexPrecise;
	protected float endIndexPrecise;
	/// <summary>
	/// beginIndexSys and endIndexSys hold the bounds requested by the last SetData or SetBounds
	/// call.
	/// </summary>
	protected int beginIndexSys;
	protected Mesh graphMesh;
	protected Mesh gridMesh;
	protected Material graphMat;
	protected Material gridMat;
	/// <summary>
	/// True when SetData received at least one non-null list.
	/// </summary>
	protected bool dataFromSys;
	protected int valueXOffset;
	public float zoomCoef = 1f;

	// Prefabs
	public MeshFilter graphMeshFilter;
	public MeshFilter gridMeshFilter;
	public Transform graphRoot;
	public Transform textPrefab;
	public Transform textBackPlate;
	public Transform windowAxisY;
	public Transform windowAxisX;
	public Transform windowGraph;
	public Transform windowLegend;
	/// <summary>
	/// Pivot for panning and zooming: graphRoot becomes its child for a moment, so moving or
	/// scaling dragPoint carries the graph with it.
	/// </summary>
	public Transform dragPoint;
	public Collider graphCollider;
	public Color fontColor = Color.white;
	public float fontSize = 1f;
	public float fontSizeClickPoint = 1f;
	public Vector3 textBackPlateOversize = Vector3.zero;
	public Vector3 textBackPlateOffset = Vector3.zero;
	public Vector3 ParentScale = Vector3.one;

	// Variables
	protected int lastIndexTextClickPoint = -1;
	protected int lastIndexYTextClickPoint = -1;
	/// <summary>
	/// Index range of the whole data set, -1 until SetData runs; UpdateMeshes sets it to 0..7 when
	/// it substitutes placeholder points.
	/// </summary>
	protected int beginIndexGlobal = -1;
	protected int endIndexGlobal = -1;
	protected int endIndexSys = 7;
	protected int step = 1;
	/// <summary>
	/// Narrowest index span the view may show: UpdateVisibleRange widens narrower requests, and
	/// GraphScaleX stops zooming in at this span.
	/// </summary>
	protected int maxVisibleIndexes = 10;

	/// <summary>
	/// Previous drag position in windowGraph space; Vector3.zero means no sample has been taken
	/// since the pointer was released.
	/// </summary>
	protected Vector3 lastHitPoint = Vector3.zero;
	#endregion

	#region Events
	/// <summary>
	/// Moves the pivot only while graphRoot is not its child, so the graph stays put and later
	/// zooming centres on the pressed point.
	/// </summary>
	private void PointDownEvent(Collider col, InputMaster.PointerDownArgs args)
	{
		if (graphRoot.parent != dragPoint)
		{
			dragPoint.position = args.HitPoint;
		}
	}

	private void PointUpEvent(Collider col, InputMaster.PointerUpArgs args)
	{
		lastHitPoint = Vector3.zero;
	}

	private void PointDragEvent(Collider col, InputMaster.PointerDragArgs args)
	{
		// Vertical pointer movement zooms and horizontal movement pans; bounds are clamped after
		// both.
		GraphScaleX(args.ScreenPositionDelta.y, false);
		GraphMoveX(args.HitPoint);
		GraphBoundsFix();
	}

	private void DoublePointDragEvent(Collider col, InputMaster.DoublePointerDragArgs args)
	{
		// AxialScreenScale.x is the pinch ratio, and the first pointer's hit point drives panning.
		GraphScaleX(args.AxialScreenScale.x, true);
		GraphMoveX(args.HitPoint1);
		GraphBoundsFix();
	}
	#endregion

	#region Calls
	/// <summary>
	/// Keeps the lists by reference and builds meshes from them, or from placeholders when they are
	/// null or empty. UpdateMeshes resets graphRoot's transform, so the requested range must be
	/// applied after it.
	/// </summary>
	public void SetData(List<float> yAxisValues, List<KeyValuePair<DateTime, List<float>>> xPoints, int beginIndex, int endIndex)
	{
		if (yAxisValues != null || xPoints != null)
		{
			dataFromSys = true;
		}
		else
		{
			dataFromSys = false;
		}
		valuesAxisY = yAxisValues;
		valuesAxisX = xPoints;
		beginIndexGlobal = 0;

		if (xPoints != null)
		{
			endIndexGlobal = xPoints.Count - 1;
		}
		else
		{
			endIndexGlobal = 0;
		}

		if (yAxisValues != null && yAxisValues.Count == 0)
		{
			yAxisValues = null;
		}

		if (xPoints != null && xPoints.Count == 0)
		{
			xPoints = null;
		}

		// May overwrite beginIndexGlobal and endIndexGlobal when placeholder points are used.
		UpdateMeshes(valuesAxisY, valuesAxisX, 0);
		UpdateVisibleRange(beginIndex, endIndex);
		GraphBoundsFix();

		endIndexSys = endIndex;
		beginIndexSys = beginIndex;
	}

	/// <summary>
	/// Changes only the visible range; the meshes are kept as they are.
	/// </summary>
	public virtual void SetBounds(int beginIndex, int endIndex)
	{
		UpdateVisibleRange(beginIndex, endIndex);
		GraphBoundsFix();

		endIndexSys = endIndex;
		beginIndexSys = beginIndex;
	}

	public void SetVisible(bool vis)
	{
		windowAxisX.gameObject.SetActive(vis);
		windowAxisY.gameObject.SetActive(vis);
		windowLegend.gameObject.SetActive(vis);
		windowGraph.gameObject.SetActive(vis);
	}
	#endregion

	#region Unity
	// Called by Unity
	protected virtual void Start()
	{
		// Only input that hits graphCollider pans or zooms the graph.
		InputMaster.Instance.AddPointDragEventHandler(graphCollider, PointDragEvent);
		InputMaster.Instance.AddDoublePointDragEventHandler(graphCollider, DoublePointDragEvent);
		InputMaster.Instance.AddPointDownEventHandler(graphCollider, PointDownEvent);
		InputMaster.Instance.AddPointUpEventHandler(graphCollider, PointUpEvent);
	}

	// Called by Unity
	protected virtual void LateUpdate()
	{
		// left is the first visible index converted to world x through graphRoot's lossy scale;
		// right adds the window width times ParentScale. Both go to each material as _Limits once
		// GraphMesh or GridMesh has created it.
		float left = graphRoot.lossyScale.x * beginIndexPrecise;
		float rigth = windowGraph.localScale.x * ParentScale.x + left;
		Vector2 limits = new Vector2(left, rigth);
		Shader.SetGlobalFloat("_LineWeight", lineWeight);
		
		if (graphMat)
		{
			graphMat.SetVector("_Limits", limits);
		}
		
		if (gridMat)
		{
			gridMat.SetVector("_Limits", limits);
		}
	}

	// Called by Unity
	protected virtual void Update()
	{
		// Runs only when graphRoot's local scale or position differs from the previous frame,
		// whether the change came from input, SetData or SetBounds.
		if (graphRoot.localScale != lastGraphRootScale || lastGraphRootPos != graphRoot.localPosition)
		{
			UpdateGraph();
			lastGraphRootScale = graphRoot.localScale;
			lastGraphRootPos = graphRoot.localPosition;
		}
	}

	// Called by Unity
	protected virtual void OnDisable()
	{
		if (graphMesh)
		{
			// After destruction Unity's == null treats the field as null, so the next mesh build
			// creates and assigns a new Mesh.
			DestroyImmediate(graphMesh);
		}

		if (gridMesh)
		{
			DestroyImmediate(gridMesh);
		}
	}

	protected virtual void UpdateGraph()
	{
		UpdateBounds();
	}

	private void UpdateBounds()
	{
		// Inverts the mapping local x = index * scale.x + pos.x: the window's left edge is index
		// -pos.x/scale.x and its unit width spans 1/scale.x indexes. Example: scale 0.1 and pos -1
		// give indexes 10 to 20.
		beginIndexPrecise = Mathf.Max(beginIndexGlobal, -graphRoot.localPosition.x / graphRoot.localScale.x);
		endIndexPrecise = Mathf.Min(endIndexGlobal, beginIndexPrecise + 1f / graphRoot.localScale.x);

		beginIndex = Mathf.FloorToInt(beginIndexPrecise);
		endIndex = Mathf.CeilToInt(endIndexPrecise);
	}

	private void UpdateVisibleRange(int beginIndex, int endIndex)
	{
		beginIndex = Mathf.Clamp(beginIndex, beginIndexGlobal, endIndexGlobal);
		// Example with data 0..30: a request of (15, 20) keeps end 20; the span 5 is at most 10,
		// begin is not 0 and end is not 30, so begin becomes 10. A request of (0, 5) gives end 11,
		// span 11, left unchanged.
		endIndex = Mathf.Max(11, Mathf.Clamp(endIndex, beginIndexGlobal, endIndexGlobal));

		if (endIndex - beginIndex <= maxVisibleIndexes)
		{
			if (beginIndex == 0)
			{
				endIndex = maxVisibleIndexes - 1;
				beginIndex = 0;
			}
			else
				if (endIndex == endIndexGlobal)
				{
					beginIndex = endIndexGlobal - maxVisibleIndexes;
					endIndex = endIndexGlobal;
				}
				else
				{
					beginIndex = endIndex - maxVisibleIndexes;
				}
		}
		int divBy = (endIndex - beginIndex);
		// Places index beginIndex at windowGraph local x 0 and endIndex at x 1.
		graphRoot.localScale = new Vector3(1f / divBy, graphRoot.localScale.y, graphRoot.localScale.z);
		graphRoot.localPosition = new Vector3(-beginIndex * graphRoot.localScale.x, graphRoot.localPosition.y, graphRoot.localPosition.z);
		
	}

	private void GraphMoveX(Vector3 point)
	{
		point = windowGraph.InverseTransformPoint(point);
		// The first sample after a release only records the position, so the pan starts with zero
		// movement.
		if (lastHitPoint == Vector3.zero)
		{
			lastHitPoint = point;
		}
		Vector3 delta = dragPoint.localPosition;
		delta.x += point.x - lastHitPoint.x;

		// Assigning Transform.parent keeps the world pose, so moving dragPoint shifts the graph,
		// and reparenting back writes that shift into graphRoot's local position relative to
		// windowGraph.
		graphRoot.parent = dragPoint;
		ExtensionHelpers.MoveToLayer(graphRoot, dragPoint);
		dragPoint.localPosition = delta;
		graphRoot.parent = windowGraph;
		ExtensionHelpers.MoveToLayer(graphRoot, windowGraph);
		lastHitPoint = point;
	}

	private void GraphScaleX(float delta, bool isDoubleTouch)
	{
		Vector3 scale = dragPoint.localScale;
		if (isDoubleTouch)
		{
			// A pinch changes the scale by the pinch ratio's departure from 1, times the current
			// scale and zoomCoef, so the zoom speeds up as the scale grows.
			scale.x *= 1f + (delta - 1f) * scale.x * zoomCoef;
		}
		else
		{
			// Converts pixels to a fraction of screen height. Example: with zoomCoef 1 and scale
			// 1, a 100 px drag on a 1000 px screen gives 1.1.
			delta /= Screen.height;
			scale.x += delta * scale.x * zoomCoef;
		}

		// Zooming in is refused once the span computed by UpdateBounds on the last change is at or
		// below maxVisibleIndexes; zooming out is limited by GraphBoundsFix instead.
		if (scale.x > 1 && endIndex - beginIndex <= maxVisibleIndexes)
		{
			return;
		}

		graphRoot.parent = dragPoint;
		ExtensionHelpers.MoveToLayer(graphRoot, dragPoint);
		dragPoint.localScale = scale;
		graphRoot.parent = windowGraph;
		ExtensionHelpers.MoveToLayer(graphRoot, windowGraph);
		// Resetting dragPoint to unit scale keeps the zoom only in graphRoot, so each event
		// applies a fresh relative factor.
		scale.x = 1;
		dragPoint.localScale = scale;
	}
	
	private void GraphBoundsFix()
	{
		Vector3 pos = graphRoot.localPosition;
		Vector3 scale = graphRoot.localScale;

		// The view is not allowed to zoom out beyond all the data. The divisor is kept at least 1.
		scale.x = Mathf.Max(1f / Mathf.Max(1, endIndexGlobal), scale.x);
		// Keeps index 0 at or right of the left edge and endIndexGlobal at or left of the right
		// edge. Example: end 30 and scale 0.1 allow pos from -2 to 0. The scale clamp above keeps
		// the lower bound at or below 0.
		pos.x = Mathf.Clamp(pos.x, -(endIndexGlobal * scale.x - 1), 0);

		graphRoot.localPosition = pos;
		graphRoot.localScale = scale;
	}

	#endregion
	#region Mesh

	/// <summary>
	/// Each series uses pointsCount*4 vertices: bottom/top pairs for the filled band, then
	/// coincident pairs at the band's top for its line. Example: 3 points and 2 series give 24
	/// vertices, with the second series' band at 12 and its line at 18.
	/// </summary>
	private void GraphMesh(List<KeyValuePair<DateTime, List<float>>> valuesAxisX, int beginIndex, ref Mesh mesh)
	{
		int divs = Mathf.Min(valuesAxisX[0].Value.Count, graphColor.Length);
		int pointsCount = valuesAxisX.Count;
		int startIndex = beginIndex;
		Vector3[] vertices = new Vector3[divs * pointsCount * 4];
		Color32[] colors = new Color32[divs * pointsCount * 4];
		Vector2[] uv = new Vector2[divs * pointsCount * 4];
		int[] triangles = new int[divs * pointsCount * 12];
		for (int i = 0; i < divs; i++)
		{
			for (int j = 0; j < pointsCount; j++)
			{
				float xVal = startIndex + j;
				float exVal = valuesAxisX[j].Value[i];
				// Sum of earlier series at this point, so each band sits on top of the ones below.
				float preVal = 0;
				for (int k = 0; k < i; k++)
				{
					preVal += valuesAxisX[j].Value[k];
				}

				Vector3 pos1 = new Vector3(xVal, preVal, 0);
				// The 0.01 keeps a band's top above its bottom even when its value is zero.
				Vector3 pos2 = new Vector3(xVal, preVal + exVal + 0.01f, 0);
				int divOffset = i * pointsCount * 4;
				vertices[divOffset + j * 2] = pos1;
				vertices[divOffset + j * 2 + 1] = pos2;
				colors[divOffset + j * 2] = graphColor[i].downColor;
				colors[divOffset + j * 2 + 1] = graphColor[i].topColor;
				if (i == 0) uv[divOffset + j * 2] = new Vector2(0, 0);
				uv[divOffset + j * 2 + 1] = new Vector2(0, 0);

				vertices[divOffset + (pointsCount + j) * 2] = pos2;
				vertices[divOffset + (pointsCount + j) * 2 + 1] = pos2;
				colors[divOffset + (pointsCount + j) * 2] = graphColor[i].lineColor;
				colors[divOffset + (pointsCount + j) * 2 + 1] = graphColor[i].lineColor;
				uv[divOffset + (pointsCount + j) * 2] = new Vector2(0, 0);
				// uv.y is the only difference between the two line vertices; with drawLine off
				// they are identical.
				if (drawLine) uv[divOffset + (pointsCount + j) * 2 + 1] = new Vector2(0, 1);
				else uv[divOffset + (pointsCount + j) * 2 + 1] = new Vector2(0, 0);
				// The bottom vertex of the next series' band gets uv (0,1); the first series'
				// bottom keeps (0,0).
				if (i < divs - 1)
				{
					divOffset = (i + 1) * pointsCount * 4;
					uv[divOffset + j * 2] = new Vector2(0, 1);
				}
			}
			// One quad joins each point to the next, for both the band and the line, in this
			// series' part of the triangle array.
			for (int j = 0; j < pointsCount - 1; j++)
			{
				int offset1 = (i * (pointsCount * 2));
				int offset2 = (offset1 + j) * 2;
				int offset3 = (offset1 + j) * 6;
				triangles[offset3] = offset2 + 1;
				triangles[offset3 + 1] = offset2 + 2;
				triangles[offset3 + 2] = offset2;
				triangles[offset3 + 3] = offset2 + 1;
				triangles[offset3 + 4] = offset2 + 3;
				triangles[offset3 + 5] = offset2 + 2;

				offset2 = (pointsCount + offset1 + j) * 2;
				offset3 = (pointsCount + offset1 + j) * 6;
				triangles[offset3] = offset2 + 1;
				triangles[offset3 + 1] = offset2 + 2;
				triangles[offset3 + 2] = offset2;
				triangles[offset3 + 3] = offset2 + 1;
				triangles[offset3 + 4] = offset2 + 3;
				triangles[offset3 + 5] = offset2 + 2;
			}
		}

		if (mesh == null)
		{
			mesh = new Mesh();
			graphMeshFilter.mesh = mesh;
			// Renderer.material gives this renderer its own material instance, so the _Limits set
			// in LateUpdate apply only to this graph.
			graphMat = graphMeshFilter.GetComponent<Renderer>().material;
		}
		mesh.Clear();
		mesh.vertices = vertices;
		mesh.triangles = triangles;
		mesh.colors32 = colors;
		mesh.uv = uv;
		mesh.RecalculateBounds();
	}

	/// <summary>
	/// Builds vertical stripes spanning the grid height and horizontal lines at the interior Y
	/// levels; it needs at least three Y values.
	/// </summary>
	private void GridMesh(List<float> valuesAxisY, List<KeyValuePair<DateTime, List<float>>> valuesAxisX, int beginIndex, ref Mesh mesh)
	{
		int pointsCount = valuesAxisX.Count;
		int startIndex = beginIndex;
		int divs = valuesAxisY.Count - 1;
		Vector3[] vertices = new Vector3[pointsCount * 2 + divs * 4];
		Color32[] colors = new Color32[pointsCount * 2 + divs * 4];
		Vector2[] uv = new Vector2[pointsCount * 2 + divs * 4];
		int[] triangles = new int[pointsCount * 3 + divs * 6];

		for (int i = 0; i < pointsCount; i++)
		{
			float xBegin = startIndex + i;
			float yBegin = valuesAxisY[0];
			// Extends one step past the second-to-last level. Example: levels 0,1,2,3 give divs 3
			// and yEnd 2*2-1 = 3.
			float yEnd = valuesAxisY[divs - 1] * 2 - valuesAxisY[divs - 2];

			Vector3 pos1 = new Vector3(xBegin, yBegin, 0);
			Vector3 pos2 = new Vector3(xBegin, yEnd, 0);
			Vector2 uvZero = new Vector2(0, 0);

			vertices[i * 2] = pos1;
			vertices[i * 2 + 1] = pos2;
			colors[i * 2] = backColor;
			colors[i * 2 + 1] = backColor;
			uv[i * 2] = uvZero;
			uv[i * 2 + 1] = uvZero;
		}

		// Fills every other column: quad i spans x pairs 2i and 2i+1, so an odd last column stays
		// empty.
		for (int i = 0; i < pointsCount / 2; i++)
		{
			triangles[i * 6] = i * 4 + 1;
			triangles[i * 6 + 1] = i * 4 + 2;
			triangles[i * 6 + 2] = i * 4;
			triangles[i * 6 + 3] = i * 4 + 1;
			triangles[i * 6 + 4] = i * 4 + 3;
			triangles[i * 6 + 5] = i * 4 + 2;
		}

		// Each line gets two coincident vertices at each end, with uv.y 0 and 1. Example: levels
		// 0,1,2,3 give lines at 1 and 2.
		for (int i = 0; i < divs - 1; i++)
		{
			float xBegin = startIndex;
			float xEnd = startIndex + pointsCount;
			float yCur = valuesAxisY[i + 1];

			Vector3 pos1 = new Vector3(xBegin, yCur, 0);
			Vector3 pos2 = new Vector3(xEnd, yCur, 0);
			Vector2 uvZero = new Vector2(0, 0);

			vertices[pointsCount * 2 + i * 4] = pos1;
			vertices[pointsCount * 2 + i * 4 + 2] = pos2;
			colors[pointsCount * 2 + i * 4] = backLineColor;
			colors[pointsCount * 2 + i * 4 + 2] = backLineColor;
			uv[pointsCount * 2 + i * 4] = uvZero;
			uv[pointsCount * 2 + i * 4 + 2] = uvZero;

			uvZero = new Vector2(0, 1);
			vertices[pointsCount * 2 + i * 4 + 1] = pos1;
			vertices[pointsCount * 2 + i * 4 + 3] = pos2;
			colors[pointsCount * 2 + i * 4 + 1] = backLineColor;
			colors[pointsCount * 2 + i * 4 + 3] = backLineColor;
			uv[pointsCount * 2 + i * 4 + 1] = uvZero;
			uv[pointsCount * 2 + i * 4 + 3] = uvZero;
		}

		for (int i = 0; i < divs; i++)
		{
			triangles[pointsCount * 3 + i * 6] = pointsCount * 2 + i * 4 + 1;
			triangles[pointsCount * 3 + i * 6 + 1] = pointsCount * 2 + i * 4 + 2;
			triangles[pointsCount * 3 + i * 6 + 2] = pointsCount * 2 + i * 4;
			triangles[pointsCount * 3 + i * 6 + 3] = pointsCount * 2 + i * 4 + 1;
			triangles[pointsCount * 3 + i * 6 + 4] = pointsCount * 2 + i * 4 + 3;
			triangles[pointsCount * 3 + i * 6 + 5] = pointsCount * 2 + i * 4 + 2;
		}

		if (mesh == null)
		{
			mesh = new Mesh();
			gridMeshFilter.mesh = mesh;
			gridMat = gridMeshFilter.GetComponent<Renderer>().material;
		}
		mesh.Clear();
		mesh.vertices = vertices;
		mesh.triangles = triangles;
		mesh.colors32 = colors;
		mesh.uv = uv;
		mesh.RecalculateBounds();
	}
	#endregion
	#region Util
	/// <summary>
	/// Placeholders of 8 zero points and levels 0..3 stand in for missing data, so the meshes and
	/// scales can still be built.
	/// </summary>
	private void UpdateMeshes(List<float> valuesAxisY, List<KeyValuePair<DateTime, List<float>>> valuesAxisX, int beginIndex)
	{
		if (valuesAxisX == null || valuesAxisX.Count == 0)
		{
			valuesAxisX = new List<KeyValuePair<DateTime, List<float>>>();
			for (int i = 0; i < 8; i++)
			{
				List<float> val = new List<float>();
				val.Add(0);
				KeyValuePair<DateTime, List<float>> keyVals = new KeyValuePair<DateTime, List<float>>(DateTime.Today, val);
				valuesAxisX.Add(keyVals);
			}

			beginIndex = 0;
			beginIndexGlobal = beginIndex;
			endIndexGlobal = beginIndex + valuesAxisX.Count - 1;
		}

		if (valuesAxisY == null || valuesAxisY.Count == 0)
		{
			valuesAxisY = new List<float>();
			for (int i = 0; i < 4; i++)
			{
				valuesAxisY.Add(i);
			}
		}

		GraphMesh(valuesAxisX, beginIndex, ref graphMesh);
		if (drawGrid)
		{
			GridMesh(valuesAxisY, valuesAxisX, beginIndex, ref gridMesh);
		}
		else
		{
			if (gridMesh != null)
			{
				gridMesh.Clear();
			}
		}

		// Example: 8 points and a top level of 3 give scale (0.125, 1/3); this transform is
		// replaced by UpdateVisibleRange in SetData.
		graphRoot.localScale = new Vector3(1f / valuesAxisX.Count, 1f / valuesAxisY[valuesAxisY.Count - 1], 1);
		graphRoot.localPosition = new Vector3(beginIndex * graphRoot.localScale.x, graphRoot.localPosition.y, graphRoot.localPosition.z);
	}
	#endregion

	// Types
	[Serializable]
	public class GraphColor
	{
		/// <summary>
		/// lineColor colours a series' top line, while topColor and downColor colour the top and
		/// bottom of its band.
		/// </summary>
		public Color32 lineColor;
		public Color32 topColor;
		public Color32 downColor;
		public Color32 backplateColor;
	}
}
