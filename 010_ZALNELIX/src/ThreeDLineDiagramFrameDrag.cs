/*
 * Puts a drag collider over the frame of the graph that shows its X axis, and slides the collider
 * along world X while the pointer drags it. Start builds the collider and registers its handlers
 * with InputMaster, and OnDestroy removes them. Dragging keeps the last pointer X in mPrevX, and
 * PointUp resets it to zero.
 */
using UnityEngine;
using System.Linq;
using Graphing;

public class ThreeDLineDiagramFrameDrag : MonoBehaviour {
	
	float mPrevX = 0f;
	
	GameObject drag{get;set;}
	Vector3 dragPoint{get;set;}
	
	void Start () {
		
		var transforms = this.transform.GetComponentsInChildren<Transform>();
		// Takes the first transform whose Graph3DComposite shows the X axis, then searches its
		// children for the frame by name.
		var graphT = transforms.FirstOrDefault(i=>i.GetComponent<Graph3DComposite>() && i.GetComponent<Graph3DComposite>().VisibleXAxis);
		transforms = graphT.GetComponentsInChildren<Transform>();
		var frameT = transforms.FirstOrDefault(i => i.name.Contains("Graph3DFrame2"));
		
		SkinnedMeshRenderer meshRenderer = frameT.GetComponentInChildren<SkinnedMeshRenderer>();
		
		if(!drag)
		{
			drag = new GameObject("ThreeDLineDiagramFrameDrag");
			drag.SetParent(frameT, true);
			
			BoxCollider collider = drag.AddComponent<BoxCollider>();
			
			InputMaster.Instance.AddPointDragEventHandler(collider, Dragging);
			InputMaster.Instance.AddPointUpEventHandler(collider, PointUp);
		}
		
		// The collider is placed and sized to the frame mesh's world bounds so that it covers the visible
		// frame.
		drag.transform.position = meshRenderer.bounds.center;
		Vector3 boundsSize = meshRenderer.bounds.size;
		Vector3 parentScale = frameT.lossyScale;
		// Dividing by the parent's lossy scale turns world size into local scale for the unit box:
		// a bounds width of 4 under a parent scale of 2 gives localScale.x 2.
		drag.transform.localScale = new Vector3(boundsSize.x / parentScale.x, boundsSize.y / parentScale.y, boundsSize.z / parentScale.z);
		
		frameT.gameObject.name = frameT.gameObject.name + " visible";
		
	}
	
	void OnDestroy()
	{
		
		InputMaster.Instance.RemovePointDragHandler(drag.GetComponent<Collider>());
		InputMaster.Instance.RemovePointUpHandler(drag.GetComponent<Collider>());
		
		Destroy(drag);
	}
	
	void Dragging(Collider col, InputMaster.PointerDragArgs args)
	{
		Vector3 currentPoint = Vector3.zero;
		// A hit with zero delta is replaced by projecting the screen position onto a plane through
		// the collider that faces this object's -Z.
		if(args.HitPoint != Vector3.zero && args.HitPointDelta == Vector3.zero)
		{
			Plane p = new Plane(this.transform.TransformDirection(new Vector3(0,0, -1).normalized), drag.transform.position);
			Ray ray = InputMaster.Instance.CurrentCamera.ScreenPointToRay(args.ScreenPosition);
			
			float dist = 0f;
			if(p.Raycast(ray, out dist))
			{
				currentPoint = ray.GetPoint(dist);
			}
		}
		else
		{
			currentPoint = args.HitPoint;
		}
		
		// Zero marks the start of a drag, so the first event moves by 0. After that, a previous X
		// of 1.5 and a current X of 2.0 shift the collider by +0.5.
		if(mPrevX ==  0)
		{
			mPrevX = currentPoint.x;
		}
		
		float offset = currentPoint.x - mPrevX;
		
		Vector3 worldPos = drag.transform.position;
		worldPos.x += offset;
		
		drag.transform.position = worldPos;
		
		mPrevX = currentPoint.x;
	}
	
	void PointUp(Collider col, InputMaster.PointerUpArgs args)
	{
		mPrevX = 0f;
	}
}
