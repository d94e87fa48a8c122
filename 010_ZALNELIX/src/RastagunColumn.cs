/*
 * Builds and animates one 3D bar of a chart from a column record and its fact definition. Init
 * stores the data, sets the axis range used for normalising and seeds per-key enabled flags. The
 * first SetActive(true) calls Create, which builds an upward column and, when the zero line is
 * raised, a flipped downward one, and adds one Cell per visible sub-fact value to the matching
 * column material. Each Cell drives a numbered shader colour whose alpha carries its height.
 * Update animates the cells each frame and hides the columns once every height reaches zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using evvoLin.Platform.Entity;
using System.Linq;
using RastagunColumnEntity = evvoLin.Platform.Entity.RastagunColumn;
using RastagunFactEntity = evvoLin.Platform.Entity.RastagunFact;
using RastagunValueEntity = evvoLin.Platform.Entity.RastagunValue;
using Color = UnityEngine.Color;

public class RastagunColumn : MonoBehaviour
{
    public GameObject ColumnGlassPrefab;
    public GameObject ColumnPrefab;
    public Color UpColor;
    public Color DownColor;
    public Texture HighlightTexture;
    public float ColumnSize;
    public Material BlobshadowMaterial;
    public AnimationCurve Curve;
    public List<Cell> Cells;

    public string Key
    {
        get { return mKey; }
    }

    public RastagunColumnEntity Data
    {
        get { return mData; }
    }

    public RastagunFactEntity FactData
    {
        get { return mFactData; }
    }

    public float GetValue(string key)
    {
        // Returns 0 when the column has no value for key.
        var value = mData.RastagunValue.FirstOrDefault(v => v.Key == key);
        return value != null ? value.Value : 0f;
    }

    public float GetVisibleValue()
    {
        // Sums raw values only for keys whose entry in mEnabledDict is true; keys without a check
        // entry are left out.
        var value = mData.RastagunValue.Where(v => mEnabledDict.ContainsKey(v.Key) && mEnabledDict[v.Key])
            .Select(v => v.Value).Sum();
        return value;
    }

    public void SetActiveCell(string key, bool active)
    {
        // Keys with no check entry are not recorded, but the cell flag is still set.
        if (mEnabledDict.ContainsKey(key))
        {
            mEnabledDict[key] = active;
        }

        if (mIsCreated)
        {
            // Once created, First throws if no cell was built for key, for example for a hidden
            // sub-fact or a dropped negative value.
            var cell = Cells.First(c => c.Key == key);
            cell.Enabled = active;
        }
    }

    public void SetActive(bool active)
    {
        // mActive starts false, so a first SetActive(false) returns here without creating
        // anything.
        if (mActive == active)
        {
            return;
        }

        if (active && !mIsCreated)
        {
            Create();
        }

        if (mIsCreated)
        {
            gameObject.SetActive(active);

            // Showing or hiding snaps every cell to its stored flag without animation; cells whose
            // key has no entry keep their current Enabled value.
            Cells.ForEach(c => c.ForceEnabled = mEnabledDict.ContainsKey(c.Key) ? mEnabledDict[c.Key] : c.Enabled);
        }

        mActive = active;
    }

    public void Init(RastagunColumnEntity data, RastagunFactEntity factData, string key, float zeroPositon,
        float maxValue, float size, float graphLength, bool active)
    {
        mData = data;
        mFactData = factData;
        mKey = key;

        mSize = size;
        mZeroPosition = zeroPositon;
        // Values are divided by this range, so a bar spanning the whole axis has height 1: an axis
        // from -20 to 80 gives 100, and a value of 25 becomes 0.25. A zero range falls back to 1
        // to keep the division finite.
        mMaxValue = Mathf.Abs(factData.Axis.FromValue) + factData.Axis.ToValue;
        if (mMaxValue == 0f)
            mMaxValue = 1f;

        // The flags are built only on the first Init, so later Init calls keep toggles made
        // through SetActiveCell; Dictionary.Add throws if two checks share a SubFactID.
        if (mEnabledDict == null)
        {
            mEnabledDict = new Dictionary<string, bool>();
            mFactData.RastagunCheck.ForEach(v => mEnabledDict.Add(v.SubFactID, v.Checked));
        }

        if (active)
            SetActive(true);
    }

    private void Create()
    {
        mRoot = new GameObject("root");
        mRoot.SetParent(gameObject, true);
        // The root sits at the zero line; its x and z scale set the bar thickness from the size
        // and ColumnSize.
        mRoot.transform.localPosition = new Vector3(0f, mZeroPosition, 0f);
        mRoot.transform.localScale = new Vector3(mSize * ColumnSize, 1f, mSize * ColumnSize);

        mPositiveColumn = Instantiate(ColumnPrefab);
        mPositiveColumn.SetParent(mRoot, true);
        // Renderer.material gives this column its own material instance, so the per-cell colours
        // set below stay on this column.
        var positiveMat = mPositiveColumn.GetComponent<Renderer>().material;
        positiveMat.renderQueue++;
        Material negativeMat = null;
        // A downward column exists only when the zero line is raised; it is turned 180 degrees
        // about forward so it grows downward, then 45 degrees about up.
        if (mZeroPosition != 0f)
        {
            mNegativeColumn = Instantiate(ColumnPrefab);
            mNegativeColumn.SetParent(mRoot, true);
            mNegativeColumn.transform.localRotation =
                Quaternion.AngleAxis(180f, Vector3.forward)*Quaternion.AngleAxis(45f, Vector3.up);
            negativeMat = mNegativeColumn.GetComponent<Renderer>().material;
            negativeMat.renderQueue++;

            mPositiveColumn.GetComponent<Renderer>().material.SetColor("_HighlightColor", UpColor);
            mNegativeColumn.GetComponent<Renderer>().material.SetColor("_HighlightColor", DownColor);
            mPositiveColumn.GetComponent<Renderer>().material.SetTexture("_HighlightTex", HighlightTexture);
            mNegativeColumn.GetComponent<Renderer>().material.SetTexture("_HighlightTex", HighlightTexture);
        }

        Cells = new List<Cell>();

        var valuesList = new List<RastagunValueEntity>();
        RastagunValueEntity totalValue = null;
        // Values whose key has no visible sub-fact are skipped; a value marked Total is kept for
        // the glass overlay, and if several are marked, the last one wins.
        foreach (var value in mData.RastagunValue)
        {
            var subFact = mFactData.RastagunSubFact.FirstOrDefault(v => v.ID == value.Key);
            if (subFact == null)
                continue;
            if (!subFact.Visible)
                continue;
            if (subFact.Total)
                totalValue = value;
            else
                valuesList.Add(value);
        }

        var negativeSum = 0f;
        var positiveSum = 0f;

        var ind = 0;
        foreach (var tempValue in valuesList)
        {
            var value = tempValue;
            var subFact = mFactData.RastagunSubFact.FirstOrDefault(v => v.ID == value.Key);
            var color = subFact.ColorARGB.ToColor();
            var key = value.Key;
            // ind counts every listed value, so upward and downward cells share one numbering and
            // each index names its own shader colour slot.
            var val = value.Value/mMaxValue;
            var enb = true;

            // A check entry for the key sets the initial state; without one the cell starts
            // enabled.
            var checker = mFactData.RastagunCheck.FirstOrDefault(v => v.SubFactID == value.Key);
            if (checker != null)
            {
                enb = checker.Checked;
            }

            if (val >= 0f)
            {
                Cells.Add(new Cell(positiveMat, color, key, val, ind, enb, Curve));
                positiveSum += val;
            }
            else if (val < 0f && negativeMat != null)
            {
                Cells.Add(new Cell(negativeMat, color, key, -val, ind, enb, Curve));
                negativeSum += -val;
            }

            ind++;
        }


        if (totalValue != null)
        {
            var go = Instantiate(ColumnGlassPrefab);
            go.SetParent(mRoot, true);

            var scale = go.transform.localScale;
            // The glass height is the normalised total plus 0.001.
            scale.y = totalValue.Value/mMaxValue + 0.001f;
            go.transform.localScale = scale;
        }

        // Each column renders only when its cell heights sum above zero.
        mPositiveColumn.GetComponent<Renderer>().enabled = positiveSum > 0f;
        if (mNegativeColumn)
        {
            mNegativeColumn.GetComponent<Renderer>().enabled = negativeSum > 0f;
        }


        // Shadow
        var shadow = GameObject.CreatePrimitive(PrimitiveType.Quad);
        // A flat quad just above the base, twice as wide as deep and without a collider, serves as
        // a blob shadow.
        Destroy(shadow.GetComponent<Collider>());
        shadow.SetParent(gameObject, true);
        shadow.GetComponent<Renderer>().sharedMaterial = BlobshadowMaterial;
        shadow.transform.localPosition = new Vector3(0, 0.005f, 0);
        shadow.transform.localRotation = Quaternion.AngleAxis(-90, Vector3.right);
        shadow.transform.localScale = new Vector3(mSize * 2f, mSize, 1);

        mIsCreated = true;
    }

    private void Update()
    {
        if (!mIsCreated)
        {
            return;
        }

        Cells.ForEach(c => c.Update());

        // Both columns stay active while the current heights of all cells, upward and downward
        // together, sum above zero.
        var visible = Cells.Select(c => c.GetCurrentValue).Sum() > 0f;
        if (mPositiveColumn != null)
        {
            mPositiveColumn.SetActive(visible);
        }
        if (mNegativeColumn != null)
        {
            mNegativeColumn.SetActive(visible);
        }
    }

    [Serializable]
    public class Cell
    {
        public string Key;
        public bool Enabled;
        
        private float mSpeed = 0.33f;
        private float mCurrentValue;
        private float mValue;
        private int mIndex;
        private float mAlpha;

        private AnimationCurve mCurve;

        private Material mMaterial;

        public Cell(Material material, Color color, string key, float value, int index, bool enabled,
            AnimationCurve curve)
        {
            mMaterial = material;
            // A disabled cell starts at zero alpha and zero height.
            mAlpha = enabled ? 1f : 0f;
            mCurrentValue = enabled ? value : 0f;
            mValue = value;
            mIndex = index;
            mCurve = curve;
            Enabled = enabled;
            Key = key;


            var col = color;
            // The alpha channel of the cell's colour carries its height on the shared material.
            col.a = value*mAlpha;

            mMaterial.SetColor("_Color" + FastIntToString(index), col);
        }

        public float GetCurrentValue
        {
            get { return mCurrentValue; }
        }

        public void Update()
        {
            bool anim = false;
            bool fadingIn = false;
            if (Enabled && mAlpha != 1f)
            {
                // Alpha changes by deltaTime times (0.33 / value) to the power 0.6, so taller
                // cells fade more slowly: a cell of height 0.33 fades in one second, one of height
                // 1 in about 1.9 seconds.
                mAlpha += Time.deltaTime*Mathf.Pow(mSpeed/mValue, 0.6f);
                mAlpha = Mathf.Min(1f, mAlpha);
                anim = true;
                fadingIn = true;
            }
            else if (!Enabled && mAlpha != 0f)
            {
                mAlpha -= Time.deltaTime*Mathf.Pow(mSpeed/mValue, 0.6f);
                mAlpha = Mathf.Max(0f, mAlpha);
                anim = true;
            }

            if (anim)
            {
                // Fading in maps alpha through 1 - Curve(1 - alpha) and fading out through
                // Curve(alpha), so one curve shapes both directions; the result scales the cell's
                // full height.
                mCurrentValue = mValue*(fadingIn ? 1f - mCurve.Evaluate(1f - mAlpha) : mCurve.Evaluate(mAlpha));

                var col = mMaterial.GetColor("_Color" + mIndex);
                col.a = mCurrentValue;
                mMaterial.SetColor("_Color" + FastIntToString(mIndex), col);
            }
        }

        public bool ForceEnabled
        {
            set
            {
                Enabled = value;

                // Alpha jumps straight to its end value, and the height is recomputed with the
                // same curve mapping, without animation.
                mAlpha = Enabled ? 1f : 0f;
                mCurrentValue = mValue*(Enabled ? 1f - mCurve.Evaluate(1f - mAlpha) : mCurve.Evaluate(mAlpha));

                var col = mMaterial.GetColor("_Color" + mIndex);
                col.a = mCurrentValue;
                mMaterial.SetColor("_Color" + FastIntToString(mIndex), col);
            }
        }

        /// <summary>
        /// Maps 0 to 9 to their digit strings; any other value yields "0".
        /// </summary>
        private string FastIntToString(int i)
        {
            switch (i)
            {
                case 0:
                    return "0";
                case 1:
                    return "1";
                case 2:
                    return "2";
                case 3:
                    return "3";
                case 4:
                    return "4";
                case 5:
                    return "5";
                case 6:
                    return "6";
                case 7:
                    return "7";
                case 8:
                    return "8";
                case 9:
                    return "9";
            }

            return "0";
        }
    }


    private string mKey;

    private RastagunColumnEntity mData;
    private RastagunFactEntity mFactData;

    private float mZeroPosition;
    private float mMaxValue;
    private float mSize;

    private GameObject mRoot;

    private bool mIsCreated;
    private bool mIsDescCreated;
    private bool mActive;

    private Dictionary<string, bool> mEnabledDict;

    private GameObject mPositiveColumn;
    private GameObject mNegativeColumn;
}
