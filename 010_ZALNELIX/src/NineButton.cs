using UnityEngine;

/// <summary>
/// A NineRect that shows the pressed state while held and raises Click through InputMaster.
/// By default a release on the button clicks; with UseStrictClicking only InputMaster's click
/// does (a release close to the press point, soon after the press).
/// </summary>
public class NineButton : NineRect
{
    public delegate void NineButtonClickEventHandler(NineButton button);

    public event NineButtonClickEventHandler Click;

    public bool UseStrictClicking { get; set; }

    /// <summary>
    /// Shows the selected (toggled) or the normal look; this also leaves the disabled look.
    /// </summary>
    public void SetState(bool selected)
    {
        SetState(selected ? SkinState.SelectedNormal : SkinState.Normal);
    }

    public void SetState(SkinState state)
    {
        mState = state;
        UpdateGeometry();
    }

    /// <summary>
    /// Called by NineUI as it makes the button (even under an inactive parent), so that a maker
    /// that adds its own handler to the button's collider afterwards replaces the button's one.
    /// </summary>
    internal void ListenToInput()
    {
        if (InputMaster.Instance == null)
        {
            return;
        }
        InputMaster.Instance.AddPointDownEventHandler(mCollider, OnPointDown);
        InputMaster.Instance.AddPointUpEventHandler(mCollider, OnPointUp);
        InputMaster.Instance.AddPointClickEventHandler(mCollider, OnPointClick);
    }

    protected override void DestroyOverride()
    {
        if (InputMaster.Instance == null)
        {
            return;
        }
        InputMaster.Instance.RemovePointDownHandler(mCollider);
        InputMaster.Instance.RemovePointUpHandler(mCollider);
        InputMaster.Instance.RemovePointClickHandler(mCollider);
    }

    private void OnPointDown(Collider collider, InputMaster.PointerDownArgs args)
    {
        if (!IsEnabled)
        {
            return;
        }
        if (mState == SkinState.Normal || mState == SkinState.Hover)
        {
            SetState(SkinState.Pressed);
        }
        else if (mState == SkinState.SelectedNormal || mState == SkinState.SelectedHover)
        {
            SetState(SkinState.SelectedPressed);
        }
    }

    /// <summary>
    /// A forced release (pointer left the button, input switched off) has a null collider and
    /// does not click.
    /// </summary>
    private void OnPointUp(Collider collider, InputMaster.PointerUpArgs args)
    {
        if (mState == SkinState.Pressed)
        {
            SetState(SkinState.Normal);
        }
        else if (mState == SkinState.SelectedPressed)
        {
            SetState(SkinState.SelectedNormal);
        }
        if (collider != null && !UseStrictClicking)
        {
            RaiseClick();
        }
    }

    private void OnPointClick(Collider collider, InputMaster.PointerClickArgs args)
    {
        if (UseStrictClicking)
        {
            RaiseClick();
        }
    }

    private void RaiseClick()
    {
        if (IsEnabled && Click != null)
        {
            Click(this);
        }
    }
}
