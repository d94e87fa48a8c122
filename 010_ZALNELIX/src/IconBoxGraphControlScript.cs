/*
 * Shows a horizontal strip of square icon cells built from the model's points, separated by thin
 * separator objects, inside a clipped area that scrolls by dragging, flinging or focusing a cell.
 * OnSetupView builds the cells under one "Children" container and wires pointer input through
 * Subscribe; Update then applies scroll momentum each frame and advances the container's animated
 * position. Clicks select a cell and raise the Click event, while the selected cell's horizontal
 * position is reported through the Move event whenever the selection changes or the strip scrolls.
 * External commands can select a value, scroll to it, or hide the close button.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using evvoLin.Platform.Entity;
using Assets.Platform.Scripts.Animation;
using Assets.Platform.Scripts.Core;
using UnityEngine;
using Event = evvoLin.Platform.Entity.Event;
using Object = System.Object;


public class IconBoxGraphControlScript : ControlElementView<IconBoxGraphControl>
{
    #region Fields
    /// <summary>
    /// Defaults to false and is not read or written anywhere else in this class.
    /// </summary>
    private bool mLegendIsOpened;

    private List<IconBoxGraphCell> mCells = new List<IconBoxGraphCell>();
    
    /// <summary>
    /// Holds one more separator than there are cells, because each cell shares its left separator
    /// with the previous cell's right one.
    /// </summary>
    List<IconBoxGraphSeparator> mSeparators = new List<IconBoxGraphSeparator>();

    /// <summary>
    /// Horizontal drag distance of the latest frame; Update zeroes it on any frame without a drag,
    /// so releasing after holding still produces no fling.
    /// </summary>
    private float mScrollDelta;

    /// <summary>
    /// Momentum that Update applies as a horizontal scroll and decays every frame; pointer-down and
    /// focusing stop it by setting it to zero.
    /// </summary>
    private float mScrollSpeed;

    /// <summary>
    /// Set by the drag and pointer-up handlers and cleared by the next Update, which tells Update
    /// whether to keep mScrollDelta.
    /// </summary>
    private bool mDragFrame;

    private GameObject mChildren;

    private IconBoxGraphCell mSelectedCell;

    private Event mMoveEvent;

    private Event mHideLegendEvent;

    private AnimatedVector3 mChildrenLocalPosition;

    /// <summary>
    /// Half the cell width (cells are square, so equal to half the control height), added to the
    /// cell's x to give its centre.
    /// </summary>
    private float mXOffset;
    
    #endregion Fields

    #region Properties

    private IconBoxGraphCell SelectedCell
    {
        get
        {
            return mSelectedCell;
        }
        // Clears the old cell's highlight before switching, and highlights the new one only when
        // the element allows a visible selection. The Move event is raised even when the value is
        // null, reporting 0.
        set
        {
            if (mSelectedCell != null)
            {
                mSelectedCell.Selected = false;
            }
			
            mSelectedCell = value;
            
            if (mSelectedCell != null && !Element.SelectionNone)
            {
                mSelectedCell.Selected = true;
            }

            RaiseEvent(mMoveEvent, Element.MoveParamKey, SelectedX.ToString(CultureInfo.InvariantCulture));
        }
    }

    private float SelectedX
    {
        get { return mSelectedCell != null ? mSelectedCell.gameObject.transform.position.x + mXOffset : 0; }
    }

    #endregion Properties
    
    /// <summary>
    /// Resolves the Move and Hide events, builds separators and cells left to right, restores the
    /// model's preselected cell, then hooks up input.
    /// </summary>
    protected override void OnSetupView(IconBoxGraphControl model)
    {
        mMoveEvent = model.Move != null ? model.Move.FirstOrDefault() : null;
        mHideLegendEvent = model.Hide != null ? model.Hide.FirstOrDefault() : null;
        if (mHideLegendEvent != null && mHideLegendEvent.Params == null)
        {
            mHideLegendEvent.Params = new List<Param>();
        }

        // Cells are square with side equal to the control height, so with a height of 2 the offset
        // is 1.
        mXOffset = ActualSize.y * 0.5f;

        mChildren = new GameObject("Children");
        mChildren.transform.localScale = Vector3.one;
        // The container starts one control height up; ScrollChildren resets it to this position
        // when all cells fit.
        mChildren.transform.localPosition = new Vector3(0, ActualSize.y, 0);
        mChildren.transform.localRotation = Quaternion.identity;
        mChildren.SetParent(gameObject);

        // This collider covers the whole control; it receives pointer input and is handed to every
        // cell and separator as their crop area.
        var cropCollider = gameObject.AddComponent<BoxCollider>();
        cropCollider.center = ActualSize / 2;
        cropCollider.size = ActualSize;
        gameObject.GetComponent<Collider>().enabled = true;

        var cellHeight = ActualSize.y;
        var cellWidth = cellHeight;
        var separatorWidth = cellHeight * 0.2f;
        // Separators sit in front of the cells by a fifth of the depth; the first one is centred
        // on x = half its width, and each later one moves right by a cell width.
        var separatorPosition = new Vector3(separatorWidth * 0.5f, 0, -0.2f * ActualSize.z);
        var cellPosition = Vector3.zero;

        var leftSeparator = new GameObject("Separator").AddComponent<IconBoxGraphSeparator>();
        leftSeparator.Size = new Vector3(separatorWidth, cellHeight, ActualSize.z);
        leftSeparator.transform.localPosition = separatorPosition;
        leftSeparator.CropCollider = (BoxCollider)gameObject.GetComponent<Collider>();
        leftSeparator.gameObject.SetParent(mChildren);
        mSeparators.Add(leftSeparator);

        model.IconBoxGraphPoints.ForEach(point =>
        {
            separatorPosition += new Vector3(cellWidth, 0, 0);
            var rightSeparator = new GameObject("Separator").AddComponent<IconBoxGraphSeparator>();
            rightSeparator.Size = new Vector3(separatorWidth, cellHeight, ActualSize.z);
            rightSeparator.transform.localPosition = separatorPosition;
            rightSeparator.CropCollider = (BoxCollider)gameObject.GetComponent<Collider>();
            rightSeparator.gameObject.SetParent(mChildren);
            mSeparators.Add(rightSeparator);

            var cell = new GameObject("Cell").AddComponent<IconBoxGraphCell>();
            cell.MyParent = this;
            cell.CropCollider = (BoxCollider)gameObject.GetComponent<Collider>();
            cell.Size = new Vector3(cellWidth, cellHeight, ActualSize.z);
            cell.LeftSeparator = leftSeparator;
            cell.RightSeparator = rightSeparator;
            cell.IconBoxGraphPoint = point;
            cell.DetailsAvailable = Element.AllowShowDetails;
            cell.transform.localPosition = cellPosition;
            cell.gameObject.SetParent(mChildren);
            mCells.Add(cell);

            // Assigned to the field rather than the property so no Move event fires while
            // building; if several points are marked selected, the last one wins.
            if (point.Selected) mSelectedCell = cell;

            cellPosition += new Vector3(cellWidth, 0, 0);
            leftSeparator = rightSeparator;
        });

        if (mSelectedCell != null)
        {
            mSelectedCell.Selected = true;
            FocusCell(mSelectedCell.IconBoxGraphPoint.Value);
        }
        Subscribe();
        gameObject.transform.localPosition += new Vector3(0, 0, -6);
        RaiseEvent(mMoveEvent, Element.MoveParamKey, SelectedX.ToString(CultureInfo.InvariantCulture));
    }
	
    /// <summary>
    /// "select" selects and scrolls to the value, "moveto" only scrolls, and all three hide the
    /// selected cell's close button afterwards.
    /// </summary>
    public override void Command(Command command)
    {
        base.Command(command);

        switch (command.Name)
        {
            case "select":
                var valueToSelect = command.GetParamValue(Element.ClickParamKey, null);
                SelectCell(valueToSelect);
                FocusCell(valueToSelect);
                
                if (SelectedCell != null)
                {
                    SelectedCell.UpdateCloseButton(false);
                }
                
                break;
            case "moveto":
                var valueToMove = command.GetParamValue(Element.MoveParamKey, null);
                FocusCell(valueToMove);

                if (SelectedCell != null)
                {
                    SelectedCell.UpdateCloseButton(false);
                }
				
                break;
            case "unselect":
                if (SelectedCell != null)
                {
                    SelectedCell.UpdateCloseButton(false);
                }
                break;
        }
    }

    public void OnHideLegendClick(NineButton sender)
    {
        if (SelectedCell != null)
        {
            SelectedCell.UpdateCloseButton(false);
        }
        
		Raise(mHideLegendEvent);
    }

    /// <summary>
    /// A value that matches no cell clears the selection through the property setter.
    /// </summary>
    private void SelectCell(string valueToSelect)
    {
        SelectedCell = mCells.FirstOrDefault(cell => cell.IconBoxGraphPoint.Value == valueToSelect);
        
        if (SelectedCell != null)
        {
            SelectedCell.UpdateCloseButton(true);
        }
    }
    
    /// <summary>
    /// Moves the strip so the chosen cell's right edge lines up with the control's right edge,
    /// falling back to the last cell when nothing matches. Example: container x 0, cell x 12, width
    /// 10, cell width 2 gives a delta of -12 + 8 = -4, so the cell ends up spanning 8 to 10.
    /// </summary>
    private void FocusCell(string valueToSelect)
    {
        var cell = mCells.FirstOrDefault(val => val.IconBoxGraphPoint.Value == valueToSelect) ?? mCells.LastOrDefault();
        if (cell == null) return;

        var value = -(mChildren.transform.localPosition.x + cell.transform.localPosition.x) + (ActualSize.x - cell.Size.x);
        mScrollSpeed = 0;
        ScrollChildren(new Vector3(value, 0, 0), true);
    }

    private void Subscribe()
    {
        // The control's own collider is switched off during the raycast so the hit can reach a
        // cell's child collider; the cell component is looked up on that collider's parent.
        InputMaster.Instance.AddPointClickEventHandler(GetComponent<Collider>(),
            (collider, args) =>
            {
                GetComponent<Collider>().enabled = false;
                var hit = InputMaster.Instance.GetRaycastHitedInfo();
                var cell = hit.collider != null ? hit.collider.transform.parent.GetComponent<IconBoxGraphCell>() : null;
                if (cell != null)
                {
                    // Even when selection is disabled, a click on a cell still raises the Click
                    // event with that cell's value.
                    if (!Element.DisableSelection)
                    {
                        SelectedCell = cell;
                        SelectedCell.UpdateCloseButton(true);
                    }
                    var evnt = Element.Click != null ? Element.Click.FirstOrDefault() : null;
                    if (evnt != null)
                    {
                        if (evnt.Params == null)
                            evnt.Params = new List<Param>();
                        evnt.Params.Clear();
                        evnt.Params.Add(new Param { Key = Element.ClickParamKey, Value = cell.IconBoxGraphPoint.Value });
                        Raise(evnt);
                    }
                }

                GetComponent<Collider>().enabled = true;
            });

        InputMaster.Instance.AddPointDragEventHandler(GetComponent<Collider>(),
            (coll, args) =>
            {
                mDragFrame = true;
                mScrollDelta = args.HitPointDelta.x;
                ScrollChildren(new Vector3(mScrollDelta, 0, 0));
            });

        InputMaster.Instance.AddPointUpEventHandler(GetComponent<Collider>(),
            (coll, args) =>
            {
                mDragFrame = true;
                // A release turns the last frame's drag distance into fling speed.
                mScrollSpeed = mScrollDelta;
            });

        InputMaster.Instance.AddPointDownEventHandler(GetComponent<Collider>(),
            (coll, args) =>
            {
                mScrollSpeed = 0;
            });
    }

    private void Awake()
    {
        mChildrenLocalPosition = new AnimatedVector3(() => { return mChildren.transform.localPosition; },
            v3 => { mChildren.transform.localPosition = v3; });
        mChildrenLocalPosition.EasingType = EasingType.SinInOut;
    }

    private void Update()
    {
        if (mDragFrame)
        {
            mDragFrame = false;
        }
        else
        {
            mScrollDelta = 0;
        }

        // Decays momentum by the factor 1 - 2·dt each frame, about 0.967 at 60 fps, and stops
        // scrolling once the speed drops to 0.5 or below.
        mScrollSpeed *= Mathf.Clamp01(1 - 2 * Time.deltaTime);
        if (Mathf.Abs(mScrollSpeed) > 0.5f) {
            ScrollChildren(new Vector3(mScrollSpeed, 0, 0));
        }

        mChildrenLocalPosition.Update();
    }

    /// <summary>
    /// Scrolls only when the cells are wider than the control, and keeps the container's x between
    /// (width - count·height) and 0. Example: width 10, height 2 and 8 cells give the range -6 to
    /// 0. Otherwise the strip is reset to its starting position.
    /// </summary>
    private void ScrollChildren(Vector3 delta, bool useAnimation = false)
    {
        if (ActualSize.x - mCells.Count * ActualSize.y < 0)
        {
            var currentPosition = mChildren.transform.localPosition;
            mChildren.transform.localPosition += delta;
            var newPos = mChildren.transform.localPosition;
            newPos.x = Mathf.Clamp(newPos.x, ActualSize.x - mCells.Count * ActualSize.y, 0);
            // The position before the move becomes the animation's current value, so the clamped
            // position either starts an eased move as the target or is set directly.
            mChildrenLocalPosition.CurrentValue = currentPosition;
            if (useAnimation)
            {
                mChildrenLocalPosition.TargetValue = newPos;
            }
            else
            {
                mChildrenLocalPosition.CurrentValue = newPos;
            }
        }
        else
        {
            mChildrenLocalPosition.CurrentValue = new Vector3(0, ActualSize.y, 0);
        }

        if (mSelectedCell != null)
        {
            RaiseEvent(mMoveEvent, Element.MoveParamKey, SelectedX.ToString(CultureInfo.InvariantCulture));
        }
    }

    /// <summary>
    /// Replaces the event's parameters with the single key and value given; a null event is
    /// ignored.
    /// </summary>
    private void RaiseEvent(Event evnt, string paramName, string paramVal)
    {
        if (evnt != null)
        {
            if (evnt.Params == null)
                evnt.Params = new List<Param>();
            evnt.Params.Clear();
            evnt.Params.Add(new Param { Key = paramName, Value = paramVal });
            Raise(evnt);
        }
    }

    #region Statics
    public static void SetNineRectBounds(NineRect nineRect, Bounds bounds)
    {
        var imageRect = nineRect.gameObject.BoundsToRect(bounds).Value;
        nineRect.gameObject.SetActive(true);
        nineRect.CropRect = imageRect;
    }
    #endregion Statics
}
