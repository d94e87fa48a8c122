/*
 * Draws one column's values as a row of coloured 3D text labels over a background quad, and
 * animates them open and closed. SetData stores the column and fact data and rebuilds the
 * geometry, but only while the component is active; SetActive builds it on first activation.
 * Update moves mElapsedTime toward Duration or toward zero, then fades the labels and stretches
 * the background by the curve value. The enabled-cell map is filled once from the first fact data
 * passed in, so later toggles survive rebuilds.
 */
using UnityEngine;
using System.Collections.Generic;
using evvoLin.Platform.Entity;
using System.Linq;
using Color = UnityEngine.Color;
using Transform = UnityEngine.Transform;
using TextAnchor = UnityEngine.TextAnchor;
using TextAlignment = UnityEngine.TextAlignment;

public class RastagunColumnDescription : MonoBehaviour
{
    evvoLin.Platform.Entity.RastagunColumn mData;
    RastagunFact mFactData;
    bool mIsCreated;
    bool mIsActive;
    GameObject mRoot;
    /// <summary>
    /// Filled in the same left-to-right order as the labels are laid out, which is the reverse of
    /// mData's value order; Update uses this index to fade labels.
    /// </summary>
    List<TextMesh> mTextMeshes;
    Transform mBack;
    /// <summary>
    /// Full background size in local units, before the curve's vertical scaling is applied.
    /// </summary>
    Vector2 mBackSize;
    /// <summary>
    /// Animation clock from 0 (closed) to Duration (open).
    /// </summary>
    float mElapsedTime;
    /// <summary>
    /// Maps sub-fact IDs to whether their value is shown; keys come only from RastagunCheck.
    /// </summary>
    Dictionary<string, bool> mEnabledDict;

    public Color TotalColor;
    public float FontSize;
    public float Duration;
    public Material BackMaterial;
    public AnimationCurve Curve;
    /// <summary>
    /// The background quad's render queue is raised by this amount and each label's by one more, so
    /// labels draw after the background.
    /// </summary>
    public int RenderQueueIncrease;

    /// <summary>
    /// Deactivating keeps the geometry; Update then animates it closed instead of destroying it.
    /// </summary>
    public void SetActive(bool active)
    {
        if (!mIsCreated && active)
            Create();

        mIsActive = active;
    }

    /// <summary>
    /// Keys that are not already in the map are ignored, so this cannot add new cells; a known key
    /// triggers a full rebuild.
    /// </summary>
    public void SetActiveCell(string key, bool active)
    {
        if (mEnabledDict.ContainsKey(key))
        {
            mEnabledDict[key] = active;
            SetData(mData, mFactData);
        }
    }

    public void SetData(evvoLin.Platform.Entity.RastagunColumn data, RastagunFact factData)
    {
        mData = data;
        mFactData = factData;

        // The map is built only on the first call, so later SetData calls keep the user's toggles
        // even if the fact data changes.
        if (mEnabledDict == null)
        {
            mEnabledDict = new Dictionary<string, bool>();
            mFactData.RastagunCheck.ForEach(v => mEnabledDict.Add(v.SubFactID, v.Checked));
        }

        if (mIsCreated)
        {
            // Reading renderer.material creates per-renderer material instances, so they are
            // destroyed explicitly before the objects that hold them.
            GetComponentsInChildren<Renderer>().ForEach(r => Destroy(r.material));
            Destroy(mRoot);
            Destroy(mBack.gameObject);
            mIsCreated = false;
        }

        if(mIsActive)
            Create();
    }

    void OnEnable()
    {
        // Rebuilds on re-enable and jumps the clock to fully open; if inactive, Update then
        // animates it closed from there.
        if (mData != null)
        {
            SetData(mData, mFactData);
            mElapsedTime = Duration;
        }
    }

    void Create()
    {
        mRoot = new GameObject("root");
        mRoot.SetParent(gameObject, true);

        mTextMeshes = new List<TextMesh>();
        var colors = new List<Color>();
        var texts = new List<string>();

        var values = new List<RastagunValue>();

        foreach (RastagunValue item in mData.RastagunValue)
        {
            var subfact = mFactData.RastagunSubFact.FirstOrDefault(v => v.ID == item.Key);
            // A value is skipped if it has no sub-fact, if its sub-fact is unchecked in the map,
            // or if the sub-fact is hidden; IDs missing from the map count as enabled.
            if (subfact == null || (mEnabledDict.ContainsKey(subfact.ID) && !mEnabledDict[subfact.ID]) || !subfact.Visible)
                continue;

            values.Add(item);
        }

        foreach (var item in values)
        {
            var subfact = mFactData.RastagunSubFact.FirstOrDefault(v => v.ID == item.Key);
            colors.Add(subfact.Total ? TotalColor : subfact.ColorARGB.ToColor());
            texts.Add(item.Text);
        }

        // Reversing puts the last value of mData at the left edge and gives it index 0, the label
        // that fades least.
        colors.Reverse();
        texts.Reverse();

        // Each label starts after a gap of a quarter of the font size. With FontSize 1, the first
        // label is at x 0.25, and the next one starts after its width plus another 0.25.
        var offsetX = FontSize * 0.25f;

        for (int i = 0; i < texts.Count; i++)
        {
            var options = new TextOptions2D();
            options.Alignment = TextAlignment.Left;
            options.Anchor = TextAnchor.MiddleLeft;
            options.Color = colors[i];
            options.LineSpacing = 0.67f;
            options.Size = FontSize;
            var txt = TextFactory.GetText(texts[i], Vector3.zero, Quaternion.identity, options);
            txt.transform.localPosition = new Vector3(offsetX, -FontSize * 0.67f, 0);
            txt.SetParent(mRoot, true);
            txt.GetComponent<Renderer>().material.renderQueue += RenderQueueIncrease + 1;
            mTextMeshes.Add(txt.GetComponent<TextMesh>());
            // World-space bounds are divided by the grandparent's x scale to turn them into this
            // object's local units.
            offsetX += txt.GetComponent<Renderer>().bounds.size.x / transform.parent.parent.lossyScale.x + FontSize * 0.25f;
        }

        var bounds = mRoot.GetMeshBounds();
        // Adds half the font size so the background has a quarter-size margin on each side.
        var width = bounds.size.x / transform.parent.parent.lossyScale.x + FontSize * 0.5f;

        var height = FontSize / 0.67f;

        mBackSize = new Vector2(width, height);

        GameObject back = GameObject.CreatePrimitive(PrimitiveType.Quad);
        Destroy(back.GetComponent<Collider>());
        back.GetComponent<Renderer>().sharedMaterial = BackMaterial;
        back.GetComponent<Renderer>().material.renderQueue += RenderQueueIncrease;
        back.SetParent(gameObject, true);
        mBack = back.transform;

        var scale = new Vector3(mBackSize.x, mBackSize.y * Curve.Evaluate(mElapsedTime / Duration), 1);
        // Placing the quad's centre at half its size, with y negated, pins its top-left corner to
        // the origin, so it grows right and down.
        var localPosition = scale * 0.5f;
        localPosition.y = -localPosition.y;
        localPosition.z = 0;
        mBack.localPosition = localPosition;
        mBack.localScale = scale;

        mIsCreated = true;
    }

    void Update()
    {
        if (!mIsCreated)
            return;

        bool needMove = false;
        // The clock is clamped to Duration or 0, so once it reaches the target needMove stays
        // false and no further work is done.
        if (mIsActive && mElapsedTime != Duration)
        {
            mElapsedTime += Time.deltaTime;
            mElapsedTime = Mathf.Min(mElapsedTime, Duration);
            needMove = true;
        }
        else if (!mIsActive && mElapsedTime != 0)
        {
            mElapsedTime -= Time.deltaTime;
            mElapsedTime = Mathf.Max(mElapsedTime, 0);
            needMove = true;
        }

        if (!needMove)
            return;

        var percent = Curve.Evaluate(mElapsedTime / Duration);

        var i = 0;
        foreach (var item in mTextMeshes)
        {
            var itemColor = item.color;
            // Later labels fade faster: at percent 0.5, labels 0, 1 and 2 get alpha 0.5, 0.25 and
            // 0.125.
            itemColor.a = Mathf.Pow(percent, i + 1);
            item.color = itemColor;

            // Fully transparent labels have their renderer switched off; the checks avoid setting
            // the enabled state when it is unchanged.
            if (itemColor.a == 0)
            {
                if(item.GetComponent<Renderer>().enabled)
                    item.GetComponent<Renderer>().enabled = false;
            }
            else
            {
                if (!item.GetComponent<Renderer>().enabled)
                    item.GetComponent<Renderer>().enabled = true;
            }

            i++;
        }

        var s = new Vector3(mBackSize.x, mBackSize.y * percent, 1);
        var lp = s * 0.5f;
        lp.y = -lp.y;
        lp.z = 0;
        mBack.localPosition = lp;
        mBack.localScale = s;

        // At zero height the background object is deactivated rather than kept as a flat quad.
        if (s.y == 0)
        {
            if (mBack.gameObject.activeSelf)
                mBack.gameObject.SetActive(false);
        }
        else
        {
            if (!mBack.gameObject.activeSelf)
                mBack.gameObject.SetActive(true);
        }
    }
}
