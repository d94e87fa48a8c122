/*
 * Hosts the launchpad inside a control view. On each setup it builds a LaunchpadController from
 * the "LaunchpadController" Resources prefab, turned 90 degrees, aligned bottom-centre into the
 * view's bounds, with bar heights matched to the view height. The commands "toggleColumn",
 * "toggleRow" and "toggleCell" map to the controller's SelectColumn, SelectRow and SelectItem.
 * Commands that arrive before the controller exists are queued and replayed at the end of setup.
 */
using System.Collections.Generic;
using UnityEngine;
using evvoLin.Platform.Entity;
using Assets.Platform.Scripts.Core;

public class LaunchpadControlScript : ControlElementView<LaunchpadControl>
{
    private LaunchpadController mControl;
    private List<Command> mCommands;

    protected override void OnSetupView(LaunchpadControl bindingElement)
    {
        // Setup can run again, so any earlier controller is destroyed before a new one is built.
        if (mControl != null)
            Destroy(mControl.gameObject);

        GameObject control = (GameObject)Instantiate(Resources.Load<GameObject>("LaunchpadController"));
        control.SetParent(gameObject, true);

        control.transform.localRotation = Quaternion.AngleAxis(90, Vector3.up);
        mControl = control.GetComponent<LaunchpadController>();
        mControl.Init(bindingElement, Raise);
        control.AlignToBounds(new UnityEngine.Bounds(this.ActualSize * 0.5f, this.ActualSize), true, AlignType.Center, AlignType.Bottom, AlignType.Center);
        // The view height is divided by the controller's scale after alignment, giving the height
        // in the controller's own units.
        mControl.SetHeight(ActualSize.y/control.transform.localScale.y);
        if (mCommands != null)
        {
            foreach (var command in mCommands)
            {
                // mControl is already set here, so replayed commands run directly instead of being
                // queued again.
                this.Command(command);
            }
            mCommands.Clear();
        }
    }

    public override void Command(Command command)
    {
        base.Command(command);
        if (mControl == null)
        {
            if (mCommands == null)
                mCommands = new List<Command>();
            mCommands.Add(command);
            return;
        }
        switch (command.Name)
        {
            case "toggleColumn":
            {
                    mControl.SelectColumn(command.GetParamValue(Element.ColumnIDKey));
                    break;
            }
            case "toggleRow":
            {
                mControl.SelectRow(command.GetParamValue(Element.RowIDKey));
                break;
            }
            case "toggleCell":
            {
                    mControl.SelectItem(command.GetParamValue(Element.ColumnIDKey), command.GetParamValue(Element.RowIDKey));
                break;
            }
        }
    }
}
