using System;
using System.IO;
using System.Linq;
using System.Reflection;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.Client;
using evvoLin.Platform.Mobile.Presentation;
using UnityEngine;
using Color = UnityEngine.Color;
using Transform = UnityEngine.Transform;
using UnityEngine.Internal;
using UnityHost;
using Xunit;

namespace Front.Tests
{
    [Collection("Front")]
    public class GanttTests
    {
        static readonly Assembly Zalnelix = typeof(GanttElement).Assembly;

        /// <summary>
        /// A prefab (Resources path) holding the script of that type name. Each part "A/B" or "A/B=Cube" adds the child
        /// B under the part A made before (a primitive mesh with "=Type") and puts it, or its component of the field's
        /// type, into the script's public field named B.
        /// </summary>
        static Component Prefab(string path, string type, params string[] parts)
        {
            var prefab = Player.CreatePrefab(path);
            var script = prefab.AddComponent(Zalnelix.GetType(type));
            foreach (var part in parts)
            {
                string[] kind = part.Split('='), steps = kind[0].Split('/');
                Transform parent = prefab.transform;
                foreach (var step in steps.Take(steps.Length - 1)) parent = parent.Find(step);
                var go = kind.Length > 1 ? GameObject.CreatePrimitive((PrimitiveType)Enum.Parse(typeof(PrimitiveType), kind[1])) : new GameObject();
                go.name = steps.Last();
                go.transform.SetParent(parent, false);
                var field = script.GetType().GetField(go.name);
                if (field != null) field.SetValue(script, field.FieldType == typeof(GameObject) ? (object)go : go.GetComponent(field.FieldType));
            }
            return script;
        }

        /// <summary>The chart's prefabs, which the project does not hold, made here from what the scripts use of them.</summary>
        static void GanttAssets()
        {
            foreach (var type in new[] { "GanttExpandButton", "GanttSideButton" })
            {
                var button = (GanttBaseButton)Prefab("Prefabs/" + type, type, "Panel", "Panel/Button=Cube", "Panel/TopBone", "Panel/BottomBone");
                button.ClickCollider = button.Button.GetComponent<BoxCollider>();
                button.SelectionMaterial = new Material(Shader.Find("Selection"));
            }
            Prefab("Prefabs/GanttBar", "GanttBar", "FactBarRoot", "FactBarRoot/FactBar=Cube", "PlanBarRoot", "PlanBarRoot/PlanBar=Cube",
                "BottomRingRoot", "BottomRingRoot/BottomRing", "BottomRingRoot/BottomRing/BottomRingLeft=Cube", "BottomRingRoot/BottomRing/BottomRingRight=Cube",
                "TopRingRoot", "TopRingRoot/TopRing", "TopRingRoot/TopRing/TopRingLeft=Cube", "TopRingRoot/TopRing/TopRingRight=Cube");
            // A panel's quad and line span the unit square from its corner: QuadRoot/LineRoot scale them to the panel.
            foreach (var path in new[] { "Prefabs/GanttPanel", "Prefabs/GanttCropPanel" })
                foreach (var quad in Prefab(path, "GanttPanel", "QuadRoot", "QuadRoot/Quad=Quad", "LineRoot", "LineRoot/Line=Quad").GetComponentsInChildren<MeshRenderer>(true))
                    quad.transform.localPosition = new Vector3(0.5f, 0.5f, 0);
            Prefab("Prefabs/GanttSubService", "GanttSubService", "SubServicePanel=Cube");
            var line = Player.CreatePrefab("Prefabs/GanttLine");
            line.AddComponent<MeshFilter>();
            line.AddComponent<MeshRenderer>();
            Prefab("GantSectoredPieControl", "GantSectoredPieControlScript", "RootRef", "AdditionalBackgroundPart", "BackgroundCollider=Cube");
        }

        /// <summary>Front.Run with the chart's prefabs made between the host's scene reset and the first frame.</summary>
        static ScenePlayer Run(string name)
        {
            string data = Front.DataFolder();
            Front.AddLayout(data, name);
            Front.Fresh();
            string db = Path.Combine(Front.Folder, "db15");
            if (Directory.Exists(db)) Directory.Delete(db, true);
            var scene = new ScenePlayer("DataPath=" + data, "PersistentDataPath=" + db, "ServerUrl=" + Front.Server.BaseUrl, "ProductCode=Z");
            scene.Load();
            GanttAssets();
            scene.Frame();
            Assert.True(Front.Until(scene, () => Front.Shown(scene, name)), "layout " + name + " not shown:\n" + scene.Hierarchy());
            for (int i = 0; i < 60; i++) scene.Frame();
            return scene;
        }

        static void Near(float expected, float actual) { Assert.InRange(actual, expected - 0.05f, expected + 0.05f); }

        /// <summary>The chart part under the object named <paramref name="under"/> that shows the item <paramref name="id"/>.</summary>
        static GanttElement Part(ScenePlayer scene, string under, string id)
        {
            return scene.Root.GetComponentsInChildren<Transform>(true).First(t => t.name == under)
                .GetComponentsInChildren<GanttElement>(true).First(e => e.Item != null && e.Item.ID == id);
        }

        static Color Color0(GameObject quad) { return quad.GetComponent<Renderer>().material.GetColor("_Color0"); }

        /// <summary>A press and a release on the middle of the collider, then a second of frames (animations end).</summary>
        static void Click(ScenePlayer scene, Collider collider)
        {
            scene.Frame();
            InputDriver.SetMousePosition(scene.Camera.WorldToScreenPoint(collider.bounds.center));
            InputDriver.SetMouseButton(0, true);
            scene.Frame();
            InputDriver.SetMouseButton(0, false);
            for (int i = 0; i < 60; i++) scene.Frame();
        }

        static void Click(ScenePlayer scene, GanttElement button) { Click(scene, ((GanttBaseButton)button).ClickCollider); }

        static void Command(IControlView view, string name, params string[] keyValues)
        {
            var command = new Command { Name = name };
            for (int i = 0; i < keyValues.Length; i += 2)
                command.Params.Add(new Param { Key = keyValues[i], Value = keyValues[i + 1] });
            view.Command(command);
        }

        // The control: 90% of the 1600x900 screen. Its middle band (75% of the height: 10% top panel, 15% bottom
        // panel) holds the tree (25% of the width) and the graph area, at 10 rows a band.
        const float Band = 810 * 0.75f, Row = Band / 10;

        [Fact]
        public void HorizontalGant_LinesTheTreeOfServicesUpWithTheirBarsOnTheTimeAxis()
        {
            var scene = Run("HorizontalGant");
            string hierarchy = scene.Hierarchy();
            foreach (var text in new[] { "Hospitals", "Surgery", "Ward A", "Ward B", "Stage 3", "Therapy", "Ward C", "Start", "Review", "Deadline" })
                Assert.Contains("\"" + text + "\"", hierarchy);

            // A service takes at least 5 rows, in the tree as in the graph area; its filler takes what its rows leave.
            foreach (var id in new[] { "s1", "s2" })
            {
                Near(5 * Row, Part(scene, "GanttCityTree", id).Size.y);
                Near(5 * Row, Part(scene, "GanttGraphArea", id).Size.y);
            }
            Near(Part(scene, "GanttCityTree", "s1b").transform.position.y - Row, scene.Root.GetComponentsInChildren<GanttDummy>()[0].transform.position.y);
            Near(Part(scene, "GanttCityTree", "s2a").transform.position.y, Part(scene, "GanttGraphArea", "s2a").transform.position.y);

            // Time: 15 days before the first date to 15 days after the last (105 days), 30 days to the area's width.
            float width = 1440 * (1 - 0.25f * 0.85f), day = width / 30;
            var cluster = Part(scene, "GanttGraphArea", "s1a").transform.Find("GanttBar(Clone)");
            Near(15 * day, cluster.Find("PlanBarRoot").localPosition.x);
            Near(40 * day, cluster.Find("PlanBarRoot").localScale.x);
            Near(19 * day, cluster.Find("FactBarRoot").localPosition.x);
            var lines = scene.Root.GetComponentsInChildren<Transform>(true).Where(t => t.name == "GanttLine(Clone)").ToList();
            Assert.Equal(new[] { 15 * day, 46 * day, 90 * day, 0 }, lines.Select(t => (float)Math.Round(t.localPosition.x, 1)).ToArray(), new FloatNear(0.1f));
            Near(105 * day, Part(scene, "GanttGraphArea", "s1").Size.x);

            // The fact bar's colours: red to the red/yellow border, yellow to the yellow/green one, green to the end.
            var amounts = cluster.Find("FactBarRoot/FactBar").GetComponent<Renderer>().material;
            Near(15, amounts.GetFloat("_Amount0") / TimeSpan.TicksPerDay);
            Near(12, amounts.GetFloat("_Amount1") / TimeSpan.TicksPerDay);
            Near(19, amounts.GetFloat("_Amount2") / TimeSpan.TicksPerDay);
            // Ward B has no fact end: its bar shows nothing.
            Assert.False(Part(scene, "GanttGraphArea", "s1b").transform.Find("GanttBar(Clone)/PlanBarRoot").gameObject.activeSelf);
        }

        [Fact]
        public void HorizontalGant_AnOpenedStageWithoutBordersIsRedForItsWholeFactPeriod()
        {
            var scene = Run("HorizontalGant");
            Click(scene, Part(scene, "GanttCityTree", "s1a"));
            for (int i = 0; i < 60; i++) scene.Frame();
            // Stage 1: fact from March 5 to March 20, no red/yellow border.
            var amounts = Part(scene, "GanttGraphArea", "z1").GetComponentsInChildren<GanttElement>(true)
                .First(e => e.GetType().Name == "GanttBar").transform.Find("FactBarRoot/FactBar").GetComponent<Renderer>().material;
            Near(15, amounts.GetFloat("_Amount0") / TimeSpan.TicksPerDay);
            Near(0, amounts.GetFloat("_Amount1") / TimeSpan.TicksPerDay);
        }

        class FloatNear : System.Collections.Generic.IEqualityComparer<float>
        {
            readonly float tolerance;
            public FloatNear(float tolerance) { this.tolerance = tolerance; }
            public bool Equals(float a, float b) { return Math.Abs(a - b) < tolerance; }
            public int GetHashCode(float f) { return 0; }
        }

        [Fact]
        public void HorizontalGant_AClickedServiceTurnsGreen_AndAClusterOpensInTheTreeAndTheGraphAreaTogether()
        {
            var scene = Run("HorizontalGant");
            var raised = new System.Collections.Generic.List<string>();
            scene.Scene.Event += (sender, e) => raised.Add(e.Name);
            Func<string, Color> panelColor = id => Color0(Part(scene, "GanttGraphArea", id).transform.Find("GanttPanel(Clone)/QuadRoot/Quad").gameObject);
            Color green = new Color32(0, 255, 151, 127), blue = new Color32(0, 151, 255, 127);

            var surgery = (GanttBaseButton)Part(scene, "GanttCityTree", "s1");
            Click(scene, surgery);
            Assert.Equal(new[] { "itemClicked" }, raised);
            Assert.Equal(green, panelColor("s1"));
            Assert.Equal(blue, panelColor("s2"));
            Assert.Equal(2, surgery.Button.GetComponent<Renderer>().sharedMaterials.Length);

            // Ward A opens its three stages below it, row by row in the tree as in the graph area.
            Click(scene, Part(scene, "GanttCityTree", "s1a"));
            foreach (var under in new[] { "GanttCityTree", "GanttGraphArea" })
            {
                Near(4 * Row, Part(scene, under, "s1a").Size.y);
                Assert.True(Part(scene, under, "z3").gameObject.activeSelf);
            }
            Near(Part(scene, "GanttCityTree", "z2").transform.position.y, Part(scene, "GanttGraphArea", "z2").transform.position.y);
            Near(5 * Row, Part(scene, "GanttCityTree", "s1").Size.y);
            Near(5 * Row, Part(scene, "GanttGraphArea", "s1").Size.y);
            Near(Part(scene, "GanttCityTree", "s1a").transform.position.y - 2 * Row, Part(scene, "GanttGraphArea", "z2").transform.position.y);
            // The selection of a ward is the service's: its side button stays pressed, Ward A is not.
            Assert.Equal(2, surgery.Button.GetComponent<Renderer>().sharedMaterials.Length);
            Assert.Single(((GanttBaseButton)Part(scene, "GanttCityTree", "s1a")).Button.GetComponent<Renderer>().sharedMaterials);

            // One cluster is open at a time: Ward C opening closes Ward A in both.
            Click(scene, Part(scene, "GanttCityTree", "s2a"));
            foreach (var under in new[] { "GanttCityTree", "GanttGraphArea" })
            {
                Near(Row, Part(scene, under, "s1a").Size.y);
                Assert.False(Part(scene, under, "z3").gameObject.activeSelf);
                Near(3 * Row, Part(scene, under, "s2a").Size.y);
            }
            Assert.Equal(blue, panelColor("s1"));
            Assert.Equal(green, panelColor("s2"));
        }

        [Fact]
        public void VerticalGant_PlacesTheDateAxisBesideTheTree_AndTheServicesUnderTheirColumns()
        {
            var scene = Run("VerticalGant");
            string hierarchy = scene.Hierarchy();
            foreach (var text in new[] { "Cities", "North", "North-West", "South", "East", "Diagnostics", "X-ray", "MRI", "Treatment", "Ward", "Rehab", "Start", "Review", "Deadline" })
                Assert.Contains("\"" + text + "\"", hierarchy);
            Func<string, Transform> named = name => scene.Root.GetComponentsInChildren<Transform>(true).First(t => t.name == name);

            // The tree takes 25% of the 1440 wide control, the date axis 10% at its edge, the graph area the rest.
            Near(360, named("GanttDateAxis").localPosition.x);
            Near(504, named("GanttGraphArea").localPosition.x);
            // Six sub-services to the area's width; time runs up: 105 days at the 40 days the model shows at once.
            var rootPanel = named("GanttGraphArea").Find("Root/RootPanel").GetComponent<GanttElement>();
            Near(3 * 936f / 6, rootPanel.Size.x);
            float day = Band / 40;
            Near(105 * day, rootPanel.Size.y);
            var dates = named("GanttDateAxis").GetComponentsInChildren<TextMesh>().Select(t => t.transform.localPosition.y).ToArray();
            Assert.Equal(new[] { 15 * day, 46 * day, 90 * day }, dates, new FloatNear(1));
            // X-ray's fact bar: from 19 to 65 days.
            var xray = rootPanel.GetComponentsInChildren<GanttElement>().First(e => e.GetType().Name == "GanttBarGroup").transform.Find("GanttBar(Clone)/FactBarRoot");
            Near(46 * day, xray.localScale.y);
            Near(19 * day, xray.position.y - rootPanel.transform.position.y + rootPanel.Size.y);

            // A service's title stands over the middle of its columns; one without sub-services takes one column.
            var titles = named("GanttServiceAxis").GetComponentsInChildren<TextMesh>().Where(t => t.transform.parent.name == "Root")
                .ToDictionary(t => t.text, t => t.transform.localPosition.x);
            Near(156, titles["Diagnostics"]);
            Near(390, titles["Treatment"]);
            Near(546, titles["Rehab"]);
            var subServices = named("GanttServiceAxis").GetComponentsInChildren<TextMesh>().Where(t => t.transform.parent.name == "GanttSubService(Clone)");
            Assert.Equal(new[] { "X-ray", "MRI", "Ward" }, subServices.Select(t => t.text));
            Near(-78, subServices.First().transform.parent.localPosition.x);
        }

        [Fact]
        public void VerticalGant_AClosedClusterOpensBeforeItRaises_AndTheChosenDateShowsItsLineAndPie()
        {
            var scene = Run("VerticalGant");
            var raised = new System.Collections.Generic.List<string>();
            scene.Scene.Event += (sender, e) => raised.Add(e.Name);
            var north = Part(scene, "GanttCityTree", "c1");
            var south = Part(scene, "GanttCityTree", "c2");
            float southY = south.transform.position.y;
            Click(scene, north);
            Assert.Empty(raised);
            Near(3 * Row, north.Size.y);
            Near(southY - 2 * Row, south.transform.position.y);
            Click(scene, north);
            Assert.Equal(new[] { "cityClicked" }, raised);

            // A click on X-ray's column selects the date nearest the point: the middle of the view (y 470) is nearest Start.
            var graphArea = scene.Root.GetComponentInChildren<GanttGraphArea>();
            var groups = graphArea.GetComponentsInChildren<GanttElement>().Where(e => e.GetType().Name == "GanttBarGroup").ToArray();
            var labels = scene.Root.GetComponentsInChildren<TextMesh>().Where(t => t.transform.parent.parent.name == "GanttDateAxis")
                .ToDictionary(t => t.text, t => t.GetComponent<Renderer>().material);
            raised.Clear();
            Click(scene, groups[0].GetComponent<BoxCollider>());
            Assert.Equal(new[] { "dateClicked" }, raised);
            Color chosen = new Color32(0, 171, 255, 255);
            Assert.Equal(chosen, labels["Start"].GetColor("_Color"));
            Assert.All(groups, g => Assert.False(g.transform.Find("GantSectoredPieControl(Clone)").gameObject.activeSelf));

            // Review: its label alone is marked, the selected line crosses the area at its date, X-ray's pie stands on it.
            Command(scene.Root.GetComponentInChildren<VerticalGantControlScript>(), "selectDate", "date", "2015-04-01");
            scene.Frame();
            Assert.Equal(Color.white, labels["Start"].GetColor("_Color"));
            Assert.Equal(chosen, labels["Review"].GetColor("_Color"));
            float day = Band / 40, bottom = graphArea.transform.Find("Root").position.y;
            var lines = graphArea.transform.Find("Root").Cast<Transform>().Where(t => t.name == "GanttLine(Clone)").ToArray();
            Assert.True(lines[3].gameObject.activeSelf);
            Near(46 * day + 0.05f, lines[3].position.y - bottom);
            var pies = groups.Select(g => g.transform.Find("GantSectoredPieControl(Clone)")).ToArray();
            Assert.Equal(new[] { true, false, false }, pies.Select(p => p.gameObject.activeSelf));
            Near(46 * day - 0.4f * 156, pies[0].position.y - bottom);
        }
    }
}
