/*
 * Turns pointer drags, flings and wheel input into a clamped scroll of the panel's content.
 * OnAfterChildren moves all children under a fresh "Root" object, and scrolling then only shifts
 * Root's localPosition. OnSetupView builds the optional scrollbar, sizes a thin back collider and
 * registers input handlers on every box collider below the panel. Drag, the fling animation in
 * mScrollSpeed and the wheel all go through Scroll, which masks disabled axes, raises ScrollEvent
 * and hands over to PerformScroll. PerformScroll clamps against child and self bounds, moves Root,
 * and refreshes the crop and scrollbar. LateUpdate caches Root's offset so the "reloadoffset"
 * command can restore it at the next setup.
 */
using Assets.Platform.Scripts.Animation;
using Assets.Platform.Scripts.Core;
using evvoLin.Platform.Entity;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Color = UnityEngine.Color;

public class BaseScrollPanelControlScript<T> : ControlElementView<T> where T : ScrollPanelControl
{
    /// <summary>
    /// Receives the delta after disabled axes are zeroed but before PerformScroll clamps it.
    /// </summary>
    public delegate void ScrollDelegate(Vector3 localDelta);
    public event ScrollDelegate ScrollEvent;

    /// <summary>
    /// Axis lock for one drag gesture when SingleAxisScroll is true; OnPointUp resets it to Any.
    /// </summary>
    private enum ScrollMode
    {
        Any,
        OnlyX,
        OnlyY,
    }
    
    private ScrollMode mScrollMode = ScrollMode.Any;
    private bool mInitialized;
    /// <summary>
    /// Set by the "reloadoffset" command and cleared by the next OnSetupView once that setup has
    /// put back the cached offset.
    /// </summary>
    private bool mRestoreOffsetOnce;
    /// <summary>
    /// Set by each drag event and cleared in LateUpdate, so it marks only frames in which a drag
    /// happened.
    /// </summary>
    private bool mIsMouseDrag;
    private bool mIsMouseDown;
    private BoxCollider mBackCollider;
    /// <summary>
    /// Root's x and y, cached in every LateUpdate for the offset restore in OnSetupView.
    /// </summary>
    private float mLocalOffsetX;
    private float mLocalOffsetY;
    /// <summary>
    /// When set, LateUpdate calls Scroll with a zero delta to clamp Root again; PerformScroll
    /// clears it.
    /// </summary>
    protected bool mInvalidScroll;

    protected GameObject mRoot;
    protected AnimatedVector3 mScrollSpeed;

    private NineRect mScrollBar;
    private NineRect mScrollBarBackground;

    /// <summary>
    /// Subclasses return true to lock each drag to whichever axis dominates its first movement.
    /// </summary>
    protected virtual bool SingleAxisScroll
    {
        get { return false; }
    }

    /// <summary>
    /// Follows the other panel's ScrollEvent, stops this panel's own fling, and applies the delta
    /// within this panel's own bounds. It calls PerformScroll rather than Scroll, so this panel
    /// raises no ScrollEvent of its own and two panels synced both ways do not echo deltas back to
    /// each other.
    /// </summary>
    public void SynchronizeScroll<T1>(BaseScrollPanelControlScript<T1> scrollPanel) where T1 : ScrollPanelControl
    {
        scrollPanel.ScrollEvent += delta =>
        {
            mScrollSpeed.FinishAnimation();
            PerformScroll(delta);
        };
    }
    
    public override void Command(Command command)
    {
        // Only "reloadoffset" is handled; any other command name is ignored.
        switch (command.Name)
        {
            case "reloadoffset":
                mRestoreOffsetOnce = true;
                break;
        }
    }

    protected override void OnSetupView(T model)
    {
        #region Инициализация слайдера

        if (Element.ShowSlider)
        {
            Vector3 barSize;
            IntSize barSkinSize;
            Vector3 barOffset;
            string barSkinName;

            // The horizontal thumb spans the full width and is ScrollBarSize of the height, placed
            // below the panel. Its skin keeps the skin height and scales the width by the bar's
            // aspect ratio, never going below Left+Right. Example: skin height 20 and bar 300x15
            // give a width of 20*300/15 = 400.
            if (Element.Horizontal)
            {
                barSize = new Vector3(ActualSize.x, ActualSize.y * Element.ScrollBarSize, ActualSize.z);
                barOffset = new Vector3(ActualSize.x, -ActualSize.y * Element.ScrollBarSize * 1.25f, 0.0f);
                barSkinName = string.IsNullOrEmpty(Element.SliderSkin) ? "ZALNELIX_History_Slider_Thumb" : Element.SliderSkin;
                var skin = Skinner.GetSkin(barSkinName);
                var horizontalPadding = skin.Left + skin.Right;
                barSkinSize = new IntSize(Mathf.Max((int) (skin.Size.Height * barSize.x / barSize.y), horizontalPadding),
                    skin.Size.Height);
            }
            else
            {
                // The vertical thumb sits at the right edge, 1.25 bar widths in from the right
                // side, and scales its skin height the same way, never going below Top+Bottom.
                barSize = new Vector3(ActualSize.x * Element.ScrollBarSize, ActualSize.y, ActualSize.z);
                barOffset = new Vector3(ActualSize.x * (1.0f - Element.ScrollBarSize * 1.25f), -ActualSize.y, 0.0f);
                barSkinName = string.IsNullOrEmpty(Element.SliderSkin) ? "ZALNELIX_History_Slider_Thumb_Vertical" : Element.SliderSkin;
                var skin = Skinner.GetSkin(barSkinName);
                var verticalPadding = skin.Top + skin.Bottom;
                barSkinSize = new IntSize(skin.Size.Width, Mathf.Max((int)(skin.Size.Width * barSize.y / barSize.x), verticalPadding));
            }

            
            var skinName = string.IsNullOrEmpty(Element.SliderSkin) ? barSkinName : Element.SliderSkin;
            // The bars of an earlier setup go, so a panel set up again shows one bar.
            if (mScrollBar) Destroy(mScrollBar.gameObject);
            mScrollBar = NineUI.CreateImage(barSkinSize, skinName, barOffset, false, gameObject);

            if (Element.ShowSliderBackground)
            {
                var bgSkinName = string.IsNullOrEmpty(Element.SliderBackgroundSkin) ? barSkinName : Element.SliderBackgroundSkin;
                if (mScrollBarBackground) Destroy(mScrollBarBackground.gameObject);
                // The background starts with the thumb's size and offset; UpdateScrollBar later
                // stretches it over the whole track.
                mScrollBarBackground = NineUI.CreateImage(barSkinSize, bgSkinName, barOffset, false, gameObject);
            }
        }

        #endregion

        // Recreated on each setup, so a fling that is still running is dropped; Scroll is the
        // callback the animation drives.
        mScrollSpeed = new AnimatedVector3(null, Scroll);
        mScrollSpeed.EasingType = EasingType.SinOut;

        mBackCollider = gameObject.GetOrSetComponent<BoxCollider>();
        // A slab covering the panel's x and y with 1% of its depth, centered at the far z end.
        // Example: ActualSize (200,100,10) gives size (200,100,0.1) and center (100,50,9.95). It
        // catches input over empty areas of the panel.
        mBackCollider.size = Vector3.Scale(ActualSize, new Vector3(1.0f, 1.0f, 0.01f));
        var sizeHalf = mBackCollider.size / 2.0f;
        sizeHalf.z = ActualSize.z - sizeHalf.z;
        mBackCollider.center = sizeHalf;

        // The true argument also picks up inactive children; the back collider is included too.
        var colliders = GetComponentsInChildren<BoxCollider>(true);
        for (var i = 0; i < colliders.Length; i++)
        {
            var boxCollider = colliders[i];
            InputMaster.Instance.AddPointDragEventHandler(boxCollider, OnPointDrag);
            InputMaster.Instance.AddPointDownEventHandler(boxCollider, OnPointDown);
            InputMaster.Instance.AddPointUpEventHandler(boxCollider, OnPointUp);
            InputMaster.Instance.AddWheelScrollEventHandler(boxCollider, OnWheelScroll);
        }

        var childBounds = GetChildBoundsInternal();
        // Padding is how far the content overhangs the view on each axis, and zero if the content
        // fits; the model's percentage offsets scale it.
        var xPadding = Mathf.Max(childBounds.size.x - ActualSize.x, 0.0f);
        var yPadding = Mathf.Max(childBounds.size.y - ActualSize.y, 0.0f);
        if (mInitialized && mRestoreOffsetOnce)
        {
            // Root's z comes from this panel's own localPosition.z, not from Root.
            mRoot.transform.localPosition = new Vector3(mLocalOffsetX, mLocalOffsetY, transform.localPosition.z);
            mRestoreOffsetOnce = false;
        }
        else
        {
            float xOffset;
            float yOffset;
            // Both offsets must parse, otherwise no initial scroll is applied.
            if (model.OffsetX.PercentToFloat(out xOffset) && model.OffsetY.PercentToFloat(out yOffset))
            {
                Scroll(new Vector3(xPadding * xOffset, yPadding * yOffset, 0.0f));
            }
        }

        UpdateChildren();
        mInitialized = true;
    }

    protected override void MeasureOverride(Vector3 availableSize)
    {
        base.MeasureOverride(availableSize);
        // MeasureOverride can run before OnSetupView has created the collider.
        if (!mBackCollider) return;
        mBackCollider.size = Vector3.Scale(ActualSize, new Vector3(1.0f, 1.0f, 0.01f));
        var sizeHalf = mBackCollider.size / 2.0f;
        sizeHalf.z = ActualSize.z - sizeHalf.z;
        mBackCollider.center = sizeHalf;
    }

    protected override void OnAfterChildren()
    {
        // Only active child colliders are found here; OnSetupView registers handlers again
        // afterwards.
        GetComponentsInChildren<BoxCollider>().ForEach(boxCollider =>
        {
            InputMaster.Instance.RemovePointDragHandler(boxCollider);
            InputMaster.Instance.RemovePointDownHandler(boxCollider);
            InputMaster.Instance.RemovePointUpHandler(boxCollider);
        });

        Destroy(mRoot);
        // A new Root starts with no scroll offset, which is why the offset cached in LateUpdate is
        // needed to restore the position.
        mRoot = new GameObject("Root");
        mRoot.SetParent(gameObject);

        foreach (ElementView child in Children)
        {
            child.gameObject.SetParent(mRoot);
        }
    }

    private void OnPointUp(Collider col, InputMaster.PointerUpArgs args)
    {
        mScrollMode = ScrollMode.Any;
        mIsMouseDown = false;

        // Fling length: the last drag delta as a fraction of the panel size, times 100. Example: a
        // vertical-only panel 100 tall with a last delta of 5 gives a time of 0.05*100 = 5. A
        // pointer held still is zeroed in LateUpdate, so it gives a time of 0 and no fling.
        var xScroll = Element.Horizontal ? mScrollSpeed.InitialValue.x / mBackCollider.size.x : 0.0f;
        var yScroll = Element.Vertical ? mScrollSpeed.InitialValue.y / mBackCollider.size.y : 0.0f;
        mScrollSpeed.TargetAnimationTime = new Vector2(xScroll, yScroll).magnitude * 100.0f;

        mScrollSpeed.StartFromToAnimation(mScrollSpeed.InitialValue, Vector3.zero);
    }

    protected virtual void OnPointDown(Collider col, InputMaster.PointerDownArgs args)
    {
        mIsMouseDown = true;
        // Touching the panel stops any fling that is running.
        mScrollSpeed.FinishAnimation();
    }

    private void OnPointDrag(Collider col, InputMaster.PointerDragArgs args)
    {
        var boxCollider = (BoxCollider) col;
        // Both the current and previous screen points are cast as rays in this panel's local space
        // onto a plane facing -z through the hit collider's center. The difference between the two
        // hits is the local drag delta.
        var backPlane = new Plane(Vector3.back, boxCollider.center);

        var touchPos = args.ScreenPosition;
        var touchPrevPos = args.ScreenPosition - args.ScreenPositionDelta;

        var cam = InputMaster.Instance.CurrentCamera;
        var ray1 = cam.ScreenPointToRay(touchPos);
        var ray2 = cam.ScreenPointToRay(touchPrevPos);
        var localRay1 = new Ray(transform.InverseTransformPoint(ray1.origin), transform.InverseTransformDirection(ray1.direction));
        var localRay2 = new Ray(transform.InverseTransformPoint(ray2.origin), transform.InverseTransformDirection(ray2.direction));

        float rayLength;
        float rayLength2;

        // If either ray misses the plane, the drag event is ignored.
        if (!backPlane.Raycast(localRay1, out rayLength) || !backPlane.Raycast(localRay2, out rayLength2))
        {
            return;
        }

        var pos = localRay1.GetPoint(rayLength);
        var pos2 = localRay2.GetPoint(rayLength2);
        var delta = pos - pos2;

        if (SingleAxisScroll && mScrollMode == ScrollMode.Any)
        {
            // The axis is chosen once per gesture from the first delta; a tie goes to OnlyY.
            // Example: (3,-5) locks to y.
            mScrollMode = Mathf.Abs(delta.x) > Mathf.Abs(delta.y) ? ScrollMode.OnlyX : ScrollMode.OnlyY;
        }

        if (mScrollMode == ScrollMode.OnlyX)
        {
            delta.y = 0.0f;
        }

        if (mScrollMode == ScrollMode.OnlyY)
        {
            delta.x = 0.0f;
        }

        // The latest delta is kept as the fling's starting speed for OnPointUp.
        mScrollSpeed.InitialValue = delta;
        mIsMouseDrag = true;

        Scroll(delta);
    }

    private void OnWheelScroll(Collider col, InputMaster.WheelScrollArgs args)
    {
        mScrollSpeed.TargetAnimationTime = 0.25f;
        var initialValue = Vector3.zero;
        // A vertical panel takes priority. Each wheel unit starts an animation at a quarter of the
        // panel's size, with the sign inverted on y. Example: a height of 400 and WheelDelta 1
        // give a start value of (0,-100,0). With neither axis enabled the start value is zero.
        if (Element.Vertical)
            initialValue = new Vector3(0.0f, ActualSize.y * -args.WheelDelta * 0.25f, 0.0f);
        else if (Element.Horizontal)
            initialValue = new Vector3(ActualSize.x * args.WheelDelta * 0.25f, 0.0f, 0.0f);
        mScrollSpeed.StartFromToAnimation(initialValue, Vector3.zero);
    }

    protected void Scroll(Vector3 localDelta)
    {
        if (!Element.Horizontal)
        {
            localDelta.x = 0;
        }
        if (!Element.Vertical)
        {
            localDelta.y = 0;
        }
        if (ScrollEvent != null) ScrollEvent.Invoke(localDelta);

        PerformScroll(localDelta);
    }

    private void PerformScroll(Vector3 localDelta)
    {
        var childBounds = GetChildBoundsInternal();
        var selfBounds = GetSelfBoundsInternal();

        // Delta limits come from the current bounds, so the accumulated offset stays in range. On
        // x, content 500 wide in a 200 view with both mins at 0 allows [-300,0]; narrower content
        // allows only 0. On y, a view over [-100,0] with content over [-400,0] allows [0,300];
        // shorter content allows only 0, keeping the top pinned.
        var minDelta = selfBounds.min - childBounds.min;
        var maxDelta = selfBounds.max - childBounds.max;
        maxDelta.x = Mathf.Min(minDelta.x, maxDelta.x);
        minDelta.y = Mathf.Max(minDelta.y, maxDelta.y);

        localDelta.x = Element.Horizontal ? Mathf.Clamp(localDelta.x, maxDelta.x, minDelta.x) : 0;
        localDelta.y = Element.Vertical ? Mathf.Clamp(localDelta.y, maxDelta.y, minDelta.y) : 0;
        localDelta.z = 0;

        mRoot.transform.localPosition += localDelta;
        mInvalidScroll = false;

        UpdateChildren();
    }

    /// <summary>
    /// Subclasses may override this to change the area that clamping, crop and scrollbar use.
    /// </summary>
    protected virtual Bounds GetChildBoundsInternal()
    {
        var bounds = this.GetChildBounds();
        return StaticHelpers.EncapsulateBounds(bounds);
    }

    protected virtual Bounds GetSelfBoundsInternal()
    {
        return this.GetSelfBounds();
    }

    public virtual void UpdateChildren()
    {
        var childBounds = GetChildBoundsInternal();
        UpdateCrop(childBounds);
        UpdateScrollBar(childBounds);
    }

    protected void UpdateCrop(Bounds childBounds)
    {
        // The crop box is the back collider in parent space, shifted by this panel's local
        // position scaled by lossyScale.
        var localBounds = transform.parent.TransformBounds(new Bounds(mBackCollider.center, mBackCollider.size));
        var position = localBounds.center + Vector3.Scale(transform.localPosition, transform.lossyScale);
        var size = localBounds.size;
        var localChildBounds = transform.parent.TransformBounds(childBounds);

        // On an axis that does not scroll, the crop takes the content's extent so that axis is
        // never clipped.
        if (!Element.Horizontal)
        {
            position.x = localChildBounds.center.x;
            size.x = localChildBounds.size.x;
        }

        if (!Element.Vertical)
        {
            position.y = localChildBounds.center.y;
            size.y = localChildBounds.size.y;
        }

        CropBounds = new Bounds(position, size);
    }

    private void UpdateScrollBar(Bounds childBounds)
    {
        if (!Element.ShowSlider)
            return;

        // Uses GetSelfBounds directly, not the overridable GetSelfBoundsInternal.
        var selfBounds = this.GetSelfBounds();

        Vector3 barSize;
        IntSize barSkinSize;
        Vector3 barOffset;

        if (Element.Horizontal)
        {
            // Example: a view 200 wide over content 500 wide, scrolled so the view starts 150 in,
            // gives coef 0.4 and scroll 0.3. The thumb is then 40% of the width, offset by 30% of
            // it.
            var coef = Mathf.Clamp01(selfBounds.size.x / childBounds.size.x);
            var scroll = (selfBounds.min.x - childBounds.min.x) / childBounds.size.x;
            barSize = new Vector3(ActualSize.x * coef, ActualSize.y * Element.ScrollBarSize, ActualSize.z);
            barOffset = new Vector3(ActualSize.x * scroll, -ActualSize.y * Element.ScrollBarSize * 1.25f, 0.0f);
            var horizontalPadding = mScrollBar.Skin.Left + mScrollBar.Skin.Right;
            barSkinSize = new IntSize(Mathf.Max((int)(mScrollBar.Skin.Size.Height * barSize.x / barSize.y), horizontalPadding),
                mScrollBar.Skin.Size.Height);
        }
        else
        {
            var coef = Mathf.Clamp01(selfBounds.size.y / childBounds.size.y);
            // Example: content 400 tall, with the view's top 60 below the content's top, gives
            // -60/400 + 1 = 0.85.
            var scroll = (selfBounds.max.y - childBounds.max.y) / childBounds.size.y + 1.0f;
            barSize = new Vector3(ActualSize.x * Element.ScrollBarSize, ActualSize.y * coef, ActualSize.z);
            barOffset = new Vector3(ActualSize.x * (1.0f - Element.ScrollBarSize * 1.25f), -ActualSize.y * scroll, 0.0f);
            var verticalPadding = mScrollBar.Skin.Top + mScrollBar.Skin.Bottom;
            barSkinSize = new IntSize(mScrollBar.Skin.Size.Width, Mathf.Max((int)(mScrollBar.Skin.Size.Width * barSize.y / barSize.x), verticalPadding));
        }

        mScrollBar.Size = barSkinSize;
        mScrollBar.transform.localRotation = Quaternion.identity;
        mScrollBar.AlignToBounds(new Bounds(NineRect.InvertY(barOffset) + NineRect.InvertY(barSize) * 0.5f, barSize), false, AlignType.Stretch, AlignType.Stretch, AlignType.Bottom);

        if (!Element.ShowSliderBackground)
            return;

        // The background covers the whole track, starting at offset 0 on the horizontal axis.
        if (Element.Horizontal)
        {
            barSize = new Vector3(ActualSize.x, ActualSize.y * Element.ScrollBarSize, ActualSize.z);
            barOffset = new Vector3(0.0f, -ActualSize.y * Element.ScrollBarSize * 1.25f, 0.0f);
            var horizontalPadding = mScrollBarBackground.Skin.Left + mScrollBarBackground.Skin.Right;
            barSkinSize = new IntSize(Mathf.Max((int)(mScrollBarBackground.Skin.Size.Height * barSize.x / barSize.y), horizontalPadding), mScrollBarBackground.Skin.Size.Height);
        }
        else
        {
            barSize = new Vector3(ActualSize.x * Element.ScrollBarSize, ActualSize.y, ActualSize.z);
            barOffset = new Vector3(ActualSize.x * (1.0f - Element.ScrollBarSize * 1.25f), -ActualSize.y, 0.0f);
            var verticalPadding = mScrollBarBackground.Skin.Top + mScrollBarBackground.Skin.Bottom;
            barSkinSize = new IntSize(mScrollBarBackground.Skin.Size.Width, Mathf.Max((int)(mScrollBarBackground.Skin.Size.Width * barSize.y / barSize.x), verticalPadding));
        }

        mScrollBarBackground.Size = barSkinSize;
        mScrollBarBackground.transform.localRotation = Quaternion.identity;
        mScrollBarBackground.AlignToBounds(new Bounds(NineRect.InvertY(barOffset) + NineRect.InvertY(barSize) * 0.5f, barSize), false, AlignType.Stretch, AlignType.Stretch, AlignType.Center);
    }

    protected virtual void Update()
    {
        // Advances the fling or wheel animation once per frame.
        mScrollSpeed.Update();
    }

    protected virtual void LateUpdate()
    {
        // If the pointer is down but did not move this frame, the fling speed is cleared, so
        // releasing after a pause does not fling.
        if (mIsMouseDrag)
        {
            mIsMouseDrag = false;
        }
        else if (mIsMouseDown)
        {
            mScrollSpeed.InitialValue = Vector3.zero;
        }
        if (mInvalidScroll)
        {
            Scroll(Vector3.zero);
        }

        mInvalidScroll = false;
        mLocalOffsetX = mRoot.transform.localPosition.x;
        mLocalOffsetY = mRoot.transform.localPosition.y;
    }
}
