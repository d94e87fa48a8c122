/*
 * Lays out one pooled WorkingBox per data column under this object, spaced by a step taken from
 * the scene object named LastBox. Display settings are held in the m-fields; their setters push a
 * change to the existing boxes, and SetData copies them onto every box it places. Awake must load
 * the prefab before SetData needs to create boxes, and Refresh re-applies positions and replays
 * each box without the removal flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using evvoLin.Platform.Entity;

public class BoxCollection : MonoBehaviour
{
    UnityEngine.Object WorkingBox;
    List<WorkingBox> WorkingBoxList = new List<WorkingBox>();
    GameObject pLast;
    /// <summary>
    /// Found by name once and cached; the lookup repeats only while it returns null.
    /// </summary>
    GameObject Last
    {
        get
        {
            if (pLast != null)
                return pLast;

            return pLast = GameObject.Find("LastBox");
        }
    }
    /// <summary>
    /// Per-column step: LastBox's local position divided by 13, so a LastBox at (26,0,0) spaces the
    /// columns by (2,0,0).
    /// </summary>
    Vector3 Offset
    {
        get{
            return Last.transform.localPosition / 13;
        }
    }
    public Vector3 mGraphOffset;
    /// <summary>
    /// Setting the offset repositions the existing boxes at once; the other setters only forward
    /// their value to each box.
    /// </summary>
    public Vector3 GraphOffset
    {
        set
        {
            mGraphOffset = value;
            RefreshBasePosition();
        }
    }

    public float mBaseRotation = 0;
    public float BaseRotation
    {
        set
        {
            mBaseRotation = value;

            WorkingBoxList.ForEach(workingBox => {
                workingBox.BaseRotation = value;
            });
        }
    }

    public float mBaseScale;
    public float BaseScale
    {
        set
        {
            mBaseScale = value;

            WorkingBoxList.ForEach(workingBox =>
            {
                workingBox.BaseScale = value;
            });
        }
    }

    public bool mUseAnimation = false;
    public bool UseAnimation
    {
        set
        {
            mUseAnimation = value;

            WorkingBoxList.ForEach(workingBox =>
            {
                workingBox.UseAnimation = value;
            });
        }
    }

    public bool mShowWorkTime = false;
    public bool ShowWorkTime
    {
        set
        {
            mShowWorkTime = value;

            WorkingBoxList.ForEach(workingBox =>
            {
                workingBox.ShowWorkTime = value;
            });
        }
    }

    public bool mBottomAligned = false;
    public bool BottomAligned
    {
        set
        {
            mBottomAligned = value;

            WorkingBoxList.ForEach(workingBox =>
            {
                workingBox.BottomAligned = value;
            });
        }
    }

    public float mTopYValue;
    public float TopYValue
    {
        set
        {
            mTopYValue = value;

            WorkingBoxList.ForEach(workingBox =>
            {
                workingBox.TopYValue = value;
            });
        }
    }

    void Awake()
    {
        WorkingBox = Resources.Load("WorkingBox", typeof(GameObject));
    }

    /// <summary>
    /// Reuses boxes by index and instantiates more only when the list is shorter than the data.
    /// </summary>
    public void SetData(List<DishGraphValue> columnDataList)
    {
        for (int i = 0; i < columnDataList.Count; i++)
        {
            var columnData = columnDataList[i];
            WorkingBox workingBox;
            if (WorkingBoxList.Count > i)
            {
                workingBox = WorkingBoxList[i];
            }
            else
            {
                GameObject go = (GameObject)GameObject.Instantiate(WorkingBox);
                workingBox = go.GetComponent<WorkingBox>();
                // Parented, layered and reset to an identity local transform, so the box starts at
                // this object's origin before its base position is applied.
                workingBox.gameObject.transform.parent = this.gameObject.transform;
                workingBox.gameObject.MoveToLayer(this.gameObject);
                workingBox.gameObject.transform.localPosition = Vector3.zero;
                workingBox.gameObject.transform.localRotation = Quaternion.identity;
                workingBox.gameObject.transform.localScale = Vector3.one;

                WorkingBoxList.Add(workingBox);
            }

            workingBox.BaseRotation = mBaseRotation;
            workingBox.BaseScale = mBaseScale;
            workingBox.TopYValue = mTopYValue;
            workingBox.UseAnimation = mUseAnimation;
            workingBox.BottomAligned = mBottomAligned;
            workingBox.ShowWorkTime = mShowWorkTime;
            // Column i sits at the graph offset plus i steps, matching RefreshBasePosition.
            workingBox.BasePosition = mGraphOffset + Offset * i;
            workingBox.ColumnData = columnData;
        }

        // Boxes past the data count are surplus: with five boxes and three columns, Skip(3) picks
        // the last two.
        List<WorkingBox> need2Remove = WorkingBoxList.Skip<WorkingBox>(columnDataList.Count).ToList<WorkingBox>();
        need2Remove.ForEach(workingBox => {
            WorkingBoxList.Remove(workingBox);
            // They leave the list, so later setters skip them, and they are scaled to zero and
            // refreshed with the true flag, which only the removal path passes.
            workingBox.BaseScale = 0;
            workingBox.Refresh(iTween.EaseType.easeOutSine, true);
        });
    }


    void RefreshBasePosition()
    {
        for (int i = 0; i < WorkingBoxList.Count; i++)
        {
            WorkingBoxList[i].BasePosition = mGraphOffset + Offset * i;
        }
    }

    public void Refresh()
    {
        RefreshBasePosition();

        foreach (WorkingBox workingBox in WorkingBoxList)
        {
            workingBox.Refresh(iTween.EaseType.easeOutSine, false);
        }
    }
}
