/*
 * A toggle button that shows either a colour swatch or a sum icon; IsSum activates exactly one of
 * the two. ComponentColor reads and writes the colour of the swatch renderer's second material.
 * Initilize stores the key before running the base initialisation.
 */
using UnityEngine;

public class TrendPlacerColorToggleButton : TrendPlacerToggleButtonBase
{
    [SerializeField]
    private GameObject mColorButton;
    [SerializeField]
    private GameObject mSumButton;

    private bool mIsSum;

    public bool IsSum
    {
        get
        {
            return mIsSum;
        }
        set
        {
            mIsSum = value;
            mColorButton.SetActive(!mIsSum);
            mSumButton.SetActive(mIsSum);
        }
    }

    public Color ComponentColor
    {
        get
        {
            return mColorButton.GetComponent<MeshRenderer>().materials[1].color;
        }
        set
        {
            mColorButton.GetComponent<MeshRenderer>().materials[1].color = value;
        }
    }

    public string Key
    {
        get;

        private set;
    }

    public void Initilize(string key)
    {
        Key = key;
        base.Initilize();
    }
}
