/*
 * Renders Text as a FlyingText mesh child. Every Caption assignment destroys the previous child
 * and generates a new one with the current TextSize and colour, while TextColour recolours the
 * existing child in place. Start pushes the serialized Text through Caption, so the first mesh is
 * built when the object starts.
 */
using UnityEngine;

public class SectoredPieTextElement : MonoBehaviour
{
    /// <summary>
    /// Set to white in Awake and applied to each newly built child.
    /// </summary>
    private Color mTextColour;

    public string Text;
    public float TextSize;
    private GameObject mTextObject;

    public string Caption
    {
        get { return Text; }
        set
        {
            Text = value;
            Recreate();
        }
    }

    public Color TextColour
    {
        get { return mTextColour; }
        set
        {
            mTextColour = value;
            if (mTextObject != null)
                mTextObject.GetComponent<Renderer>().material.color = mTextColour;
        }
    }

    public Vector3 Size
    {
        get
        {
            // Returns zero while no child exists, for example before Start or after an empty
            // caption.
            return mTextObject != null ? mTextObject.GetComponent<MeshFilter>().mesh.bounds.size : Vector3.zero;
        }
    }

    void Awake()
    {
        mTextColour = new Color(1, 1, 1);
    }

    void Start()
    {
        Caption = Text;
    }

    void Recreate()
    {
        if (mTextObject != null)
            Destroy(mTextObject);

        // A null or empty text leaves no child at all, after the old one has been destroyed.
        if (string.IsNullOrEmpty(Text)) return;

        // Depth is TextSize / 20, so a size of 10 gives a depth of 0.5.
        mTextObject = FlyingText.GetObject(Text, Vector3.zero, Quaternion.identity,
                               TextSize, TextSize / 20, TextAnchor.MiddleCenter, null, 1);
        mTextObject.SetParent(gameObject);
        // Uses the parent's layer so that cameras selecting the parent by layer also draw the
        // text.
        mTextObject.layer = gameObject.layer;
        mTextObject.GetComponent<Renderer>().material.color = mTextColour;
    }
}
