using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.Client;
using UnityEngine;
using UnityHost;
using Xunit;

namespace Front.Tests
{
    /// <summary>
    /// Plays 010's scene through the host (stubs/UnityHost ScenePlayer) and SceneScript, one scene after another in
    /// this process: tests that use it join the "Front" collection.
    ///   var scene = Front.Run("TextStack");            // 010's StreamingAssets/Tests/TextStack.xml, in test mode
    ///   var scene = Front.Run("Mine", "&lt;Response&gt;...");  // a layout given as text
    ///   scene.Hierarchy()  // "[x] Scene\n  [x] Main Camera\n  [x] Widget\n    ... \"text of a TextMesh\"\n..."
    ///   scene.Root / scene.Scene (SceneScript) / scene.Camera, scene.Frame(), scene.RunUntil(...), GUI.Click(...)
    /// Each run is a fresh start of the program: an empty scene (Player.Reset), the app's one-time container set-up
    /// and InputMaster redone, a new database, and ServerUrl/ProductCode at the stand-in server, which serves
    /// {Folder}/server/widgets/{name}.xml before the local layouts (the load chain asks the widget service first).
    /// </summary>
    public static class Front
    {
        /// <summary>The runs' files; in memory where it can be (a new SQLite database a run costs ~10x more on disk).</summary>
        public static readonly string Folder = Path.Combine(Directory.Exists("/dev/shm") ? "/dev/shm" : Path.GetTempPath(), "front-" + Guid.NewGuid().ToString("N"));
        /// <summary>010's data as built next to the tests: Data/StreamingAssets/{Tests,Widgets,skins.xml}.</summary>
        public static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
        public static readonly PlatformServer.StandInServer Server;
        public static readonly TimeSpan Timeout = TimeSpan.FromSeconds(30);
        static int runs;

        static Front()
        {
            Directory.CreateDirectory(Path.Combine(Folder, "server", "widgets"));
            Server = new PlatformServer.StandInServer(Path.Combine(Folder, "server"));
            Server.Start();
        }

        /// <summary>
        /// Runs the test layout <paramref name="name"/> in test mode (SceneScript.Start runs the first of the Tests
        /// folder, so the data folder of this run holds that one layout: 010's or <paramref name="xml"/>) and plays
        /// frames until its widget is built. Settings are the host's Key=Value ones (SceneScript's inspector fields).
        /// </summary>
        public static ScenePlayer Run(string name, string xml = null, params string[] settings)
        {
            string data = DataFolder();
            AddLayout(data, name, xml);
            ScenePlayer scene = Start(new[] { "DataPath=" + data }.Concat(settings).ToArray());
            Assert.True(Until(scene, () => Shown(scene, name)), "layout " + name + " not shown:\n" + scene.Hierarchy());
            return scene;
        }

        /// <summary>A new data folder (for the host's DataPath) with 010's skins.xml and an empty Tests folder.</summary>
        public static string DataFolder()
        {
            string data = Path.Combine(Folder, "run" + ++runs, "Data");
            Directory.CreateDirectory(Path.Combine(data, "StreamingAssets", "Tests"));
            File.Copy(Path.Combine(Data, "StreamingAssets", "skins.xml"), Path.Combine(data, "StreamingAssets", "skins.xml"));
            return data;
        }

        /// <summary>Puts the test layout <paramref name="name"/> (010's, or <paramref name="xml"/>) in the data folder's Tests.</summary>
        public static void AddLayout(string data, string name, string xml = null)
        {
            string file = Path.Combine(data, "StreamingAssets", "Tests", name + ".xml");
            if (xml == null) File.Copy(Path.Combine(Data, "StreamingAssets", "Tests", name + ".xml"), file);
            else File.WriteAllText(file, xml);
        }

        /// <summary>Resets the statics that a fresh process starts without: the app's one-time container set-up and InputMaster.</summary>
        public static void Fresh()
        {
            typeof(Bootstrapper).GetField("initialized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            typeof(InputMaster).GetProperty("Instance").SetValue(null, null);
        }

        /// <summary>A fresh start of the program with these host settings; Start has run once it returns.</summary>
        public static ScenePlayer Start(params string[] settings)
        {
            Fresh();
            string db = Path.Combine(Folder, "db");
            if (Directory.Exists(db)) Directory.Delete(db, true);
            var scene = new ScenePlayer(new[] { "DataPath=" + Data, "PersistentDataPath=" + db, "ServerUrl=" + Server.BaseUrl, "ProductCode=Z" }
                .Concat(settings).ToArray());
            scene.Load();
            scene.Frame();
            return scene;
        }

        /// <summary>Frames until done() holds or Timeout passes; false on the timeout.</summary>
        public static bool Until(ScenePlayer scene, Func<bool> done)
        {
            var clock = Stopwatch.StartNew();
            return scene.RunUntil(() => done() || clock.Elapsed > Timeout, int.MaxValue) && clock.Elapsed <= Timeout;
        }

        /// <summary>Whether the scene root shows the widget named <paramref name="name"/>.</summary>
        public static bool Shown(ScenePlayer scene, string name)
        {
            return scene.Root.GetComponentsInChildren<WidgetScript>(true)
                .Any(w => w.gameObject != scene.Root && w.Element != null && string.Equals(w.Element.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }

    [CollectionDefinition("Front", DisableParallelization = true)]
    public class FrontCollection : ICollectionFixture<FrontCollection.Cleanup>
    {
        /// <summary>After the collection's last test: stops the stand-in server and deletes Front.Folder.</summary>
        public class Cleanup : IDisposable
        {
            public void Dispose()
            {
                if (Front.Server == null) return;
                Front.Server.Stop();
                try { Directory.Delete(Front.Folder, true); } catch (IOException) { }
            }
        }
    }
}
