/*
 * Draws one or more area series with shared axes, a grid, a legend, a selector and a tap marker
 * inside a unit-sized graph root, and lets the user pan and zoom it along x. Init must run first:
 * it builds the graph root and its collider, indexes the color sets by name and hooks the pointer
 * handlers. The grid, series, axis, legend and selector setters then build children under that
 * root. Pointer drags only change the target scale and move; each frame UpdateGraphView eases the
 * current values toward them and pushes them to the graphs, grid, x axis, marker and selector. In
 * summation mode series are stacked, and ToggleGraph restacks the enabled ones when one is shown
 * or hidden.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using evvoLin.Platform.Entity;
using Color = UnityEngine.Color;
using TextAnchor = UnityEngine.TextAnchor;
using Transform = UnityEngine.Transform;

namespace Graphing
{
    /// <summary>
    /// Children live in the graph root's local space, where x runs from 0 to 1 across the plot and
    /// y from 0 at the top to -1 at the bottom.
    /// </summary>
    public class GraphControl : MonoBehaviour, IControlScriptStyle
    {
        /// <summary>
        /// Color sets keyed by their Name, filled once in Init; later lookups by series key throw
        /// if a key has no set.
        /// </summary>
        private Dictionary<String, AreaGraphControlScript.ColorSet> mColorSets;

        /// <summary>
        /// Cached own transform; the axes and the legend are parented here, while series, grid and
        /// points go under mGraphRoot.
        /// </summary>
        private Transform mTransform;
        private Transform mGraphRoot;

        /// <summary>
        /// Size of the whole control in its local units; GraphRect, LegendRect and the axis
        /// positions are fractions of it.
        /// </summary>
        private Vector2 mSize;
        /// <summary>
        /// Target and current horizontal zoom; 1 shows every point, 3 shows a third of them. Update
        /// eases the current value toward the target.
        /// </summary>
        private float mTargetScale = 1;
        private float mCurrentScale = 1;
        /// <summary>
        /// Horizontal offset in graph-root widths, kept between 1 - scale and 0 by the drag handler
        /// so the scaled content always covers the plot.
        /// </summary>
        private float mTargetMove;
        private float mCurrentMove;
        /// <summary>
        /// Scale and right-edge index remembered by InitiateVisibleRange so ZoomIn can go back to
        /// that view.
        /// </summary>
        private float mLastScale = 1;
        /// <summary>
        /// Last drag position in graph-root space; zero means no sample yet, and OnMouseUpEvent
        /// resets both to zero.
        /// </summary>
        private float mPrevX;
        private float mPrevY;
        /// <summary>
        /// Index and raw value of the last tapped point; a second tap on the same index and value
        /// hides the marker again. -1 means nothing tapped.
        /// </summary>
        private int mPointIndex = -1;
        private float mPointValue = -1;
        private float mLastIndex;

        private GraphPoint mPoint;
        private GraphAxis mXAxis;
        private GraphAxis mYAxis;
        private GraphGrid mGrid;
        private GraphLegend mLegend;
        private List<Graph> mGraphs;

        /// <summary>
        /// Number of points per series, taken from the last series' value count in SetGraphPoints;
        /// every x mapping divides by mCount - 1.
        /// </summary>
        private int mCount;

        private bool mGridYLines;
        private bool mGridXLines;
        /// <summary>
        /// Top of the value range; stacked values are divided by it to get a y between -1 and 0.
        /// </summary>
        private float mMaxValue;
        
        private bool mZoom;
        private bool mSlide;

        public Graph Graph;
        public GraphGrid Grid;
        public Rect GraphRect;
        public Rect LegendRect;
        public Vector2 YAxisPosition;
        public Vector2 XAxisPosition;

        /// <summary>
        /// Chosen on the first sample of a drag from the dominant screen direction and cleared on
        /// pointer up, so one gesture never switches between scaling and moving.
        /// </summary>
        private DragMode mDragMode = DragMode.None;

        public Color EndPointColor;
        public Color EndPointTextColor;

        /// <summary>
        /// Label pinned just right of the plot that follows the value at the right edge; created
        /// only for a single series without a legend.
        /// </summary>
        private GraphPoint mEndPoint;

        /// <summary>
        /// Visibility per series key, filled only by SetLegend, so with no legend it stays empty
        /// and ToggleGraph does nothing.
        /// </summary>
        private Dictionary<String, Boolean> mEnableStates;
        /// <summary>
        /// Raw per-series data kept from SetGraphPoints so ToggleGraph can rebuild the stacks
        /// without the caller passing it again.
        /// </summary>
        private Dictionary<String, Data> mData;
        private List<String> mTags;
        private Boolean mSummationMode;
        private int mPointX;
        private float mPointY;
        private GraphSelectorArgh mArgh;
        /// <summary>
        /// Set once SetXAxis reports true and then handed to the selector, so SetXAxis has to run
        /// before SetSelector for it to count.
        /// </summary>
        private bool mDoubleLine;

        /// <summary>
        /// Text sizes are fractions of the control height; the setters multiply them by mSize.y and
        /// the world y scale.
        /// </summary>
        public float CharacterSize = 0.009f;
        public float CharacterOffset = 0.0067f;
        /// <summary>
        /// Divisor of the per-frame easing step: with 1 the current view closes deltaTime of the
        /// remaining gap each frame, about 1.7% at 60 fps.
        /// </summary>
        public float Smoothing = 1f;
        /// <summary>
        /// Lower bound for the number of visible points in SetVisibleRange and the limit at which
        /// drag-zooming in stops.
        /// </summary>
        public int MaxVisibleRange = 10;

        public float XAxisCharacterSize = 0.009f;
        public float YAxisCharacterSize = 0.009f;
        public float LegendCharacterSize = 0.009f;

        public Color GridFirstLineColor;
        public Color GridSecondLineColor;
        public Color GridFirstFillColor;
        public Color GridSecondFillColor;

        public Color YAxisFirstColor;
        public Color YAxisSecondColor;
        public Color XAxisColor;
        public TextAnchor YAxisTextAnchor = TextAnchor.MiddleRight;
        public GradientMode CurrentGradientMode;


        public GraphLegend Legend
        {
            get { return this.mLegend; }
        }

        /// <summary>
        /// One series: parallel lists of titles, values and empty-value flags, one entry per x
        /// index.
        /// </summary>
        public class Data
        {
            public List<String> Titles;
            public List<Single> Values;
            public List<Boolean> EmptyValues;
        }

        public GraphSelectorArgh Selector
        {
            get { return this.mArgh; }
        }

        public enum DragMode
        {
            None,
            Scale,
            Move
        }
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
            GRADIENT_POINT_TO_POINT,
        }

        /// <summary>
        /// Stores the mode and hands every existing series the enum name as a string; series made
        /// later get CurrentGradientMode in SetGraphPoints.
        /// </summary>
        public GradientMode GraphGradeintMode
        {
            set
            {
                CurrentGradientMode = value;
                foreach (var graph in this.mGraphs)
                    graph.GradientMode = value.ToString();
            }
        }

        public Boolean HighlightedMode
        {
            set
            {
                foreach (var graph in this.mGraphs)
                    graph.HighlightedMode = value;
            }
        }
        
        /// <summary>
        /// Returns null when no series has the key.
        /// </summary>
        public Graph GetGraph(String key)
        {
            return mGraphs.FirstOrDefault(arg => arg.Key == key);
        }

        /// <summary>
        /// Remembered so that a grid created later by SetGrid gets the same setting, and also
        /// applied at once if the grid exists.
        /// </summary>
        public bool GridYLines
        {
            set
            {
                this.mGridYLines = value;
                if(this.mGrid != null)
                    this.mGrid.YLines = value;
            }
        }

        public bool GridXLines
        {
            set
            {
                this.mGridXLines = value;
                if(this.mGrid != null)
                    this.mGrid.XLines = value;
            }
        }

        public bool ZoomEnabled
        {
            set { this.mZoom = value; }
        }

        public bool SlideEnabled
        {
            set { this.mSlide = value; }
        }

        /// <summary>
        /// Setting the size also moves the graph root to the top-left corner of GraphRect; y adds
        /// the rect height because local y grows downward into negatives. Example: size 200x100 and
        /// GraphRect (0.1, 0.1, 0.8, 0.8) give position (20, 90) and scale (160, 80).
        /// </summary>
        public Vector2 Size
        {
            get { return this.mSize; }
            set
            {
                this.mSize = value;
                this.mGraphRoot.localPosition = new Vector3(this.mSize.x * this.GraphRect.x, this.mSize.y * this.GraphRect.y + this.mSize.y * this.GraphRect.height);
                this.mGraphRoot.localScale = new Vector3(this.mSize.x * this.GraphRect.width, this.mSize.y * this.GraphRect.height, 1);
            }
        }

        /// <summary>
        /// While true the selector is being dragged, so code that would set its x position leaves
        /// it alone.
        /// </summary>
        public Boolean ArghDragState { get; set; }

        /// <summary>
        /// Keeps the current zoom and scrolls so that index is the right edge. Example: mCount 31
        /// and scale 3 give a range of 10; Select(20) shows 10 to 20. Near the start the range
        /// shrinks to index, and SetVisibleRange then clamps it back up to MaxVisibleRange.
        /// </summary>
        public void Select(int index)
        {
            this.mLastIndex = index;
            var range = (this.mCount - 1) / this.mTargetScale;
            range = Mathf.Min(range, index);
            this.SetVisibleRange(index - range, range, false);
        }

        /// <summary>
        /// Flips one series, keeping at least one enabled, then rebuilds every enabled series from
        /// mData so the stacks close over a hidden series. Expects every key in mData to have an
        /// enable state from SetLegend.
        /// </summary>
        public void ToggleGraph(String key)
        {
            if (!this.mEnableStates.ContainsKey(key))
            {
                return;
            }
            
            // Counts enabled series; when the key is the only enabled one the toggle is refused,
            // so the plot never goes empty.
            var count = 0;
            mEnableStates.ForEach(delegate(KeyValuePair<String, Boolean> pair)
            {
                count += pair.Value ? 1 : 0;
            });
            if (count == 1 && mEnableStates[key])
            {
                return;
            }


            this.mEnableStates[key] = !this.mEnableStates[key];
            
            // Графики
            this.mGraphs.First(v => v.Key == key).gameObject.SetActive(this.mEnableStates[key]);

            // Stacking as in SetGraphPoints: each enabled series gets the running total as its
            // base. Example: A = [1, 2], B = [3, 4] give A from [0, 0] to [1, 2] and B from [1, 2]
            // to [4, 6]; with A hidden, B is drawn from [0, 0] to [3, 4].
            List<Single> summationResult = null;
            foreach (var pair in this.mData)
            {
                var colorKey = pair.Key;
                if (!this.mEnableStates[colorKey])
                {
                    continue;
                }

                var titles = pair.Value.Titles;
                // Copied so adding the running total never changes the values kept in mData.
                var values = new List<Single>(pair.Value.Values);
                var emptyValues = pair.Value.EmptyValues;

                // The base list is sized from the first enabled series, so all series must have
                // the same number of values.
                if (summationResult == null)
                {
                    summationResult = new List<Single>();
                    for (var i = 0; i < values.Count; i++)
                    {
                        summationResult.Add(0);
                    }
                }

                if (this.mSummationMode)
                {
                    // Применим суммирование
                    for (var i = 0; i < summationResult.Count; i++)
                    {
                        values[i] += summationResult[i];
                    }
                }
                
                var graph = this.mGraphs.First(v => v.Key == colorKey);
                graph.SetValues(summationResult, values, titles, emptyValues, this.mMaxValue);

                this.mGrid.SetEmptyValuesTexture(graph.EmptyValuesTexture);
                
                // Without summation the base stays all zeros, so every series is drawn from the
                // bottom.
                if (this.mSummationMode)
                {
                    summationResult = values;
                }
            }

            // Легенда
            this.mLegend.Toggle(key);

            // The selector gets the new state too, so it agrees with the legend.
            this.mArgh.SetVisibility(key, this.mEnableStates[key]);

            // Если на графиковой поверхности уже был поставлен маркер
            if (this.mPoint)
            {
                // Скорректируем его позицию по оси y при переключении видимостью графика, с которым
                // ассоциирован этот маркер
                if (this.mPoint.GraphKey != string.Empty)
                {
                    // The stacks just changed, so the marker's y is read again from its series at
                    // the stored x, with the same mapping as in ShowTitleOfPoint.
                    this.mPoint.YPosition = this.mGraphs.First(v => v.Key == this.mPoint.GraphKey).GetSummatedValue(this.mPointX) /
                                            this.mMaxValue - 1;
                }


                // A marker that belongs to the toggled series is hidden with it and shown again
                // when it comes back.
                if (this.mPoint.GraphKey == key && !this.mPoint.Hide)
                {
                    this.mPoint.Hide = true;
                }
                else if (this.mPoint.GraphKey == key && this.mPoint.Hide)
                {
                    this.mPoint.Hide = false;
                }
            }
        }

        public void SetLegendText(string key, string text)
        {
            this.mLegend.SetText(key, text);
        }

        /// <summary>
        /// Builds the graph root and the collider for pointer input. Must run before every other
        /// setter, and before Size is set, since they all use mGraphRoot, mTransform or mColorSets.
        /// </summary>
        public void Init(List<AreaGraphControlScript.ColorSet> colorSets)
        {
            this.mTransform = this.transform;
            var graphsRoot = new GameObject("Graphs_root");
            this.mGraphRoot = graphsRoot.transform;
            this.mGraphRoot.parent = this.mTransform;
            this.mGraphRoot.MoveToLayer(this.mTransform);
            this.mGraphRoot.localPosition = Vector3.zero;
            this.mGraphRoot.localRotation = Quaternion.identity;
            this.mGraphRoot.localScale = Vector3.one;
            // A box collider on an empty object keeps unit x and y size; centering it at (0.5,
            // -0.5) makes it cover exactly the plot area from x 0 to 1 and y 0 to -1. The z size
            // is kept thin.
            var boxCollider = graphsRoot.AddComponent<BoxCollider>();
            boxCollider.size = new Vector3(boxCollider.size.x, boxCollider.size.y, 0.01f);
            boxCollider.center = new Vector3(0.5f, -0.5f, 0);

            this.mGraphs = new List<Graph>();

            this.mColorSets = new Dictionary<String, AreaGraphControlScript.ColorSet>();

            foreach (var colorSet in colorSets)
            {
                // Dictionary.Add throws on a duplicate color set name.
                this.mColorSets.Add(colorSet.Name, colorSet);
            }
            
            this.mEnableStates = new Dictionary<String, Boolean>();
            
            // All three handlers are keyed by the graph root's collider; OnDestroy removes them
            // with the same collider.
            InputMaster.Instance.AddPointDragEventHandler(this.mGraphRoot.GetComponent<Collider>(), OnMouseDragEvent);
            InputMaster.Instance.AddPointUpEventHandler(this.mGraphRoot.GetComponent<Collider>(), OnMouseUpEvent);
            InputMaster.Instance.AddPointClickEventHandler(this.mGraphRoot.GetComponent<Collider>(), OnMouseClickEvent);
        }

        /// <summary>
        /// Creates one Graph per data entry in dictionary order, each colored by the color set with
        /// its key, stacks values when summationMode is set and stores the inputs for later
        /// restacking. Each call adds new series, so it is meant to run once. SetGrid must come
        /// first, since the grid receives each series' empty-value texture.
        /// </summary>
        public void SetGraphPoints(Dictionary<String, Data> data, Single maxValue, Boolean summationMode, List<String> tags)
        {
            List<Single> summationResult = null;
            // Each later series is placed 0.01 further along negative z (-0.01, -0.02, ...) so
            // overlapping areas never share a depth.
            var z = -0.01f;
            var k = 1;
            foreach (var pair in data)
            {
                var key = pair.Key;
                var titles = pair.Value.Titles;
                var values = new List<Single>(pair.Value.Values);
                var emptyValues = pair.Value.EmptyValues;

                if (summationResult == null)
                {
                    summationResult = new List<Single>();
                    for (var i = 0; i < values.Count; i++)
                    {
                        summationResult.Add(0);
                    }
                }

                if (summationMode)
                {
                    // Применим суммирование
                    for (var i = 0; i < summationResult.Count; i++)
                    {
                        values[i] += summationResult[i];
                    }
                }

                // Cloned from the Graph prefab field, so that field must be assigned.
                var graph = (Graph)Instantiate(this.Graph);
                graph.name = "Graph_" + key;
                graph.SetValues(summationResult, values, titles, emptyValues, maxValue);
                graph.GradientMode = this.CurrentGradientMode.ToString();
                this.mGrid.SetEmptyValuesTexture(graph.EmptyValuesTexture);
                var colorSet = this.mColorSets[key];
                graph.SetColors(colorSet.GraphTopColor, colorSet.GraphDownColor, colorSet.GraphLineColor, colorSet.Name);
                this.mGraphs.Add(graph);

                var graphTransform = graph.transform;
                graphTransform.parent = this.mGraphRoot;
                graphTransform.MoveToLayer(this.mGraphRoot);
                graphTransform.localPosition = new Vector3(0.5f, -0.5f, z*k);
                graphTransform.localScale = Vector3.one;
                
                if (summationMode)
                {
                    summationResult = values;
                }
                k ++;
            }

            // Point count comes from the last series built; with empty data mCount keeps its old
            // value.
            if (summationResult != null)
                this.mCount = summationResult.Count;

            foreach (var graph in this.mGraphs)
                graph.UpdateAspectRatio();

            this.mMaxValue = maxValue;
            this.mData = data;
            this.mSummationMode = summationMode;
            this.mTags = tags;

            // The end-point label only appears for a single series when no legend exists yet, so
            // calling SetLegend before this method suppresses it.
            if (data.Count == 1 && this.mLegend == null)
            {
                var go = new GameObject("End Point");
                go.transform.localScale = Vector3.one;
                go.transform.parent = this.mGraphRoot;
                go.MoveToLayer(this.mGraphRoot);
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                this.mEndPoint = go.AddComponent<GraphPoint>();
                this.mEndPoint.CharacterSize = this.CharacterSize * this.mSize.y * this.mTransform.lossyScale.y;
                this.mEndPoint.DisableOutOfRange = true;
                this.mEndPoint.Init(true);
                this.mEndPoint.ResetScale();
                this.mEndPoint.Color = this.EndPointColor;
                this.mEndPoint.TextColor = this.EndPointTextColor;
                this.mEndPoint.Title = "0";
                // Just past the right edge (x 1) and at the bottom (y -1); UpdateGraphView moves
                // it to the current right-edge value each frame.
                this.mEndPoint.XPosition = 1.015f;
                this.mEndPoint.YPosition = -1;
            }
        }

        /// <summary>
        /// Builds or updates the y axis; values are the tick values, fromValue and toValue the full
        /// range. Needs at least two ticks to know the step, and appends toValue with an empty
        /// title to the caller's lists.
        /// </summary>
        public void SetYAxis(List<Single> values, List<String> titles, Single fromValue, Single toValue, String title)
        {
            if (values.Count < 2)
            {
                return;
            }

            if (this.mGrid != null)
            {
                // The grid row count may be fractional when toValue is not on a tick. Example:
                // ticks [0, 10, 20, 30] and toValue 35: step 10, (35 - 30) / 10 = 0.5, count 4 -
                // 0.5 = 3.5. This must run before toValue is appended.
                this.mGrid.YCount = values.Count - (1 - (toValue - values[values.Count - 1]) / (values[1] - values[0]));
            }

            if (this.mYAxis == null)
            {
                var go = new GameObject("Y_Axis");
                go.transform.parent = this.mTransform;
                go.MoveToLayer(this.mTransform);
                go.transform.localPosition = new Vector3(this.mSize.x * this.YAxisPosition.x, this.mSize.y - this.mSize.y * this.YAxisPosition.y, 0);
                go.transform.localRotation = Quaternion.identity;
                // The axis uses the same scale as the graph root, so its values map onto the
                // plot's unit space.
                go.transform.localScale = new Vector3(this.mGraphRoot.localScale.x, this.mGraphRoot.localScale.y, 1);
                this.mYAxis = go.AddComponent<GraphAxis>();
            }

            values.Add(toValue);
            titles.Add(String.Empty);

            // Text size depends on the control's world y scale as well as its height, so a scaled
            // parent does not shrink or grow the labels relative to the plot.
            this.mYAxis.CharacterSize = this.YAxisCharacterSize * this.mSize.y * this.mTransform.lossyScale.y;
            this.mYAxis.CharacterOffset = this.CharacterOffset * this.mSize.y * this.mTransform.lossyScale.y;
            this.mYAxis.Direction = Vector2.up;
            this.mYAxis.textAnchor = this.YAxisTextAnchor;
            this.mYAxis.SetValues(values, titles, fromValue, toValue, this.YAxisFirstColor, this.YAxisSecondColor);
            this.mYAxis.Title = title;

            this.UpdatePositions();
        }

        /// <summary>
        /// Builds or updates the x axis with one title per point. Its grid column count is set only
        /// when the grid already exists.
        /// </summary>
        public void SetXAxis(List<String> titles)
        {
            if (this.mGrid != null)
            {
                this.mGrid.XCount = titles.Count;
            }

            if (this.mXAxis == null)
            {
                var go = new GameObject("X_Axis");
                go.transform.parent = this.mTransform;
                go.MoveToLayer(this.mTransform);
                go.transform.localPosition = new Vector3(this.mSize.x * this.XAxisPosition.x, this.mSize.y - this.mSize.y * this.XAxisPosition.y, 0);
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = new Vector3(this.mGraphRoot.localScale.x, this.mGraphRoot.localScale.y, 1);
                this.mXAxis = go.AddComponent<GraphAxis>();
            }

            this.mXAxis.CharacterSize = this.XAxisCharacterSize * this.mSize.y * this.mTransform.lossyScale.y;
            this.mXAxis.CharacterOffset = this.CharacterOffset* this.mSize.y * this.mTransform.lossyScale.y;
            this.mXAxis.Direction = Vector2.right;
            this.mXAxis.textAnchor = TextAnchor.UpperCenter;
            // A true result sets the selector into double-line mode; this is never turned back
            // off.
            if (this.mXAxis.SetValues(titles, this.XAxisColor))
            {
                this.mDoubleLine = true;
            }
            this.UpdatePositions();
        }

        /// <summary>
        /// Creates the selector once and sets it up with the color sets for colorKeys and a rect
        /// matching the graph root's placement in control space. Calling it again sets up the same
        /// selector again. The event and raiser are only stored for the selector.
        /// </summary>
        public void SetSelector(List<String> colorKeys, String paramKey, evvoLin.Platform.Entity.Event ev, Action<evvoLin.Platform.Entity.Event> raiser)
        {
            if (this.mArgh == null)
            {
                var go = new GameObject("Selector");
                go.SetParent(this.mTransform, true);
                this.mArgh = go.AddComponent<GraphSelectorArgh>();
            }
            var colorSets = new List<AreaGraphControlScript.ColorSet>();
            foreach (var colorKey in colorKeys)
            {
                colorSets.Add(this.mColorSets[colorKey]);
            }
            this.mArgh.Init(colorSets, colorKeys, this.mDoubleLine, this, new Rect(this.GraphRect.x*this.mSize.x, this.GraphRect.y*this.mSize.y + this.mSize.y*this.GraphRect.height, this.mSize.x * this.GraphRect.width,  this.mSize.y * this.GraphRect.height));
            this.mArgh.Event = ev;
            this.mArgh.ParamKey = paramKey;
            this.mArgh.Raiser = raiser;
        }

        /// <summary>
        /// Builds the legend once and registers each color key as enabled. Dictionary.Add throws if
        /// a key is registered twice, so repeated calls with the same keys fail.
        /// </summary>
        public void SetLegend(List<String> values, List<String> colorTextvalues, List<String> colorKeys, Action<string> raiser)
        {
            if (this.mLegend == null)
            {
                var go = new GameObject("Legend");
                go.transform.parent = this.mTransform;
                go.MoveToLayer(this.mTransform);
                go.transform.localScale = new Vector3(this.mSize.x * this.LegendRect.width, this.mSize.y * this.LegendRect.height, 1);
                go.transform.localPosition = new Vector3(this.mSize.x * this.LegendRect.x, this.mSize.y - this.mSize.y * this.LegendRect.y, 0);
                go.transform.localRotation = Quaternion.identity;
                this.mLegend = go.AddComponent<GraphLegend>();
            }

            var colorSets = new List<AreaGraphControlScript.ColorSet>();
            foreach (var colorKey in colorKeys)
            {
                colorSets.Add(this.mColorSets[colorKey]);

                // Включим ключ в значения. По умолчанию, включен.
                this.mEnableStates.Add(colorKey, true);
            }

            this.mLegend.CharacterSize = this.LegendCharacterSize * this.mSize.y * this.mTransform.lossyScale.y;
            this.mLegend.CharacterOffset = this.CharacterOffset * this.mSize.y * this.mTransform.lossyScale.y;
            this.mLegend.TextAnchor = TextAnchor.MiddleLeft;
            this.mLegend.SetValues(values, colorTextvalues, colorSets, colorKeys, raiser);
            this.UpdatePositions();
        }

        /// <summary>
        /// Sizes the grid from the axis tick counts, or 3 by 3 when an axis does not exist yet, so
        /// calling it after the axis setters gives matching lines.
        /// </summary>
        public void SetGrid()
        {
            var xCount = 3.0f;
            var yCount = 3.0f;

            if (this.mXAxis != null)
            {
                xCount = this.mXAxis.ValuesCount;
            }

            if (this.mYAxis != null)
            {
                yCount = this.mYAxis.ValuesCount;
            }

            this.SetGrid(xCount, yCount);
        }

        /// <summary>
        /// The grid is cloned from the Grid prefab field on first use and placed to fill the unit
        /// plot; later calls only update counts, line flags and colors.
        /// </summary>
        public void SetGrid(Single xCount, Single yCount)
        {
            if (this.mGrid == null)
            {
                this.mGrid = (GraphGrid)Instantiate(this.Grid);
                this.mGrid.name = "Grid";
                this.mGrid.transform.parent = this.mGraphRoot;
                this.mGrid.transform.MoveToLayer(this.mGraphRoot);
                this.mGrid.transform.localPosition = new Vector3(0.5f, -0.5f, 0);
                this.mGrid.transform.localRotation = Quaternion.identity;
                this.mGrid.transform.localScale = Vector3.one;
            }

            this.mGrid.XCount = xCount;
            this.mGrid.YCount = yCount;
            this.mGrid.XLines = this.mGridXLines;
            this.mGrid.YLines = this.mGridYLines;
            this.mGrid.SetColors(this.GridFirstLineColor, this.GridSecondLineColor, this.GridFirstFillColor, this.GridSecondFillColor);
        }

        /// <summary>
        /// Jumps to the range at once and stores its right edge and scale as the view ZoomIn goes
        /// back to.
        /// </summary>
        public void InitiateVisibleRange(Single index, Single range)
        {
            mLastIndex = SetVisibleRange(index, range, false);
            mLastScale = mTargetScale;
        }

        /// <summary>
        /// state "out" shows every point at once, "in" animates back to the stored range, and any
        /// other value keeps the range just set.
        /// </summary>
        public void InitiateVisibleRange(Single index, Single range, String state)
        {
            mLastIndex = SetVisibleRange(index, range, false);
            mLastScale = mTargetScale;
            // Режим после перезахода на эту вкладку
            if (state == "out")
            {
                ZoomOut();
                mCurrentScale = mTargetScale;
                mCurrentMove = mTargetMove;
            }
            else if (state == "in") ZoomIn();
        }

        /// <summary>
        /// Converts a point range into target scale and move and returns the right-edge index.
        /// Example: mCount 31, MaxVisibleRange 10, index 5, range 10: scale 30 / 10 = 3, move -5 *
        /// 3 / 30 = -0.5, return 15. Without animation the current values are set and drawn at
        /// once.
        /// </summary>
        public float SetVisibleRange(float index, float range, bool animatedTransition)
        {
            range = Mathf.Clamp(range, MaxVisibleRange, mCount);
            // Keeps the window inside the data so the computed move stays between 1 - scale and 0.
            index = Mathf.Clamp(index, 0, mCount - range - 1);

            mTargetScale = (mCount - 1) / range;
            mTargetMove = -index * mTargetScale / (mCount - 1);

            if (!animatedTransition)
            {
                mCurrentScale = mTargetScale;
                mCurrentMove = mTargetMove;
                Update();
            }

            return index + range;
        }

        /// <summary>
        /// Only sets targets; the frame update eases to the full view.
        /// </summary>
        public void ZoomOut()
        {
            mTargetMove = 0;
            mTargetScale = 1;
        }

        public void ZoomIn()
        {
            // Works out the range from the scale stored by InitiateVisibleRange and animates to
            // the range ending at mLastIndex.
            var range = (this.mCount - 1) / this.mLastScale;
            this.SetVisibleRange(mLastIndex - range, range, true);
        }

        /// <summary>
        /// Fills the selector with every series' title and empty flag at index x, plus the axis
        /// title and tag. x must be a valid index into mTags and the series. The selector is moved
        /// to x unless it is being dragged.
        /// </summary>
        public void ShowTitleOfPoint(int x)
        {
            var axisTitle = this.mXAxis.GetTitle(x);
            var valueTitles = new Dictionary<String, String>();
            var emptyValuesState = new Dictionary<String, Boolean>();
            var tag = this.mTags[x];
            foreach (var graph in this.mGraphs)
            {
                valueTitles.Add(graph.Key, graph.GetTitle(x));
                emptyValuesState.Add(graph.Key, graph.GetIsEmptyValue(x));
            }
            
            this.mArgh.SetData(valueTitles, emptyValuesState, axisTitle, tag);
            if (!this.ArghDragState)
            {
                // Index to plot x: x / (mCount - 1) * scale + move. Example: x 15, mCount 31,
                // scale 3, move -0.5 give 1.0, the right edge.
                this.mArgh.PositionX = (float)x / (float)(this.mCount - 1) * this.mCurrentScale + this.mCurrentMove;
            }
            this.mPointIndex = x;
        }

        /// <summary>
        /// Places the marker on the series nearest the tapped y at index x. Here y is compared
        /// directly with stacked data values, so the caller passes it in data units.
        /// </summary>
        public void ShowTitleOfPoint(int x, Single y)
        {
            // Найдём значение графика, которое наиболее близко к заданному
            Graph graph = null;
            // Picks the enabled series whose stacked value is nearest the tapped y. Only
            // differences below mMaxValue count; with none, nothing is shown. An empty
            // mEnableStates, meaning no legend, treats every series as enabled.
            var minDiff = mMaxValue;
            foreach (var g in this.mGraphs)
            {
                if (this.mEnableStates.Count > 0 && !this.mEnableStates[g.Key])
                {
                    continue;
                }

                var v = g.GetSummatedValue(x);
                var diff = Mathf.Abs(v - y);
                if (diff < minDiff)
                {
                    graph = g;
                    minDiff = diff;
                }
            }

            if (graph == null) return;
            var title = graph.GetTitle(x);
            // Maps the stacked value into plot space: value 50 with max 100 gives -0.5, halfway
            // down.
            var yValue = graph.GetSummatedValue(x)/this.mMaxValue - 1;

            if (this.mPoint == null)
            {
                var go = new GameObject("Point");
                go.transform.localScale = Vector3.one;
                go.transform.parent = this.mGraphRoot;
                go.MoveToLayer(this.mGraphRoot);
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                this.mPoint = go.AddComponent<GraphPoint>();
                this.mPoint.CharacterSize = this.CharacterSize * this.mSize.y * this.mTransform.lossyScale.y;
                this.mPoint.Init();
                this.mPoint.ResetScale();

            }

            this.mPoint.Color = graph.MainColor;
            this.mPoint.Title = title;

            // A second tap on the same point toggles the marker off and clears its series key, so
            // ToggleGraph stops adjusting it.
            if (x == this.mPointIndex && graph.GetValue(x) == this.mPointValue && !this.mPoint.Hide)
            {
                this.mPoint.Hide = true;
                this.mPoint.GraphKey = String.Empty;
            }
            else
            {
                this.mPoint.Hide = false;
                this.mPoint.GraphKey = graph.Key;
            }

            this.mPoint.XPosition = (float)x / (float)(this.mCount - 1) * this.mCurrentScale + this.mCurrentMove;
            this.mPoint.YPosition = yValue;
            this.mPointIndex = x;
            this.mPointValue = graph.GetValue(x);
            this.mPointX = x;

        }

        /// <summary>
        /// Plot x to point index, the inverse of the mapping in ShowTitleOfPoint, rounded to the
        /// nearest point.
        /// </summary>
        public void SetArghPositionX(float x)
        {
            var ind = Mathf.RoundToInt((x / this.mCurrentScale - this.mCurrentMove / this.mCurrentScale) * (this.mCount - 1));
            this.ShowTitleOfPoint(ind);
        }



        /// <summary>
        /// Recomputes placement of the graph root, legend, axes and marker from mSize and the
        /// layout rects after any component is added or the control is re-enabled.
        /// </summary>
        private void UpdatePositions()
        {
            this.mGraphRoot.localPosition = new Vector3(this.mSize.x * this.GraphRect.x, this.mSize.y * this.GraphRect.y + this.mSize.y * this.GraphRect.height,
                                                   0);
            this.mGraphRoot.localScale = new Vector3(this.mSize.x * this.GraphRect.width, this.mSize.y * this.GraphRect.height, 1);

            if (this.mLegend != null)
            {
                this.mLegend.transform.localScale = new Vector3(this.mSize.x * this.LegendRect.width, this.mSize.y * this.LegendRect.height, 1);
                // Legend y adds its height, like the graph root, so LegendRect is measured from
                // the top-left corner.
                this.mLegend.transform.localPosition = new Vector3(this.mSize.x * this.LegendRect.x, this.mSize.y * this.LegendRect.y + this.mSize.y * this.LegendRect.height, 0);
            }
            if (this.mGraphs != null)
            {
                foreach (var graph in this.mGraphs)
                {
                    graph.UpdateAspectRatio();
                }
            }
            if (this.mYAxis != null)
            {
                this.mYAxis.transform.localPosition = new Vector3(this.mSize.x * this.YAxisPosition.x, this.mSize.y * this.YAxisPosition.y, 0);
                this.mYAxis.transform.localScale = new Vector3(this.mGraphRoot.localScale.x, this.mGraphRoot.localScale.y, 1);
                this.mYAxis.ResetScale();
            }
            if (this.mXAxis != null)
            {
                this.mXAxis.transform.localPosition = new Vector3(this.mSize.x * this.XAxisPosition.x, this.mSize.y * this.XAxisPosition.y, 0);
                this.mXAxis.transform.localScale = new Vector3(this.mGraphRoot.localScale.x, this.mGraphRoot.localScale.y, 1);
                this.mXAxis.ResetScale();
            }

            if (this.mPoint != null)
            {
                this.mPoint.ResetScale();
            }
        }

        /// <summary>
        /// Converts the world hit point into graph-root space and rounds it to the nearest index.
        /// Example: x 1.0 at scale 3 and move -0.5 gives (1 / 3 + 0.5 / 3) * 30 = 15.
        /// </summary>
        private void OnMouseClickEvent(Collider col, InputMaster.PointerClickArgs args)
        {
            var hitPoint = this.mGraphRoot.InverseTransformPoint(args.HitPoint);
            var ind = Mathf.RoundToInt((hitPoint.x / this.mCurrentScale - this.mCurrentMove / this.mCurrentScale) * (this.mCount - 1));
            this.ShowTitleOfPoint(ind);
        }

        /// <summary>
        /// Horizontal drags pan and vertical drags zoom around the pointer. Pan only takes effect
        /// when mZoom is set, and zoom only when mSlide is set.
        /// </summary>
        private void OnMouseDragEvent(Collider col, InputMaster.PointerDragArgs args)
        {
            if (this.mDragMode == DragMode.None)
            {
                if (Mathf.Abs(args.ScreenPositionDelta.x) > Mathf.Abs(args.ScreenPositionDelta.y))
                {
                    this.mDragMode = DragMode.Move;
                }
                else
                {
                    this.mDragMode = DragMode.Scale;
                }
            }

            // Points on screen at the target scale; with mCount 31 and scale 3 it is 11.
            var cCount = Mathf.CeilToInt(this.mCount / this.mTargetScale); //количество отображающихся значений на экране
            var hitPoint = args.HitPoint;
            hitPoint = mGraphRoot.InverseTransformPoint(hitPoint);

            if (this.mPrevY == 0)
            {
                this.mPrevY = hitPoint.y;
            }
            if (this.mPrevX == 0)
            {
                this.mPrevX = hitPoint.x;
            }
            var moveY = 0f;
            var moveX = 0f;
            
            if (this.mSlide && this.mDragMode == DragMode.Scale)
            {   
                moveY = hitPoint.y - this.mPrevY;
            }

            if (this.mZoom && this.mDragMode == DragMode.Move)
            {
                moveX = hitPoint.x - this.mPrevX;
            }

            // Blocks further zooming in once no more than MaxVisibleRange + 1 points are visible;
            // zooming out is still allowed.
            if (moveY > 0 && cCount <= this.MaxVisibleRange + 1)
            {
                moveY = 0;
            }

            // Zooming shifts the move by the pointer's distance from the current offset, so
            // content under the finger stays roughly in place while the scale grows by the same
            // factor.
            mTargetMove += moveX - moveY * (hitPoint.x - this.mTargetMove);
            mTargetScale += moveY * mTargetScale;

            // Scale never goes below 1, which would show less than the full data, and the move is
            // clamped so neither edge pulls inside the plot.
            mTargetScale = Mathf.Max(1, mTargetScale); //Чтобы не могли приблизить до нуля
            mTargetMove = Mathf.Clamp(mTargetMove, 1 - mTargetScale, 0); //Чтобы не смещало за границы

            this.mPrevY = hitPoint.y;
            this.mPrevX = hitPoint.x;
        }

        /// <summary>
        /// Ends the gesture so the next drag picks its mode again and starts from fresh previous
        /// positions.
        /// </summary>
        private void OnMouseUpEvent(Collider col, InputMaster.PointerUpArgs args)
        {
            this.mPrevX = 0;
            this.mPrevY = 0;
            this.mDragMode = DragMode.None;
        }

        /// <summary>
        /// Before Init there is no graph root to lay out, so enabling the control early is ignored.
        /// </summary>
        private void OnEnable()
        {
            if (this.mGraphRoot == null)
                return;
            this.UpdatePositions();
        }

        private void Update()
        {
            this.UpdateGraphView();
        }

        /// <summary>
        /// Eases the view toward its targets and pushes the current scale and move to every child,
        /// also updating the labels for the point at the right edge. Returns early until Init has
        /// built the graph root. Also called directly by SetVisibleRange for immediate jumps.
        /// </summary>
        public void UpdateGraphView()
        {
            if (this.mGraphRoot == null)
            {
                return;
            }
            mCurrentMove = Mathf.Lerp(mCurrentMove, mTargetMove, Time.deltaTime / Smoothing);
            mCurrentScale = Mathf.Lerp(mCurrentScale, mTargetScale, Time.deltaTime / Smoothing);

            // Index at the plot's right edge (plot x = 1), the inverse of the index-to-x mapping;
            // with scale 3, move -0.5 and mCount 31 it is 15.
            var pos = (1f / mCurrentScale - (mCurrentMove / mCurrentScale)) * (mCount - 1);
            var cPos = Mathf.CeilToInt(pos);
            var fPos = Mathf.FloorToInt(pos);

            var frac = pos - fPos;

            var titles = new Dictionary<String, String>();
            var emptyValues = new Dictionary<String, Boolean>();
            
            foreach (var graph in this.mGraphs)
            {
                graph.Move = mCurrentMove;
                graph.Scale = mCurrentScale;

                // Subtracting 0.05 keeps a value a hair above a whole index on that index instead
                // of rounding up to the next.
                titles.Add(graph.Key, graph.GetTitle(Mathf.CeilToInt(pos - 0.05f)));
                emptyValues.Add(graph.Key, graph.GetIsEmptyValue(Mathf.CeilToInt(pos - 0.05f)));
            }

            if (this.mEndPoint != null)
            {
                // Uses the first series only, which is the only one when the end point exists; an
                // empty value shows a fixed placeholder title.
                this.mEndPoint.Title = emptyValues[this.mGraphs[0].Key] ? "н/д" : titles[this.mGraphs[0].Key];
                // Interpolates between the points on each side of the right edge so the label
                // slides smoothly; a zero max value is treated as 1 to avoid dividing by zero.
                this.mEndPoint.YPosition = -(1f - Mathf.Lerp(this.mGraphs[0].GetValue(fPos), this.mGraphs[0].GetValue(cPos), frac) / (mMaxValue == 0 ? 1 : mMaxValue));
            }

            if (this.mLegend != null)
            {
                this.mLegend.SetColorTexts(titles, emptyValues);
            }

            if (this.mGrid != null)
            {
                this.mGrid.Move = mCurrentMove;
                this.mGrid.Scale = mCurrentScale;
            }

            if (this.mXAxis != null)
            {
                this.mXAxis.Move = mCurrentMove;
                this.mXAxis.Scale = mCurrentScale;
            }

            if (this.mPoint != null)
            {
                // The marker and the selector keep their index and are placed again each frame, so
                // they move with panning and zooming.
                this.mPoint.XPosition = (float)this.mPointIndex / (float)(this.mCount - 1) * this.mCurrentScale + this.mCurrentMove;
            }

            if (this.mArgh != null && !this.ArghDragState)
            {
                this.mArgh.PositionX = (float)this.mPointIndex / (float)(this.mCount - 1) * this.mCurrentScale + this.mCurrentMove;
            }
        }

        /// <summary>
        /// Removes the three handlers registered in Init using the same collider; this relies on
        /// Init having run.
        /// </summary>
        private void OnDestroy()
        {
            InputMaster.Instance.RemovePointDragHandler(this.mGraphRoot.GetComponent<Collider>());
            InputMaster.Instance.RemovePointUpHandler(this.mGraphRoot.GetComponent<Collider>());
            InputMaster.Instance.RemovePointClickHandler(this.mGraphRoot.GetComponent<Collider>());
        }
    }
}
