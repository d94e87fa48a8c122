/*
 * Abstract base for info control views that reports a fixed minimum size of 240 by 160 and, during
 * view setup, creates a child object named Table under the view's own object.
 */
using evvoLin.Platform.Entity;
using UnityEngine;

public abstract class InfoControlScript<TBindingElement> : ControlElementView<TBindingElement>
    where TBindingElement : Control, IElement
{
    protected Vector3 mSize;
    protected GameObject mTableGO = null;

    protected InfoControlScript()
    {
    }

    public override Vector3 MinimumSize
    {
        get { return new Vector3(240, 160, 1); }
    }

    protected override void OnSetupView(TBindingElement bindingElement)
    {
        mTableGO = new GameObject("Table");
        mTableGO.transform.localPosition = Vector3.zero;
        mTableGO.SetParent(gameObject, true);
    }
}
