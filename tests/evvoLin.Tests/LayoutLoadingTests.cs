/*
 * Tests for the layout loading pipeline, built on the shared App test host. Each test writes
 * layout XML or data JSON under the app folder: local/ for file loading and server/ for the widget
 * service. It then loads through IRequestFacade and checks the deserialized Response, the memory
 * cache, the database repositories, or the log. SceneView drives a real ScenePresenter through
 * ISceneView events, so tests can observe event handlers, commands and prefetching on FakeView
 * trees. The constructor boots App before any Resolve call, and every test depends on that
 * container state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.BL;
using evvoLin.Platform.Mobile.Dal;
using evvoLin.Platform.Mobile.Presentation;
using evvoLin.Platform.Mobile.Presentation.Base;
using evvoLin.Platform.Mobile.Presentation.CommandQueue;
using evvoLin.Platform.Mobile.Presentation.Loader;
using evvoLin.Platform.Mobile.Presentation.RequestCache;
using TinyIoC;
using Xunit;
using EventHandler = System.EventHandler;

namespace evvoLin.Tests
{
    /// <summary>A scene (010 SceneScript's view part) with its own ScenePresenter: Open raises Load, Raise an element event.</summary>
    class SceneView : ISceneView
    {
        /// <summary>
        /// Signalled only by the Loaded setter. AndWait resets it first, so a signal from an
        /// earlier load cannot end a later wait.
        /// </summary>
        private readonly ManualResetEventSlim loaded = new ManualResetEventSlim();
        /// <summary>
        /// Placeholder handed to the presenter, which has no element of its own. Tests find the
        /// built widgets in Root.Children.
        /// </summary>
        public readonly FakeView Root = new FakeView(null);
        /// <summary>
        /// The named override binds the resolved presenter to this view instead of a container-made
        /// one. The returned presenter is discarded.
        /// </summary>
        public SceneView() { App.Container.Resolve<ScenePresenter>(new NamedParameterOverloads { { "view", this } }); }
        public event LoadHandler Load;
        public event ElementViewHandler Event;
        public event EventHandler Refresh;
        public IElementView PlaceHolder { get { return Root; } }
        /// <summary>
        /// Only true signals the wait. False does nothing, so a wait ends only when a build is
        /// reported complete.
        /// </summary>
        public bool Loaded { set { if (value) loaded.Set(); } }
        /// <summary>
        /// These setters and Lock/Unlock ignore their input. The tests observe only Loaded and the
        /// FakeView tree.
        /// </summary>
        public bool Refreshed { set { } }
        public bool FirstLoad { set { } }
        public bool Progress { set { } }
        public bool Transfer { set { } }
        public void Lock(string messsage) { }
        public void Unlock() { }
        /// <summary>Runs action and waits until the presenter has built what it loaded.</summary>
        public void AndWait(Action action) { loaded.Reset(); action(); Assert.True(loaded.Wait(20000)); }
        /// <summary>
        /// Blocks until the presenter reports Loaded for this request.
        /// </summary>
        public void Open(string name) { AndWait(() => Load(new Request { Name = name })); }
        /// <summary>
        /// Returns as soon as the handlers return. Callers wrap it in AndWait when the handler
        /// starts a load they must wait for.
        /// </summary>
        public void Raise(IElementView sender, string name, params Param[] args) { Event(sender, new Event { Name = name, Params = args.ToList() }); }
    }

    /// <summary>
    /// xUnit never runs tests in the same collection in parallel, which matters because App and its
    /// settings are shared.
    /// </summary>
    [Collection("App")]
    public class LayoutLoadingTests
    {
        private readonly ISerializer serializer;
        private readonly IRequestFacade facade;
        private readonly ISettings settings;

        /// <summary>
        /// xUnit makes a new instance for every test, so App.Boot runs before each test and the
        /// fields below come from the booted container.
        /// </summary>
        public LayoutLoadingTests()
        {
            App.Boot();
            serializer = App.Resolve<ISerializer>();
            facade = App.Resolve<IRequestFacade>();
            settings = App.Resolve<ISettings>();
        }

        /// <summary>
        /// Returns every LoaderResult of the request, including those for nested widgets, which
        /// carry their own Request.ID.
        /// </summary>
        private List<LoaderResult> Load(string name, params Param[] args) { return facade.GetResult(new Request { Name = name, Params = args.ToList() }); }
        /// <summary>
        /// Keeps only the result whose request has the asked name, so nested results are skipped.
        /// Single throws if none or several match. The Response itself may be null.
        /// </summary>
        private Response Loaded(string name, params Param[] args) { return Load(name, args).Single(c => c.Request.Name == name).Response; }
        private static Param P(string key, string value) { return new Param { Key = key, Value = value }; }
        /// <summary>
        /// For example, Layout("x", "&lt;A /&gt;") gives &lt;Response&gt;&lt;Widget Name="x"
        /// &gt;&lt;A /&gt;&lt;/Widget&gt;&lt;/Response&gt;; the attributes slot leaves a space
        /// before the closing bracket when empty.
        /// </summary>
        private static string Layout(string name, string body, string attributes = "") { return string.Format("<Response><Widget Name=\"{0}\" {1}>{2}</Widget></Response>", name, attributes, body); }
        /// <summary>
        /// Deserializes directly, so no load filter, cache or binding step runs on the result.
        /// </summary>
        private Widget Widget(string name, string body) { return serializer.Deserialize<Response>(Layout(name, body)).Widget[0]; }
        /// <summary>
        /// Throws unless the first widget holds exactly one item of type T.
        /// </summary>
        private static T Item<T>(Response response) { return response.Widget[0].Items.OfType<T>().Single(); }
        /// <summary>
        /// Asks the database repository rather than the memory cache, so it tells whether a result
        /// was persisted.
        /// </summary>
        private static bool Stored(string name, params Param[] args) { return App.Resolve<IWidgetRepository>().Get<Response>(new WidgetRequest { Name = name, Params = args.ToList() }) != null; }

        [Fact]
        public void FileLoadFilter_reads_the_layout_from_LocalWidgetsPath()
        {
            App.Write("local/fromfile.xml", Layout("fromfile", "<LabelControl ID=\"t\" Text=\"from file\" />"));
            // With file loading off, nothing else serves this name, so the response is null;
            // turning it on makes the same request read local/fromfile.xml.
            settings.FileLoader = false;
            Assert.Null(Loaded("fromfile"));
            settings.FileLoader = true;
            Assert.Equal("from file", Item<LabelControl>(Loaded("fromfile")).Text);
        }

        [Fact]
        public void WidgetServiceLoadFilter_posts_to_the_widget_service_and_keeps_its_token()
        {
            App.Write("server/widgets/served.xml", Layout("served", "<LabelControl ID=\"t\" Text=\"from server\" />"));
            // The token file stands for the token the fake server returns; the assertion expects
            // it copied into IUserContext.AuthToken.
            App.Write("server/token.txt", "token-7");
            try
            {
                Assert.Equal("from server", Item<LabelControl>(Loaded("served")).Text);
                Assert.Equal("token-7", App.Resolve<IUserContext>().AuthToken);
            }
            finally { File.Delete(Path.Combine(App.Folder, "server/token.txt")); }
        }

        [Fact]
        public void Lua_binding_puts_data_source_json_into_controls()
        {
            // Three rows, so in the bound layout #ds.rows is 3. With min declared as 2, the
            // condition 3 < 2 is false and the label named hidden is dropped.
            App.Write("server/datasources/sales.json", "{\"title\":\"Sales\",\"rows\":[{\"name\":\"a\",\"n\":1},{\"name\":\"b\",\"n\":2},{\"name\":\"c\",\"n\":3}]}");
            App.Write("local/tpl.xml", "<Response><Template Name=\"tpl\"><LabelControl ID=\"fromtpl\"><Bind Name=\"Text\" Value=\"{greeting}\" /></LabelControl></Template></Response>");
            App.Write("local/part.xml", Layout("part", "<LabelControl ID=\"frompart\" Text=\"part\" />"));
            // Lua runs on the client: .. joins strings, so the title binding gives "Sales" .. " "
            // .. "me" = "Sales me", and greeting becomes "Sales!" before the included template
            // binds it. The Collection repeats its label once per row, with ID taken from
            // row.name.
            App.Write("local/bound.xml", Layout("bound",
                "<DataSource Name=\"ds\" Code=\"sales\" /><Declare Name=\"min\" Value=\"{2}\" />" +
                "<SourceCode BindingSide=\"Client\"><Text>greeting = ds.title .. '!'</Text></SourceCode><Include Path=\"tpl\" BindingSide=\"Client\" /><Include Path=\"part\" BindingSide=\"Client\" />" +
                "<LabelControl ID=\"title\"><Bind Name=\"Text\" Value=\"{ds.title .. ' ' .. context.who}\" /></LabelControl>" +
                "<LabelControl><Collection Name=\"row\" List=\"{ds.rows}\" /><Bind Name=\"ID\" Value=\"{row.name}\" /></LabelControl>" +
                "<LabelControl ID=\"hidden\" Condition=\"{#ds.rows &lt; min}\" />"));
            // The who param reaches the bindings as context.who.
            var response = Loaded("bound", P("who", "me"));
            var labels = response.Widget[0].Items.OfType<LabelControl>().ToList();
            Assert.Equal("Sales me", labels.Single(c => c.ID == "title").Text);
            Assert.Equal("Sales!", labels.Single(c => c.ID == "fromtpl").Text);
            // The included part keeps its own widget, so its label sits inside a nested Widget
            // item, not in the top list.
            Assert.Equal("part", Item<Widget>(response).Items.OfType<LabelControl>().Single().Text);
            // Only the repeated labels have one-letter IDs, so this filter leaves exactly a, b and
            // c.
            Assert.Equal(new[] { "a", "b", "c" }, labels.Select(c => c.ID).Where(c => c.Length == 1).OrderBy(c => c));
            Assert.DoesNotContain(labels, c => c.ID == "hidden");
            Assert.Equal(BindingSideType.Client, response.Widget[0].BindingSide);
        }

        [Fact]
        public void WidgetControlFilter_loads_nested_widgets()
        {
            App.Write("local/outer.xml", Layout("outer", "<WidgetControl ID=\"slot\" Name=\"inner\"><Params><Param Key=\"k\" Value=\"v\" /></Params></WidgetControl>"));
            App.Write("local/inner.xml", Layout("inner", "<LabelControl ID=\"t\" Text=\"inner\" />"));
            // The nested result is found by the WidgetControl's ID, and its request carries the
            // Params written inside that control.
            var nested = Load("outer").Single(c => c.Request.ID == "slot");
            Assert.Equal("inner", Item<LabelControl>(nested.Response).Text);
            Assert.Equal("v", nested.Request.Params.Single().Value);
        }

        [Fact]
        public void Save_chain_keeps_a_result_in_the_memory_cache_and_the_database()
        {
            App.Write("local/saved.xml", Layout("saved", "<LabelControl ID=\"t\" />"));
            // Saved with params in b, a order. The cache is queried in that same order, while the
            // database check below uses a, b.
            facade.Save(Load("saved", P("b", "2"), P("a", "1")));
            Assert.NotNull(App.Resolve<ICache>().Get(new Request { Name = "saved", Params = { P("b", "2"), P("a", "1") } }));
            // Passing in a, b order shows the database lookup does not depend on param order.
            Assert.True(Stored("saved", P("a", "1"), P("b", "2")));
        }

        [Fact]
        public void Cached_and_stored_responses_are_served_without_server_or_file()
        {
            App.Write("local/kept.xml", Layout("kept", "<LabelControl ID=\"t\" Text=\"kept\" />"));
            facade.Save(Load("kept", P("b", "2"), P("a", "1")));
            // With the file gone, only the cache or the database can answer from here on.
            File.Delete(Path.Combine(App.Folder, "local/kept.xml"));

            App.Resolve<ICache>().Cleanup();   // the database answers, params in any order
            var stored = Loaded("kept", P("a", "1"), P("b", "2"));
            Assert.Equal("kept", Item<LabelControl>(stored).Text);
            // Source records which layer produced the response.
            Assert.Contains("Database", stored.Source);

            // The file is deleted, so this Load is answered by the database. Saving it refills the
            // memory cache that was cleaned above.
            facade.Save(Load("kept", P("a", "1"), P("b", "2")));
            App.Resolve<IWidgetRepository>().Cleanup();   // the memory cache answers
            Assert.Equal("kept", Item<LabelControl>(Loaded("kept", P("a", "1"), P("b", "2"))).Text);
        }

        [Fact]
        public void CacheControl_prefetches_layouts_into_the_memory_cache()
        {
            App.Write("local/prefetched.xml", Layout("prefetched", "<LabelControl ID=\"t\" />"));
            App.Write("local/withcache.xml", Layout("withcache", "<CacheControl><Cache Name=\"prefetched\" /></CacheControl>"));
            // Open waits only for withcache itself, so the prefetched layout is polled for instead
            // of asserted once.
            new SceneView().Open("withcache");
            Assert.True(SpinWait.SpinUntil(() => App.Resolve<ICache>().Get(new Request { Name = "prefetched" }) != null, 20000));
        }

        [Fact]
        public void Expired_database_rows_are_loaded_afresh_and_saved_again()
        {
            // One ExpireDate long past and one far ahead, both saved to the database below.
            App.Write("local/expired.xml", Layout("expired", "<LabelControl ID=\"t\" />", "ExpireDate=\"2000-01-01T00:00:00\""));
            App.Write("local/fresh.xml", Layout("fresh", "<LabelControl ID=\"t\" />", "ExpireDate=\"2999-01-01T00:00:00\""));
            facade.Save(Load("expired").Concat(Load("fresh")).ToList());
            App.Resolve<ICache>().Cleanup();
            // The new text tells a fresh load from the stored row.
            App.Write("local/expired.xml", Layout("expired", "<LabelControl ID=\"t\" Text=\"new\" />", "ExpireDate=\"2000-01-01T00:00:00\""));
            var old = Loaded("expired");   // loaded afresh, not the expired row
            Assert.Equal("new", Item<LabelControl>(old).Text);
            Assert.DoesNotContain("Database", old.Source);
            Assert.Contains("Database", Loaded("fresh").Source);

            // Rows older than MaxRequestTime go at the next start.
            var rows = App.Resolve<IRequestRepository>();
            // The request row for a widget carries its name in Service.
            var row = rows.GetAll().Single(c => c.Service == "expired");
            // Ages the row one hour beyond MaxRequestTime, a margin that keeps it past the limit
            // despite the time taken by the test.
            row.DateTime = DateTime.Now.AddHours(-1) - settings.MaxRequestTime;
            rows.Save(row);
            // Removes stored widgets whose request rows are too old, while the fresh one stays.
            App.Resolve<IWidgetRepository>().CleanupExpired();
            Assert.False(Stored("expired"));
            Assert.True(Stored("fresh"));
        }

        [Fact]
        public void DisableCache_requests_skip_the_cache_and_the_database_both_ways()
        {
            App.Write("local/live.xml", Layout("live", "<LabelControl ID=\"t\" Text=\"1\" />"));
            var request = new Request { Name = "live", DisableCache = true };
            // A result loaded with DisableCache is written neither to the memory cache nor to the
            // database, even when passed to Save.
            facade.Save(facade.GetResult(request));
            Assert.Null(App.Resolve<ICache>().Get(request));
            Assert.False(Stored("live"));

            // A normal load and save stores the text "1". The file then changes to "2", so the two
            // requests below show which path each took.
            facade.Save(Load("live"));
            App.Write("local/live.xml", Layout("live", "<LabelControl ID=\"t\" Text=\"2\" />"));
            // DisableCache skips the stored "1" and reads the changed file.
            Assert.Equal("2", Item<LabelControl>(facade.GetResult(new Request { Name = "live", DisableCache = true })[0].Response).Text);
            Assert.Equal("1", Item<LabelControl>(Loaded("live")).Text);
        }

        [Fact]
        public void Response_bound_layouts_from_the_server_are_stored_under_empty_params_and_serve_any_params()
        {
            App.Write("server/widgets/shared.xml", Layout("shared", "<LabelControl ID=\"t\" Text=\"shared\" />", "BindingSide=\"Response\""));
            // The server layout declares BindingSide Response, so although loaded with id=1 it is
            // stored under empty params, as the Stored check without params shows.
            Load("shared", P("id", "1"));
            File.Delete(Path.Combine(App.Folder, "server/widgets/shared.xml"));
            Assert.True(Stored("shared"));
            App.Resolve<ICache>().Cleanup();
            // With the server file deleted and the cache cleaned, a Response-bound request with a
            // different id is still served from that stored row.
            var response = facade.GetResult(new Request { Name = "shared", BindingSide = BindingSideType.Response, Params = { P("id", "2") } })[0].Response;
            Assert.Equal("shared", Item<LabelControl>(response).Text);
            // Without BindingSide Response, the id=2 request finds no row for its own params and
            // no source, so it gets null.
            Assert.Null(facade.GetResult(new Request { Name = "shared", Params = { P("id", "2") } })[0].Response);
        }

        [Fact]
        public void Missing_layout_and_server_error_give_a_null_response_and_are_logged()
        {
            // Written at the folder root, outside local/. The "../outside" request still gets
            // null, so the file loader does not follow that path out of local/.
            App.Write("outside.xml", Layout("outside", ""));
            Assert.Null(Loaded("absent"));
            Assert.Null(Loaded("../outside"));
            // The absent name is also tried against the widget service, whose failure is logged
            // with the full URL.
            Assert.True(App.Scene.Noted("error: " + App.Server.BaseUrl + "X/widget/absent"));
            Assert.True(App.Scene.Noted("error: LoadFilterChain key: absent. Exception: System.IO.FileNotFoundException"));
        }

        private static bool LogItem(string text)
        {
            // A log entry is either still in the local repository or already sent to the fake
            // server's log.txt, so both places are checked.
            var sent = Path.Combine(App.Server.Received, "log.txt");
            // && binds tighter than ||, so the file is read only when it exists.
            return App.Resolve<ILogItemRepository>().Take(int.MaxValue).Any(c => c.Data.Contains(text)) || File.Exists(sent) && File.ReadAllText(sent).Contains(text);
        }

        [Fact]
        public void Event_handlers_set_animate_command_request_and_log()
        {
            // Set before the scene opens. The last assertion expects StartStopRequest to hold the
            // page request with the picked value.
            settings.SaveInformerRequest = true;
            App.Write("local/page.xml", Layout("page",
                "<LabelControl ID=\"target\" /><WidgetControl ID=\"slot\" Name=\"blank\" />" +
                "<EventHandler Name=\"click\"><Set><Params><Param Key=\"picked\" Value=\"{row}\" /></Params></Set>" +
                "<Animate ID=\"target\" Name=\"blink\" /><Command ID=\"target\" Name=\"refresh\" /><Command ID=\"later\" Name=\"show\" />" +
                "<Request ID=\"slot\" Name=\"detail\"><Params><Param Key=\"row\" /></Params></Request>" +
                "<LogAction Category=\"ui\" Action=\"click\" Name=\"pagelogaction\" Value=\"1\" /></EventHandler>", "WidgetType=\"View\""));
            App.Write("local/blank.xml", Layout("blank", ""));
            App.Write("local/detail.xml", Layout("detail", "<LabelControl ID=\"later\"><Bind Name=\"Style\" Value=\"{context.row}\" /></LabelControl>"));
            var scene = new SceneView();
            scene.Open("page");
            // The page widget is the placeholder's only child. Its first child is the target label
            // and its last is the slot WidgetControl.
            var page = (FakeView)scene.Root.Children.Single();
            var target = (FakeView)page.Children.First();
            // Wrapped in AndWait because the Request action loads detail into the slot, and the
            // presenter then reports Loaded.
            scene.AndWait(() => scene.Raise(target, "click", P("row", "7")));

            // Set copies the event's row value, 7, into the page's runtime param picked.
            Assert.Equal("7", ((Widget)page.Element).RuntimeParams.Single(c => c.Key == "picked").Value);
            Assert.Equal("blink", target.Animations.Single().Name);
            Assert.Equal("refresh", target.Commands.Single().Name);
            // The slot's single child is the widget the Request action loaded.
            var detail = (FakeView)page.Children.Last().Children.Single();
            Assert.Equal("detail", ((Widget)detail.Element).Name);
            var later = (FakeView)detail.Children.Single();
            // The Request passes row=7 to detail, whose binding on context.row sets Style to 7.
            Assert.Equal("7", ((LabelControl)later.Element).Style);
            // The command for later is found on a label that exists only inside detail, so it is
            // applied after that load.
            Assert.Equal("show", later.Commands.Single().Name);
            Assert.True(LogItem("pagelogaction"));
            var current = serializer.Deserialize<Request>(settings.StartStopRequest);   // the screen a restart in start-stop mode shows
            Assert.Equal(new[] { "page", "7" }, new[] { current.Name, current.Params.Single(c => c.Key == "picked").Value });
        }

        [Theory]
        [InlineData("exit", "")]
        [InlineData("logout", "")]
        [InlineData("role", "Name=boss")]
        [InlineData("encryptkey", "EncryptKey=k1")]
        [InlineData("clearcontext", "")]
        [InlineData("setting", "SettingCode=UserEmail;SettingValue=a@b.c")]
        [InlineData("cleandatabase", "")]
        [InlineData("openurl", "Url=http://x.test/")]
        [InlineData("updatepermission", "PermissionLastUpdate=p2")]
        [InlineData("logconfig", "Title=Sales;InterceptParams=a,b")]
        [InlineData("minimizewindow", "")]
        public void App_commands_run_by_name(string name, string args)
        {
            var scene = new SceneView();
            // Each args pair becomes a Param. For example, "Name=boss" gives <Param Key="Name"
            // Value="boss" />, and an empty string gives an empty Params. ID "application"
            // addresses the command to the app, not to a control.
            var widget = Widget("cmd", "<EventHandler Name=\"go\"><Command ID=\"application\" Name=\"" + name + "\"><Params>" +
                string.Concat(args.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(c => c.Split('=')).Select(c => "<Param Key=\"" + c[0] + "\" Value=\"" + c[1] + "\" />")) +
                "</Params></Command></EventHandler>");
            // logconfig builds its Url from the widget name and these runtime params, giving
            // cmd?a=1.
            widget.RuntimeParams.Add(P("a", "1"));
            var view = new FakeView(widget);
            var user = App.Resolve<IUserContext>();
            var cache = App.Resolve<ICache>();
            var queue = App.Resolve<ICommandQueue>();
            var stored = new Request { Name = "cmdstored" };
            // logout can only show its effect if a token and Remember are set first.
            if (name == "logout") { settings.Remember = true; user.AuthToken = "t"; }
            // A queued command that clearcontext is expected to drop.
            queue.Enqueue(new Command { ID = "q", Name = "queued" });
            App.Write("local/cmdstored.xml", Layout("cmdstored", ""));
            // A result held in both the cache and the database, which cleandatabase and
            // updatepermission are expected to wipe.
            facade.Save(facade.GetResult(stored));

            // Not wrapped in AndWait, so the assertions below rely on the command's effects being
            // in place once Raise returns.
            scene.Raise(view, "go");
            switch (name)
            {
                case "exit": Assert.True(App.Scene.Noted("exit")); break;
                case "logout": Assert.Null(user.AuthToken); Assert.False(settings.Remember); break;
                case "role": Assert.Equal("boss", user.Role); break;
                // The key set by the command must round-trip a value encrypted and decrypted with
                // k1.
                case "encryptkey": Assert.Equal("x", App.Resolve<IEncryptService>().Decrypt(App.Resolve<IEncryptService>().Encrypt("x"), "k1")); break;
                case "clearcontext": Assert.Empty(widget.RuntimeParams); Assert.Empty(queue.Dequeue("q")); Assert.True(App.Scene.Noted("cleancache")); break;
                case "setting": Assert.Equal("a@b.c", settings.UserEmail); break;
                case "openurl": Assert.True(App.Scene.Noted("openurl: http://x.test/")); break;
                case "minimizewindow": Assert.True(App.Scene.Noted("minimize")); break;
                case "logconfig":
                    var context = App.Resolve<ILogServiceContext>();
                    context.Widget = widget;
                    Assert.Equal("Sales", context.Title);
                    Assert.Equal("cmd?a=1", context.Url);
                    break;
                default:   // cleandatabase, updatepermission
                    Assert.Null(cache.Get(stored));
                    Assert.False(Stored("cmdstored"));
                    if (name == "updatepermission") Assert.Equal("p2", settings.PermissionLastUpdate);
                    break;
            }
            // Clears the queue in every case, so the queued command does not reach later cases.
            queue.Clear();
        }

        [Fact]
        public void Unknown_app_command_is_logged_and_the_other_actions_still_run()
        {
            // The unknown command name cannot be resolved from the container. The Set after it
            // must still run.
            var widget = Widget("cmd", "<EventHandler Name=\"go\"><Command ID=\"application\" Name=\"nosuch\" /><Set><Params><Param Key=\"after\" Value=\"yes\" /></Params></Set></EventHandler>");
            new SceneView().Raise(new FakeView(widget), "go");
            Assert.True(App.Scene.Noted("error: TinyIoC.TinyIoCResolutionException"));
            // The widget had no runtime params before, so the only one is the value written by
            // Set.
            Assert.Equal("yes", widget.RuntimeParams.Single().Value);
        }
    }
}
