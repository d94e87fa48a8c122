// Stand-in of the Unity engine API (members called by the front end only; no renderer).
// Lights, animation, audio, sprites, canvas and drawing calls: they keep the state the code sets
// and reads back; nothing is drawn, played or animated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum LightType
	{
		Spot = 0,
		Directional = 1,
		Point = 2,
		Area = 3
	}

	public class Light : Behaviour
	{
		public LightType type { get; set; } = LightType.Point;
		public Color color { get; set; } = Color.white;
		public float intensity { get; set; } = 1f;
		public float range { get; set; } = 10f;
		public float spotAngle { get; set; } = 30f;
		public int cullingMask { get; set; } = -1;
	}

	// Keeps the state asked for; no animation is played.
	public class Animator : Behaviour
	{
		public float speed { get; set; } = 1f;

		// The state last asked to play (its hash) and whether playback was stopped.
		public int playingStateHash { get; private set; }
		public bool playbackStopped { get; private set; }

		public static int StringToHash(string name)
		{
			// A stable hash of the name (Unity uses CRC32 of the name; any stable value will do here).
			uint crc = 0xFFFFFFFFu;
			foreach (char ch in name ?? string.Empty)
			{
				crc ^= ch;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
			}
			return (int)(crc ^ 0xFFFFFFFFu);
		}

		public void Play(int stateNameHash) { Play(stateNameHash, -1, float.NegativeInfinity); }
		public void Play(int stateNameHash, int layer) { Play(stateNameHash, layer, float.NegativeInfinity); }
		/// <summary>
		/// The layer and normalizedTime arguments are ignored; only the state hash is kept.
		/// </summary>
		public void Play(int stateNameHash, int layer, float normalizedTime) { playingStateHash = stateNameHash; playbackStopped = false; }
		public void Play(string stateName) { Play(StringToHash(stateName)); }
		public void StartPlayback() { playbackStopped = false; }
		public void StopPlayback() { playbackStopped = true; }
	}

	public class Animation : Behaviour
	{
		public string playing { get; private set; }
		public bool isPlaying { get { return playing != null; } }

		/// <summary>
		/// This always returns true and records an empty name. In Unity, Play returns false when
		/// there is no default clip to play.
		/// </summary>
		public bool Play() { playing = string.Empty; return true; }
		public bool Play(string animation) { playing = animation; return true; }
		public void Stop() { playing = null; }
		public void Stop(string name) { if (playing == name) playing = null; }
		public bool IsPlaying(string name) { return playing == name; }
	}

	public sealed class AudioClip : Object
	{
		public float length { get; set; }
		public int samples { get; set; }
		public int channels { get; set; } = 1;
		public int frequency { get; set; } = 44100;
	}

	// Playing takes the clip's length of game time; nothing is heard.
	public class AudioSource : Behaviour
	{
		float mStartedAt = float.NegativeInfinity;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;

		public bool isPlaying
		{
			get { return clip != null && (loop ? !float.IsNegativeInfinity(mStartedAt) : Time.time - mStartedAt < clip.length); }
		}

		public void Play() { mStartedAt = Time.time; }
		public void Stop() { mStartedAt = float.NegativeInfinity; }
		/// <summary>
		/// Pause here clears the start time just as Stop does, so a later Play starts again from
		/// the beginning. In Unity, a paused source keeps its position and can resume with UnPause.
		/// </summary>
		public void Pause() { mStartedAt = float.NegativeInfinity; }
		/// <summary>
		/// The one-shot clip is dropped and isPlaying is not affected.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}

	public enum SpriteMeshType
	{
		FullRect = 0,
		Tight = 1
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; }
		public Vector4 border { get; private set; }
		public Bounds bounds { get { return new Bounds(new Vector3((rect.width / 2 - pivot.x) / pixelsPerUnit, (rect.height / 2 - pivot.y) / pixelsPerUnit, 0), new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0)); } }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f, 0, SpriteMeshType.Tight, Vector4.zero); }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return Create(texture, rect, pivot, pixelsPerUnit, 0, SpriteMeshType.Tight, Vector4.zero); }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType) { return Create(texture, rect, pivot, pixelsPerUnit, extrude, meshType, Vector4.zero); }

		// pivot is given relative to the rectangle (0..1) and kept in pixels, as in Unity.
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border)
		{
			var sprite = new Sprite();
			sprite.texture = texture;
			sprite.rect = rect;
			sprite.pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
			sprite.pixelsPerUnit = pixelsPerUnit;
			sprite.border = border;
			if (texture != null) sprite.name = texture.name;
			return sprite;
		}
	}

	public enum RenderMode
	{
		ScreenSpaceOverlay = 0,
		ScreenSpaceCamera = 1,
		WorldSpace = 2
	}

	public sealed class Canvas : Behaviour
	{
		public RenderMode renderMode { get; set; }
		public Camera worldCamera { get; set; }
		public float scaleFactor { get; set; } = 1f;
		public int sortingOrder { get; set; }
		public bool overrideSorting { get; set; }
		public float planeDistance { get; set; } = 100f;
	}

	// Drawing calls do nothing but count (nothing is rendered).
	public static class Graphics
	{
		public static int blitCount { get; private set; }
		public static int drawMeshCount { get; private set; }

		public static void Blit(Texture source, RenderTexture dest) { Blit(source, dest, null, -1); }
		public static void Blit(Texture source, RenderTexture dest, Material mat) { Blit(source, dest, mat, -1); }

		// The target takes the source target's colour when the source is a render texture.
		public static void Blit(Texture source, RenderTexture dest, Material mat, int pass)
		{
			blitCount++;
			var from = source as RenderTexture;
			if (dest != null && from != null) dest.clearColor = from.clearColor;
		}

		public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer) { drawMeshCount++; }
		public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Material material, int layer) { drawMeshCount++; }
		public static void DrawTexture(Rect screenRect, Texture texture) { }
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public static class QualitySettings
	{
		public static int antiAliasing { get; set; }
		public static int vSyncCount { get; set; } = 1;
		public static int GetQualityLevel() { return 0; }
		/// <summary>
		/// The level asked for is ignored, so GetQualityLevel keeps giving 0. In Unity the quality
		/// level actually changes.
		/// </summary>
		public static void SetQualityLevel(int index) { }
	}

	public enum CursorMode
	{
		Auto = 0,
		ForceSoftware = 1
	}

	public static class Cursor
	{
		// The cursor image last set (null: the system cursor).
		public static Texture2D texture { get; private set; }
		public static Vector2 hotspot { get; private set; }
		public static bool visible { get; set; } = true;

		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
		{
			Cursor.texture = texture;
			Cursor.hotspot = hotspot;
		}
	}
}
