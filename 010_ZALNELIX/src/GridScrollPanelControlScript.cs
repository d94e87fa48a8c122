/*
 * Lays out child views in a grid of equal cells and, once the scroll speed decays below a floor,
 * eases the content so it lines up with whole cells. MeasureOverride computes the cell size, which
 * OnSetupView, ArrangeOverride and AlignToGrid reuse. The speed animation's finish calls
 * AlignToGrid, whose eased offset Update advances every frame and ScrollByDelta applies to the
 * root. A pointer press stops that snap.
 */
using UnityEngine;
using System.Collections.Generic;
using static InputMaster;

public class GridScrollPanelControlScript : BaseScrollPanelControlScript<evvoLin.Platform.Entity.GridScrollPanelControl>
{
    /// <summary>
    /// Fraction of one cell's length along the scroll axis below which scrolling counts as stopped.
    /// </summary>
    private float mMinScrollMultiplier = 0.01f;

    private float mMinScrollSpeed;
    private Vector3 mPrevScrollPosition;

    private Vector3 mItemSize;
    private Assets.Platform.Scripts.Animation.AnimatedVector3 mScrollPosition;

    public override void Command(evvoLin.Platform.Entity.Command command)
    {
       
        base.Command(command);

    }

    protected override void OnSetupView(evvoLin.Platform.Entity.GridScrollPanelControl element)
    {
        if (!Element.ShowSliderSpecified)
        {
            Element.ShowSlider = true;
        }

        // With cells 200 units long this floor is 2; Horizontal wins when both axes scroll.
        mMinScrollSpeed = mMinScrollMultiplier * (Element.Horizontal ? mItemSize.x : mItemSize.y);
        
        base.OnSetupView(element);
        // Ending the speed animation early makes its OnFinish run, which starts the snap.
        mScrollSpeed.OnUpdate = () => { if (mScrollSpeed.CurrentValue.magnitude < mMinScrollSpeed) mScrollSpeed.FinishAnimation(); };
        mScrollSpeed.OnFinish = AlignToGrid;
    }

    protected override void MeasureOverride(Vector3 availableSize)
    {
        // Column 4, width 1000 and ScrollBarSize 0.02 with vertical scrolling give 250 × 0.95 =
        // 237.5 per cell.
        float maxWidth = availableSize.x / Element.Column * (1f - (Element.Vertical ? (Element.ScrollBarSize * 2.5f) : 0f));
        float maxHeight = availableSize.y / Element.Row * (1f - (Element.Horizontal ? (Element.ScrollBarSize * 2.5f) : 0f));

        mItemSize = new Vector3(maxWidth, maxHeight, availableSize.z);

        foreach (ElementView child in Children)
        {
            child.Measure(mItemSize);
        }
    }

    protected override void ArrangeOverride(Vector3 size)
    {
        int i = 0;
        int j = 0;
        int k;
        int l = 0;
        foreach (ElementView child in Children)
        {
            if (Element.Horizontal)
            {
                if ((i % Element.Column) == 0 && i >= Element.Column)
                {
                    l = i % Element.Row;
                    if ((i % Element.Row) == 0)
                    {
                        ++j;
                    }
                }
                k = i % Element.Column + j * Element.Column;
            }
            else
            {
                // Row-major fill: with Column 3, child 7 lands in column 1 of row 2.
                k = i % Element.Column;
                l = i / Element.Column;
            }

            // Rows stack downward from the top edge of the arranged area.
            Vector3 position = new Vector3(k * mItemSize.x, size.y - (l + 1) * mItemSize.y, 0);
            child.Arrange(position, mItemSize);

            i++;
        }
    }
    
    protected override void OnPointDown(Collider col, PointerDownArgs args)
    {
        base.OnPointDown(col, args);
        // Stops the snap offset from moving the content while the pointer is down.
        mScrollPosition.FinishAnimation();
    }
    
    protected override void Update()
    {
        base.Update();
        mScrollPosition.Update();
    }

    public void AlignToGrid()
    {
        List<Bounds> childBounds = this.GetChildBounds();
        Bounds childrenBounds = childBounds.EncapsulateBounds();
        Bounds parentBounds = this.GetSelfBounds();

        // How far the children's lower corner sits from the panel's lower corner.
        Vector3 diff = parentBounds.min - childrenBounds.min;
        Vector3 remainder = Vector3.zero;
        
        if (Element.Horizontal)
        {
            float horizontalScrollPosition = diff.x / mItemSize.x;
            int left = Mathf.RoundToInt(horizontalScrollPosition);
            // Offset from the nearest whole cell: diff 530 with 200-unit cells gives 2.65, rounds
            // to 3, remainder −70.
            remainder.x = mItemSize.x * (horizontalScrollPosition - left);
        }

        if (Element.Vertical)
        {
            float verticalScrollPosition = diff.y / mItemSize.y;
            int top = Mathf.RoundToInt(verticalScrollPosition);
            remainder.y = mItemSize.y * (verticalScrollPosition - top);
        }

        // Resets the baseline so ScrollByDelta's first delta is measured from the animation's zero
        // start.
        mPrevScrollPosition = Vector3.zero;
        mScrollPosition.StartFromToAnimation(Vector3.zero, remainder);
    }

    private void ScrollByDelta(Vector3 scrollPosition)
    {
        // The animation yields an absolute eased value; its change since the last frame is added
        // to the root's current position.
        Vector3 delta = scrollPosition - mPrevScrollPosition;
        mRoot.transform.localPosition += delta;
        mPrevScrollPosition = mScrollPosition.CurrentValue;
        UpdateChildren();
    }

    private void Awake()
    {
        mScrollPosition = new Assets.Platform.Scripts.Animation.AnimatedVector3(null, ScrollByDelta);
        mScrollPosition.EasingType = Assets.Platform.Scripts.Animation.EasingType.SinInOut;
        // The snap eases over half a second.
        mScrollPosition.TargetAnimationTime = 0.5f;
    }
}
