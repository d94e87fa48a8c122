/*
 * Shows a back button in a bound control view. Setup creates the button once, or resizes it on
 * later calls, and wires its click to the element's event. Each frame, the caption is copied onto
 * the button.
 */
using System;
using evvoLin.Platform;
using evvoLin.Platform.Entity;
using UnityEngine;


class BackButtonControlScript : ControlElementView<BackButtonControl>
{
    private NineButton mButton;
    private bool mInitialize;

    public override Vector3 MinimumSize
    {
        get
        {
            return new Vector3(180f, 195f, 1f);
        }
    }

    protected override void OnSetupView(BackButtonControl bindingElement)
    {
        // Rounds the float size to whole units, e.g. 180.4 x 195.6 becomes 180 x 196.
        var size = new IntSize(Mathf.RoundToInt(ActualSize.x), Mathf.RoundToInt(ActualSize.y));
        if (mButton == null)
        {
            mButton = NineUI.CreateButton(size, "ZALNELIX_btn_back", gameObject);
            mButton.FontName = "PFDinDisplayPro-Reg";
            mButton.Click += delegate(NineButton b)
            {
                if (Element.Event != null)
                {
                    Raise(Element.Event);
                }
            };
        }
        else
        {
            mButton.Size = size;
        }
        // Moves the button two units along negative z and down by the full height.
        mButton.Position = (Vector3.back * 2f) + new Vector3(0f, -ActualSize.y, 0f);
        mButton.TextHorizontalAlignment = HorizontalAlignment.Center;
        mButton.TextVerticalAlignment = VerticalAlignment.Center;
        mButton.TextSize = 7f;
    }

    private void Update()
    {
        if (mInitialize)
        {
            return;
        }

        // Turns a literal backslash-n into a real line break, so one caption can span two lines.
        mButton.Text = (Element.Caption ?? string.Empty).Replace("\\n", "\n");
        mButton.IsVisible = !string.IsNullOrEmpty(Element.Caption);
    }

}
