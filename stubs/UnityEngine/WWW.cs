// Stand-in of the Unity engine API (members called by the front end only; no renderer).
// WWW downloads on a worker thread (http, https, file); AssetBundle keeps the bytes it was given.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		readonly object m_Lock = new object();
		byte[] m_Bytes;
		string m_Error;
		float m_Progress;
		bool m_Done;

		public WWW(string url) : this(url, null) { }
		public WWW(string url, byte[] postData)
		{
			this.url = url;
			ThreadPool.QueueUserWorkItem(_ => Fetch(postData));
		}

		void Fetch(byte[] postData)
		{
			try
			{
				WebRequest req = WebRequest.Create(url);
				if (postData != null)
				{
					req.Method = "POST";
					req.ContentType = "application/x-www-form-urlencoded";
					using (Stream s = req.GetRequestStream()) s.Write(postData, 0, postData.Length);
				}
				using (WebResponse resp = req.GetResponse())
				using (Stream s = resp.GetResponseStream())
				{
					long total = resp.ContentLength;
					MemoryStream ms = new MemoryStream();
					byte[] buf = new byte[16384];
					int n;
					while ((n = s.Read(buf, 0, buf.Length)) > 0)
					{
						ms.Write(buf, 0, n);
						if (total > 0) lock (m_Lock) m_Progress = Math.Min(0.99f, (float)ms.Length / total);
					}
					lock (m_Lock) m_Bytes = ms.ToArray();
				}
			}
			catch (WebException e)
			{
				HttpWebResponse r = e.Response as HttpWebResponse;
				lock (m_Lock) m_Error = r != null ? (int)r.StatusCode + " " + r.StatusDescription : e.Message;
			}
			catch (Exception e)
			{
				lock (m_Lock) m_Error = e.Message;
			}
			lock (m_Lock) { m_Progress = 1f; m_Done = true; }
		}

		public string url { get; private set; }
		public bool isDone { get { lock (m_Lock) return m_Done; } }
		public float progress { get { lock (m_Lock) return m_Progress; } }
		public string error { get { lock (m_Lock) return m_Done ? m_Error : null; } }
		public byte[] bytes { get { lock (m_Lock) return m_Bytes ?? new byte[0]; } }
		public int bytesDownloaded { get { return bytes.Length; } }
		public string text { get { byte[] b = bytes; return Encoding.UTF8.GetString(b); } }
		public override bool keepWaiting { get { return !isDone; } }
		/// <summary>
		/// Does nothing here. Unity's Dispose stops an unfinished download and frees it, while this
		/// stub's worker goes on to the end.
		/// </summary>
		public void Dispose() { }

		public static string EscapeURL(string s) { return EscapeURL(s, Encoding.UTF8); }
		// Unity's form encoding: space as '+', other reserved characters as %XX (lower-case hex).
		public static string EscapeURL(string s, Encoding e)
		{
			if (s == null) return null;
			if (s.Length == 0) return "";
			StringBuilder sb = new StringBuilder();
			foreach (byte b in e.GetBytes(s))
			{
				char c = (char)b;
				if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '*')
					sb.Append(c);
				else if (c == ' ') sb.Append('+');
				else sb.Append('%').Append(b.ToString("x2"));
			}
			return sb.ToString();
		}
		public static string UnEscapeURL(string s) { return UnEscapeURL(s, Encoding.UTF8); }
		public static string UnEscapeURL(string s, Encoding e)
		{
			if (s == null) return null;
			MemoryStream ms = new MemoryStream();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '+') ms.WriteByte((byte)' ');
				else if (c == '%' && i + 2 < s.Length)
				{
					ms.WriteByte(Convert.ToByte(s.Substring(i + 1, 2), 16));
					i += 2;
				}
				else foreach (byte b in e.GetBytes(c.ToString())) ms.WriteByte(b);
			}
			return e.GetString(ms.ToArray());
		}
	}

	// The bundle's bytes are kept; this stand-in cannot read Unity's bundle format, so it holds no assets.
	public class AssetBundle : Object
	{
		internal byte[] m_Bytes;

		public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
		{
			return new AssetBundleCreateRequest(new AssetBundle { m_Bytes = binary, name = "AssetBundle" });
		}
		public static AssetBundle CreateFromMemoryImmediate(byte[] binary) { return new AssetBundle { m_Bytes = binary }; }
		public static AssetBundle LoadFromMemory(byte[] binary) { return CreateFromMemoryImmediate(binary); }
		public bool Contains(string name) { return false; }
		public Object LoadAsset(string name) { return null; }
		public T LoadAsset<T>(string name) where T : Object { return null; }
		public Object Load(string name) { return null; }
		public string[] GetAllAssetNames() { return new string[0]; }
		/// <summary>
		/// Frees nothing here, unlike Unity's Unload, which releases the bundle and, given true,
		/// the objects loaded from it.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { }
	}

	public class AssetBundleCreateRequest : AsyncOperation
	{
		/// <summary>
		/// The request is done as soon as it is made, while Unity's finishes loading over later
		/// frames.
		/// </summary>
		internal AssetBundleCreateRequest(AssetBundle bundle) { assetBundle = bundle; isDone = true; }
		public AssetBundle assetBundle { get; private set; }
	}
}
