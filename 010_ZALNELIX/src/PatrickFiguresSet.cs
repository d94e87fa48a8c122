/*
 * Keeps a set of three figures upright on a rotating ring: the set is yawed to its origin angle,
 * and each figure is turned back by origin plus relative angle.
 */
using UnityEngine;

public class PatrickFiguresSet : MonoBehaviour
{
    #region Fields

	private float mOriginalAngle;
	private float mRelativeAngle;

	#endregion

	#region Properties

	public float OriginAngle
	{
		get { return mOriginalAngle; }
		set 
		{
		    mOriginalAngle = value;
            gameObject.transform.localEulerAngles = new Vector3(0f, OriginAngle, 0f);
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

    public GameObject mFigure25;
    public GameObject mFigure50;
    public GameObject mFigure75;

	#endregion

	#region Methods

	private void CorrectRotation()
	{
		var trt = mFigure25.transform;
		// Origin 30 and relative 45 give (90, -75, 0) for all three figures.
		var rotationVector = new Vector3(90f, -OriginAngle - RelativeAngle, 0f);

		mFigure75.transform.localEulerAngles = rotationVector;
		mFigure50.transform.localEulerAngles = rotationVector;
		trt.localEulerAngles = rotationVector;
	}

	#endregion
}
