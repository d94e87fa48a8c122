using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using evvoLin.Platform.Common.LogProvider;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.BL;
using evvoLin.Platform.Mobile.BL.Settings;
using evvoLin.Platform.Mobile.Client;
using evvoLin.Platform.Mobile.Client.Services;
using evvoLin.Platform.Mobile.Dal;
using evvoLin.Platform.Mobile.Presentation;
using evvoLin.Platform.Mobile.Presentation.Builder;
using evvoLin.Platform.Mobile.Presentation.Loader;
using evvoLin.Platform.Updater;
using evvoLin.Platform.Updater.Updaters;
using TinyIoC;
using Xunit;
using Sql = evvoLin.Platform.Mobile.Dal.SQLite;

namespace evvoLin.Tests
{
    /// <summary>The host's part of SceneScript (010), which these tests play; it notes what the app asks of it.</summary>
    class FakeScene : ILog, IUrlEncoder, ISystemInfo, INavigations, IDispatcher, IElementViewProvider, IWindowMinimizer, IUpdaterApplication, ISceneView
    {
        /// <summary>
        /// Each request passed to Start, in order; the bootstrap test expects exactly one.
        /// </summary>
        public readonly List<Request> Started = new List<Request>();
        /// <summary>"error: ...", "exit", "minimize", "openurl: ...", "cleancache", in order.</summary>
        public readonly List<string> Calls = new List<string>();
        /// <summary>
        /// Note and Noted lock the list, as Boot does when clearing it, so an add and a search
        /// never overlap.
        /// </summary>
        private void Note(string call) { lock (Calls) Calls.Add(call); }
        /// <summary>
        /// Matching is by prefix, so a test can check the start of an error message without its
        /// variable tail.
        /// </summary>
        public bool Noted(string call) { lock (Calls) return Calls.Any(c => c.StartsWith(call)); }
        public void Info(string message) { }
        public void Warning(string message) { }
        public void Error(string message) { Note("error: " + message); }
        public string Encode(string url) { return Uri.EscapeDataString(url); }
        /// <summary>
        /// Fixed device values: 1 GiB of memory (1 &lt;&lt; 30 bytes) and a 16:9, 1920x1080 screen.
        /// </summary>
        public long SystemMemorySize { get { return 1L << 30; } }
        public string ScreenAspect { get { return "16:9"; } }
        public string DeviceID { get { return "device-1"; } }
        public string ScreenResolution { get { return "1920x1080"; } }
        public void Start(Request request) { Started.Add(request); }
        public void Exit() { Note("exit"); }
        /// <summary>
        /// Both run the action at once on the caller's thread, so anything dispatched has finished
        /// before the call returns and tests can assert straight after raising an event.
        /// </summary>
        public void Invoke(Action action) { action(); }
        public void InvokeAsync(Action action) { action(); }
        /// <summary>
        /// Every element gets a new FakeView, which is how tests find views under a scene's Root.
        /// </summary>
        public IElementView Create(IElement element) { return new FakeView(element); }
        public void CleanCache() { Note("cleancache"); }
        public void Minimize() { Note("minimize"); }
        public void OpenURL(string url) { Note("openurl: " + url); }
        public event LoadHandler Load;
        public event ElementViewHandler Event;
        public event System.EventHandler Refresh;
        public IElementView PlaceHolder { get { return null; } }
        public bool Loaded { set { } }
        public bool Refreshed { set { } }
        public bool FirstLoad { set { } }
        public bool Progress { set { } }
        public bool Transfer { set { } }
        public void Lock(string messsage) { }
        public void Unlock() { }
        /// <summary>
        /// True once something has subscribed to both Load and Event, which resolving a
        /// ScenePresenter over this scene is checked to do.
        /// </summary>
        public bool Hooked { get { return Load != null && Event != null; } }
    }

    /// <summary>A drawn element (010's *ControlScript): keeps its children and the commands and animations it is sent.</summary>
    class FakeView : IControlView
    {
        private readonly List<IElementView> children = new List<IElementView>();
        public readonly List<Command> Commands = new List<Command>();
        public readonly List<Animate> Animations = new List<Animate>();
        public FakeView(IElement element) { Element = element; }
        public IElement Element { get; private set; }
        public IElementView Parent { get; private set; }
        public IEnumerable<IElementView> Children { get { return children; } }
        /// <summary>
        /// The child is cast to FakeView to set its Parent, so only FakeViews can be added.
        /// </summary>
        public void Add(IElementView child) { children.Add(child); ((FakeView)child).Parent = this; }
        public void Delete(IElementView child) { children.Remove(child); }
        public void Config() { }
        public void InvalidateChildren() { }
        public bool Visibility { set { } }
        public void Command(Command command) { Commands.Add(command); }
        public void Animate(Animate animation) { Animations.Add(animation); }
    }

    /// <summary>
    /// The app as SceneScript.Start (010) wires it. Bootstrapper fills the process-wide container
    /// once, so Boot redoes that one-time registration: a fresh start of the app over the same
    /// database. Tests that resolve from the container call Boot first and join the "App"
    /// collection (run one at a time). ServerUrl points at the stand-in server serving
    /// {Folder}/server; LocalWidgetsPath is {Folder}/local.
    /// </summary>
    static class App
    {
        /// <summary>
        /// One FakeScene serves every boot, so Boot clears its Calls instead of replacing it.
        /// </summary>
        public static readonly FakeScene Scene = new FakeScene();
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "evvoLin-app-" + Guid.NewGuid().ToString("N"));
        public static readonly PlatformServer.StandInServer Server;
        /// <summary>
        /// Set by each Boot; Resolve reads from it, so it is only usable after a Boot.
        /// </summary>
        public static TinyIoCContainer Container { get; private set; }

        /// <summary>
        /// Runs once per process: the local and server folders (with widgets and datasources) exist
        /// before the server starts serving the server folder.
        /// </summary>
        static App()
        {
            Directory.CreateDirectory(Path.Combine(Folder, "local"));
            Directory.CreateDirectory(Path.Combine(Folder, "server", "widgets"));
            Directory.CreateDirectory(Path.Combine(Folder, "server", "datasources"));
            Server = new PlatformServer.StandInServer(Path.Combine(Folder, "server"));
            Server.Start();
        }

        /// <summary>database: the SQLite file, {Folder}/evvoLin-Platform-X.db3 unless given (a fresh install gets its own).</summary>
        public static TinyIoCContainer Boot(string database = null)
        {
            // Clearing Bootstrapper's private static initialized flag by reflection lets
            // Initialize register everything again on each Boot.
            typeof(Bootstrapper).GetField("initialized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            // Drops notes from earlier tests, so Noted only sees calls made since this boot.
            lock (Scene.Calls) Scene.Calls.Clear();
            // SceneScript.Start, in its order.
            var container = Bootstrapper.Initialize();
            DefaultParams.Register(container);
            container.Register<ISerializerSettings, SerializerSettings>().AsSingleton();
            container.Register<ISerializer, Serializer>().AsSingleton();
            container.Register<ILog>(Scene);
            container.Register<IUrlEncoder>(Scene);
            container.Register<IUpdaterApplication>(Scene);
            container.Register<ISystemInfo>(Scene);
            container.Register<IElementViewProvider>(Scene);
            container.Register<IWindowMinimizer>(Scene);
            container.Register<IUpdater, LinuxUpdater>().AsSingleton();
            var productInfo = new ProductInfo { OS = "linux", ProductCode = "X", CurrentVersion = DefaultParams.Version };
            container.Register<ProductInfo>(productInfo);
            container.Register<IProductInfo>(productInfo);
            // The context is registered as a ready instance, so every repository resolved from
            // this container shares one SQLite file.
            container.Register<IRepositoryContext>(new Sql.RepositoryContext(Scene, database ?? Path.Combine(Folder, "evvoLin-Platform-X.db3")));
            // The plain provider is registered under the name settings so that the unnamed
            // ISettingProvider can be a CachedSettingProvider wrapping it; resolving the named one
            // first is what hands the wrapper its inner provider.
            container.Register<ISettingProvider, SettingProvider>("settings").AsSingleton();
            container.Register<ISettingProvider>(new CachedSettingProvider(container.Resolve<ISettingProvider>("settings"), container.Resolve<ILog>()));
            container.Register<IDispatcher>(Scene);
            container.Register<INavigations>(Scene);
            var settings = container.Resolve<ISettings>();
            // The chained assignment turns all four loaders on.
            settings.CacheLoader = settings.DatabaseLoader = settings.FileLoader = settings.ServiceLoader = true;
            settings.ServerUrl = Server.BaseUrl;
            settings.LocalWidgetsPath = Path.Combine(Folder, "local");
            return Container = container;
        }

        public static T Resolve<T>() where T : class { return Container.Resolve<T>(); }

        /// <summary>Writes a test file under {Folder}: "local/a.xml", "server/widgets/a.xml", "server/datasources/a.json".</summary>
        public static void Write(string path, string text) { File.WriteAllText(Path.Combine(Folder, path), text); }
    }

    /// <summary>
    /// Tests inside one collection already run one after another; DisableParallelization also keeps
    /// this collection from running alongside others, since App's statics are shared by all of
    /// them.
    /// </summary>
    [CollectionDefinition("App", DisableParallelization = true)]
    public class AppCollection : ICollectionFixture<AppCollection.Cleanup>
    {
        /// <summary>After the collection's last test: stops the stand-in server and deletes App.Folder (the test runner ends without ProcessExit).</summary>
        public class Cleanup : IDisposable
        {
            public void Dispose()
            {
                App.Server.Stop();
                // A folder that cannot be deleted is left behind instead of failing the run.
                try { Directory.Delete(App.Folder, true); } catch (IOException) { }
            }
        }
    }
}
