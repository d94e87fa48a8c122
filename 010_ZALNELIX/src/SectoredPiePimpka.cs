/*
 * Exposes the material colour of the ColouredPimpka renderer as Colour, alongside caption anchor
 * and cylinder references.
 */
using UnityEngine;

public class SectoredPiePimpka : MonoBehaviour
{
    public GameObject ColouredPimpka;
    public GameObject CaptionAnchor;
    public GameObject CaptionCylinder;

    public Color Colour
    {
        get { return ColouredPimpka.GetComponent<Renderer>().material.color; }
        set { ColouredPimpka.GetComponent<Renderer>().material.color = value; }
    }
}
