/*
 * Pairs a front vertex index with a vertex count, both set by the constructor.
 */
using UnityEngine;

public class EdgeData {
    public int  frontVertIndex;
    public int  vertexCount;

    public EdgeData(int frontVertIndex, int vertexCount) {
        this.frontVertIndex = frontVertIndex;
        this.vertexCount    = vertexCount;
    }
}
