/*
 * Checks the map views by running their layouts in the host's scene player, with the prefabs and
 * region data those views load from resources built here. Run writes the layout, resets the host,
 * static registries and stored data, loads the scene and registers Assets between the load and the
 * first frame. It then waits until the layout shows and, when a map exists, until the district
 * polygons from the Osm dump are built. Tests reach views by ID through View and objects by name
 * through Find, send commands through Command or a view's own Command, and click colliders through
 * InputDriver. Placement checks recompute Web Mercator metres and the map's metres per unit with
 * X, Y, MetersPerUnit and Offset, and compare them with what the map produced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DaMap;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.Client;
using UnityEngine;
using UnityEngine.Internal;
using UnityHost;
using Xunit;
using Color = UnityEngine.Color;
using Transform = UnityEngine.Transform;

namespace Front.Tests
{
    /// <summary>
    /// The map views on their layouts of 010's StreamingAssets/Tests through the host and SceneScript, with the
    /// prefabs and region dump the project does not hold made here (Prefab, Osm).
    /// </summary>
    [Collection("Front")]
    public class MapsTests
    {
        /// <summary>
        /// The WGS84 equatorial radius in metres, the sphere that Web Mercator projects onto; πR is
        /// the edge of the square Mercator world.
        /// </summary>
        const double R = 6378137;

        // Two districts as the OSM region dump gives them: a closed way, and a ring of two open ways to be joined.
        const string Osm = @"<osm>
<node id='1' lat='55.74' lon='37.59'/><node id='2' lat='55.74' lon='37.65'/><node id='3' lat='55.77' lon='37.65'/><node id='4' lat='55.77' lon='37.59'/>
<node id='5' lat='55.80' lon='37.45'/><node id='6' lat='55.80' lon='37.60'/><node id='7' lat='55.88' lon='37.60'/><node id='8' lat='55.88' lon='37.45'/>
<way id='10'><nd ref='1'/><nd ref='2'/><nd ref='3'/><nd ref='4'/><nd ref='1'/></way>
<way id='11'><nd ref='5'/><nd ref='6'/><nd ref='7'/></way><way id='12'><nd ref='5'/><nd ref='8'/><nd ref='7'/></way>
<relation id='20'><member type='way' ref='10' role='outer'/><tag k='name' v='Central'/><tag k='ref' v='ЦАО'/></relation>
<relation id='21'><member type='way' ref='11' role='outer'/><member type='way' ref='12' role='outer'/><tag k='name' v='North'/><tag k='ref' v='САО'/></relation>
</osm>";

        /// <summary>
        /// A prefab at Resources path name with the script name + "Script" if any, and an object at each spec's path
        /// ("path:Comp,Comp"; ":Comp" for the prefab itself; a MeshRenderer brings its MeshFilter); behaviours' empty
        /// object fields then take the objects of their names below them, as the prefab's inspector references would.
        /// </summary>
        static GameObject Prefab(string name, params string[] specs)
        {
            // Everything below is added to the object Player.CreatePrefab returns for this name.
            var prefab = Player.CreatePrefab(name);
            // A view type named after the prefab plus "Script" is looked up in MapControlScript's
            // assembly and added when found, so "MapControl" gets MapControlScript.
            Type script = typeof(MapControlScript).Assembly.GetType(name + "Script");
            if (script != null) prefab.AddComponent(script);
            foreach (var spec in specs)
            {
                string[] parts = spec.Split(':');
                GameObject go = prefab;
                // Each path step reuses an existing child of that name or creates one, so a later
                // spec such as "mIcon/Label" builds under the "mIcon" made by an earlier spec.
                foreach (string step in parts[0].Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    Transform t = go.transform.Find(step);
                    if (t == null) { t = new GameObject(step).transform; t.SetParent(go.transform, false); }
                    go = t.gameObject;
                }
                // A MeshRenderer entry becomes MeshFilter followed by MeshRenderer; each name is
                // tried as a UnityEngine type first, then as a type in the views' assembly.
                foreach (string comp in (parts.Length > 1 ? parts[1].Replace("MeshRenderer", "MeshFilter,MeshRenderer") : "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    go.AddComponent(typeof(GameObject).Assembly.GetType("UnityEngine." + comp) ?? typeof(MapControlScript).Assembly.GetType(comp));
            }
            // Inactive behaviours are included, and every public or non-public instance field of
            // each one is considered.
            foreach (var behaviour in prefab.GetComponentsInChildren<MonoBehaviour>(true))
                foreach (var field in behaviour.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
                {
                    // Takes the first descendant, inactive ones included, whose name equals the
                    // field name; the behaviour's own transform does not count.
                    var below = behaviour.GetComponentsInChildren<Transform>(true).FirstOrDefault(t => t.name == field.Name && t != behaviour.transform);
                    // A field that already holds an object is left alone; the UnityEngine.Object
                    // comparison also counts a destroyed object as null.
                    if (below == null || field.GetValue(behaviour) as UnityEngine.Object != null) continue;
                    // GameObject fields take the object itself; component fields take that
                    // object's component of the field type.
                    if (field.FieldType == typeof(GameObject)) field.SetValue(behaviour, below.gameObject);
                    else if (typeof(Component).IsAssignableFrom(field.FieldType)) field.SetValue(behaviour, below.GetComponent(field.FieldType));
                }
            return prefab;
        }

        /// <summary>The assets these views load from Resources and the project does not hold.</summary>
        static void Assets()
        {
            // Each prefab is made under its resource name so the views find it when they load; the
            // specs follow Prefab's syntax.
            Prefab("MapControl", "mCamera:Camera");
            // The two-district Osm text is registered as the region dump resource.
            Player.RegisterResource("osm_regions_dump.xml", new TextAsset(Osm));
            Prefab("MinimapControl", "mCamera:Camera");
            Prefab("MapBarControl", ":BoxCollider", "mBar:MeshRenderer");
            Prefab("MapRoundBarControl", "RoundBar:MeshRenderer");
            Prefab("MapSectoredRingMarkerControl", "Rings:MeshRenderer");
            Prefab("MapIconCircleControl", "mRoot", "mCircle:MeshRenderer", "mIcon:MeshRenderer", "mIcon/Label:TextMesh", "mText:TextMesh")
                .transform.Find("mIcon").localPosition = new Vector3(1, 0, 0);
            Prefab("ScreenSaverMapColumnControl", "mRoot:BoxCollider", "mRoot/mColumnRoot/mColumn:MeshRenderer", "mRoot/mProjectile:MeshRenderer,TrailRenderer", "mRoot/mExplosion:ParticleSystem");
            var smart = Prefab("SmartMapItemControl", "gObj:BoxCollider", "gObj/gTitle:MeshRenderer,TextMesh", "gObj/gFigure:MeshRenderer,TextMesh", "gObj/gPlanka:ColorBar",
                "gObj/gPlanka/bar:MeshRenderer", "gObj/SixSideMesh:MeshRenderer", "gObj/FourSideMesh:MeshRenderer", "gObj/Selection/Glow:MeshRenderer")
                .GetComponent<SmartMapItemControlScript>();
            // Five plain materials for the colour bar slots.
            smart.ColorBarMaterials = Enumerable.Range(0, 5).Select(i => new Material(Shader.Find("Diffuse"))).ToList();
            smart.AnimDuration = 0.5f;
            var ring = Prefab("FlatRingDiagramControl", ":MeshRenderer").GetComponent<FlatRingDiagramControlScript>();
            // The ring's private segment angle of 10° gives 36 segments, the vertex count that
            // RingDiagramBuildsItsAnnulusAndFeedsTheSectors checks.
            typeof(FlatRingDiagramControlScript).GetField("mTargetSegmentAngle", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ring, 10f);
            Prefab("Building", "Bar:MeshRenderer,BarScript,BoxCollider", "Text", "BigHouse:MeshRenderer", "SmallHouse:MeshRenderer", "BigPlate", "SmallPlate");
            Prefab("BuildingText", "HouseCenter:MeshRenderer,BoxCollider", "Text");
            var transport = new List<string> { "Camera:Camera", "CameraLight:Light" };
            // The three segments and the self arrow hang under Root, each with a mesh.
            foreach (var n in "Segment1 Segment2 Segment3 SelfArrow".Split(' ')) transport.Add("Root/" + n + ":MeshRenderer");
            foreach (var group in new[] { "FlowFromStartToResearch FlowFromStartToOtherResearch FlowFromStartToStart FlowFromOtherLpuToResearch:TransportFlowElement:StartText EndText:SelectViewer Collider",
                "StartPoint CourierPoint ResearchInputPoint ResearchOutputPoint:TransportPointElement:Caption GreenPercent RedPercent:", "OtherLpu OtherCKD:TransportBuildingElement:Caption:SelectViewer Collider" })
            {
                // For "OtherLpu OtherCKD:TransportBuildingElement:Caption:SelectViewer Collider",
                // each of the two objects gets the element, a Caption child with a
                // TransportTextElement, a plain SelectViewer child and a Collider child with a
                // BoxCollider. An empty fourth field adds nothing.
                string[] g = group.Split(':');   // objects : their element : their texts : other parts (a Collider gets a BoxCollider)
                foreach (var n in g[0].Split(' '))
                    transport.AddRange(new[] { "Root/" + n + ":" + g[1] }.Concat(g[2].Split(' ').Select(t => "Root/" + n + "/" + t + ":TransportTextElement"))
                        .Concat(g[3].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(o => "Root/" + n + "/" + o + (o == "Collider" ? ":BoxCollider" : ""))));
            }
            // The list starts with the top-level camera and light, then the Root parts.
            Prefab("TransportControl", transport.ToArray());
        }

        /// <summary>Front.Run with the assets registered between the host's scene reset and the first frame.</summary>
        static ScenePlayer Run(string name, string xml = null, string deltaTime = "0.0166666675", Action before = null)
        {
            string data = Front.DataFolder();
            Front.AddLayout(data, name, xml);
            // Front.Fresh resets the host before a new ScenePlayer is made.
            Front.Fresh();
            // These static dictionaries of ScreenSaverBrainControlScript outlive a scene, so
            // without clearing, entries from an earlier test would still be registered.
            foreach (var registry in new[] { "mColumns", "mRaitings", "mRings", "mColumnDiagrams" })   // a fresh process's statics
                ((System.Collections.IDictionary)typeof(ScreenSaverBrainControlScript).GetField(registry, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            // The persistent data folder is deleted, so nothing stored by an earlier test is read
            // back.
            string db = System.IO.Path.Combine(Front.Folder, "db");
            if (System.IO.Directory.Exists(db)) System.IO.Directory.Delete(db, true);
            // DeltaTime sets how much time each frame advances; the default is one sixtieth of a
            // second.
            var scene = new ScenePlayer("DataPath=" + data, "PersistentDataPath=" + db, "ServerUrl=" + Front.Server.BaseUrl, "ProductCode=Z", "DeltaTime=" + deltaTime);
            scene.Load();
            // Assets are registered after Load and before the first frame, when the views first
            // load them.
            Assets();
            // The before hook runs at the same point, for extra prefabs or server files.
            if (before != null) before();
            scene.Frame();
            // On failure the message carries the hierarchy dump.
            Assert.True(Front.Until(scene, () => Front.Shown(scene, name)), "layout " + name + " not shown:\n" + scene.Hierarchy());
            // With a map present, the wait continues until the North district's polygon object
            // exists, so district tests start with built polygons.
            if (MapControlScript.Instance != null && MapControlScript.Instance.Map != null)
                Assert.True(Front.Until(scene, () => Find(scene, "p: North") != null), "no districts");
            return scene;
        }

        static T View<T>(ScenePlayer scene, string id) where T : ElementView
        {
            // Single by ID: exactly one view of type T may carry the ID, and each view of that
            // type must have a Control element for the cast.
            return scene.Root.GetComponentsInChildren<T>(true).Single(v => ((Control)v.Element).ID == id);
        }

        static Transform Find(ScenePlayer scene, string name)
        {
            // Returns the first object of that name anywhere, inactive ones included, or null when
            // there is none.
            return scene.Root.GetComponentsInChildren<Transform>(true).FirstOrDefault(t => t.name == name);
        }

        static void Frames(ScenePlayer scene, int n) { for (int i = 0; i < n; i++) scene.Frame(); }

        static evvoLin.Platform.Entity.Command Cmd(string name, params string[] kv)
        {
            // Keys and values alternate; with an odd count, the integer division drops the last
            // key.
            return new evvoLin.Platform.Entity.Command { Name = name, Params = Enumerable.Range(0, kv.Length / 2).Select(i => new Param { Key = kv[2 * i], Value = kv[2 * i + 1] }).ToList() };
        }

        /// <summary>
        /// Sends the command to the map instance, which must exist.
        /// </summary>
        static void Command(string name, params string[] kv) { MapControlScript.Instance.Command(Cmd(name, kv)); }

        /// <summary>A press and a release on the middle of the collider, through InputMaster's raycasts.</summary>
        static void Click(ScenePlayer scene, Collider collider)
        {
            // A frame passes first, then the mouse is put on the collider's bounds centre as the
            // scene camera projects it.
            scene.Frame();
            InputDriver.SetMousePosition(scene.Camera.WorldToScreenPoint(collider.bounds.center));
            InputDriver.SetMouseButton(0, true);
            // Press and release fall in separate frames, and two more frames pass after the
            // release.
            scene.Frame();
            InputDriver.SetMouseButton(0, false);
            Frames(scene, 2);
        }

        static List<string> Raised(ScenePlayer scene)
        {
            var names = new List<string>();
            // Only events raised after this call are collected, and the list keeps filling for the
            // rest of the test.
            scene.Scene.Event += (sender, e) => names.Add(e.Name);
            return names;
        }

        /// <summary>
        /// Two vectors count as equal when their difference is shorter than eps; the message prints
        /// both to four places.
        /// </summary>
        static void Near(Vector3 expected, Vector3 actual, float eps = 0.001f) { Assert.True((expected - actual).magnitude < eps, expected.ToString("F4") + " != " + actual.ToString("F4")); }
        /// <summary>
        /// The sum of the absolute channel differences, alpha included, must stay under 0.01.
        /// </summary>
        static void Near(Color expected, Color actual) { Assert.True(Math.Abs(expected.r - actual.r) + Math.Abs(expected.g - actual.g) + Math.Abs(expected.b - actual.b) + Math.Abs(expected.a - actual.a) < 0.01f, expected + " != " + actual); }
        static bool On(Component c) { return c.gameObject.activeSelf; }
        static bool On(GameObject g) { return g.activeSelf; }
        static Material Mat(Component c) { return c.GetComponent<Renderer>().sharedMaterial; }
        /// <summary>
        /// The colour of the shared material on the first object of that name.
        /// </summary>
        static Color Fill(ScenePlayer scene, string name) { return Mat(Find(scene, name)).color; }

        // Web-Mercator meters east/north, and the map's meters per unit (a tile of 2πR/2^zoom m is 1/3.8 of the 60° view from 20 up).
        static double X(double lon) { return R * lon * Math.PI / 180; }
        /// <summary>
        /// Web Mercator northing, R·ln(tan(π/4 + φ/2)), with φ/2 in radians written as lat·π/360.
        /// </summary>
        static double Y(double lat) { return R * Math.Log(Math.Tan(Math.PI / 4 + lat * Math.PI / 360)); }
        /// <summary>
        /// At zoom 12 a tile spans 2πR/4096 ≈ 9783.9 m, and the view width at distance 20 is 2·tan
        /// 30°·20 ≈ 23.09 units. A tile is therefore 23.09/3.8 ≈ 6.08 units, and one unit is about
        /// 1610 m.
        /// </summary>
        static double MetersPerUnit(double zoom) { return 2 * Math.PI * R / Math.Pow(2, zoom) / (Math.Tan(Math.PI / 6) * 2 * 20 / 3.8); }
        static Vector3 Offset(double lat, double lon, double lat0, double lon0, double zoom)
        {
            double mpu = MetersPerUnit(zoom);
            // East maps to x, north to z, and y stays 0 on the ground.
            return new Vector3((float)((X(lon) - X(lon0)) / mpu), 0, (float)((Y(lat) - Y(lat0)) / mpu));
        }

        [Fact]
        public void MapPlacesItsPointsByWebMercatorAndFliesToTheCityAtItsZoom()
        {
            var scene = Run("Map");
            MapMaster map = MapControlScript.Instance.Map;
            // The map flies to its zoom over several frames, so the test waits until it reaches
            // 12.
            Assert.True(Front.Until(scene, () => map.Zoom == 12f), "zoom " + map.Zoom);
            Assert.Equal(55.7558, map.CenterWGS84.Latitude, 6);
            Assert.Equal(37.6173, map.CenterWGS84.Longitude, 6);

            var kremlin = View<MapPlacerControlScript>(scene, "kremlin").transform;
            // Placed points are moved under "[Markers]"; "nowhere" is not moved there.
            Assert.Equal("[Markers]", kremlin.parent.name);
            Near(Offset(55.7520, 37.6175, 55.7558, 37.6173, 12), kremlin.localPosition);
            Near(Vector3.one * 0.5f, kremlin.localScale);
            Near(Offset(55.7890, 37.6790, 55.7558, 37.6173, 12), View<MapPlacerControlScript>(scene, "sokolniki").transform.localPosition);
            Assert.NotEqual("[Markers]", View<MapPlacerControlScript>(scene, "nowhere").transform.parent.name);

            // The tile under the centre at level 12, placed with its south-west corner relative to the centre.
            int tx = (int)Math.Floor((37.6173 + 180) / 360 * 4096), ty = (int)Math.Floor((Math.PI * R - Y(55.7558)) / (2 * Math.PI * R / 4096));
            var tile = Find(scene, "t: 12: " + tx + " " + ty);
            Assert.NotNull(tile);
            double tileMeters = 2 * Math.PI * R / 4096;
            // The tile's south-west corner is tx tiles east of −πR and ty + 1 tiles south of πR;
            // the centre's Mercator position is subtracted and the result converted to map units.
            Near(new Vector3((float)((tx * tileMeters - Math.PI * R - X(37.6173)) / MetersPerUnit(12)), 0, (float)((Math.PI * R - (ty + 1) * tileMeters - Y(55.7558)) / MetersPerUnit(12))), tile.localPosition);
            // A tile's scale is its width in units, about 6.08 at this zoom.
            Assert.Equal((float)(tileMeters / MetersPerUnit(12)), tile.localScale.x, 3);
        }

        [Theory]
        [InlineData(85.0511287798, 180, 20037508.343, 20037508.343)]
        [InlineData(55.7558, 37.6173, 4187538.68, 7509955.14)]
        [InlineData(-33.8688, 151.2093, 16832542.28, -4011198.65)]
        public void GeoHelperProjectsWgs84ToWebMercatorAndBack(double lat, double lon, double x, double y)
        {
            // 85.0511287798° at 180° is the corner of the square Mercator world, where both
            // coordinates reach πR ≈ 20037508.34 m.
            MercatorCoord m = new GeoCoord(lat, lon).ToMercator();
            Assert.Equal(x, m.X, 1);
            Assert.Equal(y, m.Y, 1);
            // Converting back must return the original degrees to nine places.
            GeoCoord back = GeoHelper.ToWGS84(m);
            Assert.Equal(lat, back.Latitude, 9);
            Assert.Equal(lon, back.Longitude, 9);
        }

        [Fact]
        public void PlacerCentresItsBodyAndStacksItsTitleBelowIt()
        {
            var scene = Run("MapPlacer");
            var hospital = View<MapPlacerControlScript>(scene, "hospital");
            // The ring sits at the placer's world position.
            Near(hospital.transform.position, Find(scene, "Ring").position);
            var title = View<MapTitleControlScript>(scene, "hospitalTitle").transform;
            // The 4-deep title ends where the ring (z -2..2) starts.
            Near(new Vector3(-2, 0, -6), title.localPosition);
            // A placer that cannot be placed is not moved under "[Markers]".
            Assert.NotEqual("[Markers]", View<MapPlacerControlScript>(scene, "broken").transform.parent.name);

            // An overlapping neighbour: this title moves above the body.
            hospital.IntersectionFound(View<MapPlacerControlScript>(scene, "clinic"));
            Near(new Vector3(-2, 0, 2), title.localPosition);
        }

        [Fact]
        public void PlacerKeepsItsColourRangesWhenABoundIsNoInteger()
        {
            // The inline layout holds one placer whose prism has two colour ranges, 0..30 and
            // 30..60.
            var scene = Run("PlacerRanges", "<Response><Widget Name='PlacerRanges'><MapControl ID='map' Latitude='55.75' Longitude='37.6' ZoomLevel='13'>"
                + "<MapPlacerControl ID='lpu' Geo='55.76, 37.62' Width='4' Height='4' Depth='4'><PrismControl ID='prism'>"
                + "<RangeColorItems From='0' To='30' /><RangeColorItems From='30' To='60' /></PrismControl></MapPlacerControl></MapControl></Widget></Response>",
                before: () =>
                {
                    // The prism prefab is built in the before hook so it exists when the layout
                    // builds; its private type list maps the Hex type to the Root/Hex object.
                    var prism = Prefab("PrismControl", "Root/Hex:MeshRenderer", "Text:TextMesh", "Glow:MeshRenderer", "Highlight:MeshRenderer").GetComponent<PrismControlScript>();
                    typeof(PrismControlScript).GetField("PrismTypeObjects", BindingFlags.NonPublic | BindingFlags.Instance)
                        .SetValue(prism, new List<PrismTypeObject> { new PrismTypeObject { PrismType = PrismType.Hex, PrismObject = prism.transform.Find("Root/Hex").gameObject } });
                });
            // A fractional bound and an empty bound each leave both ranges unchanged.
            Command("setcolorrange", "ColorRange", "10.5,20");
            Command("setcolorrange", "ColorRange", "10,,20");
            Assert.Equal(new[] { 0f, 30f, 30f, 60f }, View<PrismControlScript>(scene, "prism").Element.RangeColorItems.SelectMany(r => new[] { r.From, r.To }));
        }

        [Fact]
        public void RingSplitsItsCircleByTheItemsShares()
        {
            var scene = Run("MapRing");
            var ring = View<MapRingControlScript>(scene, "shares");
            Assert.False(On(ring));  // the state's description hides it when Disabled
            // Setting the placer to Normal shows the ring.
            View<MapPlacerControlScript>(scene, "lpu").SetState(MapPointState.Normal);
            Assert.True(On(ring));

            var mesh = Find(scene, "Ring").GetComponent<MeshFilter>().sharedMesh;
            var colors = Find(scene, "Ring").GetComponent<Renderer>().sharedMaterials.Select(m => m.color).ToArray();
            // One submesh per item; colours[1] is the second item's colour.
            Assert.Equal(3, mesh.subMeshCount);
            Near(new Color(240 / 255f, 200 / 255f, 0), colors[1]);
            // Values 1, 1, 2: a quarter, a quarter and a half of the circle (angles turn from +x towards -z).
            var spans = new[] { new[] { 0f, 90f }, new[] { 90f, 180f }, new[] { 180f, 360f } };
            // Each submesh's off-centre vertices give its arc's angles. atan2(−z, x), plus 360.001
            // and taken modulo 360, falls in 0..360, and the last arc's vertex at 0° is counted as
            // 360°.
            for (int i = 0; i < 3; i++)
            {
                var angles = mesh.GetTriangles(i).Select(v => mesh.vertices[v]).Where(v => new Vector2(v.x, v.z).magnitude > 0.01f)
                    .Select(v => (Mathf.Atan2(-v.z, v.x) * Mathf.Rad2Deg + 360.001f) % 360f).Select(a => i == 2 && a < 1 ? a + 360 : a).ToList();
                Assert.InRange(angles.Min(), spans[i][0] - 0.1f, spans[i][0] + 0.1f);
                Assert.InRange(angles.Max(), spans[i][1] - 0.1f, spans[i][1] + 0.1f);
            }
            Assert.Equal(2.5f, mesh.vertices.Min(v => new Vector2(v.x, v.z).magnitude), 2);   // a quarter of the 10 x 10 footprint
        }

        [Fact]
        public void RingWithNoSharesYetSetsUpWithEmptyArcs()
        {
            // Both items are 0, so their shares sum to 0.
            var scene = Run("MapRing", "<Response><Widget Name='MapRing'><MapControl ID='map' Latitude='55.7558' Longitude='37.6173' ZoomLevel='13'><Transform Width='100%' Height='100%' />"
                + "<MapPlacerControl ID='lpu' Geo='55.7558, 37.6173' Width='10' Height='2' Depth='10'><MapRingControl ID='shares'>"
                + "<RoundBarItem Value='0'><ColorARGB A='255' R='0' G='200' B='0' /></RoundBarItem><RoundBarItem Value='0'><ColorARGB A='255' R='200' G='0' B='0' /></RoundBarItem>"
                + "</MapRingControl></MapPlacerControl></MapControl></Widget></Response>");
            var mesh = Find(scene, "Ring").GetComponent<MeshFilter>().sharedMesh;
            Assert.Equal(2, mesh.subMeshCount);
            // Even with a zero total, no vertex gets a NaN coordinate.
            Assert.DoesNotContain(mesh.vertices, v => float.IsNaN(v.x) || float.IsNaN(v.z));
        }

        [Fact]
        public void TitleFollowsItsStateDescriptionsAndValueRanges()
        {
            var scene = Run("MapTitle");
            Func<string, bool> shown = id => On(View<MapTitleControlScript>(scene, id));
            Assert.True(shown("title1"));
            Assert.False(shown("title2"));  // Selected hides it
            Assert.True(shown("title3"));   // 15 is in the visible range 10..100
            // 5 falls below the visible range 10..100, so the title hides.
            View<MapTitleControlScript>(scene, "title3").SetValue(5);
            Assert.False(shown("title3"));
        }

        [Fact]
        public void DistrictColoursItsPolygonAndBorderByStateAndByFact()
        {
            var scene = Run("MapDistrict");
            // Three frames let the polygons take their state colours.
            Frames(scene, 3);
            Near(new Color(0, 0, 0, 0.28627452f), Fill(scene, "p: Central"));    // Selected
            Near(new Color(0.4f, 0.49803922f, 0.58431375f), Fill(scene, "b: Central"));
            // The selected district's border is drawn one queue above a normal one, 2002 against
            // 2001.
            Assert.Equal(2002, Mat(Find(scene, "b: Central")).renderQueue);
            Near(new Color(0, 0, 0, 0.5803922f), Fill(scene, "p: North"));       // Normal
            Assert.Equal(2001, Mat(Find(scene, "b: North")).renderQueue);
            // A map item whose district is not in the dump gets no Locatable.
            Assert.Null(MapControlScript.Instance.GetMapItem("zelao").Locatable);  // no such district in the dump

            Command("level");   // the facts' zone colours; the first fact (queue) is the current one
            Near(new Color(1, 0, 0, 0.6f), Fill(scene, "p: Central"));
            Near(new Color(0, 0, 1, 0.6f), Fill(scene, "p: North"));
            // Switching to the provision fact recolours Central by that fact's zone.
            Command("fact", "MapFact", "provision");
            Near(new Color(0, 1, 0, 0.6f), Fill(scene, "p: Central"));
            // "level" sent again returns to the state colours.
            Command("level");
            Near(new Color(0, 0, 0, 0.28627452f), Fill(scene, "p: Central"));
        }

        [Fact]
        public void SmartDistrictColoursByValueRangeInParameterMode()
        {
            var scene = Run("SmartMapDistrict");
            // 40 frames let the colour changes finish.
            Frames(scene, 40);
            Near(new Color(0, 0, 0, 73 / 255f), Fill(scene, "p: Central"));
            Near(new Color(0, 0, 0, 148 / 255f), Fill(scene, "p: North"));
            Command("level");
            Frames(scene, 40);
            Near(new Color(1, 1, 0), Fill(scene, "p: Central"));          // 42 is in 30..60
            Near(new Color(0, 0, 0, 0), Fill(scene, "p: North"));          // 250 is in no range: its zone colour (no fact: 0)
            // 75 falls in the 60..100 range, which is drawn red.
            Command("setValue", "Value", "75");
            Frames(scene, 40);
            Near(new Color(1, 0, 0), Fill(scene, "p: Central"));
            // 150 falls in no range.
            Command("setValue", "Value", "150");
            Frames(scene, 40);
            Near(new Color(1, 1, 0, 0.6f), Fill(scene, "p: Central"));     // in no range: the queue fact's zone 2

            // A bound that is no integer leaves every range as it was.
            Command("setcolorrange", "ColorRange", "10,,20");
            // The three ranges 0..30, 30..60 and 60..100 are as the layout gave them.
            Assert.Equal(new[] { 0f, 30f, 30f, 60f, 60f, 100f }, View<SmartMapDistrictControlScript>(scene, "caoDistrict").Element.RangeColorItem.SelectMany(r => new[] { r.From, r.To }));
        }

        [Fact]
        public void LinesJoinMarkersAndFollowFactTagAndLpu()
        {
            var scene = Run("MapLine");
            Frames(scene, 2);
            // Line renderer names are sorted, so the order does not depend on the order of
            // creation.
            Func<string[]> lines = () => scene.Root.GetComponentsInChildren<LineRenderer>().Select(l => l.name).OrderBy(n => n).ToArray();
            Assert.Equal(new[] { "Line a - b", "Line a - c" }, lines());
            var ab = Find(scene, "Line a - b").GetComponent<LineRenderer>();
            // Lines run 0.14 of the zoom-13 scale above the ground, from one marker's x and z to
            // the other's.
            float height = 0.14f * MapControlScript.Instance.Map.GetScaleForZoom(13);
            Vector3 a = View<MapPlacerControlScript>(scene, "a").transform.localPosition, b = View<MapPlacerControlScript>(scene, "b").transform.localPosition;
            Near(new Vector3(a.x, height, a.z), ab.GetPosition(0));
            Near(new Vector3(b.x, height, b.z), ab.GetPosition(1));

            // With the near fact and "b" as the chosen point, only the line from b remains, and it
            // is drawn red.
            Command("fact", "MapFact", "near");
            Command("setLpu", "LpuID", "b");
            Frames(scene, 2);
            Assert.Equal(new[] { "Line b - c" }, lines());
            Near(Color.red, Mat(Find(scene, "Line b - c")).color);
            // Back on the queue fact, the tram tag keeps only the line a - c.
            Command("fact", "MapFact", "queue");
            Command("selectTag", "Tag", "tram");
            Frames(scene, 2);
            Assert.Equal(new[] { "Line a - c" }, lines());
        }

        [Fact]
        public void LinesRedrawnWhileTheLineControlIsHiddenStayHidden()
        {
            var scene = Run("MapLine");
            Frames(scene, 2);
            var routes = View<MapLineControlScript>(scene, "routes");
            // The control is hidden, then a tag change makes it redraw its lines.
            routes.Command(Cmd("hide"));
            routes.Command(Cmd("selectTag", "Tag", "tram"));
            Frames(scene, 2);
            // The redrawn line stays hidden along with its control.
            Assert.False(On(Find(scene, "Line a - c")));
        }

        [Fact]
        public void MinimapFitsItsBoxAndFramesTheMainMapsView()
        {
            var scene = Run("Minimap");
            Frames(scene, 3);
            var minimap = View<MinimapControlScript>(scene, "minimap");
            var map = minimap.GetComponent<MapMaster>();
            // The minimap's camera draws into the lower right quarter of the screen.
            Assert.Equal(new Rect(0.75f, 0, 0.25f, 0.25f), map.Camera.rect);
            // Zoom that fits 55.55..55.95 north and 37.3..37.9 east: log2 of four world widths
            // over each span, with the east span scaled by the camera's aspect. The smaller of the
            // two zooms fits both spans.
            double zoomY = Math.Log(2 * Math.PI * R * 4 / (Y(55.95) - Y(55.55)), 2), zoomX = Math.Log(2 * Math.PI * R * 4 * map.Camera.aspect / (X(37.9) - X(37.3)), 2);
            Assert.Equal((float)Math.Min(zoomX, zoomY), map.Zoom, 3);

            // The frame: the main map's four ground corners, west/east edges along z, north/south along x.
            var edges = map.BordersRoot.GetComponentsInChildren<MeshFilter>().Select(f => f.transform).ToArray();
            // The frame is four edge meshes under BordersRoot.
            Assert.Equal(4, edges.Length);
            MapMaster main = MapControlScript.Instance.Map;
            // The main map's ground width between intersections 1 and 2, converted to metres.
            double width = main.UnitsToMeters(main.Intersections[2].x - main.Intersections[1].x);
            // Edge 1 spans that width in minimap units, measured as its scale times its mesh's x
            // size.
            Assert.Equal(map.MetersToUnits(width), edges[1].localScale.x * edges[1].GetComponent<MeshFilter>().sharedMesh.bounds.size.x, 2);
            // Edge 0's mesh runs along z, and its scale is above 1.
            Assert.True(edges[0].GetComponent<MeshFilter>().sharedMesh.bounds.size.z > 0.9f && edges[0].localScale.x > 1);
        }

        [Fact]
        public void BarFeedsItsSevenShaderSlotsAndHidesWithoutItems()
        {
            var scene = Run("MapBar");
            var bar1 = View<MapBarControlScript>(scene, "bar1");
            var material = Mat(bar1.transform.Find("mBar"));
            // Seven amount slots: the three items' shares 0.5, 0.3 and 0.2, then zeros.
            Near(new Color(0, 200 / 255f, 0), material.GetColor("_Color0"));
            Assert.Equal(new[] { 0.5f, 0.3f, 0.2f, 0, 0, 0, 0 }, Enumerable.Range(0, 7).Select(i => material.GetFloat("_Amount" + i)));
            // The collider takes the bar's footprint.
            Near(new Vector3(4, 1, 1), bar1.GetComponent<BoxCollider>().size);
            var bar2 = View<MapBarControlScript>(scene, "bar2");
            Assert.False(On(bar2.transform.Find("mBar")));   // no items
            Assert.False(On(bar2));                            // Disabled hides it
        }

        /// <summary>Set up again, a bar that lost its items hides and shows again once they are back.</summary>
        [Fact]
        public void BarSetUpAgainWithItemsShowsAgain()
        {
            var scene = Run("MapBar");
            var bar1 = View<MapBarControlScript>(scene, "bar1");
            var items = bar1.Element.ColorBarItems;
            // Setting up again runs Init, Config and the parent's InvalidateChildren, then one
            // frame.
            Action again = () => { bar1.Init(bar1.Element); bar1.Config(); bar1.Parent.InvalidateChildren(); scene.Frame(); };
            // With no items the bar hides; once the items are restored it shows again.
            bar1.Element.ColorBarItems = new List<ColorBarItem>();
            again();
            Assert.False(On(bar1.transform.Find("mBar")));
            bar1.Element.ColorBarItems = items;
            again();
            Assert.True(On(bar1.transform.Find("mBar")));
        }

        [Fact]
        public void RoundBarFeedsFiveSlotsAndShowsByState()
        {
            var scene = Run("MapRoundBar");
            var material = Mat(Find(scene, "RoundBar"));
            // These five slots take the raw values 10, 5 and 1, not shares.
            Assert.Equal(new[] { 10f, 5, 1, 0, 0 }, Enumerable.Range(0, 5).Select(i => material.GetFloat("_Amount" + i)));
            Near(new Color(240 / 255f, 200 / 255f, 0), material.GetColor("_Color1"));
            Assert.True(On(View<MapRoundBarControlScript>(scene, "round1")));
            Assert.True(On(View<MapRoundBarControlScript>(scene, "round2")));   // hidden by default, shown when Disabled
            // Setting lpu2 to Normal hides round2 again.
            View<MapPlacerControlScript>(scene, "lpu2").SetState(MapPointState.Normal);
            Assert.False(On(View<MapRoundBarControlScript>(scene, "round2")));
        }

        [Fact]
        public void SectoredRingMarkerScalesItsModelToTheFootprint()
        {
            var scene = Run("MapSectoredRingMarker");
            var rings = View<MapSectoredRingMarkerControlScript>(scene, "marker1").transform.GetChild(0);
            // The model sits at (3, 0, 2) and is scaled to 60 × 40 × 10.
            Near(new Vector3(3, 0, 2), rings.localPosition);
            Near(new Vector3(60, 40, 10), rings.localScale);
            // marker2 is hidden.
            Assert.False(On(View<MapSectoredRingMarkerControlScript>(scene, "marker2")));
        }

        [Fact]
        public void IconCircleSpreadsItsIconsRoundTheCircle()
        {
            var scene = Run("MapIconCircle");
            var circle = View<MapIconCircleControlScript>(scene, "icons1");
            // The icons are the children of mRoot, in item order.
            var icons = circle.transform.Find("mRoot").Cast<Transform>().ToArray();
            Assert.Equal(new[] { "doctor", "nurse", "bed", "car" }, icons.Select(i => Mat(i).mainTexture.name));
            // Four icons a quarter turn apart on a unit circle, turning from +x towards −z.
            Near(new Vector3(1, 0, 0), icons[0].localPosition);
            Near(new Vector3(0, 0, -1), icons[1].localPosition);
            Near(new Vector3(-1, 0, 0), icons[2].localPosition);
            Assert.Equal("12", icons[0].GetComponentInChildren<TextMesh>().text);
            Assert.False(On(icons[2].Find("Label")));   // no text
            circle.SetArrangeMethod(MapArrangeMethod.Top);                // half a circle from -90°: 60° apart
            // With four icons over 180°, their angles about y are −90, −30, 30 and 90 degrees.
            Near(Quaternion.Euler(0, -30, 0) * Vector3.right, icons[1].localPosition);
            Near(Quaternion.Euler(0, 90, 0) * Vector3.right, icons[3].localPosition);
        }

        [Fact]
        public void StateMovesBetweenAreasAndBackResettingToDefaults()
        {
            var scene = Run("MapState");
            // Only events raised from here on are collected.
            var raised = Raised(scene);
            var state = View<MapStateControlScript>(scene, "state");
            Func<string, bool> title = id => On(View<MapTitleControlScript>(scene, id));
            Frames(scene, 3);
            // The state starts on its top area.
            Assert.Equal("moscow", state.CurrentMapArea.ID);
            Near(new Color(0, 0, 0, 0.5803922f), Fill(scene, "p: Central"));   // Active: not selected colours

            // A district click goes down to the area its select handler names, raising the event once the camera is there.
            ((IMapPolygon)MapControlScript.Instance.GetMapItem("cao").Locatable).Clicked(null);
            Assert.Equal("cao", state.CurrentMapArea.ID);
            Near(new Color(0, 0, 0, 0.28627452f), Fill(scene, "p: Central"));
            Near(new Color(0, 0, 0, 0.5803922f), Fill(scene, "p: North"));      // NotSelected: not selected colours
            // North takes the not-selected border colour on queue 2001.
            Near(new Color(0.26666668f, 0.3254902f, 0.3882353f), Fill(scene, "b: North"));
            Assert.Equal(2001, Mat(Find(scene, "b: North")).renderQueue);
            Assert.True(title("lpu1Title") && title("lpu2Title"));
            // Input comes back on once the camera arrives, and only then is the event list
            // checked.
            Assert.True(Front.Until(scene, () => InputMaster.Instance.InputEnabled));
            Assert.Equal(new[] { "districtChosen" }, raised);
            MapMaster map = MapControlScript.Instance.Map;
            // The map centres on the midpoint of the two points' Mercator positions, to the metre.
            Assert.Equal((X(37.6175) + X(37.6400)) / 2, map.CenterMercator.X, 0);
            Assert.Equal((Y(55.7520) + Y(55.7650)) / 2, map.CenterMercator.Y, 0);

            // "back" returns to the top area.
            Command("back");
            Assert.Equal("moscow", state.CurrentMapArea.ID);
            Assert.False(title("lpu1Title") || title("lpu2Title"));   // the points left behind take their Level1 defaults
            // flies to fit the active district (the Central polygon's box)
            Assert.True(Front.Until(scene, () => Math.Abs(map.CenterMercator.Y - (Y(55.74) + Y(55.77)) / 2) < 1 && Math.Abs(map.CenterMercator.X - X(37.62)) < 1));
        }

        [Fact]
        public void SmartItemShowsItsFactValueRangeAndShareBar()
        {
            var scene = Run("SmartMapItem");
            Frames(scene, 40);
            var item = View<SmartMapItemControlScript>(scene, "lpu101");
            // GetTargetGameObject gives the object that holds the item's parts.
            var target = item.GetTargetGameObject().transform;
            // Parameter state: title, the first fact's text and share bar, yellow for 45.
            Assert.True(On(target.Find("gTitle")));
            Assert.Equal("12 doctors", target.Find("gFigure").GetComponent<TextMesh>().text);
            // The share bar pieces are the cloned bars, with x scales 0.5, 0.3, 0.1, 0.1 and 0 in
            // order.
            Assert.Equal(new[] { 0.5f, 0.3f, 0.1f, 0.1f, 0f }, target.Find("gPlanka").Cast<Transform>().Where(t => t.name == "bar(Clone)").Select(t => (float)Math.Round(t.localScale.x, 3)));
            Assert.True(On(target.Find("SixSideMesh")) && !On(target.Find("FourSideMesh")));
            // 45 falls in the yellow range, drawn on the six-sided mesh.
            Near(new Color(1, 1, 0), Mat(target.Find("SixSideMesh")).color);

            var other = View<SmartMapItemControlScript>(scene, "lpu102").GetTargetGameObject().transform;
            Assert.False(On(other.Find("gTitle")) || On(other.Find("gPlanka")));   // Selected
            Near(Color.red, Mat(other.Find("FourSideMesh")).color);                   // 80
            Assert.True(On(other.Find("Selection")));                                                  // highlighted

            // Selecting 101 and deselecting 102 move the selection highlight from one item to the
            // other.
            Command("select", "LpuID", "101");
            Command("deselect", "LpuID", "102");
            Frames(scene, 40);
            Assert.True(On(target.Find("Selection")));
            Assert.False(On(other.Find("Selection")));
            // The queue fact changes the figure text and hides the share bar.
            Command("fact", "MapFact", "queue");
            Assert.Equal("7 days", target.Find("gFigure").GetComponent<TextMesh>().text);
            Assert.False(On(target.Find("gPlanka")));

            // A bound that is no integer leaves every range as it was.
            var ranges = item.Element.RangeColorItem.SelectMany(r => new[] { r.From, r.To }).ToArray();
            // An empty middle entry is not an integer bound.
            Command("setcolorrange", "ColorRange", "10,,20");
            Assert.Equal(ranges, item.Element.RangeColorItem.SelectMany(r => new[] { r.From, r.To }));
        }

        [Fact]
        public void BuildingShowsItsHouseAndPlateByTypeAndTitle()
        {
            var scene = Run("Building");
            // The building's model is the view's first child.
            var tower = View<BuildingControlScript>(scene, "tower").transform.GetChild(0);
            Assert.True(On(tower.Find("BigHouse")) && !On(tower.Find("SmallHouse")));
            Assert.False(On(tower.Find("BigPlate")));
            var big = Mat(tower.Find("BigHouse"));
            Assert.Equal("medical_house_big", big.mainTexture.name);
            Near(Color.white, big.color);
            // The bar's _UVSlice vector.
            Assert.Equal(new Vector4(0.75f, 1, 1, 1), Mat(tower.Find("Bar")).GetVector("_UVSlice"));

            var house = View<BuildingControlScript>(scene, "house");
            var small = house.transform.GetChild(0);
            // The house shows the small house with the big plate.
            Assert.True(On(small.Find("SmallHouse")) && On(small.Find("BigPlate")) && !On(small.Find("SmallPlate")));
            Assert.Equal("medical_house_deselect", Mat(small.Find("SmallHouse")).mainTexture.name);
        }

        [Fact]
        public void BuildingTextTitlesItsHouseAndColoursItBySelection()
        {
            var scene = Run("BuildingText");
            var selected = View<BuildingTextControlScript>(scene, "selected");
            Assert.Equal("Polyclinic 5", selected.GetComponentInChildren<TextMesh>().text);
            // Setting Selected gives the house the house_colour texture; setting Highlighted gives
            // it house_light.
            selected.Selected = true;
            var house = Mat(selected.transform.GetChild(0).Find("HouseCenter"));
            Assert.Equal("house_colour", house.mainTexture.name);
            var lit = View<BuildingTextControlScript>(scene, "lit");
            lit.Highlighted = true;
            Assert.Equal("house_light", Mat(lit.transform.GetChild(0).Find("HouseCenter")).mainTexture.name);
        }

        [Fact]
        public void BuildingTextSetUpAgainKeepsOneHouseAndNoClickHandlersOfTheOldOne()
        {
            var scene = Run("BuildingText");
            var selected = View<BuildingTextControlScript>(scene, "selected");
            // InputMaster's private click handler dictionary; its count must be the same after
            // setting up again, so no handler of the old house is left.
            var handlers = (System.Collections.IDictionary)typeof(InputMaster).GetField("mPointClickHndl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(InputMaster.Instance);
            int count = handlers.Count;
            selected.Init(selected.Element);
            selected.Config();
            selected.Parent.InvalidateChildren();
            Frames(scene, 2);
            // Only one HouseCenter remains, inactive ones included.
            var houses = selected.GetComponentsInChildren<Transform>(true).Where(t => t.name == "HouseCenter").ToList();
            Assert.Single(houses);
            Assert.Equal(count, handlers.Count);
            var raised = Raised(scene);
            // Clicking the remaining house raises buildingChosen once.
            Click(scene, houses[0].GetComponent<Collider>());
            Assert.Equal(new[] { "buildingChosen" }, raised);
        }

        [Fact]
        public void TransportFillsItsSchemeAndSelectsByCommand()
        {
            var scene = Run("Transport");
            Frames(scene, 2);
            var transport = View<TransportControlScript>(scene, "transport");
            // Returns the text of the first TextMesh under a path below Root.
            Func<string, string> text = path => transport.transform.Find("Root/" + path).GetComponentInChildren<TextMesh>().text;
            Assert.Equal("118", text("FlowFromStartToResearch/EndText"));
            Assert.Equal("Other CKDL\nlaboratory", text("OtherCKD/Caption"));
            Assert.False(transport.FlowFromOtherLpuToResearch.activeSelf);   // Exists="false"
            // Green shares at both ends of each segment: 90/100 and 60/80; none at the finished end (0 of 0).
            Func<GameObject, int, float> slice = (go, i) => Mat(go.transform).GetFloat("_UVSlice" + i);
            Assert.Equal(0.9f, slice(transport.Segment1, 0), 4);
            Assert.Equal(0.75f, slice(transport.Segment1, 1), 4);
            Assert.Equal(0.75f, slice(transport.SelfArrow, 1), 4);

            // Selecting a flow and then a building leaves both highlighted; deselect with no ID
            // clears the highlight.
            transport.Command(Cmd("select", "ID", "toResearch"));
            transport.Command(Cmd("select", "ID", "OtherLpu"));
            Assert.True(On(transport.FlowFromStartToResearch.transform.Find("SelectViewer")));
            Assert.True(On(transport.OtherLpu.transform.Find("SelectViewer")));
            transport.Command(Cmd("deselect"));
            Assert.False(On(transport.OtherLpu.transform.Find("SelectViewer")));
        }

        [Fact]
        public void TransportRenderedToTextureSetUpAgainKeepsOnePictureAndItsClickHandler()
        {
            // The stored Transport layout is read and RenderToTexture is switched on by replacing
            // its ID attribute text.
            string xml = System.IO.File.ReadAllText(System.IO.Path.Combine(Front.Data, "StreamingAssets", "Tests", "Transport.xml"))
                .Replace("ID=\"transport\"", "ID=\"transport\" RenderToTexture=\"true\"");
            var scene = Run("Transport", xml);
            var transport = View<TransportControlScript>(scene, "transport");
            // Pictures are the NineRects directly under the view.
            Func<NineRect[]> pictures = () => transport.GetComponentsInChildren<NineRect>(true).Where(r => r.transform.parent == transport.transform).ToArray();
            var first = Assert.Single(pictures()).GetComponent<Collider>();
            // When rendered to a texture, the scheme's Root is hidden.
            Assert.False(On(transport.Root));

            transport.Init(transport.Element);
            transport.Config();
            transport.Parent.InvalidateChildren();
            Frames(scene, 2);
            // After setting up again, a new picture with a new collider replaces the first, and
            // the first collider's handler is gone from InputMaster.
            Assert.NotSame(first, Assert.Single(pictures()).GetComponent<Collider>());
            var clicks = (System.Collections.IDictionary)typeof(InputMaster).GetField("mPointClickHndl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(InputMaster.Instance);
            Assert.False(clicks.Contains(first));
        }

        [Fact]
        public void MapButtonTogglesRaisingTheEventOfTheStateItLeaves()
        {
            var scene = Run("MapButton");
            var raised = Raised(scene);
            // NineRect's private skin state.
            FieldInfo state = typeof(NineRect).GetField("mState", BindingFlags.NonPublic | BindingFlags.Instance);
            Func<string, NineButton> button = id => View<MapButtonControlScript>(scene, id).GetComponentInChildren<NineButton>();
            Assert.Equal(SkinState.SelectedNormal, state.GetValue(button("districts")));
            Assert.Equal(SkinState.Disabled, state.GetValue(button("off")));
            // The button sized 320 by 81 on a 120 by 40 model is scaled by 320/120 and 81/40.
            Near(new Vector3(320f / 120, 81f / 40, 1), button("sized").transform.localScale);

            // districts is clicked twice and off once: each districts click raises the event of
            // the state it leaves, and the disabled off raises nothing.
            foreach (var id in new[] { "districts", "districts", "off" }) Click(scene, button(id).GetComponent<Collider>());
            Assert.Equal(new[] { "showClinics", "showDistricts" }, raised);
            // Once enabled, off raises "never".
            View<MapButtonControlScript>(scene, "off").Command(Cmd("enable"));
            Click(scene, button("off").GetComponent<Collider>());
            Assert.Equal("never", raised.Last());
        }

        [Fact]
        public void RouteLoopsTheCameraThroughItsPointsOnePerTimeOffset()
        {
            string route = "";
            // Each row holds latitude, longitude, zoom, angle and azimuth, and every point lasts
            // one second.
            var points = new[] { new[] { 55.75, 37.60, 11, 90, 0 }, new[] { 55.78, 37.65, 12, 60, 45 }, new[] { 55.73, 37.66, 13, 45, 90 } };
            foreach (var p in points)
                route += string.Format(System.Globalization.CultureInfo.InvariantCulture, "<Route Latitude='{0}' Longitude='{1}' ZoomLevel='{2}' Angle='{3}' Azimuth='{4}' TimeOffset='1' />", p[0], p[1], p[2], p[3], p[4]);
            // DeltaTime "1" makes each frame one second long, so each frame ends an interval.
            var scene = Run("Route", "<Response><Widget Name='Route'><MapControl ID='map' Latitude='55.75' Longitude='37.6' ZoomLevel='12'>" + route + "</MapControl></Widget></Response>", "1");
            MapMaster map = MapControlScript.Instance.Map;
            scene.Frame();
            // The point the map stands on after the first frame, found by its latitude.
            int k = Enumerable.Range(0, 3).Single(i => Math.Abs(map.CenterWGS84.Latitude - points[i][0]) < 1e-6);
            // Four frames cover the three points and wrap back to the first, with k advancing
            // modulo 3.
            for (int n = 0; n < 4; n++, k = (k + 1) % 3)
            {
                // Each one-second frame ends an interval exactly on its end point, with that point's zoom and angles.
                Assert.Equal(points[k][0], map.CenterWGS84.Latitude, 6);
                Assert.Equal(points[k][1], map.CenterWGS84.Longitude, 6);
                Assert.Equal(points[k][2], map.Zoom, 4);
                Assert.Equal(points[k][3], map.CameraAngle, 3);
                Assert.Equal(points[k][4], map.CameraAzimuth, 3);
                scene.Frame();
            }
        }

        [Fact]
        public void MapItemRegistersItsFirstMapItemChildAndPolygonsFillAndTakeClicksButNotInHoles()
        {
            var scene = Run("MapItem");
            // Each district view is registered under the ID of its first map item child.
            Assert.Same(View<MapDistrictControlScript>(scene, "caoDistrict"), MapControlScript.Instance.GetMapItem("cao"));
            Assert.Same(View<MapDistrictControlScript>(scene, "saoDistrict"), MapControlScript.Instance.GetMapItem("sao"));
            MapMaster map = MapControlScript.Instance.Map;
            // A U (concave) around a square hole in its base, in degrees near the map's centre.
            Func<double, double, GeoCoord> at = (north, east) => new GeoCoord(55.75 + north * 0.01, 37.60 + east * 0.01);
            // Eight corners: a 3 × 1 base with two arms 2 high, leaving a 1 × 2 notch between
            // them; the hole lies inside the base.
            var u = new List<GeoCoord> { at(0, 0), at(0, 3), at(3, 3), at(3, 2), at(1, 2), at(1, 1), at(3, 1), at(3, 0) };
            var hole = new List<GeoCoord> { at(0.2, 1.2), at(0.2, 1.8), at(0.8, 1.8), at(0.8, 1.2) };
            var desc = new PolygonDescription { Name = "U", Contours = new List<List<GeoCoord>> { u, hole } };
            // A point inside the hole marks which contour is the hole.
            desc.Holes.Add(at(0.5, 1.5));
            var manager = new PolygonManager(map);
            // Adding the description builds the polygon object "p: U" on the map.
            var polygon = manager.Add(desc);
            var clicks = new List<string>();
            polygon.Clicked = p => clicks.Add("U");

            var mesh = Find(scene, "p: U").GetComponent<MeshFilter>().sharedMesh;
            Assert.Equal(6 * 3, mesh.triangles.Length);   // an 8-gon in 6 triangles; the hole's ring is not filled
            float area = 0;
            for (int i = 0; i < mesh.triangles.Length; i += 3)
            {
                Vector3 a = mesh.vertices[mesh.triangles[i]], b = mesh.vertices[mesh.triangles[i + 1]], c = mesh.vertices[mesh.triangles[i + 2]];
                // The xz cross product is negative for a triangle that runs clockwise seen from
                // above; half of it is added to the area.
                float cross = (b.x - a.x) * (c.z - a.z) - (c.x - a.x) * (b.z - a.z);
                Assert.True(cross < 0, "triangles face up (clockwise seen from above)");
                area -= cross / 2;
            }
            // 3 x 3 cells minus the 1 x 2 notch, in units of the larger side (the north-south one in Mercator meters).
            double w = X(37.63) - X(37.60), h = Y(55.78) - Y(55.75);
            // 3 × 3 cells less the 1 × 2 notch leave 7 cells of (w/3)(h/3), divided by h².
            Assert.Equal((float)(7 * (w / 3) * (h / 3) / (h * h)), area, 4);

            // A point given in cells is turned into Mercator metres from the map centre, then into
            // units, then into world space through the map's transform.
            Func<double, double, Vector3> world = (north, east) => map.transform.TransformPoint(new Vector3(
                map.MetersToUnits(X(37.60 + east * 0.01) - map.CenterMercator.X), 0, map.MetersToUnits(Y(55.75 + north * 0.01) - map.CenterMercator.Y)));
            manager.ProcessClick(world(2, 0.5));   // left arm
            manager.ProcessClick(world(2, 1.5));   // the notch
            manager.ProcessClick(world(0.5, 1.5)); // the hole
            manager.ProcessClick(world(0.5, 2.5)); // the base
            // Only the left arm and the base are hit, not the notch or the hole.
            Assert.Equal(new[] { "U", "U" }, clicks);
        }

        [Fact]
        public void ColumnLaunchesAProjectileThatRaisesItsColumn()
        {
            var scene = Run("ScreenSaverMapColumn");
            Func<string, Transform> root = id => View<ScreenSaverMapColumnControlScript>(scene, id).GetTargetGameObject().transform;
            // lpu1's column is placed on the map.
            Assert.Equal("[Markers]", root("lpu1Column").parent.name);
            Assert.NotEqual("[Markers]", root("lpu3Column").parent.name);   // no Geo
            GUI.Click("Launch");   // the debug button: four colours, values 1..4
            scene.Frame();
            // Exactly one column got a material from the launch.
            var column = new[] { "lpu1Column", "lpu2Column", "lpu3Column" }.Select(root).Single(r => Mat(r.Find("mColumnRoot/mColumn")) != null);
            Near(Color.yellow, Mat(column.Find("mProjectile")).GetColor("_TintColor"));   // the first value's colour
            Assert.True(On(column.Find("mProjectile")));
            // At the default delta time, 70 frames are about 1.17 seconds.
            Frames(scene, 70);   // the projectile lands after a second: the column rises, the explosion shows
            Assert.True(On(column.Find("mColumnRoot")) && On(column.Find("mExplosion")));
            // After 300 more frames, five seconds, the column and the projectile are hidden again.
            Frames(scene, 300);
            Assert.False(On(column.Find("mColumnRoot")) || On(column.Find("mProjectile")));
        }

        [Fact]
        public void BrainReplaysTheServersSecondsIntoColumnsRingAndCounters()
        {
            // The brain replays the seconds after its start as they come: the data is ahead of its start (a few seconds).
            string data = System.IO.Path.Combine(Front.Folder, "server", "widgets", "ScreenSaverBrainDataControl.xml");
            // Written in the before hook, so the server file is in place before the first frame.
            Action write = () =>
            {
                // Timestamps start ten seconds from now and are one second apart.
                DateTime t = DateTime.Now.AddSeconds(10);
                Func<int, string> at = n => t.AddSeconds(n).ToString("yyyy-MM-dd HH:mm:ss");
                System.IO.File.WriteAllText(data, "<Response><Widget Name='ScreenSaverBrainDataControl'><ScreenSaverBrainData>"
                    + "<LpuData ID='lpu1' TimeStamp='" + at(0) + "' ctoCount='3' internetCount='2' infomatCount='1' untappedCount='4' />"
                    + "<LpuData ID='lpu2' TimeStamp='" + at(1) + "' ctoCount='1' internetCount='0' infomatCount='0' untappedCount='0' />"
                    + "<CityData TimeStamp='" + at(1) + "' ctoCount='10' internetCount='20' infomatCount='5' untappedCount='7' /></ScreenSaverBrainData></Widget></Response>");
            };
            try
            {
                var scene = Run("ScreenSaverBrain", before: write);
                var counters = new List<string>();
                // Each scene event is kept as its name and the value of its first parameter.
                scene.Scene.Event += (sender, e) => counters.Add(e.Name + "=" + e.Params[0].Value);
                Func<string, Material> column = id => Mat(View<ScreenSaverMapColumnControlScript>(scene, id).GetTargetGameObject().transform.Find("mColumnRoot/mColumn"));
                // Waits until lpu2's one-second entry has been replayed into its column.
                Assert.True(Front.Until(scene, () => column("lpu2Column") != null && column("lpu2Column").GetFloat("_Amount0") == 1), "lpu2's second not replayed");
                // lpu1's four counts land in attribute order: cto, internet, infomat, untapped.
                Assert.Equal(new[] { 3f, 2, 1, 4 }, Enumerable.Range(0, 4).Select(i => column("lpu1Column").GetFloat("_Amount" + i)));
                var ring = Mat(View<FlatRingDiagramControlScript>(scene, "channels"));
                // The ring takes the city counts.
                Assert.Equal(new[] { 10f, 20, 5, 7 }, Enumerable.Range(0, 4).Select(i => ring.GetFloat("_Amount" + i)));
                Near(Color.blue, ring.GetColor("_Color2"));   // the brain's channel colours
                // One event per channel and a total: 10 + 20 + 5 + 7 = 42.
                Assert.Equal(new[] { "cto=10", "internet=20", "infomat=5", "untapped=7", "total=42" }, counters);
            }
            finally { System.IO.File.Delete(data); }
        }

        [Fact]
        public void RingDiagramBuildsItsAnnulusAndFeedsTheSectors()
        {
            var scene = Run("FlatRingDiagram");
            var ring = View<FlatRingDiagramControlScript>(scene, "shares");
            var mesh = ring.GetComponent<MeshFilter>().sharedMesh;
            Assert.Equal(37 * 2, mesh.vertexCount);   // 36 segments of 10° and the closing pair
            // The annulus has an outer radius of 100 and an inner radius of 40.
            Assert.Equal(100f, mesh.vertices.Max(v => v.magnitude), 3);
            Assert.Equal(40f, mesh.vertices.Min(v => v.magnitude), 3);
            // The shares 0.5, 0.3 and 0.2 fill the first three of five slots.
            Assert.Equal(new[] { 0.5f, 0.3f, 0.2f, 0, 0 }, Enumerable.Range(0, 5).Select(i => Mat(ring).GetFloat("_Amount" + i)));
            Near(new Color(240 / 255f, 200 / 255f, 0), Mat(ring).GetColor("_Color1"));
        }
    }
}
