/*
 * Builds one sector of a pie. Selfgenerate extrudes the object's own mesh along a fan of rotations
 * spanning the sector, turns the object to the sector's middle angle and orients its TextObject.
 * Text and Colour forward to the SectoredPieTextElement caption and to the renderer material.
 */
using UnityEngine;

public class SectoredPieSegment : MonoBehaviour
{
    public GameObject TextObject;
    public bool IsInner;

    public string Text
    {
        get { return TextObject.GetComponent<SectoredPieTextElement>().Caption; }
        set { TextObject.GetComponent<SectoredPieTextElement>().Caption = value; }
    }

    public Color Colour
    {
        get { return GetComponent<Renderer>().material.color; }
        set { GetComponent<Renderer>().material.color = value; }
    }

    public void Selfgenerate(float start, float end, int segmentsCount)
    {
        Mesh mesh = gameObject.GetComponent<MeshFilter>().mesh;

        var fullAngle = end - start;
        // For example, start 0, end 90 and segmentsCount 3 give fullAngle 90 and step 30, so the
        // loop builds matrices at -45, -15, 15 and 45 degrees, centred on zero.
        var angleStep = fullAngle / segmentsCount;

        var matrices = new Matrix4x4[segmentsCount + 1];
        // The loop is inclusive, so segmentsCount + 1 matrices are built and both edges of the
        // sector get a slice.
        for (int i = 0; i <= segmentsCount; i++)
        {
            matrices[i] = Matrix4x4.TRS(Vector3.zero, Quaternion.AngleAxis(-fullAngle * 0.5f + i*angleStep, Vector3.forward), Vector3.one);
        }

        MeshExtrusion.ExtrudeMesh(mesh, mesh, matrices, false, false);

        // Rotates the fan, built around zero, to the sector's midpoint; in the example above, 45
        // degrees, so the sector covers 0 to 90.
        gameObject.transform.localEulerAngles = new Vector3(0, 0, start + fullAngle*0.5f);
        if (IsInner)
            TextObject.transform.localEulerAngles = new Vector3(0, 180, start + fullAngle*0.5f);
        else
        {
            // Outer labels whose midpoint lies strictly between 90 and 270 are turned 180 on z, so
            // they are not upside down. A midpoint of 180 flips; a midpoint of 45 does not. Inner
            // labels follow the sector angle instead.
            if (start + fullAngle*0.5f > 90 && start + fullAngle*0.5f < 270)
                TextObject.transform.localEulerAngles = new Vector3(0, 180, 180);
            else
                TextObject.transform.localEulerAngles = new Vector3(0, 180, 0);
        }
    }
}
