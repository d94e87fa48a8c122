/*
 * Renders an image control as one textured quad on the GameObject. Setup ensures a MeshRenderer
 * and MeshFilter exist, loads the texture from Resources under Textures/ into an unlit colored
 * shader, then builds a quad sized from ActualSize. ApplyCrop switches between that shader and a
 * crop variant.
 */
using evvoLin.Platform.Entity;
using UnityEngine;

/// <summary>
/// Image control script. Search for custom created shaders in "Custom/" folder
/// </summary>
public class ImageControlScript : ControlElementView<ImageControl>
{
    private bool mConstantProportion;
    private MeshRenderer mMeshRenderer;
    private MeshFilter mMeshFilter;

    protected override void OnSetupView(ImageControl bindingElement)
    {
        // Stretch off means the quad keeps the texture's aspect ratio.
        mConstantProportion = !bindingElement.Stretch;

        mMeshRenderer = gameObject.GetComponent<MeshRenderer>();
        if (mMeshRenderer == null)
        {
            mMeshRenderer = gameObject.AddComponent<MeshRenderer>();
        }

        mMeshFilter = gameObject.GetComponent<MeshFilter>();
        if (mMeshFilter == null)
        {
            mMeshFilter = gameObject.AddComponent<MeshFilter>();
        }

        // The material comes first because the mesh needs the loaded texture's pixel size.
        Vector2 size = CreateMaterial();
        CreateMesh(size);
    }

    private Vector2 CreateMaterial()
    {
        mMeshRenderer.material.shader = Shader.Find("Custom/Unlit Colored Texture");
        mMeshRenderer.material.mainTexture = Resources.Load("Textures/" + Element.Src, typeof(Texture2D)) as Texture;

        // Size is in texture pixels; CreateMesh rescales it to world units.
        return new Vector2(mMeshRenderer.material.mainTexture.width, mMeshRenderer.material.mainTexture.height);
    }

    private void CreateMesh(Vector2 size)
    {
        // Determine actual image size
        Vector3 imageExtents = ActualSize; // In 3D world.
        // The quad is centered at half of ActualSize, so a stretched quad spans zero to ActualSize
        // on x and y.
        Vector3 imageCenter = ActualSize / 2f; // In 3D world.

        if (mConstantProportion)
        {        
            // To image size in pixels (diff coordinates)
            float ratioX = imageExtents.x / size.x; // ratio between original and actual size
            float ratioY = imageExtents.y / size.y; // ratio between original and actual size
            // The smaller ratio makes the image fit inside the area: area 200x100 and texture
            // 400x400 give 0.5 and 0.25, so size becomes 100x100.
            float ratio = ratioX < ratioY ? ratioX : ratioY;
            size *= ratio;
        }
        else
        {           
            size = new Vector3(imageExtents.x, imageExtents.y);
        }

        Mesh mesh = new Mesh();

        var vertices = new Vector3[] 
        {
            new Vector3(imageCenter.x + size.x * 0.5f, imageCenter.y + size.y * 0.5f, imageCenter.z),
            new Vector3(imageCenter.x + size.x * 0.5f, imageCenter.y - size.y * 0.5f, imageCenter.z),
            new Vector3(imageCenter.x - size.x * 0.5f, imageCenter.y + size.y * 0.5f, imageCenter.z),
            new Vector3(imageCenter.x - size.x * 0.5f, imageCenter.y - size.y * 0.5f, imageCenter.z)
        };

        var uvs = new Vector2[]
        {
            new Vector2(Element.FlipHorizontal ? 0 : 1, Element.FlipVertical ? 0 : 1),
            new Vector2(Element.FlipHorizontal ? 0 : 1, Element.FlipVertical ? 1 : 0),
            new Vector2(Element.FlipHorizontal ? 1 : 0, Element.FlipVertical ? 0 : 1),
            new Vector2(Element.FlipHorizontal ? 1 : 0, Element.FlipVertical ? 1 : 0)
        };

        // Two triangles sharing the edge between vertices 1 and 2 cover the quad.
        var tri = new int[]
        {
            0,  1,  2,  2,  1,  3
        };

        mesh.vertices = vertices;
        mesh.uv = uvs;
        mesh.triangles = tri;

        mesh.RecalculateNormals();
        mesh.RecalculateBounds();

        mMeshFilter.mesh = mesh;
    }

    protected override void ApplyCrop(Bounds? bounds)
    {
        if (bounds != null)
        {
            mMeshRenderer.material.shader = Shader.Find("Custom/Unlit Colored Texture (crop)");
            // Both y values are negated and swapped before going to the shader.
            mMeshRenderer.material.SetVector("_Rect", new Vector4(bounds.Value.min.x, -bounds.Value.max.y, bounds.Value.max.x, -bounds.Value.min.y));
        }
        else
        {
            // Null bounds restores the uncropped shader.
            mMeshRenderer.material.shader = Shader.Find("Custom/Unlit Colored Texture");
        }              
    }
}
