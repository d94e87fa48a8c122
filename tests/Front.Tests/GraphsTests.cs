/*
 * Runs the graph views inside the host's scene player and checks what they draw, then checks the
 * graph rules directly without a scene. The scene tests load a layout by name through Front.Run,
 * take the single view of a type with View, and read sizes, positions, colours and texts from the
 * objects built under it. The switch test also drives the mouse through InputDriver, one frame at
 * a time. The rule tests build a BaseGraphControl from short text rows with Graph and check
 * sorting, parsing, Y axis ticks, selection and the visible index range. The screen saver graph
 * and dynamic axis tests build their controls by hand once a layout has started the host, filling
 * private fields or inactive objects first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using evvoLin.Platform.Entity;
using UnityEngine;
using UnityEngine.Internal;
using UnityHost;
using Xunit;
using Color = UnityEngine.Color;

namespace Front.Tests
{
    /// <summary>
    /// The axis graph views run from their layouts in 010's StreamingAssets/Tests through the host and
    /// SceneScript, then the graph rules they rest on (Y axis steps, the graph data model and its visible range).
    /// </summary>
    [Collection("Front")]
    public class GraphsTests
    {
        /// <summary>
        /// Includes inactive children and uses Single, so the call throws unless the scene holds
        /// exactly one view of type T; each layout used with it must contain one such view.
        /// </summary>
        static T View<T>(ScenePlayer scene) where T : ElementView
        {
            return scene.Root.GetComponentsInChildren<T>(true).Single();
        }

        /// <summary>
        /// Passes when actual lies in the closed range expected ± tolerance; the default of 0.01
        /// suits exact layout sizes, and callers widen it to 1 where sizes are cut to whole units.
        /// </summary>
        static void Near(float expected, float actual, float tolerance = 0.01f)
        {
            Assert.InRange(actual, expected - tolerance, expected + tolerance);
        }

        [Fact]
        public void ColumnChart2D_DrawsAColumnPerFilledValueOnTheYAxisScale()
        {
            // Loads the stored ColumnChart2D layout; the chart's drawn parts are read from the
            // ColumnBar child of its view.
            var scene = Front.Run("ColumnChart2D");
            var bar = View<ColumnChart2DControlScript>(scene).transform.Find("ColumnBar");
            string hierarchy = scene.Hierarchy();

            // The "0" line is left to the platform; the other axis values are labelled; the empty value has no title.
            var texts = bar.GetComponentsInChildren<TextMesh>().Select(t => t.text).Where(t => !string.IsNullOrEmpty(t)).ToList();
            // Texts come in hierarchy order, axis labels before value titles; empty texts were
            // filtered out above, so the value with no title adds nothing here.
            Assert.Equal(new[] { "50", "100", "Plan 80", "Fact 50" }, texts);
            // The whole hierarchy dump is searched, so no object anywhere in the scene may show a
            // quoted "0".
            Assert.DoesNotContain("\"0\"", hierarchy);

            // Plane 300 units high: scale lines over 225 units, spacing 11.25 added to each column's height.
            var columns = bar.GetComponentsInChildren<NineRect>().Where(r => r.Skin == Skinner.GetSkin("ZALNELIX_Balance_Column")).ToList();
            // Columns are told from the other rectangles by their skin; there is one per filled
            // value, two here.
            Assert.Equal(2, columns.Count);
            // 80 on the 0..100 axis over 225 units is 180; adding the 11.25 spacing gives 191.25,
            // kept as 191. 50 gives 112.5 + 11.25 = 123.75, kept as 123, so the fraction is
            // dropped rather than rounded.
            Assert.Equal(new IntSize(40, 191), columns[0].Size);
            Assert.Equal(new IntSize(40, 123), columns[1].Size);
            Assert.Equal((Color)new Color32(50, 205, 50, 255), columns[0].Colour);
            Assert.Equal((Color)new Color32(220, 20, 60, 255), columns[1].Colour);
            // Position y plus height agrees for both columns within one unit, so both end on a
            // common edge despite their different heights.
            Near(columns[0].Position.y + 191, columns[1].Position.y + 123, 1f);
            // The second value's column lies to the right of the first, in point order.
            Assert.True(columns[1].Position.x > columns[0].Position.x);

            // Lines at 50 and 100 of the 0..100 axis: 112.5 units apart.
            var lines = bar.GetComponentsInChildren<NineRect>().Where(r => r.Size.Height == 1).ToList();
            // Scale lines are the rectangles one unit high; there is none for 0.
            Assert.Equal(2, lines.Count);
            // The first line found sits 112.5 units higher in y than the second, which is half of
            // the 225-unit scale.
            Near(112.5f, lines[0].Position.y - lines[1].Position.y);
        }

        [Fact]
        public void ColumnChart2D_OnAnAxisNotFromZero_PutsAValuesLineAtTheTopOfItsColumn()
        {
            // The inline layout replaces the stored one: a Y axis from 50 to 150 with one labelled
            // value at 100, and a single point whose value is 100.
            var scene = Front.Run("ColumnChart2DFrom50", @"<Response><Widget Name=""ColumnChart2DFrom50"">
  <ColumnChart2DControl ID=""balance"" TextSize=""3"" ColumnWidth=""40""><Transform Width=""60%"" Height=""60%"" />
    <Axises><Axis AxisType=""Y"" FromValue=""50"" ToValue=""150""><AxisValue Title=""100"" Value=""100"" /></Axis></Axises>
    <Legends><Legend Key=""plan"" Text=""Plan"" Color=""Green"" /></Legends>
    <GraphPoints><GraphPoint><Argument Key=""date"" Title=""2024-03-01"" /><Value Key=""plan"" Value=""100"" Title=""Plan 100"" /></GraphPoint></GraphPoints>
  </ColumnChart2DControl></Widget></Response>");
            var bar = View<ColumnChart2DControlScript>(scene).transform.Find("ColumnBar");
            // Single also asserts that there is exactly one scale line and exactly one column.
            var line = bar.GetComponentsInChildren<NineRect>().Single(r => r.Size.Height == 1);
            var column = bar.GetComponentsInChildren<NineRect>().Single(r => r.Skin == Skinner.GetSkin("ZALNELIX_Balance_Column"));
            // 100 is half of the 50..150 axis: the line and the column's top are both 112.5 of 225 units up.
            Near(column.Position.y, line.Position.y, 1f);
        }

        [Fact]
        public void GraphSwitch_ShowsOneChildAndItsToggleAdvancesToTheNextWrappingAround()
        {
            var scene = Front.Run("GraphSwitch");
            // One frame passes before the switch is read, so its children and toggle have sizes
            // and positions.
            scene.Frame();
            var view = View<GraphSwitchControlScript>(scene);
            var children = view.Children.Cast<ElementView>().ToList();
            var toggle = view.GetComponentInChildren<NineButton>();
            // The toggle is placed 73 units in from the view's right edge.
            Near(view.ActualSize.x - 73, toggle.Position.x);

            // Reads each child's own active flag, not its state in the hierarchy.
            Func<bool[]> shown = () => children.Select(c => c.gameObject.activeSelf).ToArray();
            Assert.Equal(new[] { true, false, false }, shown());
            // Three clicks move the shown child from the first to the second, to the third, and
            // back to the first.
            foreach (var expected in new[] { new[] { false, true, false }, new[] { false, false, true }, new[] { true, false, false } })
            {
                // (31, -17) in the toggle's local space is taken as its middle and projected to a
                // screen point for the mouse.
                Vector3 centre = toggle.transform.TransformPoint(new Vector3(31, -17, 0));
                InputDriver.SetMousePosition(scene.Camera.WorldToScreenPoint(centre));
                // Press and release fall in separate frames, so the button sees a down and then an
                // up.
                InputDriver.SetMouseButton(0, true);
                scene.Frame();
                InputDriver.SetMouseButton(0, false);
                scene.Frame();
                Assert.Equal(expected, shown());
            }
        }

        /// <summary>
        /// For 37 the expected ticks use 5 intervals of 8 and end at 40, which is 3 above the
        /// maximum; a maximum of 0 gives no ticks at all.
        /// </summary>
        [Theory]
        [InlineData(100, new double[] { 0, 20, 40, 60, 80, 100 })]
        [InlineData(37, new double[] { 0, 8, 16, 24, 32, 40 })]
        [InlineData(0.5, new double[] { 0, 1, 2, 3, 4, 5 })]
        [InlineData(0, new double[0])]
        public void YAxis_TakesTheIntervalCountWhoseRoundStepOvershootsLeast(double max, double[] expected)
        {
            var setup = new YAxisCalculatorParameters { MaxValue = max, MinIntervalCount = 5, MaxIntervalCount = 7 };
            Assert.Equal(expected, YAxisCalculator.EnumerateValuesFromData(setup).ToArray());
            // ToList enumerates the result, so a bounds check made lazily during iteration still
            // throws inside the lambda; a minimum interval count above the maximum is rejected.
            Assert.Throws<ArgumentException>(() => YAxisCalculator.EnumerateValuesFromData(
                new YAxisCalculatorParameters { MaxValue = max, MinIntervalCount = 7, MaxIntervalCount = 5 }).ToList());
        }

        /// <summary>
        /// Each row is split on spaces: a date or "-" for none, then an optional text for column
        /// "a", then an optional number for "b" read with float.Parse. Rows are added to the sheet
        /// in the order given.
        /// </summary>
        static BaseGraphControl Graph(params string[] dateAndValues)
        {
            var sheet = new DataSheet();
            foreach (string row in dateAndValues)
            {
                var point = new DataPoint();
                string[] parts = row.Split(' ');
                if (parts[0] != "-") point.SetValue("rdate", parts[0]);
                if (parts.Length > 1) point.SetValue("a", parts[1]);
                if (parts.Length > 2) point.SetValue("b", float.Parse(parts[2]));
                sheet.Points.Add(point);
            }
            // Uses the same 5..7 interval bounds as the YAxis theory, so the Y values follow that
            // rule.
            var graph = new BaseGraphControl { DateColumnName = "rdate", ValueColumnsName = new List<string> { "a", "b" }, MinYCount = 5, MaxYCount = 7 };
            graph.SetData(new BaseGraphControl.LoadedData { GraphData = sheet, LegendData = new DataSheet() });
            return graph;
        }

        [Fact]
        public void GraphData_IsSortedByDateWithMissingValuesAsDefaultsAndTheYAxisFitsTheLargestStack()
        {
            // The rows are out of date order; one has no date and no "b", and one has "x" as its
            // "a".
            var graph = Graph("2024-03-02 12.5 3", "- 1", "2024-03-01 x 2");
            // The undated row takes an early default date and so sorts first; the other two follow
            // in date order.
            Assert.Equal(new[] { new DateTime(2000, 1, 1), new DateTime(2024, 3, 1), new DateTime(2024, 3, 2) }, graph.GraphPoints.Select(p => p.Date));
            // Text values are read in the invariant culture; one that is no number, and a missing one, count as 0.
            Assert.Equal(new[] { 1f, 0f, 0f, 2f, 12.5f, 3f }, graph.GraphPoints.SelectMany(p => p.Values));
            // An empty legend sheet leaves Legend null.
            Assert.Null(graph.Legend);
            // The largest per-point sum is 15.5 (stacked bars): 6 intervals of 3 overshoot least.
            Assert.Equal(new[] { 0d, 3, 6, 9, 12, 15, 18 }, graph.YValues);
            // After loading, the visible range covers every point, indices 0 to 2.
            Assert.Equal(0, graph.LeftIndex);
            Assert.Equal(2, graph.RightIndex);
        }

        [Fact]
        public void GraphSelection_FindsTheDateOnlyWithAutoupdateAndTellsTheAdapterOnChange()
        {
            // Three consecutive days with values 1, 2 and 3, at indices 0, 1 and 2.
            var graph = Graph("2024-03-01 1", "2024-03-02 2", "2024-03-03 3");
            var selected = new List<int>();
            graph.Adapter.SelectedIndexChangedEvent += i => selected.Add(i);
            // Setting SelectedDate before autoupdate is on reports -1, because no index is found
            // at that point.
            graph.SelectedDate = new DateTime(2024, 3, 2);
            graph.AutoupdateEnabled = true;
            // With autoupdate on, a date present in the data reports its index, 1; a date absent
            // from the data reports -1.
            graph.SelectDate(new DateTime(2024, 3, 2));
            graph.SelectDate(new DateTime(2024, 3, 5));
            Assert.Equal(new[] { -1, 1, -1 }, selected);
        }

        [Theory]
        [InlineData("2024-03-02", "2024-03-03", 1, 2)]
        [InlineData("2024-02-01", "2024-03-02", 0, 1)]
        [InlineData("2024-04-01", "2024-05-01", 3, 3)] // all points earlier: the last one
        [InlineData("2024-01-01", "2024-02-01", 0, 0)] // all points later: the first one
        public void GraphRange_BetweenTwoDatesTakesThePointsInside(string left, string right, int leftIndex, int rightIndex)
        {
            var graph = Graph("2024-03-01 1", "2024-03-02 2", "2024-03-03 3", "2024-03-04 4");
            var bounds = new List<int>();
            // Each bounds event appends its left index and then its right index.
            graph.Adapter.BoundsChangedEvent += (l, r) => { bounds.Add(l); bounds.Add(r); };
            // The call raises two bounds events: first the whole range 0..3, then the points
            // between the two dates. Dates beyond either end fall back to the last or the first
            // point.
            graph.SlideOnDateAndZoom(DateTime.Parse(left), DateTime.Parse(right));
            Assert.Equal(new[] { 0, 3, leftIndex, rightIndex }, bounds);
        }

        [Fact]
        public void GraphRange_SlidingKeepsItsWidthEndingAtTheFirstPointFromTheDate()
        {
            var graph = Graph("2024-03-01 1", "2024-03-02 2", "2024-03-03 3", "2024-03-04 4", "2024-03-05 5");
            // Zooming to a width of 2 that ends at the fourth point gives indices 2..3.
            graph.SlideOnDateAndZoom(new DateTime(2024, 3, 4), 2);
            Assert.Equal(new[] { 2, 3 }, new[] { graph.LeftIndex, graph.RightIndex });
            // From midday of the second day, the first point at or after it is index 2; the width
            // of 2 is kept, giving 1..2.
            graph.SlideOnDate(new DateTime(2024, 3, 2, 12, 0, 0));
            Assert.Equal(new[] { 1, 2 }, new[] { graph.LeftIndex, graph.RightIndex });
            // A width of 9 over five points, with a date past the last point, clamps to the whole
            // range 0..4.
            graph.SlideOnDateAndZoom(new DateTime(2024, 6, 1), 9);
            Assert.Equal(new[] { 0, 4 }, new[] { graph.LeftIndex, graph.RightIndex });
        }

        [Fact]
        public void ScreenSaverGraph_SetValuesRedrawsTheGraphsWhenTheScaleStaysAndTakesAnAllZeroWindow()
        {
            // A layout is run only so the host and its resources are up; the control is then built
            // by hand.
            Front.Run("TextStack");
            var prefab = new GameObject("graph");
            prefab.AddComponent<MeshRenderer>();
            var control = new GameObject("control").AddComponent<ScreenSaverGraphControl>();
            // The private graph prefab field is filled by reflection with a ScreenSaverGraph on an
            // object that has a MeshRenderer, before Init runs.
            typeof(ScreenSaverGraphControl).GetField("mGraphPrefab", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(control, prefab.AddComponent<ScreenSaverGraph>());
            control.Init(new Vector2(100, 50), TimeSpan.FromMinutes(1), 4, 2);
            // One sample per minute, each holding a single value.
            Func<float[], List<KeyValuePair<DateTime, List<float>>>> samples = values => values.Select((v, i) =>
                new KeyValuePair<DateTime, List<float>>(new DateTime(2024, 3, 1, 9, i, 0), new List<float> { v })).ToList();
            // An all-zero window takes the smallest axis, 0 1 2.
            control.SetValues(samples(new[] { 0f, 0f }));
            // The same axis top: all four samples are drawn, right aligned, as shares of 2.
            control.SetValues(samples(new[] { 1f, 2f }));
            // The texture of the single graph instance holds the drawn values.
            var texture = (Texture2D)control.GetComponentsInChildren<ScreenSaverGraph>().Single().GetComponent<Renderer>().material.mainTexture;
            // The window holds 0, 0, 1, 2 against an axis top of 2, giving shares 0, 0, 0.5 and 1;
            // these read back from the texture as 127/255 and 254/255, rounded to three places.
            Assert.Equal(new[] { 0f, 0f, 0.498f, 0.996f }, Enumerable.Range(0, 4).Select(x => (float)Math.Round(texture.GetPixel(x, 0).r, 3)));
        }

        [Fact]
        public void DynamicAxisY_EndsOnTheLastRangeAskedForWhileAQueuedChangePlays()
        {
            // As above, the layout only starts the host.
            var scene = Front.Run("TextStack");
            var grid = new GameObject("grid");
            grid.AddComponent<MeshRenderer>();
            var go = new GameObject("graph");
            // The object stays inactive while ColorSets and Grid are assigned, so the component's
            // Awake and OnEnable run on activation with both already set.
            go.SetActive(false);
            var control = go.AddComponent<Graphing.AutoYColumnGraphControl>();
            control.ColorSets = new List<Graphing.AutoYColumnGraphControl.ColorSet>();
            control.Grid = grid.AddComponent<Graphing.GraphGrid>();
            go.SetActive(true);
            // After SetGrid the axis is taken from the same object.
            control.SetGrid();
            var axis = go.GetComponent<Graphing.DynamicAxisY>();
            // Asks for a new range from one series "a" holding a single value, with that series
            // switched on.
            Action<float> ask = max => axis.UpdateMaxMin(0, 0, new Dictionary<string, List<float>> { { "a", new List<float> { max } } }, new Dictionary<string, bool> { { "a", true } });
            // 100 and then 200 are asked for before any frame; the change to 200 is under way
            // after the frame.
            ask(100);
            ask(200);
            scene.Frame();
            // Asked for during the change to 200, so played after it; back to 200 while that plays.
            ask(400);
            // 32 frames into the queued change to 400, the range 200 is asked for again.
            for (int i = 0; i < 32; i++) scene.Frame();
            ask(200);
            // 70 more frames let every queued change finish.
            for (int i = 0; i < 70; i++) scene.Frame();
            Assert.Equal(200, axis.MaxValue);
            // The first axis title follows the final maximum.
            Assert.Equal("200", go.GetComponentInChildren<Graphing.GraphAxis>().GetTitle(0).Trim());
        }

        [Fact]
        public void RoundBarGraph_WithoutAxesIsLaidOnItsDefaultGridAndFloor()
        {
            // The layout holds only a sized RoundBarGraphControl with no axes, and is written to
            // the data folder before the host starts.
            string data = Front.DataFolder();
            Front.AddLayout(data, "RoundBarGraph", "<Response><Widget Name='RoundBarGraph'><RoundBarGraphControl ID='bars'>"
                + "<Transform Width='50%' Height='50%' /></RoundBarGraphControl></Widget></Response>");
            var scene = Front.Start("DataPath=" + data);
            // The graph prefab and its grid are built by hand with empty colour sets and
            // registered before the layout shows.
            var graph = Player.CreatePrefab("RoundBarGraphPrefab").AddComponent<Graphing.RoundBarGraphControl>();
            graph.ColorSets = new List<Graphing.RoundBarGraphControl.ColorSet>();
            var grid = Player.CreatePrefab("RoundBarGraphGrid");
            grid.AddComponent<MeshRenderer>();
            graph.Grid = grid.AddComponent<Graphing.GraphGrid>();
            var log = new System.IO.StringWriter();
            System.IO.TextWriter console = Console.Error;
            // Standard error is captured while the layout starts, and put back in finally even if
            // the wait fails.
            Console.SetError(log);
            try { Assert.True(Front.Until(scene, () => Front.Shown(scene, "RoundBarGraph"))); }
            finally { Console.SetError(console); }
            // The view builds a default grid and then a floor grid, in that order.
            Assert.Equal(new[] { "Grid", "Grid_Floor" }, View<RoundBarGraphControlScript>(scene).GetComponentsInChildren<Graphing.GraphGrid>().Select(g => g.name));
            Assert.DoesNotContain("SetGraphPoints", log.ToString());   // its setup ran to the end, with no X axis to place
        }
    }
}
