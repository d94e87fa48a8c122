// Stand-in of the Unity engine API (members called by the front end only; no renderer).
// Immediate-mode GUI without drawing. What a control returns is scripted instead of clicked:
//  - GUI.Clicks: a control whose caption, SetNextControlName name or style name is listed is
//    clicked once (Button returns true, Toggle flips, a SelectionGrid item is picked);
//  - GUI.TypedText: a text field (or slider) whose control name, or the caption of the label drawn
//    just before it, is a key gets that text once, as if typed;
//  - GUI.Drawn / GUI.LastDrawn: the captions and texts of the current and of the last finished
//    OnGUI pass (passes begin and end with the player's frames).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		static readonly object sLock = new object();
		static readonly List<string> sClicks = new List<string>();
		static readonly Dictionary<string, string> sTyped = new Dictionary<string, string>();
		static List<string> sDrawn = new List<string>();
		static List<string> sLastDrawn = new List<string>();
		static string sNextControlName = string.Empty;
		static string sFocused = string.Empty;
		static string sLastLabel;
		static GUISkin sSkin;

		static GUI()
		{
			Internal.Player.BeginGUI += BeginPass;
			Internal.Player.EndGUI += EndPass;
		}

		public static bool changed { get; set; }
		public static bool enabled { get; set; } = true;
		public static Color color { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;
		public static Color contentColor { get; set; } = Color.white;
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static int depth { get; set; }

		/// <summary>
		/// When unset, the skin is a new empty GUISkin whose styles start blank, not Unity's
		/// default skin with its styles filled in.
		/// </summary>
		public static GUISkin skin
		{
			get { return sSkin ?? (sSkin = new GUISkin()); }
			set { sSkin = value; }
		}

		// Scripting: captions (or control/style names) to click once each, in any later pass.
		public static void Click(string caption) { lock (sLock) sClicks.Add(caption); }

		// Scripting: text typed once into the field named (or labelled) key.
		public static void Type(string key, string text) { lock (sLock) sTyped[key] = text; }

		public static IList<string> Clicks { get { lock (sLock) return sClicks.ToArray(); } }
		public static IDictionary<string, string> TypedText { get { lock (sLock) return new Dictionary<string, string>(sTyped); } }

		// What the current pass drew so far, and what the last finished pass drew.
		public static IList<string> Drawn { get { lock (sLock) return sDrawn.ToArray(); } }
		public static IList<string> LastDrawn { get { lock (sLock) return sLastDrawn.ToArray(); } }

		// Back to the start state, with no pending clicks or typed text (for Player.Reset).
		internal static void Reset()
		{
			lock (sLock)
			{
				sClicks.Clear();
				sTyped.Clear();
				sDrawn = new List<string>();
				sLastDrawn = new List<string>();
			}
			sNextControlName = sFocused = string.Empty;
			sLastLabel = null;
			sSkin = null;
			changed = false;
			enabled = true;
			color = backgroundColor = contentColor = Color.white;
			matrix = Matrix4x4.identity;
			Event.current = null;
		}

		/// <summary>
		/// Pending clicks and typed text are not cleared here, so they wait for a matching control
		/// in a later pass.
		/// </summary>
		static void BeginPass()
		{
			lock (sLock) sDrawn = new List<string>();
			sLastLabel = null;
			sNextControlName = string.Empty;
			changed = false;
		}

		static void EndPass()
		{
			lock (sLock) sLastDrawn = new List<string>(sDrawn);
		}

		internal static void Record(string text)
		{
			if (string.IsNullOrEmpty(text)) return;
			lock (sLock) sDrawn.Add(text);
		}

		// Takes the control name set for this control (SetNextControlName applies to one control).
		static string TakeName()
		{
			string name = sNextControlName;
			sNextControlName = string.Empty;
			return name;
		}

		/// <summary>
		/// Unity reports the mouse; here a control is clicked when the first pending click equals
		/// its caption, control name or style name, and that click is removed so it fires once.
		/// While GUI.enabled is false, the click stays pending.
		/// </summary>
		static bool TakeClick(string caption, string name, GUIStyle style)
		{
			if (!enabled) return false;
			lock (sLock)
			{
				int i = sClicks.FindIndex(c => (!string.IsNullOrEmpty(caption) && c == caption)
					|| (!string.IsNullOrEmpty(name) && c == name)
					|| (style != null && !string.IsNullOrEmpty(style.name) && c == style.name));
				if (i < 0) return false;
				sClicks.RemoveAt(i);
			}
			changed = true;
			if (!string.IsNullOrEmpty(name)) sFocused = name;
			return true;
		}

		/// <summary>
		/// The control name goes before the last label's caption: when both are keys, a field named
		/// "user" drawn after Label("Name") takes the text typed for "user".
		/// </summary>
		static bool TakeTyped(string name, out string text)
		{
			text = null;
			if (!enabled) return false;
			lock (sLock)
			{
				string key = !string.IsNullOrEmpty(name) && sTyped.ContainsKey(name) ? name
					: sLastLabel != null && sTyped.ContainsKey(sLastLabel) ? sLastLabel : null;
				if (key == null) return false;
				text = sTyped[key];
				sTyped.Remove(key);
			}
			changed = true;
			if (!string.IsNullOrEmpty(name)) sFocused = name;
			return true;
		}

		internal static void DoLabel(GUIContent content)
		{
			TakeName();
			string text = content != null ? content.text : null;
			Record(text);
			sLastLabel = text;
		}

		internal static bool DoButton(GUIContent content, GUIStyle style)
		{
			string text = content != null ? content.text : null;
			Record(text);
			return TakeClick(text, TakeName(), style);
		}

		internal static bool DoToggle(bool value, GUIContent content, GUIStyle style)
		{
			string text = content != null ? content.text : null;
			Record(text);
			return TakeClick(text, TakeName(), style) ? !value : value;
		}

		/// <summary>
		/// maxLength cuts only typed text ("abcdef" with maxLength 3 gives "abc"); a longer text
		/// passed in comes back whole, and null comes back empty.
		/// </summary>
		internal static string DoTextField(string text, int maxLength, char? mask)
		{
			string typed;
			if (TakeTyped(TakeName(), out typed))
				text = maxLength > 0 && typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
			text = text ?? string.Empty;
			Record(mask.HasValue ? new string(mask.Value, text.Length) : text);
			return text;
		}

		/// <summary>
		/// Typed text moves the value only if it parses, and is then clamped to the range in
		/// whichever order its ends are given: "150" for 0..100 gives 100.
		/// </summary>
		internal static float DoSlider(float value, float left, float right)
		{
			string typed;
			float parsed;
			if (TakeTyped(TakeName(), out typed) && float.TryParse(typed, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out parsed))
				value = Mathf.Clamp(parsed, Mathf.Min(left, right), Mathf.Max(left, right));
			return value;
		}

		/// <summary>
		/// The first item in array order that has a pending click is picked; xCount is ignored.
		/// </summary>
		internal static int DoSelectionGrid(int selected, string[] texts)
		{
			TakeName();
			foreach (var t in texts) Record(t);
			for (int i = 0; i < texts.Length; i++)
				if (TakeClick(texts[i], null, null)) return i;
			return selected;
		}

		public static void SetNextControlName(string name) { sNextControlName = name ?? string.Empty; }
		public static string GetNameOfFocusedControl() { return sFocused; }
		public static void FocusControl(string name) { sFocused = name ?? string.Empty; }

		/// <summary>
		/// Position and style are ignored here and in the controls below; nothing is drawn, where
		/// Unity draws.
		/// </summary>
		public static void Label(Rect position, string text) { DoLabel(new GUIContent(text)); }
		public static void Label(Rect position, string text, GUIStyle style) { DoLabel(new GUIContent(text)); }
		public static void Label(Rect position, GUIContent content) { DoLabel(content); }
		public static void Box(Rect position, string text) { DoLabel(new GUIContent(text)); }
		public static void DrawTexture(Rect position, Texture image) { TakeName(); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { TakeName(); }

		public static bool Button(Rect position, string text) { return DoButton(new GUIContent(text), null); }
		public static bool Button(Rect position, string text, GUIStyle style) { return DoButton(new GUIContent(text), style); }
		/// <summary>
		/// Image buttons have empty text, so they are not recorded and can be clicked only by
		/// control name or style name.
		/// </summary>
		public static bool Button(Rect position, Texture image) { return DoButton(new GUIContent(image), null); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return DoButton(new GUIContent(image), style); }
		public static bool Button(Rect position, GUIContent content) { return DoButton(content, null); }
		public static bool Button(Rect position, GUIContent content, GUIStyle style) { return DoButton(content, style); }

		public static bool Toggle(Rect position, bool value, string text) { return DoToggle(value, new GUIContent(text), null); }
		public static bool Toggle(Rect position, bool value, string text, GUIStyle style) { return DoToggle(value, new GUIContent(text), style); }

		public static string TextField(Rect position, string text) { return DoTextField(text, -1, null); }
		public static string TextField(Rect position, string text, int maxLength) { return DoTextField(text, maxLength, null); }

		public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount) { return DoSelectionGrid(selected, texts); }

		/// <summary>
		/// Returns the position it was given, because no user scrolls; Unity returns the position
		/// after scrolling.
		/// </summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return scrollPosition; }
		public static void EndScrollView() { }
		public static void EndScrollView(bool handleScrollWheel) { }
	}

	public enum ScaleMode
	{
		StretchToFill = 0,
		ScaleAndCrop = 1,
		ScaleToFit = 2
	}

	/// <summary>
	/// GUILayout never reads these options, so Width, Height and the rest change nothing, unlike in
	/// Unity.
	/// </summary>
	public sealed class GUILayoutOption
	{
		internal readonly string kind;
		internal readonly float value;

		internal GUILayoutOption(string kind, float value)
		{
			this.kind = kind;
			this.value = value;
		}
	}

	// Automatic layout; the layout groups only nest, the controls go to GUI's scripted controls.
	public static class GUILayout
	{
		public static GUILayoutOption Width(float width) { return new GUILayoutOption("Width", width); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption("Height", height); }
		public static GUILayoutOption MinWidth(float minWidth) { return new GUILayoutOption("MinWidth", minWidth); }
		public static GUILayoutOption MaxWidth(float maxWidth) { return new GUILayoutOption("MaxWidth", maxWidth); }
		public static GUILayoutOption MinHeight(float minHeight) { return new GUILayoutOption("MinHeight", minHeight); }
		public static GUILayoutOption MaxHeight(float maxHeight) { return new GUILayoutOption("MaxHeight", maxHeight); }
		public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption("ExpandWidth", expand ? 1 : 0); }
		public static GUILayoutOption ExpandHeight(bool expand) { return new GUILayoutOption("ExpandHeight", expand ? 1 : 0); }

		public static void Label(string text, params GUILayoutOption[] options) { GUI.DoLabel(new GUIContent(text)); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.DoLabel(new GUIContent(text)); }
		public static void Label(GUIContent content, params GUILayoutOption[] options) { GUI.DoLabel(content); }
		public static void Label(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { GUI.DoLabel(content); }
		public static void Label(Texture image, params GUILayoutOption[] options) { GUI.DoLabel(new GUIContent(image)); }
		public static void Box(string text, params GUILayoutOption[] options) { GUI.DoLabel(new GUIContent(text)); }

		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.DoButton(new GUIContent(text), null); }
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.DoButton(new GUIContent(text), style); }
		public static bool Button(GUIContent content, params GUILayoutOption[] options) { return GUI.DoButton(content, null); }
		public static bool Button(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { return GUI.DoButton(content, style); }
		public static bool Button(Texture image, params GUILayoutOption[] options) { return GUI.DoButton(new GUIContent(image), null); }
		public static bool Button(Texture image, GUIStyle style, params GUILayoutOption[] options) { return GUI.DoButton(new GUIContent(image), style); }

		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return GUI.DoToggle(value, new GUIContent(text), null); }
		public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.DoToggle(value, new GUIContent(text), style); }

		public static string TextField(string text, params GUILayoutOption[] options) { return GUI.DoTextField(text, -1, null); }
		public static string TextField(string text, int maxLength, params GUILayoutOption[] options) { return GUI.DoTextField(text, maxLength, null); }
		public static string TextField(string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.DoTextField(text, -1, null); }
		public static string TextArea(string text, params GUILayoutOption[] options) { return GUI.DoTextField(text, -1, null); }
		public static string TextArea(string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.DoTextField(text, -1, null); }
		public static string PasswordField(string password, char maskChar, params GUILayoutOption[] options) { return GUI.DoTextField(password, -1, maskChar); }
		public static string PasswordField(string password, char maskChar, int maxLength, params GUILayoutOption[] options) { return GUI.DoTextField(password, maxLength, maskChar); }

		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options) { return GUI.DoSlider(value, leftValue, rightValue); }

		public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options) { return GUI.DoSelectionGrid(selected, texts); }

		public static void Space(float pixels) { }
		public static void FlexibleSpace() { }

		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndVertical() { }

		public static void BeginArea(Rect screenRect) { }
		public static void BeginArea(Rect screenRect, GUIStyle style) { }
		public static void BeginArea(Rect screenRect, string text) { GUI.Record(text); }
		public static void BeginArea(Rect screenRect, string text, GUIStyle style) { GUI.Record(text); }
		public static void EndArea() { }

		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, GUIStyle style, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
	}

	public class GUIContent
	{
		public static readonly GUIContent none = new GUIContent(string.Empty);

		public GUIContent() { text = string.Empty; }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; text = string.Empty; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
		public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
		public GUIContent(GUIContent src) { text = src.text; image = src.image; tooltip = src.tooltip; }

		public string text { get; set; }
		public Texture image { get; set; }
		public string tooltip { get; set; }
	}

	public class RectOffset
	{
		public RectOffset() { }
		public RectOffset(int left, int right, int top, int bottom)
		{
			this.left = left;
			this.right = right;
			this.top = top;
			this.bottom = bottom;
		}

		public int left { get; set; }
		public int right { get; set; }
		public int top { get; set; }
		public int bottom { get; set; }
		public int horizontal { get { return left + right; } }
		public int vertical { get { return top + bottom; } }

		public Rect Add(Rect rect) { return new Rect(rect.x - left, rect.y - top, rect.width + horizontal, rect.height + vertical); }
		public Rect Remove(Rect rect) { return new Rect(rect.x + left, rect.y + top, rect.width - horizontal, rect.height - vertical); }

		internal RectOffset Copy() { return new RectOffset(left, right, top, bottom); }
	}

	public class GUIStyleState
	{
		public Texture2D background { get; set; }
		public Color textColor { get; set; } = Color.black;
	}

	// Keeps the style's settings and measures text with plain metrics: each glyph half the font
	// size wide, each line the font size plus 3 pixels high (font size 0 meaning 13).
	public sealed class GUIStyle
	{
		internal const int DefaultFontSize = 13;

		/// <summary>
		/// Gives a new style on each call, where Unity shares one, so settings made on it are lost.
		/// </summary>
		public static GUIStyle none { get { return new GUIStyle(); } }

		public GUIStyle()
		{
			name = string.Empty;
		}

		public GUIStyle(GUIStyle other)
		{
			name = other.name;
			fixedWidth = other.fixedWidth;
			fixedHeight = other.fixedHeight;
			stretchWidth = other.stretchWidth;
			stretchHeight = other.stretchHeight;
			wordWrap = other.wordWrap;
			richText = other.richText;
			clipping = other.clipping;
			alignment = other.alignment;
			font = other.font;
			fontSize = other.fontSize;
			fontStyle = other.fontStyle;
			contentOffset = other.contentOffset;
			margin = other.margin.Copy();
			padding = other.padding.Copy();
			border = other.border.Copy();
			overflow = other.overflow.Copy();
			normal = new GUIStyleState { background = other.normal.background, textColor = other.normal.textColor };
			hover = new GUIStyleState { background = other.hover.background, textColor = other.hover.textColor };
			active = new GUIStyleState { background = other.active.background, textColor = other.active.textColor };
			focused = new GUIStyleState { background = other.focused.background, textColor = other.focused.textColor };
		}

		public string name { get; set; }
		public float fixedWidth { get; set; }
		public float fixedHeight { get; set; }
		public bool stretchWidth { get; set; } = true;
		public bool stretchHeight { get; set; }
		public bool wordWrap { get; set; }
		public bool richText { get; set; } = true;
		public TextClipping clipping { get; set; }
		public TextAnchor alignment { get; set; }
		public Font font { get; set; }
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public Vector2 contentOffset { get; set; }
		public RectOffset margin { get; set; } = new RectOffset();
		public RectOffset padding { get; set; } = new RectOffset();
		public RectOffset border { get; set; } = new RectOffset();
		public RectOffset overflow { get; set; } = new RectOffset();
		public GUIStyleState normal { get; set; } = new GUIStyleState();
		public GUIStyleState hover { get; set; } = new GUIStyleState();
		public GUIStyleState active { get; set; } = new GUIStyleState();
		public GUIStyleState focused { get; set; } = new GUIStyleState();

		int Size { get { return fontSize > 0 ? fontSize : DefaultFontSize; } }
		public float lineHeight { get { return Size + 3; } }

		/// <summary>
		/// For example, two lines "Hi" and "there" at fontSize 0 with no padding measure 5 × 13 ×
		/// 0.5 = 32.5 wide and 2 × 16 = 32 high; an image with empty text takes the image's size
		/// instead.
		/// </summary>
		public Vector2 CalcSize(GUIContent content)
		{
			float w, h;
			if (content != null && content.image != null && string.IsNullOrEmpty(content.text))
			{
				w = content.image.width;
				h = content.image.height;
			}
			else
			{
				string[] lines = Lines(content);
				int longest = 0;
				foreach (var l in lines) longest = Math.Max(longest, l.Length);
				w = longest * Size * 0.5f;
				h = lines.Length * lineHeight;
			}
			w += padding.horizontal;
			h += padding.vertical;
			return new Vector2(fixedWidth > 0 ? fixedWidth : w, fixedHeight > 0 ? fixedHeight : h);
		}

		// Height at the given width; with wordWrap, lines break wherever they exceed the width.
		public float CalcHeight(GUIContent content, float width)
		{
			// At fontSize 0, width 100 and no padding, 100 / 6.5 gives 15 glyphs a line, so a
			// 40-glyph line counts as 3 lines with wordWrap (48 px) and 1 line without.
			if (fixedHeight > 0) return fixedHeight;
			float available = Math.Max(1f, width - padding.horizontal);
			int perLine = Math.Max(1, (int)(available / (Size * 0.5f)));
			int count = 0;
			foreach (var l in Lines(content))
				count += wordWrap ? Math.Max(1, (l.Length + perLine - 1) / perLine) : 1;
			return count * lineHeight + padding.vertical;
		}

		static string[] Lines(GUIContent content)
		{
			string text = content != null && content.text != null ? content.text : string.Empty;
			return text.Replace("\r", string.Empty).Split('\n');
		}
	}

	public enum TextClipping
	{
		Overflow = 0,
		Clip = 1
	}

	public sealed class GUISettings
	{
		public Color selectionColor { get; set; } = new Color(0.24f, 0.49f, 0.91f, 1f);
		public Color cursorColor { get; set; } = Color.white;
		public bool doubleClickSelectsWord { get; set; } = true;
		public bool tripleClickSelectsLine { get; set; } = true;
	}

	// A skin gives styles by name; a name not in the skin gets a new empty style that is kept, so
	// settings made on it are read back.
	public sealed class GUISkin : Object
	{
		readonly Dictionary<string, GUIStyle> mStyles = new Dictionary<string, GUIStyle>(StringComparer.OrdinalIgnoreCase);

		public GUIStyle box { get { return GetStyle("box"); } set { Set("box", value); } }
		public GUIStyle label { get { return GetStyle("label"); } set { Set("label", value); } }
		public GUIStyle button { get { return GetStyle("button"); } set { Set("button", value); } }
		public GUIStyle toggle { get { return GetStyle("toggle"); } set { Set("toggle", value); } }
		public GUIStyle textField { get { return GetStyle("textfield"); } set { Set("textfield", value); } }
		public GUIStyle textArea { get { return GetStyle("textarea"); } set { Set("textarea", value); } }
		public GUIStyle window { get { return GetStyle("window"); } set { Set("window", value); } }
		public GUIStyle horizontalSlider { get { return GetStyle("horizontalslider"); } set { Set("horizontalslider", value); } }
		public GUIStyle scrollView { get { return GetStyle("scrollview"); } set { Set("scrollview", value); } }
		public GUISettings settings { get; } = new GUISettings();
		public Font font { get; set; }

		/// <summary>
		/// Unlike Unity, which returns only the custom styles, the getter returns every style the
		/// skin holds, box and label included.
		/// </summary>
		public GUIStyle[] customStyles
		{
			get { return new List<GUIStyle>(mStyles.Values).ToArray(); }
			set { if (value != null) foreach (var s in value) if (s != null) Set(s.name, s); }
		}

		void Set(string styleName, GUIStyle style) { mStyles[styleName] = style; }

		public GUIStyle FindStyle(string styleName)
		{
			GUIStyle style;
			return mStyles.TryGetValue(styleName ?? string.Empty, out style) ? style : null;
		}

		/// <summary>
		/// Unity warns and returns GUIStyle.none for an unknown name; the stub creates the style
		/// instead.
		/// </summary>
		public GUIStyle GetStyle(string styleName)
		{
			GUIStyle style = FindStyle(styleName);
			if (style == null)
			{
				style = new GUIStyle { name = styleName ?? string.Empty };
				mStyles[style.name] = style;
			}
			return style;
		}
	}

	public enum EventType
	{
		MouseDown = 0,
		MouseUp = 1,
		MouseMove = 2,
		MouseDrag = 3,
		KeyDown = 4,
		KeyUp = 5,
		ScrollWheel = 6,
		Repaint = 7,
		Layout = 8,
		DragUpdated = 9,
		DragPerform = 10,
		Ignore = 11,
		Used = 12
	}

	// The event OnGUI handles; the host or a test sets Event.current (a Repaint event when unset).
	public sealed class Event
	{
		static Event sCurrent;

		public Event() { type = EventType.Repaint; }
		public Event(Event other)
		{
			type = other.type;
			keyCode = other.keyCode;
			character = other.character;
			modifiers = other.modifiers;
			mousePosition = other.mousePosition;
			button = other.button;
			clickCount = other.clickCount;
			delta = other.delta;
		}

		/// <summary>
		/// This getter never returns null, unlike Unity outside OnGUI; GUI.Reset clears the event,
		/// so the next read makes a new Repaint event.
		/// </summary>
		public static Event current
		{
			get { return sCurrent ?? (sCurrent = new Event()); }
			set { sCurrent = value; }
		}

		public EventType type { get; set; }
		public KeyCode keyCode { get; set; }
		public char character { get; set; }
		public EventModifiers modifiers { get; set; }
		public Vector2 mousePosition { get; set; }
		public Vector2 delta { get; set; }
		public int button { get; set; }
		public int clickCount { get; set; }

		public bool shift { get { return Has(EventModifiers.Shift); } set { Set(EventModifiers.Shift, value); } }
		public bool control { get { return Has(EventModifiers.Control); } set { Set(EventModifiers.Control, value); } }
		public bool alt { get { return Has(EventModifiers.Alt); } set { Set(EventModifiers.Alt, value); } }
		public bool command { get { return Has(EventModifiers.Command); } set { Set(EventModifiers.Command, value); } }

		public bool isKey { get { return type == EventType.KeyDown || type == EventType.KeyUp; } }
		public bool isMouse { get { return type >= EventType.MouseDown && type <= EventType.MouseDrag; } }

		public void Use() { type = EventType.Used; }

		bool Has(EventModifiers m) { return (modifiers & m) != 0; }
		void Set(EventModifiers m, bool on) { modifiers = on ? modifiers | m : modifiers & ~m; }
	}

	[Flags]
	public enum EventModifiers
	{
		None = 0,
		Shift = 1,
		Control = 2,
		Alt = 4,
		Command = 8,
		Numeric = 16,
		CapsLock = 32,
		FunctionKey = 64
	}
}
