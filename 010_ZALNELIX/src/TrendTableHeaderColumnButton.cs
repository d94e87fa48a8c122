/*
 * Shows one header row that sits at a fixed origin angle of AngleStep times RowIndex and turns
 * with the column's offset angle. Its local X rotation is origin minus offset. It stays active
 * only while the origin lies inside the visible window shifted by the offset. Its texture is
 * chosen from the highlighted and selected flags.
 */
using System.Xml.Linq;
using evvoLin.Platform.Entity;

using UnityEngine;
using Color = UnityEngine.Color;

public class TrendTableHeaderColumnButton : MonoBehaviour
{
	public Texture2D mNormalTexture;
	public Texture2D mHighlitedTexture;
	public Texture2D mSelectedNormalTexture;
	public Texture2D mSelectedHighlitedTexture;
	public TrendTableText mTextElement;
	public Collider mCollider;

	TrendTableRaisableEvent mClickEvent;

	TrendTableControlScript.TrendTableSizes mSizes;
	private Color? mBackground;

	float mOriginAngle;
	float mOffsetAngle;
	float mMinVisibleAngle;
	float mMaxVisibleAngle;

	private bool mIsHighlited;
	private bool mSelected;
	
	private int mRowIndex;

	public bool IsHighlited
	{
		get { return mIsHighlited; }
		set
		{
			mIsHighlited = value;
			CheckVisualState();
		}
	}

	public bool Selected
	{
		get { return mSelected; }
		set { mSelected = value; CheckVisualState(); }
	}

	public string Caption
	{
		get { return mTextElement.Caption; }
		set
		{
			mTextElement.Caption = value;
		}
	}

	public int RowIndex
	{
		get { return mRowIndex; }
		set 
		{
			mRowIndex = value;
			// Moving a row changes its origin angle right away and rechecks visibility.
			SetOrigin(mSizes.AngleStep * mRowIndex);
		}
	}

	public int CorrectedeRowIndex
	{
		// One greater than RowIndex; GetNode uses it as the exported cell's row.
		get { return RowIndex + 1; }
	}

	public int CorrectedColumnIndex
	{
		get { return 0; }
	}

	public string RowId { get; private set; }

	public void Initialize(string rowId, int rowIndex, float sizeAngle, float deltaAngle,
						   TrendTableRaisableEvent clickEvent, TrendTableControlScript.TrendTableSizes sizes,
						   Color? bgcolour)
	{

		RowId = rowId;
		mSizes = sizes;
		this.mMinVisibleAngle = -sizeAngle;
		this.mMaxVisibleAngle = deltaAngle;
		mClickEvent = clickEvent;

		mBackground = bgcolour;

		// Assigned last because the RowIndex setter reads mSizes.AngleStep.
		RowIndex = rowIndex;
	}

	private void SetOrigin(float angle)
	{
		this.mOriginAngle = angle;
		gameObject.transform.localEulerAngles = new Vector3(mOriginAngle - mOffsetAngle, 0, 0);
		CheckCrop();
	}

	public void RotateTo(float offsetAngle)
	{
		mOffsetAngle = offsetAngle;
		gameObject.transform.localEulerAngles = new Vector3(mOriginAngle - mOffsetAngle, 0, 0);
		CheckCrop();
	}

	private void CheckCrop()
	{
		// Visible only when origin is strictly between min+offset and max+offset. For example,
		// with sizeAngle 10, deltaAngle 30 and offset 0, origin 20 shows (-10 < 20 < 30) while
		// origin 30 hides.
		gameObject.SetActive(mMinVisibleAngle + mOffsetAngle < mOriginAngle && mOriginAngle < mMaxVisibleAngle + mOffsetAngle);
	}

	private void CheckVisualState()
	{
		// Four textures cover the combinations of highlighted and selected.
		if (IsHighlited)
		{
			if (Selected)
				gameObject.GetComponent<Renderer>().material.mainTexture = mSelectedHighlitedTexture;
			else
				gameObject.GetComponent<Renderer>().material.mainTexture = mHighlitedTexture;
		}
		else
		{
			if (Selected)
				gameObject.GetComponent<Renderer>().material.mainTexture = mSelectedNormalTexture;
			else
				gameObject.GetComponent<Renderer>().material.mainTexture = mNormalTexture;
		}
	}

	public void OnClick()
	{
		if (mClickEvent != null)
			mClickEvent.Raise();
	}

	public void Suicide()
	{
		Destroy(this.gameObject);
	}

	public XElement GetNode()
	{
		return TrendTableCell.GenerateNode(CorrectedeRowIndex, CorrectedColumnIndex,
		                                   Caption, 1, 1,
		                                   background: mBackground);
	}
}
