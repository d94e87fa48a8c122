using System;
using System.IO;
using System.Linq;
using CommonServiceLocator;
using evvoLin.Platform.Mobile.BL;
using evvoLin.Platform.Mobile.BL.Settings;
using evvoLin.Platform.Mobile.Client;
using evvoLin.Platform.Updater;
using evvoLin.Platform.Updater.Updaters;
using TinyIoC;
using UnityEngine;
using UnityEngine.Internal;
using UnityHost;
using Xunit;
using Event = evvoLin.Platform.Entity.Event;

namespace Front.Tests
{
    /// <summary>
    /// The settings (SettingControl), login/PIN (AuthControl) and updater screens, run from the program's start
    /// through the host and SceneScript on their layouts (StreamingAssets/Tests/Setting.xml, Auth.xml, Updater.xml).
    /// </summary>
    [Collection("Front")]
    public class SettingsScreensTests
    {
        /// <summary>
        /// A start of the program on one layout, as Front.Start does, with a database that a restart keeps (so a second
        /// start finds what the first stored) and product code U10 at the stand-in server. SettingControl needs two scene
        /// assets the project does not hold: the "SettingControl" prefab (the view with its GUISkin) and the style
        /// "Styles/SettingControl_Default" (SettingsControlStyleScript with the skin); blank ones are registered here,
        /// after the host's reset and before the first frame.
        /// </summary>
        private static ScenePlayer Start(string layout, bool restart = false, string productCode = "U10")
        {
            string data = Front.DataFolder(), db = Path.Combine(Front.Folder, "settings-db");
            Front.AddLayout(data, layout);
            if (!restart && Directory.Exists(db)) Directory.Delete(db, true);
            Front.Fresh();
            var scene = new ScenePlayer("DataPath=" + data, "PersistentDataPath=" + db, "ServerUrl=" + Front.Server.BaseUrl, "ProductCode=" + productCode);
            scene.Load();
            var skin = new GUISkin();
            Player.CreatePrefab("Styles/SettingControl_Default").AddComponent<SettingsControlStyleScript>().mSkin = skin;
            Player.CreatePrefab("SettingControl").AddComponent<SettingControlScript>().SettingsGuiSkin = skin;
            scene.Frame();
            Assert.True(Front.Until(scene, () => Front.Shown(scene, layout)), scene.Hierarchy());
            return scene;
        }

        private static T Get<T>() { return (T)ServiceLocator.Current.GetService(typeof(T)); }

        private static SettingControlScript Settings(ScenePlayer scene, string id = "settings")
        {
            return scene.Root.GetComponentsInChildren<SettingControlScript>(true).Single(s => s.Element.ID == id);
        }

        /// <summary>Opens the settings window as a layout's event handler does: the "showsettings" command through the presenter.</summary>
        private static void Open(ScenePlayer scene)
        {
            var view = Settings(scene);
            scene.Frame();                                    // the view's Start (Show needs what it sets up)
            SceneScript.Instance.Raise(view, new Event { Name = "openSettings" });
            Assert.True(Front.Until(scene, () => GUI.LastDrawn.Contains("Connection")));
        }

        /// <summary>Frames until the last GUI pass drew all of these texts.</summary>
        private static void Shows(ScenePlayer scene, params string[] texts)
        {
            Assert.True(Front.Until(scene, () => texts.All(GUI.LastDrawn.Contains)), string.Join(" | ", GUI.LastDrawn));
        }

        [Fact]
        public void SettingsScreen_opens_on_its_command_with_the_groups_and_the_first_groups_stored_values()
        {
            var scene = Start("Setting");
            Assert.Equal(2, scene.Hierarchy().Split('\n').Count(l => l.Trim() == "[x] SettingControl(Clone)"));
            Assert.Equal(new Rect(0, 0, 2048, 1152), SettingControlScript.WindowSize);   // 2048 wide, the screen's 16:9
            Assert.False(Settings(scene, "emptySettings").enabled);                       // a settings tree with no root node
            Assert.DoesNotContain("Connection", GUI.LastDrawn);                          // closed: only the (icon) button

            Open(scene);
            Shows(scene, "Connection", "Loaders", "PIN", "Update", "Server address", Front.Server.BaseUrl, "Tenant",
                "Proxy login", "Changes are saved as you type", "Statistics", "Statistics on");
            Assert.DoesNotContain("Cache on", GUI.LastDrawn);                            // the other groups' items wait
            Assert.False(InputMaster.Instance.InputEnabled);
        }

        [Fact]
        public void A_setting_changed_on_the_screen_is_stored_and_still_there_after_a_restart()
        {
            var scene = Start("Setting");
            Open(scene);
            GUI.Type("Tenant", "t-42");                       // the field after the label "Tenant"
            GUI.Click("Statistics on");                       // the toggle's caption is the Yes/No text of its value
            Shows(scene, "t-42", "Statistics off");
            GUI.Click("Loaders");
            Shows(scene, "Memory cache: 40 %", "10 %", "90 %", "Cache on");   // the server's CACHEPERCENT, min and max
            GUI.Type("Memory cache: 40 %", "57.4");           // the slider snaps to its step of 5
            Shows(scene, "Memory cache: 55 %");
            var settings = Get<ISettings>();
            Assert.Equal(new object[] { "t-42", false, 55 }, new object[] { settings.Tenant, settings.IsStatisticEnabled, settings.MemoryCachePercent });

            scene = Start("Setting", restart: true);
            Open(scene);
            Shows(scene, "t-42", "Statistics off");
        }

        [Fact]
        public void The_PIN_field_keeps_digits_only_and_raises_its_event_with_the_device_once_complete()
        {
            var scene = Start("Setting");
            Open(scene);
            GUI.Click("PIN");
            Shows(scene, "No PIN set");                       // empty and not focused
            GUI.Type("PIN", "1a2");
            Shows(scene, "**", "2 digits left");
            Assert.Contains("\"No event\"", scene.Hierarchy());
            GUI.Type("PIN", "98765");                         // cut to MaxLength 4
            Assert.True(Front.Until(scene, () => scene.Hierarchy().Contains("\"9876\"")), scene.Hierarchy());
            var pinEvent = Settings(scene).Element.GroupSetting.Items
                .OfType<evvoLin.Platform.Entity.GroupSetting>().SelectMany(g => g.Items).OfType<evvoLin.Platform.Entity.PinCodeSetting>().Single().Event;
            Assert.Equal(new[] { "pin=9876", "device=" + Get<ISystemInfo>().DeviceID }, pinEvent.Params.Select(p => p.Key + "=" + p.Value));

            GUI.Click("Log out");                             // a ButtonSetting raises its event
            Assert.True(Front.Until(scene, () => scene.Hierarchy().Contains("\"Logged out\"")));
        }

        [Theory]
        [InlineData(false, false, "ivan", "False", "No device")]       // AuthLogin with the login and the remember flag
        [InlineData(true, true, "ivan", "True", null)]                 // AuthPin, also with the device ID
        [InlineData(true, false, "No login", "No remember", "No device")]  // remembered without PIN: AuthSuccess, empty here
        public void Login_check_at_the_start_raises_the_event_of_the_stored_login_state(bool remember, bool pin, string login, string rememberText, string device)
        {
            string fresh = Start("Auth").Hierarchy();  // a fresh install: AuthLogin, with no login yet
            Assert.Contains("\"False\"", fresh);
            Assert.Contains("\"No login\"", fresh);
            var settings = Get<ISettings>();
            settings.Login = "ivan";
            settings.Remember = remember;
            settings.PinCode = pin;

            var scene = Start("Auth", restart: true);
            var texts = new[] { login, rememberText, device ?? Get<ISystemInfo>().DeviceID };
            // The event's changetext commands reach the texts in a later frame than the widget's build.
            Front.Until(scene, () => texts.All(text => scene.Hierarchy().Contains("\"" + text + "\"")));
            string hierarchy = scene.Hierarchy();
            foreach (string text in texts)
                Assert.Contains("\"" + text + "\"", hierarchy);
        }

        [Fact]
        public void Updater_views_stand_where_their_transforms_put_them()
        {
            var scene = Front.Run("Updater");
            var views = scene.Root.GetComponentsInChildren<UpdaterControlScript>(true).ToDictionary(v => v.Element.ID);
            Near(new Vector3(0, 180, 0), views["updaterLeft"].transform.localPosition);      // 25% x 50% of 1280 x 360, at the top
            Near(new Vector3(320, 0, 0), views["updaterRight"].transform.localPosition);
            Near(new Vector3(640, 360, 10), views["updaterRight"].ActualSize);
            Assert.False(views["updaterHidden"].gameObject.activeSelf);
        }

        private static void Near(Vector3 expected, Vector3 actual)
        {
            Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " <> " + actual);
        }

        private static void Write(string root, params string[] pathsAndTexts)
        {
            for (int i = 0; i < pathsAndTexts.Length; i += 2)
            {
                string file = Path.Combine(root, pathsAndTexts[i]);
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllText(file, pathsAndTexts[i + 1]);
            }
        }

        private static string FileList(string name, string text)
        {
            return string.Format("<FileList><FileItem Name=\"{0}\" Size=\"{1}\" Hash=\"{2}\" /></FileList>", name, text.Length, MD5.Get(text));
        }

        /// <summary>
        /// The installed version 1.0.0 of product <paramref name="code"/> in a new app folder, the server's
        /// <paramref name="serverVersion"/> (none when null), and the updater on that folder: SceneScript's LinuxUpdater
        /// with the folders given instead of the test runner's own.
        /// </summary>
        private static string Installed(string code, string serverVersion)
        {
            string app = Path.Combine(Front.Folder, "settings-" + Guid.NewGuid().ToString("N"));
            Write(app, "app.txt", "v1", code + "_hash.xml", FileList("app.txt", "v1"));
            if (serverVersion != null)
            {
                string dir = "updates/" + code + "/linux/" + serverVersion + "/";
                Write(Front.Server.Root, dir + "app.txt", "v2", dir + code + "_hash.xml", FileList("app.txt", "v2"), "updates/" + code + "/linux/latest.json",
                    "{\"productCode\":\"" + code + "\",\"os\":\"linux\",\"releaseNote\":\"Faster start\",\"forceRelease\":false,\"currentVersion\":\"" + serverVersion + "\"}");
            }
            TinyIoCContainer.Current.Register(new UpdaterParams(Path.Combine(app, "tmp"), app, Path.Combine(app, "ZalnelixPlayer.exe")));
            TinyIoCContainer.Current.Register<IUpdater, PartUpdater>().AsSingleton();
            return app;
        }

        [Fact]
        public void An_update_is_found_downloaded_and_installed_from_the_server_then_the_restart_is_prepared()
        {
            var scene = Start("Setting");
            string app = Installed("U10", "2.0.0");
            Open(scene);
            GUI.Click("Update");
            Shows(scene, "Installed version 1.0.0", "Not checked", "Check", "Download", "Install", "Cancel");
            GUI.Click("Check");
            Shows(scene, "Checked", "Version 2.0.0 is available", "Faster start");
            GUI.Click("Download");
            Shows(scene, "Downloaded", "Version 2.0.0 is ready to install");
            Assert.Equal("v1", File.ReadAllText(Path.Combine(app, "app.txt")));
            // On this platform the restart starts nothing (on Windows, Linux and macOS it starts the installed
            // executable, then quits), so no process is started here.
            var platform = Application.platform;
            Application.platform = RuntimePlatform.Android;
            try
            {
                GUI.Click("Install");
                Shows(scene, "Installed");
                Assert.Equal("True", Get<ISettingProvider>().GetSetting(SettingCode.FollowExecuterAllowed, ""));
            }
            finally
            {
                Application.platform = platform;
            }
            Assert.Equal("v2", File.ReadAllText(Path.Combine(app, "app.txt")));
            Assert.False(Player.QuitRequested);
        }

        [Fact]
        public void The_critical_update_screen_downloads_at_once_and_offers_only_install()
        {
            var scene = Start("Setting");
            Installed("U10", "2.0.0");
            Open(scene);
            GUI.Click("Update");
            GUI.Click("Check");
            Shows(scene, "Checked");
            SceneScript.Instance.Raise(Settings(scene), new Event { Name = "criticalUpdate" });
            Shows(scene, "Downloaded", "Install");
            foreach (string hidden in new[] { "Connection", "Update", "Check", "Download", "Cancel" })
                Assert.DoesNotContain(hidden, GUI.LastDrawn);
        }

        [Fact]
        public void The_critical_update_screen_opened_on_another_group_turns_to_the_update_group_and_downloads()
        {
            var scene = Start("Setting");
            Installed("U10", "2.0.0");
            Open(scene);
            GUI.Click("Update");
            GUI.Click("Check");
            Shows(scene, "Checked");
            GUI.Click("Connection");
            Shows(scene, "Server address");
            SceneScript.Instance.Raise(Settings(scene), new Event { Name = "criticalUpdate" });
            Shows(scene, "Downloaded", "Install");
        }

        [Theory]
        [InlineData("U10N", "1.0.0", "Checked", "This is the latest version")]
        [InlineData("U10M", null, "Update failed", "Installed version 1.0.0")]
        public void A_check_without_a_newer_version_or_with_no_update_server_answer_says_so(string code, string serverVersion, string status, string text)
        {
            var scene = Start("Setting", productCode: code);
            Installed(code, serverVersion);
            Open(scene);
            GUI.Click("Update");
            GUI.Click("Check");
            Shows(scene, status, text);
        }
    }
}
