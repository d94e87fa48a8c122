/*
 * Clickable arrow that opens or closes a start menu panel by rotating itself with a tween and
 * asking the menu to slide. Clicking one arrow closes every other ArrowButton in the scene.
 */
using UnityEngine;

public class ArrowButton : MonoBehaviour
{

    public GameObject StartMenu;

    public float? initValue = null;
    public bool open = false;

    void Start()
    {
        InputMaster.Instance.AddPointClickEventHandler(GetComponent<Collider>(), OnClickEvent);
    }

    void OnDestroy()
    {
        InputMaster.Instance.RemovePointClickHandler(GetComponent<Collider>());
    }

    private void OnClickEvent(Collider col, InputMaster.PointerClickArgs args)
    {
        
        // Clicks that arrive while the menu is still sliding are dropped.
        if (StartMenu.GetComponent<StartControlScript>().isSliding)
            return;
        Toggle(!open);
        foreach (ArrowButton v in FindObjectsOfType(GetType()))
            if(!this.Equals(v))
                v.Toggle(false);
    }

    private void Toggle(bool opened)
    {
        RotateArrow(opened);
        StartMenu.GetComponent<StartControlScript>().MoveTo(opened);
    }

    public void RotateArrow(bool opened)
    {
        // The first call records the resting z angle. Opening targets that angle minus 180 and
        // closing returns to it, so a resting angle of 90 gives -90 when open.
        if (initValue == null)
            initValue = transform.rotation.eulerAngles.z;
        // A toggle to the state the arrow already has starts no tween.
        if (open != opened)
        {
            var newRot = opened ? initValue - 180 : initValue;
            iTween.RotateTo(gameObject, iTween.Hash("x", 0, "y", 0, "z", newRot, "islocal", true, "easetype", iTween.EaseType.easeInOutSine, "time", 0.5f));
        }
        open = opened;
    }
}
