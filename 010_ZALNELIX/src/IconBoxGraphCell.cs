/*
 * Builds and maintains one square cell of a horizontally scrolling graph strip: a title, a rising
 * row of icons, a bottom line, a background that changes with selection, and an open/close button.
 * The owning control sets Size, the two shared separators, the crop collider and MyParent, and
 * then assigns IconBoxGraphPoint, which creates most of the visuals. Selected and DetailsAvailable
 * may only be set after that, because they touch the background and the button. Every frame,
 * Update compares the background collider with the crop collider and either shows and crops all
 * parts or hides them, reporting the result to both separators.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using evvoLin.Platform.Entity;
using Assets.Platform.Scripts.Core;
using UnityEngine;
using Object = UnityEngine.Object;
using Color = UnityEngine.Color;

internal class IconBoxGraphCell : MonoBehaviour
{
    #region Fields

    private NineRect mText;
    
    private NineRect mBottomLine;

    private NineRect mBackground;
    
    private List<NineRect> mImages = new List<NineRect>();

    private NineButton mOpenCloseButton;
    
    private IconBoxGraphPoint mIconBoxGraphPoint;

    private IconBoxGraphSeparator mLeftSeparator;
    
    private IconBoxGraphSeparator mRightSeparator;

    private bool mSelected;

    private bool mDetailsAvailable;

    public IconBoxGraphControlScript MyParent;

    #endregion Fields

    #region Properties

    /// <summary>
    /// Square icon edge of 30% of the cell width, so a cell width of 2 gives 0.6 by 0.6; depth
    /// follows the cell.
    /// </summary>
    private Vector3 ImageSize
    {
        get {return new Vector3(Size.x * 0.3f, Size.x * 0.3f, Size.z); }
    }

    public Vector3 Size { get; set; }

    public IconBoxGraphSeparator LeftSeparator
    {
        get { return mLeftSeparator; }
        set { mLeftSeparator = value; }
    }

    public IconBoxGraphSeparator RightSeparator
    {
        get { return mRightSeparator; }
        set { mRightSeparator = value; }
    }

    public IconBoxGraphPoint IconBoxGraphPoint
    {
        get
        {
            return mIconBoxGraphPoint;
        }
        // Requires Size, both separators and MyParent to be set beforehand. The background and
        // button are created only when missing, so a later assignment reuses them before Selected
        // is applied.
        set
        {
            mIconBoxGraphPoint = value;
            CreateIcons(value.IconBox.IconBoxItem);
            LeftSeparator.Highlighted = value.Selected;
            RightSeparator.Highlighted = value.Selected;
            CreateText(value.Title);

            if (!mBackground)
            {
                CreateBackground();
            }
            if (!mOpenCloseButton)
            {
                CreateOpenCloseButton();
            }

            Selected = value.Selected;
        }
    }

    public bool Selected
    {
        get
        {
            return mSelected;
        }
        // The button appears only for a selected cell that also allows details; DetailsAvailable
        // applies the same rule from its side.
        set
        {
            mSelected = value;
            LeftSeparator.Highlighted = value;
            RightSeparator.Highlighted = value;
            mBackground.Skin = Skinner.GetSkin(value ? "ZALNELIX_Balance_SelectedGraphCell" : "ZALNELIX_brick_invisible");
            mOpenCloseButton.IsVisible = mSelected && mDetailsAvailable;
        }
    }

    public bool DetailsAvailable
    {
        get
        {
            return mDetailsAvailable;
        }
        set
        {
            mDetailsAvailable = value;
            mOpenCloseButton.IsVisible = mSelected && mDetailsAvailable;
        }
    }

    #region CropCollider

    public BoxCollider CropCollider { get; set; }
    
    #endregion CropCollider

    #endregion Properties

    /// <summary>
    /// An open legend shows the down arrow and lets the button take mouse input; a closed one shows
    /// the up arrow and ignores the mouse, which is the state the button is created in.
    /// </summary>
    public void UpdateCloseButton(bool legendIsOpened)
    {
        mOpenCloseButton.Skin = Skinner.GetSkin(legendIsOpened ? "ZALNELIX_pixel_arrow_down" : "ZALNELIX_pixel_arrow_up");
        mOpenCloseButton.IsNeedMouse = legendIsOpened;
    }

    #region Privates

    private void CreateBackground()
    {
        mBackground = NineUI.CreateRect(new IntSize(Size), Skinner.GetSkin("ZALNELIX_brick_invisible"), gameObject);
        mBackground.transform.localPosition = new Vector3(0, 0, 0.01f);
    }

    /// <summary>
    /// The button is built at 100 rect units per cell unit and then scaled down, placed 37.5% of
    /// the width to the right of the origin and offset in depth. Clicks go to the parent's legend
    /// handler, so MyParent must be set first.
    /// </summary>
    private void CreateOpenCloseButton()
    {
        mOpenCloseButton = NineUI.CreateButton(new IntSize(Size * 100), Skinner.GetSkin("ZALNELIX_pixel_arrow_up"), gameObject);
        mOpenCloseButton.IsNeedMouse = false;
        mOpenCloseButton.transform.localPosition = new Vector3(Size.x * 0.375f, 0, -0.2f);
        mOpenCloseButton.transform.localScale = new Vector3(0.002f, 0.0012f, 1);
        mOpenCloseButton.Click += MyParent.OnHideLegendClick;
    }

    /// <summary>
    /// The bottom line sits 90% of the cell height below the top edge and is 4% of the height
    /// thick.
    /// </summary>
    private void Start()
    {
        var bottomLinePosition = new Vector3(0, -Size.y * 0.9f, 0);
        var bottomLineSize = new Vector3(Size.x, Size.y * 0.04f, Size.z);

        mBottomLine = NineUI.CreateImage(new IntSize(bottomLineSize * 100),
            "ZALNELIX_Balance_BottomLine", bottomLinePosition, false,
            gameObject);

        mBottomLine.AlignToBounds(new Bounds(bottomLinePosition + bottomLineSize * 0.5f, bottomLineSize), true, AlignType.Center,
            AlignType.Bottom, AlignType.Center);

        if (!mBackground)
        {
            CreateBackground();
        }

        // Called once here so the crop and visibility state is applied immediately rather than
        // waiting for the next Update.
        Update();
    }

    private void CreateIcons(List<IconBoxItem> iconBoxItems)
    {
        // The start x centres the stair of icons. With n icons each stepping 0.9 of an icon width
        // w, they span (n-1)*0.9w + w and begin half that span left of the centre. With a cell
        // width of 2 (w = 0.6) and two icons, the first starts at 1 - 0.6*0.95 = 0.43 and the
        // second ends at 1.57, centred on 1.
        var iconsCount = iconBoxItems.Count();

        var imagePosition = new Vector3(Size.x * 0.5f - ImageSize.x * (iconsCount * 0.45f + 0.05f), -Size.y * 0.85f, 0);
        iconBoxItems.ForEach(iconBoxItem =>
        {
            var imageNineRectSize = new IntSize(ImageSize * 100);

            var image = NineUI.CreateImage(imageNineRectSize, ConvertToSkinName(iconBoxItem.Image), imagePosition, false, gameObject);
            // Label text scales with the icon at 15% of its height in rect units.
            image.TextSize = imageNineRectSize.Height * 0.15f;
            image.TextHorizontalAlignment = HorizontalAlignment.Center;
            image.TextVerticalAlignment = VerticalAlignment.Center;
            image.Text = iconBoxItem.Text;
            image.AlignToBounds(new Bounds(imagePosition + ImageSize * 0.5f, ImageSize), true, AlignType.Center, AlignType.Bottom, AlignType.Center);
            mImages.Add(image);

            // Each next icon moves right by 0.9 and up by 0.8 of an icon width, so neighbours
            // overlap slightly and form a rising diagonal.
            imagePosition += new Vector3(ImageSize.x * 0.9f, ImageSize.x * 0.8f, 0);
        });
    }

    private void CreateText(string title)
    {
        mText = NineUI.CreateText(new IntSize((int)Size.x, (int)Size.y), title, Vector3.zero,  
            HorizontalAlignment.Left, VerticalAlignment.Top, Color.white, 10, gameObject);

        mText.Start();

        // The title is fitted to its content, then aligned to a band 90% of the cell wide whose
        // centre lies 95% of the cell height below the top.
        mText.SetSizeByContent(true, true);

        mText.AlignToBounds(new Bounds(new Vector3(Size.x * 0.5f, -Size.y * 0.95f, 0), new Vector3(Size.x * 0.9f, Size.y * 0.1f, 1)),
            true, AlignType.Bottom, AlignType.Bottom, AlignType.Bottom);
    }

    /// <summary>
    /// Icon names map to skins through a fixed prefix; a name with no matching skin falls back to
    /// one fixed skin, so an unknown icon still renders.
    /// </summary>
    private string ConvertToSkinName(string image)
    {

        var skinName = string.Format("ZALNELIX_{0}", image);
        if (Skinner.GetSkin(skinName) == null)
        {
            skinName = "ZALNELIX_Balans_GREEN_00";
        }
        return skinName;
    }

    /// <summary>
    /// The collider is enabled before its bounds are read because a disabled collider reports empty
    /// bounds. It is disabled again only while the cell lies fully outside the crop area, which
    /// also keeps hidden cells out of click raycasts.
    /// </summary>
    private void Update()
    {
        var collider = mBackground.GetComponent<BoxCollider>();
        collider.enabled = true;
        var cropColliderBounds = CropCollider.bounds;
        var componentBounds = collider.bounds;
        
        if (cropColliderBounds.Intersects(componentBounds))
        {
            // Each separator learns only about this side; it stays visible while either of its
            // neighbouring cells is in view.
            mLeftSeparator.RightCellEnabled = true;
            mRightSeparator.LeftCellEnabled = true;

            mBackground.IsVisible = true;
            mBottomLine.gameObject.SetActive(true);
            mOpenCloseButton.gameObject.SetActive(true);
            mText.gameObject.SetActive(true);
            mImages.ForEach(image => image.gameObject.SetActive(true));

            var cropBounds = CropCollider.bounds;

            // Visible parts are clipped to the crop rectangle, so a cell that is only partly
            // scrolled in shows just its inside portion.
            IconBoxGraphControlScript.SetNineRectBounds(mBottomLine, cropBounds);
            IconBoxGraphControlScript.SetNineRectBounds(mBackground, cropBounds);
            IconBoxGraphControlScript.SetNineRectBounds(mOpenCloseButton, cropBounds);
            IconBoxGraphControlScript.SetNineRectBounds(mText, cropBounds);
            mImages.ForEach(image => IconBoxGraphControlScript.SetNineRectBounds(image, cropBounds));
        }
        else
        {
            mLeftSeparator.RightCellEnabled = false;
            mRightSeparator.LeftCellEnabled = false;

            mBackground.IsVisible = false;
            collider.enabled = false;
            mBottomLine.gameObject.SetActive(false);
            mOpenCloseButton.gameObject.SetActive(false);
            mText.gameObject.SetActive(false);
            mImages.ForEach(image => image.gameObject.SetActive(false));
        }
    }

    #endregion Privates
}
