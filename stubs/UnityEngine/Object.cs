// Stand-in of the Unity engine API (members called by the front end only; no renderer).
// Object: identity, names, Destroy (delayed to the frame's end, as in Unity) and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	[Flags]
	public enum HideFlags
	{
		None = 0,
		HideInHierarchy = 1,
		HideInInspector = 2,
		DontSaveInEditor = 4,
		NotEditable = 8,
		DontSaveInBuild = 16,
		DontUnloadUnusedAsset = 32,
		DontSave = 52,
		HideAndDontSave = 61
	}

	public class Object
	{
		static int s_NextId;
		int m_InstanceID = System.Threading.Interlocked.Increment(ref s_NextId);
		string m_Name = "";
		internal bool m_Destroyed;

		public virtual string name { get { return m_Name; } set { m_Name = value ?? ""; } }
		public HideFlags hideFlags { get; set; }

		public int GetInstanceID() { return m_InstanceID; }

		// A destroyed object compares equal to null, as in Unity.
		static bool IsNull(Object o) { return (object)o == null || o.m_Destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if (o == null && other != null && !(other is Object)) return false;
			return this == o;
		}
		public override int GetHashCode() { return m_InstanceID; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// ---- destruction ----
		struct Pending { public Object obj; public float time; }
		static readonly List<Pending> s_PendingDestroy = new List<Pending>();

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			lock (s_PendingDestroy) s_PendingDestroy.Add(new Pending { obj = obj, time = Time.time + t });
		}
		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
		/// <summary>
		/// allowDestroyingAssets is ignored, so an asset is destroyed like any scene object. Unity
		/// refuses to destroy an asset unless this argument is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			if (IsNull(obj)) return;
			obj.DestroyNow();
		}
		public static void DestroyObject(Object obj) { Destroy(obj); }
		public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }
		/// <summary>
		/// The body is empty, so the target is not marked in any way. Unity keeps such an object
		/// alive when a new scene is loaded.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }

		// Runs the Destroy calls that are due (the host loop calls it at the end of each frame).
		internal static void ProcessPendingDestroy()
		{
			List<Object> due = new List<Object>();
			lock (s_PendingDestroy)
			{
				for (int i = 0; i < s_PendingDestroy.Count; i++)
				{
					if (s_PendingDestroy[i].time <= Time.time)
					{
						due.Add(s_PendingDestroy[i].obj);
						s_PendingDestroy.RemoveAt(i--);
					}
				}
			}
			foreach (Object o in due)
				if (!IsNull(o)) o.DestroyNow();
		}

		internal static void ClearPendingDestroy() { lock (s_PendingDestroy) s_PendingDestroy.Clear(); }

		internal virtual void DestroyNow() { m_Destroyed = true; }

		// ---- lookup ----
		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> result = new List<Object>();
			foreach (GameObject go in GameObject.AllObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) { result.Add(go); continue; }
				foreach (Component c in go.ComponentList)
					if (type.IsInstanceOfType(c)) result.Add(c);
			}
			return result.ToArray();
		}
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			Object[] all = FindObjectsOfType(typeof(T));
			T[] r = new T[all.Length];
			for (int i = 0; i < all.Length; i++) r[i] = (T)all[i];
			return r;
		}

		// ---- instantiation ----
		public static Object Instantiate(Object original) { return CloneObject(original, null, false, Vector3.zero, Quaternion.identity, false); }
		public static Object Instantiate(Object original, Transform parent) { return Instantiate(original, parent, false); }
		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
		{
			return CloneObject(original, parent, false, Vector3.zero, Quaternion.identity, instantiateInWorldSpace);
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return CloneObject(original, null, true, position, rotation, true);
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
		{
			return CloneObject(original, parent, true, position, rotation, true);
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Instantiate((Object)original, parent, worldPositionStays); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Instantiate((Object)original, position, rotation, parent); }

		static Object CloneObject(Object original, Transform parent, bool setPose, Vector3 pos, Quaternion rot, bool worldStays)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			Component comp = original as Component;
			GameObject go = original as GameObject;
			if (go == null && comp == null)
			{
				// Assets (materials, meshes...): a member-wise copy, then OnCloned lets the type copy its own state.
				Object copy = (Object)original.MemberwiseClone();
				copy.m_Destroyed = false;
				copy.ResetInstanceId();
				copy.name = original.name + "(Clone)";
				copy.OnCloned(original);
				return copy;
			}
			GameObject src = go ?? comp.gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = GameObject.CloneHierarchy(src, map);
			clone.name = src.name + "(Clone)";
			Transform t = clone.transform;
			if (parent != null) t.SetParent(parent, worldStays);
			if (setPose) { t.position = pos; t.rotation = rot; }
			GameObject.RemapAndWake(clone, map);
			if (comp != null) return map[comp];
			return clone;
		}

		// Called on a member-wise copy of an asset (e.g. so a material copies its property bag).
		internal virtual void OnCloned(Object original) { }

		void ResetInstanceId()
		{
			m_InstanceID = System.Threading.Interlocked.Increment(ref s_NextId);
		}
	}
}
