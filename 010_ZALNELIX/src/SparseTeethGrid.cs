/*
 * Shows an integer label that eases toward a requested value on a grid line, with an optional
 * period label. Setting Number arms the animation, and each Update then moves a float toward the
 * parsed target. The float is written back through Text, formatted with a Russian culture whose
 * group separator is a plain space, until the rounded value reaches the target. Awake builds the
 * text objects from the inspector fields, so those fields must be set before it runs.
 * FixTextPositionScale and SetTextActive act on the objects Awake made.
 */
using System.Globalization;
using UnityEngine;

internal class SparseTeethGrid : MonoBehaviour
{
    private const float AnimationSpeed = 8f;
    
    private GameObject mTextObject;
    private GameObject mPeriodTextObject;
    
    public float TextSize = 0.8f;
    
    public Vector3 TextPosition = Vector3.zero;
    public TextAnchor TextAnchor = TextAnchor.MiddleCenter;
    
    public bool ShowPeriod;
    
    public GameObject LineEnd;
    
    public GameObject GridLine;
    
    public string Text
    {
        set
        {
            FlyingText.UpdateObject(mTextObject, value);
        }
    }
    
    public string PeriodText
    {
        set
        {
            FlyingText.UpdateObject(mPeriodTextObject, value);
        }
    }
    
    private float mCurrentNumber;
    private bool mAnimationEnabled;
    private CultureInfo mCulture;
    
    private string mNumber;
    public string Number
    {
        get{ return mNumber; }
        // Only stores the string; parsing happens in ChangeNumber, so an invalid value is only
        // noticed on the next Update.
        set
        {
            mNumber = value;
            mAnimationEnabled = true;
        }
    }
    
    public Color Color
    {
        set
        {
            // Reading .material gives this renderer its own material instance, so the colour
            // change does not reach other renderers sharing the asset.
            GridLine.GetComponent<Renderer>().material.color = value;
        }
    }
    
    private void Awake()
    {
        mCulture = (CultureInfo)new CultureInfo("ru-RU").Clone();
        // With this separator, 1234567 formats as "1 234 567".
        mCulture.NumberFormat.NumberGroupSeparator = " ";
        
        
        mTextObject = FlyingText.GetObject(string.Empty, TextPosition, Quaternion.Euler(0, 180, 0), TextSize, 0.02f,
            TextAnchor, null, 1.0f);
        mTextObject.SetParent(LineEnd, true);
        
        if(ShowPeriod)
        {
            mPeriodTextObject = FlyingText.GetObject(string.Empty, this.GridLine.transform.localPosition + new Vector3(0, 0, 0.3f), Quaternion.Euler(0, 180, 0), TextSize, 0.02f,
                TextAnchor.MiddleCenter, null, 1.0f);
            mPeriodTextObject.SetParent(gameObject, true);
        }
    }
    
    public void FixTextPositionScale()
    {
        var parentScale = transform.localScale;
        // Inverse of this object's scale: localScale (2, 1, 1) gives (0.5, 1, 1), and TextPosition
        // (4, 0, 0) then becomes local position (2, 0, 0).
        var scale = new Vector3(1.0f / parentScale.x, 1.0f / parentScale.y, 1.0f / parentScale.z);
        mTextObject.transform.localScale = scale;
        var position = this.TextPosition;
        position.Scale(mTextObject.transform.localScale);
        mTextObject.transform.localPosition = position;
        
        // The period object exists only when ShowPeriod is set, and only its scale is adjusted
        // here, not its position.
        if(ShowPeriod)
        {
            mPeriodTextObject.transform.localScale = scale;
        }
    }
    
    private void Update()
    {
        if(mAnimationEnabled)
        {
            ChangeNumber();
        }
    }
    
    private void ChangeNumber()
    {
        // Mathf.Lerp clamps t to 1, so a frame of 0.125 s or longer jumps straight to the target.
        // At 0.0125 s, t is 0.1, so going from 0 to 100 shows 10, then 19.
        var speed = AnimationSpeed * Time.deltaTime;

        int requestedNumber;
        if(int.TryParse(Number, out requestedNumber))
        {
            // mCurrentNumber persists between requests, so a new Number animates from the last
            // shown value, or from 0 the first time.
            mCurrentNumber = Mathf.Lerp(mCurrentNumber, requestedNumber, speed);
            var currentNumber = Mathf.RoundToInt(mCurrentNumber);
            this.Text = string.Format(mCulture, "{0:N0}", currentNumber);
            // The check uses the rounded value, so it stops within 0.5 of the target. The leftover
            // float is where the next animation starts.
            if(currentNumber == requestedNumber)
            {
                mAnimationEnabled = false;
            }
        }
        else
        {
            // A null, decimal or out-of-range string clears the label instead of animating.
            Text = string.Empty;
            mAnimationEnabled = false;
        }
    }
    
    public void SetTextActive(bool active)
    {
        // Unity's bool conversion is also false for destroyed objects. The period object stays
        // null when ShowPeriod is off.
        if (mTextObject)
        {
            mTextObject.SetActive(active);
        }
        if(mPeriodTextObject)
        {
            mPeriodTextObject.SetActive(active);
        }
    }
}
