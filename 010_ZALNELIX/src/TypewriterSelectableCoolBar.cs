using evvoLin.Platform.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Color = UnityEngine.Color;

/// <summary>
/// Shows one column of up to five coloured segments with a caption and a plate, and reports clicks
/// on the column or the plate to the owner.
/// </summary>
public class TypewriterSelectableCoolBar : MonoBehaviour
{
    #region Editor Fields

    [SerializeField]
    private GameObject mColumn;
    [SerializeField]
    private TypewriterSelectableCoolBarPlate mPlate;
    [SerializeField]
    private TypewriterText mCaption;
    [SerializeField]
    private Color mCaptionSelectColour;
    [SerializeField]
    private Color mCaptionUnselectColour;
    [SerializeField]
    private float mColumnunselectMultiplyer;

    #endregion

    #region Private Fields

    /// <summary>
    /// ClearBarItems zeroes all six amount properties, but SetBarItem and RefreshColours only write
    /// indices 0 to 4.
    /// </summary>
    private static string[] ShaderColor = { "_Color0", "_Color1", "_Color2", "_Color3", "_Color4", "_Color5" };
    private static string[] ShaderValue = { "_Amount0", "_Amount1", "_Amount2", "_Amount3", "_Amount4", "_Amount5" };

    private UnUedSecectableCoolBar mData;
    private Action<TypewriterSelectableCoolBar> mClickCallback;

    private bool mSelected;

    #endregion

    #region properties

    private float ColumnMultiplyer
    {
        // Scales the colours of the segments when the bar is not selected. The caption switches
        // between its two colours instead of being scaled.
        get { return Selected ? 1f : mColumnunselectMultiplyer; }
    }

    private Color CaptionColour
    {
        get { return Selected ? mCaptionSelectColour : mCaptionUnselectColour; }
    }

    public bool Selected
    {
        get
        {
            return mSelected;
        }
        set
        {
            // Only a real change triggers a refresh. SetData writes mSelected directly and then
            // calls RefreshSelect itself, so the visuals match even when the flag is unchanged.
            if (mSelected != value)
            {
                mSelected = value;
                RefreshSelect();
            }
        }
    }

    public UnUedSecectableCoolBar Data
    {
        get { return mData; }
    }

    #endregion

    #region Inner Structs

    public class UnUedSelectableCoolBarItem
    {
        public String mColourKey;
        public Single mValue;

        public Color mColour;
    }

    public class UnUedSecectableCoolBar
    {
        public List<UnUedSelectableCoolBarItem> mItems;
        public string mKey;

        public evvoLin.Platform.Entity.Event mClickEvent;

        public string mCaption;

        public bool mSelected;
    }

    #endregion Inner Structs

    #region Public methods

    /// <summary>
    /// Registers OnClick on the column and plate colliders. Deinitialize removes both, so call the
    /// two as a pair.
    /// </summary>
    public void Initialize(Action<TypewriterSelectableCoolBar> clickCallback)
    {
        mClickCallback = clickCallback;

        InputMaster.Instance.AddPointClickEventHandler(mColumn.GetComponent<Collider>(), OnClick);
        InputMaster.Instance.AddPointClickEventHandler(mPlate.GetComponent<Collider>(), OnClick);
    }

    public void Deinitialize()
    {
        // Skips the removal when the input singleton is already gone.
        if (InputMaster.Instance != null)
        {
            InputMaster.Instance.RemovePointClickHandler(mColumn.GetComponent<Collider>());
            InputMaster.Instance.RemovePointClickHandler(mPlate.GetComponent<Collider>());
        }
    }

    public void SetData(UnUedSecectableCoolBar data, float maxValue)
    {
        ClearBarItems();
        mData = data;

        // Caps the count at five segments, so seven items give 5. Null data gives 0.
        var columnCount = mData == null ? 0 : (mData.mItems.Count > 5 ? 5 : mData.mItems.Count);

        if (columnCount > 0 && maxValue > 0)
        {
            mColumn.SetActive(true);

            if (maxValue > 0)
            {
                // The column's depth is the sum of the shown values over maxValue. For example,
                // values 2, 3 and 5 with a maxValue of 20 give a z scale of 10 / 20 = 0.5.
                var columnValue = mData.mItems.Take(columnCount).Select(bi => bi.mValue).Sum();
                mColumn.transform.localScale = new Vector3(1f, 1f, columnValue / maxValue);
            }

            for (int i = 0; i < columnCount; i++)
            {
                var item = mData.mItems[i];
                // No stripes amount is passed, so each segment's colour alpha ends up 0.
                SetBarItem(i, item.mValue, item.mColour * ColumnMultiplyer);
            }
        }
        else
        {
            // Reached when there is no data, no items or a maxValue of zero or less. The caption
            // and selection are still updated below.
            mColumn.SetActive(false);
        }

        // Null data leaves the caption empty.
        mCaption.Text = mData == null ? string.Empty : mData.mCaption.ReplaceNToNewLine();

        // Selection comes from the data. RefreshSelect always runs, so the caption, segments and
        // plate match it.
        mSelected = mData != null && mData.mSelected;
        RefreshSelect();
    }

    #endregion Public methods

    #region Private Methods

    #region Events Handling

    /// <summary>
    /// The collider and the pointer args are ignored. The owner only learns which bar was clicked.
    /// </summary>
    private void OnClick(Collider col, InputMaster.PointerClickArgs args)
    {
        if (mClickCallback != null)
            mClickCallback(this);
    }

    #endregion

    private void ClearBarItems()
    {
        foreach (var valueProperty in ShaderValue)
            mColumn.GetComponent<Renderer>().material.SetFloat(valueProperty, 0);
    }

    private void SetBarItem(int segment, float value, Color colour, float stripesPresentAmount = 0)
    {
        // Guards the five-segment limit, since the arrays have a sixth entry.
        if (segment > 4)
            return;
        mColumn.GetComponent<Renderer>().material.SetFloat(ShaderValue[segment], value);
        SetBarItemColour(segment, colour, stripesPresentAmount);
    }

    private void RefreshColours()
    {
        // Recolours the segments that SetData filled, using the same five-item cap. Amounts are
        // left untouched, so this only follows a selection change.
        var columnCount = mData == null ? 0 : (mData.mItems.Count > 5 ? 5 : mData.mItems.Count);

        if (columnCount > 0)
        {
            for (int i = 0; i < columnCount; i++)
            {
                SetBarItemColour(i, mData.mItems[i].mColour * ColumnMultiplyer);
            }
        }
    }

    private void SetBarItemColour(int segment, Color colour, float stripesPresentAmount = 0)
    {
        // Alpha is overwritten after the multiplier is applied, so the multiplier only affects the
        // RGB channels.
        colour.a = stripesPresentAmount;
        mColumn.GetComponent<Renderer>().material.SetColor(ShaderColor[segment], colour);
    }

    /// <summary>
    /// Pushes the current selection to the caption colour, the segment colours and the plate.
    /// </summary>
    private void RefreshSelect()
    {
        mCaption.TextColour = CaptionColour;
        RefreshColours();

        mPlate.Selected = Selected;
    }

    #endregion Private Methods
}
