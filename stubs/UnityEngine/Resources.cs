// Stand-in of the Unity engine API (members called by the front end only; no renderer).
// Resources: assets the host registers (UnityEngine.Internal.Player.RegisterResource/RegisterPrefab), else text files
// under the host's resource folders (TextAsset). A missing prefab or text gives null, as in Unity; missing art
// (textures, materials, fonts, shaders...) gives a blank placeholder, one per path.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, Object> s_Placeholders = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		internal static readonly List<string> s_Folders = new List<string>();
		static readonly string[] s_TextExtensions = { ".txt", ".xml", ".bytes", ".json", ".csv", ".html", ".htm", ".yaml" };

		internal static void Register(string path, Object asset)
		{
			lock (s_Assets) s_Assets[Normalize(path)] = asset;
		}

		internal static void Clear()
		{
			lock (s_Assets) s_Assets.Clear();
			lock (s_Placeholders) s_Placeholders.Clear();
			lock (s_Folders) s_Folders.Clear();
		}

		static string Normalize(string path) { return (path ?? "").Replace('\\', '/').Trim('/'); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = Normalize(path);
			Object asset;
			lock (s_Assets) s_Assets.TryGetValue(key, out asset);
			if (asset != null)
			{
				if (systemTypeInstance.IsInstanceOfType(asset)) return asset;
				GameObject go = asset as GameObject;
				if (go != null && typeof(Component).IsAssignableFrom(systemTypeInstance)) return go.GetComponent(systemTypeInstance);
				return null;
			}
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
			{
				TextAsset text = LoadText(key);
				if (text != null) return text;
			}
			return Placeholder(key, systemTypeInstance);
		}

		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
		/// <summary>
		/// Unlike Unity, this finds only registered assets. Text files under the resource folders
		/// and placeholders are never returned.
		/// </summary>
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			string key = Normalize(path);
			List<Object> r = new List<Object>();
			lock (s_Assets)
				foreach (KeyValuePair<string, Object> kv in s_Assets)
					if ((key.Length == 0 || kv.Key.StartsWith(key + "/", StringComparison.OrdinalIgnoreCase)) && systemTypeInstance.IsInstanceOfType(kv.Value))
						r.Add(kv.Value);
			return r.ToArray();
		}
		public static T[] LoadAll<T>(string path) where T : Object
		{
			Object[] all = LoadAll(path, typeof(T));
			T[] r = new T[all.Length];
			for (int i = 0; i < all.Length; i++) r[i] = (T)all[i];
			return r;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
		/// <summary>
		/// Nothing is unloaded here, and the returned operation does no work.
		/// </summary>
		public static void UnloadAsset(Object assetToUnload) { }

		// Unity drops the extension from a resource path: "a/b" finds "a/b.xml" (and "a/b.xml" finds "a/b.xml.txt"...).
		static TextAsset LoadText(string key)
		{
			string[] folders;
			lock (s_Folders) folders = s_Folders.ToArray();
			foreach (string folder in folders)
			{
				string basePath = Path.Combine(folder, key.Replace('/', Path.DirectorySeparatorChar));
				foreach (string ext in s_TextExtensions)
				{
					string file = basePath + ext;
					if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(key) };
				}
			}
			return null;
		}

		// Art that is not there: a blank object of the asked type (prefabs, components and texts stay null).
		static Object Placeholder(string key, Type type)
		{
			if (type == typeof(Object) || typeof(GameObject).IsAssignableFrom(type) || typeof(Component).IsAssignableFrom(type)
				|| typeof(TextAsset).IsAssignableFrom(type) || type.IsAbstract)
				return null;
			lock (s_Placeholders)
			{
				Object o;
				// Placeholders are keyed by type and path together, so a texture and a material
				// asked for at the same path get separate blanks.
				if (s_Placeholders.TryGetValue(type.FullName + ":" + key, out o)) return o;
				o = MakeBlank(type);
				if (o != null)
				{
					o.name = Path.GetFileName(key);
					s_Placeholders[type.FullName + ":" + key] = o;
				}
				return o;
			}
		}

		static Object MakeBlank(Type type)
		{
			if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(64, 64);
			if (type == typeof(Material)) return new Material(Material.Default);
			if (type == typeof(Shader)) return Shader.Find("Hidden/Missing");
			try { return (Object)Activator.CreateInstance(type, true); }
			catch (MissingMethodException) { return null; }
		}
	}

	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;

		public TextAsset() { m_Bytes = new byte[0]; }
		public TextAsset(string text) { m_Bytes = System.Text.Encoding.UTF8.GetBytes(text ?? ""); }
		internal TextAsset(byte[] bytes) { m_Bytes = bytes; }

		public string text
		{
			get
			{
				int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
				return System.Text.Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
			}
		}
		public byte[] bytes { get { return m_Bytes; } }
		public override string ToString() { return text; }
	}
}
