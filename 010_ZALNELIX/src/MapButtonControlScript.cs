/*
 * A map-mode toggle button that is created once, on first setup, with a fixed skin and resized and
 * restyled on every later setup. Each click flips the toggled state, then raises Element.Event if
 * set, followed by the first ToggledClick or NotToggledClick event. That event is chosen from the
 * state before the flip. Commands can reset the toggle, or disable and enable the button.
 */
using Assets.Platform.Scripts.Core;
using System.Linq;
using evvoLin.Platform.Entity;
using UnityEngine;

public class MapButtonControlScript : ControlElementView<MapButtonControl>
{
	private NineButton mButton;
    private bool isToggled;
    private bool isDisabled;
    private bool initialized;
	
	protected override void OnSetupView(MapButtonControl element)
	{
        // A width and height of zero mean the ActualSize is used, floored (e.g. 120.7x40.2 gives
        // 120x40), and the scale then restores the fraction (120.7/120).
        var size = Element.Width == 0 && Element.Height == 0 ?
						new IntSize(Mathf.FloorToInt(ActualSize.x), Mathf.FloorToInt(ActualSize.y)) :
						new IntSize(Element.Width, Element.Height);

        if (!initialized)
        {
            var skin = Skinner.GetSkin("ZALNELIX_btn_map_mode");
			mButton = NineUI.CreateButton(size, skin, gameObject);
			mButton.Click += OnButtonClick;
			mButton.Position += Vector3.back * 5f + new Vector3(0, -ActualSize.y, 0);
            isToggled = element.IsToggled;
            initialized = true;
        }

        // Without UpdateToggledValue a rebinding keeps the user's current toggle instead of the
        // element's value.
        if (Element.UpdateToggledValue)
        {
            isToggled = element.IsToggled;
        }

        mButton.SetState(isToggled);
		mButton.Size = size;
		mButton.gameObject.transform.localScale = new Vector3(ActualSize.x / size.Width, ActualSize.y / size.Height, 1);
		
		// Setup can only disable the button; isDisabled is cleared only by the "enable" command.
		if (Element.Disabled)
		{
            this.isDisabled = true;
			mButton.SetState(SkinState.Disabled);
		}
	}
	
	protected void OnButtonClick(NineButton btn)
	{
		if (isDisabled)
		{
			return;
		}
		
		// The event follows the state before the click: NotToggledClick when off, ToggledClick
		// when on.
		var mapEvent = Element.NotToggledClick.FirstOrDefault();
	
		if (isToggled)
		{
			mapEvent = Element.ToggledClick.FirstOrDefault();
		}
		
		isToggled = !isToggled;
		mButton.SetState(isToggled);
		
		if (Element.Event != null)
		{
			Raise (Element.Event);
		}
		
		Raise(mapEvent);
	}
	
	public override void Command (evvoLin.Platform.Entity.Command command)
	{
		switch (command.Name) {
		case "resetlevel":
			isToggled = true;
			mButton.SetState(isToggled);
			break;
		case "resetleveltoinitial":
			isToggled = Element.IsToggled;
			mButton.SetState(isToggled);
			break;
		case "disable":
            isDisabled = true;
			mButton.SetState(SkinState.Disabled);			
			break;
		case "enable":
			isDisabled = false;
            mButton.SetState(isToggled);
			break;
		}
		
		// The base handler runs after the local state change.
		base.Command (command);
	}
}
