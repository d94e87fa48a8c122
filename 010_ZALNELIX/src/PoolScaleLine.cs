/*
 * One tick of a pool scale: a big or small line plus a label, whose position, scales and numeric
 * value animate toward targets each frame. LineType and Visible together decide, through
 * UpdateVisibility, which parts grow to full size and which shrink to zero. CreateText must run
 * before the label is used, because mTextObject is null until then.
 */
using Assets.Platform.Scripts.Animation;

using UnityEngine;

public class PoolScaleLine : MonoBehaviour
{
    public AnimatedVector3 Position;

    public GameObject BigLine;
    public GameObject SmallLine;

    private AnimatedVector3 mBigLineScale;
    private AnimatedVector3 mSmallLineScale;

    private AnimatedVector3 mTextScale;
    private AnimatedFloat mTextValue;
    private float mTextFloat;

    private LineType mLineType;
    private GameObject mTextObject;
    private bool mVisible = true;

    public string Text
    {
        set
        {
            float parsedValue;
            // Numeric text is animated. Changing from 10 to 20 makes the label count through the
            // rounded values in between.
            if (float.TryParse(value, System.Globalization.NumberStyles.Float,
                System.Globalization.CultureInfo.InvariantCulture, out parsedValue))
            {
                mTextValue.TargetValue = parsedValue;
            }
            else
            {
                // Any other text is written directly. The number animation is finished first, so
                // its last write lands before this text and does not overwrite it.
                mTextValue.FinishAnimation();
                FlyingText.UpdateObject(mTextObject, value);
            }
        }
    }

    public LineType LineType
    {
        get { return mLineType; }
        set { mLineType = value; UpdateVisibility(); }
    }



    public bool Visible
    {
        get { return mVisible; }
        set { mVisible = value; UpdateVisibility(); }
    }

    public Vector3 TextPosition { get; set; }
    public Quaternion TextRotation { get; set; }
    public TextAnchor TextAnchor { get; set; }

    public void CreateText()
    {
        mTextObject = FlyingText.GetObject(string.Empty, TextPosition, TextRotation, 0.01f, 0.001f, TextAnchor, null, 1f);
        mTextObject.SetParent(gameObject, true);
    }

    void Awake()
    {
        Position = new AnimatedVector3(() => transform.position, v3 =>
        {
            // After the world position is applied, local y is forced to 0 so every tick stays on
            // its parent's plane.
            transform.position = v3; transform.localPosition = new Vector3(transform.localPosition.x, 0, transform.localPosition.z);
        });

        mBigLineScale = new AnimatedVector3(() => BigLine.transform.localScale, v3 => { BigLine.transform.localScale = v3; });
        mSmallLineScale = new AnimatedVector3(() => SmallLine.transform.localScale, v3 => { SmallLine.transform.localScale = v3; });

        mTextScale = new AnimatedVector3(() => mTextObject.transform.localScale, v3 => { mTextObject.transform.localScale = v3; });
        mTextValue = new AnimatedFloat(() => mTextFloat, f => 
        {
            mTextFloat = f;
            // Each animation frame shows the value rounded to a whole number.
            var value = (Mathf.RoundToInt(f)).ToString(System.Globalization.CultureInfo.InvariantCulture);
            FlyingText.UpdateObject(mTextObject, value);
        });
    }

    void Update()
    {
        Position.Update();
        mBigLineScale.Update();
        mSmallLineScale.Update();
        mTextScale.Update();
        mTextValue.Update();
    }

    private void UpdateVisibility()
    {
        // A big line shows the big mark and the label, and a small line shows only the small mark.
        // A hidden line shrinks all three to zero.
        mBigLineScale.TargetValue = Visible && mLineType == LineType.Big ? Vector3.one : Vector3.zero;
        mSmallLineScale.TargetValue = Visible && mLineType == LineType.Small ? Vector3.one : Vector3.zero;
        mTextScale.TargetValue = Visible && mLineType == LineType.Big ? Vector3.one : Vector3.zero;
    }
}
