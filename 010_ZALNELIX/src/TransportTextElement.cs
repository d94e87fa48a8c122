/*
 * Shows Caption as generated 3D text. Each Caption assignment destroys the current text object and
 * builds a new one at TextSize, unless the text is null or empty. The new object gets this
 * object's layer and the current TextColour. Start builds from the inspector Text. A colour set
 * before any text object exists is applied on the next build.
 */
using UnityEngine;


public class TransportTextElement : MonoBehaviour
{

    public string Text;
    public float TextSize;

    GameObject mTextObject;

    Color mTextColour;

    public string Caption
    {
        get
        {
            return Text;
        }

        set
        {
            Text = value;
			Recreate ();
        }
    }

    public Color TextColour
    {
        get
        {
            return mTextColour;
        }

        set
        {
            mTextColour = value;

            if (mTextObject != null)
            {
                mTextObject.GetComponent<Renderer>().material.color = mTextColour;
            }
        }
    }

    void Awake()
	{
        mTextColour = new Color(1.0f, 1.0f, 1.0f);
	}

	void Start()
	{
		Caption = Text;
	}

    private void Recreate()
    {
        if (mTextObject != null)
        {
            Destroy(mTextObject);
        }

		if (string.IsNullOrEmpty (Text)) 
		{
			return;
		}

        mTextObject = FlyingText.GetObject(Text, Vector3.zero, Quaternion.identity, TextSize, TextSize/20, TextAnchor.MiddleCenter, null, 1);

        mTextObject.SetParent(gameObject, true);
        mTextObject.layer = gameObject.layer;

        mTextObject.GetComponent<Renderer>().material.color = mTextColour;
    }
}
