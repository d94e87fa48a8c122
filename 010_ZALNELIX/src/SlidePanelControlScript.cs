/*
 * A panel that slides in and out along a side chosen by Slide. OnSetupView places, scales and
 * rotates the arrow button just outside the panel on that side, records the current spot as
 * startPosition and the target as endPosition, and snaps to one of them according to IsOpened.
 * MoveTo tweens between the two positions and raises the first SlideUp or SlideDown event. Awake
 * must run first, because it finds the ArrowButton child and the collider size OnSetupView uses.
 */
using System;
using System.Linq;
using UnityEngine;
using evvoLin.Platform.Entity;

public class SlidePanelControlScript : ControlElementView<SlidePanelControl>
{
    private GameObject ArrowButton;
    public bool IsOpened = false;
    public Vector3 endPosition;
    public Vector3 startPosition;
    /// <summary>
    /// The arrow collider size times 0.45 at 2048x1536 and times 0.33 otherwise.
    /// </summary>
    private Vector3 ArrowBoxColiderSize;

    protected override void OnSetupView(SlidePanelControl element)
    {
        // Stops any running tween, so the positions read below are not taken mid-animation.
        iTween.Stop(gameObject);

        int dirX = 0;
        int dirY = 0;
        int rotAngle = 0;

        // Slide.Existing matches no case, so both directions stay 0.
        switch (element.Slide)
        {
            case Slide.Left:
                dirX = -1;
                rotAngle = IsOpened ? 180 : 0;
                break;
            case Slide.Right:
                dirX = 1;
                rotAngle = IsOpened ? 180 : 0;
                break;
            case Slide.Up:
                dirY = 1;
                rotAngle = IsOpened ? 90 : 270;
                break;
            case Slide.Down:
                dirY = -1;
                rotAngle = IsOpened ? 90 : 270;
                break;
        }

        // For example, a 1920x1080 screen and a 10x10 collider size give max(192, 108) / 50 =
        // 3.84.
        float scale = Math.Max(Screen.width / ArrowBoxColiderSize.x, Screen.height / ArrowBoxColiderSize.y) / 50;
        ArrowButton.transform.localScale = new Vector3(scale, scale, 1);
        // Right (dirX 1) puts the arrow just past the right edge, Left (dirX -1) just before x 0,
        // and vertical slides centre it on x; y works the same way with dirY.
        float ArrowX = ActualSize.x * 0.5f + dirX * (ActualSize.x * 0.5f + ArrowBoxColiderSize.x * scale );
        float ArrowY = ActualSize.y * 0.5f + dirY * (ActualSize.y * 0.5f + ArrowBoxColiderSize.y * scale);
        ArrowButton.transform.localPosition = new Vector3(ArrowX, ArrowY, ArrowButton.transform.position.z);
        ArrowButton.transform.localRotation = Quaternion.Euler(0, 0, rotAngle);
        
        // For example, Left with ActualSize.x 300 and local x 50 gives 1 * (300 - 50) = 250. A
        // zero direction gives 0 on that axis.
        float restWidth = -dirX * (ActualSize.x - transform.localPosition.x);
        float restHeidht = -dirY * (ActualSize.y + transform.localPosition.y);

        // Both ends share z -40.
        startPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -40);
        endPosition = new Vector3(restWidth, restHeidht, -40);

        transform.localPosition = IsOpened ? endPosition : startPosition;

        ArrowButton.SetActive(element.Slide != Slide.Existing);
    }

    public override void Command(Command command)
    {
        // The base runs first, then the slide-specific names are handled.
        base.Command(command);
        switch(command.Name)
        {
            // "slide" always calls MoveTo(false), which closes the panel.
            case "slide":
                MoveTo(false);
                break;
            case "open":
                // Goes through the arrow, so other panels close and this arrow rotates too.
                ArrowButton.GetComponent<ArrowButtonScript>().ToggleAll(true); // Анимация кнопки поворота на 180
                break;
            default:
                break;
        }
    }

    void Awake()
    {
        ArrowButton = transform.FindChild("ArrowButton").gameObject;
        if (Screen.currentResolution.width == 2048 && Screen.currentResolution.height == 1536)
            ArrowBoxColiderSize = (ArrowButton.GetComponent<Collider>() as BoxCollider).size * 0.45f;
        else
            ArrowBoxColiderSize = (ArrowButton.GetComponent<Collider>() as BoxCollider).size * 0.33f;
    }

    /// <summary>
    /// With null, the panel toggles. With a value, it returns if the panel is already in that
    /// state; otherwise it rotates the arrow and sets IsOpened to the opposite of the request, so
    /// the toggle below lands on the requested state. For example, open true sets IsOpened false,
    /// and the else branch opens the panel.
    /// </summary>
    public void MoveTo(bool? open = null)
    {
        if (open != null)
        {
            if (IsOpened == open)
                return;
            ArrowButton.GetComponent<ArrowButtonScript>().RotateArrow(open.Value);
            IsOpened = !open.Value;
        }

        if (IsOpened)
        {
            //Если панель закрылась 
            if (Element.SlideDown != null && Element.SlideDown.Any())
            {
                // Only the first event of the list is raised.
                Raise(Element.SlideDown.First());

            }
            iTween.MoveTo(gameObject, iTween.Hash(
                "position", startPosition,
                "islocal", true,
                "easetype", iTween.EaseType.easeInOutSine,
                "time", 0.5f));
            // The flag changes at once, before the 0.5 s tween ends.
            IsOpened = false;
        }
        else
        {
            //Если панель открылась 
            if (Element.SlideUp != null && Element.SlideUp.Any())
            {
                Raise(Element.SlideUp.First());

            }
            iTween.MoveTo(gameObject, iTween.Hash(
                "position", endPosition,
                "islocal", true,
                "easetype", iTween.EaseType.easeInOutSine,
                "time", 0.5f));
            IsOpened = true;
        }
    }
}
