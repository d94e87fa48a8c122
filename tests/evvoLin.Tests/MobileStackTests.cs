/*
 * Checks the wiring and the storage layers of the mobile stack. One test boots the app over its
 * own database file and checks that the listed services and named app commands resolve, that the
 * load and save chains hold their filters in a set order, and that a presenter and the application
 * controller start on the start informer. The two others build a Serializer and SQLite
 * repositories by hand over a per-test folder, round-tripping a layout and storing log items,
 * settings and widget responses. The class joins the App collection because its first test reboots
 * the shared container.
 */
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
using evvoLin.Platform.Mobile.Presentation.AppCommands;
using evvoLin.Platform.Mobile.Presentation.Base;
using evvoLin.Platform.Mobile.Presentation.Builder;
using evvoLin.Platform.Mobile.Presentation.CommandQueue;
using evvoLin.Platform.Mobile.Presentation.Loader;
using evvoLin.Platform.Mobile.Presentation.Loader.Filters;
using evvoLin.Platform.Mobile.Presentation.RequestCache;
using evvoLin.Platform.Updater;
using evvoLin.Platform.Updater.Updaters;
using MoonSharp.Interpreter;
using TinyIoC;
using Xunit;
using Domain = evvoLin.Platform.Mobile.Entity.Domain;
using Sql = evvoLin.Platform.Mobile.Dal.SQLite;

namespace evvoLin.Tests
{
    [Collection("App")]
    public class MobileStackTests : IDisposable
    {
        /// <summary>
        /// A GUID-named folder per test instance, removed in Dispose with everything written into
        /// it.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "evvoLin-tests-" + Guid.NewGuid().ToString("N"));

        public MobileStackTests() { Directory.CreateDirectory(folder); }

        public void Dispose() { Directory.Delete(folder, true); }

        /// <summary>
        /// Reads the chain's private instance field by reflection and returns the runtime type of
        /// each element in order, so a chain's filter order can be compared.
        /// </summary>
        private static List<Type> Types(object chain, string field)
        {
            var filters = (System.Collections.IEnumerable)chain.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(chain);
            return filters.Cast<object>().Select(c => c.GetType()).ToList();
        }

        [Fact]
        public void Bootstrapper_with_SceneScript_registrations_resolves_every_service_and_starts_on_the_start_informer()
        {
            // SceneScript.Start (010), in its order: see App.
            var scene = App.Scene;
            // A database of its own makes this boot a fresh install with no rows left by other
            // tests.
            var container = App.Boot(Path.Combine(folder, "evvoLin-Platform-X.db3"));

            var services = new[]
            {
                typeof(IUserContext), typeof(ICache), typeof(IEncryptService), typeof(ISettings), typeof(Script),
                typeof(IRequestRepository), typeof(ISettingRepository), typeof(ILogItemRepository),
                typeof(IRepository<Domain.Request>), typeof(IRepository<Domain.Setting>), typeof(IRepository<Domain.LogItem>),
                typeof(ICommandQueue), typeof(IWidgetRepository), typeof(IUrlNavigationService), typeof(IApplicationController),
                typeof(IBuilderContext), typeof(IWidgetClient), typeof(IUpdaterClient), typeof(IRequestFacade), typeof(IAppCommand),
                typeof(ILogClient), typeof(ILogService), typeof(ILogServiceContext), typeof(IUpdater)
            };
            foreach (var service in services)
                Assert.IsAssignableFrom(service, container.Resolve(service));
            // The same names the command theory runs, each registered as a named IAppCommand.
            foreach (var name in new[] { "exit", "logout", "role", "encryptkey", "clearcontext", "setting", "cleandatabase", "openurl", "updatepermission", "logconfig", "minimizewindow" })
                Assert.IsAssignableFrom<IAppCommand>(container.Resolve<IAppCommand>(name));
            // ICache is a singleton: two resolves give one instance.
            Assert.Same(container.Resolve<ICache>(), container.Resolve<ICache>());

            // Loading tries the memory cache, then the database, the widget service, data sources
            // and files, then binding and nested widgets; saving only reaches the memory cache and
            // the database.
            Assert.Equal(new[] { typeof(CacheLoadFilter), typeof(DatabaseLoadFilter), typeof(WidgetServiceLoadFilter), typeof(DataSourceLoadFilter), typeof(FileLoadFilter), typeof(BindingLoadFilter), typeof(WidgetControlFilter) },
                Types(container.Resolve<ILoadFilterChain>(), "filters"));
            Assert.Equal(new[] { typeof(CacheLoadFilter), typeof(DatabaseLoadFilter) }, Types(container.Resolve<ISaveFilterChain>(), "filters"));

            // The scene is the presenter's view, so Hooked tells whether it subscribed to both
            // Load and Event.
            container.Resolve<ScenePresenter>(new NamedParameterOverloads { { "view", scene }, { "startStopMode", false } });
            Assert.True(scene.Hooked);

            // Starting must pass exactly one request to the scene: the start informer, bound
            // ClientOnly and also kept as the StartStopRequest.
            container.Resolve<IApplicationController>().Start(false);
            var started = Assert.Single(scene.Started);
            Assert.Equal(DefaultParams.StartInformer, started.Name);
            Assert.Equal(BindingSideType.ClientOnly, started.BindingSide);
            Assert.Equal(started.Name, container.Resolve<ISerializer>().Deserialize<Request>(container.Resolve<ISettings>().StartStopRequest).Name);
        }

        /// <summary>
        /// One of each item the serializer test checks: a nested WidgetControl, a label, settings,
        /// an event handler and widget params.
        /// </summary>
        const string Layout = @"<Response Size=""0"">
  <Widget Name=""main"" BindingSide=""Server"">
    <WidgetControl ID=""ph1"" Name=""child"" BindingSide=""Server""><Params><Param Key=""a"" Value=""1"" /></Params></WidgetControl>
    <LabelControl ID=""title"" Text=""Hello"" />
    <Settings><Setting Key=""VERSION"" Value=""42"" /></Settings>
    <EventHandler Name=""click"">
      <Command ID=""application"" Name=""logout"" />
      <Request Name=""other"" RequestType=""Widget"" />
    </EventHandler>
    <Params><Param Key=""Date"" Value=""2024-01-31"" /></Params>
  </Widget>
</Response>";

        [Fact]
        public void Serializer_reads_a_layout_into_the_element_tree_and_writes_it_back()
        {
            var serializer = new Serializer(new FakeScene(), new SerializerSettings());
            var response = serializer.Deserialize<Response>(Layout);

            var widget = Assert.Single(response.Widget);
            Assert.Equal("main", widget.Name);
            // Items keep document order with Settings among them, while the event handler and
            // params land in their own properties.
            Assert.Equal(new[] { typeof(WidgetControl), typeof(LabelControl), typeof(evvoLin.Platform.Entity.Settings) }, widget.Items.Select(c => c.GetType()));
            Assert.Equal("ph1", ((WidgetControl)widget.Items[0]).ID);
            Assert.Equal("Hello", ((LabelControl)widget.Items[1]).Text);
            Assert.Equal("VERSION", ((evvoLin.Platform.Entity.Settings)widget.Items[2]).Setting.Single().Key);
            var handler = Assert.Single(widget.EventHandler);
            Assert.Equal("logout", ((Command)handler.Items[0]).Name);
            Assert.Equal("other", ((Request)handler.Items[1]).Name);
            Assert.Equal("2024-01-31", widget.Params.Single(c => c.Key == "Date").Value);

            // Serializing the reread response gives the same text as the first serialization.
            var again = serializer.Deserialize<Response>(serializer.Serialize(response));
            Assert.Equal(serializer.Serialize(response), serializer.Serialize(again));
            Assert.Equal("Hello", ((LabelControl)again.Widget[0].Items[1]).Text);
        }

        [Fact]
        public void SQLite_repositories_keep_requests_settings_and_log_items_under_distinct_ids()
        {
            var scene = new FakeScene();
            var context = new Sql.RepositoryContext(scene, Path.Combine(folder, "db.db3"));
            var serializer = new Serializer(scene, new SerializerSettings());

            var logItems = new Sql.LogItemRepository(context);
            // Save returns the stored item carrying its assigned ID.
            var first = logItems.Save(new Domain.LogItem { Type = "Action", DateTime = DateTime.Now, Data = "a" });
            var second = logItems.Save(new Domain.LogItem { Type = "Action", DateTime = DateTime.Now, Data = "b" });
            Assert.NotEqual(first.ID, second.ID);
            Assert.Equal(new[] { "a", "b" }, logItems.Take(10).OrderBy(c => c.ID).Select(c => c.Data));

            // Settings go through the provider: the row ID is the code, secrets are stored encrypted.
            var provider = new SettingProvider(new Sql.SettingRepository(context), serializer, scene, new EncryptService(), scene);
            // The dictionary holds defaults; only values set below are written, giving one row per
            // setting.
            var settings = new evvoLin.Platform.Mobile.BL.Settings.Settings(provider, new Dictionary<SettingCode, object> { { SettingCode.ServerUrl, "http://127.0.0.1/" } }, scene);
            settings.ServerUrl = "http://localhost:1/";
            settings.Password = "secret";
            settings.MaxRequestCount = 1;
            var rows = new Sql.SettingRepository(context);
            // A setting row's ID is its SettingCode as a number.
            Assert.Equal("http://localhost:1/", rows.Get((long)SettingCode.ServerUrl).Value);
            Assert.NotEqual("secret", rows.Get((long)SettingCode.Password).Value);
            Assert.Equal("secret", settings.Password);
            Assert.Equal(3, rows.GetAll().Count());

            // Widget responses: one Request row per name and params, replaced when saved again.
            var widgets = new WidgetRepository(new Sql.RequestRepository(context), serializer, settings, scene);
            var request = new WidgetRequest { Name = "main", Params = new List<Param> { new Param { Key = "a", Value = "1" } } };
            widgets.Save(request, serializer.Deserialize<Response>(Layout));
            // Same name with empty params is a second key, so after saving request again there are
            // two distinct rows.
            widgets.Save(new WidgetRequest { Name = "main", Params = new List<Param>() }, new Response());
            widgets.Save(request, serializer.Deserialize<Response>(Layout));
            var requests = new Sql.RequestRepository(context);
            Assert.Equal(2, requests.GetAll().Select(c => c.ID).Distinct().Count());
            Assert.Equal("main", widgets.Get<Response>(request).Widget[0].Name);
            // A name never saved gives null rather than an error.
            Assert.Null(widgets.Get<Response>(new WidgetRequest { Name = "other", Params = new List<Param>() }));

            widgets.CleanupExpired();   // MaxRequestCount 1 keeps the newest row only
            // Of the two rows only one is left, and both were saved under the name main.
            Assert.Equal("main", Assert.Single(requests.GetAll()).Service);
        }
    }
}
