// Stand-in of the Unity engine API (members called by the front end only; no renderer).
// Object.Instantiate copies what Unity serializes: public fields and [SerializeField] fields of serializable
// types; references into the cloned hierarchy are redirected to the clones. Other fields keep the values the
// new instance's constructor gave them, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Cloning
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static void CopySerializedFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			if (!(src is MonoBehaviour))
			{
				// engine components (renderers, colliders...): all their state
				for (Type t = src.GetType(); t != null && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(Flags))
						if (!f.IsInitOnly && !f.IsLiteral) f.SetValue(dst, Remap(f.GetValue(src), map));
				return;
			}
			for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(Flags))
				{
					if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
					if (!IsSerializable(f.FieldType)) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map));
				}
			}
			((Behaviour)dst).enabled = ((Behaviour)src).enabled;
		}

		// A serialized AnimationCurve field is never null in Unity (the Inspector shows an empty curve).
		internal static void InitCurves(Component c)
		{
			if (!(c is MonoBehaviour)) return;
			for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Flags))
					if (f.FieldType == typeof(AnimationCurve) && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))
						&& f.GetValue(c) == null)
						f.SetValue(c, new AnimationCurve());
		}

		static bool IsSerializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
			if (t.IsGenericType || t.IsInterface || t.IsAbstract || typeof(Delegate).IsAssignableFrom(t)) return false;
			if (t.Namespace == "UnityEngine" && t.IsValueType) return true;
			return t.IsSerializable;
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			Object r;
			if ((object)o != null && map.TryGetValue(o, out r)) return r;
			return v;
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			if (v == null) return null;
			if (v is Object) return Remap(v, map);
			Type t = v.GetType();
			if (t.IsArray)
			{
				Array a = (Array)v;
				Array c = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) c.SetValue(CopyValue(a.GetValue(i), map), i);
				return c;
			}
			IList list = v as IList;
			if (list != null && t.IsGenericType)
			{
				IList c = (IList)Activator.CreateInstance(t);
				foreach (object e in list) c.Add(CopyValue(e, map));
				return c;
			}
			return v;
		}
	}
}
