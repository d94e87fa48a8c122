/*
 * Inherits all cube setup and animation handling from CubeControlStyleBase unchanged.
 */
using UnityEngine;

public class CubeControlStyleNew : CubeControlStyleBase
{

    public CubeControlStyleNew()
    {
    }
}
