/*
 * A text label with two colour states; setting State recolours the inherited text only when the
 * state changes. The default state is Normal, so assigning Normal first does nothing, and the text
 * keeps the white set in the base class's Awake.
 */
using UnityEngine;

public class DartsFigure : DartsOuterText
{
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
                        TextColour = mNormalColor;
                        break;
                    case States.Glow:
                        TextColour = mGlowColor;
                        break;
                }
            }
        }
    }

    #endregion

    #region private fields

    private States mState;

    private Color mNormalColor = Color.white;
    private Color mGlowColor = new Color(0.2f, 0.8f, 0.8f);

    #endregion

    #region public enums

    public enum States
    {
        Normal, Glow
    }

    #endregion
}
