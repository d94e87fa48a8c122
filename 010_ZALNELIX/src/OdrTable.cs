/*
 * Builds a fixed panel of widgets under a given root object and refills it from an
 * InfoCountControl. The constructor runs SetupLayout once to create a frame, an icon and three
 * label/value text rows and keep references to them. UpdateData only changes the icon skin and the
 * texts, so it can be called again for each new selection. It splits the InfoGroup entries by
 * Type: the first Text group fills the name row, the first Days group fills the tickets row, and
 * an optional second Days group fills the free tickets row.
 */
using evvoLin.Platform.Entity;
using System.Linq;
using UnityEngine;
using Color = UnityEngine.Color;

internal class OdrTable
{
    private UnityEngine.GameObject mRoot;
    private NineRect mImage;
    private NineRect mNameText;
    private NineRect mNameCountText;
    private NineRect mTicketsText;
    private NineRect mTicketsCountText;
    private NineRect mFreeTicketsText;
    private NineRect mFreeTicketsCountText;

    private const int STextSize = 8;
    private const int XSTextSize = 7;

    public OdrTable(GameObject root)
    {
        mRoot = root;

        SetupLayout();
    }

    public void UpdateData(InfoCountControl selectedOdrData)
    {
        var TableDesign = selectedOdrData.UseHexIcon ? "LpuDocTable" : "DocTable";
        // Argument {1} is the design and {0} the color, so a hex icon gives
        // "ZALNELIX_LpuDocTable_<color name>" and any other gives "ZALNELIX_DocTable_<color
        // name>".
        var iconName = string.Format("ZALNELIX_{1}_{0}", selectedOdrData.ColorIndex.GetColorName(), TableDesign);
        mImage.Skin = Skinner.GetSkin(iconName);

        // Both lists keep the order of InfoGroup, and the indexing below needs at least one Text
        // group and one Days group; with none, the List indexer throws.
        var mainData = selectedOdrData.InfoGroup.Where(c => c.Type == InfoGroupType.Text).ToList();
        var appointments = selectedOdrData.InfoGroup.Where(c => c.Type == InfoGroupType.Days).ToList();

        mNameText.Text = mainData[0].Name.ReplaceNToNewLine();

        // Only the first InfoValue is shown, and an empty InfoValue list gives an empty value
        // instead of an exception.
        mNameCountText.Text = mainData[0].InfoValue.Count > 0
            ? mainData[0].InfoValue.First().Value
            : string.Empty;

        mTicketsText.Text = appointments[0].Name.ReplaceNToNewLine();
        mTicketsCountText.Text = appointments[0].InfoValue.Count > 0
            ? appointments[0].InfoValue.First().Value
            : string.Empty;

        // The second Days group fills the free tickets line; when it is absent that line is
        // cleared.
        if (appointments.Count > 1)
        {
            mFreeTicketsText.Text = appointments[1].Name.ReplaceNToNewLine();

            mFreeTicketsCountText.Text = appointments[1].InfoValue.Count > 0
                ? appointments[1].InfoValue.First().Value
                : string.Empty;
        }
        else
        {
            mFreeTicketsText.Text = string.Empty;
            mFreeTicketsCountText.Text = string.Empty;
        }
    }

    /// <summary>
    /// The widgets are created in this order, so the text rows are added after the frame and the
    /// icon.
    /// </summary>
    protected void SetupLayout()
    {
        // The frame is not kept in a field because it never changes; the z values of 0, -0.1 and
        // -0.2 layer the frame, the icon and the texts.
        NineUI.CreateImage(new IntSize(400, 120), "ZALNELIX_frame", new Vector3(), false, mRoot);

        // This gray hex skin is shown until UpdateData sets the skin for the selected color and
        // design.
        mImage = NineUI.CreateImage(new IntSize(60, 75), "ZALNELIX_LpuDocTable_Gray", new Vector3(20f, 20f, -0.1f), false, mRoot);

        // The name row is yellow with its value at x=260, while the two lower rows are white with
        // their values at x=300.
        mNameText = NineUI.CreateText(new IntSize(300, 20), string.Empty, new Vector3(100f, 20f, -0.2f), HorizontalAlignment.Left, VerticalAlignment.Center, Color.yellow, STextSize, mRoot);
        mNameCountText = NineUI.CreateText(new IntSize(120, 20), string.Empty, new Vector3(260f, 20f, -0.2f), HorizontalAlignment.Left, VerticalAlignment.Center, Color.yellow, STextSize, mRoot);

        mTicketsText = NineUI.CreateText(new IntSize(300, 35), string.Empty, new Vector3(100f, 40f, -0.2f), HorizontalAlignment.Left, VerticalAlignment.Center, Color.white, STextSize, mRoot);
        mTicketsCountText = NineUI.CreateText(new IntSize(120, 35), string.Empty, new Vector3(300f, 40f, -0.2f), HorizontalAlignment.Left, VerticalAlignment.Center, Color.white, STextSize, mRoot);

        mFreeTicketsText = NineUI.CreateText(new IntSize(300, 35), string.Empty, new Vector3(100f, 70f, -0.2f), HorizontalAlignment.Left, VerticalAlignment.Center, Color.white, STextSize, mRoot);
        mFreeTicketsCountText = NineUI.CreateText(new IntSize(120, 35), string.Empty, new Vector3(300f, 70f, -0.2f), HorizontalAlignment.Left, VerticalAlignment.Center, Color.white, STextSize, mRoot);
    }
}
