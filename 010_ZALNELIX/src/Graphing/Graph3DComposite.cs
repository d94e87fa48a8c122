/*
 * Builds a 3D chart out of one main Graph3D and any number of slave Graph3D layers, placed in
 * front of a grid, with an X and a Y Graph3DAxis, a legend, a title and three grey cube frames.
 * The setup order matters. Awake fills the colour lookup, Size and Index must be set, and SetXAxis
 * and SetLegend must run before SetGraphPoints, which needs the X axis frame collider and the
 * legend checkers. SetGraphPoints stacks each series on the previous one when summation is on, and
 * UpdateGraphPoints restacks them when visibility changes. Every frame, Update animates between
 * the collapsed and exposed states and eases move and scale toward targets set by pointer drags,
 * SetVisibleRange or Graph3DSync. It then pushes the eased move and scale to the graphs, grid and
 * X axis.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using evvoLin.Platform.Entity;
using Event = evvoLin.Platform.Entity.Event;
using Color = UnityEngine.Color;
using Transform = UnityEngine.Transform;
using TextAlignment = UnityEngine.TextAlignment;
using TextAnchor = UnityEngine.TextAnchor;

namespace Graphing
{
    /// <summary>
    /// A graph made composed of Graph3D objects.
    /// Contains an axis, notches, and a surface.
    /// </summary>
    public class Graph3DComposite : MonoBehaviour
    {
        /// <summary>
        /// Named colour triple. Awake keys mColorSets by Name, so every data key and legend key
        /// passed to SetGraphPoints and SetLegend must match one Name.
        /// </summary>
        [Serializable]
        public class ColorSet
        {
            public string Name;
            /// <summary>
            /// Used as the line colour of a graph and as its colour in the legend.
            /// </summary>
            public Color MainColor;
            /// <summary>
            /// Passed to Graph3D.SetColors together with CapColor and Name.
            /// </summary>
            public Color IllumColor;
            public Color CapColor;
        }

        #region fields

        /// <summary>
        /// Prefab for main graph
        /// </summary>
        public Graph3D MainGraphPrefab;
        /// <summary>
        /// Prefab for slave graphs
        /// </summary>
        public Graph3D SlaveGraphPrefab;
        /// <summary>
        /// Notch meches for X axis
        /// </summary>
        public GameObject NotchPrefab;
        /// <summary>
        /// Frame mesh for selected value in the X axis
        /// </summary>
        public GameObject FramePrefab;
        /// <summary>
        /// Legend prefab
        /// </summary>
        public GraphCustomLegend LegendPrefab;

        /// <summary>
        /// Main graph instance
        /// </summary>
        public Graph3D MainGraph;
        /// <summary>
        /// Slave graphs instances
        /// </summary>
        public List<Graph3D> SlaveGraphs;
        /// <summary>
        /// Grid
        /// </summary>
        public Graph3DGrid Grid;
        /// <summary>
        /// Max visible range in graphs.
        /// <para>Even if userr zoom out max minimum value of visible will not cross the border of <see cref="MaxVisibleRange"/></para>
        /// </summary>
        public int MaxVisibleRange;
        /// <summary>
        /// Margins from (0, 0) corner, left, right, top, bottom
        /// </summary>
        public Vector4 Margins;
        /// <summary>
        /// Character size in 3d pixels = 0.1mm
        /// </summary>
        public float CharacterSize;
        /// <summary>
        /// Space between the axis and graph in 3d pixels = 0.1mm
        /// </summary>
        public float CharacterOffset;
        /// <summary>
        /// Flag to indicate whether data is showed like summation of slave with main
        /// or it is just placed beside each other
        /// </summary>
        public bool SummationMode;

        /// <summary>
        /// Is graphs slaves are visible. Visible when exposed
        /// </summary>
        public bool VisibleSlaveGraphs;
        /// <summary>
        /// Is main graph solid cap is visible. Visible when collapsed
        /// </summary>
        public bool VisibleMainSolidCap;
        /// <summary>
        /// Is main graph caps are visible. Visible when exposed
        /// </summary>
        public bool VisibleMainCap;
        /// <summary>
        /// Is grid visible
        /// </summary>
        public bool VisibleGrid;
        /// <summary>
        /// Is X axis visible
        /// </summary>
        public bool VisibleXAxis;
        /// <summary>
        /// Is Y axis visible
        /// </summary>
        public bool VisibleYAxis;
        /// <summary>
        /// Is legend visible and showing own legene or it's collapsed states with an arrow mesh
        /// </summary>
        public bool VisibleLegend;
        /// <summary>
        /// Is title visible
        /// </summary>
        public bool VisibleTitle;
        /// <summary>
        /// Is all graphs visible
        /// </summary>
        public bool VisibleGraph;
        /// <summary>
        /// Is composite exposed
        /// </summary>
        public bool Expose;
        /// <summary>
        /// Curve for composite animation between collapsed and exposed states
        /// </summary>
        public AnimationCurve ExposeCurve;
        /// <summary>
        /// Speed of changing exposure state. Combined with <see cref="ExposeCurve"/>, 
        /// it determinates comlete time for animation
        /// </summary>
        public float ExposeSpeed;
        /// <summary>
        /// Distance between composites for animating lines depth effect
        /// </summary>
        public float ExposeDepth;
        /// <summary>
        /// Specify the speed of hinding title
        /// </summary>
        public float TitleHideSpeed;

        /// <summary>
        /// Colors of graphs to apply in draw fuction
        /// </summary>
        public List<ColorSet> ColorSets;

        /// <summary>
        /// Time for smoothing animation of transition
        /// </summary>
        public float Smoothing;

        /// <summary>
        /// Data presentation class for easy and safety data distribute among graphic components
        /// </summary>
        public class Data
        {
            /// <summary>
            /// Titles, Values and EmptyValues are per-point lists for one series, indexed by the
            /// same point position.
            /// </summary>
            public List<string> Titles;
            public List<float> Values;
            public List<bool> EmptyValues;
            /// <summary>
            /// Multiplies the instantiated graph's Depth and CapDepth. The graph is then placed at
            /// local z = MainGraphPrefab.Depth - graph.Depth. For example, with both prefab depths
            /// at 0.2 and Depth 0.5, the graph depth becomes 0.1 and it sits 0.1 forward.
            /// </summary>
            public float Depth;
        }

        /// <summary>
        /// Filled in Awake from ColorSets. Dictionary.Add throws if two sets share a Name.
        /// </summary>
        private Dictionary<string, ColorSet> mColorSets;

        /// <summary>
        /// In OnMouseDragEvent, mZoom gates horizontal Move drags and mSlide gates vertical Scale
        /// drags.
        /// </summary>
        private bool mZoom = false;
        private bool mSlide = false;

        /// <summary>
        /// Specify the drag type
        /// </summary>
        public enum DragMode { None, Scale, Move };

        /// <summary>
        /// Chosen on the first drag event from whichever screen delta is larger, and kept until
        /// pointer up, so one gesture never mixes moving and scaling.
        /// </summary>
        private DragMode mDragMode = DragMode.None;

        /// <summary>
        /// Targets set by drags, zoom calls and SetVisibleRange. Update eases the current values
        /// toward them. A scale of 1 shows all points, and drags keep the move within [1 - scale,
        /// 0].
        /// </summary>
        private float mTargetScale = 1.0f;
        private float mTargetMove = 0.0f;

        /// <summary>
        /// Eased values actually applied to the graphs, grid and X axis each frame.
        /// </summary>
        private float mCurrentScale = 1.0f;
        private float mCurrentMove = 0.0f;

        /// <summary>
        /// Point count of the last series given to SetGraphPoints. It converts between point
        /// indices and the normalised move and scale values.
        /// </summary>
        private int mCount = 0;

        /// <summary>
        /// Last pointer position in graph-root space. Zero means no previous sample, so the first
        /// drag event yields a zero delta. A real coordinate of exactly 0 is also treated as unset.
        /// </summary>
        private float mPrevX = 0;
        private float mPrevY = 0;

        /// <summary>
        /// Targets saved by ZoomOut and restored by ZoomIn.
        /// </summary>
        private float mLastMove = 0;
        private float mLastScale = 1;

        /// <summary>
        /// Expose progress from 0 (collapsed) to 1 (exposed). After the curve is applied, it drives
        /// the composite position, the box sizes and the title alpha.
        /// </summary>
        private float mElapsedExposeTime;

        private Transform mGraphRoot;

        private Graph3DAxis mXAxis;
        private Graph3DAxis mYAxis;

        private GraphCustomLegend mLegend;

        private TextMesh mTitle;

        /// <summary>
        /// World size of the composite. Margins are fractions of mSize.y: x is the left margin, z
        /// the right, y the top and w the bottom, as UpdatePositions uses them.
        /// </summary>
        private Vector2 mSize;

        private Graph3DSync mGraphSync;

        /// <summary>
        /// Total number of composites. SetLegend uses it to spread the legend checkers.
        /// </summary>
        private int mGraphCompositeCount = 0;

        /// <summary>
        /// Default is the resting local position. Collapsed adds a z offset of ExposeDepth per
        /// index, and Exposed adds a vertical offset of one composite height per index.
        /// </summary>
        private Vector3 mDefaultPosition;
        private Vector3 mExposedPosition;
        private Vector3 mCollapsedPosition;

        /// <summary>
        /// Cubes created lazily in UpdateBoxes and resized every frame.
        /// </summary>
        private Transform mBoxLeft;
        private Transform mBoxRight;
        private Transform mBoxDown;
        
        /// <summary>
        /// One tag per X point, index-aligned with the values. Select and RaiseSelectedViaPositionX
        /// send mTags[index] as the event parameter value.
        /// </summary>
        private List<String> mTags;
        /// <summary>
        /// One selector per graph, added in SetGraphPoints and sorted by ArrangeSelectors.
        /// </summary>
        private List<Graph3DSelector> mSelectors;

        /// <summary>
        /// -1 until Index is first set. The Index setter ignores every later assignment.
        /// </summary>
        private int mIndex = -1;

        /// <summary>
        /// Number of visible graphs while exposed. SetGraphPoints resets it to the series count,
        /// and GraphShowed and GraphHided adjust it.
        /// </summary>
        private int mVisibleGraphsCount;

        /// <summary>
        /// Series from the last SetGraphPoints call. UpdateGraphPoints restacks them in the
        /// dictionary's enumeration order.
        /// </summary>
        private Dictionary<String, Data> mData;

        /// <summary>
        /// Value ceiling passed to every Graph3D.SetValues call.
        /// </summary>
        private float mMaxValue;

        /// <summary>
        /// Selected point index, or -1 for none. UpdateGraphPoints reapplies it after new values
        /// are set.
        /// </summary>
        private int mSelectedIndex = -1;

        #endregion

        #region properties

        public Transform GraphRoot { get { return mGraphRoot; } }

        public int Index
        {
            get
            {            
                return mIndex;
            }

            // Write-once setter. It captures the current local position as the default and derives
            // both animation endpoints from the index. Size must already be set. For example,
            // index 2, mSize.y 3 and lossyScale.y 0.5 give an exposed offset of 2 * 3 / 0.5 = 12
            // local units. It then applies the current expose progress at once, so the composite
            // does not wait a frame to move.
            set
            {
                if (mIndex != -1)
                {
                    return;
                }

                mIndex = value;

                // Overrides the position Awake captured with the position at the moment the index
                // is assigned.
                mDefaultPosition = transform.localPosition;
                mCollapsedPosition = new Vector3(0, 0, ExposeDepth * mIndex);
                mExposedPosition = new Vector3(0, mIndex * mSize.y / transform.lossyScale.y, 0);

                transform.localPosition = mDefaultPosition +
                    Vector3.Lerp(mCollapsedPosition, mExposedPosition, ExposeCurve.Evaluate(mElapsedExposeTime));
            }
        }

        /// <summary>
        /// Set externally. SetLegend reads it when positioning the legend checkers.
        /// </summary>
        public int GraphCompositeCount { get { return mGraphCompositeCount; } set { mGraphCompositeCount = value; } }

        /// <summary>
        /// Expand, Collapse and UpdateBoxes read Control.GraphCompositeCount to treat the last
        /// composite specially. RaiseSelectedViaPositionX raises Control.Element's event.
        /// </summary>
        public ThreeDLineDiagramControlScript Control { get; set; }

        /// <summary>
        /// Shared coordinator. While collapsed, the visibility counting is delegated to it. Drags
        /// forward their targets to it, and SetArghPositionX selects through it.
        /// </summary>
        public Graph3DSync GraphSync { get { return mGraphSync; } set { mGraphSync = value; } }

        /// <summary>
        /// When Event is non-null, Select fills its Params and calls Raiser, so Raiser must then be
        /// set too.
        /// </summary>
        public Event Event { get; set; }
        public Action<Event> Raiser { get; set; }
        public string ParamKey { get; set; }

        public bool ZoomEnabled { set { mZoom = value; } }

        public bool SlideEnabled { set { mSlide = value; } }

        public float Move { set { mTargetMove = value; } }

        public float Scale { set { mTargetScale = value; } }

        /// <summary>
        /// Setting the size repositions every part at once, because all placement in
        /// UpdatePositions scales with mSize.
        /// </summary>
        public Vector2 Size { get { return mSize; } set { mSize = value; UpdatePositions(); } }

        /// <summary>
        /// Created on first assignment, so the getter expects a title to have been set at least
        /// once.
        /// </summary>
        public string Title
        {
            set
            {
                if (mTitle == null)
                {
                    // Text size scales with the composite height, so Size must be set before the
                    // first title.
                    mTitle = TextFactory.GetText(string.Empty, Vector3.zero, Quaternion.identity, new TextOptions2D()
                    {
                        Alignment = TextAlignment.Left,
                        Anchor = TextAnchor.LowerCenter,
                        Color = Color.white,
                        Size = CharacterSize * mSize.y,
                        Font = "PFDinDisplayPro-Bold",
                        LineSpacing = 0.75f
                    }, false).GetComponent<TextMesh>();
                    mTitle.transform.parent = transform;
                    mTitle.transform.MoveToLayer(transform);
                    mTitle.transform.localRotation = Quaternion.identity;
                    // UpdatePositions then moves the title to the top-centre of the plot area in
                    // world space.
                    mTitle.transform.localPosition = new Vector3(0.5f, 1f, -MainGraphPrefab.Depth);
                    UpdatePositions();
                    UpdateVisible();
                }

                mTitle.text = value;
            }

            get { return mTitle.text; }
        }

        #endregion

        /// <summary>
        /// Check whether it is possible to hide this instance of graph
        /// </summary>
        /// <returns></returns>
        public bool CheckAbleToHide()
        {
            // When collapsed, the answer comes from the shared sync. When exposed, a graph may be
            // hidden whenever the visible count is anything other than one, which keeps the last
            // visible graph from being hidden.
            if (!Expose)
            {
                return mGraphSync.CheckAbleToHide();
            }
            return mVisibleGraphsCount != 1;
        }

        /// <summary>
        /// Raise when color option is toggled to increase visible graph counter
        /// </summary>
        public void GraphShowed()
        {
            // Collapsed composites count visibility in the shared sync. Exposed ones count locally
            // and restack the series so that summed values skip hidden graphs.
            if (!Expose)
            {
                mGraphSync.IncreaseVisible();
            }
            else
            {
                ++mVisibleGraphsCount;
                UpdateGraphPoints(false);
            }
        }

        /// <summary>
        /// Raise when color option is toggled to decrease visible graph counter
        /// </summary>
        public void GraphHided()
        {
            // Mirror of GraphShowed, decrementing the matching counter.
            if (!Expose)
            {
                mGraphSync.DecreaseVisible();
            }
            else
            {
                --mVisibleGraphsCount;
                UpdateGraphPoints(false);
            }
        }

        /// <summary>
        /// Reset the points in graphs ignoring visibility option
        /// </summary>
        /// <param name="ignoreVisibility"></param>
        public void UpdateGraphPoints(bool ignoreVisibility)
        {
            // Restacks every series in mData. Hidden graphs are skipped unless ignoreVisibility is
            // set, so they add nothing to the sums. For example, with A=[1,2], B=[3,4] hidden and
            // C=[5,5] in summation mode, A is drawn on [0,0] and C becomes [6,7] drawn on [1,2].
            var buffer = new List<float>();
            foreach (var item in mData)
            {
                var colorKey = item.Key;
                var titles = item.Value.Titles;
                // Copied so the summation below leaves the stored data unchanged.
                var values = new List<float>(item.Value.Values);
                var emptyValues = new List<bool>(item.Value.EmptyValues);
                Graph3D graph;
                if (colorKey == MainGraph.Key)
                {
                    graph = MainGraph;
                }
                else
                {
                    // First throws when no slave has the key, so every key in mData must belong to
                    // the main graph or a slave.
                    graph = SlaveGraphs.First(arg => arg.Key == colorKey);
                }

                if (graph == null)
                {
                    continue;
                }

                if (!graph.GraphVisible && !ignoreVisibility)
                {
                    continue;
                }

                // The first processed graph gets a zero baseline sized to its own series. Later
                // series must not be longer than the first, because buffer is indexed by their
                // counts.
                if (buffer.Count == 0)
                {
                    for (int i = 0; i < values.Count; i++)
                    {
                        buffer.Add(0);
                    }
                }
                else
                {
                    // Without summation the values stay raw, but the previous series is still
                    // passed as the baseline.
                    if (SummationMode)
                    {
                        for (int i = 0; i < values.Count; i++)
                        {
                            values[i] += buffer[i];
                        }
                    }
                }

                // Clears the empty flags only on the copy, so mData keeps its own flags.
                if (ignoreVisibility)
                {
                    for (int i = 0; i < emptyValues.Count; i++)
                    {
                        emptyValues[i] = false;
                    }
                }

                graph.SetValues(values, buffer, titles, mMaxValue, emptyValues, ignoreVisibility);

                // The current series, summed or not, becomes the baseline for the next graph.
                buffer = values;
            }

            // New points replace the old ones, so the selection is reapplied to move the selectors
            // onto them.
            if (mSelectedIndex != -1)
            {
                Select(mSelectedIndex);
            }
        }

        /// <summary>
        /// Preconditions: Awake has run, Index is set (render queues use mIndex), SetXAxis has
        /// created the frame collider, and SetLegend has made at least data.Count checkers. Each
        /// call instantiates one graph per entry, replacing MainGraph and appending to SlaveGraphs.
        /// </summary>
        public void SetGraphPoints(Dictionary<string, Data> data, List<string> tags, float maxValue, string mainGraphKey, bool summationMode, bool gapOnZero)
        {
            if (mSelectors == null)
            {
                mSelectors = new List<Graph3DSelector>();
            }

            // The root is created once. Its box collider covers the unit square, so hit points
            // converted with InverseTransformPoint run from 0 to 1 across the plot.
            // UpdatePositions scales the root to the plot area.
            if (mGraphRoot == null)
            {
                GameObject go = new GameObject("Graph_root");
                mGraphRoot = go.transform;
                mGraphRoot.parent = transform;
                mGraphRoot.MoveToLayer(transform);

                var collider = go.AddComponent<BoxCollider>();
                collider.center = new Vector3(0.5f, 0.5f, 0);
                collider.size = new Vector3(1f, 1f, 0.1f);

                // All three pointer handlers are bound to the root's collider, so input only
                // counts over the plot area.
                InputMaster.Instance.AddPointDragEventHandler(mGraphRoot.GetComponent<Collider>(), OnMouseDragEvent);
                InputMaster.Instance.AddPointUpEventHandler(mGraphRoot.GetComponent<Collider>(), OnMouseUpEvent);
                InputMaster.Instance.AddPointClickEventHandler(mGraphRoot.GetComponent<Collider>(), OnMouseClickEvent);

                // The grid is centred in the unit square and pushed back by the main prefab's
                // depth, behind the graphs.
                Grid.transform.parent = mGraphRoot;
                Grid.transform.MoveToLayer(mGraphRoot);
                Grid.transform.localPosition = new Vector3(0.5f, 0.5f, MainGraphPrefab.Depth);
                Grid.transform.localScale = Vector3.one;
            }

            // Starts at 1 and counts each series. It drives both the render-queue offset and the
            // reversed legend checker index.
            int queue = 1;
            var buffer = new List<float>();
            foreach (var item in data)
            {
                var colorKey = item.Key;
                var titles = item.Value.Titles;
                var values = new List<float>(item.Value.Values);
                var emptyValues = item.Value.EmptyValues;

                // Same stacking as UpdateGraphPoints, but every series is included regardless of
                // visibility.
                if (buffer.Count == 0)
                {
                    for (int i = 0; i < values.Count; i++)
                    {
                        buffer.Add(0);
                    }
                }
                else
                {
                    if (summationMode)
                    {
                        for (int i = 0; i < values.Count; i++)
                        {
                            values[i] += buffer[i];
                        }
                    }
                }

                Graph3D graph;
                if (colorKey == mainGraphKey)
                {
                    graph = UnityEngine.Object.Instantiate(MainGraphPrefab) as Graph3D;
                    MainGraph = graph;

                }
                else
                {
                    graph = UnityEngine.Object.Instantiate(SlaveGraphPrefab) as Graph3D;
                    SlaveGraphs.Add(graph);
                }

                graph.name = "Graph_" + colorKey;

                // Multiplying the instance's values, not the prefab's, leaves the prefab unchanged
                // for later instantiations.
                graph.CapDepth *= item.Value.Depth;
                graph.Depth *= item.Value.Depth;

                graph.SetValues(values, buffer, titles, maxValue, emptyValues, false);
                graph.ParentComposite = this;
                // Render queue offset of mIndex * 10 - queue. For example, composite 1 with three
                // series gets 9, 8 and 7, one step per series.
                graph.IncreaseQueue(mIndex * 10 - queue);

                graph.Selector.Init(mXAxis.FrameCollider);
                graph.Selector.SetControl(this);
                mSelectors.Add(graph.Selector);

                var colorSet = mColorSets[colorKey];
                graph.SetColors(colorSet.MainColor, colorSet.IllumColor, colorSet.CapColor, colorSet.Name);
                // Checkers are paired in reverse. With three entries, the first series gets
                // checker 2 and the last gets checker 0.
                mLegend.Checkers[data.Count - queue].Graph = graph;
                graph.Checker = mLegend.Checkers[data.Count - queue];

                Transform t = graph.transform;
                t.parent = mGraphRoot;
                t.MoveToLayer(mGraphRoot);
                t.localPosition = new Vector3(0, 0, MainGraphPrefab.Depth - graph.Depth);
                t.localRotation = Quaternion.identity;
                t.localScale = Vector3.one;

                buffer = values;
                // Only the last series length is kept, so all series are expected to have the same
                // number of points.
                mCount = values.Count;

                ++queue;
            }

            mMaxValue = maxValue;
            // Every series starts visible, so the counter equals the series count.
            mVisibleGraphsCount = data.Count;
            SummationMode = summationMode;

            mData = data;

            mTags = tags;

            UpdatePositions();
            UpdateVisible();
            // Called directly to push the current move, scale and legend texts without waiting a
            // frame.
            Update();
        }

        public void SetEventData(Action<Event> raiser, Event ev, string paramKey)
        {
            Raiser = raiser;
            Event = ev;
            ParamKey = paramKey;
        }

        /// <summary>
        /// values must be non-empty, and values and titles are lists the caller owns, because
        /// toValue may be appended to them below.
        /// </summary>
        public void SetYAxis(List<float> values, List<string> titles, float fromValue, float toValue, string title)
        {
            if (Grid != null && values.Count > 1)
            {
                // Fractional row count that the grid gets: the value count minus the part of the
                // last step that toValue does not reach. The step is values[1] - values[0], so the
                // first two values must differ. For example, [0,10,20,30] with toValue 35 gives 4
                // - (1 - 0.5) = 3.5, and with toValue 30 it gives 3.
                Grid.YCount = values.Count - (1 - ((toValue - values[values.Count - 1]) / (values[1] - values[0])));
            }
            else if (Grid != null)
            {
                // With one value or fewer the grid has no rows.
                Grid.YCount = 0;
            }

            if (mYAxis == null)
            {
                var go = new GameObject("Y_Axis");
                go.transform.parent = transform;
                go.MoveToLayer(transform);
                mYAxis = go.AddComponent<Graph3DAxis>();
            }

            // Ensures the axis ends exactly at toValue by adding it with a blank label.
            if (values[values.Count - 1] != toValue)
            {
                values.Add(toValue);
                titles.Add(string.Empty);
            }

            // Text size and spacing scale with the composite height.
            mYAxis.CharacterSize = CharacterSize * mSize.y;
            mYAxis.CharacterOffset = CharacterOffset * mSize.y;
            mYAxis.Direction = Vector2.up;
            mYAxis.textAnchor = TextAnchor.MiddleRight;
            mYAxis.SetValues(values, titles, fromValue, toValue);
            mYAxis.Title = title;
            UpdatePositions();
            UpdateVisible();
        }

        /// <summary>
        /// The grid gets one column per title, and the X axis uses notches and the selection frame,
        /// whose collider SetGraphPoints passes to every selector.
        /// </summary>
        public void SetXAxis(List<string> titles)
        {
            if (Grid != null)
            {
                Grid.XCount = titles.Count;
            }

            if (mXAxis == null)
            {
                var go = new GameObject("X_Axis");
                go.transform.parent = transform;
                go.MoveToLayer(transform);
                mXAxis = go.AddComponent<Graph3DAxis>();

            }
            mXAxis.NotchPrefab = NotchPrefab;
            mXAxis.FramePrefab = FramePrefab;
            mXAxis.useNotch = true;
            mXAxis.CharacterSize = CharacterSize * mSize.y;
            // The X labels sit 1.5 times further from the axis than the Y labels do.
            mXAxis.CharacterOffset = CharacterOffset * mSize.y * 1.5f;
            mXAxis.Direction = Vector2.right;
            mXAxis.textAnchor = TextAnchor.UpperCenter;
            mXAxis.SetValues(titles);
            UpdatePositions();
            UpdateVisible();
        }

        /// <summary>
        /// Every colour key must exist in mColorSets. If no key equals mainColorKey,
        /// MainElemenetIndex keeps its previous value.
        /// </summary>
        public void SetLegend(List<string> values, List<string> colorTextvalues, List<string> colorKeys, string mainColorKey, string collapsedTitle)
        {
            if (mLegend == null)
            {
                mLegend = UnityEngine.Object.Instantiate(LegendPrefab) as GraphCustomLegend;
                mLegend.transform.parent = transform;
                mLegend.transform.MoveToLayer(transform);
            }

            var colors = new List<Color>();
            foreach (var item in colorKeys)
            {
                colors.Add(mColorSets[item].MainColor);
            }

            for (int i = 0; i < colorKeys.Count; i++)
            {
                if (colorKeys[i] == mainColorKey)
                {
                    mLegend.MainElemenetIndex = i;
                    break;
                }
            }
            mLegend.MainGraphColorKey = mainColorKey;

            // Spreads the checkers from 1 for the first composite down to 0 for the last. With
            // three composites, the positions are 1, 0.5 and 0. Mathf.Max keeps a single composite
            // from dividing by zero.
            mLegend.CheckerPosition = 1 - ((float)mIndex / (float)Mathf.Max(1, mGraphCompositeCount - 1));
            mLegend.CheckerDepth = mIndex * ExposeDepth;
            mLegend.TextAnchor = TextAnchor.MiddleLeft;

            // Turns literal backslash-n pairs in the title into real line breaks.
            mLegend.CollapsedTitle = string.IsNullOrEmpty(collapsedTitle) ?
                string.Empty :
                collapsedTitle.Replace("\\n", "\n");

            mLegend.SetValues(values, colorTextvalues, colors, colorKeys);
            UpdatePositions();
            UpdateVisible();
        }

        /// <summary>
        /// Highlights point index on every graph and on the X axis frame, raises the selection
        /// event with that point's tag, and separates overlapping marks. Requires mXAxis, mTags and
        /// mGraphSync to be set.
        /// </summary>
        public void Select(int index)
        {
            if (MainGraph)
            {
                // Composites after the first enlarge their selector marks by 1.21.
                if (mIndex != 0)
                {
                    MainGraph.SetSelectorOverscale(1.21f);
                }
                MainGraph.SetSelectorDepth(MainGraphPrefab.Depth);
                MainGraph.SetSelectorSize(mSize.y);
                MainGraph.SelectPoint(index);
            }

            foreach (var item in SlaveGraphs)
            {
                if (mIndex != 0)
                {
                    item.SetSelectorOverscale(1.21f);
                }
                // Only the main graph keeps its selector column. The slaves show just their marks.
                item.DisableSelectorColumn();
                item.SetSelectorDepth(MainGraphPrefab.Depth);
                item.SetSelectorSize(mSize.y);
                item.SelectPoint(index);
            }
            mXAxis.SelectPoint(index);

            if (Event != null)
            {
                Event.Params = new List<Param>() { new Param() { Key = ParamKey, Value = mTags[index] }};
                Raiser(Event);
            }

            ArrangeSelectors();
            // Visible window in point indices. For example, with 100 points, scale 5 and move -1,
            // the window is 20 to 40. Selecting 70 then recentres to SetVisibleRange(60, 20,
            // true). No recentring happens while the sync reports a drag.
            int visibleDelta = Mathf.CeilToInt(mCount / mCurrentScale);
            int min = Mathf.FloorToInt(-mCurrentMove * mCount / mCurrentScale);
            int max = min + visibleDelta;

            if (!mGraphSync.ArghDragState && (index < min || index > max))
            {
                SetVisibleRange(index - Mathf.RoundToInt(visibleDelta * 0.5f), visibleDelta, true);
            }

            mSelectedIndex = index;
        }

        /// <summary>
        /// Shows caps, slaves, Y axis, legend and title. Composites after the first hide their X
        /// axis, and every composite but the last shows its grid. The remaining flags are left as
        /// they were.
        /// </summary>
        public void Expand()
        {
            Expose = true;
            VisibleMainCap = true;
            VisibleSlaveGraphs = true;
            VisibleMainSolidCap = false;
            VisibleGraph = true;
            VisibleYAxis = true;
            VisibleLegend = true;
            VisibleTitle = true;

            if (mIndex != 0)
            {
                VisibleXAxis = false;
            }

            if (mIndex != Control.GraphCompositeCount - 1)
            {
                VisibleGrid = true;
            }
            UpdateVisible();

            // Restacks the series, because visibility in the exposed state now follows the local
            // counters and checkers.
            UpdateGraphPoints(false);
        }

        /// <summary>
        /// Reverses Expand, except that the graph stays visible through the solid cap. The last
        /// composite's grid flag is left untouched.
        /// </summary>
        public void Collapse()
        {
            Expose = false;
            VisibleMainCap = false;
            VisibleSlaveGraphs = false;
            VisibleMainSolidCap = true;
            VisibleGraph = true;
            VisibleYAxis = false;
            VisibleLegend = false;
            VisibleTitle = false;

            if (mIndex != 0)
            {
                VisibleXAxis = false;
            }

            if (mIndex != Control.GraphCompositeCount - 1)
            {
                VisibleGrid = false;
            }
            UpdateVisible();

            UpdateGraphPoints(false);
        }

        public void ZoomOut()
        {
            // Saves the current targets so ZoomIn can return to them, then targets the full view.
            mLastMove = mTargetMove;
            mLastScale = mTargetScale;
            mTargetMove = 0;
            mTargetScale = 1;
        }

        public void ZoomIn()
        {
            // With no saved zoom (scale 0), the current targets are saved first, so the restore
            // changes nothing.
            if (mLastScale == 0)
            {
                mLastMove = mTargetMove;
                mLastScale = mTargetScale;
            }
            mTargetMove = mLastMove;
            mTargetScale = mLastScale;
        }

        /// <summary>
        /// Shows range points starting just after index. For example, with 100 points, index 10 and
        /// range 20, the start clamps to 11, the scale becomes 5 and the move becomes -11 * 5 / 100
        /// = -0.55.
        /// </summary>
        public void SetVisibleRange(int index, int range, bool animatedTransition)
        {
            // The range is limited to at most mCount points, and the index is clamped so the
            // window never runs past the last point.
            range = Mathf.Clamp(range, 5, mCount); //graph points cannot be lower then 5

            index = Mathf.Clamp(index + 1, 0, mCount - range);
            mTargetScale = (float)mCount / (float)range;
            mTargetMove = -index * mTargetScale / mCount;

            // Without animation, both the current and target values jump, and everything is pushed
            // now, including an explicit X axis update, instead of being eased in Update.
            if (!animatedTransition)
            {
                mCurrentScale = mTargetScale;
                mCurrentMove = mTargetMove;
                MainGraph.Move = mCurrentMove;
                MainGraph.Scale = mCurrentScale;
                foreach (var slave in SlaveGraphs)
                {
                    slave.Move = mCurrentMove;
                    slave.Scale = mCurrentScale;
                }

                if (Grid != null)
                {
                    Grid.Move = mCurrentMove;
                    Grid.Scale = mCurrentScale;
                }

                if (mXAxis != null)
                {
                    mXAxis.Move = mCurrentMove;
                    mXAxis.Scale = mCurrentScale;
                    mXAxis.Update();
                }
            }
        }

        /// <summary>
        /// Converts a normalised x across the plot to a point index, clamps it to the visible
        /// window and selects it through the sync. For example, with 101 points, scale 2 and move
        /// -0.5, the window is 26 to 75 and x 0.5 maps to point 50.
        /// </summary>
        public void SetArghPositionX(float x)
        {
            int max = Mathf.FloorToInt((1.0f / mCurrentScale - mCurrentMove / mCurrentScale) * (mCount - 1));
            int min = max - Mathf.FloorToInt((1.0f / mCurrentScale) * (mCount - 1) - 0.5f);
            int index = Mathf.RoundToInt((x / mCurrentScale - mCurrentMove / mCurrentScale) * (mCount - 1));
            mGraphSync.Select(Mathf.Clamp(index, min, max));
        }

        public void RaiseSelectedViaPositionX(float x)
        {
            // Same mapping as SetArghPositionX, but not clamped, so x must map to an index inside
            // mTags.
            int index = Mathf.RoundToInt((x / mCurrentScale - mCurrentMove / mCurrentScale) * (mCount - 1));
            Event ev = Control.Element.Event;
            ev.Params = new List<Param>();
            ev.Params.Add(new Param() { Key = Control.Element.ParamKey, Value = mTags[index] });
            Control.Raise(ev);
        }

        /// <summary>
        /// Sorts the selector marks by value and pushes each one up when it overlaps the previous
        /// active mark. The minimum gap is 1.1 times the mesh height of the first active mark. Each
        /// mark is compared with the already-moved one below it, so overlaps cascade. With a gap of
        /// 1 and marks at 0, 0.5 and 0.8, they end at 0, 1 and 2.
        /// </summary>
        private void ArrangeSelectors()
        {
            if (mSelectors == null || mSelectors.Count == 0)
            {
                return;
            }

            var items = mSelectors.OrderBy(i => i.CurrentValue).ToArray();

            Graph3DSelector item = items.FirstOrDefault(s => s.ExposedMark.gameObject.activeSelf);
            // Falls back to the lowest mark for the gap size when no mark is active.
            item = item != null ? item : items[0];
            float y = item.ExposedMark.gameObject.GetMeshBounds().size.y * 1.1f;

            for (int i = 1; i < items.Length; i++)
            {
                float vscale = items[i].ExposedMark.position.y;
                float prev = items[i - 1].ExposedMark.position.y;
                if (vscale - y < prev && items[i - 1].ExposedMark.gameObject.activeSelf)
                {
                    Vector3 position = items[i].ExposedMark.position;
                    position.y = prev + y;
                    items[i].ExposedMark.position = position;
                }
            }
        }

        #region mouse events

        private void OnMouseClickEvent(Collider col, InputMaster.PointerClickArgs args)
        {
            Vector3 position = args.HitPoint;
            // In root space, x runs from 0 to 1 across the plot.
            position = mGraphRoot.InverseTransformPoint(position);

            RaiseSelectedViaPositionX(position.x);
        }

        private void OnMouseDragEvent(Collider col, InputMaster.PointerDragArgs args)
        {
            if (mDragMode == DragMode.None)
            {
                if (Mathf.Abs(args.ScreenPositionDelta.x) > Mathf.Abs(args.ScreenPositionDelta.y))
                {
                    mDragMode = DragMode.Move;
                }
                else
                {
                    mDragMode = DragMode.Scale;
                }
            }


            // Number of points currently visible, used below to stop scaling in further.
            int visibleDelta = Mathf.CeilToInt(mCount / mCurrentScale);
            Vector3 position = args.HitPoint;
            position = mGraphRoot.InverseTransformPoint(position);

            // Starts from the current point when there is no previous sample, so the first event
            // of a drag changes nothing.
            if (mPrevY == 0)
            {
                mPrevY = position.y;
            }
            if (mPrevX == 0)
            {
                mPrevX = position.x;
            }

            float deltaScale = 0;
            float deltaMove = 0;

            if (mSlide && mDragMode == DragMode.Scale)
            {
                deltaScale = position.y - mPrevY;
            }

            if (mZoom && mDragMode == DragMode.Move)
            {
                deltaMove = position.x - mPrevX;
            }

            // A positive deltaScale increases the scale. It is dropped once the visible point
            // count is at or below MaxVisibleRange.
            if (deltaScale > 0 && visibleDelta <= MaxVisibleRange)
            {
                deltaScale = 0;
            }

            // The move shifts by the drag delta minus deltaScale times the pointer's distance from
            // the current move. For example, at scale 1, move 0, pointer x 0.5 and deltaScale 0.1,
            // the move becomes -0.05 and the scale 1.1.
            mTargetMove += deltaMove - deltaScale * (position.x - mTargetMove);
            mTargetScale += deltaScale * mTargetScale;

            // Keeps the scale at least 1 and the move within [1 - scale, 0], so the view never
            // leaves the data.
            mTargetScale = Mathf.Max(1, mTargetScale);
            mTargetMove = Mathf.Clamp(mTargetMove, 1.0f - mTargetScale, 0);

            mPrevY = position.y;
            mPrevX = position.x;

            // The same targets go to the shared sync when one is assigned.
            if (mGraphSync)
            {
                mGraphSync.Move = mTargetMove;
                mGraphSync.Scale = mTargetScale;
            }
        }

        private void OnMouseUpEvent(Collider col, InputMaster.PointerUpArgs args)
        {
            // Clears the previous samples and the drag mode, so the next gesture chooses its own
            // mode.
            mPrevX = 0;
            mPrevY = 0;
            mDragMode = DragMode.None;
        }

        #endregion


        /// <summary>
        /// Creates the three frame cubes on first use, then positions them from the current expose
        /// progress.
        /// </summary>
        private void UpdateBoxes()
        {
            if (mBoxLeft == null)
            {
                var go = GameObject.CreatePrimitive(PrimitiveType.Cube);
                go.GetComponent<Renderer>().material.color = Color.white * 0.275f;
                go.name = "Box_Left";
                mBoxLeft = go.transform;
                mBoxLeft.parent = transform;
                mBoxLeft.MoveToLayer(transform);
            }

            if (mBoxDown == null)
            {
                var go = GameObject.CreatePrimitive(PrimitiveType.Cube);
                go.GetComponent<Renderer>().material.color = Color.white * 0.275f;
                go.name = "Box_Down";
                mBoxDown = go.transform;
                mBoxDown.parent = transform;
                mBoxDown.MoveToLayer(transform);
            }

            if (mBoxRight == null)
            {
                var go = GameObject.CreatePrimitive(PrimitiveType.Cube);
                go.GetComponent<Renderer>().material.color = Color.white * 0.275f;
                go.name = "Box_Right";
                mBoxRight = go.transform;
                mBoxRight.parent = transform;
                mBoxRight.MoveToLayer(transform);
            }

            // Curve-shaped expose progress. The side boxes are scaled by it, so they vanish when
            // collapsed and reach full size when exposed.
            float evaluted = ExposeCurve.Evaluate(mElapsedExposeTime);

            mBoxLeft.position = transform.position + new Vector3(
                Mathf.Lerp((Margins.x) * mSize.y, Margins.x * mSize.y * 0.5f, evaluted),
                Mathf.Lerp(0, mSize.y * 0.5f, evaluted),
                ((1 - Margins.y - Margins.w) * mSize.y * MainGraphPrefab.Depth) * 0.5f);
            mBoxLeft.localScale = new Vector3(Margins.x * mSize.y, mSize.y,
                (1 - Margins.y - Margins.w) * MainGraphPrefab.Depth * 0.9f * mSize.y) * evaluted;

            mBoxRight.position = transform.position + new Vector3(
                Mathf.Lerp((mSize.x - Margins.z * mSize.y), mSize.x - Margins.z * mSize.y + (Margins.x * 0.33f) * mSize.y * 0.5f, evaluted),
                Mathf.Lerp(0, mSize.y * 0.5f, evaluted),
                ((1 - Margins.y - Margins.w) * mSize.y * MainGraphPrefab.Depth) * 0.5f);
            mBoxRight.localScale = new Vector3(0.33f * Margins.x * mSize.y, mSize.y,
                (1 - Margins.y - Margins.w) * MainGraphPrefab.Depth * 0.9f * mSize.y) * evaluted;

            // The bottom box spans the plot width under the bottom margin and is not scaled by the
            // progress.
            Vector3 position = transform.position + new Vector3(
                (mSize.x - (Margins.x + Margins.z) * mSize.y) * 0.5f + Margins.x * mSize.y,
                Margins.w * mSize.y * 0.5f,
                (1 - Margins.y - Margins.w) * mSize.y * MainGraphPrefab.Depth * 0.5f);

            Vector3 scale = new Vector3(mSize.x - (Margins.x + Margins.z) * mSize.y, Margins.w * mSize.y,
                (1 - Margins.y - Margins.w) * MainGraphPrefab.Depth * 0.9f * mSize.y);

            // Every composite but the last gets a deeper bottom box while collapsed. For example,
            // with ExposeDepth 0.5 it is 1.5 times as deep and shifted back by a quarter of its
            // depth, easing to normal as it exposes.
            if (Control != null && mIndex != Control.GraphCompositeCount - 1)
            {
                position.z += Mathf.Lerp(scale.z * ExposeDepth * 0.5f, 0, evaluted);
                scale.z *= Mathf.Lerp(1 + ExposeDepth, 1, evaluted);
            }

            mBoxDown.position = position;
            mBoxDown.localScale = scale;
        }

        /// <summary>
        /// Places each part in world space from the composite position. Dividing by lossyScale
        /// makes the world sizes equal the computed ones. For example, with mSize (8,2), left and
        /// right margins 0.5, top 0.1 and bottom 0.2, the plot starts at (1, 0.4) and measures 6 by
        /// 1.4.
        /// </summary>
        private void UpdatePositions()
        {
            if (mLegend != null)
            {
                mLegend.transform.position = transform.position + new Vector3(
                    mSize.x - Margins.z * mSize.y,
                    (1 - Margins.y) * mSize.y,
                    0);
                mLegend.transform.localScale = Vector3.Scale(new Vector3((1 - Margins.y - Margins.w) * mSize.y, (1 - Margins.y - Margins.w) * mSize.y, 1),
                    new Vector3(1f / transform.lossyScale.x, 1f / transform.lossyScale.y, 1f / transform.lossyScale.z));
            }

            if (mYAxis != null)
            {
                mYAxis.transform.position = transform.position + new Vector3(Margins.x * mSize.y, Margins.w * mSize.y, 0);
                mYAxis.transform.localScale = Vector3.Scale(new Vector3(1, (1 - Margins.y - Margins.w) * mSize.y, 1),
                    new Vector3(1f / transform.lossyScale.x, 1f / transform.lossyScale.y, 1f / transform.lossyScale.z));
                // The axes rebuild their scale after their transform scale changes.
                mYAxis.ResetScale();
            }

            if (mXAxis != null)
            {
                mXAxis.transform.position = transform.position + new Vector3(Margins.x * mSize.y, Margins.w * mSize.y, 0);
                mXAxis.transform.localScale = Vector3.Scale(new Vector3(mSize.x - (Margins.x + Margins.z) * mSize.y, 1, 1),
                    new Vector3(1f / transform.lossyScale.x, 1f / transform.lossyScale.y, 1f / transform.lossyScale.z));
                mXAxis.ResetScale();
            }

            if (mGraphRoot != null)
            {
                mGraphRoot.transform.position = transform.position + new Vector3(Margins.x * mSize.y, Margins.w * mSize.y, 0);
                mGraphRoot.transform.localScale = Vector3.Scale(new Vector3(mSize.x - (Margins.x + Margins.z) * mSize.y,
                    (1 - Margins.y - Margins.w) * mSize.y, (1 - Margins.y - Margins.w) * mSize.y),
                    new Vector3(1f / transform.lossyScale.x, 1f / transform.lossyScale.y, 1f / transform.lossyScale.z));
            }

            if (mTitle != null)
            {
                mTitle.transform.position = transform.position + new Vector3(
                    Margins.x * mSize.y + (mSize.x - (Margins.x + Margins.z) * mSize.y) * 0.5f,
                    (1 - Margins.y) * mSize.y,
                    0);
            }

            UpdateBoxes();
        }

        /// <summary>
        /// Applies the visibility flags. A graph is shown only when the composite flag allows it
        /// and its checker's state for the current expose mode is on.
        /// </summary>
        private void UpdateVisible()
        {
            if (mLegend != null)
            {
                mLegend.Hide = !VisibleLegend;
                mLegend.Update();
            }

            if (MainGraph)
            {
                bool check = (MainGraph.Checker.ExposeMode && MainGraph.Checker.StateInExposeMode) ||
                    !MainGraph.Checker.ExposeMode && MainGraph.Checker.StateInCollapseMode;
                MainGraph.CapVisible = VisibleMainCap && check; //main cap
                MainGraph.SolidCapVisible = VisibleMainSolidCap && check;//main solid cap
                MainGraph.GraphVisible = VisibleGraph && check;
                MainGraph.SelectorExpose = Expose;
            }

            foreach (var slave in SlaveGraphs)
            {
                bool check = (slave.Checker.ExposeMode && slave.Checker.StateInExposeMode) ||
                    !slave.Checker.ExposeMode && slave.Checker.StateInCollapseMode;
                slave.CapVisible = VisibleSlaveGraphs && check;
                // Slave caps and solid caps both follow VisibleSlaveGraphs.
                slave.SolidCapVisible = VisibleSlaveGraphs && check;
                slave.GraphVisible = VisibleSlaveGraphs && check;
                slave.SelectorExpose = Expose;
            }

            if (Grid != null)
            {
                Grid.Visible = VisibleGrid;
            }

            if (mXAxis != null)
            {
                mXAxis.Hide = !VisibleXAxis;
                // The X axis receives the opposite of the composite's expose flag.
                mXAxis.Expose = !Expose;
            }

            if (mYAxis != null)
            {
                mYAxis.Hide = !VisibleYAxis;
            }
        }

        #region unity lifecycle

        /// <summary>
        /// Must run before SetLegend and SetGraphPoints, which look up colours here. Index later
        /// replaces the default position captured here.
        /// </summary>
        void Awake()
        {
            mColorSets = new Dictionary<string, ColorSet>();
            foreach (var item in ColorSets)
            {
                mColorSets.Add(item.Name, item);
            }

            mDefaultPosition = transform.localPosition;
        }

        /// <summary>
        /// Expose progress moves at ExposeSpeed per second and is clamped to 0..1. For example,
        /// with ExposeSpeed 2 a full transition takes 0.5 s.
        /// </summary>
        void Update()
        {
            if (Expose)
            {
                mElapsedExposeTime += ExposeSpeed * Time.deltaTime;
                mElapsedExposeTime = Mathf.Min(1, mElapsedExposeTime);
            }
            else
            {
                mElapsedExposeTime -= ExposeSpeed * Time.deltaTime;
                mElapsedExposeTime = Mathf.Max(0, mElapsedExposeTime);
            }

            transform.localPosition = mDefaultPosition +
                Vector3.Lerp(mCollapsedPosition, mExposedPosition, ExposeCurve.Evaluate(mElapsedExposeTime));

            // Each frame covers the fraction deltaTime / Smoothing of the remaining distance. A
            // frame longer than Smoothing snaps straight to the target, because Lerp clamps its
            // factor to 1.
            mCurrentMove = Mathf.Lerp(mCurrentMove, mTargetMove, Time.deltaTime / Smoothing);
            mCurrentScale = Mathf.Lerp(mCurrentScale, mTargetScale, Time.deltaTime / Smoothing);

            // Index of the last visible point. For example, with 101 points, scale 2 and move -0.5
            // it is ceil(0.75 * 100) = 75. The legend shows each graph's title at that point.
            int index = Mathf.CeilToInt((1.0f / mCurrentScale - mCurrentMove / mCurrentScale) * (mCount - 1));
            var dictionary = new Dictionary<string, string>();
            if (MainGraph)
            {
                MainGraph.Move = mCurrentMove;
                MainGraph.Scale = mCurrentScale;
                dictionary.Add(MainGraph.Key, MainGraph.GetTitle(index));
            }

            foreach (var slave in SlaveGraphs)
            {
                slave.Move = mCurrentMove;
                slave.Scale = mCurrentScale;
                // Dictionary.Add throws if a slave shares a key with the main graph or another
                // slave.
                dictionary.Add(slave.Key, slave.GetTitle(index));
            }

            if (mLegend != null)
            {
                mLegend.SetColorTexts(dictionary);
            }

            if (Grid != null)
            {
                Grid.Move = mCurrentMove;
                Grid.Scale = mCurrentScale;
            }

            if (mXAxis != null)
            {
                mXAxis.Move = mCurrentMove;
                mXAxis.Scale = mCurrentScale;
            }

            if (mTitle != null)
            {
                var color = this.mTitle.color;
                // The title alpha follows the raw expose progress, so the title is invisible when
                // collapsed.
                color.a = mElapsedExposeTime;
                this.mTitle.color = color;
            }

            UpdateBoxes();
        }

        #endregion
    }
}
