/*
 * Lays out a horizontal strip of instantiated buttons under a child root, each in a slot of width
 * mCurrentSize along a track of length mLength. Init must run before AddItem, which appends
 * buttons in slot order. ApplyOrder reassigns slots, and Padding widens slots toward fitting every
 * button. The Move setter scrolls the root and recomputes each button's clipped size and position.
 * Select keeps the clicked flags within the selection limit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using evvoLin.Platform.Entity;
using UnityEngine;
using Event = evvoLin.Platform.Entity.Event;
using Color = UnityEngine.Color;
using Transform = UnityEngine.Transform;

public class RastagunAxle : MonoBehaviour
{
    public RastagunButton ButtonPrefab;
    public Color HighlightedColor;

    /// <summary>
    /// mSize is the slot width when visibleCount buttons fill the track, mExpandedSize the width
    /// when all count buttons fit; mCurrentSize lies between them.
    /// </summary>
    private float mSize;
    private float mExpandedSize;
    private float mCurrentSize;
    private float mLength;
    private float mVisibleCount;
    private float mMove;
    private Action<Event> mRaiser;
    private Transform mRoot;

    private List<RastagunButton> mButtons;
    private bool mForceUpdate;
    private int mMaxSelectedCount;
    private int mSelectedCount;

    private List<int> mOrderList;

    public float Move
    {
        set
        {
            var newPos = mRoot.localPosition;
            newPos.x = value;
            mRoot.localPosition = newPos;

            mMove = value;
            foreach (var b in mButtons)
            {
                // A button is visible when any part of its slot, shifted by the scroll offset,
                // overlaps the track from 0 to mLength.
                var visible = (b.transform.localPosition.x + value + mCurrentSize * 0.5f > 0f)
                              && ((b.transform.localPosition.x + value - mCurrentSize * 0.5f) < mLength);
                b.Obj.gameObject.SetActive(visible);

                if (visible || mForceUpdate)
                {
                    var t = b.transform;
                    var scl = t.localScale;

                    // okPos is the slot's right edge in track coordinates; okLeft minus okRight is
                    // the part of the slot inside the track. Example with slot width 1, track 5,
                    // scroll -0.5 and Position 0: okPos 0.5, okLeft 0.5, okRight 0, so the size is
                    // 0.5 and x is 0.75, centring the button on the visible half slot.
                    var okPos = value + (b.Position + 1) * mCurrentSize;
                    var okLeft = Mathf.Clamp(okPos, 0f, mCurrentSize);
                    var okRight = Mathf.Clamp(okPos - mLength, 0f, mCurrentSize);

                    // The size is at least the base width or two thirds of the current width,
                    // whichever is larger, but never wider than the visible part of the slot.
                    var okSize = Mathf.Min(Mathf.Max(mSize, mCurrentSize * 0.67f), okLeft - okRight);

                    var x = okPos - value - (okLeft + okRight) * 0.5f;
                    var newTPos = new Vector3(x, -okSize * 0.5f, 0f);
                    scl = Vector3.one * okSize;

                    t.localScale = scl;
                    t.localPosition = newTPos;

                    // Buttons clipped to almost nothing are hidden even though they overlap the
                    // track.
                    if (scl.x < 0.01f)
                    {
                        b.Obj.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    public void Init(int visibleCount, int count, float offset, float length, Action<Event> raiser,
        int maxSelectedCount)
    {
        mSize = length / visibleCount;
        mExpandedSize = length / count;
        mCurrentSize = mSize;
        mLength = length;
        mVisibleCount = visibleCount;
        mRaiser = raiser;

        mMaxSelectedCount = maxSelectedCount;

        mOrderList = new List<int>();

        var root = new GameObject("root");
        root.SetParent(gameObject, true);
        root.transform.localPosition = new Vector3(0, -offset, 0);
        mRoot = root.transform;

        mButtons = new List<RastagunButton>();
    }

    public List<RastagunButton> GetSelectedCheckers()
    {
        return mButtons.Where(b => b.Clicked).ToList();
    }

    public void Select(int index)
    {
        // With a limit of one, a click moves the single selection to index, and mSelectedCount is
        // not tracked.
        if (mMaxSelectedCount == 1)
        {
            mButtons.ForEach(arg => arg.Clicked = false);
            mButtons[index].Clicked = true;
        }
        else
        {
            // Otherwise the click toggles, and a new selection is refused once the limit is
            // reached.
            if (mButtons[index].Clicked)
            {
                mButtons[index].Clicked = false;
                mSelectedCount--;
            }
            else if (!mButtons[index].Clicked && mSelectedCount < mMaxSelectedCount)
            {
                mButtons[index].Clicked = true;
                mSelectedCount++;
            }
        }
    }

    public void Padding(float time)
    {
        // A time of 0 gives the base width and 1 the width at which every button fits; the stored
        // order is reapplied to lay out at the new width.
        mCurrentSize = Mathf.Lerp(mSize, mExpandedSize, time);
        ApplyOrder(mOrderList);
    }

    public void ApplyOrder(List<int> orderList)
    {
        // orderList[j] holds the index of the button placed in slot j.
        orderList.ForEach((i, j) => { mButtons[i].Position = j; });

        // Forcing the update also lays out hidden buttons, so they are placed correctly when
        // scrolled into view.
        mForceUpdate = true;
        Move = mMove;
        mForceUpdate = false;

        mOrderList = orderList;
    }

    public void AddItem(string caption, List<Event> clickEvent, bool clicked, string key, bool highlighted)
    {
        var b = Instantiate(ButtonPrefab);
        b.gameObject.SetParent(mRoot, true);

        if (highlighted)
        {
            b.NormalColor *= HighlightedColor;
            b.SelectColor *= HighlightedColor;
        }
        b.Init(caption, Color.white, clickEvent, mRaiser, clicked, key);

        // New buttons take the next slot; only the first mVisibleCount start active, centred in
        // their slot at base width.
        b.Position = mButtons.Count;

        b.Obj.gameObject.SetActive(mButtons.Count < mVisibleCount);

        var t = b.transform;
        t.localPosition = new Vector3((mButtons.Count + 0.5f) * mSize, -mCurrentSize * 0.5f, 0f);
        t.localScale = Vector3.one * mSize;

        mOrderList.Add(mButtons.Count);
        mButtons.Add(b);

        if (clicked)
        {
            mSelectedCount++;
        }
    }
}
