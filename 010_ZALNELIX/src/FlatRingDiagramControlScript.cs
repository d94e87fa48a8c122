/*
 * Builds a flat ring mesh and feeds a material up to five sector amounts and five colours.
 * OnSetupView registers with ScreenSaverBrainControlScript, builds the ring from the element's
 * radii, then assigns Colours and Values, whose setters push the lists straight into the shader
 * parameters, and finally aligns the object inside its bounds. Update calls TryRegister while
 * mNeedDirectConnection is set, and TryRegister clears the flag once the registry reports it is
 * initialized.
 */
using System;
using Assets.Platform.Scripts.Core;
using evvoLin.Platform.Entity;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Color = UnityEngine.Color;

public class FlatRingDiagramControlScript : ControlElementView<FlatRingDiagramControl>
{
    private bool mNeedDirectConnection;

    private List<float> mValues;
    public List<float> Values
    {
        get { return mValues; }
        set
        {
            mValues = value;
            ApplyValuesToShader();
        }
    }

    private List<Color> mColours;
    public List<Color> Colours
    {
        get { return mColours; }
        set
        {
            mColours = value;
            ApplyColoursToShader();
        }
    }

    [SerializeField]
    private float mTargetSegmentAngle;

    private void Update()
    {
        //решение компенсирует произвольную очередь инициализации объектов на сцене
        if (mNeedDirectConnection) TryRegister();
    }

    protected override void OnSetupView(FlatRingDiagramControl element)
    {
        ScreenSaverBrainControlScript.Register(this);
        Recreate(element.OuterRadius, element.InnerRadius);
        Colours = element.Sectors.Select(s => s.ColorARGB.ToColor()).ToList();
        Values = element.Sectors.Select(s => s.Value).ToList();
        gameObject.AlignToBounds(new Bounds(new Vector3(ActualSize.x*0.5f, ActualSize.y*0.5f, ActualSize.z), ActualSize), true, AlignType.Center, AlignType.Bottom, AlignType.Center);
    }

    private void Recreate(float outerRadius, float innerRadius)
    {
        var mesh = gameObject.GetComponent<MeshFilter>().mesh;
        // A fresh mesh is created only if the filter has none; either way it is cleared before new
        // arrays are set.
        if (mesh == null) mesh = new Mesh();
        mesh.Clear();

        // The count is rounded up, so no segment is wider than the target angle; a target of 7
        // gives ceil(51.43) = 52 segments of about 6.92 degrees.
        var segmentCount = (int) Math.Ceiling(360/mTargetSegmentAngle);
        var deltaAngle = (2*Mathf.PI)/segmentCount;
        var textureDeltaOffset = 1f/segmentCount;
        // There are segmentCount + 1 vertex pairs: the last pair repeats the first position at 2π
        // but carries v = 1, so texture v runs 0 to 1 around the ring without wrapping back
        // mid-segment.
        var vertices = new Vector3[(segmentCount+1)*2];
        var uvs = new Vector2[(segmentCount+1)*2];
        var triangles = new int[segmentCount*2*3];

        //точки окружности
        //в разложении вершины на сегменты попадают пары вершин
        for (var i = 0; i < segmentCount+1; i++)
        {
            // Sin for x and cos for y start the ring at the top (0, 1) and step towards +x; each
            // pair is inner point, then outer point.
            var point = new Vector3(Mathf.Sin(deltaAngle*i), Mathf.Cos(deltaAngle*i), 0);
            vertices[i * 2] = point*innerRadius;
            vertices[i*2+1] = point*outerRadius;
            var textureOffset = textureDeltaOffset*i;
            uvs[i*2] = new Vector2(0, textureOffset);
            uvs[i*2+1] = new Vector2(1, textureOffset);
        }

        //задаем треугольники
        for (var i = 0; i < segmentCount; i++)
        {
            // Segment i takes two triangles from pairs i and i + 1: (inner i, outer i, inner i+1)
            // and (outer i, outer i+1, inner i+1).
            triangles[i*6] = i*2;
            triangles[i*6+1] = i*2+1;
            triangles[i*6+2] = i*2+2;
            triangles[i*6+3] = i*2+1;
            triangles[i*6+4] = i*2+3;
            triangles[i*6+5] = i*2+2;
        }

        mesh.vertices = vertices;
        mesh.uv = uvs;
        mesh.triangles = triangles;
        gameObject.GetComponent<MeshFilter>().mesh = mesh;
    }

    private void ApplyValuesToShader()
    {
        var material = gameObject.GetComponent<MeshRenderer>().material;
        // The shader reads exactly five slots, _Amount0 to _Amount4; missing values become 0, and
        // values past the fifth are never sent.
        for (var i = 0; i < 5; i++)
            material.SetFloat("_Amount" + i, i < mValues.Count ? mValues[i] : 0);
    }

    private void ApplyColoursToShader()
    {
        var material = gameObject.GetComponent<MeshRenderer>().material;
        // Missing colours default to white, and colours past the fifth are never sent.
        for (var i = 0; i < 5; i++)
            material.SetColor("_Color" + i, i < mColours.Count ? mColours[i] : Color.white);
    }

    private void TryRegister()
    {
        if (ScreenSaverBrainControlScript.Initialized)
        {
            mNeedDirectConnection = false;
        }
    }
}
