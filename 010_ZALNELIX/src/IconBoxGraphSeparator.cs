/*
 * Draws one vertical divider line with a point marker between two cells, using normal or
 * highlighted skins. The control sets Size and CropCollider before Start creates the two images.
 * Neighbouring cells set LeftCellEnabled and RightCellEnabled from their own visibility, and
 * Update reads these flags each frame to either show and crop the divider or hide it.
 */
using Assets.Platform.Scripts.Core;
using UnityEngine;

internal class IconBoxGraphSeparator : MonoBehaviour
{
    #region Fields

    private NineRect mPoint;

    private NineRect mLine;

    private bool mHighlighted;
    
    /// <summary>
    /// Rect sizes are given at 100 units per world unit.
    /// </summary>
    private float mNineRectScale = 100;

    private string pointSkin = "ZALNELIX_Balance_Point";
    
    private string pointHighlightedSkin = "ZALNELIX_Balance_Point_Highlighted";
    
    private string lineSkin = "ZALNELIX_Balance_Line";
    
    private string lineHighlightedSkin = "ZALNELIX_Balance_Line_Highlighted";
    #endregion Fields

    #region Properties

    public Vector3 Size { private get; set; }

    public bool Highlighted
    {
        get { return mHighlighted; }
        // Before Start the images do not exist yet, so only the flag is stored, and Start then
        // picks the matching skins.
        set
        {
            mHighlighted = value;
            if (mPoint)
            {
                mPoint.Skin = Skinner.GetSkin(mHighlighted ? pointHighlightedSkin : pointSkin);
            }
            if (mLine)
            {
                mLine.Skin = Skinner.GetSkin(mHighlighted ? lineHighlightedSkin : lineSkin);
            }
        }
    }

    #region CropCollider

    public BoxCollider CropCollider { get; set; }

    #endregion CropCollider

    #endregion Properties

    #region CropLeftRight

    public bool LeftCellEnabled { get; set; }

    public bool RightCellEnabled { get; set; }
    #endregion CropLeftRight

    #region Privates

    private void Start()
    {
        var pointSize = new Vector3(Size.x, Size.x, Size.z);
        var lineSize = new Vector3(Size.x, Size.y, Size.z);

        var pointSizeNineRect = new IntSize(pointSize * mNineRectScale);
        var lineSizeNineRect = new IntSize(lineSize * mNineRectScale);

        // The point is a square as wide as the separator, raised 1.2 point heights above the
        // bottom of the line. For example, a line height of 2 and a width of 0.4 place it at y -2
        // + 0.48 = -1.52.
        var pointPosition = new Vector3(0, -lineSize.y + pointSize.y * 1.2f, 0);
        var linePosition = Vector3.zero;

        mPoint = NineUI.CreateImage(pointSizeNineRect, mHighlighted ? pointHighlightedSkin : pointSkin, pointPosition, false, gameObject);
        mLine = NineUI.CreateImage(lineSizeNineRect, mHighlighted ? lineHighlightedSkin : lineSkin, linePosition, false, gameObject);
        mPoint.AlignToBounds(new Bounds(pointPosition - pointSize * 0.5f, pointSize * 2), true,
            AlignType.Center, AlignType.Bottom, AlignType.Center);

        mLine.AlignToBounds(new Bounds(linePosition - lineSize * 0.5f, lineSize), true, 
            AlignType.Center, AlignType.Bottom, AlignType.Center);

        // The point is offset slightly in depth from the line so the two images do not share a
        // depth.
        mPoint.gameObject.transform.localPosition += new Vector3(0, 0, -0.05f);

        Update();
    }

    private void Update()
    {
        // Shown while either neighbouring cell is in view, and cropped to the same area as the
        // cells.
        if (LeftCellEnabled || RightCellEnabled)
        {
            mPoint.gameObject.SetActive(true);
            mLine.gameObject.SetActive(true);

            var cropBounds = CropCollider.bounds;

            IconBoxGraphControlScript.SetNineRectBounds(mPoint, cropBounds);
            IconBoxGraphControlScript.SetNineRectBounds(mLine, cropBounds);
        }
        else
        {
            mPoint.gameObject.SetActive(false);
            mLine.gameObject.SetActive(false);
        }
    }

    #endregion Privates
}
