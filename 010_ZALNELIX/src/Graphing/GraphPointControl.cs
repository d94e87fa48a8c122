/*
 * Builds an interactive chart under a "Graphs_root" child. Awake creates that root with a box
 * collider and indexes ColorSets by name. SetGraphPoints then creates one Graph per series,
 * stacked on the previous one and optionally summed, and sets up the grid. SetXAxis and SetLegend
 * add an axis and a legend sized from the margins. Every frame, Update eases the current scroll
 * and zoom toward their targets, pushes them to each graph, and feeds the legend each graph's
 * value at the column on the right edge of the view. Pointer clicks place a marker on the nearest
 * graph, drags pan or zoom, and SetVisibleRange, Select, ZoomIn and ZoomOut set the targets.
 */
using System;
using System.Collections.Generic;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.Client;
using UnityEngine;
using Color = UnityEngine.Color;
using Transform = UnityEngine.Transform;
using TextAnchor = UnityEngine.TextAnchor;

namespace Graphing
{
    public class GraphPointControl : MonoBehaviour
    {
        #region Variables

        /// <summary>
        /// ColorSets keyed by Name. Series keys and legend colorKeys must match these names.
        /// </summary>
        private Dictionary<string, ColorSet> mColorSets;

        private Transform mTransform;
        private Transform mGraphRoot;
        private Vector2 mSize;
        /// <summary>
        /// Target and current view state. Update lerps the current values toward the targets. Move
        /// is a horizontal offset in root units, kept within [1 - scale, 0] so the visible window
        /// never leaves the data.
        /// </summary>
        private float mTargetMove;
        private float mCurrentMove;
        private float mTargetScale = 1f;
        private float mCurrentScale = 1f;
        /// <summary>
        /// Previous drag point in root space. Zero means "not set yet", and pointer up resets it.
        /// </summary>
        private float mPrevX;
        private float mPrevY;
        /// <summary>
        /// View saved by ZoomOut and restored by ZoomIn.
        /// </summary>
        private float mLastMove;
        private float mLastScale;
        private GraphCustomPoint mPoint;
        private GraphPointAxis mXAxis;
        private GraphPointLegend mLegend;
        private List<Graph> mGraphs;
        private GraphGrid mGrid;
        /// <summary>
        /// Column and value of the last marker. A repeat click on the same point hides the marker.
        /// </summary>
        private float mPointIndex = -1;
        private float mPointValue = -1;
        /// <summary>
        /// Number of columns, taken from the last series in SetGraphPoints. Column i maps to root x
        /// = i / (mCount - 1).
        /// </summary>
        private int mCount;
        private bool mGridYLines;
        private bool mGridXLines;
        private float mMaxValue;
        private bool mZoom;
        private bool mSlide;

        private DragMode mDragMode;

        #endregion

        #region Public variables

        /// <summary>
        /// Left, top, right and bottom margins (x, y, z, w), each a fraction of the height mSize.y.
        /// </summary>
        public Vector4 Margins = Vector4.zero;

        public float CharacterSize = 0.0067f;
        public float CharacterOffset = 0.0067f;
        public float LegendSize = 0.2f;
        /// <summary>
        /// The divisor of Time.deltaTime in the lerps. Larger values make the view follow its
        /// targets more slowly.
        /// </summary>
        public float Smoothing = 1f;

        /// <summary>
        /// Zooming in stops once this many columns or fewer are visible during a drag.
        /// </summary>
        public int MaxVisibleRange = 5;

        public GraphCustomPoint Point;

        public enum GridMode
        {
            LINES_X,
            LINES_Y,
            LINES_XY
        }

        public enum GradientMode
        {
            GRADIENT_0_TO_1,
            GRADIENT_0_TO_POINT,
            GRADIENT_POINT_TO_POINT
        }

        public GradientMode CurrentGradientMode;

        public float XAxisThreshold;
        public Material XAxisBackMaterial;
        public Color XAxisDayColor;
        public Color XAxisMonthColor;

        public Graph Graph;
        public GraphGrid Grid;

        /// <summary>
        /// Stores the mode and passes its enum name as a string to every existing graph. It relies
        /// on mGraphs, which Awake creates.
        /// </summary>
        public GradientMode GraphGradeintMode
        {
            set
            {
                CurrentGradientMode = value;
                foreach (var graph in mGraphs)
                {
                    graph.GradientMode = value.ToString();
                }
            }
        }

        public List<ColorSet> ColorSets;

        public bool ZoomEnabled
        {
            set { mZoom = value; }
        }

        public bool SlideEnabled
        {
            set { mSlide = value; }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Example: Size (4, 1) with Margins (0.1, 0.05, 0.2, 0.05) puts the root's top-left at
        /// (0.1, 0.95) and scales it to (3.7, 0.9). Children placed at (0.5, -0.5) then fill it.
        /// </summary>
        public Vector2 Size
        {
            get { return mSize; }
            set
            {
                mSize = value;
                mGraphRoot.localPosition = new Vector3(Margins.x * mSize.y, mSize.y - Margins.y * mSize.y, 0);
                mGraphRoot.localScale = new Vector3(mSize.x - (Margins.x + Margins.z) * mSize.y,
                    mSize.y - (Margins.y + Margins.w) * mSize.y,
                    1);
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// The grid is created once and reconfigured on every call to 14 x-lines and no y-lines.
        /// </summary>
        public void SetGrid()
        {
            if (mGrid == null)
            {
                mGrid = (GraphGrid)Instantiate(Grid);
                mGrid.name = "Grid";
                mGrid.transform.parent = mGraphRoot;
                mGrid.transform.MoveToLayer(mGraphRoot);
                mGrid.transform.localPosition = new Vector3(0.5f, -0.5f, 0f);
                mGrid.transform.localRotation = Quaternion.identity;
                mGrid.transform.localScale = Vector3.one;
            }
            mGrid.XCount = 14;
            mGrid.YCount = 1;
            mGrid.XLines = true;
            mGrid.YLines = false;
        }

        /// <summary>
        /// Uses the first graph's value at index as the y probe, so the marker lands on the graph
        /// whose stacked value is nearest to it. The given title then overrides the one
        /// ShowTitleOfPoint set.
        /// </summary>
        public void SetPoint(int index, string title, string subtitle)
        {
            if (mGraphs.Count == 0)
                return;
            var newValue = mGraphs[0].GetValue(index);
            ShowTitleOfPoint(index, newValue);
            mPoint.Title = title;
            mPoint.Subtitle = subtitle;
        }

        /// <summary>
        /// Keeps the current zoom width and places index at the right edge. Example: mCount 31 and
        /// scale 3 give a range of 10, so the view starts 10 columns before index.
        /// </summary>
        public void Select(int index)
        {
            var visibleRange = (mCount - 1) / mCurrentScale;

            SetVisibleRange(index - visibleRange, visibleRange, true);
        }

        /// <summary>
        /// Series are stacked in dictionary order, and each graph's lower edge is the previous
        /// series' values. In summation mode the caller's Values lists are overwritten in place.
        /// Example: A [1,2] and B [3,1] make B [4,3], drawn between [1,2] and [4,3]. Every series
        /// is read at the length of the first one.
        /// </summary>
        public void SetGraphPoints(Dictionary<string, Data> data, float maxValue, bool summationMode, List<string> tags)
        {
            List<float> lowerValues = null;
            const float distanceBetweenGraph = -0.05f;
            int index = 1;
            foreach (var info in data)
            {
                var key = info.Key;
                var titles = info.Value.Titles;
                var values = info.Value.Values;
                var emptyValues = info.Value.EmptyValues;
                if (lowerValues == null)
                {
                    lowerValues = new List<float>();
                    for (int i = 0; i < values.Count; i++)
                        lowerValues.Add(0);
                }

                if (summationMode)
                {
                    for (int i = 0; i < lowerValues.Count; i++)
                        values[i] += lowerValues[i];
                }

                var g = (Graph)Instantiate(Graph);
                g.name = "Graph_" + key;
                g.SetValues(lowerValues, values, titles, emptyValues, maxValue);
                g.GradientMode = CurrentGradientMode.ToString();
                var set = mColorSets[key];
                g.SetColors(set.MainColor, set.DownColor, set.LineColor, set.Name);
                mGraphs.Add(g);
                Transform graphTransform = g.transform;
                graphTransform.parent = mGraphRoot;
                graphTransform.MoveToLayer(mGraphRoot);
                // Each later graph is placed 0.05 further along negative z than the one before.
                graphTransform.localPosition = new Vector3(0.5f, -0.5f, distanceBetweenGraph * index);
                graphTransform.localScale = Vector3.one;
                lowerValues = values;
                index++;
            }
            if (lowerValues != null)
                mCount = lowerValues.Count;
            foreach (var graph in mGraphs)
            {
                graph.UpdateAspectRatio();
            }
            mMaxValue = maxValue;
            SetGrid();
        }

        /// <summary>
        /// The axis object is created once, under the margins, with the root's scale. Later calls
        /// only refresh its settings and data.
        /// </summary>
        public void SetXAxis(List<evvoLin.Platform.Entity.GraphPoint> points)
        {
            if (mXAxis == null)
            {
                var go = new GameObject("X_Axis");
                go.transform.parent = mTransform;
                go.MoveToLayer(mTransform);
                go.transform.localPosition = new Vector3(Margins.x * mSize.y, -1 + Margins.w * mSize.y, 0);
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = new Vector3(mGraphRoot.localScale.x, mGraphRoot.localScale.y, 1);
                mXAxis = go.AddComponent<GraphPointAxis>();
            }
            mXAxis.Threshold = XAxisThreshold;
            mXAxis.DayColor = XAxisDayColor;
            mXAxis.MonthColor = XAxisMonthColor;
            mXAxis.BackMaterial = XAxisBackMaterial;
            // Character sizes are fractions of the height, converted to world size through mSize.y
            // and the lossy scale.
            mXAxis.FontSize = CharacterSize * mSize.y * mTransform.lossyScale.y;
            mXAxis.Init(points);
        }

        /// <summary>
        /// colorKeys must all exist in mColorSets, because legend colours come from each set's
        /// MainColor. UpdatePositions runs afterwards because the legend's measured width decides
        /// the right margin.
        /// </summary>
        public void SetLegend(List<string> values, List<string> colorTextvalues, List<string> colorKeys)
        {
            if (mLegend == null)
            {
                var go = new GameObject("Legend");
                go.transform.parent = mTransform;
                go.MoveToLayer(mTransform);
                go.transform.localScale = new Vector3(mSize.y * LegendSize, mSize.y - (Margins.y + Margins.w) * mSize.y,
                    1);
                go.transform.localPosition = new Vector3(mSize.x - Margins.z, mSize.y - Margins.y, 0);
                go.transform.localRotation = Quaternion.identity;
                mLegend = go.AddComponent<GraphPointLegend>();
            }
            var colors = new List<Color>();
            foreach (var key in colorKeys)
            {
                colors.Add(mColorSets[key].MainColor);
            }
            mLegend.CharacterSize = CharacterSize * mSize.y * mTransform.lossyScale.y;
            mLegend.CharacterOffset = CharacterOffset * mSize.y * mTransform.lossyScale.y;
            mLegend.TextAnchor = TextAnchor.MiddleLeft;
            mLegend.SetValues(values, colorTextvalues, colors, colorKeys);

            UpdatePositions();
        }

        /// <summary>
        /// Example: mCount 31 with range 10 and index 25 clamps the index to 21. This gives target
        /// scale 30/10 = 3 and move -21*3/30 = -2.1, so column 21 sits at the left edge.
        /// </summary>
        public void SetVisibleRange(float index, float range, bool animatedTransition)
        {
            range = Mathf.Clamp(range, 5, mCount);
            index = Mathf.Clamp(index, 0, mCount - range);
            mTargetScale = (mCount - 1) / range;
            mTargetMove = -index * mTargetScale / (mCount - 1);
        }

        /// <summary>
        /// Saves the current targets, then targets the full, unscaled view.
        /// </summary>
        public void ZoomOut()
        {
            mLastMove = mTargetMove;
            mLastScale = mTargetScale;
            mTargetMove = 0;
            mTargetScale = 1;
        }

        /// <summary>
        /// Before any ZoomOut, mLastScale is 0, so the current targets are saved and the view stays
        /// unchanged. After a ZoomOut, the saved view is restored.
        /// </summary>
        public void ZoomIn()
        {
            if (mLastScale == 0)
            {
                mLastMove = mTargetMove;
                mLastScale = mTargetScale;
            }
            mTargetMove = mLastMove;
            mTargetScale = mLastScale;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// This picks the graph whose cumulative value at column x is nearest to y. Candidates must
        /// be closer than mMaxValue, otherwise findedGraph stays null and nothing is shown. The
        /// x value is truncated to an int for lookups.
        /// </summary>
        public void ShowTitleOfPoint(float x, float y)
        {
            Graph findedGraph = null;
            var currentNearDifference = mMaxValue;
            foreach (var graph in mGraphs)
            {
                var yValue = graph.GetSummatedValue((int)x);
                var differense = Mathf.Abs(yValue - y);

                if (differense < currentNearDifference)
                {
                    findedGraph = graph;
                    currentNearDifference = differense;
                }
            }

            if (findedGraph == null) return;
            var newTitle = findedGraph.GetTitle((int)x);
            // The root's y axis runs downward from the top, so value/max - 1 lies in [-1, 0].
            // Example: 50 of 200 gives -0.75.
            var relative = findedGraph.GetSummatedValue((int)x) / mMaxValue - 1;
            if (mPoint == null)
            {
                mPoint = (GraphCustomPoint)Instantiate(Point);
                mPoint.transform.parent = mGraphRoot;
                mPoint.transform.MoveToLayer(mGraphRoot);
                mPoint.transform.localPosition = Vector3.zero;
                mPoint.Init();
                mPoint.ResetScale();
            }
            mPoint.Title = newTitle;
            // A second click on the same column and value while the marker is visible hides it.
            // Any other click shows it.
            if (x == mPointIndex && findedGraph.GetValue((int)x) == mPointValue && !mPoint.Hide)
            {
                mPoint.Hide = true;
            }
            else
            {
                mPoint.Hide = false;
            }
            var posx = x / (mCount - 1);
            mPoint.XPosition = posx;
            mPoint.YPosition = relative;
            mPointIndex = x;
            mPointValue = findedGraph.GetValue((int)x);
        }

        /// <summary>
        /// The right margin is recomputed from the legend's measured width as CharacterOffset +
        /// width/height. The root is then laid out with the same formulas as the Size setter, and
        /// the legend is placed in the new margin.
        /// </summary>
        private void UpdatePositions()
        {
            if (mLegend != null)
            {
                var bounds = mLegend.gameObject.GetMeshBounds();
                Margins.z = CharacterOffset + bounds.size.x / mSize.y;
            }
            mGraphRoot.localPosition = new Vector3(Margins.x * mSize.y, mSize.y - Margins.y * mSize.y, 0);
            mGraphRoot.localScale = new Vector3(mSize.x - (Margins.x + Margins.z) * mSize.y,
                mSize.y - (Margins.y + Margins.w) * mSize.y,
                1);
            if (mLegend != null)
            {
                mLegend.transform.localPosition = new Vector3(mSize.x - Margins.z * mSize.y,
                    mSize.y - Margins.y * mSize.y, 0);
                mLegend.transform.localScale = new Vector3(mSize.y * LegendSize,
                    mSize.y - (Margins.y + Margins.w) * mSize.y,
                    1);
            }
            if (mGraphs != null)
            {
                foreach (var graph in mGraphs)
                {
                    graph.UpdateAspectRatio();
                }
            }
            if (mPoint != null)
                mPoint.ResetScale();
        }

        /// <summary>
        /// Reverses the view transform: column = (localX - move) / scale * (mCount - 1), rounded.
        /// Example: with 31 columns, scale 3 and move -2.1, a hit at x 0.5 gives (2.6/3)*30 = 26. A
        /// hit at local y -0.5 gives y = half of mMaxValue.
        /// </summary>
        private void OnMouseClickEvent(Collider col, InputMaster.PointerClickArgs args)
        {
            var vecPoint = args.HitPoint;
            vecPoint = mGraphRoot.InverseTransformPoint(vecPoint);
            var x = (int)Mathf.Round((vecPoint.x / mCurrentScale - mCurrentMove / mCurrentScale) * (mCount - 1));
            var y = (1 + vecPoint.y) * mMaxValue;
            ShowTitleOfPoint(x, y);
        }

        /// <summary>
        /// The first drag event fixes the mode for the whole drag by its dominant screen axis.
        /// Vertical drags in Scale mode, when mSlide is set, change the zoom. Horizontal drags in
        /// Move mode, when mZoom is set, pan the view.
        /// </summary>
        private void OnMouseDragEvent(Collider col, InputMaster.PointerDragArgs args)
        {
            if (mDragMode == DragMode.None)
            {
                if (Math.Abs(args.ScreenPositionDelta.x) > Math.Abs(args.ScreenPositionDelta.y))
                {
                    mDragMode = DragMode.Move;
                }
                else
                {
                    mDragMode = DragMode.Scale;
                }
            }

            var visibleRange = Mathf.CeilToInt(mCount / mTargetScale);
            var vecPoint = args.HitPoint;
            vecPoint = mGraphRoot.InverseTransformPoint(vecPoint);
            // Zero doubles as "unset", so the first event of a drag contributes no delta.
            if (mPrevY == 0)
                mPrevY = vecPoint.y;
            if (mPrevX == 0)
                mPrevX = vecPoint.x;
            float deltaVertically = 0;
            float deltaHorizontally = 0;
            if (mSlide && mDragMode == DragMode.Scale)
            {
                deltaVertically = vecPoint.y - mPrevY;
            }
            if (mZoom && mDragMode == DragMode.Move)
            {
                deltaHorizontally = vecPoint.x - mPrevX;
            }
            // Positive vertical deltas zoom in, and they are dropped once visible columns reach
            // MaxVisibleRange.
            if (deltaVertically > 0 && visibleRange <= MaxVisibleRange)
                deltaVertically = 0;
            // The extra term shifts the view by the zoom change times the pointer's distance from
            // move. This keeps content near the pointer roughly in place while zooming.
            mTargetMove += deltaHorizontally - deltaVertically * (vecPoint.x - mTargetMove);
            mTargetScale += deltaVertically * mTargetScale;

            // Scale never drops below the full view, and move stays between 1 - scale and 0, so
            // the window never passes either end of the data.
            mTargetScale = Mathf.Max(1, mTargetScale);
            mTargetMove = Mathf.Clamp(mTargetMove, 1 - mTargetScale, 0);

            mPrevY = vecPoint.y;
            mPrevX = vecPoint.x;
        }

        /// <summary>
        /// Ends the drag: clears the stored point and lets the next drag choose its mode again.
        /// </summary>
        private void OnMouseUpEvent(Collider col, InputMaster.PointerUpArgs args)
        {
            mPrevX = 0;
            mPrevY = 0;
            mDragMode = DragMode.None;
        }

        #endregion

        #region Unity methods

        void OnEnable()
        {
            UpdatePositions();
        }

        /// <summary>
        /// Awake runs before OnEnable, so mGraphRoot exists when UpdatePositions first lays it out.
        /// </summary>
        void Awake()
        {
            mTransform = transform;
            var go = new GameObject("Graphs_root");
            mGraphRoot = go.transform;
            mGraphRoot.parent = mTransform;
            mGraphRoot.MoveToLayer(mTransform);
            mGraphRoot.localPosition = Vector3.zero;
            mGraphRoot.localRotation = Quaternion.identity;
            mGraphRoot.localScale = Vector3.one;

            var col = go.AddComponent<BoxCollider>();
            col.size = new Vector3(col.size.x, col.size.y, 0.01f);
            // Centring at (0.5, -0.5) matches the graphs' placement, so the collider covers the
            // root's unit square below and right of its origin. The z size is kept thin.
            col.center = new Vector3(0.5f, -0.5f, 0);

            mGraphs = new List<Graph>();

            mColorSets = new Dictionary<string, ColorSet>();
            // ColorSets must be assigned in the inspector. A duplicate Name makes Add throw.
            foreach (var set in ColorSets)
            {
                mColorSets.Add(set.Name, set);
            }
        }

        void Start()
        {
        }

        void Update()
        {
            mCurrentMove = Mathf.Lerp(mCurrentMove, mTargetMove, Time.deltaTime / Smoothing);
            mCurrentScale = Mathf.Lerp(mCurrentScale, mTargetScale, Time.deltaTime / Smoothing);
            // Index of the column at the view's right edge, computed as (1 - move)/scale * (mCount
            // - 1) and rounded up. The legend shows each graph's value there.
            var index = Mathf.CeilToInt((1f / mCurrentScale - mCurrentMove / mCurrentScale) * (mCount - 1));
            var tooltips = new Dictionary<string, string>();
            var emptyValues = new Dictionary<string, bool>();
            foreach (var graph in mGraphs)
            {
                graph.Move = mCurrentMove;
                graph.Scale = mCurrentScale;
                // Add throws if two graphs share a Key.
                tooltips.Add(graph.Key, graph.GetValue(index).ToString());
                emptyValues.Add(graph.Key, graph.GetIsEmptyValue(index));
            }

            if (mLegend != null)
            {
                mLegend.SetColorTexts(tooltips, emptyValues);
            }

            if (mPoint)
            {
                // The marker's position is recomputed each frame from its stored column while the
                // view animates.
                var posx = mPointIndex / (mCount - 1);
                mPoint.XPosition = posx;
            }
        }

        void OnDestroy()
        {
            InputMaster.Instance.RemovePointDragHandler(GetComponent<Collider>());
            InputMaster.Instance.RemovePointUpHandler(GetComponent<Collider>());
            InputMaster.Instance.RemovePointClickHandler(GetComponent<Collider>());
        }

        #endregion

        /// <summary>
        /// Decided on the first drag event and reset to None on pointer up.
        /// </summary>
        public enum DragMode
        {
            None,
            Scale,
            Move
        }

        /// <summary>
        /// Name is the key that series data and legend colorKeys refer to.
        /// </summary>
        [Serializable]
        public class ColorSet
        {
            public string Name;
            public Color LineColor;
            public Color MainColor;
            public Color DownColor;
        }

        /// <summary>
        /// Parallel per-column lists for one series: labels, numbers, and flags that mark a column
        /// as having no value.
        /// </summary>
        public class Data
        {
            public List<string> Titles;
            public List<float> Values;
            public List<bool> EmptyValues;
        }
    }
}
