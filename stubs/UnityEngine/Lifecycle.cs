// Stand-in of the Unity engine API (members called by the front end only; no renderer).
// Sends Unity's messages (Awake, OnEnable, Start, Update...) to MonoBehaviours by reflection,
// and Player: the hook a host program uses to run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Internal;

namespace UnityEngine
{
	static class Lifecycle
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();

		internal static List<MonoBehaviour> Behaviours() { lock (s_Behaviours) return new List<MonoBehaviour>(s_Behaviours); }

		// The method 'name' of the type or a base (any access), with no parameter or, when withArg, one.
		static MethodInfo Find(Type type, string name, bool withArg)
		{
			string key = type.AssemblyQualifiedName + ":" + name + ":" + withArg;
			lock (s_Methods)
			{
				MethodInfo mi;
				if (s_Methods.TryGetValue(key, out mi)) return mi;
				for (Type t = type; mi == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(Flags))
					{
						if (m.Name != name || m.IsGenericMethodDefinition) continue;
						int n = m.GetParameters().Length;
						if (n == 0 || (withArg && n == 1)) { if (mi == null || n == 1) mi = m; }
					}
				}
				s_Methods[key] = mi;
				return mi;
			}
		}

		internal static bool Has(MonoBehaviour mb, string name) { return Find(mb.GetType(), name, false) != null; }

		// Calls a message; an exception is logged (as Unity does) and counted for the host.
		internal static object Call(MonoBehaviour mb, string name, object arg, bool withArg)
		{
			MethodInfo m = Find(mb.GetType(), name, withArg);
			if (m == null) return null;
			try
			{
				return m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				Player.CountException(e.InnerException ?? e);
				return null;
			}
		}

		internal static bool SendMessage(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = Find(mb.GetType(), name, true);
			if (m == null) return false;
			Call(mb, name, value, true);
			return true;
		}

		static void Awake(MonoBehaviour mb)
		{
			if (mb.m_Awoken) return;
			mb.m_Awoken = true;
			Call(mb, "Awake", null, false);
		}
		static void Enable(MonoBehaviour mb)
		{
			if (mb.m_EnableCalled || mb.m_Destroyed || !mb.enabled) return;
			mb.m_EnableCalled = true;
			Call(mb, "OnEnable", null, false);
		}
		static void Disable(MonoBehaviour mb)
		{
			if (!mb.m_EnableCalled) return;
			mb.m_EnableCalled = false;
			Call(mb, "OnDisable", null, false);
		}

		internal static void OnComponentAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			lock (s_Behaviours) s_Behaviours.Add(mb);
			if (!c.gameObject.activeInHierarchy) return;
			Awake(mb);
			if (!mb.m_Destroyed && mb.enabled && c.gameObject.activeInHierarchy) Enable(mb);
		}

		internal static void OnEnabledChanged(Behaviour b, bool enabled)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null) return;
			if (enabled) { Awake(mb); Enable(mb); }
			else Disable(mb);
		}

		// The object went active or inactive in the hierarchy: Awake/OnEnable or OnDisable below it.
		internal static void OnHierarchyActiveChanged(GameObject go, bool active)
		{
			if (active != go.activeInHierarchy && active) return;
			foreach (Component c in go.ComponentList.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_Destroyed) continue;
				if (active)
				{
					if (!go.activeInHierarchy) break;
					Awake(mb);
					Enable(mb);
				}
				else
				{
					Disable(mb);
					Coroutine.Stop(mb, x => true);
				}
			}
			Transform t = go.transform;
			for (int i = 0; i < t.childCount; i++)
			{
				GameObject child = t.GetChild(i).gameObject;
				if (child.activeSelf) OnHierarchyActiveChanged(child, active);
			}
		}

		internal static void OnComponentDestroy(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			Disable(mb);
			if (mb.m_Awoken) Call(mb, "OnDestroy", null, false);
			Coroutine.Stop(mb, x => true);
			Invoker.Cancel(mb, null);
			lock (s_Behaviours) s_Behaviours.Remove(mb);
		}

		// Start once, before the behaviour's first Update; Start may be a coroutine.
		internal static bool RunPendingStarts()
		{
			bool any = false;
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (mb.m_Started || mb.m_Destroyed || !mb.m_Awoken || !mb.isActiveAndEnabled) continue;
				mb.m_Started = true;
				any = true;
				IEnumerator e = Call(mb, "Start", null, false) as IEnumerator;
				if (e != null && mb.isActiveAndEnabled) mb.StartCoroutine(e);
			}
			return any;
		}

		internal static void Broadcast(string message)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.m_Started && !mb.m_Destroyed && mb.isActiveAndEnabled) Call(mb, message, null, false);
		}
	}

	namespace Internal
	{
		/// <summary>
		/// The hook a host program uses to play the scene (this stand-in has no player of its own).
		/// Build the scene's GameObjects (AddComponent runs Awake and OnEnable at once; to wake a whole scene at once, as
		/// Unity's scene load does, build it under an inactive root and SetActive(true) it), set Screen.width/height and the
		/// Application paths, then call <see cref="Frame"/> once per frame:
		///   time advances by deltaTime -> pending Start() calls -> OnMouse* messages (see MouseEvents) -> Update() -> Invoke timers and coroutines
		///   (null, WaitForSeconds, nested coroutines) -> LateUpdate() -> due Destroy() calls -> OnGUI()
		///   -> WaitForEndOfFrame coroutines -> due Destroy() calls.
		/// Behaviours are visited in the order they were added. Exceptions in messages are logged (as Unity does) and
		/// counted in <see cref="ExceptionCount"/>/<see cref="LastException"/>.
		/// <see cref="Run"/> loops frames until Application.Quit() (<see cref="QuitRequested"/>) or a frame limit.
		/// </summary>
		public static class Player
		{
			static readonly object s_Lock = new object();
			static int s_ExceptionCount;
			static Exception s_LastException;

			public static int ExceptionCount { get { lock (s_Lock) return s_ExceptionCount; } }
			public static Exception LastException { get { lock (s_Lock) return s_LastException; } }
			public static bool QuitRequested { get { return Application.s_QuitRequested; } }
			public static IList<string> OpenedUrls { get { return Application.s_OpenedUrls; } }

			internal static void CountException(Exception e) { lock (s_Lock) { s_ExceptionCount++; s_LastException = e; } }

			// Called around each frame's OnGUI pass (the GUI stand-in resets its layout state here).
			internal static event Action BeginGUI, EndGUI;

			/// <summary>Runs the pending Start() calls only (e.g. right after building the scene).</summary>
			public static void RunStarts()
			{
				for (int guard = 0; guard < 100 && Lifecycle.RunPendingStarts(); guard++) { }
			}

			/// <summary>Plays one frame that lasts deltaTime seconds.</summary>
			public static void Frame(float deltaTime)
			{
				Time.Advance(deltaTime);
				Input.BeginFrame();
				RunStarts();
				MouseEvents.Step();
				Lifecycle.Broadcast("Update");
				Invoker.Run();
				Coroutine.StepAll(false);
				Lifecycle.Broadcast("LateUpdate");
				Object.ProcessPendingDestroy();
				if (BeginGUI != null) BeginGUI();
				Lifecycle.Broadcast("OnGUI");
				if (EndGUI != null) EndGUI();
				Coroutine.StepAll(true);
				Object.ProcessPendingDestroy();
				Input.EndFrame();
			}

			/// <summary>Plays frames of deltaTime seconds until Application.Quit() or maxFrames; returns the frames played.</summary>
			public static int Run(int maxFrames, float deltaTime)
			{
				int n = 0;
				while (n < maxFrames && !QuitRequested) { Frame(deltaTime); n++; }
				return n;
			}

			/// <summary>Sends OnApplicationQuit to every live behaviour (as the player does when it exits).</summary>
			public static void Shutdown()
			{
				foreach (MonoBehaviour mb in Lifecycle.Behaviours())
					if (!mb.m_Destroyed) Lifecycle.Call(mb, "OnApplicationQuit", null, false);
			}

			/// <summary>Every live root GameObject, in creation order (for printing the hierarchy).</summary>
			public static GameObject[] RootObjects()
			{
				List<GameObject> r = new List<GameObject>();
				foreach (GameObject go in GameObject.AllObjects()) if (go.transform.parent == null && !go.m_IsAsset) r.Add(go);
				return r.ToArray();
			}

			/// <summary>Makes Resources.Load(path) give this asset (a GameObject given here should be a prefab from CreatePrefab).</summary>
			public static void RegisterResource(string path, Object asset) { Resources.Register(path, asset); }

			/// <summary>
			/// A new prefab that Resources.Load(path) gives: it is never active in the scene (no messages), so add its
			/// components and children first; Object.Instantiate then makes live copies of it.
			/// </summary>
			public static GameObject CreatePrefab(string path)
			{
				string name = path.Replace('\\', '/').TrimEnd('/');
				GameObject go = new GameObject(name.Substring(name.LastIndexOf('/') + 1));
				go.m_IsAsset = true;
				Resources.Register(path, go);
				return go;
			}

			/// <summary>A folder like Unity's Assets/Resources: Resources.Load&lt;TextAsset&gt;("a/b") reads a/b.txt, a/b.xml... from it.</summary>
			public static void AddResourceFolder(string folder) { lock (Resources.s_Folders) Resources.s_Folders.Add(folder); }

			/// <summary>
			/// Back to an empty scene (for a host or test that plays several scenes in one process): destroys every
			/// object, drops pending Destroy/Invoke calls and coroutines, the registered resources, the input state, the
			/// GUI's scripted clicks and text, the quit flag, the exception count and the recorded URLs, and sets the time
			/// back to 0.
			/// </summary>
			public static void Reset()
			{
				foreach (GameObject go in GameObject.AllObjects())
					if (go != null && go.transform.parent == null) Object.DestroyImmediate(go);
				Object.ClearPendingDestroy();
				Coroutine.StopAll();
				Invoker.Clear();
				Resources.Clear();
				Input.Clear();
				GUI.Reset();
				MouseEvents.Reset();
				Time.Reset();
				Application.s_QuitRequested = false;
				lock (Application.s_OpenedUrls) Application.s_OpenedUrls.Clear();
				lock (s_Lock) { s_ExceptionCount = 0; s_LastException = null; }
			}

			/// <summary>Number of coroutines still running.</summary>
			public static int RunningCoroutines { get { return Coroutine.RunningCount; } }
		}
	}
}
