/*
 * Builds one ring sector mesh by sweeping a flat rectangular profile around the Y axis. Awake
 * creates the mesh components and three animators, and Update advances them every frame. SetData
 * starts the sector as a zero-size rect at the target's start point and animates it out to the
 * target rect. The rect setter rebuilds the mesh on each step, using whatever depth has been
 * reached so far. As the code uses it, the rect's x is the start angle, its width is the angular
 * span, and its y and height give the profile's radial start and thickness. A third animator
 * serves only as a timer, and it swaps in the sector material when it finishes.
 */
using System;
using System.Linq;
using UnityEngine;
using Assets.Platform.Scripts.Animation;

public class LsdDartsSector :  MonoBehaviour 
{
    #region Поля

    private MeshRenderer mMeshRenderer;
    private MeshFilter mMeshFilter;
    private Mesh mCutMesh;

    private Rect mSectorRect;
    private float mDepth;
    private float mSegmentAngle;
    private Color mColor;

    AnimatedRect mAnimatedSectorRect;
    AnimatedFloat mAnimatedDepth;

    AnimatedFloat mDelayedColor;
    #endregion Поля

    #region Свойства

    /// <summary>
    /// Delays both shape animations by the given value and makes the color timer run that long, so
    /// the material appears when the delay ends.
    /// </summary>
    public float Delay
    {
        set
        {
            mAnimatedSectorRect.Delay = value;
            mAnimatedDepth.Delay = value;
            mDelayedColor.TargetAnimationTime = value;
        }
    }

    #endregion Свойства

    #region Методы

    #region Unity Callback

    void Awake()
    {
        mMeshFilter = gameObject.AddComponent<MeshFilter>();
        mMeshFilter.sharedMesh = new Mesh();

        mMeshRenderer = gameObject.AddComponent<MeshRenderer>();

        mCutMesh = new Mesh();

        mAnimatedDepth = new AnimatedFloat(() => mDepth, (f) => mDepth = f);
        mAnimatedDepth.TargetAnimationTime = 0.3f;
        mAnimatedDepth.EasingType = EasingType.QuadInOut;

        mAnimatedSectorRect = new AnimatedRect(() => mSectorRect, (rect) =>
        {
            mSectorRect = rect;
            CreateSectorMesh();
        });
        mAnimatedSectorRect.TargetAnimationTime = 0.3f;
        mAnimatedSectorRect.EasingType = EasingType.QuadInOut;

        // Drives no value; only its OnFinish callback, set in SetData, is used.
        mDelayedColor = new AnimatedFloat(null, (f) => {});

    }
    void Update()
    {
        mAnimatedDepth.Update();
        mAnimatedSectorRect.Update();
        mDelayedColor.Update();
    }

    /// <summary>
    /// Releases both meshes created in Awake.
    /// </summary>
    void OnDestroy()
    {
        Destroy(mCutMesh);
        Destroy(mMeshFilter.sharedMesh);
    }
    #endregion Unity Callback

    public void SetData(Rect sectorRect, float depth, float segmentAngle, Color color, bool striped)
    {
        mSegmentAngle = segmentAngle;
        // Starts with zero span and thickness at the target start, so the sector grows into place.
        mSectorRect = new Rect(sectorRect.x, sectorRect.y, 0, 0);

        mAnimatedDepth.TargetValue = depth;
        mAnimatedSectorRect.TargetValue = sectorRect;

        mDelayedColor.OnFinish = () =>
            {
                mMeshRenderer.material = Resources.Load<Material>("Materials/LsdDartsSectorGradient");
                mMeshRenderer.material.color = color;
                // A striped sector gets a tiling of 30 and a plain one gets 0.
                mMeshRenderer.material.SetFloat("_Tiling", striped ? 30 : 0);
            };
        mDelayedColor.TargetValue = 0;
    }

    void CreateSectorMesh()
    {
        CreateCutMesh(mSectorRect.y, mSectorRect.height, mDepth);

        // Splits the span into equal steps no wider than segmentAngle, with at least one; for
        // example, a span of 45 with a segment angle of 10 gives 5 segments of 9 degrees.
        int segmentCount = Mathf.Max(Mathf.CeilToInt(mSectorRect.width / mSegmentAngle), 1);
        float currentSegmentAngle = mSectorRect.width / (float)segmentCount;

        transform.localRotation = Quaternion.Euler(0, mSectorRect.x, 0);

        // Builds segmentCount + 1 rotations so that both ends of the span get a profile; in the
        // example they run from 0 to 45 degrees in steps of 9.
        Matrix4x4[] transformationForSegments = (from segment in Enumerable.Range(0, segmentCount + 1)
                                               select Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(0, segment * currentSegmentAngle, 0), Vector3.one)).ToArray();

        MeshExtrusion.ExtrudeMesh(mCutMesh, mMeshFilter.sharedMesh, transformationForSegments, true, false);
    }

    void CreateCutMesh(float y, float height, float depth)
    {
        // A quad in the local YZ plane at x = 0, running from 0 to depth in height and from y to y
        // + height along z; its two triangles share vertices 0 and 2.
        var vertices = new[]
                           {
                               new Vector3(0, depth, y),
                               new Vector3(0, depth, y + height),
                               new Vector3(0, 0, y + height),
                               new Vector3(0, 0, y)
                           };

        var uv = new[]
                     {
                         new Vector2(1, 1),
                         new Vector2(1, 0),
                         new Vector2(0, 0),
                         new Vector2(0, 1)
                     };

        var triangles = new[]
                            {
                                0, 1, 2, 
                                0, 2, 3
                            };

        var colors = new[]
                         {
                             new Color32(255, 255, 255, 255),
                             new Color32(255, 255, 255, 255),
                             new Color32(255, 255, 255, 255),
                             new Color32(255, 255, 255, 255),
                         };

        // Clearing first lets the same mesh object be refilled on every rebuild.
        mCutMesh.Clear();
        mCutMesh.vertices = vertices;

        mCutMesh.uv = uv;
        mCutMesh.triangles = triangles;
        mCutMesh.colors32 = colors;
    }
    #endregion Методы
}
