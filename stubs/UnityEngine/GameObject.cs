// Stand-in of the Unity engine API (members called by the front end only; no renderer).
// GameObject: components, activation, lookup, messages and the cloning used by Object.Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Keeps a locked static registry of every live object, and a component list that holds the
	/// Transform at index 0. An object counts as active only when its own flag is on, it is neither
	/// destroyed nor an asset, and its parent is active. Instantiate clones in two passes.
	/// CloneHierarchy first builds inactive copies and fills the source-to-copy map. RemapAndWake
	/// then copies serialized fields through that map and restores each copy's own active flag
	/// before waking the root.
	/// </summary>
	public sealed class GameObject : Object
	{
		static readonly List<GameObject> s_All = new List<GameObject>();

		internal readonly List<Component> ComponentList = new List<Component>();
		bool m_ActiveSelf = true;
		internal bool m_IsAsset; // a prefab registered with Resources: never active in the scene
		int m_Layer;
		string m_Tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			AttachComponent(new Transform());
			lock (s_All) s_All.Add(this);
			foreach (Type t in components) AddComponent(t);
		}

		internal static List<GameObject> AllObjects()
		{
			lock (s_All) return new List<GameObject>(s_All);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return ComponentList.Count > 0 ? ComponentList[0] as Transform : null; } }
		public int layer { get { return m_Layer; } set { m_Layer = value; } }
		public string tag { get { return m_Tag; } set { m_Tag = value ?? "Untagged"; } }
		/// <summary>
		/// A tag that was never defined just gives false here, where Unity reports that the tag is
		/// not defined.
		/// </summary>
		public bool CompareTag(string tag) { return m_Tag == tag; }
		public bool isStatic { get; set; }

		// ---- activation ----
		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public bool activeInHierarchy
		{
			get
			{
				if (!m_ActiveSelf || m_Destroyed || m_IsAsset) return false;
				Transform p = transform != null ? transform.parent : null;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}
		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			bool now = activeInHierarchy;
			if (was != now) Lifecycle.OnHierarchyActiveChanged(this, now);
		}

		// ---- components ----
		internal void AttachComponent(Component c)
		{
			c.m_GameObject = this;
			if (c is Transform && ComponentList.Count > 0 && ComponentList[0] is Transform)
				ComponentList[0] = c;
			else if (c is Transform)
				ComponentList.Insert(0, c);
			else
				ComponentList.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType)
		{
			if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
			{
				Debug.LogError("AddComponent: " + componentType + " is not a concrete Component type");
				return null;
			}
			// [RequireComponent] first, as Unity does.
			foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (req != null && GetComponent(req) == null) AddComponent(req);
			if (typeof(Transform).IsAssignableFrom(componentType))
			{
				Transform old = transform;
				if (componentType.IsInstanceOfType(old)) return old;
				Transform nt = (Transform)Activator.CreateInstance(componentType, true);
				nt.CopyFrom(old);
				AttachComponent(nt);
				old.m_Destroyed = true;
				return nt;
			}
			Component c = (Component)Activator.CreateInstance(componentType, true);
			AttachComponent(c);
			Cloning.InitCurves(c);
			Lifecycle.OnComponentAdded(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in ComponentList)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>()
		{
			foreach (Component c in ComponentList)
				if (c is T) return (T)(object)c;
			return default(T);
		}
		// By the component's class name (simple or full), as SceneScript uses with "<Type>Script".
		public Component GetComponent(string type)
		{
			foreach (Component c in ComponentList)
				for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
					if (t.Name == type || t.FullName == type) return c;
			return null;
		}
		public Component[] GetComponents(Type type)
		{
			List<Component> r = new List<Component>();
			foreach (Component c in ComponentList) if (type.IsInstanceOfType(c)) r.Add(c);
			return r.ToArray();
		}
		public T[] GetComponents<T>()
		{
			List<T> r = new List<T>();
			GetComponents(r);
			return r.ToArray();
		}
		public void GetComponents<T>(List<T> results)
		{
			results.Clear();
			foreach (Component c in ComponentList) if (c is T) results.Add((T)(object)c);
		}

		// Depth first, this object first; inactive objects only with includeInactive.
		void Collect(Type type, bool includeInactive, List<Component> into, bool firstOnly)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in ComponentList)
			{
				if (type.IsInstanceOfType(c)) { into.Add(c); if (firstOnly) return; }
			}
			Transform t = transform;
			for (int i = 0; i < t.childCount; i++)
			{
				t.GetChild(i).gameObject.Collect(type, includeInactive, into, firstOnly);
				if (firstOnly && into.Count > 0) return;
			}
		}

		public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			List<Component> r = new List<Component>();
			Collect(type, includeInactive, r, true);
			return r.Count > 0 ? r[0] : null;
		}
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> r = new List<Component>();
			Collect(type, includeInactive, r, false);
			return r.ToArray();
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			Component[] all = GetComponentsInChildren(typeof(T), includeInactive);
			T[] r = new T[all.Length];
			for (int i = 0; i < all.Length; i++) r[i] = (T)(object)all[i];
			return r;
		}
		public Component GetComponentInParent(Type type)
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				if (!t.gameObject.activeInHierarchy) continue;
				Component c = t.gameObject.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}
		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
		public Component[] GetComponentsInParent(Type type) { return GetComponentsInParent(type, false); }
		public Component[] GetComponentsInParent(Type type, bool includeInactive)
		{
			List<Component> r = new List<Component>();
			for (Transform t = transform; t != null; t = t.parent)
				if (includeInactive || t.gameObject.activeInHierarchy) r.AddRange(t.gameObject.GetComponents(type));
			return r.ToArray();
		}
		public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }
		public T[] GetComponentsInParent<T>(bool includeInactive)
		{
			Component[] all = GetComponentsInParent(typeof(T), includeInactive);
			T[] r = new T[all.Length];
			for (int i = 0; i < all.Length; i++) r[i] = (T)(object)all[i];
			return r;
		}

		// ---- messages ----
		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool any = false;
			foreach (Component c in ComponentList.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.m_Destroyed && Lifecycle.SendMessage(mb, methodName, value)) any = true;
			}
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		/// <summary>
		/// The options argument is ignored: every object up the chain is sent with
		/// DontRequireReceiver, so no missing-receiver error is ever logged, unlike Unity with
		/// RequireReceiver.
		/// </summary>
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			for (Transform t = transform; t != null; t = t.parent) t.gameObject.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
		}
		/// <summary>
		/// The options argument is ignored here too, as in SendMessageUpwards.
		/// </summary>
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			foreach (Transform t in transform.GetComponentsInChildren<Transform>(false))
				t.gameObject.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
		}

		// ---- lookup ----
		// By name, or by a path "a/b/c" from a root object; active objects only.
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			string path = name.TrimStart('/');
			int slash = path.IndexOf('/');
			foreach (GameObject go in AllObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (slash < 0)
				{
					if (go.name == path) return go;
				}
				else if (go.transform.parent == null && go.name == path.Substring(0, slash))
				{
					Transform t = go.transform.Find(path.Substring(slash + 1));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
		/// <summary>
		/// An undefined tag gives an empty array here, where Unity throws a UnityException.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> r = new List<GameObject>();
			foreach (GameObject go in AllObjects()) if (go.activeInHierarchy && go.m_Tag == tag) r.Add(go);
			return r.ToArray();
		}

		// A primitive: a mesh of the shape, a MeshRenderer and the collider Unity gives it.
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject go = new GameObject(type.ToString());
			PrimitiveMeshes.AddTo(go, type);
			return go;
		}

		// ---- destruction ----
		internal override void DestroyNow()
		{
			if (m_Destroyed) return;
			Transform t = transform;
			for (int i = t.childCount - 1; i >= 0; i--) t.GetChild(i).gameObject.DestroyNow();
			if (activeInHierarchy) Lifecycle.OnHierarchyActiveChanged(this, false);
			foreach (Component c in ComponentList.ToArray())
				if (!(c is Transform)) c.DestroyNow();
			if (t.parent != null) t.RemoveFromParent();
			lock (s_All) s_All.Remove(this);
			m_Destroyed = true;
			t.m_Destroyed = true;
		}

		// ---- cloning (Object.Instantiate) ----
		internal static GameObject CloneHierarchy(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			go.m_ActiveSelf = false; // woken in RemapAndWake
			go.m_Layer = src.m_Layer;
			go.m_Tag = src.m_Tag;
			go.hideFlags = src.hideFlags;
			map[src] = go;
			Transform st = src.transform;
			if (st.GetType() != typeof(Transform))
			{
				Transform nt = (Transform)Activator.CreateInstance(st.GetType(), true);
				go.AttachComponent(nt);
			}
			go.transform.CopyFrom(st);
			map[st] = go.transform;
			foreach (Component c in src.ComponentList)
			{
				if (c is Transform) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				go.AttachComponent(cc);
				Lifecycle.OnComponentAdded(cc); // a behaviour of the copy gets Start/Update too (not woken yet: the copy is inactive)
				map[c] = cc;
			}
			for (int i = 0; i < st.childCount; i++)
			{
				GameObject child = CloneHierarchy(st.GetChild(i).gameObject, map);
				child.transform.SetParentRaw(go.transform);
			}
			go.m_PendingActive = src.m_ActiveSelf;
			return go;
		}

		bool m_PendingActive;

		internal static void RemapAndWake(GameObject root, Dictionary<Object, Object> map)
		{
			foreach (KeyValuePair<Object, Object> kv in map)
			{
				Component sc = kv.Key as Component;
				if (sc == null || sc is Transform) continue;
				Cloning.CopySerializedFields(sc, (Component)kv.Value, map);
			}
			SetActiveRaw(root);
			if (root.activeInHierarchy) Lifecycle.OnHierarchyActiveChanged(root, true);
		}

		static void SetActiveRaw(GameObject go)
		{
			go.m_ActiveSelf = go.m_PendingActive;
			Transform t = go.transform;
			for (int i = 0; i < t.childCount; i++) SetActiveRaw(t.GetChild(i).gameObject);
		}
	}
}
