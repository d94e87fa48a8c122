/*
 * Drives a Unity column chart. It clones one ColumnGraph per data series under a generated graph
 * root. It can also add axes, a grid, a legend, a selector and value markers, and keeps all of
 * them in one pan and zoom view. SetGraphPoints must run before the view methods, because it sets
 * mCount and every index-to-position formula divides by it. Pointer drags edit mTargetScale and
 * mTargetMove. Each Update eases the current values toward those targets and pushes them to the
 * series, grid, X axis, marker and selector. Setup calls that change the axes or legend re-run
 * UpdatePositions, which rebuilds Margins from mesh bounds and resizes the graph root.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Graphing
{
    /// <summary>
    /// Модуль гистограммы (столбчатого графика).
    /// </summary>
    public class ColumnGraphControl : MonoBehaviour
    {
        /// <summary>
        /// Zoom factor the view eases toward. At 1 every column is visible. SetVisibleRange sets it
        /// to (mCount - 1) / range, so 21 columns with a range of 10 give 2.
        /// </summary>
        private float mTargetScale = 1;
        /// <summary>
        /// Scale actually drawn this frame. UpdateGraphView lerps it toward mTargetScale.
        /// </summary>
        private float mCurrentScale = 1;
        /// <summary>
        /// Scale saved by InitiateVisibleRange. ZoomIn rebuilds its range from this value.
        /// </summary>
        private float mLastScale = 1;
        /// <summary>
        /// Built in Awake from ColorSets, keyed by Name. Series keys and legend or selector color
        /// keys are looked up here and throw if a name is absent.
        /// </summary>
        private Dictionary<string, ColorSet> mColorSets;
        private Transform mTransform;
        /// <summary>
        /// Child created in Awake. Its local origin sits at the top-left of the plot area, and its
        /// scale is the plot width and height. The collider is centered at (0.5, -0.5), so content
        /// lives in a unit square running right and down.
        /// </summary>
        private Transform mGraphRoot;
        /// <summary>
        /// Width and height in the parent's units. Every margin is multiplied by the height, so
        /// margins are fractions of mSize.y.
        /// </summary>
        private Vector2 mSize;
        /// <summary>
        /// Horizontal offset of the scaled content in root units. Dragging clamps it to [1 - scale,
        /// 0], for example [-1, 0] at scale 2.
        /// </summary>
        private float mTargetMove;
        private float mCurrentMove;
        /// <summary>
        /// Last drag position in root space. Zero means no previous sample, and OnMouseUpEvent
        /// resets both values to zero.
        /// </summary>
        private float mPrevX;
        private float mPrevY;
        /// <summary>
        /// Right-edge index returned by SetVisibleRange, or the index passed to Select. ZoomIn
        /// treats it as the end of the range to return to.
        /// </summary>
        private float mLastIndex;
        private GraphPoint mPoint;
        /// <summary>
        /// Column of the tapped marker and the selector. -1 until a column is shown.
        /// </summary>
        private int mPointIndex = -1;
        /// <summary>
        /// Value under the marker when it was last placed. A second tap on the same column with an
        /// equal value hides the marker.
        /// </summary>
        private float mPointValue = -1;
        private GraphAxis mXAxis;
        private GraphAxis mYAxis;
        private GraphGrid mGrid;
        private GraphPointLegend mLegend;
        /// <summary>
        /// Series graphs in the enumeration order of the data dictionary given to SetGraphPoints.
        /// That order is also the stacking order.
        /// </summary>
        private List<ColumnGraph> mGraphs;
        /// <summary>
        /// Number of columns, taken from the series lengths in SetGraphPoints.
        /// </summary>
        private int mCount;
        private bool mGridYLines;
        private bool mGridXLines;
        private float mMaxValue;
        private float mMinValue;
        private bool mZoom;
        private bool mSlide;
        /// <summary>
        /// Chosen on the first sample of a drag and kept until pointer up.
        /// </summary>
        private DragMode mDragMode;
        /// <summary>
        /// Label that follows the first series at the right edge. Created only when there is
        /// exactly one series and no legend.
        /// </summary>
        private GraphPoint mEndPoint;
        /// <summary>
        /// Filled only by SetLegend, with every key enabled. With no legend it stays empty, and
        /// ShowTitleOfPoint then treats all series as enabled.
        /// </summary>
        private Dictionary<string, bool> mEnableStates;
        /// <summary>
        /// Data from SetGraphPoints, kept so ToggleGraph can restack the enabled series.
        /// </summary>
        private Dictionary<string, Data> mData;
        private List<string> mTags;
        private bool mSummationMode;
        /// <summary>
        /// Column of the marker. ToggleGraph uses it to move the marker to the restacked height.
        /// </summary>
        private int mPointX;
        private float mPointY;
        private ColumnGraphSelectorArgh mArgh;
        /// <summary>
        /// Set after the X labels wrap, so Margins.w is doubled only once.
        /// </summary>
        private bool mDoubleLine;
        private string mSkin;

        /// <summary>
        /// Left, top, right and bottom margins as fractions of the height. UpdatePositions
        /// overwrites x from the Y-axis width and z from the legend width.
        /// </summary>
        public Vector4 Margins = Vector4.zero;
        /// <summary>
        /// Scaled by mSize.y and by the transform's world Y scale before it is handed to the axes,
        /// legend and points.
        /// </summary>
        public float CharacterSize = 0.0067f;
        public float CharacterOffset = 0.0067f;
        public float LegendSize = 0.2f;
        /// <summary>
        /// Divisor of Time.deltaTime in the per-frame lerp. At 1 and 60 frames per second, each
        /// frame closes about 1/60 of the remaining gap. Smaller values move faster.
        /// </summary>
        public float Smoothing = 1;
        public GradientMode CurrentGradientMode;
        /// <summary>
        /// SetVisibleRange clamps the range to at least this many columns, and dragging stops
        /// zooming in once the visible count is at or below it.
        /// </summary>
        public int MaxVisibleRange = 10;
        /// <summary>
        /// Dragging stops zooming out once the visible column count is at or above this value.
        /// </summary>
        public int MinVisibleRange = 999;
        /// <summary>
        /// Prefab cloned once per series in SetGraphPoints.
        /// </summary>
        public ColumnGraph Graph;
        /// <summary>
        /// Prefab cloned once by SetGrid.
        /// </summary>
        public GraphGrid Grid;
        public List<ColorSet> ColorSets;
        public Color EndPointColor;

        /// <summary>
        /// Для доступа legend. 
        /// </summary>
        public GraphPointLegend Legend
        {
            get
            {
                return mLegend;
            }
        }

        /// <summary>
        /// Для доступа Selector. 
        /// </summary>
        public ColumnGraphSelectorArgh Selector
        {
            get
            {
                return mArgh;
            }
        }

        /// <summary>
        /// Вкл/выкл градиента for all column. 
        /// </summary>
        public GradientMode GraphGradeintMode
        {
            // Stores the mode for graphs created later by SetGraphPoints, and sends its enum name
            // to the graphs that already exist.
            set
            {
                CurrentGradientMode = value;
                foreach (var graph in mGraphs)
                {
                    graph.GradientMode = value.ToString();
                }
            }
        }

        /// <summary>
        /// Устанавливает используются для горизонтальных сеток. 
        /// </summary>
        public bool GridYLines
        {
            // The flag is stored even before a grid exists, because SetGrid copies it onto the
            // grid when it creates one.
            set
            {
                mGridYLines = value;
                if (mGrid != null)
                    mGrid.YLines = value;
            }
        }

        /// <summary>
        /// Устанавливает используются для вертикальной сетки. 
        /// </summary>
        public bool GridXLines
        {
            set
            {
                mGridXLines = value;
                if (mGrid != null)
                    mGrid.XLines = value;
            }
        }

        /// <summary>
        /// Устанавливает включен zoom. 
        /// </summary>
        public bool ZoomEnabled
        {
            set
            {
                // Read by OnMouseDragEvent: when set, horizontal drags in Move mode change
                // mTargetMove.
                mZoom = value;
            }
        }

        /// <summary>
        /// Устанавливает включен slider. 
        /// </summary>
        public bool SlideEnabled
        {
            set
            {
                // Read by OnMouseDragEvent: when set, vertical drags in Scale mode change
                // mTargetScale.
                mSlide = value;
            }
        }

        /// <summary>
        /// Получает или задаёт размер графика. 
        /// </summary>
        public Vector2 Size
        {
            get
            {
                return mSize;
            }

            set
            {
                // Only the graph root is placed here. The axes and legend keep their placement
                // until UpdatePositions runs.
                mSize = value;
                // Example: size (4, 2) with margins (0.1, 0.05, 0.2, 0.05) gives position (0.2,
                // 1.9) and scale (4 - 0.6, 2 - 0.2) = (3.4, 1.8).
                mGraphRoot.localPosition = new Vector3(Margins.x * mSize.y, mSize.y - (Margins.y * mSize.y), 0);
                mGraphRoot.localScale = new Vector3(mSize.x - ((Margins.x + Margins.z) * mSize.y), mSize.y - ((Margins.y + Margins.w) * mSize.y), 1);
            }
        }

        /// <summary>
        /// Gets or sets признак перетаскивания селектора. 
        /// </summary>
        public bool ArghDragState { get; set; }

        /// <summary>
        /// Устанавливает auto выравнивает шкалу Y выше и ниже графиков. 
        /// </summary>
        public bool AutoAlignY { get; set; }

        /// <summary>
        /// Фокусирует график на индексе. 
        /// </summary>
        /// <param name="index">Order index. </param>
        public void Select(int index)
        {
            // Stored as the right edge that ZoomIn returns to.
            mLastIndex = index;

            // Visible columns at the current target scale, capped at index so the start stays at
            // zero or above. With 21 columns at scale 2 the range is 10, and index 6 cuts it to 6
            // with a start of 0.
            float range = (mCount - 1) / mTargetScale;
            range = Mathf.Min(range, index);
            SetVisibleRange(index - range, range, true);
        }

        /// <summary>
        /// Переключает видимость графика. 
        /// </summary>
        /// <param name="key">Ключ графики. </param>
        public void ToggleGraph(string key)
        {
            // Unknown keys are ignored. Since only SetLegend fills mEnableStates, toggling does
            // nothing without a legend.
            if (!mEnableStates.ContainsKey(key))
            {
                return;
            }

            // Counts the enabled series. The last enabled one cannot be switched off.
            var count = 0;
            mEnableStates.ForEach(pair => count += pair.Value ? 1 : 0);
            if (count == 1 && mEnableStates[key])
            {
                return;
            }

            mEnableStates[key] = !mEnableStates[key];

            // First throws if no created graph has this key.
            mGraphs.First(v => v.Key == key).gameObject.SetActive(mEnableStates[key]);
            // Restacks every enabled series in mData order, so a disabled series drops out of the
            // stack and the ones above it settle down.
            List<float> pValues = null;
            foreach (var pair in mData)
            {
                string colorKey = pair.Key;
                if (!mEnableStates[colorKey])
                {
                    continue;
                }

                List<string> titles = pair.Value.Titles;
                // Copies the values so summation does not change the stored Data.
                List<float> values = new List<float>(pair.Value.Values);
                List<bool> emptyValues = pair.Value.EmptyValues;

                if (pValues == null)
                {
                    pValues = new List<float>();
                    for (int i = 0; i < values.Count; i++)
                    {
                        pValues.Add(0);
                    }
                }

                // Each column adds the running total of the series below it. A negative value
                // first resets that base to 0, so it is drawn from the axis. Example: A = 3, B = 2
                // gives B from 3 to 5, while B = -2 gives B from 0 to -2.
                if (mSummationMode)
                {
                    for (int i = 0; i < pValues.Count; i++)
                    {
                        if (values[i] < 0)
                        {
                            pValues[i] = 0;
                        }

                        values[i] += pValues[i];
                    }
                }

                var graph = mGraphs.First(v => v.Key == colorKey);
                // Passes the base (pValues) and the top (values) with the stored min, max and
                // skin.
                graph.SetValues(pValues, values, titles, emptyValues, mMinValue, mMaxValue, mSkin);
                if (mSummationMode)
                {
                    // In summation mode the next series stacks on this one's tops.
                    pValues = values;
                }
            }

            // Keeps the legend and selector in step with the new state.
            mLegend.Toggle(key);
            mArgh.SetVisibility(key, mEnableStates[key]);

            if (mPoint)
            {
                if (mPoint.GraphKey != string.Empty)
                {
                    // Moves the marker to its series' new stacked height. Height maps as value /
                    // max - 1, so with a max of 100 a value of 50 gives -0.5, and the max gives 0
                    // at the top.
                    mPoint.YPosition = (mGraphs.First(v => v.Key == mPoint.GraphKey).GetSummatedValue(mPointX) / mMaxValue) - 1.0f;
                }
                
                // Hides the marker when its own series is toggled off, and shows it again when
                // that series comes back.
                if (mPoint.GraphKey == key && !mPoint.Hide)
                {
                    mPoint.Hide = true;
                }
                else if (mPoint.GraphKey == key && mPoint.Hide)
                {
                    mPoint.Hide = false;
                }
            }
        }

        /// <summary>
        /// Устанавливает текст легенды. 
        /// </summary>
        /// <param name="key">text ключ легенды. </param>
        /// <param name="text">text of legend. </param>
        public void SetLegendText(string key, string text)
        {
            mLegend.SetText(key, text);
        }

        /// <summary>
        /// Устанавливает цвет графика. 
        /// </summary>
        /// <param name="key">Ключ графика. </param>
        /// <param name="color">Цвет графика. </param>
        public void SetColor(string key, Color color)
        {
            ColumnGraph graph = mGraphs.FirstOrDefault(arg => arg.Key == key);
            if (graph != null)
            {
                graph.MainColor = color;
            }
        }

        /// <summary>
        /// Задаёт точки графиков. 
        /// </summary>
        /// <param name="data">Data collection. </param>
        /// <param name="minValue">Минимальный Y. </param>
        /// <param name="maxValue">Maximum Y. </param>
        /// <param name="summationMode">Включит режим суммы. </param>
        /// <param name="skin">Пакет использования скинов. </param>
        /// <param name="tags">Tags of points. </param>
        public void SetGraphPoints(Dictionary<string, Data> data, float minValue, float maxValue, bool summationMode, string skin, List<string> tags)
        {
            List<float> pValues = null;
            // Each series gets its own depth at -0.01 per position, so the second sits at z -0.02
            // and the third at -0.03.
            float pOffset = -0.01f, currentPos = 1;
            foreach (var pair in data)
            {
                string key = pair.Key;
                List<string> titles = pair.Value.Titles;
                List<float> values = new List<float>(pair.Value.Values);
                List<bool> emptyValues = pair.Value.EmptyValues;

                if (pValues == null)
                {
                    // The first series stacks on zeros, so its list sets the column count.
                    pValues = new List<float>();
                    for (int i = 0; i < values.Count; i++)
                    {
                        pValues.Add(0);
                    }
                }

                if (summationMode)
                {
                    for (int i = 0; i < pValues.Count; i++)
                    {
                        if (values[i] < 0)
                        {
                            pValues[i] = 0;
                        }

                        values[i] += pValues[i];
                    }
                }

                // Adds new graphs to mGraphs without removing earlier ones.
                ColumnGraph graph = (ColumnGraph)Instantiate(Graph);
                graph.name = "Graph_" + key;
                graph.SetValues(pValues, values, titles, emptyValues, minValue, maxValue, skin);
                graph.GradientMode = CurrentGradientMode.ToString();
                // The series key must match a ColorSet name, or the indexer throws.
                var colorSet = mColorSets[key];
                graph.SetColors(colorSet.MainColor, colorSet.DownColor, colorSet.LineColor, colorSet.Name);
                mGraphs.Add(graph);

                Transform graphTransform = graph.transform;
                graphTransform.parent = mGraphRoot;
                graphTransform.MoveToLayer(mGraphRoot);
                // Puts the column baseline at y -1, the bottom of the unit plot.
                graphTransform.localPosition = new Vector3(0, -1, pOffset * currentPos);
                graphTransform.localScale = Vector3.one;

                if (summationMode)
                {
                    pValues = values;
                }

                currentPos++;
            }

            // With empty data, mCount keeps its previous value.
            if (pValues != null)
            {
                mCount = pValues.Count;
            }

            // Runs after every graph has been parented and scaled under the root.
            foreach (ColumnGraph graph in mGraphs)
            {
                graph.UpdateAspectRatio();
            }

            mMinValue = minValue;
            mMaxValue = maxValue;
            mSkin = skin;
            mData = data;
            mTags = tags;
            mSummationMode = summationMode;

            // A single series without a legend gets an end-of-graph value label. UpdateGraphView
            // moves it every frame.
            if (data.Count == 1 && mLegend == null)
            {
                GameObject endPoint = new GameObject("End Point");
                endPoint.transform.localScale = Vector3.one;
                endPoint.transform.parent = mGraphRoot;
                endPoint.transform.gameObject.MoveToLayer(mGraphRoot);
                endPoint.transform.localPosition = Vector3.zero;
                endPoint.transform.localRotation = Quaternion.identity;
                mEndPoint = endPoint.AddComponent<GraphPoint>();
                mEndPoint.CharacterSize = CharacterSize * mSize.y * mTransform.lossyScale.y;
                mEndPoint.DisableOutOfRange = true;
                mEndPoint.Init(true);
                mEndPoint.ResetScale();
                mEndPoint.Color = EndPointColor;
                mEndPoint.Title = "0";
                // The plot runs from x 0 to 1, so this places the label just past the right edge.
                mEndPoint.XPosition = 1.015f;
                mEndPoint.YPosition = -1;
            }
        }

        /// <summary>
        /// Задает шкалу Y столбчатого графика. 
        /// </summary>
        /// <param name="values">Коллекция значений. </param>
        /// <param name="titles">Коллекция заголовков. </param>
        /// <param name="fromValue">От значения. </param>
        /// <param name="toValue">To value. </param>
        /// <param name="title">Название оси. </param>
        public void SetYAxis(List<float> values, List<string> titles, float fromValue, float toValue, string title)
        {
            // At least two values are needed, because the tick step is values[1] - values[0].
            if (values.Count < 2)
            {
                return;
            }

            if (mGrid != null)
            {
                // Grid intervals include a partial one at the top. Ticks 0, 10, 20, 30 with
                // toValue 35 give a step of 10 and 4 - (1 - 0.5) = 3.5.
                mGrid.YCount = values.Count - (1 - ((toValue - values[values.Count - 1]) / (values[1] - values[0])));
            }

            if (mYAxis == null)
            {
                GameObject axisObj = new GameObject("Y_Axis");
                axisObj.transform.parent = mTransform;
                axisObj.gameObject.MoveToLayer(mTransform);
                axisObj.transform.localPosition = new Vector3(Margins.x * mSize.y, -1 + (Margins.w * mSize.y), 0);
                axisObj.transform.localRotation = Quaternion.identity;
                axisObj.transform.localScale = new Vector3(mGraphRoot.localScale.x, mGraphRoot.localScale.y, 1);
                mYAxis = axisObj.AddComponent<GraphAxis>();
            }

            // Appends the end value with an empty title to the caller's lists. Both lists grow by
            // one on every call.
            values.Add(toValue);
            titles.Add(string.Empty);

            mYAxis.CharacterSize = CharacterSize * mSize.y * mTransform.lossyScale.y;
            mYAxis.CharacterOffset = CharacterOffset * mSize.y * mTransform.lossyScale.y;
            mYAxis.Direction = Vector2.up;
            mYAxis.textAnchor = TextAnchor.MiddleRight;
            mYAxis.SetValues(values, titles, fromValue, toValue, Color.white, new Color(0.67f, 0.67f, 0.67f, 1.0f), false);
            mYAxis.Title = title;

            // Axis labels change width, so the left margin and graph root are recomputed.
            UpdatePositions();
        }

        /// <summary>
        /// Задает ось X столбчатого графика. 
        /// </summary>
        /// <param name="titles">Коллекция заголовков. </param>
        public void SetXAxis(List<string> titles)
        {
            if (mGrid != null)
            {
                // One grid column per X title.
                mGrid.XCount = titles.Count;
            }

            if (mXAxis == null)
            {
                GameObject obj = new GameObject("X_Axis");
                obj.transform.parent = mTransform;
                obj.gameObject.MoveToLayer(mTransform);
                obj.transform.localPosition = new Vector3(Margins.x * mSize.y, -1 + (Margins.w * mSize.y), 0);
                obj.transform.localRotation = Quaternion.identity;
                obj.transform.localScale = new Vector3(mGraphRoot.localScale.x, mGraphRoot.localScale.y, 1);
                mXAxis = obj.AddComponent<GraphAxis>();
            }

            mXAxis.CharacterSize = CharacterSize * mSize.y * mTransform.lossyScale.y;
            mXAxis.CharacterOffset = CharacterOffset * mSize.y * mTransform.lossyScale.y;
            mXAxis.Direction = Vector2.right;
            mXAxis.textAnchor = TextAnchor.UpperCenter;
            mXAxis.UseHalfSizeOffset = true;

            // A true result means the X labels wrap to two lines. The bottom margin is doubled and
            // the selector is told. The margin is doubled only once.
            if (mXAxis.SetValues(titles, Color.white) && !mDoubleLine)
            {
                Margins.w *= 2;
                mDoubleLine = true;
            }

            UpdatePositions();
        }

        /// <summary>
        /// Устанавливает selector. 
        /// </summary>
        /// <param name="colorKeys">Идентификаторы кодов цветов. </param>
        /// <param name="paramKey">Ключ параметра. </param>
        /// <param name="ev">Name of event. </param>
        /// <param name="raiser">Event raiser. </param>
        public void SetSelector(List<string> colorKeys, string paramKey, evvoLin.Platform.Entity.Event ev, Action<evvoLin.Platform.Entity.Event> raiser)
        {
            if (mArgh == null)
            {
                GameObject obj = new GameObject("Selector");
                obj.SetParent(mTransform, true);
                mArgh = obj.AddComponent<ColumnGraphSelectorArgh>();
            }

            List<Color> colors = new List<Color>();
            foreach (string color in colorKeys)
            {
                // Each color key must be a ColorSet name.
                colors.Add(mColorSets[color].MainColor);
            }

            // Uses the same rectangle formula as the graph root, so the selector covers the plot.
            // Call it after SetXAxis so the doubled bottom margin and mDoubleLine are already in
            // place.
            mArgh.Init(colors, colorKeys, mDoubleLine, this, new Rect(Margins.x * mSize.y, mSize.y - (Margins.y * mSize.y), mSize.x - ((Margins.x + Margins.z) * mSize.y), mSize.y - ((Margins.y + Margins.w) * mSize.y)));
            mArgh.Event = ev;
            mArgh.ParamKey = paramKey;
            mArgh.Raiser = raiser;
        }

        /// <summary>
        /// SetLegend заданный legend. 
        /// </summary>
        /// <param name="values">Значения легенды. </param>
        /// <param name="colorTextvalues">Цвет легенды текста. </param>
        /// <param name="colorKeys">Идентификаторы кодов цветов. </param>
        /// <param name="raiser">Event raiser. </param>
        /// <param name="skins">Skin names. </param>
        public void SetLegend(List<string> values, List<string> colorTextvalues, List<string> colorKeys, Action<string> raiser, List<string> skins)
        {
            if (mLegend == null)
            {
                GameObject obj = new GameObject("Legend");
                obj.transform.parent = mTransform;
                obj.gameObject.MoveToLayer(mTransform);
                // First placement only. UpdatePositions below rebuilds scale and position with the
                // measured right margin.
                obj.transform.localScale = new Vector3(mSize.y * LegendSize, mSize.y - (Margins.y + Margins.w) * mSize.y, 1);
                obj.transform.localPosition = new Vector3(mSize.x - Margins.z, mSize.y - Margins.y, 0);
                obj.transform.localRotation = Quaternion.identity;
                mLegend = obj.AddComponent<GraphPointLegend>();
            }

            List<Color> colors = new List<Color>();
            foreach (string color in colorKeys)
            {
                colors.Add(mColorSets[color].MainColor);
                // Every legend key starts enabled. Dictionary.Add throws on a repeated key,
                // including keys from an earlier SetLegend call.
                mEnableStates.Add(color, true);
            }

            mLegend.CharacterSize = CharacterSize * mSize.y * mTransform.lossyScale.y;
            mLegend.CharacterOffset = CharacterOffset * mSize.y * mTransform.lossyScale.y;
            mLegend.TextAnchor = TextAnchor.MiddleLeft;
            mLegend.SetValues(values, colorTextvalues, colors, colorKeys, raiser, skins);

            UpdatePositions();
        }

        /// <summary>
        /// Устанавливает сетку. 
        /// </summary>
        public void SetGrid()
        {
            // Three divisions per direction unless an axis supplies its value count.
            float xcount = 3, ycount = 3;

            if (mXAxis != null)
            {
                xcount = mXAxis.ValuesCount;
            }

            if (mYAxis != null)
            {
                ycount = mYAxis.ValuesCount;
            }

            SetGrid(xcount, ycount);
        }

        /// <summary>
        /// Задает сетку грани. 
        /// </summary>
        /// <param name="xCount">Счет для X. </param>
        /// <param name="yCount">Счет для Y. </param>
        public void SetGrid(float xCount, float yCount)
        {
            if (mGrid == null)
            {
                mGrid = (GraphGrid)Instantiate(Grid);
                mGrid.name = "Grid";
                mGrid.transform.parent = mGraphRoot;
                mGrid.transform.MoveToLayer(mGraphRoot);
                // Centers the grid in the unit plot square below and right of the root origin.
                mGrid.transform.localPosition = new Vector3(0.5f, -0.5f, 0);
                mGrid.transform.localRotation = Quaternion.identity;
                mGrid.transform.localScale = Vector3.one;
            }

            mGrid.XCount = xCount;
            mGrid.YCount = yCount;
            mGrid.XLines = mGridXLines;
            mGrid.YLines = mGridYLines;
        }

        /// <summary>
        /// Устанавливает видимый диапазон. 
        /// </summary>
        /// <param name="index">Index for setup. </param>
        /// <param name="range">Устанавливает диапазон. </param>
        public void InitiateVisibleRange(float index, float range)
        {
            // Applies the range without animation and saves its right edge and scale as the ZoomIn
            // target.
            mLastIndex = SetVisibleRange(index, range, false);
            mLastScale = mTargetScale;
        }

        /// <summary>
        /// Устанавливает visible range and specific animation state. 
        /// </summary>
        /// <param name="index">Order index. </param>
        /// <param name="range">диапазон ситуации. </param>
        /// <param name="state">Animation state. </param>
        public void InitiateVisibleRange(float index, float range, string state)
        {
            mLastIndex = SetVisibleRange(index, range, false);
            mLastScale = mTargetScale;
            // "out" saves the range, then jumps to the full view with no animation. "in" animates
            // toward the saved range. Any other value just applies it.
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
        /// Задает видимый диапазон. 
        /// </summary>
        /// <param name="index">Order index. </param>
        /// <param name="range">Order range. </param>
        /// <param name="animatedTransition">Equals для определения animated move. </param>
        /// <returns>Return new index. </returns>
        public float SetVisibleRange(float index, float range, bool animatedTransition)
        {
            // Range is clamped to [MaxVisibleRange, mCount]. The start index is then clamped so
            // start plus range stays at or below mCount - 1.
            range = Mathf.Clamp(range, MaxVisibleRange, mCount);
            index = Mathf.Clamp(index, 0, mCount - range - 1);

            // Example: 21 columns, range 10, index 5 give scale 20 / 10 = 2, move -5 * 2 / 20 =
            // -0.5, and a return value of 15.
            mTargetScale = (mCount - 1) / range;
            mTargetMove = (-index * mTargetScale) / (mCount - 1);

            // Without animation both current values jump, so the next Update shows the new view at
            // once.
            if (!animatedTransition)
            {
                mCurrentScale = mTargetScale;
                mCurrentMove = mTargetMove;
            }

            return index + range;
        }

        /// <summary>
        /// Отдаляет график до полного диапазона. 
        /// </summary>
        public void ZoomOut()
        {
            // Full view. Update eases toward it.
            mTargetMove = 0;
            mTargetScale = 1;
        }

        /// <summary>
        /// Приближает график к последнему видимому диапазону. 
        /// </summary>
        public void ZoomIn()
        {
            // Rebuilds the saved range from mLastScale. mLastIndex is the right edge, so the start
            // is mLastIndex - range.
            float range = (mCount - 1) / mLastScale;
            SetVisibleRange(mLastIndex - range, range, true);
        }

        /// <summary>
        /// По индексу отображается заголовок. 
        /// </summary>
        /// <param name="x">Index for columns in graph. </param>
        public void ShowTitleOfPoint(int x)
        {
            // x must be a valid index for the X axis, mTags and every series.
            string axisTitle = mXAxis.GetTitle(x);

            Dictionary<string, string> titles = new Dictionary<string, string>();
            Dictionary<string, bool> emptyValues = new Dictionary<string, bool>();
            string tag = mTags[x];
            foreach (var graph in mGraphs)
            {
                titles.Add(graph.Key, graph.GetTitle(x));
                emptyValues.Add(graph.Key, graph.GetIsEmptyValue(x));
            }

            mArgh.SetData(titles, emptyValues, axisTitle, tag);
            // A selector being dragged keeps its own position.
            if (!ArghDragState)
            {
                // Centers the selector on the column. With x 4, 21 columns, scale 1 and move 0
                // that is 4.5 / 20 = 0.225.
                mArgh.PositionX = (((float)x + 0.5f) / (mCount - 1) * mCurrentScale) + mCurrentMove;
            }

            mPointIndex = x;
        }

        /// <summary>
        /// Отобразить заголовк каждой точки. 
        /// </summary>
        /// <param name="x">Точка x position. </param>
        /// <param name="y">Point y position. </param>
        public void ShowTitleOfPoint(int x, float y)
        {
            ColumnGraph graph = null;
            // Starting at mMaxValue means a series is picked only when its distance to y is below
            // the max.
            float value = mMaxValue;
            foreach (ColumnGraph item in mGraphs)
            {
                // Picks the enabled series whose stacked value at x is nearest to the tapped y. If
                // all diffs are at least mMaxValue, graph stays null and nothing is shown.
                if (mEnableStates.Count > 0 && !mEnableStates[item.Key])
                {
                    continue;
                }

                // y is compared in value units against the stacked top of the column.
                float percentageValue = item.GetSummatedValue(x);
                float diff = Mathf.Abs(percentageValue - y);
                if (diff < value)
                {
                    graph = item;
                    value = diff;
                }
            }

            // Nothing is shown when no enabled series is close enough.
            if (graph == null) return;
            string label = graph.GetTitle(x);
            // Same height mapping as ToggleGraph: value / max - 1.
            float pYPosition = (graph.GetSummatedValue(x) / mMaxValue) - 1.0f;

            if (mPoint == null)
            {
                GameObject obj = new GameObject("Point");
                obj.transform.localScale = Vector3.one;
                obj.transform.parent = mGraphRoot;
                obj.transform.gameObject.MoveToLayer(mGraphRoot);
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localRotation = Quaternion.identity;
                mPoint = obj.AddComponent<GraphPoint>();
                mPoint.CharacterSize = CharacterSize * mSize.y * mTransform.lossyScale.y;

                mPoint.Init(false);
                mPoint.ResetScale();
            }

            mPoint.Color = graph.MainColor;
            mPoint.Title = label;

            // Tapping the same column and value while the marker shows hides it. Clearing GraphKey
            // stops ToggleGraph from moving it.
            if (x == mPointIndex && graph.GetValue(x) == mPointValue && !mPoint.Hide)
            {
                mPoint.Hide = true;
                mPoint.GraphKey = string.Empty;
            }
            else
            {
                mPoint.Hide = false;
                mPoint.GraphKey = graph.Key;
            }

            // Marker X uses x / (mCount - 1) without the half-column offset the selector uses.
            mPoint.XPosition = (x / ((float)mCount - 1) * mCurrentScale) + mCurrentMove;
            mPoint.YPosition = pYPosition;
            mPointIndex = x;
            mPointValue = graph.GetValue(x);
            mPointX = x;
        }

        /// <summary>
        /// Устанавливает позицию селектора по X. 
        /// </summary>
        /// <param name="x">Expected x position. </param>
        public void SetArghPositionX(float x)
        {
            // Inverts the selector formula. With x 0.5, scale 2, move -0.5 and 21 columns: (0.25 +
            // 0.25) * 20 = 10.
            int index = Mathf.RoundToInt(((x / mCurrentScale) - (mCurrentMove / mCurrentScale)) * (mCount - 1));
            ShowTitleOfPoint(index);
        }

        /// <summary>
        /// Order matters. The legend sets Margins.z and the Y axis sets Margins.x before the X axis
        /// and graph root use them.
        /// </summary>
        private void UpdatePositions()
        {
            if (mLegend != null)
            {
                mLegend.transform.localScale = new Vector3(mSize.y * LegendSize, mSize.y - (Margins.y + Margins.w) * mSize.y, 1);
                Bounds bounds = mLegend.gameObject.GetMeshBounds();
                // Right margin is the character offset plus the legend's mesh width divided by the
                // height, so it is in height fractions like the other margins.
                Margins.z = CharacterOffset + (bounds.size.x / mSize.y);
                mLegend.transform.localPosition = new Vector3(mSize.x - Margins.z * mSize.y, mSize.y - Margins.y * mSize.y, 0);
            }

            if (mYAxis != null)
            {
                mYAxis.transform.localScale = new Vector3(mGraphRoot.localScale.x, mGraphRoot.localScale.y, 1);
                mYAxis.ResetScale();
                Bounds bounds = mYAxis.gameObject.GetMeshBounds();
                // Left margin is measured the same way from the Y-axis label mesh.
                Margins.x = CharacterOffset + (bounds.size.x / mSize.y);
                mYAxis.transform.localPosition = new Vector3(Margins.x * mSize.y, Margins.w * mSize.y, 0);
            }

            if (mXAxis != null)
            {
                mXAxis.transform.localPosition = new Vector3(Margins.x * mSize.y, Margins.w * mSize.y, 0);
                mXAxis.transform.localScale = new Vector3(mGraphRoot.localScale.x, mGraphRoot.localScale.y, 1);
                mXAxis.ResetScale();
            }

            if (mPoint != null)
            {
                mPoint.ResetScale();
            }

            // Same geometry as the Size setter, now with the margins just measured.
            mGraphRoot.localPosition = new Vector3(Margins.x * mSize.y, mSize.y - (Margins.y * mSize.y), 0);
            mGraphRoot.localScale = new Vector3(mSize.x - ((Margins.x + Margins.z) * mSize.y), mSize.y - ((Margins.y + Margins.w) * mSize.y), 1);

            if (mGraphs != null)
            {
                foreach (ColumnGraph graph in mGraphs)
                {
                    // The root scale has changed, so each graph updates its aspect.
                    graph.UpdateAspectRatio();
                }
            }
        }

        private void OnMouseClickEvent(Collider col, InputMaster.PointerClickArgs args)
        {
            // Converts the world hit into the root's unit-plot space.
            Vector3 hitPoint = mGraphRoot.InverseTransformPoint(args.HitPoint);
            // Maps the tap to a column index using mCount and a half-column shift, then shows that
            // column.
            int index = Mathf.RoundToInt(((hitPoint.x / mCurrentScale) - (mCurrentMove / mCurrentScale)) * mCount - 0.5f);
            ShowTitleOfPoint(index);
        }

        private void OnMouseDragEvent(Collider col, InputMaster.PointerDragArgs args)
        {
            // The mode locks on the first sample from whichever screen axis moved more.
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

            // Number of columns currently visible, rounded up.
            int visibleRange = Mathf.CeilToInt(mCount / mTargetScale);
            Vector3 posY = args.HitPoint;
            posY = mGraphRoot.InverseTransformPoint(posY);

            // Zero marks the first sample, so a real coordinate of exactly 0 is also treated as
            // the start of a drag.
            if (mPrevY == 0)
            {
                mPrevY = posY.y;
            }

            if (mPrevX == 0)
            {
                mPrevX = posY.x;
            }

            float deltaY = 0;
            float deltaX = 0;

            // Vertical deltas count only in Scale mode with mSlide. Horizontal deltas count only
            // in Move mode with mZoom.
            if (mSlide && mDragMode == DragMode.Scale)
            {
                deltaY = posY.y - mPrevY;
            }

            if (mZoom && mDragMode == DragMode.Move)
            {
                deltaX = posY.x - mPrevX;
            }

            // Stops zooming in at MaxVisibleRange and zooming out at MinVisibleRange visible
            // columns.
            if ((deltaY > 0 && visibleRange <= MaxVisibleRange) || (deltaY < 0 && visibleRange >= MinVisibleRange))
            {
                deltaY = 0;
            }

            // The scale term keeps the content under the pointer fixed. Move 0, scale 1, pointer
            // 0.5, deltaY 0.2 give move -0.1 and scale 1.2, and 0.5 * 1.2 - 0.1 = 0.5.
            mTargetMove += deltaX - (deltaY * (posY.x - mTargetMove));
            mTargetScale += deltaY * mTargetScale;

            // Scale never drops below the full view, and the move keeps the content covering the
            // plot.
            mTargetScale = Mathf.Max(1, mTargetScale);
            mTargetMove = Mathf.Clamp(mTargetMove, 1 - mTargetScale, 0);

            mPrevY = posY.y;
            mPrevX = posY.x;
        }

        private void OnMouseUpEvent(Collider col, InputMaster.PointerUpArgs args)
        {
            // Clears the previous sample and mode so the next drag starts fresh.
            mPrevX = 0;
            mPrevY = 0;
            mDragMode = DragMode.None;

            if (AutoAlignY)
            {
                UpdateMaxMin();
            }
        }

        private void UpdateMaxMin()
        {
            // Right-edge column of the current view. Scale 2, move -0.5 and 20 columns give (0.5 +
            // 0.25) * 20 = 15, and the left edge is 15 - 10 = 5.
            float value = (1 / mCurrentScale - mCurrentMove / mCurrentScale) * mCount;
            int rightIndex = Mathf.FloorToInt(value);
            int leftIndex = rightIndex - Mathf.CeilToInt(mCount / mCurrentScale);
            // The largest absolute visible value, scaled by 1.2 for headroom. The Y range is
            // symmetric about zero.
            mMaxValue = mGraphs.Max(g => g.GetMaxAbsValue(leftIndex, rightIndex)) * 1.2f;
            mMinValue = -mMaxValue;
            var parameters = new YAxisCalculatorParameters
            {
                MaxValue = mMaxValue,
                MinIntervalCount = 2,
                MaxIntervalCount = 3
            };
            var values = YAxisCalculator.EnumerateValuesFromData(parameters).ToList();
            // Mirrors the ticks below zero, dropping the first so it appears once. Ticks 0, 5, 10
            // become -10, -5, 0, 5, 10.
            var tailValues = values.Skip(1).Reverse().Select(v => -v);
            var mergedTailValues = tailValues.Concat(values);
            List<float> axisValues = mergedTailValues.Select(v => (float)v).ToList();
            // Labels show absolute values to one decimal. mYAxis must already exist, because its
            // title is reused.
            SetYAxis(axisValues, axisValues.Select(v => Mathf.Abs(v).ToString("N1")).ToList(), axisValues.First(), axisValues.Last(), mYAxis.Title);
            mGraphs.ForEach(g => g.SetMinMaxValues(mMinValue, mMaxValue));
        }

        private void OnEnable()
        {
            // Awake has already created the graph root, so the layout can be re-run on each
            // enable.
            UpdatePositions();
        }

        private void Awake()
        {
            mTransform = transform;

            GameObject graphsRoot = new GameObject("Graphs_root");
            mGraphRoot = graphsRoot.transform;
            mGraphRoot.parent = mTransform;
            mGraphRoot.MoveToLayer(mTransform);
            mGraphRoot.localPosition = Vector3.zero;
            mGraphRoot.localRotation = Quaternion.identity;
            mGraphRoot.localScale = Vector3.one;
            // An empty GameObject's BoxCollider defaults to unit size, so it covers the unit plot
            // square after centering. The thin depth keeps it flat.
            BoxCollider collider = graphsRoot.AddComponent<BoxCollider>();
            collider.size = new Vector3(collider.size.x, collider.size.y, 0.01f);
            collider.center = new Vector3(0.5f, -0.5f, 0);

            mGraphs = new List<ColumnGraph>();

            mColorSets = new Dictionary<string, ColorSet>();

            // ColorSets must be assigned, and Dictionary.Add throws on duplicate names.
            foreach (var colorSet in ColorSets)
            {
                mColorSets.Add(colorSet.Name, colorSet);
            }

            mEnableStates = new Dictionary<string, bool>();
        }

        private void Start()
        {
            // Pointer input on the graph root's collider drives dragging, release and tapping.
            InputMaster.Instance.AddPointDragEventHandler(mGraphRoot.GetComponent<Collider>(), OnMouseDragEvent);
            InputMaster.Instance.AddPointUpEventHandler(mGraphRoot.GetComponent<Collider>(), OnMouseUpEvent);
            InputMaster.Instance.AddPointClickEventHandler(mGraphRoot.GetComponent<Collider>(), OnMouseClickEvent);
        }

        private void Update()
        {
            UpdateGraphView();
        }

        public void UpdateGraphView()
        {
            // Eases the shown move and scale toward their targets.
            mCurrentMove = Mathf.Lerp(mCurrentMove, mTargetMove, Time.deltaTime / Smoothing);
            mCurrentScale = Mathf.Lerp(mCurrentScale, mTargetScale, Time.deltaTime / Smoothing);

            float targetMove = mCurrentMove;
            // Graphs are drawn with the scale multiplied by (mCount - 1) / mCount, so 20 columns
            // at scale 2 give 1.9.
            float targetScale = mCurrentScale * (((float)mCount - 1) / mCount);
            // Index of the last visible column as a fraction. Scale 1, move 0 and 20 columns give
            // 19.
            float val = (1 / mCurrentScale - mCurrentMove / mCurrentScale) * mCount - 1;
            int nextIndex = Mathf.CeilToInt(val);
            int index = Mathf.FloorToInt(val);
            float delta = val - index;

            Dictionary<string, string> titles = new Dictionary<string, string>();
            Dictionary<string, bool> emptyValues = new Dictionary<string, bool>();
            foreach (var graph in mGraphs)
            {
                graph.Move = targetMove;
                graph.Scale = targetScale;
                // The 0.05 tolerance keeps a slight overshoot from reaching the next column: 5.03
                // becomes ceil(4.98) = 5.
                titles.Add(graph.Key, graph.GetTitle(Mathf.CeilToInt(val - 0.05f)));
                emptyValues.Add(graph.Key, graph.GetIsEmptyValue(Mathf.CeilToInt(val - 0.05f)));
            }

            // The end point follows the first series, interpolated between the two columns at the
            // right edge. A zero max is skipped because it is a divisor.
            if (mEndPoint != null && mMaxValue != 0)
            {
                mEndPoint.Title = titles[mGraphs[0].Key];

                mEndPoint.YPosition = -(1.0f - (Mathf.Lerp(mGraphs[0].GetValue(index), mGraphs[0].GetValue(nextIndex), delta) / mMaxValue));
            }

            if (mLegend != null)
            {
                mLegend.SetColorTexts(titles, emptyValues);
            }

            if (mGrid != null)
            {
                mGrid.Move = targetMove;
                mGrid.Scale = targetScale;
            }

            if (mXAxis != null)
            {
                mXAxis.Move = targetMove;
                mXAxis.Scale = targetScale;
            }

            if (mPoint != null)
            {
                // Keeps the marker and selector on their column while the view pans and zooms.
                mPoint.XPosition = (mPointIndex / ((float)mCount - 1) * targetScale) + targetMove;
            }

            if (mArgh != null && !ArghDragState)
            {
                mArgh.PositionX = (((float)mPointIndex + 0.5f) / (mCount - 1) * targetScale) + targetMove;
            }
        }

        private void OnDestroy()
        {
            // The handlers were registered on the graph root's collider, so these calls pass that
            // same collider.
            InputMaster.Instance.RemovePointDragHandler(mGraphRoot.GetComponent<Collider>());
            InputMaster.Instance.RemovePointUpHandler(mGraphRoot.GetComponent<Collider>());
            InputMaster.Instance.RemovePointClickHandler(mGraphRoot.GetComponent<Collider>());
        }

        /// <summary>
        /// Набор цветов для одного столбца.
        /// </summary>
        [Serializable]
        public class ColorSet
        {
            /// <summary>
            /// Название набора. 
            /// </summary>
            public string Name;

            /// <summary>
            /// Цвет line color. 
            /// </summary>
            public Color LineColor;

            /// <summary>
            /// Цвет main color. 
            /// </summary>
            public Color MainColor;

            /// <summary>
            /// Цвет дна. 
            /// </summary>
            public Color DownColor;
        }

        /// <summary>
        /// Data for graph. 
        /// </summary>
        public class Data
        {
            /// <summary>
            /// Заголовки коллекции. 
            /// </summary>
            public List<string> Titles;

            /// <summary>
            /// Коллекции значений. 
            /// </summary>
            public List<float> Values;

            /// <summary>
            /// Пустые значений коллекции. 
            /// </summary>
            public List<bool> EmptyValues;
        }
        
        /// <summary>
        /// Column graph grid modes. 
        /// </summary>
        public enum GridMode
        {
            /// <summary>
            /// Вертикальный line. 
            /// </summary>
            LINES_X = 0,

            /// <summary>
            /// Горизонтальный line. 
            /// </summary>
            LINES_Y,

            /// <summary>
            /// Вертикальный and горизонтальный lines. 
            /// </summary>
            LINES_XY
        }

        /// <summary>
        /// Column graph gradient modes. 
        /// </summary>
        public enum GradientMode
        {
            /// <summary>
            /// Gradient by 0 to 1. 
            /// </summary>
            GRADIENT_0_TO_1 = 0,

            /// <summary>
            /// Gradient by 0 to point. 
            /// </summary>
            GRADIENT_0_TO_POINT,

            /// <summary>
            /// Gradient by point to point. 
            /// </summary>
            GRADIENT_POINT_TO_POINT
        }

        /// <summary>
        /// Работа graph dragging modes. 
        /// </summary>
        public enum DragMode
        {
            /// <summary>
            /// No one mode. 
            /// </summary>
            None = 0,

            /// <summary>
            /// Scale graph by dragging. 
            /// </summary>
            Scale,

            /// <summary>
            /// Move graph by dragging. 
            /// </summary>
            Move
        }
    }
}
