/*
 * Builds a Unity input field for an InputTextControl model and keeps the two in step. OnSetupView
 * instantiates a prefab and skins its background from the model's BackSkin. It copies size,
 * colour, alignment, content type, length limit, text and placeholder onto the field, then adds a
 * collider so a click selects the field. Command applies text edits sent from outside.
 * OnTextChanged writes the current text into the element's event under ValueKey and raises it.
 * LateUpdate raises the tab event when Tab is released.
 */
using UnityEngine;
using System.Linq;
using evvoLin.Platform.Entity;
using UnityEngine.UI;
using Text = UnityEngine.UI.Text;

public class InputTextControlScript : ControlElementView<InputTextControl>
{
    /// <summary>
    /// Found inside the instantiated prefab; OnSetupView must run before Command or the click
    /// handler use it.
    /// </summary>
    FixedInputField mInputField;    

    string mPrevText;   

    protected override void OnSetupView(InputTextControl bindingElement)
    {

	    // Every call to OnSetupView instantiates a new copy of the prefab under this object.
	    var go = (GameObject) Instantiate(Resources.Load<GameObject>("InputFieldPrefab"));
	    go.SetParent(gameObject);

	    mInputField = go.GetComponentInChildren<FixedInputField>();

	    var canvas = go.GetComponentInChildren<Canvas>();

        // The prefab must have children named "Placeholder" and "Text" with Text components, or
        // GetComponent is called on null.
        var placeholderText = mInputField.transform.FindChild("Placeholder").GetComponent<Text>();
	    var textComponent = mInputField.transform.FindChild("Text").GetComponent<Text>();

	    var canvasTransform = canvas.GetComponent<RectTransform>();
	    var fieldTransform = mInputField.GetComponent<RectTransform>();

	    SkinDescriptor skinDescriptor = null;
	    if (!string.IsNullOrEmpty(bindingElement.BackSkin))
		    skinDescriptor = Skinner.GetSkin(bindingElement.BackSkin);

	    if (skinDescriptor != null)
	    {
		    var texture = (Texture2D)skinDescriptor.Material.mainTexture;
		    var rect = skinDescriptor.GetStateRect(SkinState.Normal);
		    // Flips Y from top-down to Unity's bottom-up sprite space: with a texture height of
		    // 256, rect.Y 10 and height 40, the sprite rect starts at y = 256 - 10 - 40 = 206.
		    var realRect = new Rect(rect.X, (texture.height - rect.Y - rect.Height), rect.Width, rect.Height);
		    // Sprite.Create takes its nine-slice border as left, bottom, right, top.
		    var border = new Vector4(skinDescriptor.Left,skinDescriptor.Bottom,skinDescriptor.Right,skinDescriptor.Top);

		    // Pivot at the centre, 150 pixels per unit, no extrusion, and a full-rect mesh so the
		    // border slices stretch correctly.
		    var sprite = Sprite.Create(texture,
			    realRect, Vector2.one * 0.5f, 150, 0, SpriteMeshType.FullRect,
			    border );

		    mInputField.GetComponent<Image>().sprite = sprite;

		    if (skinDescriptor.TextRegion != null)
		    {
			    var placeholderTransform = placeholderText.GetComponent<RectTransform>();
			    var textTransform = textComponent.GetComponent<RectTransform>();

			    var textRegion = skinDescriptor.TextRegion.Value;

			    // Anchors come from pixel margins divided by the control size: with ActualSize
			    // 200x50, rect 100x40 and region X 10, Y 5, W 80, H 30, min is (0.05, 0.1) and max
			    // is (1 - 10/200, 1 - 5/50) = (0.95, 0.9).
			    var textMin = new Vector2(textRegion.X / ActualSize.x, textRegion.Y / ActualSize.y);
			    var textMax = new Vector2(1-(rect.Width-textRegion.Width-textRegion.X) / ActualSize.x, 1-(rect.Height-textRegion.Height-textRegion.Y) / ActualSize.y);

			    placeholderTransform.anchorMin = textMin;
			    placeholderTransform.anchorMax = textMax;

			    textTransform.anchorMin = textMin;
			    textTransform.anchorMax = textMax;
		    }
	    }

	    // Only x and y of ActualSize are used for sizeDelta.
	    canvasTransform.sizeDelta = ActualSize;
	    fieldTransform.sizeDelta = ActualSize;

	    textComponent.color = bindingElement.ColorARGB.ToColor();
        placeholderText.color = bindingElement.ColorARGB.ToColor();

	    textComponent.alignment = ConvertTextAnchor(bindingElement.Anchor);
	    placeholderText.alignment = ConvertTextAnchor(bindingElement.Anchor);

        // Pincode maps to Password, so PIN digits are masked with the asterisk set below.
        mInputField.contentType = ConvertContentType(bindingElement.Type);
        mInputField.characterLimit = bindingElement.MaxLength;
	    mInputField.asteriskChar = '*';
	    // A null model text or placeholder becomes an empty string.
	    mInputField.text = bindingElement.Text ?? string.Empty;
        placeholderText.text = bindingElement.Placeholder ?? string.Empty;

        // Every edit in the field goes through OnTextChanged, where the pincode rule and event
        // raising live.
        mInputField.onValueChange.AddListener(OnTextChanged);

        //Need to hack for something
        var bc = gameObject.AddComponent<BoxCollider>();
        // Centring the box at half its size makes it span from the local origin to ActualSize on
        // each axis, matching the control's area. InputMaster then routes clicks on it to
        // OnMouseClick.
        bc.size = ActualSize;
        bc.center = ActualSize*0.5f;
        InputMaster.Instance.AddPointClickEventHandler(bc, OnMouseClick );
    }

    public override void Command(Command command)
    {
        // Logs every command name before dispatching.
        Debug.Log( command.Name );
        // ApplyText replaces the text outright; a missing value becomes empty.
        if (InputControlCommand.ApplyText.ToString().Equals(command.Name))
            mInputField.text = command.GetParamValue(Element.ValueKey) ?? string.Empty;
        else if (InputTextControlCommand.Add.ToString().Equals(command.Name) && !string.IsNullOrEmpty(command.GetParamValue(Element.AddKey)))
        {
            // Add appends only while the current length is below MaxLength: with MaxLength 4,
            // "123" plus "4" gives "1234", and a further Add leaves the text unchanged but still
            // raises the change below.
            if (string.IsNullOrEmpty(mInputField.text))
                mInputField.text = command.GetParamValue(Element.AddKey) ?? string.Empty;
            else if (mInputField.text.Length<Element.MaxLength)
                mInputField.text = mInputField.text + command.GetParamValue(Element.AddKey) ?? string.Empty;
            // Add and Clear call OnTextChanged explicitly, so listeners get the new value from
            // these commands as well.
            OnTextChanged(mInputField.text);
        }
        else if (InputTextControlCommand.Clear.ToString().Equals(command.Name))
        {
            mInputField.text = string.Empty;
            OnTextChanged(mInputField.text);
        }
        else if (InputTextControlCommand.Select.ToString().Equals(command.Name))
            mInputField.Select();
        else base.Command(command);
    }

    /// <summary>
    /// Publishes the text by storing it in the element's event parameters and raising that event;
    /// returns without raising when there is no event or parameter list.
    /// </summary>
    private void OnTextChanged(string s)
    {
        //For PIN-codes do not set events, if not last symbol!
        if (Element.Type == InputTextType.Pincode)
        {
            // With MaxLength 4, "123" raises nothing and "1234" raises the event, so a PIN is
            // reported only once complete.
            if (string.IsNullOrEmpty(s) || (s.Length < Element.MaxLength)) return;            
        }

        var evt = Element.Event;

        if (evt == null || evt.Params == null)
            return;

        // Reuses the ValueKey parameter if present, otherwise adds one to the element's own list.
        // Later changes therefore overwrite the same entry.
        var param = evt.Params.FirstOrDefault(arg => arg.Key == Element.ValueKey);

        if (param == null)
        {
            param = new Param { Key = Element.ValueKey };
            evt.Params.Add(param);
        }

        param.Value = s;

        Raise(evt);
    }

    private void OnMouseClick( Collider coll, InputMaster.PointerClickArgs args )
    {
        mInputField.Select();
    }

    /// <summary>
    /// Unknown types fall back to Standard.
    /// </summary>
    private static FixedInputField.ContentType ConvertContentType(InputTextType contentType)
    {
        switch (contentType)
        {
            case InputTextType.Standard:
                return FixedInputField.ContentType.Standard;
            case InputTextType.Password:
                return FixedInputField.ContentType.Password;
            case InputTextType.Pincode:
                return FixedInputField.ContentType.Password;
            default:
                return FixedInputField.ContentType.Standard;
        }
    }

    /// <summary>
    /// Maps each model anchor to the Unity anchor of the same position; any other value gives
    /// UpperLeft.
    /// </summary>
    private static UnityEngine.TextAnchor ConvertTextAnchor(evvoLin.Platform.Entity.TextAnchor textAnchor)
    {
        // Suck hack
        switch (textAnchor)
        {
            case evvoLin.Platform.Entity.TextAnchor.DaltaVio_UpperLeft:
                return UnityEngine.TextAnchor.UpperLeft;
            case evvoLin.Platform.Entity.TextAnchor.DaltaVio_UpperCenter:
                return UnityEngine.TextAnchor.UpperCenter;
            case evvoLin.Platform.Entity.TextAnchor.DaltaVio_UpperRight:
                return UnityEngine.TextAnchor.UpperRight;
            case evvoLin.Platform.Entity.TextAnchor.DaltaVio_MiddleLeft:
                return UnityEngine.TextAnchor.MiddleLeft;
            case evvoLin.Platform.Entity.TextAnchor.DaltaVio_MiddleCenter:
                return UnityEngine.TextAnchor.MiddleCenter;
            case evvoLin.Platform.Entity.TextAnchor.DaltaVio_MiddleRight:
                return UnityEngine.TextAnchor.MiddleRight;
            case evvoLin.Platform.Entity.TextAnchor.DaltaVio_LowerLeft:
                return UnityEngine.TextAnchor.LowerLeft;
            case evvoLin.Platform.Entity.TextAnchor.DaltaVio_LowerCenter:
                return UnityEngine.TextAnchor.LowerCenter;
            case evvoLin.Platform.Entity.TextAnchor.DaltaVio_LowerRight:
                return UnityEngine.TextAnchor.LowerRight;
            default:
                return UnityEngine.TextAnchor.UpperLeft;
        }
    }

    void LateUpdate()
    {
        // Checked every frame in every instance, whether or not this field has focus.
        if (Input.GetKeyUp(KeyCode.Tab))
            Raise(Element.TabPressedEvent);
    }
}
