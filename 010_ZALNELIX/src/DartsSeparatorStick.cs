/*
 * Switches between two child objects for a Normal and a Glow look, only when the state changes.
 * The field starts as Normal, so assigning Normal first leaves the children as they are in the
 * scene.
 */
using UnityEngine;

public class DartsSeparatorStick : MonoBehaviour
{
    #region public editor fields

    public GameObject NormalStick;
    public GameObject GlowStick;

    #endregion

    #region public properties

    public States State
    {
        get
        {
            return mState;
        }
        set
        {
            if (mState != value)
            {
                mState = value;
                switch (mState)
                {
                    case States.Normal:
                        NormalStick.SetActive(true);
                        GlowStick.SetActive(false);
                        break;
                    case States.Glow:
                        NormalStick.SetActive(false);
                        GlowStick.SetActive(true);
                        break;
                }
            }
        }
    }

    #endregion

    #region private fields

    States mState;

    #endregion

    #region public enums

    public enum States
    {
        Normal, Glow
    }

    #endregion
}
