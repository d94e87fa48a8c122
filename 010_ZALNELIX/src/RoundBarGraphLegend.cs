/*
 * Draws a vertical list of legend entries, each a left-aligned 3D text label with a coloured
 * swatch instantiated from the ObjectName resource. Entries are stacked downward from this
 * object's origin, in unit heights that shrink once there are more than ten entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoundBarGraphLegend : MonoBehaviour {
    public string ObjectName;
    public float CharacterSize = 1;
    public float CharacterOffset;
    public TextAnchor TextAnchor;

    public void SetValues(List<string> values, List<string> colorTextvalues, List<Color> colors) {
        // Per-entry unit height is 0.1 for up to 10 entries, else the whole height split evenly: 4
        // entries give 0.1, 20 give 1 / 20 = 0.05. Each entry takes three units, and an empty list
        // creates nothing.
        float yRBCharSize = 0.1f;
        yRBCharSize *= values.Count;
        yRBCharSize = Mathf.Min(1, yRBCharSize);
        yRBCharSize /= values.Count;
        for (int i = 0; i < values.Count; i++) {
            var options = new TextOptions3D();
            options.Alignment = TextAlignment.Left;
            options.Anchor = TextAnchor;
            options.Color = Color.white;
            options.Size = CharacterSize * 10;
            options.Font = "PFDinDisplayPro-Regular";
            options.LineSpacing = 0.75f;
            options.ExtrudeDepth = 0.0067f;
            GameObject text = TextFactory.GetText(values[i], Vector3.zero, Quaternion.identity, options, false);
            text.transform.parent = this.transform;
            text.transform.MoveToLayer(this.transform);
            // Dividing CharacterOffset by the lossy scale turns a world-sized gap into local
            // units. Text starts at x 0.75 plus that gap, 1.5 units into its entry, with one extra
            // gap per earlier entry.
            text.transform.localPosition = new Vector3(CharacterOffset / transform.lossyScale.x + 0.75f, -yRBCharSize * (i * 3 + 1.5f) - (CharacterOffset / transform.lossyScale.y) * i, -0.0067f);
            text.transform.localRotation = Quaternion.identity;
            text.transform.localScale = new Vector3(text.transform.localScale.x, text.transform.localScale.y, 1);

            GameObject colorObj = (GameObject)Instantiate(Resources.Load(ObjectName));
            // colors needs an entry for every value; the colour goes to the first Renderer found
            // in the swatch instance.
            colorObj.GetComponentInChildren<Renderer>().material.color = colors[i];
            colorObj.transform.parent = this.transform;
            colorObj.transform.MoveToLayer(this.transform);
            colorObj.transform.localPosition = new Vector3(0.5f + 0.5f * CharacterOffset / transform.lossyScale.x, -yRBCharSize * (i * 3 + 2) - (CharacterOffset / transform.lossyScale.y) * i, 0f);
            // The swatch is one unit tall and spans from the gap to x = 1, its depth shrinking by
            // the same gap.
            colorObj.transform.localScale = new Vector3(1 - CharacterOffset / transform.lossyScale.x, yRBCharSize, yRBCharSize * (1 - CharacterOffset / transform.lossyScale.x));
            colorObj.transform.localRotation = Quaternion.identity;
        }
    }
}
