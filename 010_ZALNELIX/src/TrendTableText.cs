/*
 * Shows a caption as a generated 3D text child object. The child is rebuilt whenever the caption
 * or centering changes, keeping its previous local scale and current colour.
 */
using UnityEngine;

///<summary>Represent 3D text with caption management</summary>
public class TrendTableText : MonoBehaviour
{
	private Color mTextColour;


	public string Text;
	public float TextSize;
	public bool mIsCenter;

	public float mSizeWidthText;
	
	GameObject mTextObject;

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
			{
				mTextObject.GetComponent<Renderer>().material.color = mTextColour;
			}
		}
	}

	public bool IsCenter
	{
		get { return mIsCenter; }
		set
		{
			mIsCenter = value;
			Recreate();
		}
	}

	#region Unity event handlers

	void Awake()
	{
		mTextColour = new Color(1f, 1f , 1f);
	}

	void Start()
	{
		// Reassigning the serialized Text builds the initial text object.
		Caption = Text;
	}
	#endregion

	public void ScaleDownIfMeshLenghtGraterThen(float maxLength)
	{
		float currentLength = gameObject.GetMeshBounds().size.x;
		if (currentLength > maxLength)
		{
			// Shrinks X and Y uniformly to fit, e.g. maxLength 2 with current length 4 gives 0.5;
			// depth is left unchanged.
			float v = maxLength / currentLength;
			mTextObject.transform.localScale = new Vector3(v, v, 1);
		}
	}

	#region Private methods
	private void Recreate()
	{
		Vector3 scale = Vector3.one;
		if (mTextObject != null)
		{
			scale = mTextObject.transform.localScale;
			// Scale is saved before destroying, so a previous shrink survives a caption change.
			Destroy(mTextObject);
		}

		// An empty caption leaves no text object at all.
		if (string.IsNullOrEmpty(this.Text))
			return;

		// Extrusion depth is one twentieth of the text size.
		mTextObject = FlyingText.GetObject(Text, Vector3.zero, Quaternion.identity, TextSize, TextSize / 20,
		                                   IsCenter ? TextAnchor.MiddleCenter : TextAnchor.MiddleLeft);
		mTextObject.SetParent(gameObject, true);
		mTextObject.layer = gameObject.layer;
		mTextObject.GetComponent<Renderer>().material.color = mTextColour;
		mTextObject.transform.localScale = scale;
	}
	#endregion
}
