/*
 * Builds a box or triangular-prism mesh sized around a piece of 3D text. Create makes a GameObject
 * with a MeshFilter, a MeshRenderer and this component; callers then set Text, TextSize, MinSize,
 * Grow and Shape and call Rebuild. Rebuild creates or updates the child text object first, because
 * both profile builders read that text mesh's bounds to size the shape. Each builder generates a
 * flat profile into this object's mesh, extrudes it in place with two transforms, then positions
 * the text against the result.
 */
using Assets.Controls.SankeyArrowControl.Scripts;
using UnityEngine;

public class SankeyTextBox : MonoBehaviour
{
    /// <summary>
    /// Margin as a fraction of the text height: text 1 unit high gets a 0.4 margin, used by both
    /// profile shapes.
    /// </summary>
    private const float MarginModifier = 0.4f;

    /// <summary>
    /// Created on the first Rebuild and only given new text afterwards, so it is never duplicated.
    /// </summary>
    private GameObject mTextObject;
    private MeshFilter mMeshFilter;
    private MeshRenderer mRenderer;

    #region Свойства

    public string Text { get; set; }

    #region Триггерные

    /// <summary>
    /// x and y go through Mathf.Max against the text width and height, so the shape never drops
    /// below them; z is used unchanged as the profile's second dimension and in depth offsets.
    /// </summary>
    public Vector3 MinSize { get; set; }

    public GrowDirection Grow { get; set; }

    public ProfileShape Shape { get; set; }

    public float TextSize { get; set; }

    #endregion


    #endregion


    public static SankeyTextBox Create()
    {
        var gameObject = new GameObject("SankeyTextBox", typeof(MeshFilter), typeof(MeshRenderer));
        return gameObject.AddComponent<SankeyTextBox>();
    }

    /// <summary>
    /// Can be called repeatedly: the MeshFilter is looked up once and cached, and the text object
    /// is built once. A Shape outside the two cases leaves the mesh untouched.
    /// </summary>
    public void Rebuild()
    {
        if (mMeshFilter == null)
            mMeshFilter = GetComponent<MeshFilter>();

        if (mTextObject == null)
        {
            mTextObject = FlyingText.GetObject(Text, Vector3.zero, Quaternion.identity, TextSize, TextSize/7f, TextAnchor.MiddleCenter);
            mTextObject.SetParent(gameObject);
            mTextObject.layer = gameObject.layer;
        }
        else
            FlyingText.UpdateObject(mTextObject, Text);

        switch (Shape)
        {
            case ProfileShape.Rectangle:
                RebuildRectangleMesh();
                break;
            case ProfileShape.Triangle:
                RebuildTriangleMesh();
                break;
        }
    }

    #region Сборка профилей


    #region Прямоугольный
    private void RebuildRectangleMesh()
    {
        // Sizing depends on the text mesh, so it must already be built or updated, as Rebuild does
        // before dispatching here.
        var textBounds = mTextObject.GetComponent<MeshFilter>().mesh.bounds;
        var textSize = textBounds.size;
        var margin = textSize.y*MarginModifier;

        // Example: Left, MinSize.y 0.5, text height 1, margin 0.4 gives a blueprint of (1,
        // MinSize.z), grown to (1.4, MinSize.z + 0.4).
        SankeyMeshGenerator.GenerateMesh(mMeshFilter.mesh, GetBlueprintSize(textSize) + new Vector2(margin, margin));
        var extrudeQuaternion = GetExtrudeQuaternion();

        // Start sits 0.1 margin behind the origin and end 0.9 margin past the content length, so
        // the extruded length is max(MinSize, text) plus one margin; Right with MinSize.x 2, text
        // width 3, margin 0.4 runs from -0.04 to 3.36, length 3.4.
        MeshExtrusion.ExtrudeMesh(mMeshFilter.mesh, mMeshFilter.mesh, new[]
        {
           Matrix4x4.TRS(GetStartVector(margin), extrudeQuaternion, Vector3.one), 
           Matrix4x4.TRS(GetExtrudeVector(textSize, margin), extrudeQuaternion, Vector3.one), 
        }, false, false);

        // Subtracting the x centre of the text bounds places the text mesh's centre, not its
        // origin, on the computed point.
        mTextObject.transform.localPosition = GetTextPosition(textSize, margin) - new Vector3(textBounds.center.x, 0, 0);
    }

    private Vector3 GetStartVector(float margin)
    {
        switch (Grow)
        {
            case GrowDirection.Left:
                return new Vector3(margin * 0.1f, 0, 0);
            case GrowDirection.Right:
                return new Vector3(-margin * 0.1f, 0, 0);
            case GrowDirection.Up:
                return new Vector3(0, -margin * 0.1f, 0);
            case GrowDirection.Down:
                return new Vector3(0, margin * 0.1f, 0);
        }
        // Unmatched Grow values fall back to zero here; the other helpers likewise return zero or
        // identity.
        return Vector3.zero;
    }

    /// <summary>
    /// Horizontal growth spans the text height, vertical growth the text width; the second
    /// component is always MinSize.z.
    /// </summary>
    private Vector2 GetBlueprintSize(Vector2 textSize)
    {
        switch (Grow)
        {
            case GrowDirection.Left:
            case GrowDirection.Right:
                return new Vector2(Mathf.Max(MinSize.y, textSize.y), MinSize.z);
            case GrowDirection.Up:
            case GrowDirection.Down:
                return new Vector2(Mathf.Max(MinSize.x, textSize.x), MinSize.z);
        }
        return Vector2.zero;
    }

    private Vector3 GetExtrudeVector(Vector2 textSize, float margin)
    {
        switch (Grow)
        {
            case GrowDirection.Left:
                return new Vector3(-Mathf.Max(MinSize.x, textSize.x) - margin*0.9f, 0, 0);
            case GrowDirection.Right:
                return new Vector3(Mathf.Max(MinSize.x, textSize.x) + margin * 0.9f, 0, 0);
            case GrowDirection.Up:
                return new Vector3(0, Mathf.Max(MinSize.y, textSize.y) + margin * 0.9f, 0);
            case GrowDirection.Down:
                return new Vector3(0, -Mathf.Max(MinSize.y, textSize.y) - margin * 0.9f, 0);
        }
        return Vector3.zero;
    }

    /// <summary>
    /// Points the extrusion along the grow direction; Left and Right also get a 90° turn about x
    /// applied first.
    /// </summary>
    private Quaternion GetExtrudeQuaternion()
    {
        switch (Grow)
        {
            case GrowDirection.Left:
                return Quaternion.AngleAxis(90, Vector3.right)*Quaternion.FromToRotation(Vector3.forward, Vector3.left);
            case GrowDirection.Right:
                return Quaternion.AngleAxis(90, Vector3.right)*Quaternion.FromToRotation(Vector3.forward, Vector3.right);
            case GrowDirection.Up:
                return Quaternion.FromToRotation(Vector3.forward, Vector3.up);
            case GrowDirection.Down:
                return Quaternion.FromToRotation(Vector3.forward, Vector3.down);
        }
        return Quaternion.identity;
    }

    /// <summary>
    /// Halves the path length using 0.8 margin, so for the Right example above x is (3 + 0.32) / 2
    /// = 1.66; z pulls the text forward by half of depth, TextSize/7 and margin.
    /// </summary>
    private Vector3 GetTextPosition(Vector2 textSize, float margin)
    {
        switch (Grow)
        {
            case GrowDirection.Left:
                return new Vector3(
                    -Mathf.Max(MinSize.x, textSize.x) - margin*0.8f,
                    0,
                    -MinSize.z - TextSize/7f - margin)/2;
            case GrowDirection.Right:
                return new Vector3(
                    Mathf.Max(MinSize.x, textSize.x) + margin * 0.8f,
                    0,
                    -MinSize.z - TextSize / 7f - margin)/2;
            case GrowDirection.Up:
                return new Vector3(
                    0,
                    Mathf.Max(MinSize.y, textSize.y) + margin * 0.8f,
                    -MinSize.z - TextSize / 7f - margin)/2;
            case GrowDirection.Down:
                return new Vector3(
                    0,
                    -Mathf.Max(MinSize.y, textSize.y) - margin * 0.8f,
                    -MinSize.z - TextSize / 7f - margin) / 2;
        }
        return Vector3.zero;
    }
    #endregion

    #region Треугольный

    private void RebuildTriangleMesh()
    {
        var textBounds = mTextObject.GetComponent<MeshFilter>().mesh.bounds;
        var textSize = textBounds.size;
        var margin = textSize.y * MarginModifier;

        // Text height plus margin is the hypotenuse of a right isosceles triangle, so each leg is
        // it divided by √2: height 1, margin 0.4, hypotenuse 1.4, legs about 0.99.
        var hypotenuse = (textSize.y + margin);
        var arrowSideLength = hypotenuse / Mathf.Sqrt(2);
        var arrowWidth = Mathf.Max(MinSize.x, textSize.x) + margin;

        // Only Up raises the triangle; every other Grow value, Left and Right included, lowers it
        // by half a leg.
        var arrowYOffset = Grow == GrowDirection.Up ? arrowSideLength/2 : -arrowSideLength/2;

        SankeyMeshGenerator.GenerateTriangleMesh(mMeshFilter.mesh, new Vector2(arrowSideLength, arrowSideLength),
            new Vector3((arrowSideLength + MinSize.z)/2, arrowYOffset, 0f));

        // Facing +x, the two transforms at ±arrowWidth/2 extrude the triangle along x, centred on
        // the origin.
        var quaternion = Quaternion.LookRotation(Vector3.right, Vector3.up);

        MeshExtrusion.ExtrudeMesh(mMeshFilter.mesh, mMeshFilter.mesh, new[]
        {
           Matrix4x4.TRS(new Vector3(-arrowWidth / 2, 0, 0), quaternion, Vector3.one), 
           Matrix4x4.TRS(new Vector3(arrowWidth / 2, 0, 0), quaternion, Vector3.one), 
        }, false, false);

        mTextObject.transform.localPosition = new Vector3(
            textBounds.center.x,
            textSize.z/Mathf.Sqrt(2)/2 + arrowYOffset,
            -(arrowSideLength + MinSize.z + textSize.z/Mathf.Sqrt(2))/2);
        // The 45° tilt matches the angle of the right isosceles profile.
        mTextObject.transform.localRotation = Quaternion.Euler(45, 0, 0);
    }

    #endregion

    #endregion


    /// <summary>
    /// Left and Rectangle, as first members, are the values of unset Grow and Shape properties.
    /// </summary>
    public enum GrowDirection
    {
        Left, Right, Up, Down
    }
    public enum ProfileShape
    {
        Rectangle, Triangle
    }
}
