/*
 * Applies text element data to a Unity UI Text on every setup: color, font, size, style,
 * alignment, spacing, wrapping and text. On the first setup only, it also attaches a click handler
 * that raises the element's event.
 */
using UnityEngine;
using UnityEngine.UI;
using Entity = evvoLin.Platform.Entity;
using UnityEngine.EventSystems;

public class UITextControlScript : UIElementControlScript<Entity.UITextControl>
{
	public UITextControlScript ()
	{
	}

    protected Font ElementFont
    {
        get
        {
            // Loads from the Resources "Fonts" folder and falls back to a default name when Font
            // is null or empty. The "as" cast yields null if the asset is not a Font.
            return Resources.Load("Fonts/" + (string.IsNullOrEmpty(Element.Font) ? "PFDinDisplayPro-Regular" : Element.Font)) as Font;
        }
    }

	private Text text
	{
		get { return gameObject.GetOrSetComponent<Text> (); }
	}


    private Text textObject
    { get; set; }

	protected override void BaseOnSetupView ()
	{
		text.color = ElementColor;
		text.font = ElementFont;
		text.fontSize = Element.Size;
		text.fontStyle = (FontStyle)Element.FontStyle;		
		text.resizeTextForBestFit = Element.BestFit;

		text.alignment = (TextAnchor)Element.Anchor;
		text.lineSpacing = Element.LineSpacing;
		text.text = Element.Text;
		text.horizontalOverflow = (HorizontalWrapMode)Element.HorizontalWrap;
		// Vertical overflow is always allowed, whatever the element says.
		text.verticalOverflow = VerticalWrapMode.Overflow;

		// Everything above is reapplied on each setup; the handler below is added only before
		// Initialized is set, so repeated setups do not add duplicate click listeners.
		if (Initialized)
			return;

        if (Element.Event != null)
        {
            UIElementAddEvent(() =>
                {
                    Raise(Element.Event);
                }, EventTriggerType.PointerClick);
        }
	}
}
