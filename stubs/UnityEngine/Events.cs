// Stand-in of the Unity engine API (members called by the front end only; no renderer).
// UnityEvent: a list of listeners called in order by Invoke.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		public int listenerCount { get { return Count; } }
		internal abstract int Count { get; }
		public abstract void RemoveAllListeners();
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		/// <summary>
		/// Holds only listeners added in code; Unity also calls persistent listeners set in the
		/// Inspector.
		/// </summary>
		readonly List<UnityAction> mListeners = new List<UnityAction>();

		internal override int Count { get { return mListeners.Count; } }
		public void AddListener(UnityAction call) { mListeners.Add(call); }
		public void RemoveListener(UnityAction call) { mListeners.Remove(call); }
		public override void RemoveAllListeners() { mListeners.Clear(); }

		public void Invoke()
		{
			foreach (var call in mListeners.ToArray()) call();
		}
	}

	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase
	{
		readonly List<UnityAction<T0>> mListeners = new List<UnityAction<T0>>();

		internal override int Count { get { return mListeners.Count; } }
		public void AddListener(UnityAction<T0> call) { mListeners.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { mListeners.Remove(call); }
		public override void RemoveAllListeners() { mListeners.Clear(); }

		public void Invoke(T0 arg0)
		{
			foreach (var call in mListeners.ToArray()) call(arg0);
		}
	}
}
