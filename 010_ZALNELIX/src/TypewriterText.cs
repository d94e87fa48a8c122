/*
 * Builds a child text object from the serialized text, size, anchor and bold settings, and
 * rebuilds it whenever one of these changes through its property. Recreate destroys any previous
 * object, produces a new one with FlyingText, then parents it, copies the layer and applies the
 * colour. Start makes the first build, after Awake has set the colour to white. Setting the colour
 * only repaints the current object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class TypewriterText : MonoBehaviour
{
    /// <summary>
    /// Not serialized, so Awake resets it to white on every load.
    /// </summary>
    Color mTextColour;
    
    [SerializeField]
    string mText;
    
    [SerializeField]
    float mTextSize;

    [SerializeField]
    TextAnchor mAnchor;

    [SerializeField]
    bool mBold;

    public string Text
    {
        get { return mText; }
        set
        {
            mText = value;

            Recreate();
        }
    }

    public float TextSize
    {
        get { return mTextSize; }
        set
        {
            mTextSize = value;

            Recreate();
        }
    }

    public Color TextColour
    {
        get { return mTextColour; }
        set
        {
            mTextColour = value;
            // Before the first build there is no object, and Recreate applies the stored colour
            // later.
            if (mTextObject != null)
                mTextObject.GetComponent<Renderer>().material.color = mTextColour;
        }
    }

    public TextAnchor Anchor
    {
        get { return mAnchor; }
        set
        {
            mAnchor = value;
            Recreate();
        }
    }

    public bool Bold
    {
        get { return mBold; }
        set
        {
            mBold = value;
            Recreate();
        }
    }

    GameObject mTextObject = null;

    void Awake()
    {
        mTextColour = new Color(1f, 1f, 1f);
    }

    void Start()
    {
        Recreate();
    }

    void Recreate()
    {
        // The old object goes before the empty check, so an empty or null Text leaves nothing
        // shown.
        if (mTextObject != null)
            Destroy(mTextObject);

        if (String.IsNullOrEmpty(Text))
            return;

        // Bold only switches the font tag prefixed to the text; the second size argument is
        // TextSize / 20, so a size of 10 gives 0.5.
        mTextObject =
            FlyingText
                .GetObject(string.Format("<font={0}>{1}",
                    Bold ? "PFDinDisplayPro-Bold" : "PFDinDisplayPro-Regular",
                    Text), Vector3.zero, Quaternion.identity,
                TextSize,
                TextSize / 20f, Anchor, null, 1f);

        mTextObject.SetParent(gameObject, true);
        // Copying the layer keeps the child drawn by the same cameras as its owner.
        mTextObject.layer = gameObject.layer;
        mTextObject.GetComponent<Renderer>().material.color = mTextColour;
    }
}
