// Stand-in of the Unity engine API (members called by the front end only; no renderer).
// Input reads a state the host or a test sets through UnityEngine.Internal.InputDriver; the Down/Up
// queries compare it with the previous frame, as Unity does.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
	public enum TouchType { Direct = 0, Indirect = 1, Stylus = 2 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 rawPosition { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
		public TouchType type { get; set; }
		public float pressure { get; set; }
	}

	public enum TouchScreenKeyboardType { Default = 0, ASCIICapable = 1, NumbersAndPunctuation = 2, URL = 3, NumberPad = 4, PhonePad = 5, NamePhonePad = 6, EmailAddress = 7 }

	// No on-screen keyboard here: Open gives a keyboard that keeps the text it is given.
	public class TouchScreenKeyboard
	{
		public string text { get; set; }
		public bool active { get; set; }
		public bool done { get; set; }
		public bool wasCanceled { get; set; }
		public static bool hideInput { get; set; }
		public static bool isSupported { get { return false; } }
		public static bool visible { get { return false; } }
		public static Rect area { get { return new Rect(0f, 0f, 0f, 0f); } }

		/// <summary>
		/// Only the text is kept; the keyboard type, autocorrection, multiline, secure, alert and
		/// placeholder arguments are ignored and no keyboard is shown.
		/// </summary>
		public TouchScreenKeyboard(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
		{
			this.text = text;
			active = true;
		}
		public static TouchScreenKeyboard Open(string text) { return Open(text, TouchScreenKeyboardType.Default); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection = true, bool multiline = false, bool secure = false, bool alert = false, string textPlaceholder = "")
		{
			return new TouchScreenKeyboard(text, keyboardType, autocorrection, multiline, secure, alert, textPlaceholder);
		}
	}

	public static class Input
	{
		internal static readonly object s_Lock = new object();
		internal static Vector3 s_MousePosition;
		internal static readonly bool[] s_Buttons = new bool[7], s_PrevButtons = new bool[7], s_ButtonsDown = new bool[7], s_ButtonsUp = new bool[7];
		internal static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>(), s_PrevKeys = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>(), s_KeysUp = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
		internal static Touch[] s_Touches = new Touch[0];
		internal static string s_InputString = "";

		public static Vector3 mousePosition { get { lock (s_Lock) return s_MousePosition; } }
		public static Vector2 mouseScrollDelta { get { return new Vector2(0f, GetAxis("Mouse ScrollWheel")); } }
		/// <summary>
		/// Fixed at true here whatever the device, where Unity reports whether a mouse is actually
		/// connected.
		/// </summary>
		public static bool mousePresent { get { return true; } }
		public static bool GetMouseButton(int button) { lock (s_Lock) return button >= 0 && button < s_Buttons.Length && s_Buttons[button]; }
		public static bool GetMouseButtonDown(int button) { lock (s_Lock) return button >= 0 && button < s_Buttons.Length && s_ButtonsDown[button]; }
		public static bool GetMouseButtonUp(int button) { lock (s_Lock) return button >= 0 && button < s_Buttons.Length && s_ButtonsUp[button]; }

		public static int touchCount { get { lock (s_Lock) return s_Touches.Length; } }
		public static Touch[] touches { get { lock (s_Lock) return (Touch[])s_Touches.Clone(); } }
		public static Touch GetTouch(int index)
		{
			lock (s_Lock)
			{
				if (index < 0 || index >= s_Touches.Length) throw new ArgumentException("Index out of bounds.");
				return s_Touches[index];
			}
		}
		public static bool touchSupported { get { return true; } }
		public static bool multiTouchEnabled { get; set; } = true;
		public static bool simulateMouseWithTouches { get; set; } = true;

		/// <summary>
		/// An axis that was never set gives 0 here, where Unity throws an ArgumentException for an
		/// axis that is not set up.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			lock (s_Lock) { float v; return s_Axes.TryGetValue(axisName, out v) ? v : 0f; }
		}
		/// <summary>
		/// Same as GetAxis here: there is no smoothing to skip, so both return the value last set
		/// through InputDriver.
		/// </summary>
		public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }

		public static bool GetKey(KeyCode key) { lock (s_Lock) return s_Keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { lock (s_Lock) return s_KeysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { lock (s_Lock) return s_KeysUp.Contains(key); }
		public static bool GetKey(string name) { return GetKey(KeyFromName(name)); }
		public static bool GetKeyDown(string name) { return GetKeyDown(KeyFromName(name)); }
		public static bool GetKeyUp(string name) { return GetKeyUp(KeyFromName(name)); }
		public static bool anyKey { get { lock (s_Lock) return s_Keys.Count > 0 || Array.IndexOf(s_Buttons, true) >= 0; } }
		public static bool anyKeyDown { get { lock (s_Lock) return s_KeysDown.Count > 0 || Array.IndexOf(s_ButtonsDown, true) >= 0; } }
		public static string inputString { get { lock (s_Lock) return s_InputString; } }

		/// <summary>
		/// Names are parsed as KeyCode enum names, ignoring case, so Unity's key names with a space
		/// such as "left shift" do not parse. An unknown name gives KeyCode.None and so false,
		/// where Unity throws.
		/// </summary>
		static KeyCode KeyFromName(string name)
		{
			KeyCode k;
			if (name != null && name.Length == 1 && char.IsLetterOrDigit(name[0])) return (KeyCode)char.ToLowerInvariant(name[0]);
			return Enum.TryParse(name, true, out k) ? k : KeyCode.None;
		}

		internal static void Clear()
		{
			lock (s_Lock)
			{
				s_MousePosition = Vector3.zero;
				Array.Clear(s_Buttons, 0, s_Buttons.Length); Array.Clear(s_PrevButtons, 0, s_PrevButtons.Length);
				Array.Clear(s_ButtonsDown, 0, s_ButtonsDown.Length); Array.Clear(s_ButtonsUp, 0, s_ButtonsUp.Length);
				s_Keys.Clear(); s_PrevKeys.Clear(); s_KeysDown.Clear(); s_KeysUp.Clear(); s_Axes.Clear();
				s_Touches = new Touch[0];
				s_InputString = "";
			}
		}

		// Called by the host loop at the start of a frame: Down/Up are the changes since the last frame.
		internal static void BeginFrame()
		{
			lock (s_Lock)
			{
				for (int i = 0; i < s_Buttons.Length; i++)
				{
					s_ButtonsDown[i] = s_Buttons[i] && !s_PrevButtons[i];
					s_ButtonsUp[i] = !s_Buttons[i] && s_PrevButtons[i];
					s_PrevButtons[i] = s_Buttons[i];
				}
				s_KeysDown.Clear();
				s_KeysUp.Clear();
				foreach (KeyCode k in s_Keys) if (!s_PrevKeys.Contains(k)) s_KeysDown.Add(k);
				foreach (KeyCode k in s_PrevKeys) if (!s_Keys.Contains(k)) s_KeysUp.Add(k);
				s_PrevKeys.Clear();
				s_PrevKeys.UnionWith(s_Keys);
			}
		}

		// Called at the end of a frame: per-frame deltas (wheel, mouse motion, typed text) are used up.
		internal static void EndFrame()
		{
			lock (s_Lock)
			{
				s_Axes.Remove("Mouse ScrollWheel");
				s_Axes.Remove("Mouse X");
				s_Axes.Remove("Mouse Y");
				s_InputString = "";
			}
		}
	}

	namespace Internal
	{
		/// <summary>
		/// Sets what Input reports (for a host or a test). Changes show from the next Player.Frame:
		/// GetMouseButtonDown/Up and GetKeyDown/Up are true for the one frame after the state changed.
		/// The wheel ("Mouse ScrollWheel"), "Mouse X"/"Mouse Y" and typed text last one frame.
		/// </summary>
		public static class InputDriver
		{
			public static void SetMousePosition(Vector3 position) { lock (Input.s_Lock) Input.s_MousePosition = position; }
			public static void SetMouseButton(int button, bool pressed) { lock (Input.s_Lock) Input.s_Buttons[button] = pressed; }
			public static void SetKey(KeyCode key, bool pressed)
			{
				lock (Input.s_Lock) { if (pressed) Input.s_Keys.Add(key); else Input.s_Keys.Remove(key); }
			}
			public static void SetAxis(string axisName, float value) { lock (Input.s_Lock) Input.s_Axes[axisName] = value; }
			public static void SetTouches(params Touch[] touches) { lock (Input.s_Lock) Input.s_Touches = touches == null ? new Touch[0] : (Touch[])touches.Clone(); }
			public static void TypeText(string text) { lock (Input.s_Lock) Input.s_InputString += text; }
		}
	}
}
