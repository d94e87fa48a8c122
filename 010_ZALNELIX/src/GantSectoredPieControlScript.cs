/*
 * Builds a pie chart under RootRef from the element's sector list. Each sector gets an inner
 * segment. Outside small-preview mode each sector also gets an outer segment, a marker, a caption,
 * an extruded frame and a background plate. OnSetupView drives a full rebuild, and every object it
 * creates is recorded in mTrash and destroyed at the start of the next setup, so repeated setups
 * do not stack geometry. Each caption is placed by the quarter its sector's mid-angle falls in,
 * and that quarter also picks the frame path and the background layout. CreateMatricesRounded,
 * FindCurveParams and FillSection turn each frame path into a chain of transforms with rounded
 * corners, and the frame mesh is extruded along them.
 */
using System;
using System.Collections.Generic;
using Assets.Platform.Scripts.Core;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.Client;
using evvoLin.Platform.Mobile.Presentation;
using UnityEngine;

public class GantSectoredPieControlScript : ControlElementView<GantSectoredPieControl>
{
    public GameObject RootRef;
    public GameObject InnerSegmentRef;
    public GameObject OuterSegmentRef;
    public GameObject PimpkaRef;
    public GameObject FrameRef;
    public Collider BackgroundCollider;
    public GameObject AdditionalBackgroundPart;

    /// <summary>
    /// Angular gap in degrees between neighbouring segments; half of it is trimmed from each side
    /// of every segment.
    /// </summary>
    private float mGapSize = 2f;
    /// <summary>
    /// Desired angular step in degrees per segment slice; CreateSectors divides a segment's span by
    /// it to get the slice count.
    /// </summary>
    private float mTargetSegmentAngle = 5f;
    /// <summary>
    /// Corner radius of the second frame corner; it is also the margin between caption and frame
    /// and the corner radius of the background plate.
    /// </summary>
    private float mBigRadius = 0.004f;
    /// <summary>
    /// Corner radius of the first frame corner, the bend near the caption anchor.
    /// </summary>
    private float mSmallRadius = 0.002f;

    /// <summary>
    /// Every object created during a setup; ClearTrash destroys them all before the next build.
    /// </summary>
    private List<GameObject> mTrash;
    
    /// <summary>
    /// Optional parent view set by SetParent; when present, background clicks are raised through
    /// SceneScript on its behalf.
    /// </summary>
    private IElementView mGanttControl;

    /// <summary>
    /// Label for the region a caption sits in, chosen from the sector's mid-angle in
    /// CreateDescriptions; as the angle grows the labels run I, IV, III, II, so they do not follow
    /// angle order.
    /// </summary>
    private enum Quarters : int
    {
        I = 0,
        II = 1,
        III = 2,
        IV = 3
    }

    /// <summary>
    /// The trash list is created here so it exists before any OnSetupView call.
    /// </summary>
    void Awake()
    {
        mTrash = new List<GameObject>();
    }

    void Start()
    {
        // Clicks only arrive while the background collider is enabled, which OnSetupView limits to
        // small-preview mode.
        InputMaster.Instance.AddPointClickEventHandler(BackgroundCollider, OnBackgroundClic);
    }

    void OnDestroy()
    {
        // The input singleton can be null during teardown, in which case unregistering is skipped.
        if (InputMaster.Instance != null)
        {
            InputMaster.Instance.RemovePointClickHandler(BackgroundCollider);
        }
    }

    public void SetParent(IElementView elementView)
    {
        mGanttControl = elementView;
    }
    
    protected override void OnSetupView(GantSectoredPieControl element)
    {
        // Destroys everything from the previous setup first; without this each rebuild would add
        // another pie on top of the old one.
        ClearTrash();

        CreateSectors(Element.Sectors);
        if (!Element.IsSmallPreview)
        {
            CreateDescriptions(Element.Sectors);
        }

        AdditionalBackgroundPart.SetActive(!Element.IsSmallPreview);

        // The collider is on only in preview, matching the guard in OnBackgroundClic.
        BackgroundCollider.enabled = Element.IsSmallPreview;

        // The rotation is set before AlignToBounds so the alignment works on the already rotated
        // root.
        RootRef.transform.localEulerAngles = new Vector3(0, 180, 0);
        // The bounds run from the origin to ActualSize, since the centre is half the size.
        RootRef.AlignToBounds(new Bounds(ActualSize * 0.5f, ActualSize), true);
    }

    private void AddToTrash(GameObject go)
    {
        mTrash.Add(go);
    }

    private void ClearTrash()
    {
        foreach (var go in mTrash)
        {
            Destroy(go);
        }
        mTrash.Clear(); 
    }

    private void CreateSectors(List<GantSectorContent> sectors)
    {
        // Each sector gets an equal share of the circle, e.g. 4 sectors give 90 degrees; an empty
        // list builds nothing because the loop never runs.
        float angle = 360f / sectors.Count;
        // Slices per segment so each slice is at most about mTargetSegmentAngle: for 4 sectors (90
        // - 2) / 5 = 17.6, rounded up to 18.
        int smoothness = (int) Math.Ceiling( (angle - mGapSize) / mTargetSegmentAngle );
        
        for (int i = 0; i < sectors.Count; i++)
        {
            var innerObject = (GameObject)Instantiate(InnerSegmentRef);
            AddToTrash(innerObject);
            innerObject.SetActive(true);
            innerObject.SetParent(RootRef, true);
            var innerSegment = innerObject.GetComponent<SectoredPieSegment>();
            // Segment i spans from i*angle plus half the gap to (i+1)*angle minus half the gap,
            // e.g. 1 to 89 degrees for the first of four sectors, leaving 2 degrees between
            // neighbours.
            innerSegment.Selfgenerate(i * angle + 0.5f * mGapSize, (i + 1) * angle - 0.5f * mGapSize, smoothness);
            innerSegment.Colour = sectors[i].ColorARGB.ToColor();

            innerSegment.Text = sectors[i].InnerSectorText;

            // Outer segments reuse the same span and slice count but are given only the outer
            // text, no sector colour.
            if (!Element.IsSmallPreview)
            {
                var outerObject = (GameObject)Instantiate(OuterSegmentRef);
                AddToTrash(outerObject);
                outerObject.SetActive(true);
                outerObject.SetParent(RootRef, true);
                var outerSegment = outerObject.GetComponent<SectoredPieSegment>();
                outerSegment.Selfgenerate(i * angle + 0.5f * mGapSize, (i + 1) * angle - 0.5f * mGapSize, smoothness);

                outerSegment.Text = sectors[i].OuterSectorText;
            }
        }
    }

    private void CreateDescriptions(List<GantSectorContent> sectors)
    {
        float angle = 360f / sectors.Count;

        for (int i = 0; i < sectors.Count; i++)
        {
            // The marker sits at the sector's mid-angle, e.g. 45, 135, 225 and 315 degrees for
            // four sectors.
            float pointAngle = (i + 0.5f) * angle;

            var pointObject = (GameObject)Instantiate(PimpkaRef);
            pointObject.name = "point " + i;
            AddToTrash(pointObject);
            pointObject.SetActive(true);
            pointObject.SetParent(RootRef, true);

            // Turns the marker about its local Z to the mid-angle before its child anchors are
            // read below.
            pointObject.transform.localEulerAngles = new Vector3(0, 0, pointAngle);
            var pimpkaScript = pointObject.GetComponent<SectoredPiePimpka>();
            pimpkaScript.Colour = sectors[i].ColorARGB.ToColor();
            // Quarter from the mid-angle: above 270 is II, above 180 is III, above 90 is IV,
            // otherwise I. With four sectors 45 gives I, 135 gives IV, 225 gives III and 315 gives
            // II, and an angle of exactly 90 stays in I.
            Quarters quarter = Quarters.I;
            if (pointAngle > 270)
                quarter = Quarters.II;
            else if (pointAngle > 180)
                quarter = Quarters.III;
            else if (pointAngle > 90)
                quarter = Quarters.IV;

            // Both marker points are converted into RootRef's local space because the caption,
            // frame and background are children of RootRef positioned with local coordinates.
            Vector3 captionAnchor = RootRef.transform.InverseTransformPoint( pimpkaScript.CaptionAnchor.transform.position );
            Vector3 pimpkaInRoot = RootRef.transform.InverseTransformPoint(pimpkaScript.CaptionCylinder.transform.position);

            var textObject = new GameObject("text " + i);
            AddToTrash(textObject);
            textObject.SetParent(RootRef, true);
            var captionScript = textObject.AddComponent<SectoredPieTextElement>();
            captionScript.TextSize = 0.015f;
            captionScript.Caption = sectors[i].Description.ReplaceNToNewLine();
            // The caption size is multiplied by the text object's lossyScale, and this scaled size
            // drives the text offset, the frame path and the background plate.
            Vector3 captionSize = captionScript.Size;
            captionSize.Scale(textObject.transform.lossyScale);
            AlignCaptionText(textObject, captionAnchor, captionSize, quarter);
            // Rotation is applied after positioning; AlignCaptionText only sets the local
            // position.
            textObject.transform.localEulerAngles = new Vector3(0, 180, 0);

            var frameObject = (GameObject)Instantiate(FrameRef);
            AddToTrash(frameObject);
            frameObject.name = "frame " + i;
            frameObject.SetParent(RootRef, true);
            frameObject.SetActive(true);
            // The frame path runs from the marker's cylinder to the anchor and around the caption.
            GenerateFrame(frameObject, captionAnchor, pimpkaInRoot, captionSize, quarter);
            frameObject.GetComponent<Renderer>().material.color = sectors[i].ColorARGB.ToColor();
            //handle background

            var bgObject = new GameObject("BG " + i);
            // The background plate is a child of the frame and is not added to mTrash; it goes
            // when the frame is destroyed.
            bgObject.SetParent(frameObject, true);
            GenerateBG(bgObject, captionAnchor, captionSize, quarter);
            bgObject.GetComponent<Renderer>().material.color = sectors[i].ColorARGB.ToColor();

        }
    }

    private void AlignCaptionText(GameObject textObject, Vector3 anchor, Vector3 textSize, Quarters location)
    {
        switch (location)
        {
            case Quarters.I:
                textObject.transform.localPosition = anchor + new Vector3(-textSize.x / 2 - mBigRadius, textSize.y / 2, textSize.z);
                break;
            case Quarters.II:
                textObject.transform.localPosition = anchor + new Vector3(textSize.x / 2 + mBigRadius, textSize.y / 2, textSize.z);
                break;
            case Quarters.III:
                textObject.transform.localPosition = anchor + new Vector3(textSize.x / 2 + mBigRadius, -textSize.y / 2, textSize.z);
                break;
            case Quarters.IV:
                textObject.transform.localPosition = anchor + new Vector3(-textSize.x / 2 - mBigRadius, -textSize.y / 2, textSize.z);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Each case builds a four-point path: the marker, then a point mBigRadius under the anchor (I,
    /// II) or under the caption's bottom (III, IV), then a point across the caption width plus two
    /// radii, then a point level with the caption top (I, II) or the anchor (III, IV). The two
    /// inner points become rounded corners.
    /// </summary>
    private void GenerateFrame(GameObject frameObject, Vector3 anchor, Vector3 pimpka, Vector3 textSize, Quarters location)
    {
        var mat = new Matrix4x4[] {};

        // PI * radius /2 / 16 - length to moving by anchor or pimpka for circle corner
        switch (location)
        {
            case Quarters.I:
                mat = CreateMatricesRounded(new []
                {
                    pimpka, 
                    anchor + new Vector3(0, -mBigRadius, 0),
                    anchor + new Vector3(-textSize.x - 2*mBigRadius, -mBigRadius, 0),
                    anchor + new Vector3(-textSize.x - 2*mBigRadius, textSize.y, 0),
                });
                break;
            case Quarters.II:
                mat = CreateMatricesRounded(new[]
                {
                    pimpka, 
                    anchor + new Vector3(0, -mBigRadius, 0),
                    anchor + new Vector3(textSize.x + 2*mBigRadius, -mBigRadius, 0),
                    anchor + new Vector3(textSize.x + 2*mBigRadius, textSize.y, 0),
                });
                break;
            case Quarters.III:
                mat = CreateMatricesRounded(new[]
                {
                    pimpka,
                    anchor + new Vector3(0, -mBigRadius-textSize.y, 0), 
                    anchor + new Vector3(textSize.x + 2*mBigRadius, -textSize.y-mBigRadius, 0), 
                    anchor + new Vector3(textSize.x + 2*mBigRadius, 0, 0),
                });
                break;
            case Quarters.IV:
                mat = CreateMatricesRounded(new[]
                {
                    pimpka,
                    anchor + new Vector3(0, -mBigRadius - textSize.y, 0),
                    anchor + new Vector3(-textSize.x - 2*mBigRadius, -textSize.y-mBigRadius, 0),
                    anchor + new Vector3(-textSize.x - 2*mBigRadius, 0, 0),
                });
                break;
            default:
                break;
        }

        var mf = frameObject.GetComponent<MeshFilter>();
        var mesh = mf.mesh;
        // mf.mesh gives this object its own mesh instance, and that instance is passed as both
        // source and target of the extrusion along the 34 matrices.
        MeshExtrusion.ExtrudeMesh(mesh, mesh, mat, true, false);
    }

    /// <summary>
    /// Builds an 8-vertex plate behind the caption. Vertices 0 to 2 are square corners and vertices
    /// 3 to 7 trace a quarter circle of radius mBigRadius at the fourth corner, all fanned from
    /// vertex 0.
    /// </summary>
    private void GenerateBG(GameObject bgObject, Vector3 anchor, Vector3 textSize, Quarters location)
    {
        var vertices = new Vector3[8];
        var uvs = new Vector2[8];

        switch (location)
        {
            case Quarters.I:
                vertices[0] = anchor + new Vector3(-textSize.x - 2*mBigRadius, textSize.y + mBigRadius, 0);
                uvs[0] = new Vector2(1, 0);
                vertices[1] = anchor + new Vector3(0, textSize.y + mBigRadius, 0);
                uvs[1] = new Vector2(0, 0);
                vertices[2] = anchor + new Vector3(0, -mBigRadius, 0);
                uvs[2] = new Vector2(0, 1);

                // Each UV step is one radius as a fraction of the plate's width or height (text
                // size plus two radii), so the arc UVs stay within one step of the texture edge.
                var xStep = mBigRadius / (textSize.x + 2*mBigRadius);
                var yStep = mBigRadius / (textSize.y + 2 * mBigRadius);
                for (var i = 0; i <= 4; i++)
                {
                    // Arc points at 0, 22.5, 45, 67.5 and 90 degrees: in quarter I, i = 0 gives
                    // (-(w + r), -r) and i = 4 gives (-(w + 2r), 0) relative to the anchor, where
                    // w is the caption width and r is mBigRadius.
                    vertices[3 + i] = anchor + new Vector3(-(textSize.x + mBigRadius + Mathf.Sin(i*Mathf.PI/2/4) * mBigRadius),-mBigRadius * Mathf.Cos(i * Mathf.PI / 2 / 4), 0);
                    uvs[3 + i] = new Vector2(1 - (1 - Mathf.Sin(i * Mathf.PI / 2 / 4)) * xStep, 1 - (1 - Mathf.Cos(i * Mathf.PI / 2 / 4)) * yStep);
                }
                break;
            case Quarters.II:
                vertices[0] = anchor + new Vector3(0, -mBigRadius, 0);
                uvs[0] = new Vector2(1, 1);
                vertices[1] = anchor + new Vector3(0, textSize.y + mBigRadius, 0);
                uvs[1] = new Vector2(1, 0);
                vertices[2] = anchor + new Vector3(textSize.x + 2 * mBigRadius, textSize.y + mBigRadius, 0);
                uvs[2] = new Vector2(0, 0);

                // xStep and yStep are declared in case I; switch sections share one scope, so the
                // later cases reuse those variables and only assign them.
                xStep = mBigRadius / (textSize.x + 2*mBigRadius);
                yStep = mBigRadius / (textSize.y + 2*mBigRadius);
                for (var i = 0; i <= 4; i++)
                {
                    vertices[3 + i] = anchor + new Vector3(textSize.x + mBigRadius + Mathf.Cos(i * Mathf.PI / 2 / 4) * mBigRadius, -mBigRadius * Mathf.Sin(i * Mathf.PI / 2 / 4), 0);
                    uvs[3 + i] = new Vector2( (1 - Mathf.Cos(i * Mathf.PI / 2 / 4)) * xStep, 1 - (1 - Mathf.Sin(i * Mathf.PI / 2 / 4)) * yStep);
                }
                break;
            case Quarters.III:
                vertices[0] = anchor + new Vector3(0, -textSize.y -mBigRadius, 0);
                uvs[0] = new Vector2(1, 1);
                vertices[1] = anchor + new Vector3(0, mBigRadius, 0);
                uvs[1] = new Vector2(1, 0);
                vertices[2] = anchor + new Vector3(textSize.x + 2 * mBigRadius, mBigRadius, 0);
                uvs[2] = new Vector2(0, 0);

                xStep = mBigRadius / (textSize.x + 2*mBigRadius);
                yStep = mBigRadius / (textSize.y + 2*mBigRadius);
                for (var i = 0; i <= 4; i++)
                {
                    vertices[3 + i] = anchor + new Vector3(textSize.x + mBigRadius + Mathf.Cos(i * Mathf.PI / 2 / 4) * mBigRadius, -mBigRadius * Mathf.Sin(i * Mathf.PI / 2 / 4) - textSize.y, 0);
                    uvs[3 + i] = new Vector2((1 - Mathf.Cos(i * Mathf.PI / 2 / 4)) * xStep, 1 - (1 - Mathf.Sin(i * Mathf.PI / 2 / 4)) * yStep);
                }
                break;
            case Quarters.IV:
                vertices[0] = anchor + new Vector3(-textSize.x - 2 * mBigRadius, mBigRadius, 0);
                uvs[0] = new Vector2(1, 0);
                vertices[1] = anchor + new Vector3(0, mBigRadius, 0);
                uvs[1] = new Vector2(0, 0);
                vertices[2] = anchor + new Vector3(0, -textSize.y - mBigRadius, 0);
                uvs[2] = new Vector2(0, 1);

                xStep = mBigRadius / (textSize.x + 2*mBigRadius);
                yStep = mBigRadius / (textSize.y + 2*mBigRadius);
                for (var i = 0; i <= 4; i++)
                {
                    vertices[3 + i] = anchor + new Vector3(-(textSize.x + mBigRadius + Mathf.Sin(i * Mathf.PI / 2 / 4) * mBigRadius), -textSize.y - mBigRadius * Mathf.Cos(i * Mathf.PI / 2 / 4), 0);
                    uvs[3 + i] = new Vector2(1 - (1 - Mathf.Sin(i * Mathf.PI / 2 / 4)) * xStep, 1 - (1 - Mathf.Cos(i * Mathf.PI / 2 / 4)) * yStep);
                }
                break;
        }

        var mesh = new Mesh();
        mesh.vertices = vertices;
        mesh.uv = uvs;
        // The fan (0,2,1), (0,3,2) through (0,7,6) gives six triangles covering the square corners
        // and each arc slice.
        mesh.triangles = new[] { 0, 2, 1, 0, 3, 2, 0, 4, 3, 0, 5, 4, 0, 6, 5, 0, 7, 6};
        mesh.normals = new[] { Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward, };

        bgObject.AddComponent<MeshFilter>().mesh = mesh;
        bgObject.AddComponent<MeshRenderer>();
        bgObject.GetComponent<Renderer>().material = (Material)Resources.Load("Materials/SectoredPieFrameBGMaterial");
    }

    /// <summary>
    /// Turns a four-point polyline into 34 transforms: one at the start, 16 along each of the two
    /// rounded inner corners and one at the end. Any other point count throws.
    /// </summary>
    private Matrix4x4[] CreateMatricesRounded(params Vector3[] points)
    {
        if (points.Length != 4)
        {
            throw new InvalidOperationException("SectoredPieControlScript. CreateMatricesRounded. Incorrect points count.");
        }

        int smoothness = 16;
        // Radius per corner: the bend at the first inner point uses mSmallRadius and the bend at
        // the second uses mBigRadius.
        float[] widths =
        {
            mSmallRadius,
            mBigRadius,
        };

        // (4 - 2) * 16 + 2 = 34 matrices.
        int matCount = (points.Length - 2)*smoothness + 2;
        var up = points.Length - 1; // last relation for up/down of textrue
        var mat = new Matrix4x4[matCount];
        // One up vector per segment, so three for four points.
        var upDirs = new Vector3[up]; // last relation for up/down of textrue

        // hack up for textrue
        var first = points[1] - points[0];
        // The first segment's up is the segment crossed with its cross with world forward, which
        // is perpendicular to the segment in the plane it shares with forward. A segment almost
        // along forward has no such plane, so world up is used instead.
        var firstForwardAngle = NormalizedDot(first, Vector3.forward);
        if (Mathf.Abs(firstForwardAngle) > 0.999f) // points are forward, use default up: Vector3.up
        {
            upDirs[0] = Vector3.up;
        }
        else
        {
            upDirs[0] = Vector3.Cross(first, Vector3.Cross(first, Vector3.forward));
        }

        // Each later segment's up follows the bend at the shared point. Collinear segments keep
        // the previous up; otherwise the bend normal is used, flipped to agree with the previous
        // up. When the bend normal is nearly perpendicular to the previous up, the up is instead
        // built from the next segment and the bend normal, signed by the previous up and by
        // whether the path turns back by more than 90 degrees.
        for (int i = 1; i < points.Length - 1; i++)
        {
            var firstV = points[i] - points[i - 1];
            var secondV = points[i + 1] - points[i];
            var up0 = upDirs[i - 1];

            var curvatureUp = Vector3.Cross(firstV, secondV);
            if (curvatureUp.sqrMagnitude == 0)
            {
                upDirs[i] = up0;
            }
            else
            {
                float angleUp = NormalizedDot(curvatureUp, up0);
                if (Mathf.Abs(angleUp) < 0.001f)
                {
                    // curvatureUp and up0 are normal
                    var everyForward = points[i + 1] - points[i];
                    var upWeSeek = Vector3.Cross(everyForward, curvatureUp);

                    upDirs[i] = upWeSeek * Mathf.Sign(Vector3.Dot(up0, upWeSeek)) * Mathf.Sign(Vector3.Dot(points[i] - points[i - 1], points[i + 1] - points[i]));
                }
                else
                {
                    upDirs[i] = curvatureUp * Mathf.Sign(Vector3.Dot(up0, curvatureUp));
                }
            }

        }

        // first
        mat[0] = Matrix4x4.TRS(points[0], Quaternion.LookRotation(points[1] - points[0], upDirs[0]), Vector3.one);


        for (int i = 1; i < points.Length - 1; ++i)
        {
            Vector3 center, startDir, endDir;
            FindCurveParams(points[i-1], points[i], points[i+1], widths[i - 1], out center, out startDir, out endDir);
            // Corner i fills indices from 1 + 16*(i-1): 1..16 for the first corner and 17..32 for
            // the second, leaving 0 and 33 for the ends.
            FillSection(mat, 1 + smoothness * (i - 1), smoothness, center, startDir, endDir, points[i] - points[i-1], upDirs[i-1], upDirs[i]);
        }

        // last
        int last = points.Length - 1;
        // The end transform looks along the last segment and uses that segment's up.
        mat[matCount - 1] = Matrix4x4.TRS(points[last], Quaternion.LookRotation(points[last] - points[last - 1], upDirs[up - 1]), Vector3.one);

        return mat;
    }

    /// <summary>
    /// Cosine of the angle between a and b; both must be non-zero because the dot product is
    /// divided by their lengths.
    /// </summary>
    private float NormalizedDot(Vector3 a, Vector3 b)
    {
        var l1 = a.magnitude;
        var l2 = b.magnitude;

        return Vector3.Dot(a,b) / l1 / l2;
    }

    /// <summary>
    /// Find center of circle corner in:
    ///   A-----B---.---------------------------.------------------------------.
    ///   |AB|         |OB| = R             ^ ^         |BD| = |BO| / Sin(AOB)
    ///                                      |AOB|       
    ///   |AO| = |AB| / Sin(ABO)             v v 
    ///                     angle(AO,BO) = 180 - |AOB|
    ///   
    ///   DO = (180-AOB)     
    ///   DB
    /// </summary>
    private void FindCurveParams(Vector3 a, Vector3 o, Vector3 b, float radius, out Vector3 center, out Vector3 startDir, out Vector3 endDir)
    {
        var firstV = o - a;
        var secondV = b - o;
        var firstLen = firstV.magnitude;
        var secondLen = secondV.magnitude;
        // A dot product with the reversed outgoing leg gives the cosine of the interior angle at
        // o.
        var xCosAngle = Vector3.Dot(firstV, -secondV);
        var cosAngle = xCosAngle / (firstLen * secondLen); // cos by formula : cos = ( ax*bx + ay*by ) / ( |a| * |b| )
        var cosHalfAngle = Mathf.Sqrt((1 + cosAngle) / 2); // formula : sin(x/2) = (1-cos(x))/2; cos(x/2) = (1+cos(x))/2
        var sinHalfAngle = Mathf.Sqrt(1 - cosHalfAngle * cosHalfAngle); // формула sin^2 + cos ^2 = 1
        // The distance from o to each tangent point is radius / tan(half angle); for a right angle
        // the half angle is 45 degrees, so the distance equals the radius.
        var lenO = radius * cosHalfAngle / sinHalfAngle;  // BD

        var firstVN = firstV / firstLen;
        var secondVN = secondV / secondLen;

        // interCross is the bend's normal. Crossing each unit leg with it yields a radius-long
        // vector perpendicular to that leg in the bend's plane, pointing from the circle's centre
        // to the leg's tangent point.
        var interCross = -Vector3.Cross(firstV, secondV);
        startDir = -Vector3.Cross(firstVN, interCross).normalized * radius;
        endDir = -Vector3.Cross(secondVN, interCross).normalized * radius;
        // Example: legs +X then +Y with radius R give startDir (0,-R), endDir (R,0) and centre o +
        // (-R, R), so the arc runs from o + (-R, 0) to o + (0, R).
        center = o + secondVN * lenO - endDir;
    }

    /// <summary>
    /// Writes count transforms from startIndex. The first sits at the start tangent point facing
    /// along the incoming leg, and the rest step around the centre, each facing along the chord
    /// from the previous point. Up vectors are interpolated from startUp to endUp in step.
    /// </summary>
    private void FillSection(Matrix4x4[] mat, int startIndex, int count, Vector3 center, Vector3 startDir, Vector3 endDir, Vector3 forward, Vector3 startUp, Vector3 endUp)
    {
        var startPoint = center + startDir;
        mat[startIndex] = Matrix4x4.TRS(startPoint, Quaternion.LookRotation(forward, startUp), Vector3.one);
        for (int i = 1; i < count; ++i)
        {
            // With count 16 the fraction advances by 1/15, so it reaches endDir exactly at i = 15.
            var curDelta = Vector3.Slerp(startDir, endDir, (1f / (count - 1)) * i);
            var curUp = Vector3.Slerp(startUp, endUp, (1f / (count - 1)) * i);

            var curPoint = center + curDelta;
            mat[startIndex + i] = Matrix4x4.TRS(curPoint, Quaternion.LookRotation(curPoint - startPoint, curUp), Vector3.one);
            startPoint = curPoint;
        }
    }

    /// <summary>
    /// Acts only in small-preview mode. With a parent view set through SetParent the event is
    /// raised through SceneScript for that view; otherwise, including when no parent was set since
    /// null fails the type test, it is raised by this view.
    /// </summary>
    private void OnBackgroundClic(Collider col, InputMaster.PointerClickArgs args)
    {
        if (Element.IsSmallPreview)
        {
            if (mGanttControl is IElementView)
            {
                SceneScript.Instance.Raise(mGanttControl, Element.Event);
            }
            else
            {
                Raise(Element.Event);
            }
        }
    }
}
