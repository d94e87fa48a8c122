/*
 * Hosts an instance of the "OrganumControl" prefab inside this control, wiring it to the bound
 * element and Raise, and relays column and fact selection commands to it.
 */
using System;
using Assets.Platform.Scripts.Core;
using evvoLin.Platform.Entity;
using UnityEngine;

public class OrganControlScript : ControlElementView<OrganControl>
{
	OrganumControl mControl;

	protected override void OnSetupView(OrganControl bindingElement)
	{
		// Each setup destroys the previous instance before creating a new one.
		if (mControl != null)
			UnityEngine.Object.Destroy(mControl.gameObject);
		var organum = (GameObject)Instantiate(Resources.Load<GameObject>("OrganumControl"));
		organum.SetParent(gameObject, true);
		mControl = organum.GetComponent<OrganumControl>();
		mControl.Init(bindingElement, Raise);
		organum.AlignToBounds(new Bounds(ActualSize * 0.5f, ActualSize), true, AlignType.Center, AlignType.Bottom, AlignType.Center);
	}

	public override void Command(Command command)
	{
		switch (command.Name)
		{
			case "selectcolumn":
				{
					var key = command.GetParamValue(Element.ColumnIDKey);
					mControl.Select(key);
				}
				break;
			case "selectfacts":
				{
					// Fact IDs arrive as one comma-separated value; everything is deselected
					// first, so the listed IDs are toggled from a cleared state.
					var keys = command.GetParamValue(Element.FactIDKey).Split(',');
					mControl.DeselectAll();
					foreach (var key in keys)
					{
						mControl.Toggle(key);
					}
				}
				break;
			case "deselect":
				break;
		}
		base.Command(command);
	}
}
