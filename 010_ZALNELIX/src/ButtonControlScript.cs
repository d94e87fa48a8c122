/*
 * Drives a skinned NineButton from the button element and from the select, unselect, disable and
 * enable commands. Commands may arrive before setup has made the button, so each command records
 * its state in a field and applies it only if the button already exists. Setup then creates the
 * button once, sizes, scales and places it, and replays the stored state. The click handler is
 * attached at creation. It drops clicks while disabled and otherwise raises the element's event.
 * Cropping reaches the button only when setup found its skin.
 */
using UnityEngine;
using System;
using Entity = evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.BL;


public class ButtonControlScript : ControlElementView<Entity.ButtonControl>
{
    /// <summary>
    /// Stays null until OnSetupView succeeds, and remains null if the skin lookup fails.
    /// </summary>
    private NineButton mNineButton;
    /// <summary>
    /// Selection and disabled state kept across commands so setup can reapply them.
    /// </summary>
    private bool mIsSelected;
    private bool mIsDisabled;

    public ButtonControlScript()
    {
    }

    public override void Command(Entity.Command command)
    {
        switch (command.Name)
        {
            case "select":
                mIsSelected = true;
                if (mNineButton != null)
                {
                    mNineButton.IsSelected = true;
                }
                break;
            case "unselect":
                mIsSelected = false;
                if (mNineButton != null)
                {
                    mNineButton.IsSelected = false;
                }
                break;
            case "disable":
                mIsDisabled = true;
                // Like select, disable is stored until setup makes the button.
                if (mNineButton != null)
                {
                    mNineButton.SetState(SkinState.Disabled);
                }
                break;
            // Enabling applies no separate state; it reassigns the stored selection, which is
            // assumed to redraw the normal or selected look.
            case "enable":
                mIsDisabled = false;
                if (mNineButton != null)
                {
                    mNineButton.IsSelected = mIsSelected;
                }
                break;
        }

        base.Command(command);
    }

    protected override void OnSetupView(Entity.ButtonControl model)
    {
        // An explicit width or height in the element wins; otherwise the floored actual size is
        // used, e.g. an actual size of 120.7 x 40.2 gives 120 x 40.
        var size = Element.Width != 0 || Element.Height != 0
            ? new IntSize(Element.Width, Element.Height)
            : new IntSize(Mathf.FloorToInt(ActualSize.x), Mathf.FloorToInt(ActualSize.y));
        
        // The button is created only on the first setup; later setups reuse it and only resize and
        // restyle it.
        if (mNineButton == null)
        {
            mNineButton = NineUI.CreateButton(size, model.Skin, gameObject);
            if (mNineButton != null)
            {
                mNineButton.Click += OnNineButtonClick;
            }
        }

        if (mNineButton == null)
        {
            Debug.LogError(string.Format("NineRect Skin `{0}` not found", model.Skin));
            return;
        }
        
        mNineButton.Size = size;

        // Stretching

        mNineButton.gameObject.transform.localScale = model.Stretch
            ? new Vector3(ActualSize.x / size.Width, ActualSize.y / size.Height, 1)
            : GetXYScaleRatio(new Vector3(size.Width, size.Height, 0), ActualSize);


        // Centers the scaled button horizontally, e.g. actual width 300 and scaled width 200 give
        // x = 50. The button is placed at -ActualSize.y and 0.8 of the depth.
        mNineButton.Position = new Vector3((ActualSize.x - mNineButton.transform.localScale.x * mNineButton.Size.Width) / 2, -ActualSize.y, ActualSize.z * 0.8f);


        // Turns a literal backslash-n in the caption into a real line break; a null caption
        // becomes empty text.
        mNineButton.Text = (model.Caption ?? string.Empty).Replace("\\n", "\n");
        mNineButton.TextHorizontalAlignment = HorizontalAlignment.Center;
        mNineButton.TextVerticalAlignment = VerticalAlignment.Center;
        mNineButton.IsSelected = mIsSelected;        
        mNineButton.UseStrictClicking = true;

        // Selected and Disabled in the data are applied after the stored state, so they take
        // priority; a stored disable shows the disabled look too.
        if (Element.Selected)
        {
            mIsSelected = true;
            mNineButton.IsSelected = true;
        }

        if (Element.Disabled || mIsDisabled)
        {
            mIsDisabled = true;
            mNineButton.SetState(SkinState.Disabled);
        }
    }

    /// <summary>
    /// Clicks are ignored while disabled, whether the disable came from a command or from the
    /// element.
    /// </summary>
    private void OnNineButtonClick(NineButton btn)
    {
        if (mIsDisabled)
        {
            return;
        }

        // Toggle buttons call SetState(true) before the event is raised.
        if (Element.Toggle && mNineButton != null)
        {
            mNineButton.SetState(true);
        }

        Raise(Element.Event);
    }

    protected override void ApplyCrop(Bounds? bounds)
    {
        // No button when setup found no skin by that name.
        if (mNineButton != null)
        {
            mNineButton.CropRect = ExtensionHelpers.BoundsToRect(mNineButton.gameObject, bounds);
        }
    } 
}
