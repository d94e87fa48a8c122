/*
 * Draws one day cell of a weekly graph: a background, side pads, an outline, a date label and a
 * bubble whose shader ratio shows the red and green split for that day. Nodes are added through
 * AddNode before Init, because Init reads the accumulated red and green counts to colour the
 * bubble. Init then gives every renderer the same "_Rect" vector and lays out each child from the
 * cell scale. A click on the cell hands its date back to the owning graph so the graph can select
 * the matching nodes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BabyWeekItem : MonoBehaviour
{
    public TextMesh dateText;

    /// <summary>
    /// One record per target date, holding a people count and a satisfied state. CheckToMatchDates
    /// searches these records by exact DateTime equality.
    /// </summary>
    [Serializable]
    public class RecordSet
    {
        #region Satisfied enum

        public enum CornSatisfiedState
        {
            GoodAsPony = 0,
            BadAsSmthngBad = 1,
        }

        #endregion

        public DateTime TargetDate;

        public int PeopleCount;

        public CornSatisfiedState Satisfied;
    }

    public List<RecordSet> records;
    public DateTime date;
    public GameObject bubbleGO;
    public GameObject backgroundGO;
    public GameObject padLeftGO;
    public GameObject padRightGO;
    public GameObject outlineGO;
    public GameObject overlayGO;
    public Vector2 bubbleScale;
    public Color dateColor;
    public Color dateHighlightColor;
    public Color backColor;
    public Color highlightBackColor;
    public Color bubbleDefaultColor;


    public List<BabyWeekNode> nodeList;

    public GameObject nodeRoot;
    public GameObject nodeRed;
    public GameObject nodeGreen;

    public GameObject nodeDownRoot;
    public GameObject nodeDownRed;
    public GameObject nodeDownGreen;

    public float padSize = 0.01f;
    public Vector3 scale = Vector3.one;
    public float dateSize = 0.1f;
    public float outlineSize = 0.1f;
    public float bubbleOffsetY = 0f;
    public float offsetX;
    public Vector2 sizeRed;
    public Vector2 sizeGreen;
    public float angleSlope;
    public bool hasSlope;
    public bool hasGreen;
    public bool hasRed;
    public bool isChildDay = false;

    /// <summary>
    /// Running totals from AddNode. Init turns them into the bubble ratio, so they must be filled
    /// before Init is called.
    /// </summary>
    public float redCount;
    public float greenCount;

    public GameObject selection;

    /// <summary>
    /// The graph passed to Init. Clicks are forwarded to it, so it is null until Init has run.
    /// </summary>
    BabyWeekGraph mControl;

    /// <summary>
    /// Creates the node list on first use, then adds count to the red or green total depending on
    /// the node's isRed flag.
    /// </summary>
    public void AddNode(BabyWeekNode node, int count)
    {
        if (nodeList == null)
        {
            nodeList = new List<BabyWeekNode>();
        }
        nodeList.Add(node);
        if (node.isRed)
        {
            redCount += count;
        }
        else
        {
            greenCount += count;
        }
    }

    public void Init(DateTime date, Vector3 scale, bool isHighlight, bool hasLeftPad, bool hasRightPad, Vector4 rect, BabyWeekGraph control)
    {
        this.date = date;
        this.mControl = control;
        if (dateText != null)
        {
            dateText.text = date.ToString("dd.MM");
            dateText.color = isHighlight ? dateHighlightColor : dateColor;
        }
        // With no counts at all, the bubble takes its default top colour and a zero ratio instead
        // of a computed split.
        if (greenCount == 0 && redCount == 0)
        {
            bubbleGO.GetComponent<Renderer>().material.SetColor("_ColorTop", bubbleDefaultColor);
            bubbleGO.GetComponent<Renderer>().material.SetFloat("_Ratio", 0f);
        }
        else
        {
            // The red share is subtracted from one and then shifted up by 0.075. For example, red
            // 1 and green 3 give 1 - 1/4 + 0.075 = 0.825. The denominator is floored at 1.
            bubbleGO.GetComponent<Renderer>().material.SetFloat("_Ratio", 1 - redCount / Mathf.Max(1, redCount + greenCount) + 0.075f);
        }
        bubbleGO.GetComponent<Renderer>().material.SetVector("_Rect", rect);
        overlayGO.GetComponent<Renderer>().material.SetVector("_Rect", rect);
        padLeftGO.GetComponent<Renderer>().material.SetVector("_Rect", rect);
        padRightGO.GetComponent<Renderer>().material.SetVector("_Rect", rect);

        backgroundGO.GetComponent<Renderer>().material.SetVector("_Rect", rect);
        backgroundGO.GetComponent<Renderer>().material.color = isHighlight ? highlightBackColor : backColor;
        outlineGO.GetComponent<Renderer>().material.SetVector("_Rect", rect);

        if (dateText != null)
        {
            dateText.GetComponent<Renderer>().material.SetVector("_Rect", rect);
        }

        selection.GetComponent<Renderer>().material.SetVector("_Rect", rect);

        selection.SetActive(false);
        padLeftGO.SetActive(hasLeftPad);
        padRightGO.SetActive(hasRightPad);
        outlineGO.SetActive(isHighlight);
        this.scale = scale;
        backgroundGO.transform.localScale = scale;
        if (dateText != null)
        {
            // Places the label in a strip along the bottom edge. With scale.y = 2 and dateSize =
            // 0.1 the centre is (-2 + 0.2) * 0.5 = -0.9, so a strip 0.2 high ends exactly at the
            // bottom edge, -1.
            dateText.transform.localPosition = new Vector3(0, (-scale.y + scale.y * dateSize) * 0.5f, dateText.transform.localPosition.z);
        }

        var size = scale.x;
        if (dateText != null)
        {
            // The label is capped by the strip height times four. With scale.x = 4, scale.y = 2
            // and dateSize = 0.1 it becomes min(4, 0.8) = 0.8.
            size = Mathf.Min(size, scale.y * dateSize * 4);
            dateText.transform.localScale = new Vector3(size, size, 1);
        }

        padLeftGO.transform.localScale = new Vector3(scale.x * padSize, scale.y, 1f);
        padRightGO.transform.localScale = new Vector3(scale.x * padSize, scale.y, 1f);
        // Pads are padSize of the cell width and are shifted so their outer edge meets the cell
        // edge. With scale.x = 4 and padSize = 0.01, each pad is 0.04 wide and centred at ±1.98.
        // When there is no label, the pads keep their own z.
        padLeftGO.transform.localPosition = new Vector3((-scale.x + scale.x * padSize) * 0.5f, 0f, dateText != null ? dateText.transform.localPosition.z : padLeftGO.transform.localPosition.z);
        padRightGO.transform.localPosition = new Vector3(-(-scale.x + scale.x * padSize) * 0.5f, 0f, dateText != null ? dateText.transform.localPosition.z : padRightGO.transform.localPosition.z);

        // The bubble is sized from the cell width alone, so it ignores the label cap computed just
        // above.
        size = scale.x;

        bubbleGO.transform.localScale = new Vector3(size * bubbleScale.x, size * bubbleScale.y, 1);
        bubbleGO.transform.localPosition = new Vector3(0, bubbleOffsetY * scale.y, bubbleGO.transform.localPosition.z);

        isChildDay = isHighlight;
    }

    /// <summary>
    /// Returns true at the first record whose TargetDate equals the given date exactly, time of day
    /// included.
    /// </summary>
    public bool CheckToMatchDates(DateTime targetDate)
    {
        foreach (var rec in records)
        {
            if (rec.TargetDate == targetDate)
            {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// Ignores the collider and the click arguments. It only passes this cell's date to the graph.
    /// </summary>
    private void PointClickEvent(Collider col, InputMaster.PointerClickArgs args)
    {
        mControl.SelectNodes(date);
    }
}
