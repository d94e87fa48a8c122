/*
 * Builds and maintains a collapsible information panel under a given root object. The constructor
 * lays out the fixed labels once. UpdateData fills them from an InfoPersonControl and rebuilds one
 * header-and-count row per Normal or Time group, plus one row per value. UpdateLayout then
 * positions those rows and sizes the frame. The collapse button and the label next to it both flip
 * mIsCollapsed, which hides the value rows and shrinks the frame.
 */
using evvoLin.Platform.Entity;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Color = UnityEngine.Color;

internal class DocTable
{
    private UnityEngine.GameObject mRoot;
    private NineRect mBackground;
    private NineRect mImage;
    private NineRect mCollapseButton;
    private NineRect mRegionNameText;
    private NineRect mFreeTickets;
    private NineRect mFreeTicketsCount;
    /// <summary>
    /// Maps each group header label to its value rows; keys are the NineRect objects themselves, so
    /// the map stays distinct even when names repeat.
    /// </summary>
    private Dictionary<NineRect, List<NineRect>> mGroups;
    /// <summary>
    /// Count labels keyed by header text, which UpdateLayout uses to find the count beside each
    /// header; Add throws ArgumentException if two groups share a name.
    /// </summary>
    private Dictionary<string, NineRect> mCounts;
    /// <summary>
    /// Starts collapsed, so value rows stay hidden until the first toggle.
    /// </summary>
    private bool mIsCollapsed = true;

    private const int STextSize = 8;
    private const int XSTextSize = 7;
    private const int XXSTextSize = 6;

    public DocTable(GameObject root)
    {
        mRoot = root;
        SetupLayout();
    }

    public void UpdateData(InfoPersonControl selectedDocData)
    {
        // Only the first Text group is used; its Name is a format string whose {0} gets the first
        // value, or becomes empty when the group has no values.
        var regionsGroup = selectedDocData.InfoGroup.FirstOrDefault(c => c.Type == InfoGroupType.Text);
        mRegionNameText.Text = regionsGroup == null
            ? string.Empty
            : string.Format(regionsGroup.Name,
                regionsGroup.InfoValue.Select(c => c.Value).FirstOrDefault());

        var freeTicketsGroup = selectedDocData.InfoGroup.FirstOrDefault(c => c.Type == InfoGroupType.Days);
        mFreeTickets.Text = freeTicketsGroup == null
               ? string.Empty
               : freeTicketsGroup.Name.ReplaceNToNewLine();

        // InfoValue is checked for null and emptiness before indexing, so a Days group without
        // values shows an empty count.
        mFreeTicketsCount.Text = freeTicketsGroup == null || freeTicketsGroup.InfoValue == null || freeTicketsGroup.InfoValue.Count == 0
            ? string.Empty
            : freeTicketsGroup.InfoValue[0].Value;

        var iconName = string.Format("ZALNELIX_DocTable_{0}", selectedDocData.ColorIndex.GetColorName());
        mImage.Skin = Skinner.GetSkin(iconName);

        // Rows from the previous call are destroyed and both maps cleared first, so repeated calls
        // do not stack duplicate labels.
        int groupIndex = 0;
        mGroups.ForEach(
            group =>
            {
                if (group.Key != null && group.Key.gameObject != null) GameObject.Destroy(group.Key.gameObject);
                group.Value.ForEach(rect =>
                {
                    if (rect != null && rect.gameObject != null) GameObject.Destroy(rect.gameObject);
                });
            }
        );
        mGroups.Clear();

        mCounts.ForEach(item =>
        {
            if (item.Value != null && item.Value.gameObject != null) GameObject.Destroy(item.Value.gameObject);

        });
        mCounts.Clear();

        var docs = selectedDocData.InfoGroup.Where(c => c.Type == InfoGroupType.Normal);
        var cabinets = selectedDocData.InfoGroup.Where(c => c.Type == InfoGroupType.Time);

        // Normal groups come before Time groups. groupIndex counts every created row, header and
        // value alike, so each gets its own 25-unit slot. These starting positions are replaced by
        // UpdateLayout at the end of this method.
        foreach (var group in new[] { docs, cabinets })
        {
            foreach (var docgroup in group)
            {
                var docRect = GetDocObject(docgroup.Name, new IntSize(280, 25), new Vector3(110f, 170 + 25 * groupIndex, -0.2f), mRoot);
                var countRect = NineUI.CreateText(new IntSize(100, 25), docgroup.Count.ToString(), new Vector3(220f, 170 + 25 * groupIndex++, -0.2f),
                    HorizontalAlignment.Left, VerticalAlignment.Center, Color.white, STextSize, mRoot);

                mGroups.Add(docRect, new List<NineRect>());

                docgroup.InfoValue.ForEach(c =>
                {
                    mGroups[docRect].Add((GetDocObject(c.Value, new IntSize(330, 25), new Vector3(40f, 170 + 25 * groupIndex++, -0.2f), mRoot)));
                });

                mCounts.Add(docRect.Text, countRect);
            }
        }

        UpdateLayout();
    }

    private void SetupLayout()
    {
        mGroups = new Dictionary<NineRect, List<NineRect>>();
        mCounts = new Dictionary<string, NineRect>();

        mBackground = NineUI.CreateImage(new IntSize(400, 150), "ZALNELIX_frame", new Vector3(), false, mRoot);

        mImage = NineUI.CreateImage(new IntSize(60, 75), "ZALNELIX_DocTable_Gray", new Vector3(20f, 20f, -0.1f), false, mRoot);
        mRegionNameText = NineUI.CreateText(new IntSize(160, 30), "Участок N -", new Vector3(110f, 10f, -0.2f), HorizontalAlignment.Left, VerticalAlignment.Center, Color.yellow, STextSize, mRoot);
        mFreeTickets = NineUI.CreateText(new IntSize(150, 30), "Свободные талоны", new Vector3(110f, 50f, -0.2f), HorizontalAlignment.Left, VerticalAlignment.Center, Color.white, XSTextSize, mRoot);
        mFreeTicketsCount = NineUI.CreateText(new IntSize(60, 30), "N", new Vector3(320f, 50f, -0.2f), HorizontalAlignment.Left, VerticalAlignment.Center, Color.white, STextSize, mRoot);

        var rect = NineUI.CreateRect(new IntSize(360, 1), Skinner.DefaultSkin, mRoot);
        rect.Position = new UnityEngine.Vector3(20f, 107f, -0.1f);
        rect.Colour = UnityEngine.Color.gray;

        mCollapseButton = NineUI.CreateImage(new IntSize(29, 16), "ZALNELIX_Inquisition_Info_CollapseDown", new Vector3(10f, 123f, -0.1f), true, mRoot);
        mCollapseButton.TouchScale = new UnityEngine.Vector3(1.5f, 1.5f, 1f);
        // This button and the label created below both call OnCollapseButtonClick, so clicking
        // either one toggles the panel.
        InputMaster.Instance.AddPointClickEventHandler(mCollapseButton.GetComponent<Collider>(), OnCollapseButtonClick);

        var docsText = NineUI.CreateText(new IntSize(50, 25), "Врачи", new Vector3(50f, 117f, -0.2f), HorizontalAlignment.Left, VerticalAlignment.Center, Color.white, XSTextSize, mRoot);
        docsText.IsNeedMouse = true;

        docsText.TouchScale = new UnityEngine.Vector3(3f, 1f, 1f);
        InputMaster.Instance.AddPointClickEventHandler(docsText.GetComponent<Collider>(), OnCollapseButtonClick);
    }

    private void UpdateLayout()
    {
        mCollapseButton.Skin = Skinner.GetSkin(string.Format("ZALNELIX_Inquisition_Info_Collapse{0}", (mIsCollapsed ? "Down" : "Up")));


        // Value rows are shown only when expanded; headers and counts stay visible in both states.
        mGroups.ForEach(group =>
        {
            group.Value.ForEach(text => text.gameObject.SetActive(!mIsCollapsed));
        }
        );

        // Rows stack from y = 117 in 25-unit steps, and value rows take slots only when expanded.
        // Example: with group A (2 values) and group B (1 value) expanded, A sits at 117, its
        // values at 142 and 167, B at 192 and its value at 217; collapsed, A is at 117 and B at
        // 142.
        int groupIndex = 0;
        foreach (var group in mGroups)
        {
            group.Key.Position = new UnityEngine.Vector3(110f, 117 + 25 * groupIndex, -0.2f);
            mCounts[group.Key.Text].Position = new UnityEngine.Vector3(220f, 117 + 25 * groupIndex++, -0.2f);
            if (!mIsCollapsed)
            {
                foreach (var docName in group.Value)
                {
                    docName.Position = new UnityEngine.Vector3(40f, 117 + 25 * groupIndex++, -0.2f);
                }
            }
        }


        // The collapsed frame height is fixed at 185, whatever the number of groups.
        if (mIsCollapsed)
        {
            mBackground.Size = new IntSize(mBackground.Size.Width, 185);
            mCollapseButton.Position = new UnityEngine.Vector3(10f, 125f, -0.1f);
        }
        else
        {
            // The expanded height adds one 25-unit slot per header and per value to 135. For
            // example, two groups with three values in total give 135 + 5 * 25 = 260. The button
            // then sits 1.5 button heights above the bottom edge.
            var height = (135 + (mGroups.Count + mGroups.Sum(group => group.Value.Count)) * 25);
            mBackground.Size = new IntSize(mBackground.Size.Width, height);
            mCollapseButton.Position = new UnityEngine.Vector3(10f, mBackground.Size.Height - 1.5f * mCollapseButton.Size.Height, -0.1f);
        }

    }

    /// <summary>
    /// Shared factory for header and value labels: left-aligned white text in the XS size.
    /// </summary>
    private static NineRect GetDocObject(string title, IntSize intSize, UnityEngine.Vector3 position, UnityEngine.GameObject parentGameObject)
    {
        return NineUI.CreateText(intSize, title, position,
            HorizontalAlignment.Left, VerticalAlignment.Center, Color.white, XSTextSize, parentGameObject);
    }

    /// <summary>
    /// Flips the state and re-runs the layout only; the data rows are not rebuilt.
    /// </summary>
    private void OnCollapseButtonClick(Collider col, InputMaster.PointerClickArgs args)
    {
        mIsCollapsed = !mIsCollapsed;
        UpdateLayout();
    }
}
