/*
 * Forwards clicks on its collider to the CubeNewModule on the Cube object, passing its own index
 * as the 1-based sector number.
 */
using UnityEngine;

public class CubeLabel : MonoBehaviour 
{

	
    public BoxCollider mCollider;
    public int index;
    public GameObject Cube;

    private CubeNewModule mCubeNewModule;

    private void Awake()
    {
        InputMaster.Instance.AddPointClickEventHandler(mCollider, new InputMaster.PointClickEventHandler(OnMouseClickEvent));
        if (Cube != null)
        {
            mCubeNewModule = Cube.GetComponent<CubeNewModule>();
        }
    }

    void OnMouseClickEvent(Collider col, InputMaster.PointerClickArgs args)
    {
        // Without a Cube reference at Awake, clicks are ignored.
        if (mCubeNewModule != null)
        {
            mCubeNewModule.SectorClick(index);
        }
    }
}
