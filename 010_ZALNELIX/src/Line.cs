/*
 * Draws a stepped connector: two horizontal halves joined at the midpoint by a vertical piece,
 * plus an end marker.
 */
using UnityEngine;

public class Line : MonoBehaviour
{
    public MeshRenderer horizintal_1;
    public MeshRenderer horizintal_2;
    public MeshRenderer vertical;
    public MeshRenderer lineEnd;
    public float lineWidth;

    public void Draw(Vector3 start, Vector3 end)
    {
        gameObject.transform.localPosition = (end + start)/2;
        var xSize = end.x - start.x;
        var ySize = end.y - start.y;

        vertical.transform.localScale = new Vector3(lineWidth, ySize, 1);
        horizintal_1.transform.localScale = new Vector3(xSize/2, lineWidth, 1);
        horizintal_2.transform.localScale = new Vector3(xSize/2, lineWidth, 1);

        vertical.transform.localPosition = Vector3.zero;
        // For start (0,0) and end (4,2): centre (2,1), halves 2 long at (-1,-1) and (1,1),
        // vertical height 2, end marker at (2,1).
        horizintal_1.transform.localPosition = new Vector3(-xSize/4, -ySize/2, 0f);
        horizintal_2.transform.localPosition = new Vector3(xSize/4, ySize/2, 0f);
        lineEnd.transform.localPosition = new Vector3(horizintal_2.transform.localPosition.x + horizintal_2.transform.localScale.x/2, horizintal_2.transform.localPosition.y, horizintal_2.transform.localPosition.z);
    }
} 
