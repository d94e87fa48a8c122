/*
 * Builds a FencePlankControl from a Resources prefab on every setup, replacing any earlier one,
 * sizes it to the control's width and passes plank selection commands on to it.
 */
using evvoLin.Platform.Entity;
using UnityEngine;
using Assets.Platform.Scripts.Core;

public class FallenFenceControlScript : ControlElementView<FallenFenceControl>
{
    private FencePlankControl mControl;
    
    protected override void OnSetupView(FallenFenceControl model)
    {
        if (mControl != null)
        {
            Destroy(mControl.gameObject);
        }

        var go = (GameObject)Instantiate(Resources.Load<GameObject>("FencePlankControl"));
        go.SetParent(gameObject, true);
        mControl = go.GetComponent<FencePlankControl>();
        mControl.Length = ActualSize.x;
        // Raise is handed over so the planks can raise events through this view.
        mControl.Init(model.Planks, Raise);

        // Centred horizontally and in depth, resting on the bottom of the control's bounds.
        go.AlignToBounds(new Bounds(ActualSize * 0.5f, ActualSize), true, AlignType.Center, AlignType.Bottom, AlignType.Center);
    }

    public override void Command(evvoLin.Platform.Entity.Command command)
    {
        // The base class handles the command first; "selectplank" selects by plank id alone, and
        // "select" also passes a date.
        base.Command(command);

        switch (command.Name)
        {
            case "selectplank":
                mControl.Select(command.GetParamValue("PlankID"));
                break;
            case "select":
                mControl.Select(command.GetParamValue("PlankID"), command.GetParamValue("PlankDate"));
                break;
        }
    }
}
