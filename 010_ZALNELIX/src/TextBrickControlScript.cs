/*
 * Renders a clickable 3D brick. A coloured rounded main box sits between two thin white rounded
 * slabs, the title is extruded on the front and top faces, and two arrows can be added. Awake
 * creates the empty child objects that OnSetupView later fills with meshes, so it must run first.
 * The model's Active flag picks between active and inactive colours for boxes and text. Clicking
 * the main box raises the first HandleClick entry, and clicking either arrow raises the first
 * HandleSelect entry.
 */
using UnityEngine;
using TextAnchor = UnityEngine.TextAnchor;
using TextAlignment = UnityEngine.TextAlignment;

using System.Linq;

using Assets.Platform.Scripts.Core;
using evvoLin.Platform.Entity;
using Color = UnityEngine.Color;

public class TextBrickControlScript : ControlElementView<TextBrickControl>
{
    /// <summary>
    /// Parent of every generated part; the boxes are created in Awake, while text and arrows are
    /// replaced on each setup.
    /// </summary>
    GameObject mRoot;
    GameObject mMainBox;
    GameObject mTopBox;
    GameObject mBottomBox;
    GameObject mFrontText;
    GameObject mTopText;
    GameObject mFrontArrow;
    GameObject mTopArrow;

    protected override void OnSetupView(TextBrickControl model)
    {
        UpdateBoxes(model);
        CreateText(model);
        CreateArrows(model);

        InputMaster.Instance.AddPointClickEventHandler(mMainBox.GetComponent<BoxCollider>(), (col, args) =>
        {
            // When HandleClick is empty, FirstOrDefault gives the default value, and Raise
            // receives that.
            Raise(model.HandleClick.FirstOrDefault());
        });
    }

    void CreateArrows(TextBrickControl model)
    {
        // Old arrows are destroyed first, so a rebuild does not leave duplicates; without
        // AllowSelect the brick ends up with no arrows.
        Destroy(mFrontArrow);
        Destroy(mTopArrow);
        if (model.AllowSelect == false) return;

        // The loaded prefab must carry a BoxCollider for the click handlers below; the top arrow
        // also needs a Renderer.
        GameObject arrowResource = Resources.Load<GameObject>("TextBrickArrow");

        // The arrow edge is 60% of the smaller of height and depth. Example: height 72 and depth
        // 40 give 24.
        float minimumSide = Mathf.Min(ActualSize.y, ActualSize.z) * 0.6f;

        mFrontArrow = (GameObject)Instantiate(arrowResource);
        mFrontArrow.SetParent(mRoot, true);
        // The front arrow is centred at 90% of the width and half the height, on the front plane
        // z=0, and is thin along z.
        Vector3 center = new Vector3(ActualSize.x * 0.9f, ActualSize.y * 0.5f, 0f);
        Vector3 size = new Vector3(minimumSide, minimumSide, minimumSide * 0.2f);
        Bounds bounds = new Bounds(center, size);
        mFrontArrow.AlignToBounds(bounds, true, AlignType.Center, AlignType.Center, AlignType.Center);

        mTopArrow = (GameObject)Instantiate(arrowResource);
        mTopArrow.SetParent(mRoot, true);
        // Turned 90° about x to lie on the top face; its thin side therefore runs along y.
        mTopArrow.transform.localRotation = Quaternion.Euler(90, 0, 0);
        mTopArrow.GetComponent<Renderer>().material.color = Color.black;

        Vector3 centerTop = new Vector3(ActualSize.x * 0.9f, ActualSize.y, ActualSize.z * 0.5f);
        Vector3 sizeTop = new Vector3(minimumSide, minimumSide * 0.2f, minimumSide);
        Bounds boundsTop = new Bounds(centerTop, sizeTop);
        mTopArrow.AlignToBounds(boundsTop, true, AlignType.Center, AlignType.Center, AlignType.Center);

        InputMaster.Instance.AddPointClickEventHandler(mFrontArrow.GetComponent<BoxCollider>(), (col, args) =>
        {
            Raise(model.HandleSelect.FirstOrDefault());
        });
        InputMaster.Instance.AddPointClickEventHandler(mTopArrow.GetComponent<BoxCollider>(), (col, args) =>
        {
            Raise(model.HandleSelect.FirstOrDefault());
        });
    }

    void CreateText(TextBrickControl model)
    {
        Destroy(mFrontText);
        Destroy(mTopText);

        // The text size uses the same 60% rule as the arrows, with an extrude depth of a tenth of
        // that. Example: 24 gives depth 2.4.
        float minimumSide = Mathf.Min(ActualSize.y, ActualSize.z) * 0.6f;
        float textExtrudeDepth = minimumSide * 0.1f;

        ColorARGB color = model.Active ? model.ActiveTextColor : model.InactiveTextColor;
        ColorARGB topColor = model.Active ? model.ActiveTopTextColor : model.InactiveTopTextColor;

        TextOptions3D textOptions = new TextOptions3D()
        {
            Size = minimumSide,
            ExtrudeDepth = textExtrudeDepth,
            Alignment = TextAlignment.Center,
            Anchor = TextAnchor.MiddleCenter,
        };

        textOptions.Color = color.ToColor();
        // Centred on the front face, shifted half the extrude depth toward -z.
        Vector3 frontPos = new Vector3(ActualSize.x * 0.5f, ActualSize.y * 0.5f, -textExtrudeDepth * 0.5f);
        mFrontText = TextFactory.GetText(model.Title, frontPos, Quaternion.identity, textOptions, false);
        mFrontText.SetParent(mRoot, true);

        // The same options object is reused; only its colour changes for the top text.
        textOptions.Color = topColor.ToColor();
        // Raised half the extrude depth above the top face and turned 90° about x to lie flat on
        // it.
        Vector3 topPos = new Vector3(ActualSize.x * 0.5f, ActualSize.y + textExtrudeDepth * 0.5f, ActualSize.z * 0.5f);
        mTopText = TextFactory.GetText(model.Title, topPos, Quaternion.Euler(90, 0, 0), textOptions, false);
        mTopText.SetParent(mRoot, true);
    }

    void UpdateBoxes(TextBrickControl model)
    {
        // Slab thickness is a tenth of the brick depth. Example: depth 40 gives 4.
        float sideLightness = ActualSize.z * 0.1f;

        // center part of brick.
        Vector3 mainSize = new Vector3(ActualSize.x, ActualSize.y - sideLightness * 2f, ActualSize.z);
        // The main box is centred in the view bounds, and its height is reduced by two slab
        // thicknesses to leave room for the slabs. Example: height 72 and slab 4 give a main box
        // 64 high centred at y 36.
        Vector3 mainPos = ActualSize * 0.5f;
        ColorARGB color = model.Active ? model.ActiveColor : model.InactiveColor;
        UpdateBoxGameObject(mMainBox, mainSize, mainPos, color.ToColor());
        BoxCollider bCollider = mMainBox.GetComponent<BoxCollider>();
        bCollider.size = mainSize;
        // The collider matches the main box; its centre is zero because the mesh is built around
        // its own origin.
        bCollider.center = Vector3.zero;

        // top light part of brick.
        Vector3 topSize = new Vector3(ActualSize.x - sideLightness, sideLightness, ActualSize.z - sideLightness);
        // The top slab is narrowed by one slab thickness in x and z, and centred half a thickness
        // below the top. Example: top at 72 with slab 4 puts it at y 70.
        Vector3 topPos = new Vector3(ActualSize.x * 0.5f, ActualSize.y - sideLightness * 0.5f, ActualSize.z * 0.5f);
        UpdateBoxGameObject(mTopBox, topSize, topPos, Color.white);

        // bottom light part of brick.
        Vector3 bottomSize = new Vector3(ActualSize.x - sideLightness, sideLightness, ActualSize.z - sideLightness);
        // The bottom slab is centred half a thickness above zero, y 2 in the same example.
        Vector3 bottomPos = new Vector3(ActualSize.x * 0.5f, sideLightness * 0.5f, ActualSize.z * 0.5f);
        UpdateBoxGameObject(mBottomBox, bottomSize, bottomPos, Color.white);
    }

    /// <summary>
    /// A new mesh is built on every call, with a corner radius of a quarter of the box depth.
    /// </summary>
    void UpdateBoxGameObject(GameObject box, Vector3 size, Vector3 position, Color color)
    {
        MeshFilter meshFilter = box.GetComponent<MeshFilter>();
        Mesh mesh = CreateRoundedBoxMesh(size, size.z * 0.25f);
        meshFilter.mesh = mesh;
        MeshRenderer meshRenderer = box.GetComponent<MeshRenderer>();
        meshRenderer.material.color = color;
        box.transform.localPosition = position;
    }

    /// <summary>
    /// Builds a flat outline of 16 points in the xz plane at y=0, four per rounded corner: the
    /// corner start, two intermediate points and the corner end. It then extrudes that outline from
    /// -size.y/2 to +size.y/2, so the finished mesh is centred on its origin.
    /// </summary>
    Mesh CreateRoundedBoxMesh(Vector3 size, float cornerRadius)
    {
        #region Create shape data

        Mesh shape = new Mesh();

        Vector3[] vertices = {
          new Vector3( size.x * 0.5f - cornerRadius,               0.0f,  size.z * 0.5f),
          new Vector3( size.x * 0.5f - cornerRadius * 0.5f,        0.0f,  size.z * 0.5f - cornerRadius * 0.13f),
          new Vector3( size.x * 0.5f - cornerRadius * 0.13f,       0.0f,  size.z * 0.5f - cornerRadius * 0.5f),
          new Vector3( size.x * 0.5f,              0.0f,  size.z * 0.5f - cornerRadius),
          new Vector3( size.x * 0.5f,              0.0f, -size.z * 0.5f + cornerRadius),
          new Vector3( size.x * 0.5f - cornerRadius * 0.13f,       0.0f, -size.z * 0.5f + cornerRadius * 0.5f),
          new Vector3( size.x * 0.5f - cornerRadius * 0.5f,        0.0f, -size.z * 0.5f + cornerRadius * 0.13f),
          new Vector3( size.x * 0.5f - cornerRadius,               0.0f, -size.z * 0.5f),
          new Vector3(-size.x * 0.5f + cornerRadius,               0.0f, -size.z * 0.5f),
          new Vector3(-size.x * 0.5f + cornerRadius * 0.5f,        0.0f, -size.z * 0.5f + cornerRadius * 0.13f),
          new Vector3(-size.x * 0.5f + cornerRadius * 0.13f,       0.0f, -size.z * 0.5f + cornerRadius * 0.5f),
          new Vector3(-size.x * 0.5f,              0.0f, -size.z * 0.5f + cornerRadius),
          new Vector3(-size.x * 0.5f,              0.0f,  size.z * 0.5f - cornerRadius),
          new Vector3(-size.x * 0.5f + cornerRadius * 0.13f,       0.0f,  size.z * 0.5f - cornerRadius * 0.5f),
          new Vector3(-size.x * 0.5f + cornerRadius * 0.5f,        0.0f,  size.z * 0.5f - cornerRadius * 0.13f),
          new Vector3(-size.x * 0.5f + cornerRadius,               0.0f,  size.z * 0.5f)
        };

        float cxd = cornerRadius / size.x;
        float cyd = cornerRadius / size.y;

        // One UV per outline point, in the same order as the vertices.
        Vector2[] uvs = {
          new Vector2(1.0f - cxd,  1.0f),
          new Vector2(1.0f - cxd * 0.5f,  1.0f - cyd * 0.13f),
          new Vector2(1.0f - cxd * 0.13f, 1.0f - cyd * 0.5f),
          new Vector2(1.0f,        1.0f - cyd),
          new Vector2(1.0f,                   cyd),
          new Vector2(1.0f - cxd * 0.13f, cyd * 0.5f),
          new Vector2(1.0f - cxd * 0.5f,  cyd * 0.13f),
          new Vector2(1.0f - cxd,  0.0f),
          new Vector2(cxd,  0.0f),
          new Vector2(cxd * 0.5f,  cyd * 0.13f),
          new Vector2(cxd * 0.13f, cyd * 0.5f),
          new Vector2(0.0f,        cyd),
          new Vector2(0.0f,        1.0f - cyd),
          new Vector2(cxd * 0.13f, 1.0f - cyd * 0.5f),
          new Vector2(cxd * 0.5f,  1.0f - cyd * 0.13f),
          new Vector2(cxd,  1.0f)
        };

        // Two fans cover the flat cap. Point 0 fans across points 1 to 8 and point 8 fans across
        // points 9 to 15, and the triangles 0,7,8 and 8,15,0 fill the middle rectangle; 14
        // triangles in all.
        int[] triangles = {
          0,   1,  2,  0,  2,  3,
          0,   3,  4,  0,  4,  5,
          0,   5,  6,  0,  6,  7,
          0,   7,  8,  8, 15,  0,
          8,   9, 10,  8, 10, 11,
          8,  11, 12,  8, 12, 13,
          8,  13, 14,  8, 14, 15
        };

        #endregion

        #region Extrude

        shape.vertices = vertices;
        shape.uv = uvs;
        shape.triangles = triangles;
        // The flat shape is placed once at the bottom and once at the top of the height, and
        // ExtrudeMesh joins the two copies.
        Matrix4x4[] transformations = {
          Matrix4x4.TRS(new Vector3(0f, -size.y * 0.5f, 0f), Quaternion.identity, Vector3.one),
          Matrix4x4.TRS(new Vector3(0f, size.y * 0.5f, 0f), Quaternion.identity, Vector3.one)
        };
        Mesh cube = new Mesh();
        MeshExtrusion.ExtrudeMesh(shape, cube, transformations, true, true);

        // Bounds and normals are recomputed for the new vertex data, which lighting and culling
        // use.
        cube.RecalculateBounds();
        cube.RecalculateNormals();

        #endregion

        return cube;
    }

    void Awake()
    {
        // Only MainBox gets a BoxCollider, so on the brick body only the main box takes clicks.
        mRoot = new GameObject("Root");
        mRoot.SetParent(gameObject, true);
        mMainBox = new GameObject("MainBox");
        mMainBox.AddComponent<BoxCollider>();
        mMainBox.AddComponent<MeshFilter>();
        mMainBox.AddComponent<MeshRenderer>();
        mMainBox.SetParent(mRoot, true);
        mTopBox = new GameObject("TopBox");
        mTopBox.AddComponent<MeshFilter>();
        mTopBox.AddComponent<MeshRenderer>();
        mTopBox.SetParent(mRoot, true);
        mBottomBox = new GameObject("BottomBox");
        mBottomBox.AddComponent<MeshFilter>();
        mBottomBox.AddComponent<MeshRenderer>();
        mBottomBox.SetParent(mRoot, true);
    }
}
