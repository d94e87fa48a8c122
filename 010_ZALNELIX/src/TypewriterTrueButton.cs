/*
 * Makes a 3D button that reacts to the pointer. On pointer down it is squashed along local z, on
 * pointer up its rest scale comes back, and a click invokes the stored action. Initialize
 * registers all three handlers and records the rest scale. Deinitialize removes the handlers when
 * InputMaster still exists.
 */
using System;
using UnityEngine;

public class TypewriterTrueButton : MonoBehaviour
{
    #region SerializeField

    [SerializeField]
    private Collider mCollider;
    [SerializeField]
    private float mPressedZScale;
    #endregion

    #region Private Fields

    private Action mClick;
    private Vector3 mOriginScale;
    private Vector3 mPressedScale;
    #endregion Private Fields

    #region Private Methods

    #region Events Handling

    private void OnClick(Collider col, InputMaster.PointerClickArgs args)
    {
        mClick();
    }

    private void OnPointerDown(Collider col, InputMaster.PointerDownArgs args)
    {
        gameObject.transform.localScale = mPressedScale;
    }

    private void OnPointerUp(Collider col, InputMaster.PointerUpArgs args)
    {
        gameObject.transform.localScale = mOriginScale;
    }
    #endregion Events Handling
    #endregion Private Methods

    #region Public Methods

    public void Initialize(Action click)
    {
        InputMaster.Instance.AddPointClickEventHandler(mCollider, OnClick);
        InputMaster.Instance.AddPointDownEventHandler(mCollider, OnPointerDown);
        InputMaster.Instance.AddPointUpEventHandler(mCollider, OnPointerUp);

        mClick = click;

        // The rest scale is taken at Initialize, so Initialize should run while the button is not
        // pressed.
        mOriginScale = gameObject.transform.localScale;
        mPressedScale = mOriginScale;
        // Example: rest scale (1, 1, 2) with mPressedZScale 0.5 gives a pressed scale of (1, 1,
        // 1).
        mPressedScale.Scale(new Vector3(1f, 1f, mPressedZScale));
    }

    public void Deinitialize()
    {
        if (InputMaster.Instance != null)
        {
            InputMaster.Instance.RemovePointClickHandler(mCollider);
            InputMaster.Instance.RemovePointDownHandler(mCollider);
            InputMaster.Instance.RemovePointUpHandler(mCollider);
        }
    }

    #endregion Public Methods
}
