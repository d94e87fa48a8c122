/*
 * Builds a horizontal bar chart in which each graph point becomes one row cloned from a template.
 * A row shows the point's first argument title and its first value, truncated to int. Rows stack
 * 40 units apart, and each bar is scaled against the largest value. The content root is pinned to
 * the top and scaled from a 380×380 design size.
 */
using System.Collections.Generic;
using System.Linq;
using evvoLin.Platform.Entity;
using UnityEngine;

public class BarGraphControlScript : ControlElementView<BarGraphControl>
{
    public float shiftX = 10f;
    public TextMesh caption;
    public GameObject tabForClone;
    public GameObject rootOfClones;
    public GameObject MyContentRoot;

    protected override void OnSetupView(BarGraphControl element)
    {
        caption.text = element.Title;
        // Each point needs at least one argument and one value, since First throws on an empty
        // sequence.
        var pairs = element.GraphPoints.Select(c => new KeyValuePair<string, int>(c.Argument.First().Title, (int)c.Value.First().Value1)).ToList();
        Generate(pairs);
        MyContentRoot.transform.localPosition = new Vector3(0f, ActualSize.y, 0f);
        MyContentRoot.transform.localScale = ElementView.GetXYScaleRatio(new Vector3(380f, 380f, 1f), ActualSize);
    }

    private void Generate(List<KeyValuePair<string, int>> pairs)
    {
        var maxValue = 0f;
        foreach (var pair in pairs)
        {
            // Holds the maximum value, starting at 0, so negative values never become the scale.
            maxValue = pair.Value > maxValue ? pair.Value : maxValue;
        }
        var shiftY = 0;
        foreach (var pair in pairs)
        {
            var t = Instantiate(tabForClone) as GameObject;
            t.transform.parent = rootOfClones.transform;
            t.MoveToLayer(rootOfClones);
            t.transform.localPosition = new Vector3(shiftX, shiftY * -40, 0f);
            t.transform.localScale = Vector3.one;
            t.transform.localRotation = new Quaternion();
            t.SetActive(true);
            var tabName = t.transform.FindChild("UD_TabLable").gameObject;
            var bar = t.transform.FindChild("UD_Bar").gameObject;
            bar.transform.localPosition += shiftX * Vector3.right;
            tabName.GetComponent<TextMesh>().text = pair.Key;
            var tabNum = t.transform.FindChild("UD_TabNum").gameObject;
            // A negative value gets a fixed label at the row start and no bar.
            if (pair.Value < 0)
            {
                tabNum.GetComponent<TextMesh>().text = "Н/Д";
                var pos = tabNum.transform;
                pos.localPosition = new Vector3(shiftX, pos.localPosition.y, pos.localPosition.z);
                bar.SetActive(false);
            }
            else
            {
                tabNum.GetComponent<TextMesh>().text = pair.Value.ToString();
                // If no value is positive the maximum stays 0, so no ratio is computed and the bar
                // is hidden.
                if (maxValue != 0)
                {
                    // E.g. 50 against a maximum of 100 gives 0.5, placing the number at shiftX +
                    // 100 and setting the texture offset to 0.5.
                    var barValue = pair.Value / maxValue;
                    // Ratios up to 0.001 keep the label at the bar start.
                    var valueOffset = (barValue <= 0.001) ? 0f : barValue * 200f;
                    tabNum.transform.localPosition = new Vector3(shiftX + valueOffset, 3.44f, 0);
                    bar.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(1 - barValue, 0f));
                    bar.SetActive(pair.Value != 0);
                }
                else
                {
                    tabNum.transform.localPosition = new Vector3(shiftX, 3.44f, 0);
                    bar.SetActive(false);
                }
            }
            shiftY++;
        }
    }
}
