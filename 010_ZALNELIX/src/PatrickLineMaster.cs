/*
 * Maintains two tiers of spline objects: primary splines built from a data list, and secondary
 * splines built from the selected primary's nested data. Selecting a spline hides every primary
 * and rebuilds the secondaries. Clearing the selection destroys the secondaries and shows the
 * primaries again. The stored relative angle is pushed to every spline whenever it is set or a
 * tier is rebuilt. Collision resolution groups the columns at one index across the active tier and
 * spreads overlapping ones apart by angular offsets.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using evvoLin.Platform.Entity;
using System.Linq;

public class PatrickLineMaster
{
    private PatrickControlScript mOwner;
    
    private float mRelativeAngle = 0;
    
    private PatrickSpline mSelectedSpline;
    
    private List<PatrickSpline> mPrimarySplines;
    private List<PatrickSpline> mSecondarySplines;
    
    public PatrickLineMaster(GameObject parent, PatrickControlScript owner)
    {
        mOwner = owner;
        
        mPrimarySplines = new List<PatrickSpline>();
        mSecondarySplines = new List<PatrickSpline>();
    }
    
    #region Props
    
    public float RelativeAngle
    {
        get { return mRelativeAngle; }
        set 
        {
            mRelativeAngle = value; 
            // The angle is reapplied on every set, even when the value is unchanged.
            ApplyAngle(mRelativeAngle); 
        }
    }
    
    public PatrickSpline SelectedSpline
    {
        get { return mSelectedSpline; }
        set 
        {
            // Reassigning the current spline does nothing, so its secondaries are not rebuilt
            // needlessly.
            if (mSelectedSpline != value)
            {
                mSelectedSpline = value;
                SelectMainSpline(mSelectedSpline);
            }
        }
    }
    
    public string SelectedSplineKey
    {
        get { return mSelectedSpline == null ? String.Empty : mSelectedSpline.Key; }
        // Only primaries are searched. A key that matches none yields null, which deselects and
        // makes the primaries visible again.
        set { SelectedSpline = mPrimarySplines.FirstOrDefault(s => s.Key == value); }
    }
    #endregion
    
    public void Shutdown()
    {
        DestroyAllSplines();
    }
    
    public void TryPointsColisionsResolve()
    {
        if (SelectedSpline == null)
        {
            if (mPrimarySplines.Count > 1)
            {
                // The count comes from the first primary, and Cylinders[i] is read on every
                // primary, so each one needs at least that many. For example, 8 cylinders give a
                // 45 degree sector.
                var cylCount = mPrimarySplines[0].Cylinders.Count;
                for (int i = 0; i < cylCount; i++)
                {
                    TryPointsListColisionsResolve(mPrimarySplines.Select(spl => spl.Cylinders[i]).ToList(), 360.0f / cylCount);
                }
            }
        }
        else
        {
            for (int i = 0; i < SelectedSpline.Cylinders.Count; i++)
            {
                TryPointsListColisionsResolve(mSecondarySplines.Select(spl => spl.Cylinders[i]).ToList(), 
                                              360.0f / SelectedSpline.Cylinders.Count);
            }
        }
    }
    
    public void TryPointsListColisionsResolve(List<PatrickColumn> pts, float sectorAngle)
    {
        // Sorting by radius places inner columns first. All offsets are reset so that earlier
        // results do not accumulate.
        pts = pts.OrderBy(cl => cl.Radius).ToList();
        foreach (var p in pts)
        {
            p.AngleOffset = 0;
        }
        for (int i = 1; i < pts.Count; i++)
        {
            // This skips a column whose diameter divided by its circumference exceeds the sector
            // angle in radians. For example, diameter 1 and radius 1 give about 0.159, which is
            // below 0.785 for 45 degrees, so the column is processed.
            if (pts[i].PointDiameter / pts[i].Radius / 2.0f / Mathf.PI > sectorAngle * Mathf.Deg2Rad)
                continue;
            var colIndexList = DetermineColisions(pts, i);
            if (colIndexList.Count > 0)
            {   
                // The push goes opposite to the previous column's offset, and positive when that
                // offset is zero or negative.
                var dir = pts[i - 1].AngleOffset > 0 ? -1 : 1;
                float dangle = 0;
                foreach (var index in colIndexList)
                {
                    // The required gap is raised by the collider's own offset in the chosen
                    // direction, and the largest value over all colliders wins.
                    var delta = GetGapAngle(pts[i], pts[index]);
                    delta += dir * pts[index].AngleOffset;
                    if (dangle < delta)
                        dangle = delta;
                }
                pts[i].AngleOffset = dangle * dir;
            }
        }
    }
    
    /// <summary>
    /// Only earlier, smaller-radius columns are tested, against the current column's diameter.
    /// </summary>
    private List<int> DetermineColisions(List<PatrickColumn> pts, int index)
    {
        var res = new List<int>();
        for (int i = 0; i < index; i++)
        {
            if ((pts[i].RealPosition - pts[index].RealPosition).magnitude < pts[index].PointDiameter)
            {
                res.Add(i);
            }
        }
        return res;
    }
    
    private float GetGapAngle(PatrickColumn p1, PatrickColumn p2)
    {
        // The law of cosines gives the angle at the center between two radii whose chord equals
        // p1's diameter. With both radii 1 and diameter 1, the cosine is 0.5, giving 60 degrees.
        var r =(Mathf.Acos((p1.Radius * p1.Radius + p2.Radius * p2.Radius - p1.PointDiameter * p1.PointDiameter) /
                    p1.Radius / p2.Radius * 0.5f)) * Mathf.Rad2Deg;
        return r;
    }
    
    private void SelectMainSpline(PatrickSpline spline)
    {
        if (spline != null)
        {
            foreach (var spl in mPrimarySplines)
            {
                spl.IsVisible = false;
            }
            RecreateSecondarySplines(spline.DataRef.PatrickSpline1);
        }
        else
        {
            DestroySecondarySplines();
            foreach (var spl in mPrimarySplines)
            {
                spl.IsVisible = true;
            }
        }
    }
    
    public void RecreateAllSplines(List<evvoLin.Platform.Entity.PatrickSpline> data)
    {
        DestroyAllSplines();
        foreach (var pSpl in data)
        {
            mPrimarySplines.Add(new PatrickSpline(mOwner, pSpl, true));
        }
        // Newly built splines receive the stored angle.
        ApplyAngle(mRelativeAngle);
    }
    
    private void DestroyAllSplines()
    {
        // The field is cleared directly, bypassing the setter, so no secondary rebuild is
        // triggered.
        mSelectedSpline = null;
        while (mPrimarySplines.Count > 0)
        {   
            DestroySpline(mPrimarySplines[0]);
            mPrimarySplines.RemoveAt(0);
        }
        DestroySecondarySplines();
    }
    
    private void RecreateSecondarySplines(List<evvoLin.Platform.Entity.PatrickSpline> data)
    {
        DestroySecondarySplines();
        foreach (var pSpl in data)
        {
            mSecondarySplines.Add(new PatrickSpline(mOwner, pSpl, false));
        }
        ApplyAngle(mRelativeAngle);
    }
    
    private void DestroySecondarySplines()
    {
        while (mSecondarySplines.Count > 0)
        {   
            DestroySpline(mSecondarySplines[0]);
            mSecondarySplines.RemoveAt(0);
        }
    }
    
    private void DestroySpline(PatrickSpline spline)
    {
        spline.Suicide();
    }
    
    private void ApplyAngle(float angle)
    {
        foreach (var spl in mPrimarySplines)
        {
            spl.RelativeAngle = angle;
        }
        
        foreach (var spl in mSecondarySplines)
        {
            spl.RelativeAngle = angle;
        }
    }        
}
