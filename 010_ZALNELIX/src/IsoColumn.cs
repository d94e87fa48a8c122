using UnityEngine;

/// <summary>
/// One column of the isometric column chart (the component of the IsoColumnBody prefab), written from
/// IsometricColumnControlScript's calls: Construct builds the body and its two part faces in the
/// column's local space (graph-root units: x across the plot, y up the plot, the base at 0).
/// </summary>
public class IsoColumn : MonoBehaviour
{
    public Material SolidMtl;
    public Material LeftDownMtl;
    public Material RightUpMtl;

    /// <summary>
    /// height is the total as a share of the axis maximum; leftDown and rightUp are shares of the
    /// total: the left face is filled from the base up, the right face from the top down.
    /// </summary>
    public void Construct(float height, float leftDown, float rightUp, float width)
    {
        float half = width * 0.5f;
        Part("Solid", SolidMtl, new Vector3(0, height * 0.5f, 0), new Vector3(width, height, width));
        Part("LeftDown", LeftDownMtl, new Vector3(-half * 0.5f, height * leftDown * 0.5f, -half - 0.01f), new Vector3(half, height * leftDown, 0.01f));
        Part("RightUp", RightUpMtl, new Vector3(half * 0.5f, height * (1 - rightUp * 0.5f), -half - 0.01f), new Vector3(half, height * rightUp, 0.01f));
    }

    private void Part(string name, Material material, Vector3 position, Vector3 size)
    {
        GameObject part = GameObject.CreatePrimitive(PrimitiveType.Cube);
        part.name = name;
        Destroy(part.GetComponent<Collider>());
        part.transform.parent = transform;
        part.transform.MoveToLayer(transform);
        part.transform.localRotation = Quaternion.identity;
        part.transform.localPosition = position;
        part.transform.localScale = size;
        part.GetComponent<Renderer>().sharedMaterial = material;
    }
}
