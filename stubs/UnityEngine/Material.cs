// Stand-in of the Unity engine API (members called by the front end only; no renderer).
// Material is a property bag that gives back what was set; Shader is only a name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		static Dictionary<string, Shader> sShaders = new Dictionary<string, Shader>();
		static Dictionary<string, float> sGlobalFloats = new Dictionary<string, float>();

		Shader(string shaderName) { name = shaderName; }

		// Every name is found (there are no shader files to miss); one Shader per name.
		public static Shader Find(string name)
		{
			// Unity's Shader.Find returns null for a name with no shader behind it. This stub
			// makes and caches a Shader for any non-null name, so a misspelt name is never caught
			// here.
			if (name == null) return null;
			lock (sShaders)
			{
				Shader shader;
				if (!sShaders.TryGetValue(name, out shader) || shader == null)
					sShaders[name] = shader = new Shader(name);
				return shader;
			}
		}

		/// <summary>
		/// This is always true here, while Unity reports whether the shader can run on the current
		/// graphics device.
		/// </summary>
		public bool isSupported { get { return true; } }

		// Unity's queues: Geometry 2000, Transparent 3000 (taken from the shader's name here).
		public int renderQueue
		{
			// Unity reads the queue from the shader's Queue tag, but this stub guesses it from the
			// name: "UI/Text" gives 3000 and "Standard" gives 2000.
			get { return name.IndexOf("Transparent", StringComparison.OrdinalIgnoreCase) >= 0 || name.IndexOf("Text", StringComparison.OrdinalIgnoreCase) >= 0 ? 3000 : 2000; }
		}

		public static void SetGlobalFloat(string propertyName, float value) { lock (sGlobalFloats) sGlobalFloats[propertyName] = value; }
		public static float GetGlobalFloat(string propertyName)
		{
			lock (sGlobalFloats)
			{
				float value;
				return sGlobalFloats.TryGetValue(propertyName, out value) ? value : 0f;
			}
		}
	}

	public class Material : Object
	{
		static Material sDefault;

		Dictionary<string, float> mFloats = new Dictionary<string, float>();
		Dictionary<string, Color> mColors = new Dictionary<string, Color>();
		Dictionary<string, Vector4> mVectors = new Dictionary<string, Vector4>();
		Dictionary<string, Matrix4x4> mMatrices = new Dictionary<string, Matrix4x4>();
		Dictionary<string, Texture> mTextures = new Dictionary<string, Texture>();
		Dictionary<string, Vector2> mOffsets = new Dictionary<string, Vector2>();
		Dictionary<string, Vector2> mScales = new Dictionary<string, Vector2>();
		List<string> mKeywords = new List<string>();
		int mRenderQueue = -1;

		// The renderer that copied this material for itself (Renderer.material).
		internal object instanceOwner;

		// What a renderer without a material shows (Unity's "Default-Material").
		internal static Material Default
		{
			get
			{
				if (sDefault == null)
				{
					sDefault = new Material(Shader.Find("Standard"));
					sDefault.name = "Default-Material";
					sDefault.instanceOwner = typeof(Material);
				}
				return sDefault;
			}
		}

		public Material(Shader shader)
		{
			this.shader = shader;
			name = string.Empty;
		}

		// A copy of all the source's properties.
		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			foreach (var p in source.mFloats) mFloats[p.Key] = p.Value;
			foreach (var p in source.mColors) mColors[p.Key] = p.Value;
			foreach (var p in source.mVectors) mVectors[p.Key] = p.Value;
			foreach (var p in source.mMatrices) mMatrices[p.Key] = p.Value;
			foreach (var p in source.mTextures) mTextures[p.Key] = p.Value;
			foreach (var p in source.mOffsets) mOffsets[p.Key] = p.Value;
			foreach (var p in source.mScales) mScales[p.Key] = p.Value;
			mKeywords = new List<string>(source.mKeywords);
			mRenderQueue = source.mRenderQueue;
		}

		public Shader shader { get; set; }

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public Vector2 mainTextureOffset
		{
			get { return GetTextureOffset("_MainTex"); }
			set { SetTextureOffset("_MainTex", value); }
		}

		public Vector2 mainTextureScale
		{
			get { return GetTextureScale("_MainTex"); }
			set { SetTextureScale("_MainTex", value); }
		}

		// -1 means the shader's queue, as in Unity.
		public int renderQueue
		{
			get { return mRenderQueue >= 0 || shader == null ? mRenderQueue : shader.renderQueue; }
			set { mRenderQueue = value; }
		}

		public string[] shaderKeywords
		{
			get { return mKeywords.ToArray(); }
			set { mKeywords = value == null ? new List<string>() : new List<string>(value); }
		}

		public void EnableKeyword(string keyword) { if (!mKeywords.Contains(keyword)) mKeywords.Add(keyword); }
		public void DisableKeyword(string keyword) { mKeywords.Remove(keyword); }
		public bool IsKeywordEnabled(string keyword) { return mKeywords.Contains(keyword); }

		/// <summary>
		/// Unity answers from the properties the shader declares. This stub is true only for a name
		/// already set on this material, and a texture offset or scale set alone does not count.
		/// </summary>
		public bool HasProperty(string propertyName)
		{
			return mFloats.ContainsKey(propertyName) || mColors.ContainsKey(propertyName) || mVectors.ContainsKey(propertyName)
				|| mMatrices.ContainsKey(propertyName) || mTextures.ContainsKey(propertyName);
		}

		public void SetFloat(string propertyName, float value) { mFloats[propertyName] = value; }
		public float GetFloat(string propertyName) { float v; return mFloats.TryGetValue(propertyName, out v) ? v : 0f; }
		public void SetInt(string propertyName, int value) { SetFloat(propertyName, value); }
		public int GetInt(string propertyName) { return (int)GetFloat(propertyName); }

		// Instantiate(material): the copy gets its own property bag.
		internal override void OnCloned(Object original)
		{
			var source = (Material)original;
			var copy = new Material(source);
			mFloats = copy.mFloats;
			mColors = copy.mColors;
			mVectors = copy.mVectors;
			mMatrices = copy.mMatrices;
			mTextures = copy.mTextures;
			mOffsets = copy.mOffsets;
			mScales = copy.mScales;
			mKeywords = copy.mKeywords;
			instanceOwner = null;
		}

		// Colours and vectors share storage as in Unity; an unset _Color is white (the shaders'
		// usual default), any other unset colour is clear.
		public void SetColor(string propertyName, Color value) { mColors[propertyName] = value; mVectors.Remove(propertyName); }
		public Color GetColor(string propertyName)
		{
			Color c;
			if (mColors.TryGetValue(propertyName, out c)) return c;
			Vector4 v;
			if (mVectors.TryGetValue(propertyName, out v)) return new Color(v.x, v.y, v.z, v.w);
			return propertyName == "_Color" ? Color.white : Color.clear;
		}

		public void SetVector(string propertyName, Vector4 value) { mVectors[propertyName] = value; mColors.Remove(propertyName); }
		public Vector4 GetVector(string propertyName)
		{
			Vector4 v;
			if (mVectors.TryGetValue(propertyName, out v)) return v;
			Color c = GetColor(propertyName);
			return new Vector4(c.r, c.g, c.b, c.a);
		}

		public void SetMatrix(string propertyName, Matrix4x4 value) { mMatrices[propertyName] = value; }
		public Matrix4x4 GetMatrix(string propertyName) { Matrix4x4 m; return mMatrices.TryGetValue(propertyName, out m) ? m : Matrix4x4.identity; }

		public void SetTexture(string propertyName, Texture value) { mTextures[propertyName] = value; }
		public Texture GetTexture(string propertyName) { Texture t; return mTextures.TryGetValue(propertyName, out t) ? t : null; }

		public void SetTextureOffset(string propertyName, Vector2 offset) { mOffsets[propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { Vector2 v; return mOffsets.TryGetValue(propertyName, out v) ? v : Vector2.zero; }
		public void SetTextureScale(string propertyName, Vector2 scale) { mScales[propertyName] = scale; }
		public Vector2 GetTextureScale(string propertyName) { Vector2 v; return mScales.TryGetValue(propertyName, out v) ? v : Vector2.one; }
	}
}
