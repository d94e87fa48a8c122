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
    /// The views of the rest of 010 that build themselves from code (the slider, the pond's info panel and legend) on their
    /// layouts of 010's StreamingAssets/Tests, run through the host and SceneScript (1600 x 900 x 10); then the rules
    /// the prefab-built pool, fence and sankey parts rest on.
    /// </summary>
    [Collection("Front")]
    public class RestTests
    {
        static T View<T>(ScenePlayer scene, string id) where T : ElementView
        {
            return scene.Root.GetComponentsInChildren<T>(true).Single(v => v.Element is Control && ((Control)v.Element).ID == id);
        }

        static void Near(float expected, float actual) { Assert.InRange(actual, expected - 0.05f, expected + 0.05f); }

        static List<Event> Raised(ScenePlayer scene)
        {
            var events = new List<Event>();
            scene.Scene.Event += (sender, e) => events.Add(e);
            return events;
        }

        static Command Cmd(string name, params string[] keyValues)
        {
            var command = new Command { Name = name, Params = new List<Param>() };
            for (int i = 0; i < keyValues.Length; i += 2) command.Params.Add(new Param { Key = keyValues[i], Value = keyValues[i + 1] });
            return command;
        }

        /// <summary>A press and a release on the middle of the collider.</summary>
        static void Click(ScenePlayer scene, Collider collider)
        {
            scene.Frame();
            InputDriver.SetMousePosition(scene.Camera.WorldToScreenPoint(collider.bounds.center));
            InputDriver.SetMouseButton(0, true);
            scene.Frame();
            InputDriver.SetMouseButton(0, false);
            scene.Frame();
            scene.Frame();
        }

        /// <summary>Frames for the given seconds of game time (the slider's strip and details animate).</summary>
        static void Play(ScenePlayer scene, float seconds)
        {
            float end = Time.time + seconds;
            Assert.True(scene.RunUntil(() => Time.time >= end, 1000));
        }

        // ---- slider ----

        /// <summary>The slider's parts: its tick marks (major then minor) and its cursors' values read back from x.</summary>
        sealed class Slider
        {
            public SliderController Control;
            public float Width;

            public Slider(SliderControlScript view)
            {
                Control = view.GetComponentInChildren<SliderController>();
                // art units: the 76-unit-high parts fill the view's height; the strip is the width less both caps
                Width = view.ActualSize.x / (view.ActualSize.y / 76f) - 27 - 57;
            }

            public NineRect[] Ticks
            {
                get { return Control.GetComponentsInChildren<NineRect>(true).Where(r => r.Size.Width == 7).ToArray(); }
            }

            public float[] Values
            {
                get { return Control.Cursors.Select(c => (float)Math.Round((c.transform.localPosition.x + 31) / Width * 100f, 1)).ToArray(); }
            }
        }

        [Fact]
        public void Slider_LaysTicksLabelsAndCursorsOutFromItsLayoutAndColoursTheRunsUpToEachCursor()
        {
            var scene = Front.Run("Slider");
            Play(scene, 0.6f);
            var age = new Slider(View<SliderControlScript>(scene, "age"));

            // 0..100 by 20 and by 10: 6 + 11 ticks, all shown once the strip has opened; the unit and the three nicks
            Assert.Equal(17, age.Ticks.Length);
            Assert.All(age.Ticks, t => Assert.True(t.IsVisible));
            Assert.Equal(new[] { "years", "0", "50", "100" }, age.Control.GetComponentsInChildren<TextMesh>().Where(t => t.name.StartsWith("2DText")).Select(t => t.text));
            Near(age.Width * 0.4f, age.Ticks[2].Position.x - age.Ticks[0].Position.x);
            Assert.Equal(new[] { 20f, 60f, 100f }, age.Values);
            Assert.Equal(new[] { true, true, false }, age.Control.Cursors.Select(c => c.gameObject.activeSelf));
            Near(-39, age.Control.Cursors[0].transform.localPosition.y);
            // each tick takes the colour of the cursor that ends its run: (..20] green, (20..60] yellow, (60..100] red
            var green = new Color(0, 200 / 255f, 0);
            var yellow = new Color(1, 200 / 255f, 0);
            var red = new Color(220 / 255f, 0, 0);
            Assert.Equal(new[] { green, green, yellow, yellow, red, red }, age.Ticks.Take(6).Select(t => t.Colour));
            // a cursor followed by another shows both colours, split; the collapsible one has its arrow
            Assert.Equal(3, age.Control.Cursors[0].GetComponentsInChildren<NineRect>().Length - 1);
            Assert.Equal(2, age.Control.GetComponentsInChildren<NineButton>().Length);

            // single colour, not collapsible (so shown open though the layout says collapsed)
            var single = new Slider(View<SliderControlScript>(scene, "single"));
            Assert.Equal(3 + 11, single.Ticks.Length);
            Assert.Equal(new[] { 50f, 100f }, single.Values);
            Assert.Single(single.Control.Cursors[0].GetComponentsInChildren<NineRect>().Skip(1));
            Assert.Single(single.Control.GetComponentsInChildren<NineButton>());
            Assert.All(single.Ticks, t => Assert.True(t.IsVisible));

            // a zero step is refused: the frame stands, without ticks or cursors
            var nostep = new Slider(View<SliderControlScript>(scene, "nostep"));
            Assert.Empty(nostep.Ticks);
            Assert.Empty(nostep.Control.Cursors);
        }

        [Fact]
        public void Slider_WithANegativeMinimum_LaysItsTicksAcrossTheWholeStrip()
        {
            string layout = System.IO.File.ReadAllText(System.IO.Path.Combine(Front.Data, "StreamingAssets", "Tests", "Slider.xml"));
            var scene = Front.Run("Slider", layout.Replace("ID=\"single\" MinValue=\"0\"", "ID=\"single\" MinValue=\"-10\""));
            Play(scene, 0.6f);
            var single = new Slider(View<SliderControlScript>(scene, "single"));
            // -10..10 by 5 and by 1: 5 + 21 ticks, the major ones from the strip's start to its end
            Assert.Equal(5 + 21, single.Ticks.Length);
            Near(single.Width, single.Ticks[4].Position.x - single.Ticks[0].Position.x);
        }

        [Fact]
        public void Slider_SetValuePushesTheNeighboursAStepAwayAndARelease_ReportsTheSnappedValues()
        {
            var scene = Front.Run("Slider");
            var events = Raised(scene);
            Play(scene, 0.6f);
            var view = View<SliderControlScript>(scene, "age");
            var age = new Slider(view);

            // 50 pushes the second cursor (60) to 70 and the last stays at 100; then 40 pulls the first back to 20
            view.Command(Cmd("setValue", "age", "50,40"));
            Assert.Equal(new[] { 20f, 40f, 100f }, age.Values);
            Assert.Equal(new[] { new Color(0, 200 / 255f, 0), new Color(0, 200 / 255f, 0), new Color(1, 200 / 255f, 0) },
                age.Ticks.Take(3).Select(t => t.Colour));

            // a value off the steps snaps to the nearest step
            view.Command(Cmd("setValue", "age", "27"));
            Assert.Equal(20f, age.Values[0]);

            // a press and release on a cursor reports all values under the slider's key
            Click(scene, age.Control.Cursors[1].GetComponentInChildren<Collider>());
            var changed = events.Last(e => e.Name == "ageChanged");
            Assert.Equal("20,40,100", changed.Params.Single(p => p.Key == "age").Value);
        }

        [Fact]
        public void Slider_TheRightCapAsksToCollapseAndCollapseShrinksTheStripUntilExpand()
        {
            var scene = Front.Run("Slider");
            var events = Raised(scene);
            Play(scene, 0.6f);
            var age = new Slider(View<SliderControlScript>(scene, "age"));
            var cap = age.Control.GetComponentsInChildren<NineButton>()[0];
            Near(27 + Mathf.Round(age.Width), cap.Position.x);

            Click(scene, cap.GetComponent<Collider>());
            Assert.Equal("ageCollapse", events.Last().Name);
            Near(27 + Mathf.Round(age.Width), cap.Position.x);

            View<SliderControlScript>(scene, "age").Command(Cmd("collapse"));
            Play(scene, 1f);
            Near(27, cap.Position.x);
            Assert.Equal(2, age.Ticks.Count(t => t.IsVisible));
            Near(-78, age.Control.Cursors[0].transform.localPosition.y);
            Click(scene, cap.GetComponent<Collider>());
            Assert.Equal("ageExpand", events.Last().Name);

            View<SliderControlScript>(scene, "age").Command(Cmd("expand"));
            Play(scene, 1f);
            Near(27 + Mathf.Round(age.Width), cap.Position.x);
            Near(-39, age.Control.Cursors[0].transform.localPosition.y);
        }

        // ---- pond info and legend ----

        static string[] Texts(PondInfoControlScript info)
        {
            Transform root = info.transform.Find("PondInfoRoot");
            return Enumerable.Range(0, root.childCount).Select(i => root.GetChild(i).GetComponent<NineRect>().Text).ToArray();
        }

        [Fact]
        public void PondInfo_ShowsTheRowTotalsOrTheDaysTicketsAndItsColumnAndLeavesNoNumbersWithoutData()
        {
            var scene = Front.Run("PondInfo");
            var info = View<PondInfoControlScript>(scene, "info");
            Transform root = info.transform.Find("PondInfoRoot");
            Func<int, NineRect> rect = i => root.GetChild(i).GetComponent<NineRect>();
            // 0 area, 1 a line, 2 title, 3 date, 4 "на", 5/7 period, 6/8 "с"/"по", 9 "free", 10 free, 11 "total", 12 total
            Assert.Equal(new[] { "", null, "Tickets to book", "", "", "", "", "", "", "free", "", "total", "" }, Texts(info).Take(13));

            // the row: its plan cells with tickets summed (20 + 10, 5 + 10 taken; the -1 day left out), the period
            info.Command(Cmd("show", "PondRowID", "r1"));
            var texts = Texts(info);
            Assert.Equal("Area No. 1", texts[0]);
            Assert.Equal(new[] { "02.03.2015", "с", "02.03.2015", "по" }, texts.Skip(5).Take(4));
            Assert.Equal(new[] { "15", "30" }, new[] { texts[10], texts[12] });
            // the column: 8.6 units always, then 118 for a full free share: half gives 67
            Assert.Equal(67, rect(13).CropRect.Value.Height);
            Near(130 + 67, rect(15).Position.y);
            Assert.Equal(Skinner.GetSkin("ZALNELIX_Pond_info_cap"), rect(16).Skin);

            // a day with every ticket taken: the dark cap, the date instead of the period
            info.Command(Cmd("show", "PondRowID", "r1", "PondDate", "2015-03-04"));
            texts = Texts(info);
            Assert.Equal(new[] { "04.03.2015", "на", "", "", "", "" }, texts.Skip(3).Take(6));
            Assert.Equal(new[] { "0", "10" }, new[] { texts[10], texts[12] });
            Assert.Equal(8, rect(13).CropRect.Value.Height);
            Assert.Equal(Skinner.GetSkin("ZALNELIX_Pond_info_darkcap"), rect(16).Skin);

            // the fact mode finds the day's fact cell (8 tickets, 2 taken)
            info.Command(Cmd("show", "PondRowID", "r1", "PondDate", "2015-03-02"));
            Assert.Equal(new[] { "15", "20" }, new[] { Texts(info)[10], Texts(info)[12] });
            info.Command(Cmd("fact", "PondFact", "viewMode"));
            Assert.Equal(new[] { "6", "8" }, new[] { Texts(info)[10], Texts(info)[12] });
            info.Command(Cmd("fact", "PondFact", "plan"));

            // no data: a day of -1 tickets, a row without data, a day without a cell: the numbers are blanked
            foreach (var show in new[] { Cmd("show", "PondRowID", "r1", "PondDate", "2015-03-03"), Cmd("show", "PondRowID", "r2"),
                Cmd("show", "PondRowID", "r1", "PondDate", "2015-03-09") })
            {
                info.Command(Cmd("show", "PondRowID", "r1"));
                info.Command(show);
                Assert.Equal(new[] { "", "" }, new[] { Texts(info)[10], Texts(info)[12] });
            }
        }

        [Fact]
        public void PondLegend_StacksATextAndAnIconAnItemIndentedByLevelScaledToItsSize()
        {
            var scene = Front.Run("PondLegend");
            var legend = View<PondLegendControlScript>(scene, "legend");
            Transform root = legend.transform.GetChild(0);
            var rects = root.GetComponentsInChildren<NineRect>().Where(r => r.transform.parent == root).ToArray();
            Assert.Equal(new[] { "Plan\nof the month", "Booked", "Free" }, rects.Where((r, i) => i % 2 == 0).Select(r => r.Text));
            Assert.Equal(new[] { 15f, 35f, 35f }, rects.Where((r, i) => i % 2 == 0).Select(r => r.Position.x));
            Assert.Equal(new[] { 40f, 108f, 161f }, rects.Where((r, i) => i % 2 == 0).Select(r => r.Position.y));
            Assert.Equal(new[] { 80, 35, 35 }, rects.Where((r, i) => i % 2 == 1).Select(r => r.Size.Height));
            Assert.Equal(new[] { 12f, 108f, 161f }, rects.Where((r, i) => i % 2 == 1).Select(r => r.Position.y));
            // laid out on 170 x 300, scaled evenly to fit the view and hung from its top
            float scale = Math.Min(legend.ActualSize.x / 170f, legend.ActualSize.y / 300f);
            Near(scale, root.localScale.x);
            Near(legend.ActualSize.y, root.localPosition.y);
        }
        // ---- rules of the prefab-built views ----

        /// <summary>The pool's clock ranges: moving one end past the other pushes it, keeping the minimum span within the bounds.</summary>
        [Fact]
        public void Pool_IntRangeKeepsItsMinimumSpanByPushingTheOtherEndWithinItsBounds()
        {
            var range = new Assets.Controls.PoolControl.Scripts.IntRange(2, 5) { MaxValue = 10, MinRange = 2 };
            Func<string> ends = () => range.From + ".." + range.To;
            range.From = 7;
            Assert.Equal("7..9", ends());
            range.To = 3;
            Assert.Equal("1..3", ends());
            range.From = 20;
            Assert.Equal("8..10", ends());
            range.To = -5;
            Assert.Equal("0..2", ends());
            Assert.True(range.Includes(0) && range.Includes(2) && range.Includes(1.5f));
            Assert.False(range.Includes(0, includeFrom: false) || range.Includes(2, includeTo: false) || range.Includes(3));
            Assert.True(range.Includes(new Assets.Controls.PoolControl.Scripts.IntRange(0, 2)));
            Assert.False(range.Includes(new Assets.Controls.PoolControl.Scripts.IntRange(1, 3)));
        }

        /// <summary>The fence graphs' Y axis: three to five round steps from 0 over the largest value; one tick when nothing is above 0.</summary>
        [Theory]
        [InlineData("12 37|5", "0 8 16 24 32 40")]
        [InlineData("0|-4", "1")]
        public void Fence_YAxisStepsRoundlyOverTheLargestValue(string points, string expected)
        {
            var data = points.Split('|').Select(p => new evvoLin.Platform.Entity.GraphPoint
                { Value = p.Split(' ').Select(v => new Value { Value1 = float.Parse(v) }).ToList() }).ToList();
            Assert.Equal(expected, string.Join(" ", FenceControlScript.YAxisHelper(data)));
        }

        /// <summary>Patrick's houses and figures: a pass hands out the clones of the last pass first and drops the ones left over.</summary>
        [Fact]
        public void Patrick_CloneHelperReusesTheLastPassesClonesAndDropsTheRest()
        {
            var scene = Front.Run("PondLegend");
            var parent = new GameObject("houses");
            var sample = new GameObject("house");
            sample.SetParent(parent);
            sample.SetActive(false);
            var clones = new CloneHelper(sample);
            Assert.Throws<Exception>(() => clones.GetNext());

            clones.Begin();
            var first = new[] { clones.GetNext(), clones.GetNext(), clones.GetNext() };
            clones.End();
            Assert.All(first, c => Assert.True(c.activeSelf && c.transform.parent == parent.transform));

            clones.Begin();
            Assert.Throws<Exception>(() => clones.Begin());
            Assert.Throws<Exception>(() => clones.DestroyAll());
            Assert.Same(first[0], clones.GetNext());
            clones.End();
            scene.Frame();
            Assert.Equal(2, parent.transform.childCount);

            clones.DestroyAll();
            scene.Frame();
            Assert.Equal(new[] { "house" }, Enumerable.Range(0, parent.transform.childCount).Select(i => parent.transform.GetChild(i).name));
        }

        /// <summary>The rastagun graph set again keeps one floor and one back, and both follow Move.</summary>
        [Fact]
        public void Rasta_GraphSetAgainKeepsOneFloorAndBackThatFollowMove()
        {
            var scene = Front.Run("PondLegend");
            var graph = new GameObject("graph").AddComponent<RastaGraph>();
            graph.ColumnCount = 4;
            graph.SetValues(new List<RastaGraph.GraphPoint>(), 0, 10);
            graph.SetValues(new List<RastaGraph.GraphPoint>(), 0, 10);
            graph.Move = -1;
            scene.Frame();
            Assert.Equal(2, graph.transform.childCount);
            Assert.All(Enumerable.Range(0, 2).Select(i => graph.transform.GetChild(i)), t => Near(1.5f, t.localPosition.x));
        }

        /// <summary>The organ's and rastagun's selection box: the slot of the selected column, clipped to the visible strip.</summary>
        [Theory]
        [InlineData(0, 3, 2)]      // slot 1 of width 2 spans 2..4
        [InlineData(-3, 0.5, 1)]   // scrolled left: 0..1 of it shows
        [InlineData(7, 9.5, 1)]    // scrolled right: up to the strip's end at 10
        [InlineData(-5, -1, 0)]    // scrolled out
        public void Organ_SelectionCoversItsSlotClippedToTheStrip(float move, float x, float width)
        {
            var selection = new GameObject("selection").AddComponent<OrganumSelection>();
            selection.Renderer = new List<Renderer>();
            selection.Curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
            selection.Duration = 1;
            selection.Init(2, 5, 10, 1);
            selection.Select(1);
            selection.Move = move;
            Near(x, selection.transform.localPosition.x);
            Near(width, selection.transform.localScale.x);
            Near(1, selection.transform.localScale.z);
        }
    }
}
