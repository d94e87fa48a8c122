/*
 * Shows a text object under this GameObject and swaps it with a scale animation when the text
 * changes. Start builds the first object. ChangeText starts a timed swap that Update advances each
 * frame, and the Text setter swaps instantly. Each swap creates a new object at zero scale,
 * shrinks the previous one away and then destroys it, so at most one old object is alive at a
 * time.
 */
using UnityEngine;

public class DartsOuterText : MonoBehaviour
{
    #region public properties

    public string Text
    {
        get
        {
            return mText;
        }
        // Rebuilds at once with no animation, even when the value is unchanged.
        set
        {
            mText = value;
            Recreate();
        }
    }

    public Color TextColour
    {
        get
        {
            return mTextColour;
        }
        // Recolours both the current object and any object still fading out.
        set
        {
            mTextColour = value;
            if (mTextObject != null)
            {
                mTextObject.GetComponent<Renderer>().material.color = mTextColour;   
            }
            if (mOldTextObject != null)
            {
                mOldTextObject.GetComponent<Renderer>().material.color = mTextColour;
            }
        }
    }

    #endregion

    #region private fields

    private Color mTextColour;

    [SerializeField]
    private string mText;

    [SerializeField]
    private float mTextSize;
    
    private float mProgressTime;
    private float mAnimationTime = 1;
    private bool mAnimationInProgress;

    private GameObject mTextObject;
    private GameObject mOldTextObject;
    private Vector3 mOldScale;

    #endregion

    #region MonoBehaviour inheritance

    void Awake()
    {
        mTextColour = new Color(1, 1, 1);
    }

    void Start()
    {
        Recreate();
    }
    
    void Update()
    {
        if (mAnimationInProgress)
        {
            mProgressTime += Time.deltaTime;
            OnAnimationProceed(Mathf.Clamp01(mProgressTime / mAnimationTime));
            // The animation ends on the first frame after the time is exceeded; the clamped
            // progress has already reached 1 by then.
            if (mProgressTime > mAnimationTime)
            {
                OnAnimationEnd();
            }
        }
    }

    #endregion

    #region public methods

    /// <summary>
    /// Nothing happens when the text is unchanged. A time of zero or less swaps immediately, which
    /// also keeps Update from dividing by zero.
    /// </summary>
    public void ChangeText(string to, float time)
    {
        if (mText != to)
        {
            mText = to;
            mAnimationTime = time;
            OnAnimationStart();
            if (mAnimationTime <= 0)
            {
                OnAnimationEnd();
            }
        }
    }

    #endregion

    #region private methods

    /// <summary>
    /// Start followed at once by end gives an instant swap that destroys the old object.
    /// </summary>
    void Recreate()
    {
        OnAnimationStart();
        OnAnimationEnd();
    }

    void OnAnimationStart()
    {
        // Finishes any running swap first, so the previous old object is destroyed before the
        // current one becomes old.
        if (mAnimationInProgress)
        {
            OnAnimationEnd();   
        }
        mAnimationInProgress = true;
        mProgressTime = 0;
        mOldTextObject = mTextObject;
        if (mOldTextObject != null)
        {
            mOldScale = mOldTextObject.transform.localScale;
        }
        mTextObject = FlyingText.GetObject(Text, Vector3.zero, Quaternion.identity, mTextSize, mTextSize / 20, TextAnchor.MiddleCenter);
        mTextObject.SetParent(gameObject);
        mTextObject.layer = gameObject.layer;
        mTextObject.GetComponent<Renderer>().material.color = mTextColour;
        mTextObject.transform.localScale = Vector3.zero;
    }

    /// <summary>
    /// Uses a cosine of progress: at 0 the old object is at full scale and the new one at zero; at
    /// 0.5 both are at zero; at 1 the old one is gone and the new one is at unit scale. The old
    /// object shrinks in the first half and the new one grows in the second.
    /// </summary>
    void OnAnimationProceed(float progress)
    {
        float linearScale = Mathf.Cos(progress * Mathf.PI);
        if (mOldTextObject != null)
        {
            mOldTextObject.transform.localScale = mOldScale * Mathf.Clamp01(linearScale);   
        }
        if (mTextObject != null)
        {
            mTextObject.transform.localScale = Vector3.one * Mathf.Clamp01(-linearScale);
        }
    }

    void OnAnimationEnd()
    {
        if (mOldTextObject != null)
        {
            Destroy(mOldTextObject);   
        }
        if (mTextObject != null)
        {
            mTextObject.transform.localScale = Vector3.one;  
        }
        mAnimationInProgress = false;
    }

    #endregion
}
