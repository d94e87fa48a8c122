/*
 * Wraps a label and figure text pair, passing text and colours straight through, and places the
 * object along its parent's local y axis.
 */
using UnityEngine;

public class TypewriterCoolBarText : MonoBehaviour
{
    [SerializeField]
    private TypewriterText mText;

    [SerializeField]
    private TypewriterText mFigure;

    public string TextText
    {
        get { return mText.Text; }
        set { mText.Text = value; }
    }

    public string FigureText
    {
        get { return mFigure.Text; }
        set { mFigure.Text = value; }
    }

    public Color TextColour
    {
        get { return mText.TextColour; }
        set { mText.TextColour = value; }
    }

    public Color FigureColour
    {
        get { return mFigure.TextColour; }
        set { mFigure.TextColour = value; }
    }

    public void SetPosition(float positionX)
    {
        float oldX = 0f;

        // oldX is the pivot's offset from the mesh bounds' centre, divided by the parent's y
        // scale, and is subtracted so the bounds land at the given position; zero-width bounds
        // leave it 0.
        var bounds = gameObject.GetMeshBounds();
        if (bounds.size.x > 0)
            oldX = ((gameObject.transform.position.x - bounds.min.x) / bounds.size.x - 0.5f) *
                    bounds.size.x / gameObject.transform.parent.lossyScale.y;

        var lp = gameObject.transform.localPosition;
        lp.y = -oldX + positionX;
        gameObject.transform.localPosition = lp;
    }
}
