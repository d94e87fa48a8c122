/*
 * Builds and lays out a bar chart under this object. A root transform, scaled to the area inside
 * the margins, holds one bar graph per data series, a back grid and a flat floor grid; value and
 * label axes and a legend sit beside it. Awake must run before anything else, because it creates
 * the root and the colour lookup. SetGrid must run before SetGraphPoints or a grid-line setter,
 * since those use the floor grid without checking. SetYAxis and SetLegend finish by calling
 * UpdatePositions, which widens the left margin to fit the Y labels and then places every part
 * again.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Graphing {
    public class RoundBarGraphControl : MonoBehaviour {
        public enum GridMode {
            LINES_X, LINES_Y, LINES_XY
        }

        /// <summary>
        /// Named colours set in the inspector; Awake copies them into a lookup by Name, which
        /// series keys and legend keys must match.
        /// </summary>
        [System.Serializable]
        public class ColorSet {
            public string Name;
            public Color LineColor;
            public Color MainColor;
            public Color DownColor;
        }

        private Dictionary<string, ColorSet> mColorSets;

        private Transform mTransform;
        private Transform mGraphRoot;

        public Vector4 Margins = Vector4.zero;

        public float CharacterSize = 0.0067f;
        public float CharacterOffset = 0.0067f;

        public float LegendSize = 0.2f;

        /// <summary>
        /// Margins are multiplied by the height, so they are fractions of it. With Size (4,2) and
        /// all margins 0.1, the root sits at (0.2, 1.8, 0) with scale (3.6, 1.6, 1), so its origin
        /// is the top-left corner of the plot area.
        /// </summary>
        private Vector2 mSize = Vector2.zero;
        public Vector2 Size {
            get { return mSize; }
            set {
                mSize = value;

                mGraphRoot.localPosition = new Vector3(Margins.x * mSize.y, mSize.y - Margins.y * mSize.y, 0);
                mGraphRoot.localScale = new Vector3(mSize.x - (Margins.x + Margins.z) * mSize.y, mSize.y - (Margins.y + Margins.w) * mSize.y, 1);
            }
        }

        public RoundBarGraph Graph;
        private GraphAxis mXAxis;
        private GraphAxis mYAxis;
        public GraphGrid Grid;
        private GraphGrid mGrid;
        private GraphGrid mGridFloor;
        private RoundBarGraphLegend mLegend;

        private List<RoundBarGraph> mGraphs;

        private int mCount = 0;

        private bool mGridYLines = false;
        private bool mGridXLines = false;

        /// <summary>
        /// The flag is stored so a later SetGrid applies it; it only reaches a grid at once if the
        /// grids already exist.
        /// </summary>
        public bool GridYLines {
            set {
                mGridYLines = value;
                if (mGrid != null) {
                    mGrid.YLines = value;
                }
                
            }
        }
        /// <summary>
        /// Sets the floor grid as well as the back grid, relying on SetGrid having created both
        /// together.
        /// </summary>
        public bool GridXLines {
            set {
                mGridXLines = value;
                if (mGrid != null) {
                    mGridFloor.XLines = mGrid.XLines = value;
                }
            }
        }

        public List<ColorSet> ColorSets;

        // Use this for initialization
        void Awake() {
            mTransform = transform;

            GameObject graphsRoot = new GameObject("Graphs_root");
            mGraphRoot = graphsRoot.transform;
            mGraphRoot.parent = mTransform;
            mGraphRoot.MoveToLayer(mTransform);
            mGraphRoot.localPosition = Vector3.zero;
            mGraphRoot.localRotation = Quaternion.identity;
            mGraphRoot.localScale = Vector3.one;

            // The collider centre (0.5, -0.5) covers the root's unit box, which runs right and
            // down from the origin; its depth stays thin.
            BoxCollider collider = graphsRoot.AddComponent<BoxCollider>();
            collider.size = new Vector3(collider.size.x, collider.size.y, 0.01f);
            collider.center = new Vector3(0.5f, -0.5f, 0);

            mGraphs = new List<RoundBarGraph>();

            mColorSets = new Dictionary<string, ColorSet>();
            // Dictionary.Add throws on a duplicate Name, so every colour set needs a distinct
            // name.
            foreach (var colorSet in ColorSets) {
                mColorSets.Add(colorSet.Name, colorSet);
            }
        }

        /// <summary>
        /// Depth of the floor grid, kept so UpdatePositions can re-place the root without losing
        /// this z shift.
        /// </summary>
        private float mGraphRootZOffset = 0;

        public void SetGraphPoints(Dictionary<string, KeyValuePair<List<string>, List<float>>> data, float maxValue) {
            // The first series is given zeros as its lower values, and each later series is given
            // the previous series' values. Series are taken in the dictionary's enumeration order.
            List<float> prev = null;
            foreach (var pair in data) {
                var key = pair.Key;
                var points = pair.Value.Value;
                if (prev == null) {
                    prev = new List<float>();
                    for (int i = 0; i < points.Count; i++) {
                        prev.Add(0);
                    }
                }

                RoundBarGraph graph = Instantiate(Graph) as RoundBarGraph;
                Transform graphTransform = graph.transform;
                graphTransform.parent = mGraphRoot;
                graphTransform.MoveToLayer(mGraphRoot);
                // The graph is placed at y = -1, the bottom edge of the root's unit box.
                graphTransform.localPosition = new Vector3(0, -1, 0);
                graphTransform.localScale = Vector3.one;
                graph.name = "Graph_" + key;

                graph.SetValues(prev, points, maxValue);

                // A key with no matching colour set throws KeyNotFoundException, after the graph
                // has already been created.
                graph.Color = mColorSets[key].MainColor;

                mGraphs.Add(graph);

                prev = points;
            }
            if (prev != null) {
                // The slot count comes from the last series, so all series are expected to have
                // the same length.
                mCount = prev.Count;
            }
            // The floor depth is half a slot of the plotted width. With a width of 3.6 and 6
            // slots, it is 0.3, centred 0.15 in front. The floor's YCount is scaled by that depth,
            // and the root is pushed back by it.
            mGridFloor.transform.localPosition = new Vector3(0.5f, -1, -0.25f / mCount * mGraphRoot.localScale.x);
            mGridFloor.transform.localScale = new Vector3(1, 0.5f / mCount * mGraphRoot.localScale.x, 1);
            mGridFloor.YCount *= mGridFloor.transform.localScale.y;
            mGraphRootZOffset = mGridFloor.transform.localScale.y;
            mGraphRoot.localPosition = new Vector3(mGraphRoot.localPosition.x, mGraphRoot.localPosition.y, mGraphRootZOffset);

            // Insets the X axis, when there is one, by half a slot on each side so labels sit under
            // bar centres. A count of 0 is treated as 1 here.
            if (mXAxis != null) {
                // Example: a width of 3.6 and 6 slots give an inset of 0.3 and an axis length of
                // 3.0.
                mXAxis.transform.localPosition = new Vector3(Margins.x * mSize.y + 0.5f * mGraphRoot.localScale.x / (mCount == 0 ? 1 : mCount), Margins.w * mSize.y, 0);
                mXAxis.transform.localScale = new Vector3(mGraphRoot.localScale.x - mGraphRoot.localScale.x / (mCount == 0 ? 1 : mCount), mGraphRoot.localScale.y, 1);
                mXAxis.ResetScale();
            }
        }

        public void SetYAxis(List<float> values, List<string> titles, float fromValue, float toValue, string title) {
            if (mGrid != null && values.Count > 1) {
                // Adds a fraction of a row when toValue goes past the last tick. The step is taken
                // from the first two values. Values 0, 10, 20, 30 with a toValue of 35 give 4 - (1
                // - 0.5) = 3.5 rows.
                mGrid.YCount = mGridFloor.YCount = values.Count - (1 - ((toValue - values[values.Count - 1]) / (values[1] - values[0])));
            }
            if (mYAxis == null) {
                GameObject axisObj = new GameObject("Y_Axis");
                axisObj.transform.parent = mTransform;
                axisObj.MoveToLayer(mTransform);
                axisObj.transform.localPosition = new Vector3(Margins.x * mSize.y, -1 + Margins.w * mSize.y, 0);
                axisObj.transform.localRotation = Quaternion.identity;
                axisObj.transform.localScale = new Vector3(mGraphRoot.localScale.x, mGraphRoot.localScale.y, 1);
                mYAxis = axisObj.AddComponent<GraphAxis>();
            }
            // This changes the caller's lists: the top bound is appended as a tick with an empty
            // label.
            values.Add(toValue);
            titles.Add(string.Empty);
            // Text size is scaled by the chart height and the world scale, so labels keep their
            // proportion when the chart is resized.
            mYAxis.CharacterSize = CharacterSize * mSize.y * mTransform.lossyScale.y;
            mYAxis.CharacterOffset = CharacterOffset * mSize.y * mTransform.lossyScale.y;
            mYAxis.Direction = Vector2.up;
            mYAxis.textAnchor = TextAnchor.MiddleRight;
            mYAxis.SetValues(values, titles, fromValue, toValue, Color.white, new Color(0.67f, 0.67f, 0.67f), false);
            mYAxis.Title = title;

            UpdatePositions();
        }

        public void SetXAxis(List<string> titles) {
            if (mGrid != null) {
                // One more grid column than labels, so the grid lines fall between the columns.
                mGridFloor.XCount = mGrid.XCount = titles.Count + 1;
            }
            if (mXAxis == null) {
                GameObject axisObj = new GameObject("X_Axis");
                axisObj.transform.parent = mTransform;
                axisObj.MoveToLayer(mTransform);
                axisObj.transform.localPosition = new Vector3(Margins.x * mSize.y, -1 + Margins.w * mSize.y, 0);
                axisObj.transform.localRotation = Quaternion.identity;
                axisObj.transform.localScale = new Vector3(mGraphRoot.localScale.x, mGraphRoot.localScale.y, 1);
                mXAxis = axisObj.AddComponent<GraphAxis>();
            }
            mXAxis.CharacterSize = CharacterSize * mSize.y * mTransform.lossyScale.y;
            mXAxis.CharacterOffset = CharacterOffset * mSize.y * mTransform.lossyScale.y;
            mXAxis.Direction = Vector2.right;
            mXAxis.textAnchor = TextAnchor.UpperCenter;
            var titles_new = new List<string>();
            for (int i = 0; i < titles.Count; i++) {
                // Only every other label is kept; A, B, C, D becomes A, "", C, "". Positions are
                // not refreshed here; SetGraphPoints or a later UpdatePositions call does that.
                titles_new.Add((i + 1) % 2 == 0 ? string.Empty : titles[i]);
            }
            mXAxis.SetValues(titles_new, Color.white);
        }

        public void SetLegend(List<string> values, List<string> colorTextvalues, List<string> colorKeys) {
            if (mLegend == null) {
                GameObject legend = new GameObject("Legend");
                legend.transform.parent = mTransform;
                legend.MoveToLayer(mTransform);
                legend.transform.localScale = new Vector3(mSize.y * LegendSize, mSize.y - (Margins.y + Margins.w), 1);
                legend.transform.localPosition = new Vector3(mSize.x - Margins.z, mSize.y - Margins.y, 0);
                legend.transform.localRotation = Quaternion.identity;
                mLegend = legend.AddComponent<RoundBarGraphLegend>();
            }
            List<Color> colors = new List<Color>();
            foreach (string colorKey in colorKeys) {
                // Each colour key must name a colour set, or the lookup throws.
                colors.Add(mColorSets[colorKey].MainColor);
            }
            mLegend.CharacterSize = CharacterSize * mSize.y * mTransform.lossyScale.y;
            mLegend.CharacterOffset = CharacterOffset * mSize.y * mTransform.lossyScale.y;
            mLegend.TextAnchor = TextAnchor.MiddleLeft;
            mLegend.ObjectName = "RoundBarGraphColumn";
            mLegend.SetValues(values, colorTextvalues, colors);
            // Places the legend again from the current margins, right after it is created or
            // updated.
            UpdatePositions();
        }

        public void SetGrid() {
            // Three lines per direction are used when the matching axis has not been set.
            float xCount = 3, yCount = 3;
            if (mXAxis != null) {
                xCount = mXAxis.ValuesCount;
            }
            if (mYAxis != null) {
                yCount = mYAxis.ValuesCount;
            }
            SetGrid(xCount, yCount);
        }

        public void SetGrid(float xCount, float yCount) {
            if (mGrid == null) {
                mGrid = Instantiate(Grid) as GraphGrid;
                mGrid.name = "Grid";
                mGrid.transform.parent = mGraphRoot;
                mGrid.transform.MoveToLayer(mGraphRoot);
                // The back grid is centred in the root's unit box.
                mGrid.transform.localPosition = new Vector3(0.5f, -0.5f, 0);
                mGrid.transform.localRotation = Quaternion.identity;
                mGrid.transform.localScale = Vector3.one;

                mGridFloor = Instantiate(Grid) as GraphGrid;
                mGridFloor.name = "Grid_Floor";
                mGridFloor.transform.parent = mGraphRoot;
                mGridFloor.transform.MoveToLayer(mGraphRoot);
                mGridFloor.transform.localPosition = new Vector3(0.5f, -1, -0.5f);
                // The rotation lays this copy flat along the bottom edge (y = -1), where it forms
                // the floor under the bars.
                mGridFloor.transform.localRotation = Quaternion.Euler(90, 180, 0);
                mGridFloor.transform.localScale = Vector3.one;
            }
            mGrid.XCount = xCount;
            mGrid.YCount = yCount;
            mGrid.XLines = mGridXLines;
            mGrid.YLines = mGridYLines;
            mGridFloor.XCount = xCount;
            // Calling this again replaces the depth-scaled floor YCount that SetGraphPoints set.
            mGridFloor.YCount = yCount;
            mGridFloor.XLines = mGridXLines;
            // The floor never draws Y lines, whatever GridYLines holds.
            mGridFloor.YLines = false;
        }

        private void UpdatePositions() {
            if (mXAxis != null) {
                // Same half-slot inset as in SetGraphPoints; it uses the count stored there, or 1
                // before any data arrives.
                mXAxis.transform.localPosition = new Vector3(Margins.x * mSize.y + 0.5f * mGraphRoot.localScale.x / (mCount == 0 ? 1 : mCount), Margins.w * mSize.y, 0);
                mXAxis.transform.localScale = new Vector3(mGraphRoot.localScale.x - mGraphRoot.localScale.x / (mCount == 0 ? 1 : mCount), mGraphRoot.localScale.y, 1);
                mXAxis.ResetScale();
            }

            if (mYAxis != null) {
                mYAxis.transform.localScale = new Vector3(mGraphRoot.localScale.x, mGraphRoot.localScale.y, 1);
                mYAxis.ResetScale();

                Bounds axisMeshBounds = mYAxis.gameObject.GetMeshBounds();
                // The left margin is computed from the Y axis label width in height units plus
                // CharacterOffset, which replaces any Margins.x set in the inspector. The root is
                // then re-placed with the new margin.
                Margins.x = CharacterOffset + axisMeshBounds.size.x/mSize.y;
                mYAxis.transform.localPosition = new Vector3(Margins.x * mSize.y, Margins.w * mSize.y, 0);
            }
            // mGraphRootZOffset is kept so the floor depth set in SetGraphPoints survives this
            // layout pass.
            mGraphRoot.localPosition = new Vector3(Margins.x * mSize.y, mSize.y - Margins.y * mSize.y, mGraphRootZOffset);
            mGraphRoot.localScale = new Vector3(mSize.x - (Margins.x + Margins.z) * mSize.y, mSize.y - (Margins.y + Margins.w) * mSize.y, 1);

            if (mLegend != null) {
                mLegend.transform.localPosition = new Vector3(mSize.x - Margins.z * mSize.y, mSize.y - Margins.y * mSize.y, 0);
                mLegend.transform.localScale = new Vector3(mSize.y*LegendSize, mSize.y - (Margins.y + Margins.w), 1);
            }

            if (mGraphs != null) {
                foreach (var mGraph in mGraphs) {
                    // The graphs are children of the root, so each one rescales to the root's new
                    // size.
                    mGraph.ResetScale();
                }
            }
        }
    }
}
