// Stand-in of the Unity engine API (members called by the front end only; no renderer).
// Paths are settable by the host; Quit and OpenURL are recorded (UnityEngine.Internal.Player reads them);
// CaptureScreenshot writes a blank PNG of the screen's size.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
		WindowsEditor = 7, IPhonePlayer = 8, XBOX360 = 10, PS3 = 9, Android = 11, LinuxPlayer = 13, LinuxEditor = 16,
		WebGLPlayer = 17, WSAPlayerX86 = 18, WSAPlayerX64 = 19, WSAPlayerARM = 20, TizenPlayer = 23, PSP2 = 24, PS4 = 25,
		XboxOne = 27, SamsungTVPlayer = 28, WiiU = 30, tvOS = 31
	}

	public enum SystemLanguage { English = 10, Russian = 30, Unknown = 42 }
	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

	public static class Application
	{
		internal static volatile bool s_QuitRequested;
		internal static readonly List<string> s_OpenedUrls = new List<string>();

		static string Base { get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\'); } }

		public static string dataPath { get; set; } = Path.Combine(Base, "Data");
		public static string streamingAssetsPath { get; set; } = Path.Combine(Path.Combine(Base, "Data"), "StreamingAssets");
		public static string persistentDataPath { get; set; } =
			Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "evvoLin");
		public static string temporaryCachePath { get; set; } = Path.GetTempPath();
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
		public static bool isEditor { get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.LinuxEditor; } }
		public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
		public static bool isPlaying { get { return true; } }
		/// <summary>
		/// This is fixed at true here, while Unity reports whether the player window has focus.
		/// </summary>
		public static bool isFocused { get { return true; } }
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; } = -1;
		public static string version { get; set; } = "1.0";
		/// <summary>
		/// This is a fixed string here, while Unity reports the running engine's version.
		/// </summary>
		public static string unityVersion { get { return "5.4.0f3"; } }
		public static string productName { get; set; } = "ZALNELIX";
		public static string companyName { get; set; } = "";
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		/// <summary>
		/// Both values are fixed here, while Unity gives the index and name of the scene that is
		/// loaded.
		/// </summary>
		public static int loadedLevel { get { return 0; } }
		public static string loadedLevelName { get { return ""; } }

		public static void Quit() { s_QuitRequested = true; }

		public static void OpenURL(string url) { lock (s_OpenedUrls) s_OpenedUrls.Add(url); }

		public static void CaptureScreenshot(string filename) { CaptureScreenshot(filename, 1); }
		public static void CaptureScreenshot(string filename, int superSize)
		{
			int k = Math.Max(1, superSize);
			string path = Path.IsPathRooted(filename) ? filename : Path.Combine(Environment.CurrentDirectory, filename);
			string dir = Path.GetDirectoryName(path);
			if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
			int w = Math.Max(1, Screen.width * k), h = Math.Max(1, Screen.height * k);
			// nothing is drawn: every pixel has the colour the camera cleared the screen to
			Color32 c = RenderTexture.screenClearColor;
			byte[] raw = new byte[h * (1 + w * 4)];
			for (int i = 0, y = 0; y < h; y++)
			{
				raw[i++] = 0;
				for (int x = 0; x < w; x++) { raw[i++] = c.r; raw[i++] = c.g; raw[i++] = c.b; raw[i++] = 255; }
			}
			File.WriteAllBytes(path, Png.Encode(w, h, raw));
		}
	}
}
