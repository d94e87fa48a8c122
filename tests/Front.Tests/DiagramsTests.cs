/*
 * Checks the diagram views built from layouts, together with mesh-building pieces created by hand
 * on new GameObjects once a scene is running. Layout tests run a widget, find views by control ID
 * and compare sizes, positions, skins, colours, crop rects and vertex counts with values worked
 * out from the 1600 x 900 x 10 screen. Event tests subscribe with Raised before clicking and read
 * event params by key. Piece tests set fields, call the build method and inspect the resulting
 * mesh.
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
using Event = evvoLin.Platform.Entity.Event;
using Transform = UnityEngine.Transform;

namespace Front.Tests
{
    /// <summary>
    /// The diagram views (diagrams, charts and legends) run from their layouts in 010's StreamingAssets/Tests through
    /// the host and SceneScript (the screen is 1600 x 900 x 10), and the pieces they are built from.
    /// </summary>
    [Collection("Front")]
    public class DiagramsTests
    {
        static T View<T>(ScenePlayer scene, string id) where T : ElementView
        {
            // Casts each element to Control without a check, so any view of type T whose element
            // is not a Control throws here.
            return scene.Root.GetComponentsInChildren<T>(true).Single(v => ((Control)v.Element).ID == id);
        }

        /// <summary>
        /// delta widens the tolerance where a check needs it.
        /// </summary>
        static void Near(float expected, float actual, float delta = 0.01f) { Assert.InRange(actual, expected - delta, expected + delta); }

        static void Near(Vector3 expected, Vector3 actual) { Assert.True((expected - actual).magnitude < 0.01f, expected + " != " + actual); }

        /// <summary>
        /// Colours are compared as 4D vectors, alpha included, within 0.01.
        /// </summary>
        static void Same(Color expected, Color actual) { Assert.True(((Vector4)expected - (Vector4)actual).magnitude < 0.01f, expected + " != " + actual); }

        /// <summary>
        /// Only direct NineRect children of root, inactive ones included; deeper rects belong to
        /// child views.
        /// </summary>
        static NineRect[] Rects(Component root) { return root.GetComponentsInChildren<NineRect>(true).Where(r => r.transform.parent == root.transform).ToArray(); }

        /// <summary>
        /// Keeps whole events, not just names, so their params can be read.
        /// </summary>
        static List<Event> Raised(ScenePlayer scene)
        {
            var events = new List<Event>();
            scene.Scene.Event += (sender, e) => events.Add(e);
            return events;
        }

        /// <summary>
        /// Single throws when the key is missing or repeated.
        /// </summary>
        static string Param(Event e, string key) { return e.Params.Single(p => p.Key == key).Value; }

        [Fact]
        public void PieChart_BuildsASectorPerValueAsShareOfTheCircleAndOneRing()
        {
            var scene = Front.Run("PieChart");
            var pie = View<PieChartControlScript>(scene, "pie");
            // 800 and 180 are 50% and 20% of the screen's 1600 x 900, and 10 is its full depth.
            Near(new Vector3(800, 180, 10), pie.ActualSize);
            var sectors = pie.GetComponentsInChildren<PieSector>();
            // Values 1, 1, 2 and 0 of 4: 90, 90, 180 and 0 degrees, one after another.
            Assert.Equal(new[] { "sector0", "sector1", "sector2", "sector3" }, sectors.Select(s => s.name));
            // Offsets accumulate: 0, 0 + 90, 90 + 90, and the empty sector starts at 360.
            Assert.Equal(new[] { 0f, 90f, 180f, 360f }, sectors.Select(s => s.offset));
            Assert.Equal(new[] { 90f, 90f, 180f, 0f }, sectors.Select(s => s.angle));
            foreach (var sector in sectors)
            {
                // Radius 0.8 of half the smaller of width and depth; the depth is the control's height.
                Near(4, sector.radius);
                Near(180, sector.depth);
                // Every sector sits at the chart's middle: (800 / 2, 180 / 2, 10 / 2).
                Near(new Vector3(400, 90, 5), sector.transform.localPosition);
            }
            // 10 vertices for each of the 32 faces of a circle that the sector covers; a zero share has no mesh.
            Assert.Equal(new[] { 80, 80, 160, 0 }, sectors.Select(s => s.GetComponent<MeshFilter>().sharedMesh.vertexCount));
            Same(new Color(50 / 255f, 205 / 255f, 50 / 255f), sectors[0].GetComponent<Renderer>().sharedMaterial.color);
            Same(new Color(1, 1, 0), sectors[2].GetComponent<Renderer>().sharedMaterial.color);

            // Exactly one direct child named Pie Ring, holding the outer ring and then the inner
            // ring.
            var ring = pie.transform.Cast<Transform>().Single(t => t.name == "Pie Ring");
            Assert.Equal(new[] { "Outer Ring", "Inner Ring" }, ring.Cast<Transform>().Select(t => t.name));
            // Its top (the tube is 0.082 high) meets the top of the chart.
            Near(new Vector3(400, 180 - 0.041f, 5), ring.localPosition);
            // The outer ring's x extent equals the sector radius, 4.
            Near(4, ring.Find("Outer Ring").GetComponent<MeshFilter>().sharedMesh.bounds.extents.x);
        }

        [Fact]
        public void PlaneBar_GivesEachItemItsShareOfTheWidthInItsColour()
        {
            var scene = Front.Run("PlaneBar");
            var bar = View<PlaneBarControlScript>(scene, "bar");
            var rects = Rects(bar);
            Assert.Equal(3, rects.Length);
            // The bar is 800 x 45, built in hundredths: values 1, 3 and 0 crop 20000, 60000 and 0 of 80000.
            Assert.Equal(new[] { 0, 20000, 80000 }, rects.Select(r => r.CropRect.Value.X));
            Assert.Equal(new[] { 20000, 60000, 0 }, rects.Select(r => r.CropRect.Value.Width));
            foreach (var rect in rects)
            {
                // Every rect keeps the full 80000 width, and the 0.01 scale brings it back to 800;
                // only the crop differs between them.
                Assert.Equal(80000, rect.Size.Width);
                Near(new Vector3(0.01f, 0.01f, 0.01f), rect.transform.localScale);
                // y = 45 puts each rect's top edge at the bar's top.
                Near(new Vector3(0, 45, 0), rect.transform.localPosition);
            }
            Same(new Color(0, 128 / 255f, 1), rects[0].Colour);
            // Colours named in the data are resolved through StaticHelpers.GetColorFromEnum.
            Same(StaticHelpers.GetColorFromEnum(evvoLin.Platform.Entity.Color.Crimson), rects[1].Colour);
            Same(StaticHelpers.GetColorFromEnum(evvoLin.Platform.Entity.Color.Green), rects[2].Colour);
        }

        [Fact]
        public void DiagramData_HandsOnItsGraphsAndReadsPointValuesByName()
        {
            var scene = Front.Run("DiagramData");
            var graphs = View<DiagramDataControlScript>(scene, "data").Graphs;
            Assert.Equal(new[] { "beds", "staff" }, graphs.Select(g => g.GraphID));
            Assert.Empty(graphs[1].Points);
            var points = graphs[0].Points;
            // GetValue reads a point's value by key or by index.
            Assert.Equal(12.5f, points[0].GetValue<float>("value"));
            Assert.Equal("2024-03-02", points[1].GetValue<string>(0));
            // points[1]'s value cannot be read as a float, so ArgumentException is thrown.
            Assert.Throws<ArgumentException>(() => points[1].GetValue<float>("value"));
        }

        [Fact]
        public void BoxLegend_MovesItsMarkerAndShrinksTheCellsNearTheEdge_AndIgnoresAValueThatIsNoNumber()
        {
            var scene = Front.Run("BoxLegend");
            // The marker moves over several frames, so Until waits for it to pass x 700 before
            // anything is measured.
            Assert.True(Front.Until(scene, () => Rects(View<BoxLegendControlScript>(scene, "moved")).Last().transform.localPosition.x > 700));
            var moved = View<BoxLegendControlScript>(scene, "moved");
            // The legend's centre in world space.
            Near(new Vector3(400, 450, 0), moved.transform.position);
            // x 1160 is 760 of 800 (0.95): within the outer 10%, cells are half size (side 50 of 100), the block of
            // 3 x 50 centred on the marker is held inside the legend (x 650), rows go down from the top.
            var cells = moved.GetComponentsInChildren<BoxLegendCellControlScript>();
            Near(new Vector3(50, 50, 10), cells[0].ActualSize);
            // cells[3] starts the second and last row, which is 1.2 × 50 = 60 high.
            Near(new Vector3(50, 60, 10), cells[3].ActualSize);
            // Worked: a block centred on 760 would start at 685 and overflow 800 by 35, so it
            // starts at 800 − 150 = 650.
            Near(new Vector3(650, 85, 0), cells[0].transform.localPosition);
            // The last row is 60 high in a 50 high row: top-aligned, it reaches down to the marker's height.
            Near(new Vector3(750, 25, 0), cells[5].transform.localPosition);
            var rects = Rects(moved);
            // The marker is at x 760 and y 12.5, a quarter of the 50-unit cell.
            Near(new Vector3(760, 12.5f, 5), rects.Last().transform.localPosition);

            var unmoved = View<BoxLegendControlScript>(scene, "unmoved");
            // The unmoved legend keeps full 99.9-unit cells and its marker at the middle, 400, a
            // quarter of a cell high.
            Near(new Vector3(400, 99.9f * 0.25f, 5), Rects(unmoved).Last().transform.localPosition);
            Near(new Vector3(99.9f, 99.9f, 10), unmoved.GetComponentsInChildren<BoxLegendCellControlScript>()[0].ActualSize);
        }

        [Fact]
        public void BoxLegendCell_SkinFollowsRowParityAndBottomCorners_AndTheLastRowHasNoBackground()
        {
            var scene = Front.Run("BoxLegendCell");
            Func<string, NineRect> background = id => View<BoxLegendCellControlScript>(scene, id).GetComponentInChildren<NineRect>();
            // Three rows: the first is dark (odd from the bottom), the second light with rounded bottom corners at both
            // ends, as the lowest row with a background.
            var skins = new Dictionary<string, string>
            {
                { "c00", "CellDark" }, { "c01", "CellDark" }, { "c02", "CellDark" }, { "c10", "CellLightLeft" }, { "c12", "CellLightRight" }
            };
            foreach (var cell in skins)
            {
                // Each expected skin name is the map's value appended to the fixed prefix.
                Assert.Same(Skinner.GetSkin("ZALNELIX_BoxLegend_" + cell.Value), background(cell.Key).Skin);
                Assert.True(background(cell.Key).IsBackgroundVisible);
            }
            // The last row, c20 and c21, shows no background.
            Assert.False(background("c20").IsBackgroundVisible);
            Assert.False(background("c21").IsBackgroundVisible);
            // A cell is as wide as the legend allows for 3 columns in 3.7 cell heights (360 high), the last row
            // 1.2 cells high; the background image spans the cell.
            var c21 = View<BoxLegendCellControlScript>(scene, "c21");
            // Worked: 360 / 3.7 × 0.999 ≈ 97.2, so the background's whole-unit width is 97.
            float side = 360 / 3.7f * 0.999f;
            Near(new Vector3(side, side * 1.2f, 10), c21.ActualSize);
            Assert.Equal(97, background("c21").Size.Width);
            // c21 is the middle column, so 400 − side / 2 centres it in the 800 width.
            Near(new Vector3(400 - side * 0.5f, side * 0.5f, 0), c21.transform.localPosition);
        }

        [Fact]
        public void IconBoxGraph_LaysOutCellsBetweenSeparators_ScrollsToTheSelectedOne_AndSelectsOnClick()
        {
            var scene = Front.Run("IconBoxGraph");
            var graph = View<IconBoxGraphControlScript>(scene, "timeline");
            var children = graph.transform.Find("Children");
            var cells = children.Cast<Transform>().Where(t => t.name == "Cell").ToArray();
            Assert.Equal(10, cells.Length);
            // One separator more than cells: 10 cells and 11 separators.
            Assert.Equal(11, children.Cast<Transform>().Count(t => t.name == "Separator"));
            // Square cells of the control's height (90); 10 of them overflow the 800 wide strip by 100, so the
            // selected last one is brought to the right edge.
            for (int i = 0; i < 10; i++) Near(i * 90, cells[i].localPosition.x);
            // The scroll is animated; Until waits for Children to reach −100, that is 800 − 900.
            Assert.True(Front.Until(scene, () => children.localPosition.x < -99.9f));
            // A cell's background is its direct rect exactly 90 wide; its badges are the direct
            // rects 2700 wide.
            Func<int, NineRect> background = i => Rects(cells[i]).Single(r => r.Size.Width == 90);
            Assert.Same(Skinner.GetSkin("ZALNELIX_Balance_SelectedGraphCell"), background(9).Skin);
            Assert.Same(Skinner.GetSkin("ZALNELIX_brick_invisible"), background(8).Skin);
            // The first cell has left the strip: hidden until it scrolls back.
            Assert.False(background(0).IsVisible);
            Assert.True(background(9).IsVisible);
            // Badges: an image with no skin gets the default badge; a day without badges has only its title.
            var badges = Rects(cells[1]).Where(r => r.Size.Width == 2700).ToArray();
            Assert.Same(Skinner.GetSkin("ZALNELIX_Balans_GREEN_00"), badges.Single().Skin);
            Assert.Equal("5", badges.Single().Text);
            Assert.Contains("NineRect.TextRegion \"Wed\"", scene.Hierarchy());
            Assert.Empty(Rects(cells[2]).Where(r => r.Size.Width == 2700));

            var raised = Raised(scene);
            var target = background(4).GetComponent<Collider>();
            // An inline click: press, release, and one more frame for the handlers.
            InputDriver.SetMousePosition(scene.Camera.WorldToScreenPoint(target.bounds.center));
            InputDriver.SetMouseButton(0, true);
            scene.Frame();
            InputDriver.SetMouseButton(0, false);
            scene.Frame();
            scene.Frame();
            Assert.Same(Skinner.GetSkin("ZALNELIX_Balance_SelectedGraphCell"), background(4).Skin);
            Assert.Same(Skinner.GetSkin("ZALNELIX_brick_invisible"), background(9).Skin);
            // The move reports the new cell's middle in world x; the click names the day.
            Assert.Equal(new[] { "timelineMoved", "dayClicked" }, raised.Select(e => e.Name));
            // Invariant culture parses x the same way whatever the machine's decimal separator.
            // Worked: 400 − 100 + 360 + 45 = 705, which is cell 4's left edge plus half a cell,
            // shifted by the scroll.
            Near(400 - 100 + 4 * 90 + 45, float.Parse(Param(raised[0], "x"), System.Globalization.CultureInfo.InvariantCulture));
            Assert.Equal("d5", Param(raised[1], "day"));
        }

        [Fact]
        public void PieSector_ClipsItsLastFaceAtTheSectorsEnd()
        {
            // A layout is run only so the host is up before the piece is built by hand.
            Front.Run("DiagramData");
            var sector = new GameObject("sector").AddComponent<PieSector>();
            sector.offset = 30;
            sector.angle = 100;
            sector.radius = 2;
            sector.depth = 1;
            // Init followed by BuildSector fills the MeshFilter's shared mesh.
            sector.Init();
            sector.BuildSector();
            var mesh = sector.GetComponent<MeshFilter>().sharedMesh;
            // 100 degrees of 11.25 degree faces: 9 faces of 10 vertices, the last one ending at 130 degrees.
            Assert.Equal(90, mesh.vertexCount);
            // Only rim vertices, more than 1 from the axis, are measured for their angle.
            var angles = mesh.vertices.Where(v => v.magnitude > 1).Select(v => Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg).ToArray();
            Near(30, angles.Min(), 0.01f);
            Near(130, angles.Max(), 0.01f);
            // Every off-axis vertex lies at radius 2, and every vertex lies at z ±0.5, half of the
            // depth of 1.
            Assert.All(mesh.vertices.Where(v => new Vector2(v.x, v.y).magnitude > 0.01f), v => Near(2, new Vector2(v.x, v.y).magnitude));
            Assert.All(mesh.vertices, v => Near(0.5f, Mathf.Abs(v.z)));
        }

        [Fact]
        public void ColorBar_LaysSegmentsOutByShare_HidesEmptyOnes_AndReplacesThemOnNewData()
        {
            var scene = Front.Run("DiagramData");
            // An inactive cube serves as the template for the segments.
            var template = GameObject.CreatePrimitive(PrimitiveType.Cube);
            template.SetActive(false);
            var bar = new GameObject("bar").AddComponent<ColorBar>();
            bar.bar = template.GetComponent<MeshRenderer>();
            var red = new Material(Shader.Find("Diffuse")) { color = Color.red };
            Func<Dictionary<int, float>, ColorBarData> data = values => new ColorBarData
            {
                barSize = new Vector2(36, 2),
                colorValues = values,
                colorMaterials = new Dictionary<int, Material> { { 0, red } }
            };
            bar.SetData(data(new Dictionary<int, float> { { 0, 0.5f }, { 1, 0.25f }, { 2, 0 } }));
            var segments = bar.GetComponentsInChildren<MeshRenderer>(true);
            // Worked: the bar spans −18 to 18. 0.5 × 36 = 18 is centred at −9 and 0.25 × 36 = 9 is
            // centred at 4.5; the empty one sits at 9 with no width and is disabled.
            Assert.Equal(new[] { -9f, 4.5f, 9f }, segments.Select(s => s.transform.localPosition.x));
            Assert.Equal(new[] { 18f, 9f, 0f }, segments.Select(s => s.transform.localScale.x));
            Assert.Equal(new[] { true, true, false }, segments.Select(s => s.enabled));
            // A key without a material takes a copy of the template's.
            Same(Color.red, segments[0].sharedMaterial.color);
            Assert.NotSame(red, segments[0].sharedMaterial);
            // Without a z argument, segments are placed at z −4.
            Near(-4, segments[0].transform.localPosition.z);

            // The second call passes −2 as z. Destroy is deferred to the frame's end, so after one
            // frame only the single new, centred segment remains.
            bar.SetData(data(new Dictionary<int, float> { { 1, 1 } }), -2);
            scene.Frame();
            var replaced = bar.GetComponentsInChildren<MeshRenderer>(true);
            Assert.Equal(new[] { 0f }, replaced.Select(s => s.transform.localPosition.x));
            Near(-2, replaced[0].transform.localPosition.z);
        }

        [Fact]
        public void RingSectorWithStroke_BuildsOnlyWhenShown_AndSpansFromStartToStopAcrossZero()
        {
            Front.Run("DiagramData");
            var ring = new GameObject("zone").AddComponent<RingSectorWithStroke>();
            // The mesh is read before Recreate, and later checks find this same instance filled.
            var mesh = ring.GetComponent<MeshFilter>().sharedMesh;
            ring.Recreate();
            // Until Enabled is set, Recreate leaves the object inactive and the mesh empty.
            Assert.False(ring.gameObject.activeSelf);
            Assert.Equal(0, mesh.vertexCount);
            ring.Enabled = true;
            // 330 to 60 runs over 0: 90 degrees of 5 degree faces, 19 frames and one on each stroke border,
            // 12 profile points each, and two 16 point caps.
            Assert.Equal(21 * 12 + 32, mesh.vertexCount);
            // Angles are taken around Y from +Z, so 330 shows as −30.
            var angles = mesh.vertices.Select(v => Mathf.Atan2(v.x, v.z) * Mathf.Rad2Deg).ToArray();
            Near(-30, angles.Min());
            Near(60, angles.Max());
            // Every point lies between radii 9.49 and 11.01 and between y 0 and 3.
            Assert.All(mesh.vertices, v => Assert.InRange(new Vector2(v.x, v.z).magnitude, 9.49f, 11.01f));
            Assert.All(mesh.vertices, v => Assert.InRange(v.y, 0, 3));
            // The collider: 20 degree faces without strokes, its outer edge pushed out to cover the arc.
            Assert.Equal(6 * 4, ring.GetComponent<MeshCollider>().sharedMesh.vertexCount);
        }

        [Fact]
        public void IsometricColumn_ShowsAsManyPointsAsItsSlotsUnscrolled_AndDropsItsGridHandlersWhenDestroyed()
        {
            // The three points share one template in which only the day key changes.
            string point = "<GraphPoint><Argument Key='day' Title='{0}' Tag='{0}' /><Value Key='all' Value='80' Title='80' /><Value Key='left' Value='30' Title='30' />"
                + "<Value Key='right' Value='20' Title='20' /></GraphPoint>";
            // The scene is assembled by hand: a data folder holding the layout, Front.Fresh, then
            // a player with its data, storage and server settings.
            string data = Front.DataFolder();
            Front.AddLayout(data, "Iso", "<Response><Widget Name='Iso'><IsometricColumnControl ID='iso' Count='3' SliderParamKey='day'><Transform Width='60%' Height='40%' />"
                + "<Axises><Axis AxisType='X'><AxisValue Title='Mon' /><AxisValue Title='Tue' /><AxisValue Title='Wed' /></Axis>"
                + "<Axis AxisType='Y' Title='Visits' ToValue='100' Count='2'><AxisValue Title='0' /><AxisValue Title='100' /></Axis></Axises>"
                + "<Legends><Legend Key='all' Text='All' Color='Green' /><Legend Key='left' Text='Left' Color='Crimson' /><Legend Key='right' Text='Right' Color='Yellow' /></Legends>"
                + "<GraphPoints>" + string.Format(point, "d1") + string.Format(point, "d2") + string.Format(point, "d3") + "</GraphPoints>"
                + "<SliderValueChanged><Event Name='slide' /></SliderValueChanged></IsometricColumnControl></Widget></Response>");
            Front.Fresh();
            var scene = new ScenePlayer("DataPath=" + data, "PersistentDataPath=" + System.IO.Path.Combine(Front.Folder, "iso-db"), "ServerUrl=" + Front.Server.BaseUrl, "ProductCode=Z");
            scene.Load();
            // Both prefabs, iccGrid with a BoxCollider and IsoColumnBody with an IsoColumn, are
            // created before the first frame.
            Player.CreatePrefab("iccGrid").AddComponent<BoxCollider>();
            Player.CreatePrefab("IsoColumnBody").AddComponent<IsoColumn>();
            scene.Frame();
            Assert.True(Front.Until(scene, () => Front.Shown(scene, "Iso")));
            var iso = View<IsometricColumnControlScript>(scene, "iso");
            scene.Frame();
            // 3 points in 3 slots: nothing to scroll.
            Near(Vector3.zero, iso.GetComponentsInChildren<Transform>().Single(t => t.name == "Columns").localPosition);

            // Destroy is deferred to the frame's end, so a frame is stepped before the handlers
            // are read.
            UnityEngine.Object.Destroy(iso.gameObject);
            scene.Frame();
            // Reflection reads every private instance dictionary field of InputMaster and collects
            // the delegates among its values; none may still target the destroyed view.
            var handlers = typeof(InputMaster).GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Select(f => f.GetValue(InputMaster.Instance)).OfType<System.Collections.IDictionary>().SelectMany(d => d.Values.OfType<Delegate>());
            Assert.DoesNotContain(handlers.SelectMany(h => h.GetInvocationList()), h => h.Target == iso);
        }

        [Fact]
        public void ThreeDLineContainer_WithoutDiagrams_TakesExpandAndCollapseCommands()
        {
            var scene = Front.Run("Lines", "<Response><Widget Name='Lines'><ThreeDLineContainerControl ID='lines' Collapsed='true'>"
                + "<Transform Width='50%' Height='50%' /></ThreeDLineContainerControl></Widget></Response>");
            var lines = View<ThreeDLineContainerControlScript>(scene, "lines");
            // Collapsed in the data starts the container collapsed; each command then switches
            // between the two states.
            Assert.True(lines.Collapse);
            lines.Command(new Command { Name = "expand" });
            Assert.True(lines.Expand);
            Assert.False(lines.Collapse);
            lines.Command(new Command { Name = "collapse" });
            Assert.True(lines.Collapse);
        }

        [Fact]
        public void TappedRingCenterWithStroke_FillsTheBandBetweenItsArcsAndExtrudesItDown()
        {
            Front.Run("DiagramData");
            var zone = new GameObject("center").AddComponent<TappedRingCenterWithStroke>();
            // Worked: the back arc runs from 330 to 30 across zero, 60 degrees, and the front arc
            // from 150 to 210, also 60.
            zone.ApplyAngleSizes(330, 30, 150, 210);
            Near(60, zone.mBackDeltaAngle);
            Near(60, zone.mFrontDeltaAngle);
            zone.Recreate();
            zone.Enabled = true;
            var mesh = zone.GetComponent<MeshFilter>().sharedMesh;
            // The top face: 68 inner and 64 outer contour points; then the 68 point wall at 4 heights.
            Assert.Equal(68 + 64 + 68 * 4, mesh.vertexCount);
            // Every vertex lies within radius 9.51 in XZ, and the extrusion runs from y 0 down to
            // −3.
            Assert.All(mesh.vertices, v => Assert.InRange(new Vector2(v.x, v.z).magnitude, 0, 9.51f));
            Near(-3, mesh.vertices.Min(v => v.y));
            Near(0, mesh.vertices.Max(v => v.y));
            // The index list is not empty and holds only whole triangles.
            Assert.True(mesh.triangles.Length > 0 && mesh.triangles.Length % 3 == 0);
            // Turned so that the back arc starts on +Z.
            Near(-30, Mathf.DeltaAngle(0, zone.transform.localEulerAngles.y));
        }
    }
}
