/*
 * Builds and animates a stack of coloured text labels with a cube behind them. SetData stores the
 * column values and sub-fact definitions, then tears down and rebuilds the display. SetActive and
 * SetActiveCell switch visibility and per-sub-fact filtering, and Create makes the labels and
 * backing. Update moves an elapsed time toward Duration while active and toward zero while
 * inactive, using Curve to fade the labels and stretch the backing.
 */
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
using evvoLin.Platform.Entity;
using Color = UnityEngine.Color;
using Transform = UnityEngine.Transform;
using TextAnchor = UnityEngine.TextAnchor;
using TextAlignment = UnityEngine.TextAlignment;

public class RastabladeColumnDescription : MonoBehaviour {

    /// <summary>
    /// Create shows positive values for 1 and negative values for -1, and shows nothing for any
    /// other value; it also sets which way the stack grows.
    /// </summary>
    public int Direction = 1;
    private evvoLin.Platform.Entity.RastagunColumn mData;
    private RastagunFact mFactData;
    private bool mIsCreated = false;
    private bool mIsActive = false;

    private GameObject mRoot;
    private List<TextMesh> mTextMeshes;
    private Transform mBack;
    private Vector2 mBackSize;
    private float mElapsedTime = 0f;
    /// <summary>
    /// Per-sub-fact on/off flags keyed by sub-fact ID, seeded once by the first SetData call;
    /// Create treats IDs missing from it as enabled.
    /// </summary>
    private Dictionary<string, bool> mEnabledDict;

    public Color TotalColor;
    public float FontSize;
    public float Duration;
    public Material BackMaterial;
    public AnimationCurve Curve;
    public float BackOversize;

    /// <summary>
    /// Keys not seeded in the first SetData are ignored; otherwise the whole display is rebuilt so
    /// the new filter applies.
    /// </summary>
    public void SetActiveCell(string key, bool active) {
        if (mEnabledDict.ContainsKey(key)) {
            mEnabledDict[key] = active;
            SetData(mData, mFactData);
        }
    }

    public void SetData(evvoLin.Platform.Entity.RastagunColumn data, RastagunFact factData) {
        mData = data;
        mFactData = factData;
        if (mEnabledDict == null) {
            mEnabledDict = new Dictionary<string, bool>();
            // Add throws if RastagunCheck repeats a SubFactID; later SetData calls keep these
            // flags even when factData differs.
            mFactData.RastagunCheck.ForEach(v => mEnabledDict.Add(v.SubFactID, v.Checked));
        }
        if (mIsCreated) {
            // Each child renderer's material instance is destroyed before the labels and backing,
            // so the instances are not left behind.
            GetComponentsInChildren<Renderer>().ForEach(r => Destroy(r.material));
            Destroy(mRoot);
            Destroy(mBack.gameObject);
            mIsCreated = false;
        }
        // Rebuilds only while active; an inactive column stays torn down until SetActive(true)
        // creates it.
        if (mIsActive)
            Create();
    }

    public void SetActive(bool active) {
        if (!mIsCreated && active)
            Create();
        mIsActive = active;
        // Update does not run on an object inactive in the hierarchy, so the display is rebuilt or
        // cleared here at once instead of animating.
        if (!gameObject.activeInHierarchy)
            SetData(mData, mFactData);
    }

    private void Create() {
        mRoot = new GameObject("root");
        mRoot.SetParent(gameObject);

        mTextMeshes = new List<TextMesh>();
        var colors = new List<Color>();
        var texts = new List<string>();
        var items = new List<RastagunValue>();
        foreach (var item in mData.RastagunValue) {
            var sf = mFactData.RastagunSubFact.FirstOrDefault(v => v.ID == item.Key);
            if (sf == null)
                continue;
            // Skips sub-facts that are unchecked in the flags or marked not visible.
            if ((mEnabledDict.ContainsKey(sf.ID) && !mEnabledDict[sf.ID]) || !sf.Visible)
                continue;
            items.Add(item);
        }
        foreach (var item in items) {
            // Zero values match neither branch and are never shown.
            if (Direction == 1 && item.Value > 0) {
                var sf = mFactData.RastagunSubFact.FirstOrDefault(v => v.ID == item.Key);
                colors.Add(sf.Total ? TotalColor : sf.ColorARGB.ToColor());
                texts.Add(item.Text);
            }
            else if (Direction == -1 && item.Value < 0) {
                var sf = mFactData.RastagunSubFact.FirstOrDefault(v => v.ID == item.Key);
                colors.Add(sf.Total ? TotalColor : sf.ColorARGB.ToColor());
                texts.Add(item.Text);
            }
        }
        // Reversing gives the last matching value index 0, which sits nearest the origin and fades
        // least.
        colors.Reverse();
        texts.Reverse();
        for (int i = 0; i < texts.Count; ++i) {
            var options = new TextOptions2D();
            options.Alignment = TextAlignment.Left;
            options.Anchor = TextAnchor.UpperLeft;
            options.Color = colors[i] * 1.2f;
            options.LineSpacing = 0.67f;
            options.Size = FontSize;
            var go = TextFactory.GetText(texts[i], Vector3.zero, Quaternion.identity, options, false);
            // Labels step by 1.5 font sizes. With FontSize 2, index 0 sits at 1.5 and index 1 at
            // 4.5, both multiplied by Direction.
            go.transform.localPosition = new Vector3(0f, Direction * (i + 0.5f) * (FontSize * 1.5f), 0f);
            // Raising the queue on each label's own material instance draws the text after objects
            // left in the base queue.
            go.GetComponent<Renderer>().material.renderQueue++;
            go.SetParent(mRoot);
            mTextMeshes.Add(go.GetComponent<TextMesh>());
        }
        var bounds = mRoot.GetMeshBounds();
        // Width is the larger of the x and z mesh extents, divided by the grandparent's x scale,
        // plus the BackOversize margin.
        var uiSizeX = Mathf.Max(bounds.size.z, bounds.size.x) / transform.parent.parent.lossyScale.x + BackOversize;
        var uiSizeY = texts.Count * (FontSize * 1.5f);
        mBackSize = new Vector2(uiSizeX, uiSizeY);
        var back = GameObject.CreatePrimitive(PrimitiveType.Cube);
        Destroy(back.GetComponent<Collider>());
        back.GetComponent<Renderer>().sharedMaterial = BackMaterial;
        back.SetParent(gameObject);
        mBack = back.transform;
        var vec = new Vector3(mBackSize.x, mBackSize.y * Curve.Evaluate(mElapsedTime / Duration), 1);
        var loc = vec * 0.5f;
        // The cube spans x from -BackOversize/2 to width minus BackOversize/2, which splits the
        // margin evenly, and its bottom edge rests on the origin.
        loc.x = loc.x - BackOversize * 0.5f;
        loc.z = 0;
        mBack.localPosition = loc;
        mBack.localScale = vec;

        mIsCreated = true;
    }

    private void Update() {
        if (!mIsCreated)
            return;
        var needUpdateAnimation = true;
        // While active, time moves toward Duration; while inactive, it moves toward zero. It is
        // clamped at both ends.
        if (mIsActive && mElapsedTime != Duration) {
            mElapsedTime += Time.deltaTime;
            mElapsedTime = Mathf.Min(mElapsedTime, Duration);
            needUpdateAnimation = true;
        }
        else if (!mIsActive && mElapsedTime != 0f) {
            mElapsedTime -= Time.deltaTime;
            mElapsedTime = Mathf.Max(mElapsedTime, 0f);
            needUpdateAnimation = true;
        }
        if (!needUpdateAnimation)
            return;

        var a = Curve.Evaluate(mElapsedTime / Duration);
        int i = 0;
        foreach (var tm in mTextMeshes) {
            var c = tm.color;
            // Labels farther from the origin fade faster. At a = 0.5, the alphas are 0.5, 0.25 and
            // 0.125.
            c.a = Mathf.Pow(a, i + 1);
            tm.color = c;
            if (c.a == 0 && tm.GetComponent<Renderer>().enabled)
                tm.GetComponent<Renderer>().enabled = false;
            else if (c.a != 0 && !tm.GetComponent<Renderer>().enabled)
                tm.GetComponent<Renderer>().enabled = true;
            ++i;
        }
        // The backing's height follows the curve value and flips with Direction; at zero height
        // the backing is deactivated.
        var vec = new Vector3(mBackSize.x, Direction * mBackSize.y * a, 1);
        var loc = vec * 0.5f;
        loc.x = loc.x - BackOversize * 0.5f;
        loc.z = 0;
        mBack.localPosition = loc;
        mBack.localScale = vec;
        if (vec.y == 0 && mBack.gameObject.activeSelf)
            mBack.gameObject.SetActive(false);
        else if (vec.y != 0 && !mBack.gameObject.activeSelf)
            mBack.gameObject.SetActive(true);
    }
}
