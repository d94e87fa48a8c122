/*
 * Reads and writes the colour of this object's Renderer.material, which in Unity is a material
 * instance for this renderer.
 */
using UnityEngine;

public class DartsPimpkaRuller : MonoBehaviour {
    #region public properties

    public Color Colour
    {
        get
        {
            return gameObject.GetComponent<Renderer>().material.color;
        }
        set
        {
            gameObject.GetComponent<Renderer>().material.color = value;
        }
    }

    #endregion
}
