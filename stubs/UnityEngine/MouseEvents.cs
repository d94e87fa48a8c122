// Stand-in of the Unity engine API (members called by the front end only; no renderer).
// The player's OnMouse* messages: each frame, before Update, the mouse is cast from the main camera
// against the colliders; the object hit gets OnMouseEnter/Over/Exit, and with the left button
// OnMouseDown/Drag/Up, and OnMouseUpAsButton when released over the object it was pressed on.
namespace UnityEngine
{
	static class MouseEvents
	{
		static GameObject s_Over, s_Pressed;

		static void Send(GameObject go, string message)
		{
			if (go != null && go.activeInHierarchy) go.SendMessage(message, null, SendMessageOptions.DontRequireReceiver);
		}

		internal static void Reset() { s_Over = s_Pressed = null; }

		internal static void Step()
		{
			GameObject over = null;
			Camera cam = Camera.main;
			if (cam != null)
			{
				RaycastHit hit;
				if (Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, float.PositiveInfinity, cam.cullingMask & Physics.DefaultRaycastLayers) && hit.collider != null)
					over = hit.collider.gameObject;
			}
			if (over != s_Over)
			{
				Send(s_Over, "OnMouseExit");
				Send(over, "OnMouseEnter");
				s_Over = over;
			}
			Send(over, "OnMouseOver");
			if (Input.GetMouseButtonDown(0) && over != null)
			{
				s_Pressed = over;
				Send(over, "OnMouseDown");
			}
			else if (Input.GetMouseButton(0) && s_Pressed != null) Send(s_Pressed, "OnMouseDrag");
			if (Input.GetMouseButtonUp(0) && s_Pressed != null)
			{
				GameObject pressed = s_Pressed;
				s_Pressed = null;
				Send(pressed, "OnMouseUp");
				if (pressed == over) Send(pressed, "OnMouseUpAsButton");
			}
		}
	}
}
