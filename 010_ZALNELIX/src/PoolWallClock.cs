/*
 * Paints up to two colored value ranges as segments of a clock-face material and writes their
 * labels in a centered two-line legend. Awake creates the legend text object. Assigning
 * PoolValueGroups recomputes the segment angles and the text. MaxTime must already be set at that
 * point, because every range is scaled by it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PoolWallClock : MonoBehaviour
{
    [SerializeField]
    Color mBackgroundColor;

    [SerializeField]
    GameObject mClock;

    [SerializeField]
    GameObject mLegend;

    Material mClockMaterial;

    GameObject mTextObject;

    Material ClockMaterial
    {
        get
        {
            if (mClockMaterial != null)
                return mClockMaterial;

            // Cached so every property set below writes to the same material instance.
            return mClockMaterial = mClock.GetComponent<Renderer>().materials[0];
        }
    }


    public float MaxTime { private get; set; }
    public IEnumerable<PoolValueGroup> PoolValueGroups
    {
        set
        {
            // At least one group is required, since First throws on an empty sequence. Only the
            // first two groups are drawn.
            var group0 = value.First();
            // Range values become angles as a fraction of a full turn. With MaxTime 60, the range
            // 15..30 gives angle0 = π/2 and angle1 = π.
            var angle0 = group0.Range.From / MaxTime * 2 * Mathf.PI;
            var angle1 = group0.Range.To / MaxTime * 2 * Mathf.PI;
            var text0 = string.Format(group0.Format, group0.Range.From, group0.Range.To);

            ClockMaterial.SetColor("_Color0", mBackgroundColor);
            // The segment floats are widths laid out in order: background up to angle0, then the
            // group color for angle1 - angle0, then background again.
            ClockMaterial.SetFloat("_SegmentAngle0", angle0);
            ClockMaterial.SetColor("_Color1", group0.Color);
            ClockMaterial.SetFloat("_SegmentAngle1", angle1 - angle0);
            ClockMaterial.SetColor("_Color2", mBackgroundColor);

            var text1 = string.Empty;

            var group1 = value.ElementAtOrDefault(1);
            if (group1 != null)
            {
                var angle2 = group1.Range.From / MaxTime * 2 * Mathf.PI;
                var angle3 = group1.Range.To / MaxTime * 2 * Mathf.PI;
                text1 = string.Format(group1.Format, group1.Range.From, group1.Range.To);
                // Segment 2 is the background gap from the end of the first range to the start of
                // the second.
                ClockMaterial.SetFloat("_SegmentAngle2", angle2 - angle1);
                ClockMaterial.SetColor("_Color3", group1.Color);
                ClockMaterial.SetFloat("_SegmentAngle3", angle3 - angle2);
                ClockMaterial.SetColor("_Color4", mBackgroundColor);
            }
            else
            {
                // With a single group, segment 2 is a full turn of background, so the rest of the
                // dial stays empty.
                ClockMaterial.SetFloat("_SegmentAngle2", Mathf.PI * 2);
            }

            // Format receives From as {0} and To as {1}. With one group the second legend line is
            // empty.
            FlyingText.UpdateObject(mTextObject, string.Format("<justify=center>{0}\n{1}", text0, text1));
        }
    }

    void Awake()
    {
        mTextObject = FlyingText.GetObject(string.Empty, new Vector3(0, 0, 0.001f), Quaternion.Euler(0, 180, 0), 0.01f, 0.01f, TextAnchor.MiddleCenter, null, 1f);
        mTextObject.SetParent(mLegend, true);
    }
}
