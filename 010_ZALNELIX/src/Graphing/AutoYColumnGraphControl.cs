/*
 * Draws several stacked column series in a Unity scene with shared X and Y axes, two grids, an
 * optional legend, a marker point and a selector, and pans or zooms them when the user drags.
 * Series come in through SetGraphPoints, axes through SetXAxis and SetYAxis, and then SetGrid,
 * SetLegend and SetSelector are called; SetYAxis reads the grid, so SetGrid must run before it.
 * The view is a target scale and move that AnimatedFloat objects ease into current values, and
 * UpdateGraphView copies those values to every graph, grid, axis and marker each frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Graphing
{
    /// <summary>
    /// A column at index i sits at view x = i / (mCount - 1) * scale + move, so the 0..1 width of
    /// the graph root is the visible window; most mapping code below is this formula or its
    /// inverse.
    /// </summary>
    public class AutoYColumnGraphControl : MonoBehaviour, IDynamicAxisYControl
    {
        public GraphPointLegend Legend { get { return mLegend; } }

        #region parameters

        /// <summary>
        /// Colours for one series, looked up by Name, which must match the series key used in
        /// SetGraphPoints, SetLegend and SetSelector.
        /// </summary>
        [Serializable]
        public class ColorSet
        {
            public String Name;
            public Color LineColor;
            public Color MainColor;
            public Color DownColor;
        }

        public enum DragMode
        {
            None,
            Scale,
            Move
        }
        public enum GradientMode
        {
            GRADIENT_0_TO_1,
            GRADIENT_0_TO_POINT,
            GRADIENT_POINT_TO_POINT
        }
        public enum GridMode
        {
            LINES_X,
            LINES_Y,
            LINES_XY
        }
        /// <summary>
        /// One series as parallel lists: a title, a value and an empty flag for each X index.
        /// </summary>
        public class Data
        {
            public List<String> Titles;
            public List<Single> Values;
            public List<Boolean> EmptyValues;
        }

        #endregion parameters

        #region variables

        private Dictionary<String, ColorSet> mColorSets;
        private Transform mTransform;
        private Transform mGraphRoot;

        /// <summary>
        /// Width and height of the whole control; every margin is a fraction of the height (y), not
        /// of the width.
        /// </summary>
        private Vector2 mSize;
        /// <summary>
        /// Target values are what drags and range calls set; the current values are eased toward
        /// them by mAnimatedMove and mAnimatedScale and are what gets drawn.
        /// </summary>
        private float mTargetMove;
        private float mCurrentMove;
        private float mTargetScale = 1f;
        private float mCurrentScale = 1f;
        /// <summary>
        /// Scale and right-edge index saved by InitiateVisibleRange so that ZoomIn can return to
        /// that window after ZoomOut.
        /// </summary>
        private float mLastScale = 1;
        /// <summary>
        /// Pointer position of the previous drag event in graph-root space; zero means no drag is
        /// in progress, and OnMouseUpEvent resets both to zero.
        /// </summary>
        private float mPrevX, mPrevY;
        private float mLastIndex = 0f;
        /// <summary>
        /// Index and raw value of the point last shown by ShowTitleOfPoint; -1 means nothing has
        /// been picked yet.
        /// </summary>
        private int mPointIndex = -1;
        private float mPointValue = -1;
        private GraphPoint mPoint;
        private GraphAxis mXAxis;
        private GraphAxis mYAxis;
        private GraphGrid mGrid;
        private GraphGrid mGrid2;
        private GraphPointLegend mLegend;
        private List<AutoYColumnGraph> mGraphs;
        /// <summary>
        /// Number of X indices, taken from the length of the first series in SetGraphPoints.
        /// </summary>
        private int mCount;
        private bool mGridYLines;
        private bool mGridXLines;

        public Vector4 Margins = Vector4.zero;
        public float CharacterSize = 0.0067f;
        public float CharacterOffset = 0.0067f;
        public float LegendSize = 0.2f;
        public float Smoothing = 1;

        /// <summary>
        /// SetVisibleRange uses this as the lower bound of the window width in indices, and the
        /// drag code stops zooming in once no more than this many values are visible.
        /// </summary>
        public int MaxVisibleRange = 10;
        /// <summary>
        /// The drag code stops zooming out once at least this many values are visible.
        /// </summary>
        public int MinVisibleRange = 999;
        private float mMaxValue;
        private float mMinValue;

        public AutoYColumnGraph Graph;
        public GraphGrid Grid;
        public List<ColorSet> ColorSets;

        private Boolean mZoom, mSlide;
        private DragMode mDragMode = DragMode.None;
        private GraphPoint mEndPoint;
        private Dictionary<String, Boolean> mEnableStates;
        private Dictionary<String, Data> mData;
        private List<String> mTags;
        private int mPointX;
        private float mPointY;
        private AutoYColumnGraphSelectorArgh mArgh;
        private bool mDoubleLine;
        public GradientMode CurrentGradientMode = GradientMode.GRADIENT_0_TO_POINT;

        /// <summary>
        /// The graphs are repainted only when either bound differs from the stored one, so
        /// repeating the same bounds costs nothing.
        /// </summary>
        public void SetMaxMinValues(float minValue, float maxValue)
        {
            bool changed = (mMaxValue != maxValue || mMinValue != minValue);
            mMinValue = minValue;
            mMaxValue = maxValue;
            if (changed) SetAllValues();
        }

        private String mSkin;
        private DynamicAxisY mAxisY;
        private Assets.Platform.Scripts.Animation.AnimatedFloat mAnimatedMove;
        private Assets.Platform.Scripts.Animation.AnimatedFloat mAnimatedScale;

        public AutoYColumnGraphSelectorArgh Selector
        {
            get { return mArgh; }
        }

        #endregion variables

        /// <summary>
        /// Each graph receives the enum member's name as a string, for example
        /// "GRADIENT_0_TO_POINT".
        /// </summary>
        public AutoYColumnGraphControl.GradientMode GraphGradeintMode
        {
            set
            {
                CurrentGradientMode = value;
                foreach (AutoYColumnGraph graph in mGraphs)
                {
                    graph.GradientMode = value.ToString();
                }
            }
        }

        #region Public properties

        /// <summary>
        /// The flag is kept so that grids created later by SetGrid pick it up; grids that already
        /// exist are updated at once.
        /// </summary>
        public bool GridYLines
        {
            set
            {
                mGridYLines = value;
                if (mGrid != null) mGrid.YLines = value;
                if (mGrid2 != null) mGrid2.YLines = value;
            }
        }

        public bool GridXLines
        {
            set
            {
                mGridXLines = value;
                if (mGrid != null) mGrid.XLines = value;
                if (mGrid2 != null) mGrid2.XLines = value;
            }
        }

        public Boolean ZoomEnabled
        {
            set { mZoom = value; }
        }

        public Boolean SlideEnabled
        {
            set { mSlide = value; }
        }

        /// <summary>
        /// Example: with size (4, 2) and Margins (0.1, 0.05, 0.2, 0.1), the graph root goes to
        /// (0.2, 1.9) with scale (3.4, 1.7); the width is the total width minus the left and right
        /// margins multiplied by the height.
        /// </summary>
        public Vector2 Size
        {
            get
            {
                return mSize;
            }
            set
            {
                mSize = value;

                mGraphRoot.localPosition = new Vector3(Margins.x * mSize.y, mSize.y - Margins.y * mSize.y, 0);
                mGraphRoot.localScale = new Vector3(mSize.x - (Margins.x + Margins.z) * mSize.y, mSize.y - (Margins.y + Margins.w) * mSize.y, 1f);
            }
        }
        #endregion
        #region private properties

        #endregion

        #region public functions

        public bool ArghDragState { get; set; }

        /// <summary>
        /// Places index at the right edge of the window and keeps the current zoom. Example: mCount
        /// 21 and mTargetScale 2 give a range of 10, so index 15 shows 5..15. A range larger than
        /// index is cut down to index.
        /// </summary>
        public void Select(int index)
        {
            mLastIndex = index;
            float range = (mCount - 1) / mTargetScale;
            range = Mathf.Min(range, index);
            SetVisibleRange(index - range, range, true);
        }

        /// <summary>
        /// Fractional index at the right edge of the view, the inverse of the position formula at
        /// view x = 1. Example: scale 2, move -0.5 and mCount 21 give (0.5 + 0.25) * 21 = 15.75.
        /// </summary>
        public Single Pos
        {
            get { return (1 / mCurrentScale - mCurrentMove / mCurrentScale) * mCount; }
        }

        public Int32 RightIndex
        {
            get { return Mathf.FloorToInt(Pos); }
        }

        /// <summary>
        /// With the numbers above this is 15 - floor(21 / 2) = 5.
        /// </summary>
        public Int32 LeftIndex
        {
            get { return RightIndex - Mathf.FloorToInt(mCount / mCurrentScale); }
        }

        /// <summary>
        /// Switches one series on or off, but never turns off the last series that is still on.
        /// Example: if only "a" is on, toggling "a" returns at once. Keys come from mEnableStates,
        /// which SetLegend fills, and mData must already have been set by SetGraphPoints.
        /// </summary>
        public void ToggleGraph(String key)
        {
            if (!mEnableStates.ContainsKey(key)) return;
            int count = 0;
            mEnableStates.ForEach(pair => count += pair.Value ? 1 : 0);
            // count is the number of series that are on; this check keeps at least one of them
            // visible.
            if (count == 1 && mEnableStates[key]) return;
            mEnableStates[key] = !mEnableStates[key];

            mGraphs.First(v => v.Key == key).gameObject.SetActive(mEnableStates[key]);

            List<Single> totals = null;
            foreach (KeyValuePair<String, Data> pair in mData)
            {
                var colorKey = pair.Key;
                if (!mEnableStates[colorKey]) continue;

                var titles = pair.Value.Titles;
                var values = new List<Single>(pair.Value.Values);
                var emptyValues = pair.Value.EmptyValues;
                if (totals == null)
                {
                    totals = new List<Single>();
                    for (int i = 0; i < values.Count; i++)
                    {
                        totals.Add(0);
                    }
                }
                AutoYColumnGraph graph = mGraphs.First(v => v.Key == colorKey);
            }
            mLegend.Toggle(key);

            mArgh.SetVisibility(key, mEnableStates[key]);

            // The marker follows the stacked value of its own series, so its height is recomputed
            // now that the set of visible series has changed.
            if (mPoint)
            {
                if (mPoint.GraphKey != String.Empty)
                {
                    mPoint.YPosition = mGraphs.First(v => v.Key == mPoint.GraphKey).GetSummatedValue(mPointX)/mMaxValue - 1;
                }

                // Only the marker of the series being toggled is hidden or shown; a marker on any
                // other series keeps its state.
                if (mPoint.GraphKey == key && !mPoint.Hide)
                {
                    mPoint.Hide = true;
                }
                else if (mPoint.GraphKey == key && mPoint.Hide)
                {
                    mPoint.Hide = false;
                }
            }

            // The Y range depends on which series are on, so it is recomputed after the switch.
            UpdateMaxMin();
        }

        public void SetLegendText(string key, string text)
        {
            mLegend.SetText(key, text);
        }

        public void SetColor(string key, Color color)
        {
            var graph = mGraphs.FirstOrDefault(arg => arg.Key == key);
            if (graph != null) graph.MainColor = color;
        }

        /// <summary>
        /// Original value list of each series, by key, passed to DynamicAxisY to find the Y range.
        /// </summary>
        public Dictionary<String,List<Single>> allValuesList;

        /// <summary>
        /// Creates one graph object for each series under the graph root. Values are copied into a
        /// new list, while the titles and empty flags are shared with the caller. Every key must
        /// have a ColorSet of that name, because the dictionary indexer throws otherwise. The count
        /// of X indices is taken from the first series.
        /// </summary>
        public void SetGraphPoints(Dictionary<String, Data> data, String skin, List<String> tags)
        {
            List<Single> totals = null;
            allValuesList = new Dictionary<string, List<float>>();
            foreach (KeyValuePair<string, Data> dat in data)
            {
                allValuesList.Add(dat.Key, dat.Value.Values);
            }
            // Each graph gets its own depth, -0.01 for the first, -0.02 for the second and so on,
            // so that the series do not lie in one plane.
            float d = -0.01f;
            int i = 1;
            foreach (KeyValuePair<String, Data> pair in data)
            {
                var colorKey = pair.Key;

                var titles = pair.Value.Titles;
                var values = new List<Single>(pair.Value.Values);
                var emptyValues = pair.Value.EmptyValues;
                if (totals == null)
                {
                    totals = new List<Single>();
                    for (int k = 0; k < values.Count; k++)
                    {
                        totals.Add(0);
                    }
                }

                var graph = (AutoYColumnGraph)Instantiate(Graph);
                graph.name = "Graph_" + colorKey;
                var t = graph.transform;
                t.parent = mGraphRoot;
                t.MoveToLayer(mGraphRoot);
                // y = -1 puts each graph's baseline at the bottom of the graph root, whose unit
                // area spans y from 0 down to -1.
                t.localPosition = new Vector3(0, -1f, d * i);
                t.localScale = Vector3.one;
                graph.Values = values;
                graph.Titles = titles;
                graph.EmptyValues = emptyValues;
                graph.Skin = skin;
                graph.GradientMode = CurrentGradientMode.ToString();
                ColorSet set = mColorSets[colorKey];
                graph.SetColors(set.MainColor, set.DownColor,set.LineColor , set.Name);
                mGraphs.Add(graph);
                i++;
            }
            if (totals != null) mCount = totals.Count;

            mSkin = skin;

            mData = data;
            mTags = tags;

            // The end-point label is made only for a single series shown before any legend exists;
            // UpdateGraphView then moves it along the right edge with the interpolated value.
            if (data.Count == 1 && mLegend == null)
            {
                var endPoint = new GameObject("End Point");
                endPoint.transform.localScale = Vector3.one;
                endPoint.transform.parent = mGraphRoot;
                endPoint.MoveToLayer(mGraphRoot);
                endPoint.transform.localPosition = Vector3.zero;
                endPoint.transform.localRotation = Quaternion.identity;

                mEndPoint = endPoint.AddComponent<GraphPoint>();
                mEndPoint.CharacterSize = CharacterSize * mSize.y * mTransform.lossyScale.y;
                mEndPoint.DisableOutOfRange = true;
                mEndPoint.Init(true);
                mEndPoint.ResetScale();
                mEndPoint.Color = EndPointColor;
                mEndPoint.Title = "0";
                // 1.015 places the label just past the right edge of the 0..1 view.
                mEndPoint.XPosition = 1.015f;
                mEndPoint.YPosition = -1;
            }
        }

        /// <summary>
        /// Builds the Y axis object on the first call only. Axis values are expected to be evenly
        /// spaced, since one step is taken as values[1] - values[0].
        /// </summary>
        public void SetYAxis(List<Single> values, List<String> titles, Single fromValue, Single toValue, Boolean isSecondary = false)
        {
            if (mYAxis == null)
            {
                if (values.Count < 2)
                {
                    return;
                }
                // The grid row count includes a fractional last step up to toValue. Example:
                // values 0, 10, 20, 30 and toValue 35 give 4 - (1 - 5 / 10) = 3.5 rows.
                float yCount = values.Count - (1 - (toValue - values[values.Count - 1])/ (values[1] - values[0]));
                // mGrid is read here without a check, so SetGrid must have run before the first
                // SetYAxis call.
                mGrid.YCount = yCount;
                var axisObj = new GameObject("Y_Axis");
                axisObj.transform.parent = mTransform;
                axisObj.MoveToLayer(mTransform);
                axisObj.transform.localPosition = new Vector3(Margins.x * mSize.y, -1f + Margins.w * mSize.y, 0);
                axisObj.transform.localRotation = Quaternion.identity;
                axisObj.transform.localScale = new Vector3(mGraphRoot.localScale.x, mGraphRoot.localScale.y, 1f);
                mYAxis = axisObj.AddComponent<GraphAxis>();
            }

            SetValues(values, titles, fromValue, toValue, Color.white, new Color(0.67f, 0.67f, 0.67f, 1f), isSecondary);
        }

        public void SwapPointsSets()
        {
            mYAxis.SwapPointsSets();
        }

        /// <summary>
        /// Text sizes change the axis bounds, so the margins and positions are computed again.
        /// </summary>
        public void ChangeValuesAppearance(float alpha, float coef, bool isSecondary)
        {
            mYAxis.ChangeValuesAppearance(alpha, coef, isSecondary);
            UpdatePositions();
        }

        /// <summary>
        /// Appends toValue and an empty title to the caller's lists, so each call makes the lists
        /// passed in one item longer.
        /// </summary>
        public void SetValues(List<Single> values, List<String> titles, Single fromValue, Single toValue, Color firstColor, Color secondColor, Boolean isSecondary = false)
        {
            values.Add(toValue);
            titles.Add(String.Empty);
            mYAxis.CharacterSize = CharacterSize * mSize.y * mTransform.lossyScale.y;
            mYAxis.CharacterOffset = CharacterOffset * mSize.y * mTransform.lossyScale.y;
            mYAxis.Direction = Vector2.up;
            mYAxis.textAnchor = TextAnchor.MiddleRight;
            mYAxis.SetValues(values, titles, fromValue, toValue, Color.white, new Color(0.67f, 0.67f, 0.67f, 1f), isSecondary);
            mYAxis.Title = AxisYTitle;
            UpdatePositions();
        }

        /// <summary>
        /// The grid column count follows the number of X titles. The axis object is made on the
        /// first call and gets new titles on every call.
        /// </summary>
        public void SetXAxis(List<String> titles)
        {
            if (mGrid != null) mGrid.XCount = titles.Count;
            if (mGrid2 != null) mGrid2.XCount = titles.Count;
            if (mXAxis == null)
            {
                var ob = new GameObject("X_Axis");
                ob.transform.parent = mTransform;
                ob.MoveToLayer(mTransform);
                ob.transform.localPosition = new Vector3(Margins.x * mSize.y, -1f + Margins.w * mSize.y, 0);
                ob.transform.localRotation = Quaternion.identity;
                ob.transform.localScale = new Vector3(mGraphRoot.localScale.x, mGraphRoot.localScale.y, 1f);
                mXAxis = ob.AddComponent<GraphAxis>();
            }
            mXAxis.CharacterSize = CharacterSize * mSize.y * mTransform.lossyScale.y;
            mXAxis.CharacterOffset = CharacterOffset * mSize.y * mTransform.lossyScale.y;
            mXAxis.Direction = Vector2.right;
            mXAxis.textAnchor = TextAnchor.UpperCenter;
            mXAxis.UseHalfSizeOffset = true;
            // SetValues returning true is read as the titles running onto two lines; together with
            // mDoubleLine this changes Margins.w one time only.
            if (mXAxis.SetValues(titles, Color.white) && !mDoubleLine)
            {
                // When the X axis titles wrap onto two lines, the bottom margin is doubled, only
                // once.
                Margins.w *= 2;
                mDoubleLine = true;
            }

            UpdatePositions();
        }

        /// <summary>
        /// Makes the selector on the first call. Its rectangle is the same plot area that the Size
        /// setter and UpdatePositions give to the graph root, and its colours come from each key's
        /// ColorSet.
        /// </summary>
        public void SetSelector(List<String> colorKeys, String paramKey, evvoLin.Platform.Entity.Event ev, Action<evvoLin.Platform.Entity.Event> raiser)
        {
            if (mArgh == null)
            {
                var ob = new GameObject("Selector");
                ob.SetParent(mTransform, true);
                mArgh = ob.AddComponent<AutoYColumnGraphSelectorArgh>();
            }
            var colors = new List<Color>();
            foreach (String key in colorKeys)
            {
                colors.Add(mColorSets[key].MainColor);
            }
            mArgh.Init(colors, colorKeys, mDoubleLine, this, new Rect(Margins.x * mSize.y, mSize.y - Margins.y * mSize.y,
       mSize.x - (Margins.x + Margins.z) * mSize.y, mSize.y - (Margins.y + Margins.w) * mSize.y));
            mArgh.Event = ev;
            mArgh.ParamKey = paramKey;
            mArgh.Raiser = raiser;
        }

        /// <summary>
        /// Adds an "on" state for each colour key; Dictionary.Add throws on a key it already holds,
        /// so each key may pass through here only once.
        /// </summary>
        public void SetLegend(List<String> values, List<String> colorTextvalues, List<String> colorKeys, Action<String> raiser,
                              List<String> skins)
        {
            if (mLegend == null)
            {
                var ob = new GameObject("Legend");
                ob.transform.parent = mTransform;
                ob.MoveToLayer(mTransform);
                ob.transform.localScale = new Vector3(mSize.y*LegendSize, mSize.y - (Margins.y + Margins.w)*mSize.y, 1f);
                ob.transform.localPosition = new Vector3(mSize.x - Margins.z, mSize.y - Margins.y, 0);
                ob.transform.localRotation = Quaternion.identity;
                mLegend = ob.AddComponent<GraphPointLegend>();
            }

            var colors = new List<Color>();
            foreach (String key in colorKeys)
            {
                colors.Add(mColorSets[key].MainColor);
                // These entries are what ToggleGraph and ShowTitleOfPoint(int, float) read to tell
                // which series are on.
                mEnableStates.Add(key, true);
            }

            mLegend.CharacterSize = CharacterSize * mSize.y * mTransform.lossyScale.y;
            mLegend.CharacterOffset = CharacterOffset * mSize.y * mTransform.lossyScale.y;
            mLegend.TextAnchor = TextAnchor.LowerRight;
            mLegend.SetValues(values, colorTextvalues, colors, colorKeys, raiser, skins);

            UpdatePositions();
        }

        /// <summary>
        /// Without axes the grids fall back to 3 by 3. The second grid is layered with the first,
        /// and both are handed to DynamicAxisY.
        /// </summary>
        public void SetGrid()
        {
            float x = 3, y = 3;
            if (mXAxis != null) x = mXAxis.ValuesCount;
            if (mYAxis != null) y = mYAxis.ValuesCount;
            SetGrid(x, y, ref mGrid);
            SetGrid(x, y, ref mGrid2, true);
            mAxisY.Init(mGrid, mGrid2);
        }

        public void SetGrid(Single xCount, Single yCount, ref GraphGrid grid, Boolean isSecondary = false)
        {
            if (grid == null)
            {
                grid = (GraphGrid)Instantiate(Grid);
                grid.name = isSecondary ? "Grid2" : "Grid";
                // The secondary grid gets transparent colours for its first two colour slots and
                // takes its fill colours from the grid's material.
                if (isSecondary) grid.SetColors(new Color(0, 0, 0, 0), new Color(0, 0, 0, 0), grid.GetColor("_FirstFillColor"), grid.GetColor("_SecondFillColor"));
                grid.transform.parent = mGraphRoot;
                grid.transform.MoveToLayer(mGraphRoot);
                // Centres the unit grid in the root's 0..1 by 0..-1 area.
                grid.transform.localPosition = new Vector3(0.5f, -0.5f, 0);
                grid.transform.localRotation = Quaternion.identity;
                grid.transform.localScale = Vector3.one;

            }
            grid.XCount = xCount;
            grid.YCount = yCount;
            grid.XLines = mGridXLines;
            grid.YLines = mGridYLines;
        }

        /// <summary>
        /// Jumps to the window with no animation and stores its right edge and scale for a later
        /// ZoomIn.
        /// </summary>
        public void InitiateVisibleRange(Single index, Single range)
        {
            mLastIndex = SetVisibleRange(index, range, false);
            mLastScale = mTargetScale;
        }

        /// <summary>
        /// "out" shows the whole range at once by copying targets into current values; "in" eases
        /// to the stored window; any other state only sets the window.
        /// </summary>
        public void InitiateVisibleRange(Single index, Single range, String state)
        {
            mLastIndex = SetVisibleRange(index, range, false);
            mLastScale = mTargetScale;
            if (state == "out")
            {
                ZoomOut();
                mCurrentScale = mTargetScale;
                mCurrentMove = mTargetMove;
            }
            else if (state == "in")
            {
                ZoomIn();
            }
        }

        /// <summary>
        /// Sets the window to range indices starting at index and returns its right edge. Example:
        /// mCount 21, index 5 and range 10 give scale 20 / 10 = 2, move -5 * 2 / 20 = -0.5, and a
        /// return value of 15.
        /// </summary>
        public float SetVisibleRange(Single index, Single range, Boolean animatedTransition)
        {
            // The width is clamped between MaxVisibleRange and mCount, and the start is kept low
            // enough for the window to fit.
            range = Mathf.Clamp(range, MaxVisibleRange, mCount);
            index = Mathf.Clamp(index, 0f, mCount - range - 1f);
            mTargetScale = (mCount - 1) / range;
            mTargetMove = -index * mTargetScale / (mCount - 1);
            if (!animatedTransition)
            {
                mCurrentScale = mTargetScale;
                mCurrentMove = mTargetMove;
            }
            else
            {
                mAnimatedScale.TargetValue = mTargetScale;
                mAnimatedMove.TargetValue = mTargetMove;
            }
            return index + range;
        }

        /// <summary>
        /// Scale 1 with move 0 shows every index; this is eased, not immediate.
        /// </summary>
        public void ZoomOut()
        {
            mTargetMove = 0;
            mAnimatedMove.TargetValue = 0;
            mTargetScale = 1f;
            mAnimatedScale.TargetValue = 1f;
        }

        /// <summary>
        /// Goes back to the window saved by InitiateVisibleRange. Example: mLastScale 2, mCount 21
        /// and mLastIndex 15 give a range of 10 starting at 5.
        /// </summary>
        public void ZoomIn()
        {
            var range = (mCount - 1f) / mLastScale;
            SetVisibleRange(mLastIndex - range, range, true);
        }

        /// <summary>
        /// Fills the selector with the title and empty flag of every series at index x, plus the X
        /// axis title and tag.
        /// </summary>
        public void ShowTitleOfPoint(int x)
        {
            var title = mXAxis.GetTitle(x);
            var titles = new Dictionary<String, String>();
            var empty = new Dictionary<String, bool>();
            var xTitle = mTags[x];
            foreach (AutoYColumnGraph graph in mGraphs)
            {
                titles.Add(graph.Key, graph.GetTitle(x));
                empty.Add(graph.Key, graph.GetIsEmptyValue(x));
            }
            mArgh.SetData(titles, empty, title, xTitle);
            // While the selector is being dragged its position is left alone, so this call does
            // not fight the pointer.
            if (!ArghDragState)
            {
                // The + 0.5 centres the selector on the column rather than on its left edge.
                mArgh.PositionX = ((x + 0.5f) / (mCount - 1)) * mCurrentScale + mCurrentMove;
            }
            mPointIndex = x;
        }

        /// <summary>
        /// Picks the visible series whose stacked value at x is nearest to y and shows a marker
        /// there. Clicking the same index and value again while the marker shows hides it.
        /// </summary>
        public void ShowTitleOfPoint(int x, float y)
        {
            AutoYColumnGraph nearestGraph = null;
            // Only graphs closer than mMaxValue to y can be chosen. If none is enabled or none is
            // close enough, nearestGraph stays null and nothing is shown.
            float min = mMaxValue;

            foreach (AutoYColumnGraph graph in mGraphs)
            {
                // When no legend has filled mEnableStates, every series is a candidate.
                if (mEnableStates.Count > 0 && !mEnableStates[graph.Key]) continue;
                float val = graph.GetSummatedValue(x);
                float diff = Mathf.Abs(val - y);
                if (diff < min)
                {
                    nearestGraph = graph;
                    min = diff;
                }
            }

            if (nearestGraph == null) return;
            var title = nearestGraph.GetTitle(x);
            // Maps the stacked value to the graph root's -1..0 height. Example: 50 with mMaxValue
            // 100 gives -0.5.
            var yPos = nearestGraph.GetSummatedValue(x) / mMaxValue - 1;

            if (mPoint == null)
            {
                var ob = new GameObject("Point");
                ob.transform.localScale = Vector3.one;
                ob.transform.parent = mGraphRoot;
                ob.MoveToLayer(mGraphRoot);
                ob.transform.localPosition = Vector3.zero;
                ob.transform.localRotation = Quaternion.identity;

                mPoint = ob.AddComponent<GraphPoint>();
                mPoint.CharacterSize = CharacterSize * mSize.y * mTransform.lossyScale.y;
                mPoint.Init(false);
                mPoint.ResetScale();
            }

            mPoint.Color = nearestGraph.MainColor;
            mPoint.Title = title;
            // A repeat pick of the same index and value while the marker shows works as a toggle;
            // GraphKey is then cleared so that ToggleGraph stops moving the hidden marker.
            if (x == mPointIndex && nearestGraph.GetValue(x) == mPointValue && !mPoint.Hide)
            {
                mPoint.Hide = true;
                mPoint.GraphKey = String.Empty;
            }
            else
            {
                mPoint.Hide = false;
                mPoint.GraphKey = nearestGraph.Key;
            }
            mPoint.XPosition = (float)x / (float)(mCount - 1) * mCurrentScale + mCurrentMove;
            mPoint.YPosition = yPos;
            mPointIndex = x;
            mPointValue = nearestGraph.GetValue(x);
            mPointX = x;
        }

        /// <summary>
        /// Inverse of the position formula, giving the nearest index under view x. Example: scale
        /// 2, move -0.5, mCount 21 and x 0.5 give (0.25 + 0.25) * 20 = 10.
        /// </summary>
        public void SetArghPositionX(float x)
        {
            int index = Mathf.RoundToInt((x/mCurrentScale - mCurrentMove/mCurrentScale)*(mCount-1));
            ShowTitleOfPoint(index);
        }

        #endregion public functions

        #region private functions

        public Color EndPointColor;
        public String AxisYTitle;

        /// <summary>
        /// The order matters: the legend's width sets the right margin, the Y axis text width sets
        /// the left margin, and only after that are the X axis and graph root placed with the new
        /// margins.
        /// </summary>
        private void UpdatePositions()
        {
            //legend & margin
            if (mLegend != null)
            {
                mLegend.transform.localScale = new Vector3(mSize.y*LegendSize, mSize.y - (Margins.y + Margins.w)*mSize.y, 1f); ;
                var bounds = mLegend.gameObject.GetMeshBounds();
                // The mesh width is divided by the height so that the margin stays a fraction of
                // the height, like the others.
                Margins.z = CharacterOffset + bounds.size.x/mSize.y;
                mLegend.transform.localPosition = new Vector3(mSize.x - Margins.z * mSize.y, mSize.y - Margins.y * mSize.y, 0);
            }
            if (mYAxis != null)
            {
                mYAxis.transform.localScale = new Vector3(mGraphRoot.localScale.x, mGraphRoot.localScale.y, 1f);
                mYAxis.ResetScale();
                var bounds = mYAxis.gameObject.GetMeshBounds();
                Margins.x = CharacterOffset + bounds.size.x/mSize.y;
                mYAxis.transform.localPosition = new Vector3(Margins.x*mSize.y, Margins.w*mSize.y, 0);
            
            }
            if (mXAxis != null)
            {
                mXAxis.transform.localPosition = new Vector3(Margins.x * mSize.y, Margins.w*mSize.y, 0);
                mXAxis.transform.localScale = new Vector3(mGraphRoot.localScale.x, mGraphRoot.localScale.y, 1f);
                mXAxis.ResetScale();
            }
            if (mPoint != null) mPoint.ResetScale();

            mGraphRoot.localPosition = new Vector3(Margins.x * mSize.y, mSize.y - Margins.y * mSize.y, 0);
            mGraphRoot.localScale = new Vector3(mSize.x - (Margins.x + Margins.z) * mSize.y, mSize.y - (Margins.y + Margins.w) * mSize.y, 1f);

            // The graph root's scale has just changed, so each graph updates its aspect ratio to
            // match it.
            if(mGraphs!=null) foreach (AutoYColumnGraph graph in mGraphs) graph.UpdateAspectRatio();
        }

        /// <summary>
        /// Turns a click into a column index. The - 0.5 and the use of mCount match the
        /// column-centred selector. Example: hit.x 0.5, scale 2, move -0.5 and mCount 21 give 10.5
        /// - 0.5 = 10.
        /// </summary>
        private void OnMouseClickEvent(Collider col, InputMaster.PointerClickArgs args)
        {
            var hit = mGraphRoot.InverseTransformPoint(args.HitPoint);

            var index = Mathf.RoundToInt((hit.x / mCurrentScale - mCurrentMove / mCurrentScale) * mCount - 0.5f);

            ShowTitleOfPoint(index);
        }

        /// <summary>
        /// The first movement of a drag fixes its mode: mostly sideways means pan, otherwise scale;
        /// the mode holds until pointer up.
        /// </summary>
        private void OnMouseDragEvent(Collider col, InputMaster.PointerDragArgs args)
        {
            if (mDragMode == DragMode.None)
            {
                if (Mathf.Abs(args.ScreenPositionDelta.x) > Mathf.Abs(args.ScreenPositionDelta.y)) mDragMode = DragMode.Move;
                else mDragMode = DragMode.Scale;
            }

            var visibleValues = Mathf.CeilToInt(mCount/mTargetScale);

            var hit = args.HitPoint;

            hit = mGraphRoot.InverseTransformPoint(hit);
            // A zero previous position marks the first event of a drag, which then yields no
            // delta.
            if (mPrevY == 0f) mPrevY = hit.y;
            if (mPrevX == 0f) mPrevX = hit.x;
            float scaleDelta = 0f, moveDelta = 0f;
            // A scale drag takes effect only when SlideEnabled is set, and a pan drag only when
            // ZoomEnabled is set.
            if (mSlide && mDragMode == DragMode.Scale) scaleDelta = (hit.y - mPrevY);
            if (mZoom && mDragMode == DragMode.Move) moveDelta = (hit.x - mPrevX);

            // Stops zooming in once MaxVisibleRange or fewer values are visible, and stops zooming
            // out once MinVisibleRange or more are visible.
            if (scaleDelta > 0f && visibleValues <= MaxVisibleRange || scaleDelta < 0f && visibleValues >= MinVisibleRange)
                scaleDelta = 0f;

            // Shifts the move along with the scale so that the content near the pointer stays
            // roughly in place while zooming.
            moveDelta -= scaleDelta*(hit.x - mTargetMove);
            mTargetMove += moveDelta;
            mTargetScale += scaleDelta * mTargetScale;
            mTargetScale = Mathf.Max(1f, mTargetScale);
            // With scale s the move is kept in [1 - s, 0], so the content always covers the view.
            // Example: s 2 allows a move from -1 to 0.
            mTargetMove = Mathf.Clamp(mTargetMove, 1f - mTargetScale, 0f);
            mAnimatedScale.TargetValue = mTargetScale;
            mAnimatedMove.TargetValue = mTargetMove;

            mPrevY = hit.y;
            mPrevX = hit.x;
        }

        /// <summary>
        /// Has DynamicAxisY work out the Y range from the indices now visible and the series that
        /// are on.
        /// </summary>
        public void UpdateMaxMin()
        {
            if (mAxisY != null)
            {
                mAxisY.UpdateMaxMin(RightIndex, LeftIndex, this.allValuesList, mEnableStates);
            }
        }

        public void SetAllValues(bool needUpdate = true)
        {
            foreach (AutoYColumnGraph graph in mGraphs)
            {
                graph.RepaintValues(mMinValue, mMaxValue);
                graph.UpdateAspectRatio();
            }
        }

        /// <summary>
        /// Ends the drag: clears the first-event marker and the mode, then recomputes the Y range
        /// for the window the drag left.
        /// </summary>
        private void OnMouseUpEvent(Collider col, InputMaster.PointerUpArgs args)
        {
            mPrevX = 0f;
            mPrevY = 0f;
            mDragMode = DragMode.None;

            UpdateMaxMin();
        }

        private void OnEnable()
        {
            UpdatePositions();
        }

        /// <summary>
        /// Builds the graph root that every graph, grid and marker is parented to, with a thin box
        /// collider over its unit area that receives pointer input.
        /// </summary>
        private void Awake()
        {
            mTransform = transform;
            var graphRootObj = new GameObject("Graphs_root");
            mGraphRoot = graphRootObj.transform;
            mGraphRoot.parent = mTransform;
            mGraphRoot.MoveToLayer(mTransform);
            mGraphRoot.localPosition = Vector3.zero;
            mGraphRoot.localRotation = Quaternion.identity;
            mGraphRoot.localScale = Vector3.one;
            var boxCollider = graphRootObj.AddComponent<BoxCollider>();
            boxCollider.size = new Vector3(boxCollider.size.x, boxCollider.size.y, 0.01f);
            boxCollider.center = new Vector3(0.5f, -0.5f, 0);

            mGraphs = new List<AutoYColumnGraph>();

            mColorSets = new Dictionary<string, ColorSet>();
            // Color set names must be unique, because Dictionary.Add throws on a repeat.
            foreach (ColorSet set in ColorSets)
            {
                mColorSets.Add(set.Name, set);
            }

            mEnableStates = new Dictionary<string, bool>();

            mAxisY = gameObject.AddComponent<DynamicAxisY>();

            // Each animator reads and writes the current move or scale through these lambdas, so
            // its Update call changes the view state directly.
            mAnimatedMove = new Assets.Platform.Scripts.Animation.AnimatedFloat(() => mCurrentMove, f => mCurrentMove = f);
            mAnimatedMove.EasingType = Assets.Platform.Scripts.Animation.EasingType.SinOut;

            mAnimatedScale = new Assets.Platform.Scripts.Animation.AnimatedFloat(() => mCurrentScale, f => mCurrentScale = f);
            mAnimatedScale.EasingType = Assets.Platform.Scripts.Animation.EasingType.SinOut;
        }

        private void Start()
        {
            // Handlers are tied to the graph root's collider and removed again in OnDestroy.
            InputMaster.Instance.AddPointDragEventHandler(mGraphRoot.GetComponent<Collider>(), OnMouseDragEvent);
            InputMaster.Instance.AddPointUpEventHandler(mGraphRoot.GetComponent<Collider>(), OnMouseUpEvent);
            InputMaster.Instance.AddPointClickEventHandler(mGraphRoot.GetComponent<Collider>(), OnMouseClickEvent);
        }

        private void Update()
        {
            UpdateGraphView();
        }

        /// <summary>
        /// Recomputes the Y range only while an animation runs, then steps both animations and
        /// pushes the current view to all parts.
        /// </summary>
        public void UpdateGraphView()
        {
            if (mAnimatedMove.AnimationEnabled || mAnimatedScale.AnimationEnabled)
            {
                UpdateMaxMin();
            }

            mAnimatedMove.Update();
            mAnimatedScale.Update();

            var currentMove = mCurrentMove;
            if (mCount > 1)
            {
                // The drawn scale is shrunk by (mCount - 1) / mCount. Example: scale 2 with mCount
                // 21 gives about 1.905.
                float currentScale = mCurrentScale * ((mCount - 1f) / mCount);
                // Fractional index at the right edge less one. Example: scale 2, move -0.5 and
                // mCount 21 give 15.75 - 1 = 14.75, so prew is 14, next is 15 and progress is
                // 0.75.
                float xIndex = (1 / mCurrentScale - mCurrentMove / mCurrentScale) * mCount - 1;
                int next = Mathf.CeilToInt(xIndex);
                int prew = Mathf.FloorToInt(xIndex);
                float progress = xIndex - prew;
                var titles = new Dictionary<String, String>();
                var empty = new Dictionary<String, bool>();
                foreach (AutoYColumnGraph graph in mGraphs)
                {
                    graph.Move = currentMove;
                    graph.Scale = currentScale;
                    // The - 0.05 stops an index that lands just above a whole number from rounding
                    // up to the next column; with 14.75 the title comes from index 15.
                    titles.Add(graph.Key, graph.GetTitle(Mathf.CeilToInt(xIndex - 0.05f)));
                    empty.Add(graph.Key, graph.GetIsEmptyValue(Mathf.CeilToInt(xIndex - 0.05f)));
                }

                if (mEndPoint != null && mMaxValue!=0)
                {
                    mEndPoint.Title = titles[mGraphs[0].Key];
                    // The end-point label sits at the first series' value interpolated between the
                    // two columns around the right edge, mapped to -1..0.
                    mEndPoint.YPosition = -(1f - Mathf.Lerp(mGraphs[0].GetValue(prew), mGraphs[0].GetValue(next), progress) / mMaxValue);
                }

                if (mLegend != null)
                {
                    mLegend.SetColorTexts(titles, empty);
                }
                if (mGrid != null)
                {
                    mGrid.Move = currentMove;
                    mGrid.Scale = currentScale;
                }
                if (mGrid2 != null)
                {
                    mGrid2.Move = currentMove;
                    mGrid2.Scale = currentScale;
                }
                if (mXAxis != null)
                {
                    mXAxis.Move = currentMove;
                    mXAxis.Scale = currentScale;
                }
                if (mPoint != null)
                {
                    mPoint.XPosition = (float)mPointIndex / (float)(mCount - 1) * currentScale + currentMove;
                }
                if (mArgh != null && !ArghDragState)
                {
                    mArgh.PositionX = ((mPointIndex + 0.5f) / (mCount - 1)) * currentScale + currentMove;
                }
            }
        }

        /// <summary>
        /// Removes the three pointer handlers that Start registered.
        /// </summary>
        private void OnDestroy()
        {
            // The handlers were added on the graph root's collider, so these calls use that
            // collider.
            InputMaster.Instance.RemovePointDragHandler(mGraphRoot.GetComponent<Collider>());
            InputMaster.Instance.RemovePointUpHandler(mGraphRoot.GetComponent<Collider>());
            InputMaster.Instance.RemovePointClickHandler(mGraphRoot.GetComponent<Collider>());
        }

        #endregion private functions
    }
}
