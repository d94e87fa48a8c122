/*
 * Shows a bound label's text in a NineRect sized to the view's ActualSize. When the element's skin
 * is "SpecialityGroup", it uses a group-header skin and yellow text. The text is copied once, on
 * the first Update after OnSetupView has created the rect.
 */
using UnityEngine;
using Assets.Platform.Scripts.Core;
using evvoLin.Platform.Entity;
using Color = UnityEngine.Color;

public class LabelControlScript : ControlElementView<LabelControl>
{
    private NineRect mText = null;
    private bool mInitialize = false;

    public override Vector3 MinimumSize
    {
        get{ return new Vector3(300.0f, 50.0f, 1.0f);}
    }

    protected override void OnSetupView(LabelControl bindingElement)
    {
        mText = NineUI.CreateRect(new IntSize(Mathf.RoundToInt(ActualSize.x), Mathf.RoundToInt(ActualSize.y)), Skinner.DefaultSkin, gameObject);

        if(Element.Skin == "SpecialityGroup")
        {
            mText.Skin = Skinner.GetSkin("ZALNELIX_doctors_group_header");
            mText.TextColor = new Color(248.0f/255.0f, 218.0f/255.0f, 56.0f/255.0f);
        }
    }

    void Update ()
    {
        // The text is copied on the first frame only, and the flag stays set, so later changes to
        // Element.Text are not shown.
        if (!mInitialize)
        {
            mText.Text = Element.Text;
            mInitialize = !mInitialize;
        }
    }
}
