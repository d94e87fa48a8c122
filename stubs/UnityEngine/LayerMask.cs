// Stand-in of the Unity engine API (members called by the front end only; no renderer).
// Layers: Unity's built-in names; the project's own layer names (its TagManager settings are not part of
// the source) get the free user layers 8..31 in the order they are first asked for.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		static readonly string[] s_Names = new string[32];

		static LayerMask()
		{
			s_Names[0] = "Default"; s_Names[1] = "TransparentFX"; s_Names[2] = "Ignore Raycast"; s_Names[4] = "Water"; s_Names[5] = "UI";
		}

		int m_Mask;

		public int value { get { return m_Mask; } set { m_Mask = value; } }

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }

		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			lock (s_Names)
			{
				int i = Array.IndexOf(s_Names, layerName);
				if (i >= 0) return i;
				for (i = 8; i < 32; i++)
					if (s_Names[i] == null) { s_Names[i] = layerName; return i; }
				return -1;
			}
		}
		public static string LayerToName(int layer)
		{
			if (layer < 0 || layer > 31) return "";
			lock (s_Names) return s_Names[layer] ?? "";
		}
		public static int GetMask(params string[] layerNames)
		{
			int m = 0;
			foreach (string n in layerNames)
			{
				int l = NameToLayer(n);
				if (l >= 0) m |= 1 << l;
			}
			return m;
		}
	}

	public static class Random
	{
		static System.Random s_Rng = new System.Random();

		public static int seed { set { lock (typeof(Random)) s_Rng = new System.Random(value); } }
		// [min, max) for integers.
		public static int Range(int min, int max)
		{
			if (max <= min) return min;
			lock (typeof(Random)) return s_Rng.Next(min, max);
		}
		// [min, max] for floats.
		public static float Range(float min, float max) { return min + (max - min) * value; }
		public static float value { get { lock (typeof(Random)) return (float)s_Rng.NextDouble(); } }
		public static Vector2 insideUnitCircle
		{
			get
			{
				Vector2 v;
				do v = new Vector2(value * 2f - 1f, value * 2f - 1f); while (v.sqrMagnitude > 1f);
				return v;
			}
		}
		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 v;
				do v = new Vector3(value * 2f - 1f, value * 2f - 1f, value * 2f - 1f); while (v.sqrMagnitude > 1f);
				return v;
			}
		}
		public static Vector3 onUnitSphere
		{
			get
			{
				Vector3 v;
				do v = insideUnitSphere; while (v.sqrMagnitude < 1e-6f);
				return v.normalized;
			}
		}
		public static Quaternion rotation
		{
			get { return Quaternion.Euler(value * 360f, value * 360f, value * 360f); }
		}
		public static Color ColorHSV() { return Color.HSVToRGB(value, value, value); }
	}
}
