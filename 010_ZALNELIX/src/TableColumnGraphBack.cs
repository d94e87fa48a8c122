/*
 * Drives the back face of a table/column graph. It exposes the scrollable area as a rectangle
 * defined by two marker objects, and rebuilds its header when given data. SetData replaces the 3D
 * header text with element.BackSideTitle under mHeaderTextRoot. When the element is rotatable, it
 * shows the table-mode button and registers a click handler on it that calls control.RaiseList
 * with element.ShowFrontClick; otherwise the button is hidden.
 */
using evvoLin.Platform.Entity;
using UnityEngine;
using TextAlignment = UnityEngine.TextAlignment;
using TextAnchor = UnityEngine.TextAnchor;
using Color = UnityEngine.Color;

public class TableColumnGraphBack : MonoBehaviour
{
    [SerializeField]
    private GameObject mHeader;

    [SerializeField]
    private GameObject mTableModeButton;

    [SerializeField]
    private GameObject mGraphCorner;

    [SerializeField]
    private GameObject mGraphUpRight;

    [SerializeField]
    private GameObject mHeaderTextRoot;

    /// <summary>
    /// One fixed style for every header: centred, white, size 0.6, extruded by 0.05.
    /// </summary>
    private readonly TextOptions3D mHeaderTextOptions = new TextOptions3D
                                                        {
                                                            Alignment = TextAlignment.Center,
                                                            Anchor = TextAnchor.MiddleCenter,
                                                            Color = Color.white,
                                                            Size = 0.6f,
                                                            ExtrudeDepth = 0.05f,
                                                            LineSpacing = 1f
                                                        };

    private GameObject mHeaderText;

    /// <summary>
    /// Левый нижний угол поля прокрутки
    /// </summary>
    public Vector3 ScrollPosition
    {
        get { return mGraphCorner.transform.localPosition; }
    }

    /// <summary>
    /// Размер прокручиваемой области
    /// </summary>
    public Vector3 ScrollSize
    {
        // Taking absolute values makes the result independent of which marker is to the left or
        // above. Corner (1,2,0) and top-right (−3,5,0) give (4,3,0).
        get
        {
            Vector3 v3 = mGraphUpRight.transform.localPosition - mGraphCorner.transform.localPosition;
            return new Vector3(Mathf.Abs(v3.x), Mathf.Abs(v3.y), Mathf.Abs(v3.z));
        }
    }

    public void SetData(TableColumnGraphControl element, TableColumnGraphControlScript control)
    {
        // The previous header object is destroyed first, so repeated SetData calls leave a single
        // header.
        Destroy(mHeaderText);
        mHeaderText = TextFactory.GetText(element.BackSideTitle,
                                          Vector3.zero,
                                          Quaternion.identity,
                                          mHeaderTextOptions,
                                          false);
        mHeaderText.SetParent(mHeaderTextRoot, true);

        if (element.IsRotatable)
        {
            mTableModeButton.SetActive(true);
            // The lambda captures element and control, so a later click raises the list with the
            // values from this call.
            InputMaster.Instance.AddPointClickEventHandler(mTableModeButton.GetComponent<Collider>(),
                (col, args) => control.RaiseList(element.ShowFrontClick));
        }
        else
        {
            mTableModeButton.SetActive(false);
        }
    }
}
