/*
 * Builds a ring mesh split into colored arcs, one per bar item, sized to the control, and shows or
 * hides the control according to its state. OnSetupView sizes the ring from the control's extents,
 * and CreateRing sweeps a six-point profile around the vertical axis for each item. The swept
 * pieces are merged into one mesh with one submesh and one material per item. SetState stores the
 * state, and setup reapplies it after each rebuild.
 */
using System.Linq;
using Assets.Platform.Scripts.Core;
using evvoLin.Platform.Entity;
using UnityEngine;


/// <summary>
/// Кольцо, отображающее соотношения.
/// </summary>
public class MapRingControlScript : ControlElementView<MapRingControl>, IMapPlacerChild
{
    #region Fields

    private GameObject mRing;
    private MeshRenderer mMeshRenderer;
    private MapPointState mState;

    #endregion

    #region Methods

    protected override void OnSetupView(MapRingControl element)
    {
        // The smaller horizontal side sets the radii: for a size of 4×1×2 the minimum is 2, giving
        // inner radius 0.5, outer radius 1 and height 1.
        float minBaseSize = Mathf.Min(ActualSize.x, ActualSize.z);
        CreateRing(minBaseSize / 4f, minBaseSize / 2f, ActualSize.y);
        mRing.AlignToBounds(new Bounds(ActualSize / 2, ActualSize), true, AlignType.Center, AlignType.Bottom, AlignType.Center);

        ApplyState(mState);
    }

    private void CreateRing(float innerRadius, float outerRadius, float colorBarScale)
    {
        // Removes the previous ring so that repeated setups do not stack rings.
        if (mRing)
            GameObject.Destroy(mRing);
        mRing = new GameObject("Ring");
        mRing.SetParent(gameObject, true);

        //Смотрится, как хак, но работает.
        foreach (var mf in mRing.GetComponents<MeshFilter>())
        {
            GameObject.Destroy(mf);
        }

        // mesh create
        mMeshRenderer = mRing.AddComponent<MeshRenderer>();

        var template = new Mesh();
        // Cross-section in the XY plane: flat at full height out to 80% of the width, then
        // bevelling down to 0.7 height at the outer radius and then to the base.
        var templateVertices = new[]
        {
            new Vector3(innerRadius, 1.0f * colorBarScale, 0),
            new Vector3(innerRadius + (outerRadius - innerRadius) * 0.8f, 1.0f * colorBarScale, 0),
            new Vector3(innerRadius + (outerRadius - innerRadius) * 0.88f, 0.94f * colorBarScale, 0),
            new Vector3(innerRadius + (outerRadius - innerRadius) * 0.96f, 0.82f * colorBarScale, 0),
            new Vector3(outerRadius, 0.70f * colorBarScale, 0),
            new Vector3(outerRadius, 0.0f * colorBarScale, 0)
        };

        var templateUVs = new[]
        {
            new Vector2(0f, 0f), new Vector2(0.5f, 0f), new Vector2(0.53f, 0f),
            new Vector2(0.57f, 0f), new Vector2(0.6f, 0f), new Vector2(1f, 0f)
        };

        // Fans out from vertex 0, making four triangles over the six profile points.
        var triangles = new[]
        {
            0, 1, 2, 0, 2, 3, 0, 3, 4, 0, 4, 5
        };

        template.vertices = templateVertices;
        template.uv = templateUVs;
        template.triangles = triangles;

        // Each item's arc is Value/total*360. For values 1, 1 and 2 this gives 90°, 90° and 180°.
        // A total of zero gives zero-width arcs.
        var total = Element.RoundBarItem.Sum(barItem => barItem.Value);

        float angle = 0f;

        // Combines and materials share one index, so submesh i is drawn with materials[i].
        var combines = new CombineInstance[Element.RoundBarItem.Count];

        var combineIndex = 0;

        var materials = new Material[Element.RoundBarItem.Count];

        foreach (var barItem in Element.RoundBarItem)
        {
            materials[combineIndex] = new Material(Shader.Find("Diffuse")) { color = barItem.ColorARGB.ToColor() };
            var arcAngle = total == 0 ? 0f : barItem.Value / total * 360f;

            // One segment per 10 degrees, at least one: a 90° arc gives 9 steps of 10°, a 25° arc
            // gives 3 steps of about 8.33°.
            var stepCount = Mathf.Max(1, Mathf.CeilToInt(arcAngle / 10f));
            var edgeAngle = arcAngle / stepCount;

            // stepCount+1 rotations about Y, starting at the running angle, so each arc begins
            // where the previous one ended.
            var matrices = Enumerable.Range(0, stepCount + 1).Select(j => Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(0f, angle + edgeAngle * j, 0f), Vector3.one)).ToArray();

            angle += arcAngle;

            // create new mesh for each 10 degree.

            var outputMesh = new Mesh();
            MeshExtrusion.ExtrudeMesh(template, outputMesh, matrices, true, false);

            combines[combineIndex++] = new CombineInstance { mesh = outputMesh, transform = Matrix4x4.identity };
        }

        mMeshRenderer.materials = materials;

        // combine submesh for each part.
        var finalMesh = new Mesh();
        // Passing false keeps each item as its own submesh, in the same order as the materials.
        finalMesh.CombineMeshes(combines, false);
        finalMesh.RecalculateNormals();
        var finalMeshFilter = mRing.AddComponent<MeshFilter>();
        finalMeshFilter.mesh = finalMesh;
    }

    public void SetState(MapPointState state)
    {
        this.mState = state;
        ApplyState(this.mState);
    }

    private void ApplyState(MapPointState state)
    {
        if (Element.StateDescription != null)
        {
            // Takes the first description for this state; if none matches, null leads to the
            // default.
            ApplyParameters(Element.StateDescription.FirstOrDefault(sd => sd.State == state));
        }
        else
        {
            ApplyParameters(null);
        }
    }

    private void ApplyParameters(MapRingControlStateDescription param)
    {
        // Visible is used only when VisibleSpecified is set; otherwise the default description
        // decides.
        gameObject.SetActive(param != null && param.VisibleSpecified ? param.Visible : Element.DefaultDescription.Visible);
    }

    public void SetArrangeMethod(MapArrangeMethod arrangeMethod)
    {
    }

    #endregion
}
