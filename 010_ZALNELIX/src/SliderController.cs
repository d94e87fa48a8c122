/*
 * Draws a horizontal range slider from image pieces: a left cap, a stretchable middle bar with
 * tick marks and labels, and a right cap that can act as a collapse toggle. Init must run first;
 * it builds the frame and two animators. SetData then rebuilds the ticks, text and cursors from a
 * SliderControl. Cursors report drags through UpdateCursor, which keeps them in order and a step
 * apart, and through UpdateNicks and the ValuesChanging/ValuesChanged methods, which pass
 * comma-separated values to the raiser callback. Collapsing runs in two phases: labels fade, then
 * the bar shrinks; expanding runs the other way round.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using evvoLin.Platform.Entity;
using Assets.Platform.Scripts.Animation;
using Color = UnityEngine.Color;
using TextAnchor = UnityEngine.TextAnchor;
using TextAlignment = UnityEngine.TextAlignment;

public class SliderController : MonoBehaviour
{
    private const int mFontSize = 24;
    /// <summary>
    /// Unscaled pixel sizes of the sprite pieces. The tallest height (76) is the reference that
    /// Init scales the whole slider to.
    /// </summary>
    private static readonly IntSize mLeftSize = new IntSize(27, 76);
    private static readonly IntSize mMiddleSize = new IntSize(39, 76);
    private static readonly IntSize mRightSize = new IntSize(57, 76);
    private static readonly IntSize mArrowSize = new IntSize(18, 36);

    public List<SliderCursor> Cursors
    {
        get
        {
            return mCursors;
        }
    }
    /// <summary>
    /// Setting this starts only the first phase of the two-step animation. The OnFinish handlers
    /// wired in Init start the second phase. Collapsing fades the details to 0 before the bar
    /// shrinks; expanding grows the bar to 1 before the details fade in.
    /// </summary>
    public bool Collapsed
    {
        get { return mCollapsed; }
        set
        {
            mCollapsed = value;
            if (mCollapsed)
            {
                mAnimatedDetails.TargetValue = 0;
            }
            else
            {
                mAnimatedCollapse.TargetValue = 1;
            }
        }
    }

    /// <summary>
    /// Animation durations in seconds. Init reads them once, so changing them afterwards does not
    /// affect the running animators.
    /// </summary>
    public float Time = 0.4f;
    public float TextTime = 0.15f;

    private bool mInitialized = false;
    private Vector2 mSize;
    private bool mCollapsible;
    private bool mCollapsed;
    private SliderControl mData;
    private Action<evvoLin.Platform.Entity.Event> mRaiser;
    private bool mIsCenterMode;
    private GameObject mRoot;
    private NineRect mLeftRect;
    private NineRect mMiddleRect;
    private NineRect mMiddleBackRect;
    private NineButton mRightRect;
    private NineRect mArrowRect;
    private List<SliderCursor> mCursors;
    private List<KeyValuePair<NineRect, float>> mNicks;
    private List<TextMesh> mTexts;
    private AnimatedFloat mAnimatedCollapse;
    private AnimatedFloat mAnimatedDetails;

    /// <summary>
    /// Must run before SetData, GetCursorX or UpdateCursor, since those use mSize, mRoot,
    /// mMiddleRect and the animators created here. Update does nothing until the mInitialized flag
    /// at the end is set.
    /// </summary>
    public void Init(Vector2 size, bool collapsible, bool collapsed, Action<evvoLin.Platform.Entity.Event> raiser)
    {
        mCollapsible = collapsible;
        mCollapsed = collapsed && collapsible;
        mRaiser = raiser;

        // Collapse value 1 means the middle bar shows its full width and 0 means it is hidden.
        // Details value 1 means text and cursors are fully opaque and 0 means they are faded out.
        mAnimatedCollapse = new AnimatedFloat(null, SetCollapseValue)
        {
            TargetValue = mCollapsed ? 0 : 1,
            InitialValue = mCollapsed ? 0 : 1,
            TargetAnimationTime = Time,
            EasingType = EasingType.CubicInOut
        };
        mAnimatedDetails = new AnimatedFloat(null, SetDetailsValue)
        {
            TargetValue = mCollapsed ? 0 : 1,
            InitialValue = mCollapsed ? 0 : 1,
            TargetAnimationTime = TextTime,
            EasingType = EasingType.QuadInOut
        };

        // These two handlers chain the phases. When the bar finishes expanding, the details fade
        // in. When the details finish fading out, the bar starts shrinking.
        mAnimatedCollapse.OnFinish = () =>
        {
            if (!mCollapsed)
            {
                mAnimatedDetails.TargetValue = 1;
            }
        };
        mAnimatedDetails.OnFinish = () =>
        {
            if (mCollapsed)
            {
                mAnimatedCollapse.TargetValue = 0;
            }
        };

        mCursors = new List<SliderCursor>();
        mNicks = new List<KeyValuePair<NineRect, float>>();
        mTexts = new List<TextMesh>();

        mSize = size;
        // Works in sprite pixels and scales the root instead. For size (600, 38), k = 38/76 = 0.5
        // and mSize becomes (1200, 76), so the middle bar is 1200 - 27 - 57 = 1116 units wide
        // before scaling.
        var s = Mathf.Max(new int[] { mLeftSize.Height, mMiddleSize.Height, mRightSize.Height });
        var k = size.y / s;
        mSize /= k;

        mRoot = new GameObject("Root");
        mRoot.SetParent(gameObject);
        mRoot.transform.localScale = Vector3.one * k;
        mRoot.transform.localPosition = new Vector3(0, size.y, 0);

        mLeftRect = NineUI.CreateImage(mLeftSize, "ZALNELIX_range_slider_cntrl_left_part", Vector3.zero, true, mRoot);
        mLeftRect.Position = new Vector3(0, 0, 2);
        mMiddleRect = NineUI.CreateImage(new IntSize(Mathf.RoundToInt(mSize.x) - mLeftSize.Width - mRightSize.Width, mMiddleSize.Height), "ZALNELIX_range_slider_cntrl_central_part", Vector3.zero, true, mRoot);
        mMiddleRect.Position = new Vector3(mLeftSize.Width, 0, 2);

        mMiddleBackRect = NineUI.CreateImage(new IntSize(Mathf.RoundToInt(mSize.x) - mLeftSize.Width - mRightSize.Width, mMiddleSize.Height-8), "ZALNELIX_range_slider_cntrl_back", Vector3.zero, true, mRoot);
        mMiddleBackRect.Position = new Vector3(mLeftSize.Width, 0, 2);

        mRightRect = NineUI.CreateImageButton(mRightSize, "ZALNELIX_range_slider_cntrl_right_part", Vector3.zero, false, mRoot);
        mRightRect.Position = new Vector3(mLeftSize.Width + mMiddleSize.Width, 0, 2);
        if (mCollapsible)
        {
            // The arrow is a child of the right cap, so it moves with the cap. A negative x scale
            // mirrors it when the slider starts collapsed.
            mArrowRect = NineUI.CreateImageButton(mArrowSize, "ZALNELIX_range_slider_cntrl_arrow", Vector3.zero, false, mRightRect.gameObject);
            mArrowRect.Position = new Vector3(14, 18, -1);
            mArrowRect.transform.localScale = new Vector3(mCollapsed ? -1 : 1, 1, 1);
            mRightRect.IsNeedMouse = true;
            mRightRect.Click += OnClick;
        }
        else
        {
            mRightRect.IsNeedMouse = false;
        }

        // A non-collapsible slider always starts fully expanded even when collapsed is passed as
        // true. The start value is written through the animators, so SetData reapplies it.
        mAnimatedCollapse.CurrentValue = mCollapsed && mCollapsible ? 0 : 1;
        mAnimatedDetails.CurrentValue = mCollapsed && mCollapsible ? 0 : 1;

        mInitialized = true;
    }

    /// <summary>
    /// A zero Step or SmallStep would make the tick loops below never end, so such data is rejected
    /// and nothing is rebuilt. The three clearing loops let SetData be called again, replacing all
    /// earlier cursors, ticks and labels.
    /// </summary>
    public void SetData(SliderControl data)
    {
        if (data.Step == 0 || data.SmallStep == 0)
        {
            Debug.LogError("SliderControl: Step or SmallStep must be greater than ZERO");
            return;
        }

        mData = data;

        while (mCursors.Count > 0)
        {
            Destroy(mCursors[0].gameObject);
            mCursors.RemoveAt(0);
        }

        while (mNicks.Count > 0)
        {
            Destroy(mNicks[0].Key.gameObject);
            mNicks.RemoveAt(0);
        }

        while (mTexts.Count > 0)
        {
            Destroy(mTexts[0].gameObject);
            mTexts.RemoveAt(0);
        }

        var options = new TextOptions2D() { Alignment = TextAlignment.Center, Anchor = TextAnchor.LowerLeft, Color = Color.white, LineSpacing = 0.75f, Size = mFontSize };

        // The unit label sits at the left edge of the middle bar. Nick titles use a LowerCenter
        // anchor so each label is centred on its value.
        var t = TextFactory.GetText(mData.Unit, Vector3.zero, Quaternion.identity, options, false);
        t.SetParent(mRoot);
        t.transform.localPosition += new Vector3(mLeftSize.Width, 0, 0);
        mTexts.Add(t.GetComponent<TextMesh>());

        options.Anchor = TextAnchor.LowerCenter;
        var width = mSize.x - mLeftSize.Width - mRightSize.Width;
        foreach (var nick in mData.Nick)
        {
            // Maps a value linearly onto the middle width. With MinValue 0, MaxValue 100 and width
            // 1116, a value of 25 lands at x = 279.
            var nickx = ((nick.Value - mData.MinValue) / (mData.MaxValue - mData.MinValue)) * width;
            var nickt = TextFactory.GetText(nick.Title, Vector3.zero, Quaternion.identity, options, false);
            nickt.SetParent(mRoot);
            nickt.transform.localPosition += new Vector3(mLeftSize.Width + nickx, 0, 0);
            mTexts.Add(nickt.GetComponent<TextMesh>());
        }

        // Ticks are counted from zero up to the range width and shifted by MinValue when stored, so
        // the stored value matches the position only when the offset is applied consistently with
        // the x formula here.
        for (float i = 0; i <= mData.MaxValue - mData.MinValue; i += mData.Step)
        {
            var x = (i / (mData.MaxValue - mData.MinValue)) * width;
            var image = NineUI.CreateImage(new IntSize(7, mFontSize), "ZALNELIX_range_slider_cntrl_segment", Vector3.zero, false, mMiddleRect.gameObject);
            image.Position += new Vector3(x - 3, mFontSize + 5, 1);
            mNicks.Add(new KeyValuePair<NineRect, float>(image, i + mData.MinValue));
        }

        // Minor ticks, one every SmallStep, drawn shorter and lower. Both kinds go into mNicks
        // with their value, so UpdateNicks can colour them and SetCollapseValue can hide them.
        for (float i = 0; i <= mData.MaxValue - mData.MinValue; i += mData.SmallStep)
        {
            var x = (i / (mData.MaxValue - mData.MinValue)) * width;
            var image = NineUI.CreateImage(new IntSize(7, 10), "ZALNELIX_range_slider_cntrl_segment", Vector3.zero, false, mMiddleRect.gameObject);
            image.Position += new Vector3(x - 3, mFontSize + 12, 1);
            mNicks.Add(new KeyValuePair<NineRect, float>(image, i + mData.MinValue));
        }

        for (int i = 0; i < mData.SliderValue.Count; i++)
        {
            var cv = mData.SliderValue[i];
            // Each cursor gets the next slider value as a partner unless single-colour mode is on
            // or it is the last one. The last cursor is created but deactivated, so the push and
            // snap loops skip it. ValuesChanged still reports its value.
            var nextv = mData.UseSingleColorSlider || i == mData.SliderValue.Count - 1 ? null : mData.SliderValue[i + 1];

            var cursor = new GameObject("Cursor");
            cursor.SetParent(mMiddleRect.gameObject);
            var scursor = cursor.AddComponent<SliderCursor>();
            scursor.transform.localPosition = new Vector3(GetCursorX(cv.CurrentValue), -39, -1);
            scursor.Init(cv, this, nextv);
            if (i == mData.SliderValue.Count - 1)
            {
                scursor.gameObject.SetActive(false);
            }
            mCursors.Add(scursor);
        }

        mIsCenterMode = mData.SliderValue.Any(arg => arg.IsCenter);

        UpdateNicks();
        // Reapplies the animators' current values so the new ticks, labels and cursors match the
        // present collapse and fade state at once.
        SetCollapseValue(mAnimatedCollapse.CurrentValue);
        SetDetailsValue(mAnimatedDetails.CurrentValue);
    }

    /// <summary>
    /// Converts a value to a cursor's local x inside the middle bar, offset by 31. With range
    /// 0..100 and width 1116, value 50 gives 558 - 31 = 527. GetCursorValue is the exact inverse,
    /// so 527 maps back to 50.
    /// </summary>
    public float GetCursorX(float value)
    {
        var width = mSize.x - mLeftSize.Width - mRightSize.Width;
        var x = ((value - mData.MinValue) / (mData.MaxValue - mData.MinValue)) * width;
        x -= 31;
        return x;
    }

    private float GetCursorValue(float x)
    {
        var width = mSize.x - mLeftSize.Width - mRightSize.Width;
        var value = x + 31;
        value = value / width * (mData.MaxValue - mData.MinValue) + mData.MinValue;
        return value;
    }

    /// <summary>
    /// Moves one cursor toward x, clamped to that cursor's own Min/Max. A cursor flagged IsCenter
    /// drags every other cursor by the same delta. With round set, each active cursor snaps to a
    /// multiple of Step in absolute value, not relative to MinValue. The direction of the push pass
    /// comes from comparing the old position with the requested x.
    /// </summary>
    public void UpdateCursor(SliderCursor cursor, float x, bool round)
    {
        var prevx = cursor.transform.localPosition.x;

        var value = GetCursorValue(x);
        value = Mathf.Clamp(value, cursor.Data.MinValue, cursor.Data.MaxValue);
        var p = cursor.transform.localPosition;
        p.x = GetCursorX(value);
        cursor.transform.localPosition = p;

        if (cursor.Data.IsCenter)
        {
            foreach (var c in Cursors)
            {
                if (c == cursor)
                {
                    continue;
                }
                var cx = p.x - prevx;
                var pc = c.transform.localPosition;
                pc.x = pc.x + cx;
                c.transform.localPosition = pc;
            }
        }

        if (round)
        {
            foreach (var c in mCursors)
            {
                if (!c.gameObject.activeSelf)
                {
                    continue;
                }
                var valuec = GetCursorValue(c.transform.localPosition.x);
                valuec = Mathf.Round(valuec / mData.Step) * mData.Step;
                valuec = Mathf.Clamp(valuec, c.Data.MinValue, c.Data.MaxValue);
                var pc = c.transform.localPosition;
                pc.x = GetCursorX(valuec);
                c.transform.localPosition = pc;
            }
        }

        // Moving right, the pass goes left to right: each following cursor is pushed to at least
        // one Step past its predecessor, clamped to its own range. Max keeps a neighbour that is
        // already further right. Moving left mirrors this, right to left with Min.
        if (prevx < x)
        {
            for (int i = 0; i < mCursors.Count - 1; i++)
            {
                if (!mCursors[i].gameObject.activeSelf)
                {
                    continue;
                }
                var steppedX = GetCursorX(GetCursorValue(mCursors[i].transform.localPosition.x) + mData.Step);
                var neighbourX = mCursors[i + 1].transform.localPosition.x;
                p = mCursors[i + 1].transform.localPosition;
                p.x = GetCursorX(Mathf.Clamp(GetCursorValue(Mathf.Max(steppedX, neighbourX)), mCursors[i + 1].Data.MinValue, mCursors[i + 1].Data.MaxValue));
                mCursors[i + 1].transform.localPosition = p;
            }
        }
        else
        {
            for (int i = mCursors.Count - 1; i > 0; i--)
            {
                if (!mCursors[i].gameObject.activeSelf)
                {
                    continue;
                }
                var steppedX = GetCursorX(GetCursorValue(mCursors[i].transform.localPosition.x) - mData.Step);
                var neighbourX = mCursors[i - 1].transform.localPosition.x;
                p = mCursors[i - 1].transform.localPosition;
                p.x = GetCursorX(Mathf.Clamp(GetCursorValue(Mathf.Min(steppedX, neighbourX)), mCursors[i - 1].Data.MinValue, mCursors[i - 1].Data.MaxValue));
                mCursors[i - 1].transform.localPosition = p;
            }
        }
    }

    /// <summary>
    /// Colours each tick whose value lies in (previous cursor value, this cursor value]. The start
    /// of -0.001 lets a tick at exactly 0 fall into the first range. Before any IsCenter cursor,
    /// each range takes its own cursor's colour. From the first IsCenter cursor on, each later
    /// range takes the colour of the cursor at its left end.
    /// </summary>
    public void UpdateNicks()
    {
        var prevvalue = -0.001f;
        var centered = false;
        var olColor = Color.black;
        foreach (var cursor in mCursors)
        {
            if (!centered)
            {
                centered = cursor.Data.IsCenter;
                olColor = cursor.Data.ColorARGB.ToColor();
            }
            var value = GetCursorValue(cursor.transform.localPosition.x);
            foreach (var nick in mNicks)
            {
                if ((nick.Value > prevvalue) && (nick.Value <= value))
                {
                    nick.Key.Colour = olColor;
                }
            }
            if (centered)
            {
                olColor = cursor.Data.ColorARGB.ToColor();
            }
            prevvalue = value;
        }
    }

    /// <summary>
    /// Does nothing when no ValueChanged event is configured. Otherwise it replaces the first
    /// event's Params with one entry holding every cursor's value, snapped to Step and formatted
    /// with invariant culture (e.g. "25,50,100"), and passes that event to the raiser.
    /// </summary>
    public void ValuesChanged()
    {
        var evnt = mData.ValueChanged.FirstOrDefault();
        if (evnt == null)
        {
            return;
        }
        var values = string.Join(",", mCursors.Select(arg => (Mathf.Round(GetCursorValue(arg.transform.localPosition.x) / mData.Step) * mData.Step).ToString(System.Globalization.CultureInfo.InvariantCulture)).ToArray());
        evnt.Params = new List<Param> { new Param { Key = mData.ParamKey, Value = values } };
        mRaiser(evnt);
    }

    /// <summary>
    /// Same payload as ValuesChanged, but sent through the ValueChanging event list.
    /// </summary>
    public void ValuesChanging()
    {
        var evnt = mData.ValueChanging.FirstOrDefault();
        if (evnt == null)
        {
            return;
        }
        var values = string.Join(",", mCursors.Select(arg => (Mathf.Round(GetCursorValue(arg.transform.localPosition.x) / mData.Step) * mData.Step).ToString(System.Globalization.CultureInfo.InvariantCulture)).ToArray());
        evnt.Params = new List<Param> { new Param { Key = mData.ParamKey, Value = values } };
        mRaiser(evnt);
    }

    /// <summary>
    /// value runs from 0 to 1, and w is the visible middle width; at 0.5 with a 1116 bar, w = 558.
    /// The crop keeps the rightmost w pixels. Both middle pieces then shift left by the cut amount
    /// (to x = 27 - 558) so the visible part still starts after the left cap. The right cap moves
    /// to 27 + 558. The back image sits at z 4, behind the bar at z 2.
    /// </summary>
    private void SetCollapseValue(float value)
    {
        var w = Mathf.RoundToInt((mSize.x - mLeftSize.Width - mRightSize.Width) * value);
        mMiddleRect.CropRect = mMiddleBackRect.CropRect = new IntRect(mMiddleRect.Size.Width-w,0, w, mMiddleRect.Size.Height);

        mMiddleRect.Position = new Vector3(mLeftSize.Width - (mMiddleRect.Size.Width - w), 0, 2);
        mMiddleBackRect.Position = new Vector3(mLeftSize.Width - (mMiddleRect.Size.Width - w), 0, 4);
        mRightRect.Position = new Vector3(mLeftSize.Width + w, 0, 2);

        // Tick positions are local to the middle bar, so ticks left of the cut (allowing for their
        // 3-unit offset) are hidden rather than drawn over the left cap.
        for (int i = 0; i < mNicks.Count; i++)
        {
            var pos = mNicks[i].Key.Position;
            mNicks[i].Key.IsVisible = pos.x >= mMiddleRect.Size.Width - w - 3;
        }

        if (mArrowRect)
        {
            // The arrow's x scale runs from -1 when collapsed to 1 when expanded, flipping through
            // zero. The position shift by up to its own width keeps it in place while mirrored.
            mArrowRect.transform.localScale = new Vector3((value * 2) - 1, 1, 1);
            mArrowRect.Position = new Vector3(14 + (mArrowRect.Size.Width * (1 - value)), 18, -1);
        }
    }
    /// <summary>
    /// Fades all labels and cursors together. Cursor y slides from -78 at value 0 to -39 at value
    /// 1.
    /// </summary>
    private void SetDetailsValue(float value)
    {
        for (int i = 0; i < mTexts.Count; i++)
        {
            var c = mTexts[i].color;
            c.a = value;
            mTexts[i].color = c;
        }

        for (int i = 0; i < mCursors.Count; i++)
        {
            mCursors[i].SetAlpha(value);
            mCursors[i].transform.localPosition = new Vector3(mCursors[i].transform.localPosition.x, -39 * (2 - value), mCursors[i].transform.localPosition.z);
        }
    }

    /// <summary>
    /// Only raises the first configured expand or collapse event. The collapsed state changes only
    /// when the Collapsed property is set.
    /// </summary>
    private void OnClick(NineButton button)
    {
        if (mCollapsed)
        {
            mRaiser(mData.ExpandClick.FirstOrDefault());
        }
        else
        {
            mRaiser(mData.CollapseClick.FirstOrDefault());
        }
    }

    /// <summary>
    /// Advances both animators once per frame. Their setters push the values into SetCollapseValue
    /// and SetDetailsValue.
    /// </summary>
    void Update()
    {
        if (!mInitialized)
        {
            return;
        }

        mAnimatedCollapse.Update();
        mAnimatedDetails.Update();
    }
}
