/*
 * Builds a list-row button with an optional icon and a stacked horizontal bar of colour segments.
 * OnSetupView destroys any previous node and recreates the button, the icon and one indicator per
 * colour. It then derives selected and unselected geometry from the 410×54 design size and applies
 * the one matching the element's selection. CheckValues turns the Bar values into a crop rectangle
 * per colour in mColorsCropRect. CropBars applies those rectangles, intersecting them with the
 * view's crop bounds when there are any, and ApplyCrop reruns it whenever the crop changes.
 */
using System.Collections.Generic;
using System.Linq;
using evvoLin.Platform;
using evvoLin.Platform.Entity;
using UnityEngine;
using Color = evvoLin.Platform.Entity.Color;


public class BarButtonControlScript : ControlElementView<BarButtonControl>
{
    private const string gray = "gray";
    private const float selectedXOffset = 20f;
    private const float selectedYOffset = 3f;
	private const float vGray = 0;
    /// <summary>
    /// One indicator per colour in mColorsList, each a child of mNode, so destroying mNode removes
    /// them too.
    /// </summary>
    private readonly Dictionary<Color, NineRect> mColors = new Dictionary<Color, NineRect>();
    /// <summary>
    /// Crop rectangle per visible colour, filled by CheckValues; colours missing here get no crop.
    /// </summary>
    private readonly Dictionary<Color, IntRect?> mColorsCropRect = new Dictionary<Color, IntRect?>();
    private static readonly Vector3 optimalSize = new Vector3(410f, 54f, 1f);

    /// <summary>
    /// Left-to-right segment order, reversed in place when the element asks. GREY has no Bar value
    /// and only shows as the full gray fallback.
    /// </summary>
    private List<Color> mColorsList = new List<Color>
    {
        Color.GREEN,
        Color.YELLOW,
        Color.ORANGE,
        Color.RED,
        Color.BLUE,
        Color.PINK,
        Color.BROWN,
        Color.GREY
    };
    private GameObject mNode;
    private NineButton mButton;

    private Vector3 posSelected;
    private IntSize sizeSelected;
    private Vector3 posUnselected;
    private IntSize sizeUnselected;
    private Vector3 posIcoSelected;
    private Vector3 posIcoUnselected;
    private Vector3 posRectSelected;
    private IntSize sizeRectSelected;
    private Vector3 posRectUnselected;
    private IntSize sizeRectUnselected;
    private NineRect mPeopleIco;
    private Vector3 mBarPosition;
    private IntSize mBarSize;


    private bool isSelected;
    private bool mColorsReversed;

    public override Vector3 MinimumSize
    {
        get { return optimalSize; }
    }

    protected override void OnSetupView(BarButtonControl bindingElement)
    {
        // Re-setup tears down the old button, icon and indicators and empties both maps, because
        // CreateColors and CheckValues fill them with Add, which throws on a duplicate key.
        if (mNode != null)
        {
            Object.Destroy(mNode);
            mColors.Clear();
            mColorsCropRect.Clear();
        }
        var size = ActualSize;
        // E.g. an 820×108 view gives scale (2, 2), an unselected bar of 276×50 at x = 820 − 312 =
        // 508 and y = (108 − 50) / 2 = 29.
        var scale = new Vector2(size.x / optimalSize.x, size.y / optimalSize.y);
        CreateView();
        CreateColors();
        // mColorsReversed tracks the list's current orientation, so repeated setups flip it only
        // when the requested direction changes.
        if (Element.ColorReverse != mColorsReversed)
        {
            mColorsList.Reverse();
            mColorsReversed = Element.ColorReverse;
        }
        sizeUnselected = new IntSize(Mathf.RoundToInt(size.x), Mathf.RoundToInt(size.y));
        sizeSelected = new IntSize(sizeUnselected.Width + (Mathf.RoundToInt(selectedXOffset)), sizeUnselected.Height + (Mathf.RoundToInt(selectedYOffset*2)));

        sizeRectUnselected = new IntSize(Mathf.RoundToInt(138f * scale.x), Mathf.RoundToInt(25f * scale.y));
        sizeRectSelected = new IntSize(Mathf.RoundToInt(154f * scale.x), Mathf.RoundToInt(27f * scale.y));
        posRectUnselected = new Vector3(sizeUnselected.Width - 156f * scale.x, ((sizeUnselected.Height - 25f * scale.y) * 0.5f), -0.5f);
        posRectSelected = new Vector3(sizeSelected.Width - 164f * scale.x, ((sizeSelected.Height - 27f * scale.y) * 0.5f), -0.5f);


        if (mPeopleIco != null)
        {
            // The icon is square, sized from the vertical scale, and sits 15 × scale.x left of the
            // bar, centred in the current button height.
            mPeopleIco.Size = new IntSize(Mathf.RoundToInt(25f * scale.y), Mathf.RoundToInt(25f * scale.y));
            posIcoUnselected = new Vector3(posRectUnselected.x - (15f * scale.x) - mPeopleIco.Size.Width, (sizeUnselected.Height - mPeopleIco.Size.Height) * 0.5f, -1);
            posIcoSelected = new Vector3(posRectSelected.x - (15f * scale.x) - mPeopleIco.Size.Width, (sizeSelected.Height - mPeopleIco.Size.Height) * 0.5f, -1);
        }

        // Selection picks the skin, text size, button and icon placement, and the bar geometry
        // that CheckValues will use.
        isSelected = Element.Selected;
        if (isSelected)
        {
            mButton.Skin = Skinner.GetSkin("ZALNELIX_listpost_select");
            mButton.Position = posSelected;
            mButton.Size = sizeSelected;
            mButton.TextSize = 11f;
            if (mPeopleIco != null)
            {
                mPeopleIco.Position = posIcoSelected;
				
            }
            mBarPosition = posRectSelected;
            mBarSize = sizeRectSelected;
        }
        else
        {
            mButton.Skin = Skinner.GetSkin("ZALNELIX_listpost");
            mButton.Position = posUnselected;
            mButton.Size = sizeUnselected;
            mButton.TextSize = 10f;
            if (mPeopleIco != null)
            {
                mPeopleIco.Position = posIcoUnselected;
            }
            mBarPosition = posRectUnselected;
            mBarSize = sizeRectUnselected;
        }
        CheckValues(Element.Bar, Element.BarDisabled);
    }

    private string GetSkin(Color color)
    {
        return color == Color.BROWN ? "ZALNELIX_listpost_indicator_brown" : "ZALNELIX_listpost_indicator_" + System.Enum.GetName(typeof(Color), color).ToLower();
    }

    private void CreateColors()
    {
        foreach (var color in mColorsList)
        {
            // Indicators start at the 138×25 design size; CheckValues repositions and resizes the
            // visible ones.
            var r = NineUI.CreateButton(new IntSize(138, 25), GetSkin(color), mNode);
            r.IsNeedMouse = false;
            mColors.Add(color, r);
        }
    }

    protected override void ApplyCrop(Bounds? bounds)
    {
        // Bar crops are reapplied through CropBars, which reads CropBounds rather than this
        // argument.
        mButton.CropRect = ExtensionHelpers.BoundsToRect(mButton.gameObject, bounds);
        if (mPeopleIco != null)
        {
            mPeopleIco.CropRect = ExtensionHelpers.BoundsToRect(mPeopleIco.gameObject, bounds);
        }
        CropBars();
    }

    private void CreateView()
    {
        var btn = NineUI.CreateButton(new IntSize(Mathf.RoundToInt(ActualSize.x), Mathf.RoundToInt(ActualSize.y)), "ZALNELIX_listpost", gameObject);
        btn.TextVerticalAlignment = VerticalAlignment.Center;
        btn.UseStrictClicking = true;
        btn.Click += OnClick;
        btn.Text = Element.Caption;
        mButton = btn;
        mNode = btn.gameObject;
        posUnselected = new Vector3(0, -ActualSize.y, 0);
        // The selected position shifts by the same offsets used to enlarge the button, scaled by
        // the node's local scale, and moves 2 units along -z.
        posSelected = posUnselected - new Vector3(mNode.transform.localScale.x * selectedXOffset, mNode.transform.localScale.y * selectedYOffset, 2f);
        if (!string.IsNullOrEmpty(Element.Icon))
        {
            mPeopleIco = NineUI.CreateRect(new IntSize(25, 25), Element.Icon, mNode);
            mPeopleIco.IsNeedMouse = false;
        }
        else
        {
            mPeopleIco = null;
        }
    }

    private void OnClick(NineButton btn)
    {
        // Clicks on the row that is already selected are ignored.
        if (!isSelected && Element.Event != null)
        {
            Raise(Element.Event);
        }
    }

    private void CheckValues(Bar bar, bool hideBar = false)
    {
        // Every segment is hidden first, so with hideBar nothing is drawn, and only colours
        // reached below become visible.
        mColors.ForEach(item =>
        {
            item.Value.IsVisible = false;
        });
        if (!hideBar)
        {
            if (bar == null)
            {
                MakeFullGrayRect();
            }
            else
            {
                var values = new Dictionary<Color, float>();
                values.Add(Color.GREEN, bar.Green);
                values.Add(Color.YELLOW, bar.Yellow);
                values.Add(Color.ORANGE, bar.Orange);
                values.Add(Color.RED, bar.Red);
                values.Add(Color.BROWN, bar.Vinous);
                values.Add(Color.BLUE, bar.Blue);
                values.Add(Color.PINK, bar.Pink);
                // A total of zero or less falls back to the full gray bar.
                double full = values.Values.Sum();
                if (full > 0)
                {
                    var shiftX = 0;
                    // Walks colours in mColorsList order, so reversing the list flips the bar, and
                    // skips GREY and non-positive amounts.
                    foreach (var value in from color in mColorsList
                                          where values.Keys.Contains(color)
                                          let amount = values[color]
                                          where amount > 0
                                          select new { Colour = color, Amount = amount })
                    {
                        mColors[value.Colour].IsVisible = true;
                        // Each segment sprite covers the whole bar; only its crop rectangle
                        // exposes its slice.
                        mColors[value.Colour].Position = mBarPosition;
                        mColors[value.Colour].Size = mBarSize;
                        // Width is the remaining width times this share of the remaining total,
                        // with a 1-pixel gap after each segment, so the last segment fills what is
                        // left. E.g. width 100 with green 1 and red 1 gives green 100·1/2 = 50,
                        // then shiftX 51, then red (100 − 51)·1/1 = 49.
                        var w = (int)(((mBarSize.Width - shiftX) * value.Amount) / full);
                        if (w < 0)
                        {
                            w = 0;
                        }
                        mColorsCropRect.Add(value.Colour, new IntRect(shiftX, 0, w, mBarSize.Height));
                        full -= value.Amount;
                        shiftX += w + 1;
                    }
                }
                else
                {
                    MakeFullGrayRect();
                }
            }
        }
        CropBars();
    }

    private void MakeFullGrayRect()
    {
        mColors[Color.GREY].IsVisible = true;
        mColors[Color.GREY].Position = mBarPosition;
        mColors[Color.GREY].Size = mBarSize;
        mColorsCropRect.Add(Color.GREY, new IntRect(0, 0, mBarSize.Width, mBarSize.Height));
    }

    private void CropBars()
    {
        // With the bar disabled every segment stays hidden, so their crops are left untouched.
        if (Element.BarDisabled)
        {
            return;
        }
        if (!CropBounds.HasValue)
        {
            mColors.ForEach(item =>
            {
                item.Value.CropRect = mColorsCropRect.Keys.Contains(item.Key) ? mColorsCropRect[item.Key] : null;
            });
        }
        else
        {
            foreach (var keyValue in mColors)
            {
                if (mColorsCropRect.Keys.Contains(keyValue.Key))
                {
                    // Under a view crop, each stored rectangle is intersected with the bounds
                    // converted into that sprite's local rectangle.
                    keyValue.Value.CropRect = mColorsCropRect[keyValue.Key].Value.Intersect(
                        ExtensionHelpers.BoundsToRect(keyValue.Value.gameObject, CropBounds.Value).Value);
                }
                else
                {
                    keyValue.Value.CropRect = null;
                }
            }
        }
    }
}
