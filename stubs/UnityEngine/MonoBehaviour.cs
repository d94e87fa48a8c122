// Stand-in of the Unity engine API (members called by the front end only; no renderer).
// MonoBehaviour: coroutines and Invoke; the messages (Awake, Start, Update...) are sent by Lifecycle/Player.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Internal;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_Started, m_EnableCalled;

		public bool useGUILayout { get; set; } = true;

		public static void print(object message) { Debug.Log(message); }

		// ---- coroutines ----
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (m_Destroyed || gameObject == null || !gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Coroutine.Start(this, routine, null);
		}
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			object r = Lifecycle.Call(this, methodName, value, true);
			IEnumerator e = r as IEnumerator;
			if (e == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			Coroutine c = StartCoroutine(e);
			if (c != null) c.m_MethodName = methodName;
			return c;
		}
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
		public void StopCoroutine(IEnumerator routine) { Coroutine.Stop(this, c => c.m_Root == routine); }
		public void StopCoroutine(Coroutine routine) { Coroutine.Stop(this, c => c == routine); }
		public void StopCoroutine(string methodName) { Coroutine.Stop(this, c => c.m_MethodName == methodName); }
		public void StopAllCoroutines() { Coroutine.Stop(this, c => true); }

		// ---- Invoke ----
		public void Invoke(string methodName, float time) { Invoker.Add(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Invoker.Add(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Invoker.Cancel(this, null); }
		public void CancelInvoke(string methodName) { Invoker.Cancel(this, methodName); }
		public bool IsInvoking() { return Invoker.IsInvoking(this, null); }
		public bool IsInvoking(string methodName) { return Invoker.IsInvoking(this, methodName); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;
		public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
		public override bool keepWaiting { get { return !m_Predicate(); } }
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;
		public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
		public override bool keepWaiting { get { return m_Predicate(); } }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; } = true;
		/// <summary>
		/// Progress here is always 0 or 1, following isDone, and allowSceneActivation and priority
		/// are stored but have no effect. Unity reports loading progress between 0 and 1, and holds
		/// a scene load at 0.9 while allowSceneActivation is false.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		public int priority { get; set; }
		public bool allowSceneActivation { get; set; } = true;
	}

	// A running coroutine: a stack of enumerators (nested IEnumerators run inside their caller).
	public sealed class Coroutine : YieldInstruction
	{
		enum Wait { None, NextFrame, Seconds, EndOfFrame, Other }

		static readonly List<Coroutine> s_Running = new List<Coroutine>();

		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Root;
		internal string m_MethodName;
		readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		Wait m_Wait;
		float m_ResumeAt;
		int m_Frame;
		object m_WaitOn;
		internal bool m_Done;

		Coroutine() { }

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine { m_Owner = owner, m_Root = routine, m_MethodName = methodName };
			c.m_Stack.Push(routine);
			lock (s_Running) s_Running.Add(c);
			c.Advance();
			return c;
		}

		internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			lock (s_Running)
				foreach (Coroutine c in s_Running)
					if (c.m_Owner == (object)owner && which(c)) c.m_Done = true;
		}

		void Advance()
		{
			m_Wait = Wait.None;
			m_WaitOn = null;
			while (!m_Done)
			{
				IEnumerator top = m_Stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogException(e);
					Player.CountException(e);
					m_Done = true;
					break;
				}
				if (!more)
				{
					m_Stack.Pop();
					if (m_Stack.Count == 0) m_Done = true;
					continue;
				}
				object cur = top.Current;
				IEnumerator nested = cur as IEnumerator;
				if (nested != null) { m_Stack.Push(nested); continue; }
				m_Frame = Time.frameCount;
				WaitForSeconds ws = cur as WaitForSeconds;
				// WaitForFixedUpdate and any other value not matched below are treated as a wait
				// for the next frame. Unity resumes a coroutine that yields WaitForFixedUpdate
				// after the next FixedUpdate.
				if (ws != null) { m_Wait = Wait.Seconds; m_ResumeAt = Time.time + ws.m_Seconds; }
				else if (cur is WaitForEndOfFrame) m_Wait = Wait.EndOfFrame;
				else if (cur is Coroutine || cur is AsyncOperation) { m_Wait = Wait.Other; m_WaitOn = cur; }
				else m_Wait = Wait.NextFrame;
				break;
			}
			if (m_Done) lock (s_Running) s_Running.Remove(this);
		}

		bool Ready(bool endOfFrame)
		{
			if (m_Done) return false;
			if (m_Owner == null || !m_Owner.gameObject.activeInHierarchy) { m_Done = true; return false; }
			switch (m_Wait)
			{
				case Wait.EndOfFrame: return endOfFrame;
				case Wait.Seconds: return !endOfFrame && Time.time >= m_ResumeAt;
				case Wait.NextFrame: return !endOfFrame && Time.frameCount > m_Frame;
				case Wait.Other:
					if (endOfFrame) return false;
					Coroutine c = m_WaitOn as Coroutine;
					if (c != null) return c.m_Done;
					return ((AsyncOperation)m_WaitOn).isDone;
				default: return false;
			}
		}

		// Resumes the coroutines waiting for this point of the frame (after Update, or at the frame's end).
		internal static void StepAll(bool endOfFrame)
		{
			Coroutine[] all;
			lock (s_Running) all = s_Running.ToArray();
			foreach (Coroutine c in all)
				if (c.Ready(endOfFrame)) c.Advance();
			lock (s_Running) s_Running.RemoveAll(c => c.m_Done);
		}

		internal static void StopAll()
		{
			lock (s_Running) { foreach (Coroutine c in s_Running) c.m_Done = true; s_Running.Clear(); }
		}

		internal static int RunningCount { get { lock (s_Running) return s_Running.Count; } }
	}

	static class Invoker
	{
		class Entry { public MonoBehaviour mb; public string method; public float time; public float rate; }
		static readonly List<Entry> s_Entries = new List<Entry>();

		internal static void Add(MonoBehaviour mb, string method, float time, float rate)
		{
			lock (s_Entries) s_Entries.Add(new Entry { mb = mb, method = method, time = Time.time + time, rate = rate });
		}
		internal static void Cancel(MonoBehaviour mb, string method)
		{
			lock (s_Entries) s_Entries.RemoveAll(e => e.mb == (object)mb && (method == null || e.method == method));
		}
		internal static void Clear() { lock (s_Entries) s_Entries.Clear(); }
		internal static bool IsInvoking(MonoBehaviour mb, string method)
		{
			lock (s_Entries) return s_Entries.Exists(e => e.mb == (object)mb && (method == null || e.method == method));
		}
		internal static void Run()
		{
			Entry[] all;
			lock (s_Entries) all = s_Entries.ToArray();
			foreach (Entry e in all)
			{
				if (e.mb == null) { lock (s_Entries) s_Entries.Remove(e); continue; }
				if (Time.time < e.time) continue;
				if (e.rate > 0f) e.time += e.rate;
				else lock (s_Entries) s_Entries.Remove(e);
				if (e.mb.gameObject.activeInHierarchy) Lifecycle.Call(e.mb, e.method, null, false);
			}
		}
	}
}
