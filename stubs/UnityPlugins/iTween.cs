// Stand-in for iTween (the Unity tweening plug-in): only the members that 010 calls, written from its callers.
// Each ValueTo/MoveTo/ScaleTo/RotateTo adds one iTween component to the target GameObject. The component waits
// "delay" seconds, then steps with Time.deltaTime over "time" seconds through the "easetype" curve, calls
// "onstart"/"onupdate" on the target and "oncomplete" on "oncompletetarget" (or the target) by method name,
// and removes itself. Hash keys are read case-insensitively ("onCompleteTarget" is used too).
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using iTweenNS;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInQuad,
		easeInCubic,
		easeOutCubic,
		easeInOutCubic,
		easeInSine,
		easeOutSine,
		easeInOutSine,
		linear,
		easeOutBack
	}

	private enum Kind { Value, Move, Scale, Rotate }

	private Kind mKind;
	private Hashtable mArgs;
	private float mTime;
	private float mDelay;
	private EaseType? mEase;
	private bool mIsLocal;
	private float mClock;
	private bool mStarted;
	private bool mStopped;
	private object mFrom;
	private object mTo;
	private Vector3 mStart;
	private Vector3 mEnd;

	/// <summary>Builds the argument table from key, value pairs.</summary>
	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value); }

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }

	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }

	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate); }

	/// <summary>Stops and removes every tween running on the target; no callback of theirs runs afterwards.</summary>
	public static void Stop(GameObject target)
	{
		foreach (var tween in target.GetComponents<iTween>())
			tween.Finish();
	}

	private static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		foreach (DictionaryEntry entry in args)
			table[entry.Key.ToString()] = entry.Value;

		// A new move, scale or rotation replaces the running one of the same kind, so two tweens never drive
		// the same property.
		if (kind != Kind.Value)
			foreach (var running in target.GetComponents<iTween>())
				if (running.mKind == kind)
					running.Finish();

		var tween = target.AddComponent<iTween>();
		tween.mKind = kind;
		tween.mArgs = table;
		tween.mTime = table.Contains("time") ? Convert.ToSingle(table["time"]) : 1f;
		tween.mDelay = table.Contains("delay") ? Convert.ToSingle(table["delay"]) : 0f;
		tween.mEase = table["easetype"] as EaseType?;
		tween.mIsLocal = table.Contains("islocal") && Convert.ToBoolean(table["islocal"]);
		tween.mFrom = table["from"];
		tween.mTo = table["to"];
	}

	private void Update()
	{
		if (mStopped)
			return;
		var self = gameObject;
		mClock += Time.deltaTime;
		if (mClock < mDelay)
			return;
		if (!mStarted)
		{
			mStarted = true;
			Begin();
			if (mStopped)
				return;
			TweenCallbacks.Send(self, mArgs["onstart"] as string, null);
		}

		float t = mTime <= 0f ? 1f : Mathf.Clamp01((mClock - mDelay) / mTime);
		object value = Apply(TweenCallbacks.Ease(mEase, t));
		TweenCallbacks.Send(self, mArgs["onupdate"] as string, value);

		if (t >= 1f && !mStopped)
		{
			Finish();
			var completeTarget = mArgs["oncompletetarget"] as GameObject;
			if (completeTarget == null)
				completeTarget = self;
			if (completeTarget != null)
				TweenCallbacks.Send(completeTarget, mArgs["oncomplete"] as string, null);
		}
	}

	private void Finish()
	{
		mStopped = true;
		Destroy(this);
	}

	/// <summary>Reads the start values and the targets when the delay has passed.</summary>
	private void Begin()
	{
		switch (mKind)
		{
			case Kind.Move:
				mStart = mIsLocal ? transform.localPosition : transform.position;
				mEnd = Target(mStart, "position");
				break;
			case Kind.Scale:
				mStart = transform.localScale;
				mEnd = Target(mStart, "scale");
				break;
			case Kind.Rotate:
				mStart = mIsLocal ? transform.localEulerAngles : transform.eulerAngles;
				mEnd = Target(mStart, "rotation");
				break;
		}
	}

	private Vector3 Target(Vector3 current, string vectorKey)
	{
		var end = mArgs[vectorKey] is Vector3 ? (Vector3)mArgs[vectorKey] : current;
		if (mArgs["x"] != null) end.x = Convert.ToSingle(mArgs["x"]);
		if (mArgs["y"] != null) end.y = Convert.ToSingle(mArgs["y"]);
		if (mArgs["z"] != null) end.z = Convert.ToSingle(mArgs["z"]);
		return end;
	}

	/// <summary>Sets the eased value and returns it (the value handed to onupdate).</summary>
	private object Apply(float k)
	{
		switch (mKind)
		{
			case Kind.Move:
				var position = mStart + (mEnd - mStart) * k;
				if (mIsLocal) transform.localPosition = position; else transform.position = position;
				return position;
			case Kind.Scale:
				var scale = mStart + (mEnd - mStart) * k;
				transform.localScale = scale;
				return scale;
			case Kind.Rotate:
				// Each angle turns the short way round.
				var angles = new Vector3(mStart.x + Mathf.DeltaAngle(mStart.x, mEnd.x) * k,
					mStart.y + Mathf.DeltaAngle(mStart.y, mEnd.y) * k,
					mStart.z + Mathf.DeltaAngle(mStart.z, mEnd.z) * k);
				if (mIsLocal) transform.localEulerAngles = angles; else transform.eulerAngles = angles;
				return angles;
			default:
				if (mFrom is Vector3)
					return (Vector3)mFrom + ((Vector3)mTo - (Vector3)mFrom) * k;
				float from = Convert.ToSingle(mFrom), to = Convert.ToSingle(mTo);
				return from + (to - from) * k;
		}
	}
}

namespace iTweenNS
{
	/// <summary>Easing curves and the by-name callbacks of the iTween stand-in.</summary>
	internal static class TweenCallbacks
	{
		public static float Ease(iTween.EaseType? ease, float t)
		{
			switch (ease)
			{
				case iTween.EaseType.linear: return t;
				case iTween.EaseType.easeInQuad: return t * t;
				case iTween.EaseType.easeInCubic: return t * t * t;
				case iTween.EaseType.easeOutCubic: return 1f - Cube(1f - t);
				case iTween.EaseType.easeInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - Cube(2f - 2f * t) / 2f;
				case iTween.EaseType.easeInSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
				case iTween.EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
				case iTween.EaseType.easeInOutSine: return (1f - Mathf.Cos(Mathf.PI * t)) / 2f;
				case iTween.EaseType.easeOutBack:
					const float overshoot = 1.70158f;
					float u = t - 1f;
					return 1f + (overshoot + 1f) * u * u * u + overshoot * u * u;
				default:
					// No (or a misspelt) easetype key: iTween's default curve, exponential ease-out.
					return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
			}
		}

		private static float Cube(float x) { return x * x * x; }

		/// <summary>
		/// Calls the named method on every script of the target, like SendMessage without a required receiver:
		/// with the value when the method takes one parameter, without it when it takes none.
		/// </summary>
		public static void Send(GameObject target, string method, object value)
		{
			if (string.IsNullOrEmpty(method))
				return;
			foreach (var script in target.GetComponents<MonoBehaviour>())
			{
				for (var type = script.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
				{
					var found = Find(type, method, value);
					if (found == null)
						continue;
					var parameters = found.GetParameters();
					object[] callArgs = parameters.Length == 0 ? null
						: new[] { value is IConvertible && parameters[0].ParameterType.IsPrimitive
							? Convert.ChangeType(value, parameters[0].ParameterType) : value };
					try
					{
						found.Invoke(script, callArgs);
					}
					catch (TargetInvocationException e)
					{
						ExceptionDispatchInfo.Capture(e.InnerException).Throw();
					}
					break;
				}
			}
		}

		private static MethodInfo Find(Type type, string method, object value)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			MethodInfo withoutValue = null;
			foreach (var candidate in type.GetMethods(flags))
			{
				if (candidate.Name != method)
					continue;
				var parameters = candidate.GetParameters();
				if (parameters.Length == 1 && value != null)
					return candidate;
				if (parameters.Length == 0)
					withoutValue = candidate;
			}
			return withoutValue;
		}
	}
}
