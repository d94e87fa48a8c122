// Stand-in of the Unity engine API (members called by the front end only; no renderer).
// Textures keep their size, settings and pixels; EncodeToPNG writes a real PNG of the pixels.
// Nothing is rendered, so ReadPixels copies the colour the render target was last cleared to.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum TextureFormat
	{
		Alpha8 = 1,
		ARGB4444 = 2,
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5,
		RGB565 = 7,
		DXT1 = 10,
		DXT5 = 12,
		RGBA4444 = 13,
		BGRA32 = 14
	}

	public enum RenderTextureFormat
	{
		ARGB32 = 0,
		Depth = 1,
		ARGBHalf = 2,
		Shadowmap = 3,
		RGB565 = 4,
		ARGB4444 = 5,
		ARGB1555 = 6,
		Default = 7,
		DefaultHDR = 9
	}

	public enum TextureWrapMode
	{
		Repeat = 0,
		Clamp = 1
	}

	public enum FilterMode
	{
		Point = 0,
		Bilinear = 1,
		Trilinear = 2
	}

	public class Texture : Object
	{
		protected int mWidth, mHeight;

		public virtual int width { get { return mWidth; } set { mWidth = value; } }
		public virtual int height { get { return mHeight; } set { mHeight = value; } }
		public TextureWrapMode wrapMode { get; set; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public int anisoLevel { get; set; } = 1;
		public float mipMapBias { get; set; }
	}

	public class Texture2D : Texture
	{
		Color[] mPixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height, format, mipmap, false) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear)
		{
			mWidth = width;
			mHeight = height;
			this.format = format;
			mipmapCount = mipmap ? 1 + (int)Math.Floor(Math.Log(Math.Max(1, Math.Max(width, height)), 2)) : 1;
			mPixels = new Color[Math.Max(0, width * height)];
		}

		public TextureFormat format { get; private set; }
		public int mipmapCount { get; private set; }

		/// <summary>
		/// The hasMipMap argument is ignored here, so mipmapCount keeps the value set by the
		/// constructor. Unity instead builds or drops the mipmap chain from that argument.
		/// </summary>
		public bool Resize(int width, int height, TextureFormat format, bool hasMipMap)
		{
			mWidth = width;
			mHeight = height;
			this.format = format;
			mPixels = new Color[Math.Max(0, width * height)];
			return true;
		}

		public bool Resize(int width, int height) { return Resize(width, height, format, mipmapCount > 1); }

		int Index(int x, int y)
		{
			if (wrapMode == TextureWrapMode.Repeat)
			{
				x = ((x % mWidth) + mWidth) % mWidth;
				y = ((y % mHeight) + mHeight) % mHeight;
			}
			else
			{
				x = Mathf.Clamp(x, 0, mWidth - 1);
				y = Mathf.Clamp(y, 0, mHeight - 1);
			}
			return y * mWidth + x;
		}

		public Color GetPixel(int x, int y) { return mPixels.Length == 0 ? Color.clear : mPixels[Index(x, y)]; }

		// Pixels outside the texture are ignored, as in Unity.
		public void SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= mWidth || y >= mHeight) return;
			mPixels[y * mWidth + x] = color;
		}

		public Color[] GetPixels() { return (Color[])mPixels.Clone(); }

		public void SetPixels(Color[] colors)
		{
			if (colors == null || colors.Length != mPixels.Length)
				throw new ArgumentException("Texture2D.SetPixels: array size does not match texture size");
			mPixels = (Color[])colors.Clone();
		}

		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					SetPixel(x + i, y + j, colors[j * blockWidth + i]);
		}

		public Color32[] GetPixels32()
		{
			var result = new Color32[mPixels.Length];
			for (int i = 0; i < result.Length; i++) result[i] = mPixels[i];
			return result;
		}

		public void SetPixels32(Color32[] colors)
		{
			var result = new Color[colors.Length];
			for (int i = 0; i < result.Length; i++) result[i] = colors[i];
			SetPixels(result);
		}

		/// <summary>
		/// Every Apply overload does nothing in this stub, since there is no GPU copy. In Unity,
		/// Apply uploads the changed pixels, and passing makeNoLongerReadable as true makes later
		/// pixel reads fail; here those reads keep working.
		/// </summary>
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }

		// Copies a rectangle of the active render target (the screen when none is active) to
		// (destX, destY). Nothing is drawn, so the rectangle has the target's clear colour.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			RenderTexture target = RenderTexture.active;
			Color fill = target != null ? target.clearColor : RenderTexture.screenClearColor;
			int w = (int)source.width, h = (int)source.height;
			for (int j = 0; j < h; j++)
				for (int i = 0; i < w; i++)
					SetPixel(destX + i, destY + j, fill);
		}

		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { ReadPixels(source, destX, destY); }

		// An 8-bit RGBA PNG of the pixels (Unity's row 0 is the bottom row).
		public byte[] EncodeToPNG()
		{
			int w = Math.Max(1, mWidth), h = Math.Max(1, mHeight);
			var raw = new byte[h * (1 + w * 4)];
			int k = 0;
			for (int row = 0; row < h; row++)
			{
				raw[k++] = 0;
				int y = h - 1 - row;
				for (int x = 0; x < w; x++)
				{
					Color32 c = x < mWidth && y < mHeight ? (Color32)mPixels[y * mWidth + x] : new Color32(0, 0, 0, 0);
					raw[k++] = c.r;
					raw[k++] = c.g;
					raw[k++] = c.b;
					raw[k++] = c.a;
				}
			}
			return Png.Encode(w, h, raw);
		}
	}

	public class RenderTexture : Texture
	{
		static RenderTexture sActive;

		// The colour a camera last cleared this target (or the screen) to; what ReadPixels reads.
		internal Color clearColor = Color.black;
		internal static Color screenClearColor = Color.black;

		public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			mWidth = width;
			mHeight = height;
			this.depth = depth;
			this.format = format;
		}

		public static RenderTexture active
		{
			get { return sActive; }
			set { sActive = value; }
		}

		public int depth { get; set; }
		public RenderTextureFormat format { get; set; }
		public bool useMipMap { get; set; }
		public int antiAliasing { get; set; } = 1;
		public bool isPowerOfTwo { get; set; }
		public bool IsCreated() { return mCreated; }
		bool mCreated;

		public bool Create()
		{
			mCreated = true;
			return true;
		}

		public void Release() { mCreated = false; }
		public void DiscardContents() { }

		/// <summary>
		/// This stub builds a new texture on each call, and ReleaseTemporary does nothing. Unity
		/// hands out textures from a pool and takes them back on release.
		/// </summary>
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer) { return new RenderTexture(width, height, depthBuffer); }
		public static void ReleaseTemporary(RenderTexture temp) { }
	}

	// Writes PNG files: signature, IHDR, one zlib IDAT, IEND.
	internal static class Png
	{
		static uint[] sCrcTable;

		internal static byte[] Encode(int width, int height, byte[] rgbaRowsWithFilterByte)
		{
			var output = new MemoryStream();
			output.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			var header = new byte[13];
			PutInt(header, 0, width);
			PutInt(header, 4, height);
			header[8] = 8;  // bit depth
			header[9] = 6;  // colour type RGBA
			WriteChunk(output, "IHDR", header);
			WriteChunk(output, "IDAT", Zlib(rgbaRowsWithFilterByte));
			WriteChunk(output, "IEND", new byte[0]);
			return output.ToArray();
		}

		static byte[] Zlib(byte[] data)
		{
			var ms = new MemoryStream();
			ms.WriteByte(0x78);
			ms.WriteByte(0x9C);
			using (var deflate = new DeflateStream(ms, CompressionMode.Compress, true))
				deflate.Write(data, 0, data.Length);
			uint a = 1, b = 0;
			foreach (byte d in data)
			{
				a = (a + d) % 65521;
				b = (b + a) % 65521;
			}
			var adler = new byte[4];
			PutInt(adler, 0, (int)((b << 16) | a));
			ms.Write(adler, 0, 4);
			return ms.ToArray();
		}

		static void WriteChunk(Stream output, string type, byte[] data)
		{
			var len = new byte[4];
			PutInt(len, 0, data.Length);
			output.Write(len, 0, 4);
			var body = new byte[4 + data.Length];
			for (int i = 0; i < 4; i++) body[i] = (byte)type[i];
			Array.Copy(data, 0, body, 4, data.Length);
			output.Write(body, 0, body.Length);
			var crc = new byte[4];
			PutInt(crc, 0, (int)Crc(body));
			output.Write(crc, 0, 4);
		}

		static uint Crc(byte[] bytes)
		{
			if (sCrcTable == null)
			{
				var table = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint c = n;
					for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					table[n] = c;
				}
				sCrcTable = table;
			}
			uint crc = 0xFFFFFFFFu;
			foreach (byte x in bytes) crc = sCrcTable[(crc ^ x) & 0xFF] ^ (crc >> 8);
			return crc ^ 0xFFFFFFFFu;
		}

		static void PutInt(byte[] buffer, int offset, int value)
		{
			buffer[offset] = (byte)(value >> 24);
			buffer[offset + 1] = (byte)(value >> 16);
			buffer[offset + 2] = (byte)(value >> 8);
			buffer[offset + 3] = (byte)value;
		}
	}
}
