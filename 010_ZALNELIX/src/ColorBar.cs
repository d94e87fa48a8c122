/*
 * Lays out a horizontal stacked bar. SetData clones the template bar once per value and places the
 * pieces side by side from the left edge, with widths proportional to their values. It keeps the
 * pieces so the next SetData or MoveBar can reach them.
 */
using UnityEngine;
using System.Collections.Generic;

public class ColorBarData
{
    public Vector2 barSize;
    /// <summary>
    /// Each value is a fraction of barSize.x, so values summing to 1 fill the bar exactly.
    /// </summary>
    public Dictionary<int, float> colorValues;
    public Dictionary<int, Material> colorMaterials;
}

public class ColorBar : MonoBehaviour
{
    public MeshRenderer bar;

    private List<MeshRenderer> installedBars = new List<MeshRenderer>();

    public void SetData(ColorBarData data, float zindex = -4)
    {
        // Pieces from the previous call are destroyed first so that repeated calls do not stack.
        foreach (var rend in installedBars)
        {
            Destroy(rend.gameObject);
        }
        installedBars.Clear();


        // A count mismatch only warns; a key without a material falls back to a copy of the
        // template's material.
        if (data.colorValues.Count != data.colorMaterials.Count)
        {
            Debug.LogWarning("ColorBar: colorValues in colorbar mismatch the colorMaterials");
        }

        // Example: barSize.x 36 with values 0.5, 0.25 and 0.25 gives widths 18, 9 and 9, centred
        // at -9, 4.5 and 13.5.
        float currentPosition = -data.barSize.x*0.5f;

        foreach (var key in data.colorValues.Keys)
        {
            var newBar = (Instantiate(bar.gameObject) as GameObject).GetComponent<MeshRenderer>();

            newBar.transform.parent = this.transform;
            newBar.transform.MoveToLayer(this.transform);
            newBar.transform.localScale = new Vector3(data.barSize.x* data.colorValues[key], data.barSize.y, data.barSize.y);
            newBar.transform.localPosition = new Vector3(currentPosition + newBar.transform.localScale.x * 0.5f, 0, zindex);
            // Zero-width pieces are still created and kept, but not drawn.
            newBar.enabled = data.colorValues[key] > 0;

            Material currentMaterial;
            data.colorMaterials.TryGetValue(key, out currentMaterial);

            // A copied material lets each piece carry its own texture offset and scale.
            newBar.material = (currentMaterial != null) ? new Material(currentMaterial) : new Material(bar.material);
            newBar.material.mainTextureOffset = new Vector2(currentPosition / data.barSize.x, 0);
            newBar.material.mainTextureScale = new Vector2(data.colorValues[key], 1);

            currentPosition += newBar.transform.localScale.x;

            newBar.gameObject.SetActive(true);
            installedBars.Add(newBar);
        }
    }

    /// <summary>
    /// Changes only the depth of the existing pieces.
    /// </summary>
    public void MoveBar(float zindex)
    {
        foreach (var rend in installedBars)
        {
            Vector3 pos = rend.transform.localPosition;
            pos.z = zindex;
            rend.transform.localPosition = pos;
        }
    }
}
