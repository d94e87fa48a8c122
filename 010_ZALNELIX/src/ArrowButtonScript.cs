/*
 * A clickable arrow that opens or closes a sliding panel. A click flips the arrow's open flag, and
 * ToggleAll applies that state to this arrow and closes every other ArrowButtonScript found in the
 * scene. Toggle rotates the arrow with an iTween tween and asks the parent's
 * SlidePanelControlScript to move. The click handler is registered with InputMaster in Start and
 * removed in OnDestroy, keyed by the same collider.
 */
using UnityEngine;

public class ArrowButtonScript : MonoBehaviour
{
    public GameObject parent;
    /// <summary>
    /// Z rotation captured on the first RotateArrow call and stays null until then, so the closed
    /// angle is whatever the arrow showed at that moment.
    /// </summary>
    public float? initValue = null;

    public bool open;
    // Use this for initialization
    private void Start()
    {
        InputMaster.Instance.AddPointClickEventHandler(this.GetComponent<Collider>(), OnClickEvent);
    }

    private void OnDestroy()
    {
        InputMaster.Instance.RemovePointClickHandler(this.GetComponent<Collider>());
    }

    private void OnClickEvent(Collider col, InputMaster.PointerClickArgs args)
    {
        ToggleAll(!open);
    }

    public void ToggleAll(bool opened)
    {
        Toggle(opened);
        //Закроет все открытые (кроме этого) панели

        var arrowButtons = FindObjectsOfType(this.GetType());
        foreach (var found in arrowButtons)
        {
            var arrowButton = found as ArrowButtonScript;
            // Skips itself, so the arrow that was just opened is not closed again.
            if (!this.Equals(arrowButton))
                arrowButton.Toggle(false);
        }
    }

    public void RotateArrow(bool opened)
    {
        if (initValue == null)
        {
            initValue = gameObject.transform.rotation.eulerAngles.z;
        }

        // Tweens only when the state changes. For example, with initValue 90, opening rotates to
        // -90 (90 - 180) and closing rotates back to 90.
        if (open != opened)
        {
            float? newValue = opened ? (initValue - 180) : initValue;
            iTween.RotateTo(gameObject, iTween.Hash(
                "x", 0,
                "y", (0),
                "z", newValue,
                "islocal", true,
                "easetype", iTween.EaseType.easeInOutSine,
                "time", 0.5f));
        }
        // The flag is updated even when no tween runs.
        open = opened;
    }

    private void Toggle(bool opened)
    {
        RotateArrow(opened);
        // The parent must carry a SlidePanelControlScript; MoveTo returns early if the panel is
        // already in the requested state.
        parent.GetComponent<SlidePanelControlScript>().MoveTo(opened);
    }
}
