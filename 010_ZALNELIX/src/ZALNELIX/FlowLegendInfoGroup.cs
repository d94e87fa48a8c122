/*
 * Assembles a legend group. It creates a header, a middle strip and a bottom part. It stacks the
 * Items downward below the header, with separator lines between them, and records the total
 * height. Items must be filled after Awake creates the list and before Rebuild is called.
 */
using System.Collections.Generic;
using evvoLin.Platform.Entity;
using UnityEngine;
using Color = UnityEngine.Color;

namespace ZALNELIX
{
    public class FlowLegendInfoGroup : MonoBehaviour
    {
        public float Height { get; set; }
        public string Caption { get; set; }
        public LegendHeaderMode LegendHeaderMode { get; set; }

        public List<FlowLegendInfoBaseItem> Items { get; private set; }

        private FlowLegendInfoGroupHeader mGroupHeader;
        private GameObject mMiddle, mBottom;

        public GameObject HeaderPart;
        public GameObject MiddlePart;
        public GameObject BottomPart;
        public GameObject Line;
        public GameObject Header;
        public GameObject Entry;
        public Color GroupColor;
        public Color CaptionColor;

        private void Awake()
        {
            // The list exists only after Awake. Callers add rows to it before Rebuild.
            Items = new List<FlowLegendInfoBaseItem>();
        }

        public void Rebuild()
        {
            // Each Rebuild call instantiates a new header, middle and bottom from the prefabs.
            mGroupHeader = ((GameObject)Instantiate(HeaderPart)).GetComponent<FlowLegendInfoGroupHeader>();
            mMiddle = (GameObject)Instantiate(MiddlePart);
            mBottom = (GameObject)Instantiate(BottomPart);
            mGroupHeader.BackColor = GroupColor;
            mGroupHeader.CaptionColor = CaptionColor;
            mGroupHeader.Caption = Caption;
            mGroupHeader.Rebuild();

            // Rows start just below the header border. offsetY is negative and grows more negative
            // as rows are added.
            var offsetY = -mGroupHeader.Border.GetComponent<Renderer>().bounds.size.y;
            var fullOffsetY = offsetY;
            bool first = true;
            foreach (FlowLegendInfoBaseItem item in Items)
            {
                item.BackColor = GroupColor;
                item.LegendHeaderMode = LegendHeaderMode;
                item.Rebuild();
                item.gameObject.SetParent(gameObject, true);
                item.transform.localPosition = new Vector3(0, offsetY, 0);
                // A separator line goes above every row except the first, and except a row that
                // follows one with OmitSeparator set.
                if (!first)
                {
                    GameObject line = (GameObject)Instantiate(Line);
                    line.gameObject.SetParent(gameObject, true);
                    line.transform.localPosition = new Vector3(0, offsetY, 0);
                }
                first = item.OmitSeparator;
                // Rows stack by their own Size.y. For example, a border of 1 with rows of 2 and 3
                // gives offsets -1 and -3, ending at -6.
                offsetY -= item.Size.y;
            }
            mBottom.transform.localPosition = new Vector3(0, offsetY, 0);
            // The middle strip is centred between the header bottom and the end offset, and
            // stretched to that span. With the numbers above it is centred at -3.5 with a span of
            // 5.
            mMiddle.transform.localPosition = new Vector3(0, (fullOffsetY + offsetY) * 0.5f, 0);
            mMiddle.transform.localScale = new Vector3(1, 1, (fullOffsetY - offsetY) / mMiddle.GetComponent<Renderer>().bounds.size.y);
            Height = -offsetY;
            mGroupHeader.gameObject.SetParent(gameObject, true);
            mMiddle.SetParent(gameObject, true);
            mBottom.SetParent(gameObject, true);
        }
    }
}
