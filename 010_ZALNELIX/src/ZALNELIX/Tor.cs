/*
 * Builds a procedural mesh from a rectangular cross-section with inner radius R, width W and
 * height H, swept through Angle degrees around the Y axis in N segments. Start adds the mesh
 * components and builds it once. Update rebuilds it through Refresh whenever a public parameter
 * differs from the copy saved at the last build.
 */
using UnityEngine;

namespace ZALNELIX {
	
public class Tor : MonoBehaviour {

	private float previousAngle;
	private float previousR;
	private float previousW;
	private float previousH;
	private int previousN;
	private GameObject go;
		
	public float Angle = 90f;   //degree
	public float R = 1.0f;
	public float W = 2.0f;
	public float H = 3.0f;
	public int N = 4;
	/// <summary>
	/// Sixteen triangles given as index offsets, with 0 to 7 in ring i-1 and 8 to 15 in ring i.
	/// </summary>
	private int[] trianglesForSegm = {0,1,9, 0,9,8,
		1,2,10, 1,10,9,
		2,3,11, 2,11,10,
		3,4,12, 3,12,11,
		4,5,13, 4,13,12,
		5,6,14, 5,14,13,
		6,7,15, 6,15,14,
		7,0,8, 7,8,15};
	/// <summary>
	/// The first six indices close ring 0, and the last six are offset to ring N. Those last six
	/// are wound in reverse, so that end faces the other way.
	/// </summary>
	private int[] trianglesForCaps ={0,6,4, 0,4,2, 0,2,4, 0,4,6};
	private int numPt = 8;
	/// <summary>
	/// Components are added before Refresh, which reads MeshFilter.
	/// </summary>
	void Start() {
		gameObject.AddComponent(typeof(MeshFilter));// add component with code
		gameObject.AddComponent(typeof(MeshRenderer));// add component with code
		GetComponent<Renderer>().material = new Material(Shader.Find("Diffuse"));
			
		previousR = R;
		previousW = W;
		previousH = H;
		previousN = N;
			
		Refresh();
	}
	void Refresh () {
		Mesh myMesh = new Mesh();
		myMesh.Clear();
		myMesh.name = "SegmMesh";
		// Eight vertices per ring for N+1 rings, so N=4 gives 40.
		Vector3[] newVertices = new Vector3[numPt+N*numPt];
		Vector2[] newUV = new Vector2[numPt+N*numPt];
		int[] newTriangles = new int[numPt*2*N*6];


		for (int i = 0; i <= N; i++) {
			// Step in radians: 90 degrees over N=4 gives 22.5 degrees, about 0.393. The negative
			// sign moves successive rings toward negative Z.
			float pieceOfCircle = Angle / N /180.0f*Mathf.PI;
			newVertices[i*numPt+0] =  new Vector3(R*Mathf.Cos(- i*pieceOfCircle), 0, R*Mathf.Sin(-i*pieceOfCircle));
			newVertices[i*numPt+1] =  new Vector3(R*Mathf.Cos(- i*pieceOfCircle), 0, R*Mathf.Sin(-i*pieceOfCircle));
			newVertices[i*numPt+2] =  new Vector3(R*Mathf.Cos(- i*pieceOfCircle), H, R*Mathf.Sin(-i*pieceOfCircle));
			newVertices[i*numPt+3] =  new Vector3(R*Mathf.Cos(- i*pieceOfCircle), H, R*Mathf.Sin(-i*pieceOfCircle));
			newVertices[i*numPt+4] =  new Vector3((R+W)*Mathf.Cos(- i*pieceOfCircle), H, (R+W)*Mathf.Sin(- i*pieceOfCircle));
			newVertices[i*numPt+5] =  new Vector3((R+W)*Mathf.Cos(- i*pieceOfCircle), H, (R+W)*Mathf.Sin(- i*pieceOfCircle));
			newVertices[i*numPt+6] =  new Vector3((R+W)*Mathf.Cos(- i*pieceOfCircle), 0, (R+W)*Mathf.Sin(- i*pieceOfCircle));
			newVertices[i*numPt+7] =  new Vector3((R+W)*Mathf.Cos(- i*pieceOfCircle), 0, (R+W)*Mathf.Sin(- i*pieceOfCircle));

			float uFactor;
			// For N=4, ring 2 gets 4/2=2, and ring 0 divides by 0.001 instead of zero.
			if(N == i){
				uFactor = 0.1f;
			} else {
				float tempI = i;
				if(i == 0) tempI = 0.001f;
				uFactor = N/tempI;
			}

			newUV[i*numPt+0] =  new Vector2(0, uFactor);
			newUV[i*numPt+1] =  new Vector2(0.25f, uFactor);
			newUV[i*numPt+2] =  new Vector2(0.5f, uFactor);
			newUV[i*numPt+3] =  new Vector2(1, uFactor);
			if(i>=1){
				for(int ind = 0; ind < trianglesForSegm.Length; ind++){
					// Each segment writes 48 indices, shifted by 8 vertices per ring.
					newTriangles[(i-1)*(numPt*2)*3 + ind] = (i-1)*numPt+trianglesForSegm[ind];
				}
			}
		} 
		for(int ind = 0; ind < trianglesForCaps.Length; ind ++)
		{
			// Cap indices follow the N*48 segment indices.
			newTriangles[N*(numPt*2)*3 + ind] = ind<6? trianglesForCaps[ind]: N*numPt+trianglesForCaps[ind]; 
			if(ind>=6) Debug.Log((N*(numPt*2)*3 + ind)+"     "+(N*numPt+trianglesForCaps[ind]));


		}

		myMesh.vertices = newVertices;
		myMesh.uv = newUV;
		myMesh.triangles = newTriangles;
		myMesh.RecalculateNormals();
		// Bounds are computed from the vertices, so culling follows R, W and H.
		myMesh.RecalculateBounds();
		
		GetComponent<MeshFilter>().mesh = myMesh;
	}
	
	void Update() //is called every frame
	{ 
		if(previousAngle != Angle || previousR != R || previousW != W || previousH != H || previousN != N){
			Refresh();
			previousAngle = Angle;
			previousR = R;
			previousW = W;
			previousH = H;
			previousN = N;
		}
	}
}

}
