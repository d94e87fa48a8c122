// Stand-in of the Unity engine API (members called by the front end only; no renderer).
// UnityEngine.UI components keep their settings; there is no canvas rendering or layout pass.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		public virtual Color color { get; set; } = Color.white;
		public virtual Material material { get; set; }
		public bool raycastTarget { get; set; } = true;
		public RectTransform rectTransform { get { return GetComponent<RectTransform>(); } }
	}

	public abstract class MaskableGraphic : Graphic
	{
		public bool maskable { get; set; } = true;
	}

	public class Text : MaskableGraphic
	{
		public string text { get; set; } = string.Empty;
		public Font font { get; set; }
		public int fontSize { get; set; } = 14;
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; }
		public float lineSpacing { get; set; } = 1f;
		public bool supportRichText { get; set; } = true;
		public bool resizeTextForBestFit { get; set; }
		public HorizontalWrapMode horizontalOverflow { get; set; }
		public VerticalWrapMode verticalOverflow { get; set; }
	}

	public class Image : MaskableGraphic
	{
		public enum Type
		{
			Simple = 0,
			Sliced = 1,
			Tiled = 2,
			Filled = 3
		}

		public Sprite sprite { get; set; }
		public Type type { get; set; }
		public bool preserveAspect { get; set; }
		public float fillAmount { get; set; } = 1f;
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture { get; set; }
		public Rect uvRect { get; set; } = new Rect(0f, 0f, 1f, 1f);
	}

	public class Mask : UIBehaviour
	{
		public bool showMaskGraphic { get; set; } = true;
	}

	public class ScrollRect : UIBehaviour
	{
		public enum MovementType
		{
			Unrestricted = 0,
			Elastic = 1,
			Clamped = 2
		}

		public RectTransform content { get; set; }
		public RectTransform viewport { get; set; }
		public bool horizontal { get; set; } = true;
		public bool vertical { get; set; } = true;
		public MovementType movementType { get; set; } = MovementType.Elastic;
		public bool inertia { get; set; } = true;
		public Vector2 normalizedPosition { get; set; }
	}

	public class GraphicRaycaster : UIBehaviour
	{
		[Flags]
		public enum BlockingObjects
		{
			None = 0,
			TwoD = 1,
			ThreeD = 2,
			All = 3
		}

		public BlockingObjects blockingObjects { get; set; }
		public bool ignoreReversedGraphics { get; set; } = true;
	}

	public abstract class LayoutGroup : UIBehaviour
	{
		public RectOffset padding { get; set; } = new RectOffset();
		public TextAnchor childAlignment { get; set; }
	}

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		public float spacing { get; set; }
		public bool childForceExpandWidth { get; set; } = true;
		public bool childForceExpandHeight { get; set; } = true;
	}

	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
	}

	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
	}

	public class ContentSizeFitter : UIBehaviour
	{
		public enum FitMode
		{
			Unconstrained = 0,
			MinSize = 1,
			PreferredSize = 2
		}

		public FitMode horizontalFit { get; set; }
		public FitMode verticalFit { get; set; }
	}

	public class LayoutElement : UIBehaviour
	{
		public bool ignoreLayout { get; set; }
		public float minWidth { get; set; } = -1f;
		public float minHeight { get; set; } = -1f;
		public float preferredWidth { get; set; } = -1f;
		public float preferredHeight { get; set; } = -1f;
		public float flexibleWidth { get; set; } = -1f;
		public float flexibleHeight { get; set; } = -1f;
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;
		public virtual void Select()
		{
			if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject);
		}
	}

	// A text field: text is cut to the character limit, and onValueChange is called when it changes.
	public class InputField : Selectable
	{
		public enum ContentType
		{
			Standard = 0,
			Autocorrected = 1,
			IntegerNumber = 2,
			DecimalNumber = 3,
			Alphanumeric = 4,
			Name = 5,
			EmailAddress = 6,
			Password = 7,
			Pin = 8,
			Custom = 9
		}

		[Serializable]
		public class OnChangeEvent : UnityEvent<string>
		{
		}

		[Serializable]
		public class SubmitEvent : UnityEvent<string>
		{
		}

		string mText = string.Empty;

		public ContentType contentType { get; set; }
		public int characterLimit { get; set; }
		public char asteriskChar { get; set; } = '*';
		public Text textComponent { get; set; }
		public Graphic placeholder { get; set; }
		public bool isFocused { get; private set; }
		public OnChangeEvent onValueChange { get; set; } = new OnChangeEvent();
		public OnChangeEvent onValueChanged { get { return onValueChange; } set { onValueChange = value; } }
		public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();

		public virtual string text
		{
			get { return mText; }
			set
			{
				// Unlike Unity, the characters are not validated against contentType; only null
				// handling and the length limit apply.
				string v = value ?? string.Empty;
				if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
				if (v == mText) return;
				mText = v;
				if (textComponent != null)
					textComponent.text = contentType == ContentType.Password || contentType == ContentType.Pin ? new string(asteriskChar, v.Length) : v;
				onValueChange.Invoke(v);
			}
		}

		public override void Select()
		{
			base.Select();
			isFocused = true;
		}

		public void ActivateInputField() { isFocused = true; }
		/// <summary>
		/// This only clears isFocused, and onEndEdit is never invoked by this stub. Unity invokes
		/// it when an active field is deactivated.
		/// </summary>
		public void DeactivateInputField() { isFocused = false; }
	}
}
