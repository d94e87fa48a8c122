// Stand-in of the Unity engine API (members called by the front end only; no renderer).
// SystemInfo reads this machine; deviceUniqueIdentifier is stable per machine (it keys the settings' encryption).
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public enum DeviceType { Unknown = 0, Handheld = 1, Console = 2, Desktop = 3 }

	public static class SystemInfo
	{
		static string s_Id;

		static string ReadFirst(params string[] paths)
		{
			foreach (string p in paths)
			{
				try { if (File.Exists(p)) { string s = File.ReadAllText(p).Trim(); if (s.Length > 0) return s; } }
				catch (Exception) { }
			}
			return null;
		}

		// SHA-1 (hex) of the machine id, or of the machine's name when there is none.
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (s_Id == null)
				{
					string seed = ReadFirst("/etc/machine-id", "/var/lib/dbus/machine-id") ?? Environment.MachineName;
					using (SHA1 sha = SHA1.Create())
					{
						StringBuilder sb = new StringBuilder();
						foreach (byte b in sha.ComputeHash(Encoding.UTF8.GetBytes(seed))) sb.Append(b.ToString("x2"));
						s_Id = sb.ToString();
					}
				}
				return s_Id;
			}
		}

		public static string deviceModel
		{
			get { return ReadFirst("/sys/class/dmi/id/product_name") ?? "PC"; }
		}
		public static string deviceName { get { return Environment.MachineName; } }
		public static DeviceType deviceType { get { return DeviceType.Desktop; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
		public static string processorType { get { return Environment.Is64BitOperatingSystem ? "x86_64" : "x86"; } }

		// Megabytes of RAM (from /proc/meminfo where there is one).
		public static int systemMemorySize
		{
			get
			{
				string info = ReadFirst("/proc/meminfo");
				if (info != null)
				{
					foreach (string line in info.Split('\n'))
					{
						if (!line.StartsWith("MemTotal:")) continue;
						long kb;
						if (long.TryParse(line.Substring(9).Replace("kB", "").Trim(), out kb)) return (int)(kb / 1024);
					}
				}
				return 0;
			}
		}

		// What Unity reports when it runs without a graphics device.
		public static string graphicsDeviceVersion { get { return "NULL 1.0 [1.0]"; } }
		public static string graphicsDeviceName { get { return "Null Device"; } }
		public static string graphicsDeviceVendor { get { return ""; } }
		public static int graphicsMemorySize { get { return 0; } }
		public static int graphicsShaderLevel { get { return 0; } }
		public static bool supportsRenderTextures { get { return true; } }
		public static int maxTextureSize { get { return 8192; } }
	}
}
