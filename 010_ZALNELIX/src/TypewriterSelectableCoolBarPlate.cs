/*
 * Shows the selection highlight for a bar's base. Depending on mType, it shows or hides either the
 * guard and plate objects (Rectangle) or the inner and outer circles (Round), following Selected.
 * Only a real change of value refreshes them, so until the first change they keep whatever state
 * the scene gave them.
 */
using UnityEngine;

public class TypewriterSelectableCoolBarPlate : MonoBehaviour
{
    #region Editor Fields

    [SerializeField]
    private GameObject mColumnGuard;
    [SerializeField]
    private GameObject mColumnPlate;
    [SerializeField]
    private GameObject mInnerCircle;
    [SerializeField]
    private GameObject mOuterCircle;
    [SerializeField]
    private PlateType mType;

    #endregion Editor Fields

    #region Inner Enums

    public enum PlateType
    { 
        Round,
        Rectangle
    }

    #endregion Inner Enums

    #region Private Fields

    private bool mSelected;

    #endregion Private Fields

    #region Public properties

    public bool Selected
    {
        get
        {
            return mSelected;
        }
        set
        {
            // Setting the current value again does nothing, so the objects should start hidden to
            // match the initial false.
            if (mSelected != value)
            {
                mSelected = value;
                RefreshSelect();
            }
        }
    }

    #endregion Public properties

    #region Private Methods

    private void RefreshSelect()
    {
        switch (mType)
        {
            case PlateType.Rectangle:
                mColumnGuard.SetActive(Selected);
                mColumnPlate.SetActive(Selected);
                break;
            case PlateType.Round:
                mInnerCircle.SetActive(Selected);
                mOuterCircle.SetActive(Selected);
                break;
        }
    }

    #endregion Private Methods
}
