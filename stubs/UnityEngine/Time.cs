// Stand-in of the Unity engine API (members called by the front end only; no renderer).
// Time is advanced by the host loop (UnityEngine.Internal.Player.Frame).
using System.Diagnostics;

namespace UnityEngine
{
	public static class Time
	{
		static readonly Stopwatch s_Clock = Stopwatch.StartNew();
		static float s_DeltaTime, s_Time, s_UnscaledDeltaTime, s_UnscaledTime;
		static int s_FrameCount;

		public static float deltaTime { get { return s_DeltaTime; } }
		public static float time { get { return s_Time; } }
		public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }
		public static float unscaledTime { get { return s_UnscaledTime; } }
		/// <summary>
		/// Unlike Unity, this is the unsmoothed deltaTime, and the next two simply equal time.
		/// </summary>
		public static float smoothDeltaTime { get { return s_DeltaTime; } }
		public static float timeSinceLevelLoad { get { return s_Time; } }
		public static float fixedTime { get { return s_Time; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float maximumDeltaTime { get; set; } = 1f / 3f;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get { return s_FrameCount; } }
		public static int renderedFrameCount { get { return s_FrameCount; } }
		public static float realtimeSinceStartup { get { return (float)s_Clock.Elapsed.TotalSeconds; } }
		public static int captureFramerate { get; set; }

		internal static void Reset()
		{
			s_FrameCount = 0;
			s_DeltaTime = s_Time = s_UnscaledDeltaTime = s_UnscaledTime = 0f;
			timeScale = 1f;
		}

		internal static void Advance(float dt)
		{
			s_FrameCount++;
			s_UnscaledDeltaTime = dt;
			s_UnscaledTime += dt;
			// dt is not capped at maximumDeltaTime, unlike Unity.
			s_DeltaTime = dt * timeScale;
			s_Time += s_DeltaTime;
		}
	}
}
