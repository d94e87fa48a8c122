/*
 * Drives a shader-drawn cube whose four bars take their heights from counts normalised to the
 * largest of them, plus a bar split between two rates. Show and Hide only set the target of an
 * AnimatedFloat. Update advances it each frame, and its OnUpdate handler rescales the cube's
 * parent and scales the shader values by the same factor, so the bars grow and shrink with it.
 * Label clicks arrive through SectorClick with 1-based indexes and toggle segment visibility: each
 * toggle fades the matching plate, recolours hidden segments and moves the bones to fit the
 * tallest visible value. At least one segment always stays visible.
 */
using Assets.Platform.Scripts.Animation;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class CubeNewModule : MonoBehaviour, ICubeModule 
{
    /// <summary>
    /// Plate alpha out of 255: a hidden segment gets 40/255 ≈ 0.16, and a visible one gets 204/255
    /// = 0.8, matching the 0.8 alpha of the default colours.
    /// </summary>
    private const int fadeAlpha = 40;
    private const int realAlpha = 204;

    public static CubeNewModule instance;

    public GameObject Bone1;
    public GameObject Bone2;
    public GameObject Bone3;
    public GameObject Bone4;
	
    public GameObject Cube;
    public GameObject Target = null;

    public GameObject Plashka0;
	public GameObject Plashka1;
	public GameObject Plashka2;
	public GameObject Plashka3;

    public TextMesh PlashkaText0;
    public TextMesh PlashkaText1;
    public TextMesh PlashkaText2;
    public TextMesh PlashkaText3;

    public TextMesh BlueBigLabel;
    public TextMesh BlueSmallLabel;
    public TextMesh RedBigLabel;
    public TextMesh RedSmallLabel;

    public GameObject Palka;

    private Material mCubeMaterial;
    private Material mPalkaMaterial;
    private Vector3 mBoneDefaultPos1;
    private Vector3 mBoneDefaultPos2;
    private Vector3 mBoneDefaultPos4;
    
    private Color mFourthColor = new Color(0.015686275f, 0.3882353f, 0.27058825f, 0.8000000f);
    private Color mThirdColor = new Color(0.9254902f, 0.7529412f, 0.06666667f, 0.8000000f);
    private Color mSecondColor = new Color(0.7764706f, 0.30588236f, 0.050980393f, 0.8000000f);
    private Color mFirstColor = new Color(0.7764706f, 0.16470589f, 0.16862746f, 0.8000000f);
    /// <summary>
    /// Indexed by segment and sent to the shader properties _Color0 to _Color3 in that order.
    /// </summary>
    private List<Color> mDefaultColors;

    /// <summary>
    /// Each count divided by the largest; index 0 holds selfRecords and index 3 holds normative.
    /// </summary>
    private float[] mValues = new float[4];
    /// <summary>
    /// Filled from Plashka3 down to Plashka0, so segment index 0 pairs with Plashka3, the plate
    /// that shows selfRecords.
    /// </summary>
    private List<Material> mPlashkaMats = new List<Material>();
    private TextMesh mText0;
    private TextMesh mText1;
    private TextMesh mText2;
    private TextMesh mText3;

    public BoxCollider CubeCollider;

    private AnimatedFloat mAnimatedScale;
    /// <summary>
    /// Used directly as the parent's scale and divided by 100 for the shader values, so 100 means
    /// full size and is the starting state.
    /// </summary>
    private float mScale = 100f;

    public int[] hiddenSegments = new int[]{1,1,1,1};
    private bool[] mSegmentsVisible = new bool[]{true,true,true,true};

    int maxValue = 0;

    IEnumerable<int> ICubeModule.HiddenSegments
    {
        get
        {
            return hiddenSegments;
        }
        set
        {
            // The assigned sequence must be an int[] or the cast throws.
            hiddenSegments = (int[])value;
        }
    }

    public CubeNewModule()
        : base()
    {
    }

    void Awake()
    {
        instance = this;

        if (Cube != null)
        {
            mCubeMaterial = Cube.GetComponent<Renderer>().material;
            // The collider takes the cube's local scale so that clicks cover the cube.
            CubeCollider.size = Cube.transform.localScale;
            InputMaster.Instance.AddPointClickEventHandler(CubeCollider, new InputMaster.PointClickEventHandler(OnMouseClickEvent));
        }

        if (Palka != null)
        {
            mPalkaMaterial = Palka.GetComponent<Renderer>().material;
        } 

        mDefaultColors = new List<Color>{mFirstColor, mSecondColor, mThirdColor, mFourthColor};

        mBoneDefaultPos1 = Bone1.transform.localPosition;
        mBoneDefaultPos2 = Bone2.transform.localPosition;
        mBoneDefaultPos4 = Bone4.transform.localPosition;

        mPlashkaMats.Add(Plashka3.GetComponent<Renderer>().material);
        mPlashkaMats.Add(Plashka2.GetComponent<Renderer>().material);
        mPlashkaMats.Add(Plashka1.GetComponent<Renderer>().material);
        mPlashkaMats.Add(Plashka0.GetComponent<Renderer>().material);

        ResetColors();

        // The getter and setter let AnimatedFloat read and write mScale, and OnUpdate then applies
        // it.
        mAnimatedScale = new AnimatedFloat(() => { return mScale; }, f => { mScale = f; });
        mAnimatedScale.OnUpdate += OnUpdate;
    }

    void Update()
    {
        mAnimatedScale.Update();
    }

    void OnUpdate()
    {
        // With mScale at 50 the parent scale is 50 and each shader value is halved, so 0.8 becomes
        // 0.4.
        Cube.transform.parent.localScale = new Vector3(mScale, mScale, mScale);

        for (int i = 0; i < 4; ++i)
        {
            mCubeMaterial.SetFloat("_Value" + i, mValues[i] * mScale / 100f);
        }
    }

    void OnMouseClickEvent(Collider col, InputMaster.PointerClickArgs args)
    {
        // Needs a CubeControlScript on this object or on an ancestor.
        var comp = this.gameObject.GetComponentInParent<CubeControlScript>();
        comp.OnCubePanelClicked();
    }

    public void Show()
    {
        mAnimatedScale.TargetValue = 100f;
    }

    public void Hide()
    {
        mAnimatedScale.TargetValue = 0f;
    }

    public void SetWorkingTime(int gotPercent, int deficitPercent, double normRate, double deficitRate)
    {
        BlueBigLabel.text = gotPercent + "%";
        // N1 formats with one decimal in the current culture, so 3.27 becomes "3.3".
        BlueSmallLabel.text = normRate.ToString("N1");
        RedBigLabel.text = deficitPercent + "%";
        RedSmallLabel.text = deficitRate.ToString("N1");
        // The bar fill is the deficit share: a norm of 6 and a deficit of 2 give 2/8 = 0.25.
        mPalkaMaterial.SetFloat("_Value0", (float)(deficitRate) / (float)(normRate + deficitRate));
    }
 
    public void SetCubeData(int selfRecords, int patients, int workingTime, int normative)
    {
        Debug.Log("SetCubeData 1 = " + selfRecords + " 2 = " + patients + " 3 = " + workingTime + " 4 = " + normative);
        // For example, 10, 20, 40 and 5 normalise to 0.25, 0.5, 1 and 0.125. When all are 0 the
        // method returns before touching the values or labels, so the previous data stays shown.
        maxValue = Mathf.Max(new int[] { selfRecords, patients, workingTime, normative });
        if (maxValue == 0) 
        {
            return;
        }

        mValues[0] = (float)(selfRecords) / (float)maxValue;
        mValues[1] = (float)(patients) / (float)maxValue;
        mValues[2] = (float)(workingTime) / (float)maxValue;
        mValues[3] = (float)(normative) / (float)maxValue;

        if (mCubeMaterial != null)
        {
            mCubeMaterial.SetFloat("_Value0", mValues[0]);
            mCubeMaterial.SetFloat("_Value1", mValues[1]);
            mCubeMaterial.SetFloat("_Value2", mValues[2]);
            mCubeMaterial.SetFloat("_Value3", mValues[3]);
        }

        // Plates are filled in reverse to match mPlashkaMats, so segment 0's plate shows
        // selfRecords.
        PlashkaText3.text = selfRecords.ToString();
        PlashkaText2.text = patients.ToString();
        PlashkaText1.text = workingTime.ToString();
        PlashkaText0.text = normative.ToString();
    }

    private void ResetColors()
    {
        if (mCubeMaterial != null)
        {
            for (int i = 0; i < mDefaultColors.Count; ++i)
            {
                mCubeMaterial.SetColor("_Color" + i, mDefaultColors[i]);
            }
        }
    }

    public bool ContainIndex(int index)
    {
        // index is 1-based like SectorClick's argument; 0 or anything above 4 throws
        // IndexOutOfRangeException.
        return !mSegmentsVisible[index - 1];
    }

    public void SetPartVisible(int part, bool visible)
    {
    }

    private void ChangeColors()
    {
        var color = Color.black;

        // Walking down from the last segment, each hidden segment takes the colour of the nearest
        // visible segment above it, or black if there is none. With visibility T, F, T, F the
        // colours are first, third, third and black.
        for (int i = mSegmentsVisible.Length - 1; i >= 0; --i)
        {
            if (mSegmentsVisible[i])
            {
                color = mDefaultColors[i];
            }

            mCubeMaterial.SetColor("_Color" + i, color);
        }
    }

    private void ChangeSize()
    {
        var size = 0f;

        // Only visible segments count, so hiding the tallest bar lets the cube shrink to fit the
        // next tallest.
        for (int i = mSegmentsVisible.Length - 1; i >= 0; --i)
        {
            if (mSegmentsVisible[i])
            {
                if (size < mValues[i])
                {
                    size = mValues[i];
                }
            }
        }

        Scale(size);
    }
    private Color ChangeAplha(Color color,int alpha)
    {
        return new Color(color.r,color.g,color.b,alpha/255.0f);
    }

    /// <summary>
    /// True when no segment other than index is visible; SectorClick uses it to refuse to hide the
    /// last visible segment.
    /// </summary>
    private bool IsLastVisible(int index)
    {
        var query = true;
        for (int i = 0; i < mSegmentsVisible.Length; ++i)
        {
            if (i != index)
            {
                if (mSegmentsVisible[i])
                {
                    query = false;
                }
            }
        }

        return query;
    }

    public void SectorClick(int indexOld)
    {
        // Labels number sectors from 1, so index 0 is the first segment.
        int index = indexOld - 1;

        if (mSegmentsVisible[index])
        {
            // Clicking the last visible segment changes no state, though colours and size are
            // still recomputed below.
            if (!IsLastVisible(index))
            {
                mSegmentsVisible[index] = false;
                // Only the alpha changes; the plate's RGB is kept.
                mPlashkaMats[index].SetColor("_Color",ChangeAplha(mPlashkaMats[index].GetColor("_Color"),fadeAlpha));
            }
        }
        else
        {
            mPlashkaMats[index].SetColor("_Color", ChangeAplha(mPlashkaMats[index].GetColor("_Color"), realAlpha));
            mSegmentsVisible[index] = true;
        }
        ChangeColors();
        ChangeSize();
    }

    public void SetTarget(GameObject target)
    {
        Target = target;
    }

    private void Scale(float size)
    {
        // Resetting first keeps the offsets from building up across clicks.
        ResetBones();
        // A size of 1 leaves the bones at their saved positions. A size of 0.5 gives dscale 1,
        // which moves Bone1 left and up by 1, Bone2 up by 1 and Bone4 left by 1; Bone3 is not
        // moved.
        var dscale = (1f - size) * 2f;
        Bone1.transform.localPosition = new Vector3(Bone1.transform.localPosition.x - dscale, Bone1.transform.localPosition.y + dscale, Bone1.transform.localPosition.z);
        Bone2.transform.localPosition = new Vector3(Bone2.transform.localPosition.x, Bone2.transform.localPosition.y + dscale, Bone2.transform.localPosition.z);
        Bone4.transform.localPosition = new Vector3(Bone4.transform.localPosition.x - dscale, Bone4.transform.localPosition.y, Bone4.transform.localPosition.z);
    }

    private void ResetBones()
    {
        Bone1.transform.localPosition = mBoneDefaultPos1;
        Bone2.transform.localPosition = mBoneDefaultPos2;
        Bone4.transform.localPosition = mBoneDefaultPos4;
    }
}
