/*
 * Draws an animated scale axis along one edge of a rectangle whose four corners are animated
 * bones, with one labelled tick line per data string. SetData picks the two bones for the chosen
 * edge and retargets the axis scale and position. It spaces the lines evenly between those bones,
 * reuses existing lines by index and destroys the surplus. Update advances the axis animations
 * each frame. Awake creates the line list and animators, so it must run before SetData or Visible.
 */
using Assets.Platform.Scripts.Animation;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PoolScale : MonoBehaviour
{
    private bool mVisible = true;
    private List<PoolScaleLine> mLines;

    private AnimatedVector3 mAxisScale;
    private AnimatedVector3 mAxisPosition;

    public ScaleType ScaleType;
    public GameObject ScaleAxis;
    public GameObject LineToInstantiate;
    public GameObject Offset;

    public Vector3 TextOffset;
    public Vector3 TextRotation;
    public TextAnchor TextAnchor;

    public bool Visible
    {
        get { return mVisible; }
        set
        {
            mVisible = value;
            // Pushes the flag to every current line; lines created later copy mVisible when they
            // are made.
            mLines.ForEach(line => { line.Visible = mVisible; });
        }
    }

    Vector3 AxisSize
    {
        // Gives the mesh size in local units, which turns an edge length into a scale factor.
        get { return ScaleAxis.GetComponent<MeshFilter>().sharedMesh.bounds.size; }
    }

    void Awake()
    {
        mAxisScale = new AnimatedVector3(() => ScaleAxis.transform.localScale, v3 => { ScaleAxis.transform.localScale = v3; });
        mAxisPosition = new AnimatedVector3(() => ScaleAxis.transform.position, v3 => { ScaleAxis.transform.position = v3; });
        mLines = new List<PoolScaleLine>();
    }

    void Update()
    {
        mAxisScale.Update();
        mAxisPosition.Update();
    }


    public void SetData(List<string> data, IHaveRangeAndBones rangeContainer)
    {
        AnimatedVector3 startBone = null;
        AnimatedVector3 endBone = null;
        switch (ScaleType)
        {
            case ScaleType.Left:
                startBone = rangeContainer.BoneLT;
                endBone = rangeContainer.BoneLB;
                break;
            case ScaleType.Right:
                startBone = rangeContainer.BoneRT;
                endBone = rangeContainer.BoneRB;
                break;
            case ScaleType.Top:
                startBone = rangeContainer.BoneLT;
                endBone = rangeContainer.BoneRT;
                break;
            case ScaleType.Bottom:
                startBone = rangeContainer.BoneLB;
                endBone = rangeContainer.BoneRB;
                break;
        }

        var size = endBone.TargetValue - startBone.TargetValue;
        // Only z is stretched; for example, an edge length of 6 and a mesh depth of 2 give a z
        // scale of 3, while x and y keep their values.
        mAxisScale.TargetValue = new Vector3(ScaleAxis.transform.localScale.x, ScaleAxis.transform.localScale.y, size.magnitude / AxisSize.z);
        mAxisPosition.TargetValue = (endBone.TargetValue + startBone.TargetValue) / 2 + Offset.transform.localPosition;
        // Max(…, 1) keeps one or zero items from dividing by zero or a negative count; five
        // strings over a length of 8 sit 2 apart.
        Vector3 lineTargetDist = (endBone.TargetValue - startBone.TargetValue) / Mathf.Max(data.Count - 1, 1);
        // Spacing by current values puts new lines where the edge is now, so they animate toward
        // their target.
        Vector3 lineCurrentDist = (endBone.CurrentValue - startBone.CurrentValue) / Mathf.Max(data.Count - 1, 1);

        var newLines = data.Select((s, i) =>
        {
            PoolScaleLine line;
            var targetValue = startBone.TargetValue + Offset.transform.localPosition + lineTargetDist * i;
            var currentValue = startBone.CurrentValue + Offset.transform.localPosition + lineCurrentDist * i;
            // Reused lines keep their current position and only get a new target, so they glide
            // there.
            if (mLines.Count > i)
            {
                line = mLines[i];
            }
            else
            {
                line = ((GameObject) Instantiate(LineToInstantiate)).GetComponent<PoolScaleLine>();
                line.gameObject.SetParent(gameObject, true);
                line.TextPosition = TextOffset;
                line.TextRotation = Quaternion.Euler(TextRotation);
                line.TextAnchor = TextAnchor;
                line.CreateText();
                line.Visible = mVisible;
                line.Position.CurrentValue = currentValue;
            }
            line.Position.TargetValue = targetValue;
            // A null or empty label gives a small tick, and any text gives a big one.
            line.LineType = string.IsNullOrEmpty(s) ? LineType.Small : LineType.Big;
            line.Text = s;
            return line;
        }).ToList();

        // Lines past the new count are destroyed; with 5 old lines and 3 strings, the last 2 go.
        foreach (var excess in mLines.Except(newLines))
        {
            Destroy(excess.gameObject);
        }

        mLines = newLines;
    }
}
