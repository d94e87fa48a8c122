/*
 * Provides helpers that fetch or add components and map an entity colour enum to Unity colours,
 * and a PieSector component that builds a wedge-shaped prism mesh. The wedge spans angle degrees
 * from offset, split into pieces of 360 / numFaces degrees, each contributing a bottom and top
 * triangle from the centre and a quad on the outer rim, with two flat caps closing the start and
 * end sides. Init must run before BuildSector, since it supplies the mesh and the filter and
 * renderer components.
 */
using UnityEngine;
using evvoLin.Platform.Entity;

public static class PieFactory
{
    // Get component on GameObject
    public static bool GetComponent<T>(GameObject gameObj, ref T comp) where T : Component
    {
        // A null object yields a default component and false.
        if (gameObj == null)
        {
            comp = default(T);
            return false;
        }
        else
        {
            comp = gameObj.GetComponent<T>();
            return comp != null;
        }
    }

    // Adds or returns component already attached to GameObject
    public static bool AllocComponent<T>(GameObject gameObj, ref T comp) where T : Component
    {
        // Adds the component only when it is not already present, so an existing one is reused.
        if (!GetComponent(gameObj, ref comp))
        {
            comp = gameObj.AddComponent<T>();
        }
        return comp != null;
    }
    
    public static UnityEngine.Color GetFromFuckingEnumColor(evvoLin.Platform.Entity.Color colour)
    {
        switch(colour)
        {
            case evvoLin.Platform.Entity.Color.Burgundy:
                return new UnityEngine.Color(0.5f,0,0,1);
            case evvoLin.Platform.Entity.Color.DarkGray:
                return new UnityEngine.Color(0.33f,0.33f,0.33f,1);
            case evvoLin.Platform.Entity.Color.Gray:
                return UnityEngine.Color.grey;
            case evvoLin.Platform.Entity.Color.Green:
                return UnityEngine.Color.green;
            case evvoLin.Platform.Entity.Color.Red:
                return UnityEngine.Color.red;
            case evvoLin.Platform.Entity.Color.Transparent:
                return UnityEngine.Color.clear;
            case evvoLin.Platform.Entity.Color.WineRed:
                return new UnityEngine.Color(0.5f,0,0.15f,1);
            case evvoLin.Platform.Entity.Color.Yellow:
                return new UnityEngine.Color(1,1,0,1);
            default:
                // Any value without a case maps to black.
                return UnityEngine.Color.black;
        }
    }

}




public class PieSector : MonoBehaviour
{   
    /// <summary>
    /// Offset and angle are in degrees; numFaces is the number of pieces for a full circle.
    /// </summary>
    public float offset = 0.0f;
    public float angle = 45.0f;
    public float radius = 1.0f;    
    public float depth = 1.1f;
    public int numFaces = 32;

    /// <summary>
    /// Top and bottom UVs use a circle of diameter 0.8 centred at (0.4, 0.4); the rim uses the
    /// strip from v = 0.8 to 1.
    /// </summary>
    private const float cTexCircle = .8f;

    private GameObject _gameObj;
    private Mesh _mesh;
    private MeshFilter _meshFilter;
    private MeshRenderer _renderer;

    public void Init()
    {
        _gameObj = gameObject;

        // An existing mesh is kept, so repeated Init calls reuse it.
        if (_mesh == null)
        {
            _mesh = new Mesh();
        }
        PieFactory.AllocComponent<MeshFilter>(_gameObj, ref _meshFilter);
        _meshFilter.mesh = _mesh;
        PieFactory.AllocComponent<MeshRenderer>(_gameObj, ref _renderer);
    }

    public void BuildSector()
    {
        _mesh.Clear();
        // At least 3 pieces are used for a full circle.
        int maxFaces = Mathf.Max(numFaces, 3);
        float step = 2 * Mathf.PI / maxFaces;

        float rad_angle = angle * Mathf.Deg2Rad;
        float rad_offset = offset * Mathf.Deg2Rad;

        Bounds bounds = new Bounds();
        bounds.center = Vector3.zero;
        bounds.size = new Vector3(0.0f, 0.0f, depth);

        float fract = Mathf.Clamp(rad_angle / (2 * Mathf.PI), 0, 1);
        // With 32 pieces, 90 degrees gives exactly 8; 100 degrees gives 8.89, rounded up to 9, the
        // last piece trimmed short below.
        int maxUsedFaces = Mathf.CeilToInt( fract * maxFaces );

        // Ten vertices per piece (3 bottom, 3 top, 4 rim) and four triangles per piece, plus four
        // triangles for the two end caps.
        int vertexCount = maxUsedFaces * 2 * 5;
        int indexCount = maxUsedFaces * 4 * 3 + 3 * 4;

        // A zero angle leaves the mesh cleared and empty.
        if (maxUsedFaces <= 0) return;

        Vector3[] vertices = new Vector3[vertexCount];
        int[] indices = new int[indexCount];
        Vector3[] normals = new Vector3[vertexCount];
        Vector2[] uvs = new Vector2[vertexCount];

        int v = 0; // vertex index in vertices array
        int i = 0; // index in indices array
        int n = 0; // vertex index in normals array
        int t = 0; // uv coordinate index

        for (int faceIndex = 0; faceIndex < maxUsedFaces; faceIndex++)
        {
            // 2 triangles per face plus 2 triangles on the sides

            float lat1 = rad_offset + faceIndex * step;
            // The span is clamped to the requested angle before the offset is added, so the last
            // piece ends exactly at offset plus angle.
            float lat2 = rad_offset + Mathf.Min(step * (faceIndex + 1), rad_angle);

            // these are used to map full circle texture to the angle specified
            float lat1_norm = lat1 / (2 * Mathf.PI);
            float lat2_norm = lat2 / (2 * Mathf.PI);

            // The three points at the top and bottom relative to transform position
            Vector2 p1 = Vector2.zero;
            Vector2 p2 = new Vector2(Mathf.Cos(lat1), Mathf.Sin(lat1));
            Vector2 p3 = new Vector2(Mathf.Cos(lat2), Mathf.Sin(lat2));

            Vector2 p1_ = p1 * radius;
            Vector2 p2_ = p2 * radius;
            Vector2 p3_ = p3 * radius;

            // Maps the unit circle onto the texture circle, so the centre lands at (0.4, 0.4).
            Vector2 t1 = p1 * cTexCircle / 2 + Vector2.one * cTexCircle / 2;
            Vector2 t2 = p2 * cTexCircle / 2 + Vector2.one * cTexCircle / 2;
            Vector2 t3 = p3 * cTexCircle / 2 + Vector2.one * cTexCircle / 2;

            // The bounds start with depth along Z and grow in X and Y to cover every corner.
            bounds.Encapsulate(p1_);
            bounds.Encapsulate(p2_);
            bounds.Encapsulate(p3_);
            // --- Triangle 1
            indices[i++] = v + 0;
            // The bottom is wound opposite to the top so the two faces point away from each other.
            indices[i++] = v + 2;
            indices[i++] = v + 1;

            // ---- Triangle 2
            indices[i++] = v + 3;
            indices[i++] = v + 4;
            indices[i++] = v + 5;

            // ---- Triangle 3
            indices[i++] = v + 6;
            // Triangles 3 and 4 form the rim quad from vertices 6 to 9.
            indices[i++] = v + 8;
            indices[i++] = v + 9;

            // ---- Triangle 4
            indices[i++] = v + 6;
            indices[i++] = v + 9;
            indices[i++] = v + 7;

            vertices[v++] = new Vector3(p1_.x, p1_.y, -depth / 2);
            vertices[v++] = new Vector3(p2_.x, p2_.y, -depth / 2);
            vertices[v++] = new Vector3(p3_.x, p3_.y, -depth / 2);

            vertices[v++] = new Vector3(p1_.x, p1_.y,  depth / 2);
            vertices[v++] = new Vector3(p2_.x, p2_.y,  depth / 2);
            vertices[v++] = new Vector3(p3_.x, p3_.y,  depth / 2);

            vertices[v++] = new Vector3(p2_.x, p2_.y, -depth / 2);
            vertices[v++] = new Vector3(p2_.x, p2_.y,  depth / 2);
            vertices[v++] = new Vector3(p3_.x, p3_.y, -depth / 2);
            vertices[v++] = new Vector3(p3_.x, p3_.y,  depth / 2);

            normals[n++] = new Vector3(0,0,-1);
            normals[n++] = new Vector3(0,0,-1);
            normals[n++] = new Vector3(0,0,-1);

            normals[n++] = new Vector3(0,0,1);
            normals[n++] = new Vector3(0,0,1);
            normals[n++] = new Vector3(0,0,1);

            // Since p1 is the centre, these differences are the radial directions at each edge, so
            // the rim normals point straight outward.
            normals[n++] = (p2_ - p1_).normalized;
            normals[n++] = (p2_ - p1_).normalized;
            normals[n++] = (p3_ - p1_).normalized;
            normals[n++] = (p3_ - p1_).normalized;

            uvs[t++] = t1;
            uvs[t++] = t2;
            uvs[t++] = t3;
            uvs[t++] = t1;
            uvs[t++] = t2;
            uvs[t++] = t3;

            uvs[t++] = new Vector2(lat1_norm, cTexCircle);
            uvs[t++] = new Vector2(lat1_norm, 1);
            uvs[t++] = new Vector2(lat2_norm, cTexCircle);
            uvs[t++] = new Vector2(lat2_norm, 1);

        }

        // The start cap joins the first piece's centre and start-edge points at bottom and top.
        indices[i++] = 0;
        indices[i++] = 1;
        indices[i++] = 4;
        indices[i++] = 0;
        indices[i++] = 4;
        indices[i++] = 3;

        // The end cap reuses the last piece's ten vertices: centre and end-edge points at bottom
        // and top.
        indices[i++] = (v - 10) + 0;
        indices[i++] = (v - 10) + 5;
        indices[i++] = (v - 10) + 2;
        indices[i++] = (v - 10) + 0;
        indices[i++] = (v - 10) + 3;
        indices[i++] = (v - 10) + 5;

        _mesh.vertices = vertices;
        _mesh.triangles = indices;
        _mesh.normals = normals;
        _mesh.uv = uvs;
        _mesh.bounds = bounds;
    }
}
