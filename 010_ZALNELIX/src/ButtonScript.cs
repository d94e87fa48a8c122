/*
 * Swaps the renderer's main texture among three textures as the pointer enters, presses, releases
 * and leaves the collider, and calls PressedEvent on each press.
 */
using UnityEngine;

public class ButtonScript : MonoBehaviour
{
    public Texture2D toggle;
    public Texture2D toggleHover;
    public Texture2D togglePressed;

    public ButtonAction PressedEvent;
	
	void OnStateChanged()
    {
        if (PressedEvent != null)
        {
            PressedEvent();
        }
    }

    void OnMouseDown()
    {        
        // The callback runs before the pressed texture is applied, and only on press; a null
        // PressedEvent is skipped.
        OnStateChanged();
        GetComponent<Renderer>().material.mainTexture = togglePressed;
    }

    void OnMouseUp()
    {
        GetComponent<Renderer>().material.mainTexture = toggleHover;        
    }

    void OnMouseEnter()
    {
        GetComponent<Renderer>().material.mainTexture = toggleHover;        
    }

    void OnMouseExit()
    {
        GetComponent<Renderer>().material.mainTexture = toggle;        
    }
}
