/*
 * Integration tests that boot the app container and check, against files served from a local HTTP
 * server folder, the stored settings, settings pushed in a widget layout, buffered posting of log
 * entries, and the part and full updaters. The tests share App: its server root and received
 * folder, and the scene's record of noted messages and calls. Serve and Write lay out server and
 * app files, and Until polls a condition with a time limit. FileList, Version2 and PartUpdater set
 * up an installed 1.0.0 beside a served 2.0.0, and Run drives one updater call through its
 * background worker to a final status.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.BL;
using evvoLin.Platform.Mobile.BL.Settings;
using evvoLin.Platform.Mobile.Client.Services;
using evvoLin.Platform.Mobile.Dal;
using evvoLin.Platform.Mobile.Presentation.RequestCache;
using evvoLin.Platform.Updater;
using evvoLin.Platform.Updater.Updaters;
using Xunit;

namespace evvoLin.Tests
{
    [Collection("App")]
    public class SettingsLogUpdaterTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own folder under
        /// App.Folder; format "N" gives 32 hex digits with no hyphens.
        /// </summary>
        private readonly string app = Path.Combine(App.Folder, "app-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // Tests that never write into the folder leave it absent, hence the check; the
            // recursive delete also removes tmp/ and lib/.
            if (Directory.Exists(app)) Directory.Delete(app, true);
        }

        /// <summary>Writes the stand-in server's files: path, text, path, text...</summary>
        private static void Serve(params string[] pathsAndTexts)
        {
            // Arguments are taken in pairs, so the count must be even or the last index read runs
            // past the end.
            for (int i = 0; i < pathsAndTexts.Length; i += 2)
                Write(App.Server.Root, pathsAndTexts[i], pathsAndTexts[i + 1]);
        }

        private static void Write(string root, string path, string text)
        {
            path = Path.Combine(root, path);
            // Paths such as "updates/X/linux/2.0.0/lib/new.txt" need every parent level;
            // CreateDirectory makes the missing ones and leaves existing ones alone, and
            // WriteAllText then overwrites any earlier file.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }

        private static void Until(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            // The condition is tested before any sleep, so one that already holds returns at once;
            // otherwise it is retried every 20 ms until 20 seconds have passed and the assert
            // fails with "timed out".
            while (!done())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(20), "timed out");
                Thread.Sleep(20);
            }
        }

        [Fact]
        public void Settings_persist_encrypted_across_a_restart_and_a_new_login_wipes_the_last_users_settings_and_requests()
        {
            // The second Boot below reads back what this container stored, which is how the
            // restart is tested.
            var container = App.Boot();
            var settings = container.Resolve<ISettings>();
            var user = container.Resolve<IUserContext>();
            user.Initialize(new User { Login = "alice", Password = "secret" });
            settings.Remember = true;
            user.AuthToken = "token";
            settings.ProxyPassword = "proxy";
            // 90 minutes is 1.5 hours, and the assert checks that the fraction is read back
            // unchanged.
            settings.MaxRequestTime = TimeSpan.FromMinutes(90);   // hours are stored, whole or not
            Assert.Equal(TimeSpan.FromMinutes(90), settings.MaxRequestTime);
            settings.MaxRequestTime = TimeSpan.FromHours(48);
            settings.IsStatisticEnabled = false;
            // The saved widget request is what the login of a different user must wipe.
            container.Resolve<IWidgetRepository>().Save(new WidgetRequest { Name = "main", Params = new List<Param>() }, new Response());

            // Secrets are stored encrypted under the key made from the device ID.
            var rows = container.Resolve<ISettingRepository>();
            // Each SettingCode, cast to long, is the id of its row in the setting repository.
            var secrets = new Dictionary<SettingCode, string> { { SettingCode.Password, "secret" }, { SettingCode.AuthToken, "token" }, { SettingCode.ProxyPassword, "proxy" } };
            foreach (var secret in secrets)
            {
                var stored = rows.Get((long)secret.Key).Value;
                Assert.NotEqual(secret.Value, stored);
                // The stored text differs from the plain value but decrypts with the key made as
                // MD5 of the device ID.
                Assert.Equal(secret.Value, new EncryptService().Decrypt(stored, MD5.Get(App.Scene.DeviceID)));
            }

            container = App.Boot();
            settings = container.Resolve<ISettings>();
            user = container.Resolve<IUserContext>();
            // Login, password, proxy password, token, 48 hours, statistics off and Remember on all
            // survive the reboot.
            Assert.Equal(new object[] { "alice", "secret", "proxy", "token", TimeSpan.FromHours(48), false, true },
                new object[] { settings.Login, settings.Password, settings.ProxyPassword, user.AuthToken, settings.MaxRequestTime, settings.IsStatisticEnabled, settings.Remember });

            user.Initialize(new User { Login = "alice", Password = "new" });   // the same user keeps the rest
            // Only the password changes; Remember stays true.
            Assert.Equal(new object[] { "new", true }, new object[] { settings.Password, settings.Remember });

            user.Initialize(new User { Login = "bob", Password = "pw" });
            // A different login resets the rest: empty proxy password and token, 240 hours,
            // statistics on, Remember off and the default server URL.
            Assert.Equal(new object[] { "bob", "pw", "", "", TimeSpan.FromHours(240), true, false, DefaultParams.ServerUrl },
                new object[] { settings.Login, settings.Password, settings.ProxyPassword, settings.AuthToken, settings.MaxRequestTime, settings.IsStatisticEnabled, settings.Remember, settings.ServerUrl });
            // The request saved before the restart is gone as well.
            Assert.Empty(container.Resolve<IRequestRepository>().GetAll());
        }

        [Fact]
        public void Server_settings_in_a_layout_are_stored_and_a_new_version_wipes_the_cached_requests()
        {
            // &amp; inside the XML attribute reads as &, so UpdaterFullRedirect becomes
            // "r?{0}&{1}"; the count and percent arrive as text and are read back as ints.
            Serve("widgets/pushed.xml", @"<Response><Widget Name=""pushed""><Settings>
  <Setting Key=""STARTINFORMER"" Value=""home"" /><Setting Key=""MAXREQUESTCOUNT"" Value=""5"" /><Setting Key=""CACHEPERCENT"" Value=""20"" />
  <Setting Key=""UPDATERFULLREDIRECT"" Value=""r?{0}&amp;{1}"" /><Setting Key=""VERSION"" Value=""7.5"" /></Settings></Widget></Response>");
            var container = App.Boot();
            var settings = container.Resolve<ISettings>();
            var widgets = container.Resolve<IWidgetRepository>();
            var memory = container.Resolve<ICache>();
            var old = new WidgetRequest { Name = "old", Params = new List<Param>() };
            // One entry goes to the widget repository and one to the memory cache, so the version
            // change can be seen to empty both.
            widgets.Save(old, new Response());
            memory.Save(new Request { Name = "old" }, new Response());
            var scene = new SceneView();

            // Opening the scene fetches widgets/pushed.xml from the server, which stores its
            // settings.
            scene.Open("pushed");
            Assert.Equal(new object[] { "home", 5, 20, "r?{0}&{1}", "7.5" },
                new object[] { settings.StartInformer, settings.MaxRequestCount, settings.MemoryCachePercent, settings.UpdaterFullRedirect, settings.Version });
            // Version 7.5 differs from the stored version, so both caches are emptied.
            Assert.Null(widgets.Get<Response>(old));
            Assert.Null(memory.Get(new Request { Name = "old" }));

            widgets.Save(old, new Response());   // the same version again wipes nothing
            scene.Open("pushed");
            Assert.NotNull(widgets.Get<Response>(old));
        }

        [Fact]
        public void Log_entries_wait_as_rows_until_the_buffer_is_full_then_go_to_the_log_service()
        {
            var container = App.Boot();
            var settings = container.Resolve<ISettings>();
            var log = container.Resolve<ILogService>();
            var context = container.Resolve<ILogServiceContext>();
            var rows = container.Resolve<ILogItemRepository>();
            // Rows and the received file left by earlier tests are removed, so the counts below
            // start at zero.
            rows.Clean();
            var received = Path.Combine(App.Server.Received, "log.txt");
            File.Delete(received);
            settings.LogServiceBufferSize = 3;
            settings.LogServiceClientID = "client-1";
            settings.IsStatisticEnabled = false;
            // With statistics off, the entry is dropped rather than stored as a row.
            log.Action(new LogAction { Category = "Event", Action = "skipped" });
            Assert.Empty(rows.GetAll());

            settings.IsStatisticEnabled = true;
            settings.ServerUrl = "http://127.0.0.1:1/";   // nobody listens: the entries stay for the next try
            context.Title = "Home";
            // The Url asserted below, "main?a=1", is built from this widget's name and params.
            context.Widget = new Widget { Name = "Main", Params = new List<Param> { new Param { Key = "a", Value = "1" } } };
            log.Action(new LogAction { Category = "Event", Action = "click", Name = "ok", Value = "1" });
            log.Transition();
            log.Transition();   // the same page again is no transition
            // The third entry fills the buffer of 3 and starts a post; the post fails, the scene
            // notes the WebException, and all 3 rows are kept.
            log.Error("E1", "boom");
            Until(() => App.Scene.Noted("error: System.Net.WebException: The log service did not take 3 entries"));
            Assert.Equal(3, rows.GetAll().Count());

            settings.ServerUrl = App.Server.BaseUrl;
            // The fourth entry starts a post that sends 3 entries, leaving 1 row.
            log.Action(new LogAction { Category = "Event", Action = "fourth" });
            Until(() => File.Exists(received) && rows.GetAll().Count() == 1);

            // The first line of the received file holds the request line and the second its form
            // body.
            var post = File.ReadAllLines(received);
            Assert.EndsWith("POST /X/log", post[0]);
            // The body is split into key=value pairs on '&' and '=' and each value is unescaped.
            var form = post[1].Split('&').Select(f => f.Split('=')).ToDictionary(f => f[0], f => Uri.UnescapeDataString(f[1]));
            Assert.Equal("client-1", form["ClientID"]);
            var sent = container.Resolve<ISerializer>().Deserialize<List<LogModelBase>>(form["Data"]);
            // Fields per type: a transition has no action, name or value, and an error puts its
            // code in Action and its text in Value.
            Assert.Equal(new[] { "Action", "Transition", "Error" }, sent.Select(e => e.Type));
            Assert.Equal(new[] { "click", null, "E1" }, sent.Select(e => e.Action));
            Assert.Equal(new[] { "ok", null, null }, sent.Select(e => e.Name));
            Assert.Equal(new[] { "1", null, "boom" }, sent.Select(e => e.Value));
            // Each entry carries the page context that was set before it was logged.
            Assert.All(sent, e => Assert.Equal("main?a=1|Home", e.Url + "|" + e.Title));

            // Entries logged while a post is under way go in the posts after it, until less than a buffer waits.
            for (int i = 0; i < 30; i++)
                log.Action(new LogAction { Category = "Event", Action = "burst" });
            // 1 waiting + 30 = 31 entries, sent 3 per post, is 10 posts leaving 1 row; with the
            // earlier post that makes 11 POST lines, as the received file accumulates them.
            Until(() => rows.GetAll().Count() == 1);
            Assert.Equal(11, File.ReadAllLines(received).Count(l => l.EndsWith("POST /X/log")));
        }

        private static string FileList(params string[] namesAndTexts)
        {
            var items = "";
            // Size is the text's length and Hash its MD5, the same form the updater reads from
            // X_hash.xml.
            for (int i = 0; i < namesAndTexts.Length; i += 2)
                items += string.Format("<FileItem Name=\"{0}\" Size=\"{1}\" Hash=\"{2}\" />", namesAndTexts[i], namesAndTexts[i + 1].Length, MD5.Get(namesAndTexts[i + 1]));
            return "<FileList>" + items + "</FileList>";
        }

        /// <summary>
        /// The installed version 1.0.0 in {app}: app.txt, old.txt, X_hash.xml. The server's 2.0.0
        /// changes app.txt, adds lib/new.txt and run.sh (the executable) and drops old.txt; its
        /// X_hash.xml says appHash of app.txt when given.
        /// </summary>
        private IUpdater Version2(string app, string appHash = null)
        {
            var list = FileList("app.txt", "v2", "lib/new.txt", "new", "run.sh", "#!/bin/sh");
            Serve("updates/X/linux/2.0.0/app.txt", "v2", "updates/X/linux/2.0.0/lib/new.txt", "new", "updates/X/linux/2.0.0/run.sh", "#!/bin/sh",
                "updates/X/linux/2.0.0/X_hash.xml", appHash == null ? list : list.Replace(MD5.Get("v2"), appHash));
            Write(app, "app.txt", "v1");
            Write(app, "old.txt", "old");
            Write(app, "X_hash.xml", FileList("app.txt", "v1", "old.txt", "old"));
            return PartUpdater(app);
        }

        /// <summary>LinuxUpdater, with the folders given instead of taken from the running program's path.</summary>
        private static IUpdater PartUpdater(string app, ProductInfo info = null)
        {
            var container = App.Boot();
            if (info != null) container.Register<ProductInfo>(info);
            container.Register(new UpdaterParams(Path.Combine(app, "tmp"), app, Path.Combine(app, "run.sh")));
            // As a singleton, every resolve in this container returns this one updater.
            container.Register<IUpdater, PartUpdater>().AsSingleton();
            return container.Resolve<IUpdater>();
        }

        /// <summary>Runs an updater call and waits for its steps to end, in status end (or Error).</summary>
        private static void Run(IUpdater updater, Action call, UpdaterStatusCode end)
        {
            // backgroundWorker is private to BaseUpdater, so it is looked up on that type and not
            // on the updater's own type.
            var worker = (System.ComponentModel.BackgroundWorker)typeof(BaseUpdater).GetField("backgroundWorker", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(updater);
            call();
            // Waiting for Error as well stops a failed step from running into the timeout; the
            // assert then reports which status came instead.
            Until(() => !worker.IsBusy && (updater.Status == end || updater.Status == UpdaterStatusCode.Error));
            Assert.Equal(end, updater.Status);
        }

        /// <summary>The app folder's files (the download folder tmp/ left out) and their text.</summary>
        private static Dictionary<string, string> Files(string dir)
        {
            // Substring removes the folder and its separator; the "tmp/" test uses forward
            // slashes, as on Linux.
            return Directory.GetFiles(dir, "*", SearchOption.AllDirectories).Select(f => f.Substring(dir.Length + 1))
                .Where(f => !f.StartsWith("tmp/")).ToDictionary(f => f, f => File.ReadAllText(Path.Combine(dir, f)));
        }

        [Fact]
        public void PartUpdater_finds_downloads_and_installs_the_changed_files_into_the_app_folder()
        {
            var updater = Version2(app);
            var before = Files(app);
            Run(updater, updater.Check, UpdaterStatusCode.UpdateChecked);
            Assert.Equal("2.0.0", updater.NewVersion);
            // 2 + 3 + 9 = 14 characters of changed or new files; old.txt, which is dropped, is not
            // counted.
            Assert.Equal("v2new#!/bin/sh".Length, updater.DownloadInfo.Total);

            Run(updater, updater.Download, UpdaterStatusCode.UpdateDownloaded);
            // Download only fills tmp/; the app folder is unchanged until Install.
            Assert.Equal(before, Files(app));

            Run(updater, updater.Install, UpdaterStatusCode.UpdateInstalled);
            // The download folder for this version is removed after the install, so the test waits
            // for that.
            Until(() => !Directory.Exists(Path.Combine(app, "tmp", "X_linux_2.0.0")));
            // old.txt is gone and X_hash.xml is now the server's copy.
            Assert.Equal(new Dictionary<string, string>
            {
                { "app.txt", "v2" }, { "lib/new.txt", "new" }, { "run.sh", "#!/bin/sh" },
                { "X_hash.xml", File.ReadAllText(Path.Combine(App.Server.Root, "updates/X/linux/2.0.0/X_hash.xml")) }
            }, Files(app));
            // `test -x` exits with 0 only if run.sh is executable, so the install must have set
            // its execute permission.
            var test = Process.Start(new ProcessStartInfo("test", "-x " + Path.Combine(app, "run.sh")) { UseShellExecute = false });
            test.WaitForExit();
            Assert.Equal(0, test.ExitCode);
        }

        [Fact]
        public void PartUpdater_rolls_back_when_a_download_does_not_match_its_hash_or_the_install_fails()
        {
            // app.txt's listed hash is a 32-character value that its download does not match.
            var updater = Version2(app, new string('0', 32));
            var before = Files(app);
            var statuses = new List<UpdaterStatusCode>();
            // The handler records each status, since RollbackUpdates passes before the final
            // Error.
            updater.StatusChanged += (s, e) => statuses.Add(updater.Status);
            Run(updater, updater.Check, UpdaterStatusCode.UpdateChecked);
            Run(updater, updater.Download, UpdaterStatusCode.Error);
            Assert.Contains(UpdaterStatusCode.RollbackUpdates, statuses);
            Assert.Contains("Wrong file hash", ((BaseUpdater)updater).Exception.Message);
            // The rollback leaves the installed files as they were before the check.
            Assert.Equal(before, Files(app));

            // The install fails half-way (a folder stands where run.sh goes): what it replaced comes back.
            Directory.Delete(app, true);
            // The folder is built again from scratch, with the same content as before.
            updater = Version2(app);
            Run(updater, updater.Check, UpdaterStatusCode.UpdateChecked);
            Run(updater, updater.Download, UpdaterStatusCode.UpdateDownloaded);
            // A folder named run.sh blocks the file from being written part-way through the
            // install.
            Directory.CreateDirectory(Path.Combine(app, "run.sh"));
            Run(updater, updater.Install, UpdaterStatusCode.Error);
            // Files replaced before the failure are restored, so the folder matches the first
            // setup.
            Assert.Equal(before, Files(app));
        }

        [Fact]
        public void PartUpdater_check_finds_no_update_when_the_server_has_the_installed_version_and_fails_when_it_has_none()
        {
            // The server and the installed list both hold version 1.0.0 of product N.
            Serve("updates/N/linux/1.0.0/N_hash.xml", FileList("app.txt", "v1"));
            Write(app, "N_hash.xml", FileList("app.txt", "v1"));
            var updater = PartUpdater(app, new ProductInfo { OS = "linux", ProductCode = "N", CurrentVersion = "1.0.0" });
            Run(updater, updater.Check, UpdaterStatusCode.UpdateChecked);
            Assert.Equal(updater.CurrentVersion, updater.NewVersion);
            // Same version, so nothing needs to be downloaded.
            Assert.Equal(0, updater.DownloadInfo.Total);

            // Product "none" has no server folder, so the check's request fails.
            updater = PartUpdater(app, new ProductInfo { OS = "linux", ProductCode = "none", CurrentVersion = "1.0.0" });
            Run(updater, updater.Check, UpdaterStatusCode.Error);
            Assert.IsType<WebException>(((BaseUpdater)updater).Exception);
        }

        [Fact]
        public void FullUpdater_on_a_phone_opens_the_redirect_page_for_the_new_version_then_exits()
        {
            // url.txt holds the address that the redirect page sends the phone on to.
            Serve("updates/X/android/2.0.0/url.txt", "https://store.example/x?id=1&v=2");
            var container = App.Boot();
            var settings = container.Resolve<ISettings>();
            settings.Tenant = "t1";
            // {0} takes the tenant and {1} the escaped address from url.txt.
            settings.UpdaterFullRedirect = App.Server.BaseUrl + "download/redirect?tenant={0}&url={1}";
            // SceneScript on Android.
            container.Register<ProductInfo>(new ProductInfo { OS = "android", ProductCode = "X", CurrentVersion = DefaultParams.Version });
            container.Register<IUpdater, AndroidUpdater>().AsSingleton();
            var updater = container.Resolve<IUpdater>();
            Run(updater, updater.Check, UpdaterStatusCode.UpdateChecked);
            Assert.Equal("2.0.0", updater.NewVersion);

            // The scene's call list is locked because the updater adds to it from its worker
            // thread.
            lock (App.Scene.Calls) App.Scene.Calls.Clear();
            Run(updater, updater.Download, UpdaterStatusCode.InstallingUpdate);   // on Android, Download is Install
            string[] calls;
            lock (App.Scene.Calls) calls = App.Scene.Calls.ToArray();
            // The address is percent-escaped into the url parameter, and the updater then exits
            // the app.
            Assert.Equal(new[] { "openurl: " + App.Server.BaseUrl + "download/redirect?tenant=t1&url=https%3A%2F%2Fstore.example%2Fx%3Fid%3D1%26v%3D2", "exit" }, calls);

            var page = (HttpWebRequest)WebRequest.Create(calls[0].Substring("openurl: ".Length));
            // Without auto-redirect, the response keeps the Location header instead of following
            // it to the outside host.
            page.AllowAutoRedirect = false;
            using (var response = (HttpWebResponse)page.GetResponse())
                Assert.Equal("https://store.example/x?id=1&v=2", response.Headers["Location"]);
        }
    }
}
