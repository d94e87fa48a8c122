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
    /// The darts-area views that build themselves from code (the clinic drums, the inquisition info panel, the
    /// containers of the darts graph and the chess board) on their layouts of 010's StreamingAssets/Tests, run
    /// through the host and SceneScript (screen 1600 x 900 x 10); then the rules the prefab-built views rest on.
    /// </summary>
    [Collection("Front")]
    public class DartsTests
    {
        static T View<T>(ScenePlayer scene, string id) where T : ElementView
        {
            return scene.Root.GetComponentsInChildren<T>(true).Single(v => v.Element is Control && ((Control)v.Element).ID == id);
        }

        static void Near(Vector3 expected, Vector3 actual) { Assert.True((expected - actual).magnitude < 0.01f, expected + " != " + actual); }

        static List<string> Raised(ScenePlayer scene)
        {
            var names = new List<string>();
            scene.Scene.Event += (sender, e) => names.Add(e.Name);
            return names;
        }

        static Command Cmd(string name, params string[] keyValues)
        {
            var command = new Command { Name = name, Params = new List<Param>() };
            for (int i = 0; i < keyValues.Length; i += 2) command.Params.Add(new Param { Key = keyValues[i], Value = keyValues[i + 1] });
            return command;
        }

        /// <summary>A press and a release on the middle of the collider.</summary>
        static void Click(ScenePlayer scene, Component target)
        {
            var collider = target.GetComponent<Collider>();
            scene.Frame();
            InputDriver.SetMousePosition(scene.Camera.WorldToScreenPoint(collider.bounds.center));
            InputDriver.SetMouseButton(0, true);
            scene.Frame();
            InputDriver.SetMouseButton(0, false);
            scene.Frame();
            scene.Frame();
        }

        /// <summary>Frames for the given seconds of game time (the drums and counters animate).</summary>
        static void Play(ScenePlayer scene, float seconds)
        {
            float end = Time.time + seconds;
            Assert.True(scene.RunUntil(() => Time.time >= end, 1000));
        }

        [Fact]
        public void Baraban_DialsPrefixAndDigitsAndRaisesTheMatchingClinic()
        {
            var scene = Front.Run("Baraban");
            var events = Raised(scene);
            var drums = View<BarabanControlScript>(scene, "drums");
            Transform root = drums.transform.GetChild(0);
            var caption = root.GetChild(0).GetComponent<NineRect>();
            var submit = root.GetChild(2).GetComponent<NineButton>();
            Transform[] items = Enumerable.Range(3, 4).Select(i => root.GetChild(i)).ToArray();
            Func<string[]> dial = () => items.Select(t => t.GetComponentsInChildren<NineRect>().Last().Text).ToArray();
            Func<int, NineButton> up = i => items[i].GetComponentsInChildren<NineButton>()[0];
            Func<int, NineButton> down = i => items[i].GetComponentsInChildren<NineButton>()[1];

            // 640 x 360 x 10; the drums stand at x 29, 114, 170, 226 and hang 41 below the top, 8 more on a wide
            // screen (16:9 is one); depth scaled to 10/5.
            Near(new Vector3(1, 1, 2), root.localScale);
            Assert.Equal(new[] { 29f, 114f, 170f, 226f }, items.Select(t => t.localPosition.x));
            Assert.All(items, t => Assert.Equal(360 - 41 - 8, t.localPosition.y, 3));
            Assert.Equal(10, caption.TextSize);
            Play(scene, 1);
            Assert.Equal("Choose your clinic", caption.Text);
            Assert.Equal("Get a ticket", submit.Text);
            // GP 000 is no clinic: the ticket button is off.
            Assert.Equal(new[] { "GP", "0", "0", "0" }, dial());
            Assert.False(submit.IsEnabled);

            Click(scene, up(3));
            Play(scene, 1);
            Assert.Equal(new[] { "GP", "0", "0", "1" }, dial());
            Assert.True(submit.IsEnabled);
            Click(scene, submit);
            Assert.Equal(new[] { "gp1" }, events);

            // The prefix wraps down from the first to the last; a number that does not parse dials as 000; digits
            // wrap on their own (0 down gives 9, no borrow).
            Click(scene, down(0));
            Click(scene, down(3));
            Play(scene, 1);
            Assert.Equal(new[] { "CH", "0", "0", "0" }, dial());
            Click(scene, submit);
            Click(scene, down(2));
            Play(scene, 1);
            Assert.Equal(new[] { "CH", "0", "9", "0" }, dial());
            Assert.False(submit.IsEnabled);
            Click(scene, submit);
            Assert.Equal(new[] { "gp1", "chZero" }, events);

            // Switched off: the inactive caption, no ticket and no dialling; a value that is no bool changes nothing;
            // resetlevel dials GP 000 again.
            drums.Command(Cmd("setactive", "active", "no"));
            Assert.True(up(1).IsEnabled);
            drums.Command(Cmd("setactive", "active", "false"));
            Assert.Equal("Choice closed", caption.Text);
            Assert.False(up(1).IsEnabled);
            drums.Command(Cmd("resetlevel"));
            Play(scene, 1);
            Assert.Equal(new[] { "GP", "0", "0", "0" }, dial());
        }

        /// <summary>Laid out inactive, the drums offer no ticket even where the first dial (first prefix, 000) is a
        /// clinic; switched on, they do.</summary>
        [Fact]
        public void Baraban_InactiveFromTheLayoutOffersNoTicketUntilSwitchedOn()
        {
            var scene = Front.Run("BarabanOff", "<Response><Widget Name='BarabanOff'><BarabanControl ID='drums' Caption='Open' InactiveCaption='Closed' " +
                "Submit='Go' Active='false' SetActiveKey='on'><BarabanPrefixes><BarabanPrefix Name='GP' /></BarabanPrefixes><BarabanLookups>" +
                "<BarabanLookup Prefix='GP' Number='000'><Event Name='gp0' /></BarabanLookup></BarabanLookups></BarabanControl></Widget></Response>");
            var events = Raised(scene);
            var drums = View<BarabanControlScript>(scene, "drums");
            Play(scene, 1);
            var submit = drums.transform.GetChild(0).GetChild(2).GetComponent<NineButton>();
            Assert.Equal("Closed", drums.transform.GetChild(0).GetChild(0).GetComponent<NineRect>().Text);
            Assert.False(submit.IsEnabled);
            Click(scene, submit);
            drums.Command(Cmd("setactive", "on", "true"));
            Assert.True(submit.IsEnabled);
            Click(scene, submit);
            Assert.Equal(new[] { "gp0" }, events);
        }

        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(o);
        }

        [Fact]
        public void InquisitionInfo_ShowsTheFirstClinicsCountsAndRaisesTheOtherColoursOnAClick()
        {
            var scene = Front.Run("InquisitionInfo");
            var events = Raised(scene);
            var info = View<InquisitionInfoControlScript>(scene, "info");
            Func<string, string> text = f => Field<NineRect>(info, f).Text;
            Func<string, string[]> counts = kind => new[] { "Red", "Yellow", "Green", "Gray" }.Select(c => text("m" + c + kind + "Text")).ToArray();
            Func<string, bool[]> lit = kind => new[] { "Red", "Yellow", "Green", "Gray" }
                .Select(c => Field<NineRect>(info, "m" + c + kind).GetComponent<Renderer>().material.color == Color.white).ToArray();

            // 400 x 450: the 200 x 300 panel is scaled by min(400/200, 450/300) and hangs from the top.
            Transform root = info.transform.GetChild(0);
            Near(new Vector3(0, 450, 0), root.localPosition);
            Near(new Vector3(1.5f, 1.5f, 1.5f), root.localScale);
            Play(scene, 1);
            Assert.Equal(new[] { "Clinic No. 7", "Doctors:", "42", "Active:", "30", "Regions:", "12" },
                new[] { "mLpuNameText", "mDocTitle", "mDocCount", "mActiveDocTitle", "mActiveDocCount", "mRegionTitle", "mRegionCount" }.Select(text));
            // The active doctors by colour (row 1) on the circles, the regions (row 2) on the squares; a missing colour is 0.
            Assert.Equal(new[] { "5", "7", "15", "3" }, counts("Circle"));
            Assert.Equal(new[] { "1", "0", "11", "0" }, counts("Square"));
            Assert.Equal(new[] { true, true, true, true }, lit("Circle"));

            // With every colour on, a click keeps only its own: the events of all the other cells that have one.
            Click(scene, Field<NineRect>(info, "mRedCircle"));
            Assert.Equal(new[] { "docYellow", "docGreen", "regionRed", "regionGreen" }, events);
            // The answer toggles colours by name.
            info.Command(Cmd("toggledoctor", "Color", "Yellow"));
            info.Command(Cmd("togglesector", "Color", "Green"));
            Assert.Equal(new[] { true, false, true, true }, lit("Circle"));
            Assert.Equal(new[] { true, true, false, true }, lit("Square"));

            // Another clinic: its one row renames the first title only, the counts run to its values (0 where it
            // has no row), and every colour is on again; an unknown clinic changes nothing.
            info.Command(Cmd("select", "LpuID", "lpu9"));
            info.Command(Cmd("select", "LpuID", "none"));
            Play(scene, 1);
            Assert.Equal(new[] { "Clinic No. 9", "Staff:", "20", "Active:", "0", "0" },
                new[] { "mLpuNameText", "mDocTitle", "mDocCount", "mActiveDocTitle", "mActiveDocCount", "mRegionCount" }.Select(text));
            Assert.Equal(new[] { "0", "0", "0", "0" }, counts("Circle"));
            Assert.Equal(new[] { true, true, true, true }, lit("Square"));
            // A pond row deselects: every colour off.
            info.Command(Cmd("select", "LpuID", "lpu9", "PondRowID", "r1"));
            Assert.All(lit("Circle").Concat(lit("Square")), Assert.False);
        }

        /// <summary>The darts graph and the chess board's back, rows and columns add nothing to the base view: they hold
        /// their children in their own box.</summary>
        [Theory]
        [InlineData("DartsGraph")]
        [InlineData("ChessBack")]
        [InlineData("ChessRow")]
        [InlineData("ChessColumn")]
        public void Containers_LayTheirChildrenOutInTheirBox(string name)
        {
            var scene = Front.Run(name);
            var box = View<ElementView>(scene, "box");
            Assert.Equal(name + "ControlScript", box.GetType().Name);
            Near(new Vector3(800, 360, 10), box.ActualSize);
            Near(new Vector3(400, 270, 0), box.transform.localPosition);
            // 80% x 25% of the box, at its right and top.
            var caption = View<TextControlScript>(scene, "caption");
            Assert.Same(box.transform, caption.transform.parent);
            Near(new Vector3(640, 90, 10), caption.ActualSize);
            Near(new Vector3(160, 270, 0), caption.transform.localPosition);
            Assert.Contains("\"" + name + " caption\"", scene.Hierarchy());
        }

        /// <summary>The inquisition's flag colours (FlagColor, cast to the entity colour) map to the demo colour of
        /// the same name; any other colour is gray.</summary>
        [Theory]
        [InlineData(evvoLin.Platform.Entity.Color.Green, DemoColor.Green)]
        [InlineData(evvoLin.Platform.Entity.Color.DarkGreen, DemoColor.DarkGreen)]
        [InlineData(evvoLin.Platform.Entity.Color.Red, DemoColor.Red)]
        [InlineData(evvoLin.Platform.Entity.Color.Yellow, DemoColor.Yellow)]
        [InlineData(evvoLin.Platform.Entity.Color.Orange, DemoColor.Orange)]
        [InlineData(evvoLin.Platform.Entity.Color.Blue, DemoColor.Gray)]
        public void Inquisition_FlagColoursGiveTheDemoColourOfTheirName(evvoLin.Platform.Entity.Color color, DemoColor expected)
        {
            Assert.Equal((int)expected, ZALNELIX.InquisitionMaster.GetColorId(color));
        }

        /// <summary>The dish graph's Y marks: every LineInterval up to Max less one interval (the top line is the
        /// frame); none when Max is below one interval.</summary>
        [Theory]
        [InlineData(100, 20, new[] { 20, 40, 60, 80 })]
        [InlineData(95, 20, new[] { 20, 40, 60, 80 })]
        [InlineData(10, 20, new int[0])]
        public void DishGraph_AxisYMarksStepByTheLineInterval(float max, int interval, int[] expected)
        {
            Assert.Equal(expected, new DishGraph { Max = max, LineInterval = interval }.GetAxisYIntervals());
        }

        /// <summary>LSD darts rings stack overlapping time sectors in levels, first fit in the given order; sectors
        /// that only touch (half-open [Start, End)) share a level.</summary>
        [Fact]
        public void LsdDarts_OverlappingSectorsGoToNewLevelsAndTouchingOnesShareOne()
        {
            Func<float, float, LsdTimeSectorItem> item = (start, end) => new LsdTimeSectorItem { Start = start, End = end };
            var items = new List<LsdTimeSectorItem> { item(0, 4), item(4, 6), item(2, 5), item(5, 8), item(1, 3) };
            var view = new GameObject("darts").AddComponent<LsdDartsControlScript>();
            var fill = typeof(LsdDartsControlScript).GetMethod("FillLevels", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            var levels = (List<List<LsdTimeSectorItem>>)fill.Invoke(view, new object[] { items });
            Assert.Equal(new[] { "0-4 4-6", "2-5 5-8", "1-3" }, levels.Select(l => string.Join(" ", l.Select(i => i.Start + "-" + i.End))));
        }
    }
}
