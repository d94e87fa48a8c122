// Stand-in for the FlyingText class of Flying Text 3D (a Unity plug-in that builds 3-D text meshes from TTF
// data; its FlyingText3D namespace ships with 010): only the members that 010 calls, written from its callers.
// No glyph outlines: a text object is a GameObject with a TextMesh (for the plain text, read back by the host's
// hierarchy dump), a MeshRenderer and a MeshFilter whose mesh is one extruded box per line, measured with the
// TextMesh stand-in's metrics (a line one size high, a glyph half a size wide), so bounds can be measured.
// Inline tags: <br> breaks the line, <justify=left|center|right> aligns the lines from there on, the other
// FlyingText3D commands (<font=...>, <size=...>, <color=...>, ...) are accepted and dropped.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public static class FlyingText
{
	private const float GlyphWidth = 0.5f;
	private static readonly Regex sTags = new Regex(@"<(br|size|color|font|zpos|depth|space|justify)(=([^>]*))?>", RegexOptions.IgnoreCase);
	private static readonly ConditionalWeakTable<GameObject, Settings> sSettings = new ConditionalWeakTable<GameObject, Settings>();

	private sealed class Settings
	{
		public float Size;
		public float Depth;
		public TextAnchor Anchor;
		public float LineSpacing;
	}

	public static GameObject GetObject(string text, Vector3 position, Quaternion rotation, float size, float extrudeDepth,
		TextAnchor anchor = TextAnchor.UpperLeft, Material material = null, float lineSpacing = 1f)
	{
		var go = new GameObject("FlyingText");
		go.transform.position = position;
		go.transform.rotation = rotation;
		go.AddComponent<MeshFilter>().mesh = new Mesh { name = "FlyingText" };
		var textMesh = go.AddComponent<TextMesh>();
		var renderer = go.GetComponent<MeshRenderer>();
		if (renderer == null)
			renderer = go.AddComponent<MeshRenderer>();
		if (material != null)
			renderer.sharedMaterial = material;

		// fontSize 10 makes the TextMesh's em equal to characterSize, i.e. the requested size.
		textMesh.fontSize = 10;
		textMesh.characterSize = size;
		textMesh.anchor = anchor;
		textMesh.lineSpacing = lineSpacing;
		sSettings.Add(go, new Settings { Size = size, Depth = extrudeDepth, Anchor = anchor, LineSpacing = lineSpacing });
		go.AddComponent<TextObjectData>().Size = size;
		Build(go, text);
		return go;
	}

	/// <summary>Replaces the text of an object made by GetObject, keeping its size, depth and anchor.</summary>
	public static void UpdateObject(GameObject go, string text)
	{
		Build(go, text);
	}

	/// <summary>
	/// Scales the text object evenly so that its two longest sides fit the given world bounds, less margin
	/// (a fraction of the bounds) on each.
	/// </summary>
	public static void ScaleToMeshBounds(GameObject go, Bounds bounds, float margin)
	{
		var current = go.GetComponent<Renderer>().bounds.size;
		var room = bounds.size * (1f - margin);
		var sides = new List<KeyValuePair<float, float>>
		{
			new KeyValuePair<float, float>(current.x, room.x),
			new KeyValuePair<float, float>(current.y, room.y),
			new KeyValuePair<float, float>(current.z, room.z)
		};
		sides.Sort((a, b) => b.Key.CompareTo(a.Key));
		float factor = float.PositiveInfinity;
		for (int i = 0; i < 2; i++)
			if (sides[i].Key > 0f)
				factor = Math.Min(factor, sides[i].Value / sides[i].Key);
		if (!float.IsInfinity(factor))
			go.transform.localScale = go.transform.localScale * factor;
	}

	private static void Build(GameObject go, string text)
	{
		var textMesh = go.GetComponent<TextMesh>();
		Settings settings;
		if (!sSettings.TryGetValue(go, out settings))
		{
			// An object copied with Instantiate: the settings are read back from its TextMesh and mesh.
			var mesh = go.GetComponent<MeshFilter>().sharedMesh;
			settings = new Settings { Size = textMesh.characterSize, Anchor = textMesh.anchor, LineSpacing = textMesh.lineSpacing,
				Depth = mesh != null ? mesh.bounds.size.z : 0f };
			sSettings.Add(go, settings);
		}
		var data = go.GetComponent<TextObjectData>();
		if (data != null)
			settings.Size = data.Size;

		var lines = new List<string>();
		var justify = new List<TextAlignment>();
		var current = TextAlignment.Left;
		var line = new StringBuilder();
		int at = 0;
		string source = (text ?? string.Empty).Replace("\r", string.Empty);
		foreach (Match tag in sTags.Matches(source))
		{
			AppendText(source.Substring(at, tag.Index - at), line, lines, justify, current);
			at = tag.Index + tag.Length;
			string name = tag.Groups[1].Value.ToLowerInvariant();
			if (name == "br")
				EndLine(line, lines, justify, current);
			else if (name == "justify")
			{
				TextAlignment value;
				if (Enum.TryParse(tag.Groups[3].Value.Trim(), true, out value))
					current = value;
			}
		}
		AppendText(source.Substring(at), line, lines, justify, current);
		EndLine(line, lines, justify, current);

		string plain = string.Join("\n", lines.ToArray());
		textMesh.text = plain;
		textMesh.alignment = justify[0];

		float size = settings.Size, pitch = size * settings.LineSpacing;
		float width = 0f;
		foreach (var l in lines)
			width = Math.Max(width, l.Length * GlyphWidth * size);
		float height = plain.Length == 0 ? 0f : size + (lines.Count - 1) * pitch;
		int column = (int)settings.Anchor % 3, row = (int)settings.Anchor / 3;
		float left = column == 0 ? 0f : column == 1 ? -width / 2f : -width;
		float top = row == 0 ? 0f : row == 1 ? height / 2f : height;

		var vertices = new List<Vector3>();
		var triangles = new List<int>();
		for (int i = 0; i < lines.Count; i++)
		{
			float lineWidth = lines[i].Length * GlyphWidth * size;
			if (lineWidth <= 0f)
				continue;
			float x = left + (justify[i] == TextAlignment.Center ? (width - lineWidth) / 2f : justify[i] == TextAlignment.Right ? width - lineWidth : 0f);
			float y = top - i * pitch;
			AddBox(vertices, triangles, new Vector3(x, y - size, 0f), new Vector3(x + lineWidth, y, settings.Depth));
		}

		var result = go.GetComponent<MeshFilter>().sharedMesh;
		result.Clear();
		result.vertices = vertices.ToArray();
		result.uv = new Vector2[vertices.Count];
		result.triangles = triangles.ToArray();
		result.RecalculateBounds();
		result.RecalculateNormals();
	}

	private static void AppendText(string part, StringBuilder line, List<string> lines, List<TextAlignment> justify, TextAlignment current)
	{
		string[] pieces = part.Split('\n');
		for (int i = 0; i < pieces.Length; i++)
		{
			if (i > 0)
				EndLine(line, lines, justify, current);
			line.Append(pieces[i]);
		}
	}

	private static void EndLine(StringBuilder line, List<string> lines, List<TextAlignment> justify, TextAlignment current)
	{
		lines.Add(line.ToString());
		justify.Add(current);
		line.Length = 0;
	}

	/// <summary>A box with its own four vertices a face, every face turned outwards.</summary>
	private static void AddBox(List<Vector3> vertices, List<int> triangles, Vector3 min, Vector3 max)
	{
		var center = (min + max) / 2f;
		for (int axis = 0; axis < 3; axis++)
		{
			for (int side = 0; side < 2; side++)
			{
				var corners = new Vector3[4];
				for (int k = 0; k < 4; k++)
				{
					var p = new Vector3();
					int u = (axis + 1) % 3, v = (axis + 2) % 3;
					p[axis] = side == 0 ? min[axis] : max[axis];
					p[u] = (k == 1 || k == 2) ? max[u] : min[u];
					p[v] = k >= 2 ? max[v] : min[v];
					corners[k] = p;
				}
				var normal = corners[0] - center;
				normal = new Vector3(axis == 0 ? normal.x : 0f, axis == 1 ? normal.y : 0f, axis == 2 ? normal.z : 0f);
				int start = vertices.Count;
				vertices.AddRange(corners);
				bool outward = Vector3.Dot(Vector3.Cross(corners[1] - corners[0], corners[2] - corners[0]), normal) >= 0f;
				triangles.AddRange(outward
					? new[] { start, start + 1, start + 2, start, start + 2, start + 3 }
					: new[] { start, start + 2, start + 1, start, start + 3, start + 2 });
			}
		}
	}
}

/// <summary>Flying Text 3D's component on each text object: the size UpdateObject builds its text with (callers change it).</summary>
public class TextObjectData : MonoBehaviour
{
	public float Size;
}
