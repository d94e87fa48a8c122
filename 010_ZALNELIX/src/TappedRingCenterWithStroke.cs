/*
 * Builds and maintains a flat, extruded ring-like outline made of two opposite arcs joined by two
 * inward-bending curves, together with a simpler extruded collider of the same shape, and reports
 * taps on that collider. Awake wires up the mesh filter, renderer material and collider, registers
 * OnClick with InputMaster, then deactivates the object. Recreate rebuilds both meshes from the
 * public fields, but only while the object is active; otherwise it marks the shape dirty, and the
 * Enabled setter rebuilds it once the object is activated again. ApplyAngleSizes only updates the
 * two arc spans, so a Recreate call is still needed afterwards. Highlited and Colorize switch the
 * shader's fill and stroke colors.
 */
using UnityEngine;
using System.Linq;




public class TappedRingCenterWithStroke : MonoBehaviour
{
    /// <summary>
    /// The arcs are drawn at mBaseRadius + mInnerOffset, so with the defaults the outline sits at
    /// radius 9.5.
    /// </summary>
    public float mBaseRadius = 10.0f;
    public float mInnerOffset = -0.5f;
    /// <summary>
    /// Angular span in degrees of the arc centred on local +Z; the front arc is centred on 180
    /// degrees.
    /// </summary>
    public float mBackDeltaAngle = 90.0f;
    public float mFrontDeltaAngle = 60.0f;
    /// <summary>
    /// When set, Recreate rotates the object so that the back arc ends on the parent's +Z axis
    /// instead of being centred on it.
    /// </summary>
    public bool mBackRightAlignZ = true;
    public float mHeight = 3.0f;

    public float mStrokeWidth = 0.5f;
    /// <summary>
    /// Samples per arc and curve run in the render mesh; it must be positive because it divides
    /// both the arc spans and the curve ratio.
    /// </summary>
    public int mStepCount = 15;
    public int mColliderStepCount = 5;
    /// <summary>
    /// Blend weight between the curve pulled toward the origin (0) and the straight chord between
    /// the arcs (1).
    /// </summary>
    public float mCurvy = 0.5f;

    /// <summary>
    /// Set when Recreate is called on an inactive object, so the Enabled setter knows to rebuild
    /// when the object is shown.
    /// </summary>
    private bool mIsDurty;
    private bool mHighlited;
    public evvoLin.Platform.Entity.InquisitionHelpZoneName mName;
    public System.Action<string> mClick;

    private Mesh mMeshFilterMesh;
    private MeshCollider mCollider;
    private Material mMaterial;

    public TappedRingCenterWithStroke()
    {
    }

    public bool Highlited
    {

        get { return mHighlited; }
        set
        {
            // Colorize uses mMaterial, which is only assigned in Awake, so this setter must not
            // run before Awake.
            mHighlited = value; Colorize();
        }
    }

    public bool Enabled
    {
        get
        {
            return gameObject.activeSelf;
        }
        set
        {
            // Activating a dirty object rebuilds it at once; deactivating never touches the mesh.
            gameObject.SetActive(value);
            if (value == true && mIsDurty == true)
            {
                Recreate();
            }
        }
    }


    void Awake()
    {
        MeshFilter meshFilter = gameObject.GetComponent<MeshFilter>();
        if (meshFilter == null)
        {
            meshFilter = gameObject.AddComponent<MeshFilter>();
        }
        // Each instance gets its own mesh, which Recreate clears and refills instead of replacing.
        mMeshFilterMesh = new Mesh();
        meshFilter.sharedMesh = mMeshFilterMesh;

        if (gameObject.GetComponent<MeshRenderer>() == null)
        {
            MeshRenderer meshRenderer = gameObject.AddComponent<MeshRenderer>();
            mMaterial = new Material(Shader.Find("Custom/StrokedOpacity"));
            meshRenderer.material = mMaterial;
        }
        else
        {
            // Reading .material gives this renderer its own material instance, so the colour
            // changes in Colorize do not spread to other objects.
            mMaterial = gameObject.GetComponent<MeshRenderer>().material;
        }
        // Draws this material one step later in the render queue than its shader default.
        mMaterial.renderQueue++;
        Colorize();

        mCollider = gameObject.GetComponent<MeshCollider>();
        if (mCollider == null)
        {
            mCollider = gameObject.AddComponent<MeshCollider>();
        }
        // Placeholder collider mesh; Recreate destroys it before it installs the real one.
        mCollider.sharedMesh = new Mesh();

        InputMaster.Instance.AddPointClickEventHandler(mCollider,
            new InputMaster.PointClickEventHandler(OnClick)
        );

        // The object starts inactive, so a first Recreate call only sets mIsDurty until Enabled is
        // set to true.
        Enabled = false;
    }

    void Destroy()
    {
        // InputMaster may already be gone during teardown, so unregistering is skipped in that
        // case.
        if (InputMaster.Instance != null)
        {
            InputMaster.Instance.RemovePointClickHandler(mCollider);
        }
    }



    /// <summary>
    /// Unwraps each start angle below its end angle in 360 degree steps before taking the span; for
    /// example, back angles 350 and 10 give -10 and 10, so the span is 20. Equal angles give a span
    /// of 0.
    /// </summary>
    public void ApplyAngleSizes(float backFirstAngle, float backSecondAngle, float frontFirstAngle, float frontSecontAngle)
    {
        while (backFirstAngle > backSecondAngle)
        {
            backFirstAngle -= 360.0f;
        }
        mBackDeltaAngle = backSecondAngle - backFirstAngle;

        while (frontFirstAngle > frontSecontAngle)
        {
            frontFirstAngle -= 360.0f;
        }
        mFrontDeltaAngle = frontSecontAngle - frontFirstAngle;
    }

    public void Recreate()
    {
        // Only the active flag is checked, so a later activation through Enabled finishes the
        // work.
        if (Enabled == false)
        {
            //lazy recreation: if is not enabled flog it as durty and exit
            mIsDurty = true;
            return;
        }
        float radius = mBaseRadius + mInnerOffset;
        // Converts the stroke width from arc length into degrees at this radius: with the
        // defaults, 0.5 / 9.5 rad is about 3.02 degrees.
        float angularStrokeWidth = mStrokeWidth / radius * Mathf.Rad2Deg;

        float firstBackAngle = -mBackDeltaAngle * 0.5f;
        float secondBackAngle = firstBackAngle + angularStrokeWidth;
        // The arc samples stay one stroke width inside each arc end: with the defaults, (90 -
        // 6.03) / 15 gives steps of about 5.6 degrees.
        float deltaBackAngle = (mBackDeltaAngle - 2 * angularStrokeWidth) / mStepCount;

        float lastBackAngle = mBackDeltaAngle * 0.5f;

        // The front arc is centred on 180 degrees; with a 60 degree span it runs from 150 to 210.
        float firstFrontAngle = 180.0f - mFrontDeltaAngle * 0.5f;
        float secondFrontAngle = firstFrontAngle + angularStrokeWidth;
        float deltaFrontAngle = (mFrontDeltaAngle - 2 * angularStrokeWidth) / mStepCount;

        float lastFrontAngle = 180.0f + mFrontDeltaAngle * 0.5f;

        // The outline at full radius has four runs (back arc, curve, front arc, curve), each made
        // of one corner point plus mStepCount + 1 samples; the inset loop leaves out the corners.
        // With 15 steps this gives 68 + 64 = 132 cap points.
        int vertexCountInnerRaw = (mStepCount + 1);
        int vertexCountInner = (vertexCountInnerRaw + 1) * 4;
        int vertexCountOuter = vertexCountInnerRaw * 4;
        int vertexCount = vertexCountInner + vertexCountOuter;

        Vector2[] triangleUVs = new Vector2[vertexCount];
        // One value per full-radius outline point; the extrusion later uses it as the second UV
        // coordinate of the walls.
        float[] exteriolIndicies = new float[vertexCountInner];

        //VertexPositions
        Vector3 rotateTip = new Vector3(0.0f, 0.0f, (mBaseRadius + mInnerOffset));

        Vector3[] vertexPositionsInner = new Vector3[vertexCountInner];

        Vector3 backFirstSegment = Quaternion.AngleAxis(firstBackAngle, Vector3.up) * rotateTip;
        Vector3 backMiddleSegment = Quaternion.AngleAxis(lastBackAngle, Vector3.up) * rotateTip;
        Vector3 frontFirstSegment = Quaternion.AngleAxis(firstFrontAngle, Vector3.up) * rotateTip;
        Vector3 frontMiddleSegment = Quaternion.AngleAxis(lastFrontAngle, Vector3.up) * rotateTip;

        // Run k starts at index (mStepCount + 2) * k with its corner point: the exact arc ends,
        // without the stroke inset.
        vertexPositionsInner[(vertexCountInnerRaw + 1) * 0] = backFirstSegment;
        vertexPositionsInner[(vertexCountInnerRaw + 1) * 1] = backMiddleSegment;

        vertexPositionsInner[(vertexCountInnerRaw + 1) * 2] = frontFirstSegment;
        vertexPositionsInner[(vertexCountInnerRaw + 1) * 3] = frontMiddleSegment;

        triangleUVs[(vertexCountInnerRaw + 1) * 0] = new Vector2(0.0f, 0.0f);
        triangleUVs[(vertexCountInnerRaw + 1) * 1] = new Vector2(1.0f, 0.0f);
        triangleUVs[(vertexCountInnerRaw + 1) * 2] = new Vector2(1.0f, 1.0f);
        triangleUVs[(vertexCountInnerRaw + 1) * 3] = new Vector2(0.0f, 1.0f);
        exteriolIndicies[(vertexCountInnerRaw + 1) * 0] = 0.0f;
        exteriolIndicies[(vertexCountInnerRaw + 1) * 1] = 1.0f;
        exteriolIndicies[(vertexCountInnerRaw + 1) * 2] = 0.0f;
        exteriolIndicies[(vertexCountInnerRaw + 1) * 3] = 1.0f;

        for (int i = 0; i < vertexCountInnerRaw; ++i)
        {
            // Arc samples run from one stroke width past the arc start to one stroke width before
            // its end, since deltaBackAngle * mStepCount equals the span minus both insets.
            vertexPositionsInner[1 + i + (vertexCountInnerRaw + 1) * 0] = Quaternion.AngleAxis(secondBackAngle + deltaBackAngle * i, Vector3.up) * rotateTip;
            vertexPositionsInner[1 + i + (vertexCountInnerRaw + 1) * 2] = Quaternion.AngleAxis(secondFrontAngle + deltaFrontAngle * i, Vector3.up) * rotateTip;

            float ratio = (float)i / (float)mStepCount;
            // At ratio 0 this gives backMiddleSegment and at ratio 1 frontFirstSegment; in
            // between, the sqrt and squared weights pull the curve toward the origin, and mCurvy
            // blends it back toward the straight chord.
            vertexPositionsInner[1 + i + (vertexCountInnerRaw + 1) * 1] = Vector3.Lerp(
                Vector3.Lerp(Vector3.Lerp(backMiddleSegment, Vector3.zero, Mathf.Sqrt(ratio)), frontFirstSegment, ratio * ratio),
                Vector3.Lerp(backMiddleSegment, frontFirstSegment, ratio),
                mCurvy
            );
            // The ratio is reversed here so this curve runs from the front arc's end back to the
            // back arc's start, which closes the loop in order.
            vertexPositionsInner[1 + i + (vertexCountInnerRaw + 1) * 3] = Vector3.Lerp(
                Vector3.Lerp(Vector3.Lerp(backFirstSegment, Vector3.zero, Mathf.Sqrt(1.0f - ratio)), frontMiddleSegment, (1.0f - ratio) * (1.0f - ratio)),
                Vector3.Lerp(backFirstSegment, frontMiddleSegment, 1.0f - ratio),
                mCurvy
            );

            // Corner points sit on the UV square's corners, while samples span 0.3 to 0.7 along
            // the matching side.
            triangleUVs[1 + i + (vertexCountInnerRaw + 1) * 0] = new Vector2(0.3f + 0.4f * ratio, 0.0f);
            triangleUVs[1 + i + (vertexCountInnerRaw + 1) * 2] = new Vector2(0.3f + 0.4f * (1.0f - ratio), 1.0f);

            triangleUVs[1 + i + (vertexCountInnerRaw + 1) * 1] = new Vector2(1.0f, 0.3f + 0.4f * ratio);
            triangleUVs[1 + i + (vertexCountInnerRaw + 1) * 3] = new Vector2(0.0f, 0.3f + 0.4f * (1.0f - ratio));

            exteriolIndicies[1 + i + (vertexCountInnerRaw + 1) * 0] = 0.3f + 0.4f * ratio;
            exteriolIndicies[1 + i + (vertexCountInnerRaw + 1) * 2] = 0.3f + 0.4f * (1.0f - ratio);

            exteriolIndicies[1 + i + (vertexCountInnerRaw + 1) * 1] = 0.3f + 0.4f * ratio;
            exteriolIndicies[1 + i + (vertexCountInnerRaw + 1) * 3] = 0.3f + 0.4f * (1.0f - ratio);
        }

        // The second loop lies mStrokeWidth closer to the centre and, below, its curve anchors
        // also move inward by one angular stroke width.
        Vector3 rotateTipOuter = new Vector3(0.0f, 0.0f, (mBaseRadius + mInnerOffset - mStrokeWidth));

        Vector3[] vertexPositionsOuter = new Vector3[vertexCountOuter];

        backFirstSegment = Quaternion.AngleAxis(firstBackAngle + angularStrokeWidth, Vector3.up) * rotateTipOuter;
        backMiddleSegment = Quaternion.AngleAxis(lastBackAngle - angularStrokeWidth, Vector3.up) * rotateTipOuter;
        frontFirstSegment = Quaternion.AngleAxis(firstFrontAngle + angularStrokeWidth, Vector3.up) * rotateTipOuter;
        frontMiddleSegment = Quaternion.AngleAxis(lastFrontAngle - angularStrokeWidth, Vector3.up) * rotateTipOuter;

        for (int i = 0; i < vertexCountInnerRaw; ++i)
        {
            vertexPositionsOuter[i + vertexCountInnerRaw * 0] = Quaternion.AngleAxis(firstBackAngle + angularStrokeWidth + deltaBackAngle * i, Vector3.up) * rotateTipOuter;
            vertexPositionsOuter[i + vertexCountInnerRaw * 2] = Quaternion.AngleAxis(firstFrontAngle + angularStrokeWidth + deltaFrontAngle * i, Vector3.up) * rotateTipOuter;

            float ratio = (float)i / (float)mStepCount;
            vertexPositionsOuter[i + vertexCountInnerRaw * 1] = Vector3.Lerp(
                Vector3.Lerp(Vector3.Lerp(backMiddleSegment, Vector3.zero, Mathf.Sqrt(ratio)), frontFirstSegment, ratio * ratio),
                Vector3.Lerp(backMiddleSegment, frontFirstSegment, ratio),
                mCurvy
            );
            vertexPositionsOuter[i + vertexCountInnerRaw * 3] = Vector3.Lerp(
                Vector3.Lerp(Vector3.Lerp(backFirstSegment, Vector3.zero, Mathf.Sqrt(1.0f - ratio)), frontMiddleSegment, (1.0f - ratio) * (1.0f - ratio)),
                Vector3.Lerp(backFirstSegment, frontMiddleSegment, 1.0f - ratio),
                mCurvy
            );
            // The inset loop's UVs map onto the inner square from 0.3 to 0.7, inside the outline's
            // UVs.
            triangleUVs[vertexCountInner + i + vertexCountInnerRaw * 0] = new Vector2(0.3f + 0.4f * ratio, 0.30f);
            triangleUVs[vertexCountInner + i + vertexCountInnerRaw * 2] = new Vector2(0.3f + 0.4f * (1.0f - ratio), 0.70f);
            triangleUVs[vertexCountInner + i + vertexCountInnerRaw * 1] = new Vector2(0.7f, 0.3f + 0.4f * ratio);
            triangleUVs[vertexCountInner + i + vertexCountInnerRaw * 3] = new Vector2(0.3f, 0.3f + 0.4f * (1.0f - ratio));
        }

        // Both loops go in as closed constraint segments in the x/z plane, so the triangulation
        // keeps the stroke band and the inner area as separate edges.
        TriangleNet.Geometry.InputGeometry inputGeomerty = new TriangleNet.Geometry.InputGeometry();
        foreach (Vector3 vertex in vertexPositionsInner)
        {
            inputGeomerty.AddPoint(vertex.x, vertex.z);
        }
        for (int i = 0; i < vertexPositionsInner.Length; ++i)
        {
            inputGeomerty.AddSegment(i, (i + 1) % vertexPositionsInner.Length, 0);
        }
        foreach (Vector3 vertex in vertexPositionsOuter)
        {
            inputGeomerty.AddPoint(vertex.x, vertex.z);
        }
        for (int i = 0; i < vertexPositionsOuter.Length; ++i)
        {
            // Segment indices are offset by vertexCountInner because the inset points were added
            // after all outline points.
            inputGeomerty.AddSegment(vertexCountInner + i, vertexCountInner + (i + 1) % vertexPositionsOuter.Length, 0);
        }
        TriangleNet.Mesh triangleNetMesh = new TriangleNet.Mesh();
        triangleNetMesh.Triangulate(inputGeomerty);



        // Edges close the full-radius outline only; the walls hang from this loop, not from the
        // inset one.
        Edge[] edges = new Edge[vertexCountInner];
        for (int i = 0; i < vertexCountInner; ++i)
        {
            edges[i] = new Edge()
            {
                mIndex0 = i,
                mIndex1 = (i + 1) % (vertexCountInner)
            };
        }

        // Four wall levels from the top down: the top, one stroke width down, one stroke width
        // above the bottom, and the bottom at -mHeight.
        Matrix4x4[] shapeStack = new Matrix4x4[] {
            Matrix4x4.TRS(new Vector3(0.0f, -0.0f, 0.0f), Quaternion.identity, Vector3.one),
            Matrix4x4.TRS(new Vector3(0.0f,  -mStrokeWidth, 0.0f), Quaternion.identity, Vector3.one),
            Matrix4x4.TRS(new Vector3(0.0f, -(mHeight - mStrokeWidth), 0.0f), Quaternion.identity, Vector3.one),
            Matrix4x4.TRS(new Vector3(0.0f, -mHeight, 0.0f), Quaternion.identity, Vector3.one)
        };
        // Used as the first UV coordinate of each wall level, matching the 0.3/0.7 split used on
        // the cap.
        float[] exteriolScale = new float[] { 0.0f, 0.3f, 0.7f, 1.0f };

        Vector3[] extrudedVertices = new Vector3[vertexCountInner * 4];
        Vector2[] extrudedUVs = new Vector2[vertexCountInner * 4];

        // Two triangles per edge between each pair of neighbouring levels: with 15 steps, 68 edges
        // * 3 bands * 6 indices = 1224.
        int[] extrudedTriangles = new int[(edges.Length * (shapeStack.Length - 1) * 6)];

        int shapeNext = 0;
        int shapePrevious = 0;
        int extrudedTriangleIndex = 0;

        for (int shapeIndex = 0; shapeIndex < shapeStack.Length; ++shapeIndex)
        {
            for (int i = 0; i < vertexPositionsInner.Length; ++i)
            {
                extrudedVertices[shapeIndex * vertexPositionsInner.Length + i] = shapeStack[shapeIndex].MultiplyPoint(vertexPositionsInner[i]);
                extrudedUVs[shapeIndex * vertexPositionsInner.Length + i] = new Vector2(exteriolScale[shapeIndex], exteriolIndicies[i]);
            }

            if (shapeIndex != 0)
            {
                foreach (Edge e in edges)
                {
                    // Each edge forms a quad between the previous and current level, split into
                    // two triangles.
                    extrudedTriangles[extrudedTriangleIndex] = shapePrevious + e.mIndex0;
                    extrudedTriangles[extrudedTriangleIndex + 1] = shapeNext + e.mIndex1;
                    extrudedTriangles[extrudedTriangleIndex + 2] = shapePrevious + e.mIndex1;
                    extrudedTriangles[extrudedTriangleIndex + 3] = shapePrevious + e.mIndex0;
                    extrudedTriangles[extrudedTriangleIndex + 4] = shapeNext + e.mIndex0;
                    extrudedTriangles[extrudedTriangleIndex + 5] = shapeNext + e.mIndex1;
                    extrudedTriangleIndex += 6;
                }
            }
            shapePrevious = shapeNext;
            shapeNext += vertexPositionsInner.Length;
        }

        Vector3[] resultVertices = new Vector3[triangleNetMesh.Vertices.Count + extrudedVertices.Length];
        Vector2[] resultUVs = new Vector2[triangleNetMesh.Vertices.Count + extrudedVertices.Length];
        int[] resultTriangles = new int[triangleNetMesh.Triangles.Count * 3 + extrudedTriangles.Length];

        int index = 0;
        foreach (TriangleNet.Data.Vertex vertex in triangleNetMesh.Vertices)
        {
            resultVertices[index++] = new Vector3((float)vertex.X, 0.0f, (float)vertex.Y);
        }
        // Wall indices are relative to extrudedVertices, so they are shifted past the triangulated
        // cap vertices below.
        int extrudedMeshIndexOffset = index;
        for (int i = 0; i < extrudedVertices.Length; ++i)
        {
            resultVertices[index++] = extrudedVertices[i];
        }

        // Cap UVs are copied by input order and wall UVs start at triangleUVs.Length, so UVs line
        // up with vertices only while the triangulated vertex count equals vertexCount.
        for (int i = 0; i < triangleUVs.Length; ++i)
        {
            resultUVs[i] = triangleUVs[i];
        }

        for (int i = 0; i < extrudedUVs.Length; ++i)
        {
            resultUVs[i + triangleUVs.Length] = extrudedUVs[i];
        }

        int iTriangle = 0;
        foreach (TriangleNet.Data.Triangle t in triangleNetMesh.Triangles)
        {
            // Takes each triangle's corners in reverse order, which flips the winding of the cap
            // faces.
            resultTriangles[iTriangle++] = t.P2;
            resultTriangles[iTriangle++] = t.P1;
            resultTriangles[iTriangle++] = t.P0;
        }
        for (int i = 0; i < extrudedTriangles.Length; ++i)
        {
            resultTriangles[iTriangle++] = extrudedTriangles[i] + extrudedMeshIndexOffset;
        }







        // Clearing first lets the vertex and triangle arrays be replaced even when their sizes
        // change.
        mMeshFilterMesh.Clear();
        mMeshFilterMesh.name = "TappedCircle?";
        mMeshFilterMesh.vertices = resultVertices;
        mMeshFilterMesh.uv = resultUVs;
        mMeshFilterMesh.triangles = resultTriangles;










        // The collider outline uses mColliderStepCount samples per run with no corner points and
        // no stroke inset; i stops one step short, so each run ends before its span is complete.
        float stepBackAngle = (mBackDeltaAngle / (float)(mColliderStepCount));
        float stepFrontAngle = (mFrontDeltaAngle / (float)(mColliderStepCount));

        vertexPositionsInner = new Vector3[mColliderStepCount * 4];
        for (int i = 0; i < mColliderStepCount; ++i)
        {
            vertexPositionsInner[i + mColliderStepCount * 0] = Quaternion.AngleAxis(firstBackAngle + stepBackAngle * i, Vector3.up) * rotateTip;
            vertexPositionsInner[i + mColliderStepCount * 2] = Quaternion.AngleAxis(firstFrontAngle + stepFrontAngle * i, Vector3.up) * rotateTip;

            float ratio = (float)i / (float)(mColliderStepCount);
            // The collider curves reuse the four anchors last assigned for the inset loop.
            vertexPositionsInner[i + mColliderStepCount * 1] = Vector3.Lerp(
                Vector3.Lerp(
                    Vector3.Lerp(backMiddleSegment, Vector3.zero, Mathf.Sqrt(ratio)),
                    frontFirstSegment,
                    ratio * ratio
                ),
                Vector3.Lerp(backMiddleSegment, frontFirstSegment, ratio),
                mCurvy
            );
            vertexPositionsInner[i + mColliderStepCount * 3] = Vector3.Lerp(
                Vector3.Lerp(
                    Vector3.Lerp(backFirstSegment, Vector3.zero, Mathf.Sqrt(1.0f - ratio)),
                    frontMiddleSegment,
                    (1.0f - ratio) * (1.0f - ratio)
                ),
                Vector3.Lerp(backFirstSegment, frontMiddleSegment, 1.0f - ratio),
                mCurvy
            );

        }
        //now get the precise triangulation

        inputGeomerty = new TriangleNet.Geometry.InputGeometry();
        foreach (Vector3 vertex in vertexPositionsInner)
        {
            inputGeomerty.AddPoint(vertex.x, vertex.z);
        }
        for (int i = 0; i < vertexPositionsInner.Length; ++i)
        {
            inputGeomerty.AddSegment(i, (i + 1) % vertexPositionsInner.Length, 0);
        }
        triangleNetMesh = new TriangleNet.Mesh();
        triangleNetMesh.Triangulate(inputGeomerty);

        Mesh extruedMesh = new Mesh();
        extruedMesh.name = "ColliderTappedCircle?";
        // Cap of the collider shape at height 0, with triangles reversed as for the render mesh
        // and all UVs set to zero.
        extruedMesh.vertices = triangleNetMesh.Vertices.Select((v) => new Vector3((float)v.X, 0.0f, (float)v.Y)).ToArray();
        extruedMesh.uv = Enumerable.Repeat(new Vector2(0.0f, 0.0f), triangleNetMesh.Vertices.Count).ToArray();
        extruedMesh.triangles = triangleNetMesh.Triangles.SelectMany((t) => new int[]{
            t.P2,t.P1,t.P0
        }).ToArray();

        // Two levels, top and -mHeight, give the collider the full height with no stroke bands.
        shapeStack = new Matrix4x4[]
        {
            Matrix4x4.TRS(Vector3.zero, Quaternion.identity, Vector3.one),
            Matrix4x4.TRS(new Vector3(0.0f, -(mHeight), 0.0f), Quaternion.identity, Vector3.one),
        };





        // The same mesh is passed as both source and target, so the extrusion result replaces the
        // flat cap.
        MeshExtrusion.ExtrudeMesh(extruedMesh, extruedMesh, shapeStack, false, false);

        // The previous collider mesh is detached before it is destroyed, so the collider never
        // refers to a destroyed mesh.
        if (mCollider.sharedMesh != null)
        {
            Mesh erasedMesh = mCollider.sharedMesh;
            mCollider.sharedMesh = null;
            GameObject.DestroyImmediate(erasedMesh);
        }


        // The collider is disabled while its mesh is swapped and enabled again afterwards.
        mCollider.enabled = false;
        mCollider.sharedMesh = null;
        mCollider.sharedMesh = extruedMesh;
        mCollider.enabled = true;


        if (mBackRightAlignZ)
        {
            // Turns the object by half the back span: with 90 degrees the arc moves from -45..45
            // to -90..0, so it ends on +Z.
            gameObject.transform.localRotation = Quaternion.AngleAxis(-mBackDeltaAngle * 0.5f, Vector3.up);
        }
        mIsDurty = false;
    }

    /// <summary>
    /// A pair of indices of neighbouring outline points, closing the outline from the last point
    /// back to the first.
    /// </summary>
    private struct Edge
    {
        public int mIndex0;
        public int mIndex1;
    }

    private void OnClick(Collider col, InputMaster.PointerClickArgs args)
    {
        // Subscribers receive the string form of mName; taps are ignored while no one is
        // subscribed.
        if (mClick != null)
        {
            mClick(mName.ToString());
        }
    }

    private void Colorize()
    {
        // The fill colour keeps the same partial alpha in both states; only the RGB of the fill
        // and stroke colours changes.
        if (mHighlited)
        {
            mMaterial.SetColor("_ColorFill", new Color(0.0f, 1.0f, 0.89411765f, 0.40392157f));
            mMaterial.SetColor("_ColorStroke", new Color(0.0f, 1.0f, 0.89411765f, 1.0f));
        }
        else
        {
            mMaterial.SetColor("_ColorFill", new Color(0.1764706f, 0.6039216f, 0.7137255f, 0.40392157f));
            mMaterial.SetColor("_ColorStroke", new Color(0.3137255f, 0.93333334f, 1.0f, 1.0f));
        }
    }
}
