// Stand-in of the Unity engine API (members called by the front end only; no renderer).
// TextMesh keeps its settings and gives its renderer a size from plain font metrics: a line is
// one em high (em = characterSize * fontSize / 10, fontSize 0 meaning 16), every glyph is half an
// em wide, and lines follow each other lineSpacing em apart.
using System;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public enum TextAnchor
	{
		UpperLeft = 0,
		UpperCenter = 1,
		UpperRight = 2,
		MiddleLeft = 3,
		MiddleCenter = 4,
		MiddleRight = 5,
		LowerLeft = 6,
		LowerCenter = 7,
		LowerRight = 8
	}

	public enum TextAlignment
	{
		Left = 0,
		Center = 1,
		Right = 2
	}

	public enum FontStyle
	{
		Normal = 0,
		Bold = 1,
		Italic = 2,
		BoldAndItalic = 3
	}

	public enum HorizontalWrapMode
	{
		Wrap = 0,
		Overflow = 1
	}

	public enum VerticalWrapMode
	{
		Truncate = 0,
		Overflow = 1
	}

	public sealed class Font : Object
	{
		Material mMaterial;
		string[] mFontNames;

		public Font() { }
		public Font(string name) { this.name = name; }

		// The material text in this font is drawn with (made on first use).
		public Material material
		{
			get
			{
				if (mMaterial == null)
				{
					mMaterial = new Material(Shader.Find("GUI/Text Shader"));
					mMaterial.name = "Font Material";
				}
				return mMaterial;
			}
			set { mMaterial = value; }
		}

		public string[] fontNames
		{
			get { return mFontNames ?? new[] { name }; }
			set { mFontNames = value; }
		}

		public int fontSize { get { return TextMesh.DefaultFontSize; } }
		public bool dynamic { get { return true; } }
	}

	[RequireComponent(typeof(MeshRenderer))]
	public sealed class TextMesh : Component
	{
		internal const int DefaultFontSize = 16;
		internal const float GlyphWidth = 0.5f;
		static readonly Regex sRichTags = new Regex("</?(b|i|color|size|material|quad)(=[^>]*)?>", RegexOptions.IgnoreCase);

		public string text { get; set; } = string.Empty;
		public Color color { get; set; } = Color.white;
		public TextAnchor anchor { get; set; } = TextAnchor.UpperLeft;
		public TextAlignment alignment { get; set; } = TextAlignment.Left;
		public float characterSize { get; set; } = 1f;
		public Font font { get; set; }
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public float lineSpacing { get; set; } = 1f;
		public float offsetZ { get; set; }
		public float tabSize { get; set; } = 4f;
		public bool richText { get; set; } = true;

		// The em in local units.
		internal float Em { get { return characterSize * (fontSize > 0 ? fontSize : DefaultFontSize) / 10f; } }

		// The box the text takes in the object's own space, placed by the anchor around the origin.
		internal Bounds LocalBounds()
		{
			string shown = text ?? string.Empty;
			if (richText) shown = sRichTags.Replace(shown, string.Empty);
			string[] lines = shown.Replace("\r", string.Empty).Split('\n');
			float longest = 0;
			foreach (var line in lines)
			{
				float glyphs = 0;
				foreach (char c in line) glyphs += c == '\t' ? tabSize : 1f;
				longest = Math.Max(longest, glyphs);
			}
			float em = Em;
			float width = longest * GlyphWidth * em;
			float height = shown.Length == 0 ? 0 : em + (lines.Length - 1) * em * lineSpacing;
			int column = (int)anchor % 3, row = (int)anchor / 3;
			float left = column == 0 ? 0 : column == 1 ? -width / 2 : -width;
			float top = row == 0 ? 0 : row == 1 ? height / 2 : height;
			return new Bounds(new Vector3(left + width / 2, top - height / 2, offsetZ), new Vector3(width, height, 0));
		}
	}
}
