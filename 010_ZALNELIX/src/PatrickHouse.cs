/*
 * Positions an axis label around the circle and tilts its rotator so the caption stays readable as
 * the chart turns. The target tilt is recomputed on each angle change, and Update eases the
 * rotator toward it every frame.
 */
using UnityEngine;

public class PatrickHouse : MonoBehaviour
{
    #region Fields

	private float mOriginalAngle;
	private float mRelativeAngle;
	private string mCaption;
    private Color? mHighlightColor;

	private float mTargetAngle;
	private float mCurrentAngle;

    #endregion

    #region Unity editor settings

    /// <summary>
	/// Текст
	/// </summary>
	public GameObject Text;
	public GameObject Rotator;

	/// <summary>
	/// Центр поворота текста (чтобы он всегда был полностью виден)
	/// </summary>
	public GameObject CaptionPivot;

	/// <summary>
	/// Ось
	/// </summary>
	public GameObject AxelLine;
	public GameObject HousePlate;
    public float LimitAngle;

    #endregion

	#region  Properties

	public float OriginAngle
	{
		get { return mOriginalAngle; }
		set 
		{
		    mOriginalAngle = value;
		    gameObject.transform.localEulerAngles = new Vector3(270, OriginAngle, 0);
		}
	}
	public float RelativeAngle
	{
		get { return mRelativeAngle; }
		set
		{
			mRelativeAngle = value;
			CorrectRotation();
		}
	}

	public string Caption
	{
		get { return mCaption; }
		set
		{
			mCaption = value;
            ApplyCaption(mCaption);
		}
	}

    public Color? HighlightColor
	{
		get { return mHighlightColor; }
		set
		{
			mHighlightColor = value;
            if (mHighlightColor != null)
			{
				AxelLine.GetComponent<Renderer>().material.color = mHighlightColor.Value;
                HousePlate.GetComponent<Renderer>().material.color = mHighlightColor.Value;
			}
			else
			{
				// Null restores the default light blue axle and white plate.
				AxelLine.GetComponent<Renderer>().material.color = new Color(188f / 255f, 235f / 255f, 248f / 255f);
                HousePlate.GetComponent<Renderer>().material.color = Color.white;
			}
		}
	}

	#endregion

    #region Unity messages

    private void Update()
	{
		// Each frame closes a share of the remaining gap equal to 3 times the frame time, so the
		// rotator eases toward mTargetAngle.
		mCurrentAngle += (mTargetAngle - mCurrentAngle) * Time.deltaTime * 3;
		Rotator.transform.localEulerAngles = new Vector3(0, 0, mCurrentAngle);
		
		// Setting world euler angles fixes the caption pivot's orientation regardless of parent
		// rotation.
		CaptionPivot.transform.eulerAngles = new Vector3(270, 0, 0);
	}

    #endregion

    #region Methods

	private void CorrectRotation()
    {
        float totalAngle = Trim360(OriginAngle + RelativeAngle);
		// Total 30 gives 60, total 200 gives 70 and total 300 gives -30. The result is then
		// clamped to plus or minus LimitAngle, so 60 becomes 45 when LimitAngle is 45.
		mTargetAngle = totalAngle < 180 ? 90 - totalAngle : 270 - totalAngle;
		if (mTargetAngle < -LimitAngle)
		{
			mTargetAngle = -LimitAngle;
		}
		else if (mTargetAngle > LimitAngle)
		{
			mTargetAngle = LimitAngle;
		}
    }
	
	private void ApplyCaption(string cap)
	{
		Text.GetComponent<TextMesh>().text = cap;
	}

    #endregion
    
    #region Internal

	/// <summary>
	/// Wraps into 0 to under 360 so the split at 180 in CorrectRotation holds.
	/// </summary>
	private float Trim360(float value)
    {
        while (value < 0) { value += 360f; }
        while (value >= 360f) { value -= 360f; }

        return value;
    }

    #endregion
}
