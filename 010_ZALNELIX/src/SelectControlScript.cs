/*
 * A drop-down list view. OnSetupView takes the control's options, and Rebuild keeps one FlyingText
 * object per option, creating or destroying objects to match the count and registering or
 * unregistering pointer-up handlers on their box colliders. Rebuild then lays the items out in
 * rows, highlights the selected ones and sizes every collider to the widest item. RebuildBack
 * stretches a nine-piece background around them, and the content is uniformly scaled so the built
 * width matches ActualSize.x. Clicking an item raises that option's event and hides the control.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using TextAnchor = UnityEngine.TextAnchor;
using evvoLin.Platform.Entity;

public class SelectControlScript : ControlElementView<SelectControl>
{
    /// <summary>
    /// Options from the bound element, index-aligned with mTexts.
    /// </summary>
    private List<SelectOption> mDocs;
    private List<GameObject> mTexts;
    /// <summary>
    /// Unscaled content size including margins, read by OnSetupView to compute the scale.
    /// </summary>
    private Vector3 mSizeAfterRebuild;

    public float TextSize;
    public float TextDepth;
    public float ItemStartX;
    public float ItemStartY;
    public float ItemHeight;
    public float WidthMargin;
    public float HeightMargin;

    // Top
    public GameObject LT;
    public GameObject CT;
    public GameObject RT;

    // Center
    public GameObject LC;
    public GameObject CC;
    public GameObject RC;

    // Bottom
    public GameObject LB;
    public GameObject CB;
    public GameObject RB;

    public GameObject MyContent;

    public Material DefaultMaterial;
    public Material HighlightMaterial;

    protected override void OnSetupView(SelectControl bindingElement)
    {
        mDocs = bindingElement.SelectOption;
        Rebuild();
        // For example, an ActualSize.x of 300 and a built width of 150 give a uniform scale of 2.
        float scale = ActualSize.x  / mSizeAfterRebuild.x;
        MyContent.transform.localScale = new Vector3(scale, scale, scale);
    }

    void Awake()
    {
        mDocs = new List<SelectOption>();
        mTexts = new List<GameObject>();
    }

    private void Rebuild()
    {
        if (mDocs == null) return;
        // Existing text objects are reused; only the count is adjusted here, and the names are
        // filled in by the loop below.
        while (mTexts.Count < mDocs.Count)
        {
            var text = FlyingText.GetObject(string.Empty, Vector3.zero, Quaternion.identity,
                                           TextSize, TextDepth, TextAnchor.UpperLeft, null, 1);
            text.SetParent(MyContent);
            var col = text.AddComponent<BoxCollider>();
            InputMaster.Instance.AddPointUpEventHandler(col, OnItemClicked);
            mTexts.Add(text);
        }

        // Removes from the end and unregisters the handler before destroying, so InputMaster drops
        // the collider first.
        while (mTexts.Count > mDocs.Count)
        {
            int index = mTexts.Count-1;
            InputMaster.Instance.RemovePointUpHandler(mTexts[index].GetComponent<BoxCollider>());
            Destroy(mTexts[index]);
            mTexts.RemoveAt(index);
        }

        float maxWidth = 0;
        float heightAll = 0;
        for (int i = 0; i < mDocs.Count; i++)
        {
            var text = mTexts[i];
            FlyingText.UpdateObject(mTexts[i], mDocs[i].Name);
            var renderer = text.GetComponent<MeshRenderer>();
            var mesh = text.GetComponent<MeshFilter>().mesh;
            // Tracks the widest item, which every collider later gets, so each row is clickable
            // across the full list width.
            maxWidth = Mathf.Max(maxWidth, mesh.bounds.extents.x * 2);
            heightAll += ItemHeight;
            renderer.sharedMaterial = mDocs[i].Selected ? HighlightMaterial : DefaultMaterial;
            // Rows step downward from ItemStartY. With ItemStartY 5 and ItemHeight 10, row 2 sits
            // at y -25; z -TextDepth puts the text in front of the background.
            text.transform.localPosition = new Vector3(ItemStartX,
                -ItemStartY - ItemHeight * i,
                -TextDepth);
        }

        // A second pass is needed because maxWidth is known only after every row has been
        // measured.
        for (int i = 0; i < mDocs.Count; i++)
        {
            var text = mTexts[i];
            var mesh = text.GetComponent<MeshFilter>().mesh;
            var col = text.GetComponent<BoxCollider>();
            col.size = new Vector3(maxWidth, ItemHeight, mesh.bounds.extents.z*2);
            // The centre sits half a width right and half a row down, because UpperLeft anchoring
            // puts each text's origin at its top-left.
            col.center = new Vector3(maxWidth/2, -ItemHeight/ 2, mesh.bounds.center.z);
        }

        mSizeAfterRebuild = new Vector3(maxWidth + WidthMargin, heightAll + HeightMargin);
        RebuildBack(maxWidth + WidthMargin, heightAll + HeightMargin);
    }

    /// <summary>
    /// Lays out a 3x3 background: the corners keep their mesh size, the middle column stretches in
    /// x and the middle row stretches along z, since piece heights are read from z extents. For
    /// example, w 100 with left and right widths of 10 and a centre width of 5 gives the centre
    /// pieces an x scale of 16.
    /// </summary>
    private void RebuildBack(float w, float h)
    {
        float lw = LT.GetComponent<MeshFilter>().mesh.bounds.extents.x * 2;
        float cw = CT.GetComponent<MeshFilter>().mesh.bounds.extents.x * 2;
        float rw = RT.GetComponent<MeshFilter>().mesh.bounds.extents.x * 2;
        float th = LT.GetComponent<MeshFilter>().mesh.bounds.extents.z * 2;
        float ch = LC.GetComponent<MeshFilter>().mesh.bounds.extents.z * 2;
        float bh = LB.GetComponent<MeshFilter>().mesh.bounds.extents.z * 2;

        LT.transform.localPosition = new Vector3(0, 0, 0);
        CT.transform.localPosition = new Vector3(lw, 0, 0);
        RT.transform.localPosition = new Vector3(w - rw, 0, 0);

        LC.transform.localPosition = new Vector3(0, -th, 0);
        CC.transform.localPosition = new Vector3(lw, -th, 0);
        RC.transform.localPosition = new Vector3(w - rw, -th, 0);

        LB.transform.localPosition = new Vector3(0, -h + bh, 0);
        CB.transform.localPosition = new Vector3(lw, -h + bh, 0);
        RB.transform.localPosition = new Vector3(w - lw, -h + bh, 0);

        CT.transform.localScale = new Vector3((w - lw - rw)/cw, 1, 1);
        LC.transform.localScale = new Vector3(1, 1, (h - th - bh) / ch);
        CC.transform.localScale = new Vector3((w - lw - rw) / cw, 1, (h - th - bh) / ch);
        RC.transform.localScale = new Vector3(1, 1, (h - th - bh) / ch);
        CB.transform.localScale = new Vector3((w - lw - rw) / cw, 1, 1);
    }

    private void OnItemClicked(Collider col, InputMaster.PointerUpArgs args)
    {
        // If the collider is not found, the index is -1 and nothing is raised; the list is hidden
        // in every case.
        int index = mTexts.IndexOf(col.gameObject);
        if (mDocs.Count > index && index >=0)
        {
            Raise(mDocs[index].Event);
        }
        Visible = false;
    }
}
