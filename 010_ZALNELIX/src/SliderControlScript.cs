/*
 * Wraps a SliderController child that is created on the first OnSetupView with ActualSize, the
 * collapsible settings and Raise as its callback; later setups only pass new data. The "setValue"
 * command moves cursors to values parsed from the command, and "collapse" and "expand" set
 * Collapsed; the base Command runs afterwards.
 */
using UnityEngine;
using evvoLin.Platform.Entity;
using System.Linq;
using System.Globalization;

public class SliderControlScript : ControlElementView<SliderControl>
{
    private SliderController mControl;

    protected override void OnSetupView(SliderControl element)
    {
        // The controller is created only once, so the size and collapse settings passed to Init
        // come from the first element.
        if (mControl == null)
        {
            var go = new GameObject("SliderController");
            go.SetParent(gameObject);
            mControl = go.AddComponent<SliderController>();
            mControl.Init(ActualSize, element.Collapsible, element.Collapsed, Raise);
        }
        mControl.SetData(element);
    }

    public override void Command(Command command)
    {
        switch (command.Name)
        {
            case "setValue":
                var paramValues = command.GetParamValue(Element.ParamKey);
                // The invariant culture makes "0.5,1.5" parse as 0.5 and 1.5 under any locale; the
                // values go to ZipDo with mControl.Cursors, and each callback moves a cursor to
                // the x for its value.
                var values = paramValues.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture));

                values.ZipDo(mControl.Cursors, (value, cursor) =>
                {
                    mControl.UpdateCursor(cursor, mControl.GetCursorX(value), true);
                });

                mControl.UpdateNicks();
                break;
            case "collapse":
                mControl.Collapsed = true;
                break;
            case "expand":
                mControl.Collapsed = false;
                break;
        }
        base.Command(command);
    }
}
