/*
 * Checks how the player starts. One test runs the built player as a separate process under mono,
 * with a layout name on its command line, then reads its standard output and looks for its
 * screenshot. The other tests start scenes in the test process through the Front helpers. They
 * read the printed hierarchy, the picker text that GUI last drew, and how an event travels from a
 * view to its handlers. Layout builds each layout's XML for those in-process runs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Front.Tests
{
    /// <summary>The program's start: the host (stubs/UnityHost) plays 010's scene; SceneScript starts the app.</summary>
    [Collection("Front")]
    public class StartTests
    {
        /// <summary>
        /// Builds a one-widget layout. widgetExtra is pasted in as raw markup ahead of a stack of
        /// two texts: line1 carries the given text and line2 is always "kept". For example,
        /// Layout("Alpha", "", "alpha text") yields a widget named Alpha whose line1 reads "alpha
        /// text".
        /// </summary>
        private static string Layout(string name, string widgetExtra, string text)
        {
            return "<Response><Widget Name=\"" + name + "\">" + widgetExtra
                + "<StackPanelControl ID=\"stack\"><TextControl ID=\"line1\" Text=\"" + text + "\" /><TextControl ID=\"line2\" Text=\"kept\" /></StackPanelControl>"
                + "</Widget></Response>";
        }

        [Fact]
        public void CommandLineRunsTheNamedLayoutSavesTheScreenshotAndQuits()
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZalnelixPlayer.exe");
            // The screenshot's path is two folders above Front.Data, under Screenshot. It is
            // deleted first so the File.Exists check at the end proves this run wrote it.
            string shot = Path.GetFullPath(Path.Combine(Front.Data, "..", "..", "Screenshot", "TextStack.png"));
            File.Delete(shot);
            var start = new ProcessStartInfo("mono", "\"" + exe + "\" TextStack") { UseShellExecute = false, RedirectStandardOutput = true };
            // Points the child's XDG data home into the test folder, so its per-user data lands
            // there.
            start.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(Front.Folder, "xdg");
            using (var process = Process.Start(start))
            {
                // The redirected output is read to its end before waiting; waiting first could
                // stall a child that fills the pipe. The wait then gets a 60 second limit.
                string output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000));
                Assert.Contains("(Application.Quit)", output);
                Assert.Contains("[x] Widget", output);
                Assert.Contains("\"First line\"", output);
            }
            Assert.True(File.Exists(shot));
        }

        [Fact]
        public void TestModeShowsTheLayoutsTexts()
        {
            string hierarchy = Front.Run("TextStack").Hierarchy();
            Assert.Contains("[x] Widget", hierarchy);
            foreach (string text in new[] { "ZALNELIX", "First line", "Second line" })
                Assert.Contains("\"" + text + "\"", hierarchy);
        }

        [Fact]
        public void TestPickerListsTheLayoutsAndRunsThePickedOne()
        {
            string data = Front.DataFolder();
            Front.AddLayout(data, "Alpha", Layout("Alpha", "", "alpha text"));
            Front.AddLayout(data, "Beta", Layout("Beta", "", "beta text"));
            var scene = Front.Start("DataPath=" + data);
            // Either layout may be the one shown first, so both are accepted; the test then clicks
            // the one not shown.
            Assert.True(Front.Until(scene, () => Front.Shown(scene, "Alpha") || Front.Shown(scene, "Beta")));
            Assert.Contains("show tests", GUI.LastDrawn);
            Assert.Contains("Alpha", GUI.LastDrawn);
            Assert.Contains("Beta", GUI.LastDrawn);
            string other = Front.Shown(scene, "Alpha") ? "Beta" : "Alpha";
            GUI.Click(other);
            Assert.True(Front.Until(scene, () => Front.Shown(scene, other)));
            // Layout wrote "beta text" or "alpha text", hence the lower-cased name.
            Assert.Contains("\"" + other.ToLowerInvariant() + " text\"", scene.Hierarchy());
        }

        [Fact]
        public void StartsOnTheStartInformer()
        {
            var scene = Front.Start("TestMode=false");
            Assert.True(Front.Until(scene, () => Front.Shown(scene, "main")), scene.Hierarchy());
            Assert.Contains("\"Start informer\"", scene.Hierarchy());
        }

        [Fact]
        public void AnEventRaisedByAViewReachesThePresentersHandlers()
        {
            // WidgetScript raises the widget's Event on setup; the widget's EventHandler sends "hide" to line1.
            var scene = Front.Run("Evented", Layout("Evented",
                "<EventHandler Name=\"Shown\"><Command ID=\"line1\" Name=\"hide\" /></EventHandler><Event Name=\"Shown\" />", "hidden"));
            // Each control's own line comes just above its text's line. "[ ]" marks an inactive
            // object and "[x]" an active one, so line1 must end up hidden while line2 stays shown.
            string[] lines = scene.Hierarchy().Split('\n');
            int hidden = Array.FindIndex(lines, l => l.Contains("\"hidden\""));
            int kept = Array.FindIndex(lines, l => l.Contains("\"kept\""));
            Assert.Contains("[ ] TextControl", lines[hidden - 1]);
            Assert.Contains("[x] TextControl", lines[kept - 1]);
        }
    }
}
