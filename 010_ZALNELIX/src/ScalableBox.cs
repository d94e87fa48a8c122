/*
 * Resizes a box made of a top plane, four sides and four corners. AdjustScale scales the top and
 * lengthens the sides. It then moves each side and corner to a matching dummy object, carried over
 * into that piece's parent space.
 */
using UnityEngine;

public class ScalableBox : MonoBehaviour
{
    public GameObject TopPlane;

    public GameObject sideX_1;
    public GameObject sideX_2;
    public GameObject sideZ_1;
    public GameObject sideZ_2;
    public GameObject cornerx1z1;
    public GameObject cornerx1z2;
    public GameObject cornerx2z1;
    public GameObject cornerx2z2;

    public GameObject dummyCornerx1z1;
    public GameObject dummyCornerx1z2;
    public GameObject dummyCornerx2z1;
    public GameObject dummyCornerx2z2;

    public GameObject dummySideX_1;
    public GameObject dummySideX_2;
    public GameObject dummySideZ_1;
    public GameObject dummySideZ_2;

    /// <summary>
    /// The top plane is scaled by val on all axes. The sides are scaled only along their local x,
    /// so they get longer without getting thicker.
    /// </summary>
    public void AdjustScale(float val)
    {
        TopPlane.transform.localScale = TopPlane.transform.localScale * val;

        sideX_1.transform.localScale = new Vector3(sideX_1.transform.localScale.x * val, sideX_1.transform.localScale.y, sideX_1.transform.localScale.z);
        sideX_2.transform.localScale = new Vector3(sideX_2.transform.localScale.x * val, sideX_2.transform.localScale.y, sideX_2.transform.localScale.z);
        sideZ_1.transform.localScale = new Vector3(sideZ_1.transform.localScale.x * val, sideZ_1.transform.localScale.y, sideZ_1.transform.localScale.z);
        sideZ_2.transform.localScale = new Vector3(sideZ_2.transform.localScale.x * val, sideZ_2.transform.localScale.y, sideZ_2.transform.localScale.z);

        // Setting Transform.parent keeps the dummy's world position. Its localPosition is then in
        // the side's parent space and can be copied straight onto the side. The same step repeats
        // for every side and corner.
        dummySideX_1.transform.parent = sideX_1.transform.parent;
        dummySideX_1.MoveToLayer(sideX_1.transform.parent);
        sideX_1.transform.localPosition = dummySideX_1.transform.localPosition;

        dummySideX_2.transform.parent = sideX_2.transform.parent;
        dummySideX_2.MoveToLayer(sideX_2.transform.parent);
        sideX_2.transform.localPosition = dummySideX_2.transform.localPosition;

        dummySideZ_1.transform.parent = sideZ_1.transform.parent;
        dummySideZ_1.MoveToLayer(sideZ_1.transform.parent);
        sideZ_1.transform.localPosition = dummySideZ_1.transform.localPosition;

        dummySideZ_2.transform.parent = sideZ_2.transform.parent;
        dummySideZ_2.MoveToLayer(sideZ_2.transform.parent);
        sideZ_2.transform.localPosition = dummySideZ_2.transform.localPosition;

        dummyCornerx1z1.transform.parent = cornerx1z1.transform.parent;
        dummyCornerx1z1.MoveToLayer(cornerx1z1.transform.parent);
        cornerx1z1.transform.localPosition = dummyCornerx1z1.transform.localPosition;

        dummyCornerx1z2.transform.parent = cornerx1z2.transform.parent;
        dummyCornerx1z2.MoveToLayer(cornerx1z2.transform.parent);
        cornerx1z2.transform.localPosition = dummyCornerx1z2.transform.localPosition;

        dummyCornerx2z1.transform.parent = cornerx2z1.transform.parent;
        dummyCornerx2z1.MoveToLayer(cornerx2z1.transform.parent);
        cornerx2z1.transform.localPosition = dummyCornerx2z1.transform.localPosition;

        dummyCornerx2z2.transform.parent = cornerx2z2.transform.parent;
        dummyCornerx2z2.MoveToLayer(cornerx2z2.transform.parent);
        cornerx2z2.transform.localPosition = dummyCornerx2z2.transform.localPosition;
    }
}
