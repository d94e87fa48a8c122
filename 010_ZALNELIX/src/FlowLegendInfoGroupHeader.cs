/*
 * Builds a legend group's header. It creates an extruded 3D caption under CaptionPlace, tints the
 * background with the inherited BackColor, and stretches the middle strip vertically to fit the
 * caption. FlowLegendInfoGroup sets BackColor, CaptionColor and Caption before it calls Rebuild.
 */
using evvoLin.Platform.Entity;
using UnityEngine;
using Color = UnityEngine.Color;
using TextAnchor = UnityEngine.TextAnchor;
using TextAlignment = UnityEngine.TextAlignment;

class FlowLegendInfoGroupHeader : ZALNELIX.FlowLegendInfoBaseItem
{
    public GameObject CaptionPlace;
    public GameObject Background;
    public GameObject MiddlePart;
    public GameObject Border;
    public string Caption { get; set; }
    public Color CaptionColor { get; set; }

    public override void Rebuild()
    {
        // The caption's glyph height is 0.4 of Size.y and its extrusion depth is 0.05 of Size.y.
        TextOptions3D captionTextOptions = new TextOptions3D
        {
            LineSpacing = 1,
            Size = Size.y * 0.4f,
            ExtrudeDepth = Size.y * 0.05f,
            Color = CaptionColor,
            Anchor = TextAnchor.UpperCenter,
            Alignment = TextAlignment.Center
        };
        var caption = TextFactory.GetText(Caption, Vector3.zero, Quaternion.identity, captionTextOptions, false);
        caption.SetParent(CaptionPlace, true);
        Background.GetComponent<Renderer>().material.color = BackColor;
        var scale = MiddlePart.transform.localScale;
        // The strip's y scale is the caption height divided by the border height, plus a 0.15
        // margin. For example, a 0.6 caption with a 1.2 border gives 0.5 + 0.15 = 0.65.
        scale.y = caption.GetComponent<Renderer>().bounds.size.y / Border.GetComponent<Renderer>().bounds.size.y + 0.15f;
        MiddlePart.transform.localScale = scale;
    }
}
