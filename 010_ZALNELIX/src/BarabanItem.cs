/*
 * Implements one scrolling drum: plus and minus buttons above and below a backing rect, with two
 * stacked text rects that slide past each other when the value changes. The owner sets UpAction
 * and DownAction, positions and parents the root, calls AnimateChange with the new text, and calls
 * UpdateAnimation every frame. The scroll direction comes from which button was pressed last, so
 * each click handler records it before it invokes the action that leads back to AnimateChange.
 */
using UnityEngine;
using evvoLin.Platform.Entity;
using System;
using Assets.Platform.Scripts.Core;
using Color = UnityEngine.Color;

public class BarabanItem
{
    private GameObject mRoot = null;
    /// <summary>
    /// Set by the button click handlers and read by AnimateChange to pick the scroll direction.
    /// </summary>
    private bool mLastWasUp = false;

    NineButton mUpBtn = null, mDownBtn = null;
    NineRect mBackRect = null, mCurrentRect = null, mNewRect = null;
    bool mAnimating = false;
    /// <summary>
    /// +1 when scrolling after a plus press, -1 after a minus press.
    /// </summary>
    float mAnimDir = 0;
    /// <summary>
    /// Target y of the incoming text rect, equal to the resting y of 32 used for both text rects in
    /// the constructor.
    /// </summary>
    int mAnimStop = 0;

    public BarabanItem(Vector3 parentScale, bool wideLayout)
    {
        mRoot = new GameObject();
        mAnimStop = 32;

        mUpBtn = NineUI.CreateButton(wideLayout ? new IntSize(84, 36) : new IntSize(55, 36), wideLayout ? "ZALNELIX_btn_plus_barrel" : "ZALNELIX_btn_plus_small", mRoot);
        mUpBtn.Position = new Vector3(1, -1, 0);
        mUpBtn.Click += (btn) =>
        {
            // Must be set before the action, because the action ends in AnimateChange, which reads
            // this flag.
            mLastWasUp = true;
            UpAction();
        };

        mDownBtn = NineUI.CreateButton(wideLayout ? new IntSize(84, 34) : new IntSize(55, 34), wideLayout ? "ZALNELIX_btn_minus_barrel" : "ZALNELIX_btn_minus_small", mRoot);
        mDownBtn.Position = new Vector3(1, 71, 0);
        mDownBtn.Click += (btn) =>
        {
            mLastWasUp = false;
            DownAction();
        };

        mBackRect = NineUI.CreateRect(wideLayout ? new IntSize(84, 46) : new IntSize(55, 46), "WhiteSkin", mRoot);
        mBackRect.Colour = new UnityEngine.Color(102.0f / 255, 108.0f / 255, 119.0f / 255);
        mBackRect.Position = new Vector3(1, 27, 2);

        mCurrentRect = NineUI.CreateRect(wideLayout ? new IntSize(84, 40) : new IntSize(55, 40), Skinner.DefaultSkin, mRoot);
        mCurrentRect.IsBackgroundVisible = false;
        mCurrentRect.TextSize = 13;
        mCurrentRect.TextHorizontalAlignment = HorizontalAlignment.Center;
        mCurrentRect.TextVerticalAlignment = VerticalAlignment.Center;
        mCurrentRect.IsNeedMouse = false;
        mCurrentRect.Position = new Vector3(1, 32, 2.5f);

        mNewRect = NineUI.CreateRect(wideLayout ? new IntSize(84, 40) : new IntSize(55, 40), Skinner.DefaultSkin, mRoot);
        mNewRect.IsBackgroundVisible = false;
        mNewRect.TextSize = 13;
        mNewRect.TextHorizontalAlignment = HorizontalAlignment.Center;
        mNewRect.TextVerticalAlignment = VerticalAlignment.Center;
        mNewRect.IsNeedMouse = false;
        mNewRect.Position = new Vector3(1, 32, 2.5f);
    }

    public Action UpAction { get; set; }
    public Action DownAction { get; set; }

    public void SetPosition(Vector3 position)
    {
        mRoot.transform.localPosition = NineRect.InvertY(position);
    }

    public void SetParent(GameObject parent)
    {
        mRoot.SetParent(parent, true);
    }

    bool mIsActive = false;
    public bool IsActive
    {
        get
        {
            return mIsActive;
        }
        set
        {
            mIsActive = value;
            ChechUIEnabledState();
        }
    }

    public void AnimateChange(string newItem)
    {
        // If the text is unchanged, no animation starts, so steps that leave a drum's digit alone
        // do not animate it.
        if (mCurrentRect.Text != newItem)
        {
            // Starts the outgoing text from y 30.
            mCurrentRect.Position = new Vector3(1, 30, 2);

            if (mLastWasUp)
            {
                mAnimDir = 1;
                // After a plus press the new text starts one rect height below: 30 - 40 = -10.
                // UpdateAnimation then raises it at 80 units per second to 32, which takes about
                // 0.5 s. After a minus press it starts at 70 and falls to 32.
                mNewRect.Position = mCurrentRect.Position + (mNewRect.Size.Height * Vector3.down);
            }
            else
            {
                mAnimDir = -1;
                mNewRect.Position = mCurrentRect.Position + (mNewRect.Size.Height * Vector3.up);
            }
            // The current rect takes the text the new rect showed until now, which is the old
            // value, so the old value scrolls away while the new rect brings in newItem.
            mCurrentRect.Text = mNewRect.Text;
            // Cropping is removed during the scroll and restored when it ends.
            mCurrentRect.CropRect = null;
            mAnimating = true;
            mNewRect.Text = newItem;
        }
    }

    public void UpdateAnimation(float time)
    {
        if (!mAnimating) return;

        Vector3 newPos = mNewRect.Position;
        Vector3 curPos = mCurrentRect.Position;

        // Moves at 80 units per second, scaled by the frame time passed in by the owner.
        float y = mNewRect.Position.y + mAnimDir * time * 80f;

        // Once y reaches or passes the stop, it is clamped to 32. The animation ends, both rects
        // show the new text, and the current rect is cropped by 4 units along one edge.
        if ((mAnimDir > 0 && y >= mAnimStop) || (mAnimDir < 0 && y <= mAnimStop))
        {
            y = mAnimStop;
            mAnimating = false;
            mCurrentRect.Text = mNewRect.Text;
            mCurrentRect.CropRect = new IntRect(0, 4, mCurrentRect.Size.Width, mCurrentRect.Size.Height - 4);
        }

        mNewRect.Position = new Vector3(newPos.x, y, newPos.z);
        // Keeps the outgoing text exactly one rect height away from the incoming text, on the side
        // away from where the new text came from.
        mCurrentRect.Position = new Vector3(curPos.x, y + mAnimDir * mNewRect.Size.Height, curPos.z);
    }


    private void ChechUIEnabledState()
    {
        mUpBtn.IsEnabled = mIsActive;
        mDownBtn.IsEnabled = mIsActive;
        // The same light and dark text colours as the owning control's submit button, so the drums
        // and the button dim together.
        mCurrentRect.TextColor = mIsActive ? new Color(0.768628f, 0.768628f, 0.768628f) : new Color(0.164706f, 0.164706f, 0.168627f);
        mNewRect.TextColor = mIsActive ? new Color(0.768628f, 0.768628f, 0.768628f) : new Color(0.164706f, 0.164706f, 0.168627f);
    }
}
