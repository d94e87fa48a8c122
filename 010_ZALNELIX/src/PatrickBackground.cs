/*
 * Builds a ring-shaped plate mesh cut into equal sectors, and keeps one cloned figure object
 * centred on each axis sector. Setting SectorCount rebuilds the plate mesh and the figure list
 * together. Setting RelativeAngle passes the angle to every figure. SetColour recolours the
 * separate ring object.
 */
using System.Collections.Generic;
using UnityEngine;

public class PatrickBackground
{
    #region Fields

    private PatrickControlScript mOwner;

    private CloneHelper mFigureFactory;
    private List<PatrickFiguresSet> mFigures;
    private GameObject mSecrorsPlate;

    private int mSectorCount;
    private float mRelativeAngle;
    /// <summary>
    /// Gap in degrees between neighbouring sectors; the extrusion starts half of it past each
    /// sector's edge, so the gap is split evenly on both sides.
    /// </summary>
    private float mGapSize = 0.5f;
    /// <summary>
    /// Preferred angular width of one extrusion step; the real step is the sector width divided
    /// into whole steps.
    /// </summary>
    private float mSegmentTargetAngleSize = 2f;

    private Mesh mProfile;

    #endregion

    #region Constructors

    public PatrickBackground(GameObject parent, PatrickControlScript owner)
    {
        mOwner = owner;
        mProfile = mOwner.Profile;

        mFigureFactory = new CloneHelper(mOwner.FiguresTemplate);
        mFigures = new List<PatrickFiguresSet>();

        mSecrorsPlate = mOwner.PlateMesh;
        mSectorCount = 0;
        mRelativeAngle = 0;
    }

    #endregion

    #region Properties

    public int SectorCount
    {
        get { return mSectorCount; }
        set
        {
            // Assigning the current count does nothing, so an unchanged axis count does not
            // rebuild the mesh or the figures.
            if (mSectorCount != value)
            {
                mSectorCount = value;
                RecreateSectors(mSectorCount);
            }
        }
    }

    public float RelativeAngle
    {
        get { return mRelativeAngle; }
        set
        {
            mRelativeAngle = value;
            ApplyAngle(mRelativeAngle);
        }
    }

    #endregion

    #region Methods

    public void Shutdown()
    {

    }

    public void SetColour(Color? colour)
    {
        if (colour != null)
        {
            mOwner.BackgroundColourRing.GetComponent<Renderer>().material.color = colour.Value;
        }
        else
        {
            // A null colour sets a fixed neutral grey, used when no spline is selected.
            mOwner.BackgroundColourRing.GetComponent<Renderer>().material.color = new Color(88f / 255f, 88f / 255f, 88f / 255f);
        }
    }

    #endregion

    #region Internal

    private void RecreateSectors(int count)
    {
        // The plate gets four mesh sectors per axis, e.g. 6 axes give 24 sectors of 15 degrees
        // each.
        CreateMesh(count * 4);

        mFigures.Clear();
        // All GetNext calls for the new set are made between Begin and End.
        mFigureFactory.Begin();

        for (var i = 0; i < count; i++)
        {
            var figure = mFigureFactory.GetNext().GetComponent<PatrickFiguresSet>();
            // Each figure sits at the middle of its axis sector, e.g. 4 axes give 45, 135, 225 and
            // 315 degrees.
            figure.OriginAngle = (i + 0.5f) * 360f / count;
            mFigures.Add(figure);
        }

        mFigureFactory.End();

        // New figures take the current angle at once, rather than waiting for the next
        // RelativeAngle assignment.
        ApplyAngle(mRelativeAngle);
    }

    private void ApplyAngle(float angle)
    {
        foreach (var item in mFigures)
        {
            item.RelativeAngle = angle;
        }
    }

    private void CreateMesh(int sectorsCount)
    {
        var mesh = mSecrorsPlate.GetComponent<MeshFilter>().mesh;
        var sectors = new CombineInstance[sectorsCount];

        for (var i = 0; i < sectorsCount; i++)
        {
            sectors[i] = new CombineInstance
            {
                mesh = mProfile,
                transform = Matrix4x4.TRS(
                    Vector3.zero,
                    Quaternion.AngleAxis(360f / sectorsCount * i, Vector3.forward),
                    Vector3.one)
            };
        }

        mesh.CombineMeshes(sectors);
        // The combine runs first even with zero sectors, and the return comes before the division
        // by sectorsCount below.
        if (sectorsCount == 0)
        {
            return;
        }

        var segmentAngleSize = (360f / sectorsCount) - mGapSize;
        // If a segment is narrower than 2 degrees, a single step covers the whole segment.
        var segmentCount = Mathf.Max(1, (int)(segmentAngleSize / mSegmentTargetAngleSize));
        // One more matrix than steps, so both edges of the sector are included; e.g. 24 sectors
        // give 15 - 0.5 = 14.5 degrees, (int)(14.5 / 2) = 7 steps and 8 matrices.
        var extrusions = new Matrix4x4[segmentCount + 1];
        for (var i = 0; i <= segmentCount; i++)
        {
            // Step i lies at 14.5 / 7 * i + 0.25 degrees in that example, running from 0.25 to
            // 14.75.
            extrusions[i] = Matrix4x4.TRS(
                Vector3.zero,
                Quaternion.AngleAxis(segmentAngleSize / segmentCount * i + mGapSize * 0.5f, Vector3.forward),
                           Vector3.one);
        }

        MeshExtrusion.ExtrudeMesh(mesh, mesh, extrusions, false, false);
    }

    #endregion
}
