/*
 * Lets keys control the mouse pointer: releasing C applies the custom cursor texture and toggles
 * pointer visibility, releasing Z restores the default cursor and shows it.
 */
using UnityEngine;

public class PointerSwitch : MonoBehaviour {

    public Texture2D MainCursorTexture;
    public CursorMode cursorMode;
    public Vector2 hotSpot=Vector2.zero;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
    void Update () {
        if(Input.GetKeyUp("c"))
        {
            Cursor.SetCursor(MainCursorTexture,hotSpot,cursorMode);
            Screen.showCursor = !Screen.showCursor;
        }

        if (Input.GetKeyUp("z"))
        {
            Cursor.SetCursor(null, Vector2.zero,CursorMode.Auto);
            Screen.showCursor = true;
        }
    }


}
