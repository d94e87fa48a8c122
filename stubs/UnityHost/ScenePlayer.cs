// Stand-in for the Unity player's part of the front end (010), which can't be had here: it builds the objects the
// scene file holds (the scene root with SceneScript and WidgetScript, its child Camera tagged MainCamera, the Cache
// object), sets SceneScript's inspector values, the Application paths and the Screen size, wakes the scene and plays
// frames through UnityEngine.Internal.Player until Application.Quit() or a frame limit, then prints what Unity's
// Hierarchy window would show. The frame loop runs on the calling (main) thread; the presenter's workers wait for it.
//
//   mono ZalnelixPlayer.exe                  TestMode (default): the first layout of StreamingAssets/Tests, test picker
//   mono ZalnelixPlayer.exe TextStack        the one argument is SceneScript's: runs that test layout, saves
//                                            Screenshot/TextStack.png two folders above Data, quits
//   mono ZalnelixPlayer.exe TestMode=false   the start informer through the load chain (local Widgets, then the server)
// Key=Value arguments, or lines of ZalnelixPlayer.ini next to the exe, set SceneScript's public fields (TestMode,
// ServerUrl, StartInformer, Tenant, Proxy, ProductCode, Role, *Loader, ...) and the host's own settings:
// Frames (600), DeltaTime (1/60), RealTime (true in the exe: frames paced to the clock), Width/Height (1600x900),
// DataPath (<exe folder>/Data), PersistentDataPath, ReportServer (127.0.0.1:10017: the host:port written into the
// app's ReportServer setting once SceneScript has started, and again whenever a login's cleanup has wiped it, so that
// no run sends the trend reports to the address the code names; a layout's "setting" command may still change it).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using CommonServiceLocator;
using evvoLin.Platform.Mobile.BL;
using evvoLin.Platform.Mobile.BL.Settings;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityHost
{
	public class ScenePlayer
	{
		public int Frames = 600;
		public float DeltaTime = 1f / 60f;
		public bool RealTime;
		public int Width = 1600, Height = 900;
		public string DataPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
		public string PersistentDataPath = Application.persistentDataPath;
		public string ReportServer = "127.0.0.1:10017";
		ISettingProvider settings;
		/// <summary>SceneScript's inspector values by field name, set before the scene wakes.</summary>
		public readonly Dictionary<string, string> Inspector = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		public GameObject Root { get; private set; }
		public SceneScript Scene { get; private set; }
		public Camera Camera { get; private set; }
		public GameObject Cache { get; private set; }

		/// <summary>Key=Value settings (host fields first, then SceneScript's); a bare word is left to SceneScript.</summary>
		public ScenePlayer(params string[] settings)
		{
			foreach (string s in settings)
			{
				int eq = s.IndexOf('=');
				if (eq <= 0) continue;
				string key = s.Substring(0, eq).Trim(), value = s.Substring(eq + 1).Trim();
				FieldInfo own = typeof(ScenePlayer).GetField(key, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
				if (own != null && own.Name != "Inspector") own.SetValue(this, Convert.ChangeType(value, own.FieldType, CultureInfo.InvariantCulture));
				else if (Field(key) != null) Inspector[key] = value;
				else throw new ArgumentException("unknown setting: " + key);
			}
		}

		static FieldInfo Field(string name)
		{
			FieldInfo f = typeof(SceneScript).GetField(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
			return f != null && (f.FieldType == typeof(bool) || f.FieldType == typeof(string) || f.FieldType == typeof(float)) ? f : null;
		}

		/// <summary>An empty scene, then the scene file's objects, woken at once as a scene load does; Start runs on the first frame.</summary>
		public void Load()
		{
			Player.Reset();
			settings = null;
			Screen.width = Width;
			Screen.height = Height;
			Application.dataPath = DataPath;
			Application.streamingAssetsPath = Path.Combine(DataPath, "StreamingAssets");
			Application.persistentDataPath = PersistentDataPath;
			Directory.CreateDirectory(PersistentDataPath);

			Root = new GameObject("Scene");
			Root.SetActive(false);
			Root.AddComponent<WidgetScript>();
			Scene = Root.AddComponent<SceneScript>();
			Root.AddComponent<SoundBlaster>();   // the scene's sound singleton: InputMaster plays its click on every button
			var cameraObject = new GameObject("Main Camera") { tag = "MainCamera" };
			cameraObject.transform.SetParent(Root.transform, false);
			cameraObject.transform.localPosition = new Vector3(0f, 0f, -100f);
			Camera = cameraObject.AddComponent<Camera>();
			Camera.orthographic = true;
			Cache = new GameObject("Cache");
			Scene.MainCamera = Camera;
			Scene.Cache = Cache;
			foreach (var pair in Inspector)
			{
				FieldInfo f = Field(pair.Key);
				f.SetValue(Scene, Convert.ChangeType(pair.Value, f.FieldType, CultureInfo.InvariantCulture));
			}
			Root.SetActive(true);
		}

		/// <summary>One frame (Update, coroutines, LateUpdate, OnGUI); with RealTime it lasts DeltaTime on the clock.</summary>
		public void Frame()
		{
			DateTime end = DateTime.UtcNow.AddSeconds(DeltaTime);
			Player.Frame(DeltaTime);
			// SceneScript's Start has set up the program's container: the report server is the host's while none is set.
			if (SceneScript.Instance == Scene && (settings == null || settings.GetSetting(SettingCode.ReportServer, (string)null) == null))
				(settings = ServiceLocator.Current.GetInstance<ISettingProvider>()).SetSetting(SettingCode.ReportServer, ReportServer);
			TimeSpan left = end - DateTime.UtcNow;
			if (RealTime && left > TimeSpan.Zero) Thread.Sleep(left);
			else Thread.Yield();
		}

		/// <summary>Frames until done() holds (checked after each frame), Application.Quit() or maxFrames; false if done() never held.</summary>
		public bool RunUntil(Func<bool> done, int maxFrames)
		{
			for (int n = 0; n < maxFrames && !Player.QuitRequested; n++)
			{
				Frame();
				if (done()) return true;
			}
			return false;
		}

		/// <summary>Frames until Application.Quit() or Frames; then OnApplicationQuit. Returns the frames played.</summary>
		public int Run()
		{
			int n = 0;
			while (n < Frames && !Player.QuitRequested) { Frame(); n++; }
			Player.Shutdown();
			return n;
		}

		/// <summary>Loads the scene, runs it and returns its hierarchy (in-process use).</summary>
		public static string Run(params string[] settings)
		{
			var player = new ScenePlayer(settings);
			player.Load();
			player.Run();
			return player.Hierarchy();
		}

		/// <summary>
		/// What Unity's Hierarchy window shows: each live GameObject indented by depth, "[x]" active or "[ ]" inactive
		/// (its own flag), and the text of its TextMesh in quotes.
		/// </summary>
		public string Hierarchy()
		{
			var text = new StringBuilder();
			foreach (GameObject go in Player.RootObjects()) Print(go.transform, 0, text);
			return text.ToString();
		}

		static void Print(Transform t, int depth, StringBuilder text)
		{
			GameObject go = t.gameObject;
			text.Append(' ', depth * 2).Append(go.activeSelf ? "[x] " : "[ ] ").Append(go.name);
			TextMesh mesh = go.GetComponent<TextMesh>();
			if (mesh != null) text.Append(" \"").Append((mesh.text ?? string.Empty).Replace("\n", "\\n")).Append('"');
			text.Append('\n');
			for (int i = 0; i < t.childCount; i++) Print(t.GetChild(i), depth + 1, text);
		}

		public static int Main(string[] args)
		{
			string ini = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZalnelixPlayer.ini");
			var settings = new List<string> { "RealTime=true" };
			if (File.Exists(ini)) settings.AddRange(File.ReadAllLines(ini).Where(l => !l.TrimStart().StartsWith("#")));
			settings.AddRange(args);
			ScenePlayer player;
			try { player = new ScenePlayer(settings.ToArray()); }
			catch (Exception e) when (e is ArgumentException || e is FormatException)
			{
				Console.Error.WriteLine(e.Message);
				return 2;
			}
			player.Load();
			int frames = player.Run();
			Console.WriteLine("--- Hierarchy after {0} frames{1}", frames, Player.QuitRequested ? " (Application.Quit)" : "");
			Console.Write(player.Hierarchy());
			return 0;
		}
	}
}
