using UnityEngine;
using System.Collections.Generic;

//3D modele
public class Figures_3D : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and null before that. If several exist, the last one to wake wins.
    /// </summary>
    public static Figures_3D Insance;

    public Dictionary<string, Transform> figure = new Dictionary<string, Transform>();

    void Awake()
    {
        //static
        Insance = this;
        //prefabs
        foreach (Transform item in transform)
        {
            // Component.name is the child's object name. With "3DText" removed and trimmed, it
            // becomes the key. Every child needs a MeshFilter, and a repeated key overwrites the
            // earlier entry.
            figure[item.GetComponent<MeshFilter>().name.Replace("3DText", string.Empty).Trim()] = item;
        }
    }

    /// <summary>
    /// вернуть объект 3D по ключу
    /// </summary>
    /// <param name="str">0,1,2...</param>
    /// <returns></returns>
    public Transform getFigure(string str)
    {
        // A missing key throws KeyNotFoundException.
        return figure[str];
    }


}
