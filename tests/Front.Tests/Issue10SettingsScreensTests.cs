using System;
using System.IO;
using System.Linq;
using System.Reflection;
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
    /// Issue 10: the settings (SettingControl), login/PIN (AuthControl) and updater screens, run from the program's start
    /// through the host and SceneScript on their layouts (StreamingAssets/Tests/Setting.xml, Auth.xml, Updater.xml).
    /// </summary>
    [Collection("Front")]
    public class Issue10SettingsScreensTests
    {
        /// <summary>
        /// A start of the program on one layout, as Front.Start does, with a database that a restart keeps (so a second
        /// start finds what the first stored) and product code U10 at the stand-in server.
        /// </summary>
        private static ScenePlayer Start(string layout, bool restart = false, string productCode = "U10")
        {
            string data = Front.DataFolder(), db = Path.Combine(Front.Folder, "issue10-db");
            Front.AddLayout(data, layout);
            if (!restart && Directory.Exists(db)) Directory.Delete(db, true);
            typeof(Bootstrapper).GetField("initialized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            typeof(InputMaster).GetProperty("Instance").SetValue(null, null);
            var scene = new ScenePlayer("DataPath=" + data, "PersistentDataPath=" + db, "ServerUrl=" + Front.Server.BaseUrl, "ProductCode=" + productCode);
            scene.Load();
            scene.Frame();
            Assert.True(Front.Until(scene, () => Front.Shown(scene, layout)), scene.Hierarchy());
            return scene;
        }

        private static T Get<T>() { return (T)ServiceLocator.Current.GetService(typeof(T)); }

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

            string hierarchy = Start("Auth", restart: true).Hierarchy();
            foreach (string text in new[] { login, rememberText, device ?? Get<ISystemInfo>().DeviceID })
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

    }
}
