/*
 * Builds a start menu from a StartControl model and drives its intro, slide and exit animations.
 * OnSetupView creates one button per model entry, stores its event under a generated name, spaces
 * each column vertically and starts AnimateMenu(true) for the intro. MoveTo slides the left column
 * and the arrow button in or out. ButtonClick either raises the element's own event at once or
 * plays the exit animation and then raises the event stored for the clicked button. The button
 * lists are created only in OnSetupView, so MoveTo and ButtonClick depend on it having run, and
 * the exit branch also uses the animators that Start looks up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using evvoLin.Platform.Entity;
using UnityEngine;
using Event = evvoLin.Platform.Entity.Event;

public class StartControlScript : ControlElementView<StartControl>
{
    public Camera MenuCamera;
    public GameObject UpperFlare;
    public GameObject DownFlare;
    public GameObject LeftMenuGroup;
    public GameObject RightMenuGroup;
    public GameObject StartRoot;
    public GameObject LeftButtonPref;
    public GameObject RightButtonPref;
    /// <summary>
    /// True while the left column is at mLeftButtonEndPosition. MoveTo updates it, and
    /// AnimateMenu(false) reads it to decide whether the left column must slide back.
    /// </summary>
    public bool IsOpened = false;
    /// <summary>
    /// MoveTo sets it to true, and the SlideComplete callback from iTween clears it. No code in
    /// this class reads it.
    /// </summary>
    public bool isSliding = false;
    public GameObject mBackgroundGo;
    // clck button
    public GameObject ArrowButton;

    public GameObject LowerLine;
    public GameObject LogoFront;
    public HeartbeatController HeartBeat;
    /// <summary>
    /// The upper and lower positions bound the vertical band the buttons are spread over, about
    /// 6.312 local units tall.
    /// </summary>
    private float mButtonUpperPosition = 0.556f;
    private float mButtonLowerPosition = -5.755981f;
    /// <summary>
    /// The x values are local positions used by iTween with islocal. Each start position is the
    /// hidden x, and each end position is the shown x.
    /// </summary>
    private float mRightButtonStartPosition = 5.0f;
    private float mRightButtonEndPosition = -3.843882f;
    private float mLeftButtonStartPosition = -5.0f;
    private float mLeftButtonEndPosition = 3.843882f;
    private float mMenuButtonStartPosition = 0.6076095f;
    private float mMenuButtonEndPosition = 8.589007f;
    private float mAnimationDuration = 1.2f;
    private float mButtonAnimationDelay = 0.7f;
    private Animator backgroundanim;
    private Animator lowerlineanim;
    private Animator blueflareanim;

    private List<GameObject> mLeftButtons;
    private List<GameObject> mRightButtons;
    private Dictionary<string, Event> mButtonEvents;

    public static StartControlScript Instance;
    private void Start()
    {
        backgroundanim = mBackgroundGo.GetComponent<Animator>();
        // GameObject.Find only returns active objects, so "lower-line" and "blueflare" must be
        // active in the scene when Start runs.
        lowerlineanim = (GameObject.Find("lower-line")).GetComponent<Animator>();
        blueflareanim = (GameObject.Find("blueflare")).GetComponent<Animator>();
        MenuCamera.rect = new Rect(0, 0, 1f, 1f);
        // The z value from WorldToViewportPoint keeps the group at its current depth. Only x is
        // replaced, putting the right group on the right viewport edge and the left group on the
        // left edge.
        Vector3 rightCameraPos = MenuCamera.ViewportToWorldPoint(new Vector3(1, 0.2f, MenuCamera.WorldToViewportPoint(RightMenuGroup.transform.position).z));
        RightMenuGroup.transform.position = new Vector3(rightCameraPos.x, RightMenuGroup.transform.position.y, RightMenuGroup.transform.position.z);
        Vector3 leftCameraPos = MenuCamera.ViewportToWorldPoint(new Vector3(0, 0.2f, MenuCamera.WorldToViewportPoint(LeftMenuGroup.transform.position).z));
        LeftMenuGroup.transform.position = new Vector3(leftCameraPos.x, LeftMenuGroup.transform.position.y, LeftMenuGroup.transform.position.z);
        DownFlare.GetComponent<Animation>().Stop();
        UpperFlare.GetComponent<Animation>().Stop();
        LogoFront.GetComponent<Animator>().StopPlayback();
        MenuCamera.transparencySortMode = TransparencySortMode.Orthographic;
        Instance = this;
        // This is the frustum height at distance 34. For example, a 60° field of view gives
        // 2·tan(30°)·34 ≈ 39.26, and an aspect of 16/9 then gives a width of about 69.8, which
        // becomes the lower line's x scale.
        var height = 2.0f * Mathf.Tan(MenuCamera.fieldOfView * 0.5f * Mathf.Deg2Rad) * 34;
        var width = MenuCamera.aspect * height;
        LowerLine.transform.localScale = new Vector3(width, LowerLine.transform.localScale.y, LowerLine.transform.localScale.z);
    }

    /// <summary>
    /// Событие завершения перемещения
    /// </summary>
    private void SlideComplete()
    {
        // iTween calls this through the "oncomplete" string "SlideComplete", so renaming the
        // method silently breaks the callback.
        isSliding = false;
    }

    /// <summary>
    /// Перемещение меню в указанном направлении
    /// </summary>
    /// <param name="open">
    /// True, если двигаем в начальную позицию
    /// False, если позицию с выдвинутым меню
    /// null, если необходимо изменить текущую позицию на противоположную
    /// </param>
    public void MoveTo(bool ? open = null)
    {
        // With null, the arrow tween and the pre-set of IsOpened are skipped, and the code below
        // simply flips the left column.
        if (open.HasValue)
        {
            if (IsOpened == open)
            {
                return;
            }
            // When the menu is open, the arrow returns to its start x after a delay of (count −
            // 1)·1.2·0.1. For example, 4 left buttons give 0.36 s, so the arrow waits until the
            // last button has started moving.
            var x = IsOpened ? mMenuButtonStartPosition : mMenuButtonEndPosition;
            var delay = IsOpened ? (mLeftButtons.Count - 1) * mAnimationDuration * 0.1f : 0.0f;
            iTween.MoveTo(ArrowButton.gameObject, iTween.Hash(
                "x", x,
                "islocal", true,
                "time", mAnimationDuration,
                "delay", delay,
                "easetype", iTween.EaseType.easeInOutCubic,
                "onCompleteTarget", gameObject, "oncomplete", "SlideComplete"));
            // This sets IsOpened to the opposite of the request so that the branch below flips it.
            // For example, open = true makes IsOpened false here, then the else branch slides the
            // buttons to mLeftButtonEndPosition and leaves IsOpened true.
            IsOpened = !open.Value;
        }
        isSliding = true;
        if (IsOpened)
        {
            // When closing, the delay is 0.1·i, so the first button leaves first.
            for (int i = 0; i < mLeftButtons.Count; i++)
            {
                iTween.MoveTo(mLeftButtons[i].gameObject, iTween.Hash(
                    "x", mLeftButtonStartPosition,
                    "islocal", true,
                    "time", mAnimationDuration,
                    "delay", 0.1f * i,
                    "easetype", iTween.EaseType.easeInOutCubic
                    ));
            }
            IsOpened = false;
        }
        else
        {
            // When opening, the delay is 0.1·(Count − i), so the order is reversed. For example, 3
            // buttons get delays of 0.3, 0.2 and 0.1 s, and the last button arrives first.
            for (int i = 0; i < mLeftButtons.Count; i++)
            {
                iTween.MoveTo(mLeftButtons[i].gameObject, iTween.Hash(
                    "x", mLeftButtonEndPosition,
                    "islocal", true,
                    "time", mAnimationDuration,
                    "delay", 0.1f * (mLeftButtons.Count - i),
                    "easetype", iTween.EaseType.easeInOutCubic
                    ));
            }
            IsOpened = true;
        }
    }

    /// <summary>
    /// Метод обработки нажатия на меню
    /// </summary>
    /// <param name="buttonname">Имя нажатой кнопки</param>
    public void ButtonClick(string buttonname)
    {
        // "btnExit" skips the exit animation. Any other name must be a key in mButtonEvents, such
        // as "case1", or the Raise at the end of AnimateMenu fails to find it.
        if (buttonname == "btnExit")
        {
            Raise(Element.Event);
        }
        else { StartCoroutine(AnimateMenu(false, buttonname)); }
    }
    private IEnumerator AnimateMenu(bool forward, string casename = "")
    {
        if (forward)
        {
            // In the intro, each right button waits 0.7 + 1.2 + 0.1·i seconds before sliding in.
            // For example, the third button starts at 2.1 s.
            for (int i = 0; i < mRightButtons.Count; i++)
            {
                iTween.MoveTo(mRightButtons[i].gameObject, iTween.Hash(
                    "x", mRightButtonEndPosition,
                    "islocal", true,
                    "time", mAnimationDuration,
                    "delay", mButtonAnimationDelay + mAnimationDuration + 0.1f * i,
                    "easetype", iTween.EaseType.easeOutCubic));
            }
            yield return new WaitForSeconds(2);
            // The arrow only returns to its start x when the left column has buttons to reveal.
            if (mLeftButtons.Count > 0)
            {
                iTween.MoveTo(ArrowButton.gameObject, iTween.Hash(
                    "x", mMenuButtonStartPosition,
                    "islocal", true,
                    "time", mAnimationDuration,
                    "easetype", iTween.EaseType.easeInOutCubic));
            }

            LogoFront.GetComponent<Animator>().Play(Animator.StringToHash("logo-animation"));
            DownFlare.GetComponent<Animation>().Play("flare-inverse-animation");
            UpperFlare.GetComponent<Animation>().Play("flare-animation");
            HeartBeat.AnimationStart();
        }
        else
        {
            backgroundanim.Play(Animator.StringToHash("startlayer.background-animation-reverse"));
            lowerlineanim.Play(Animator.StringToHash("lower-line-animation-reverse"));
            blueflareanim.Play(Animator.StringToHash("blueflare-animation-reverse"));
            // The delay uses integer division before the float multiply. For example, 5 left
            // buttons give 5/2 = 2, and 2·1.2·0.1 = 0.24 s.
            iTween.MoveTo(ArrowButton, iTween.Hash(
                "x", -0.5f,
                "islocal", true,
                "delay", mLeftButtons.Count / 2 * mAnimationDuration * 0.1f,
                "time", mAnimationDuration,
                "easetype", iTween.EaseType.easeInOutCubic,
                "onCompleteTarget", gameObject, "oncomplete", "SlideComplete"
                ));
            // The left column is only slid back if MoveTo left it open.
            if (IsOpened)
            {
                for (int i = 0; i < mLeftButtons.Count; i++)
                {
                    iTween.MoveTo(mLeftButtons[i], iTween.Hash(
                        "x", mLeftButtonStartPosition,
                        "islocal", true,
                        "time", mAnimationDuration,
                        "delay", 0.1f * i,
                        "easetype", iTween.EaseType.easeInOutCubic));
                }
            }
            for (int i = 0; i < mRightButtons.Count; i++)
            {
                iTween.MoveTo(mRightButtons[i].gameObject, iTween.Hash(
                    "x", mRightButtonStartPosition,
                    "islocal", true,
                    "time", mAnimationDuration,
                    "delay", 0.1f * i,
                    "easetype", iTween.EaseType.easeInCubic));
            }
            // GameObject.Find returns only active objects, so this step needs an active object
            // named "Targets".
            GameObject.Find("Targets").SetActive(false);
            int maxitemscount = Mathf.Max(mLeftButtons.Count, mRightButtons.Count);
            HeartBeat.AnimatePulse = false;
            // The wait covers the last staggered slide: the largest delay, (max − 1)·0.12, plus
            // the 1.2 s duration. For example, 4 buttons give 1.56 s before the event is raised.
            yield return new WaitForSeconds((maxitemscount - 1) * mAnimationDuration * 0.1f + mAnimationDuration);
            // The Dictionary indexer throws KeyNotFoundException for a name that SetupButton never
            // registered.
            Raise(mButtonEvents[casename]);
        }
    }

    /// <summary>
    /// Обработка события создания представления
    /// </summary>
    /// <param name="model">Модель начальной страницы</param>
    protected override void OnSetupView(StartControl model)
    {
        // The collections are rebuilt on every setup, so names and events from an earlier model
        // are dropped.
        mLeftButtons = new List<GameObject>();
        mRightButtons = new List<GameObject>();
        mButtonEvents = new Dictionary<string, Event>();
        // This registration is matched by RemoveCamera in OnDestroy.
        InputMaster.Instance.AddCamera(MenuCamera);
        for (int i = 0; i < model.Buttons.Count; i++)
        {
            var button = model.Buttons[i];
            if (button.DockSideSpecified)
            {
                GameObject buttoninstance;
                switch (button.DockSide)
                {
                    case DockSide.Left:
                        buttoninstance = (GameObject)Instantiate(LeftButtonPref);
                        buttoninstance.SetParent(LeftMenuGroup, true);
                        buttoninstance.transform.localPosition = new Vector3(mLeftButtonStartPosition, buttoninstance.transform.localPosition.y, buttoninstance.transform.localPosition.z);
                        mLeftButtons.Add(buttoninstance);
                        SetupButton(i, buttoninstance, button);
                        break;
                    case DockSide.Right:
                        buttoninstance = (GameObject)Instantiate(RightButtonPref);
                        buttoninstance.SetParent(RightMenuGroup, true);
                        buttoninstance.transform.localPosition = new Vector3(mRightButtonStartPosition, buttoninstance.transform.localPosition.y, buttoninstance.transform.localPosition.z);
                        mRightButtons.Add(buttoninstance);
                        SetupButton(i, buttoninstance, button);
                        break;
                    // An unknown DockSide creates no button and registers no event, but index i is
                    // still used, so the later "case" names skip a number.
                    default:
                        Debug.LogWarning("Startcontrol: Unknown DockSide type!");
                        break;
                }
            }
            else
            {
                // A button with no DockSide goes to the right column. Unlike the specified
                // branches, its local x is not set to the start position here.
                var buttoninstance = (GameObject)Instantiate(RightButtonPref);
                buttoninstance.SetParent(RightMenuGroup, true);
                mRightButtons.Add(buttoninstance);
                SetupButton(i, buttoninstance, button);
                Debug.LogWarning("Startcontrol: DockSide not specified!");
            }
        }
        int maxitemscount = Mathf.Max(mLeftButtons.Count, mRightButtons.Count);
        // The band height is divided by the longer column. For example, 4 buttons give 6.312/4 ≈
        // 1.578 per cell.
        float cellHeight = Mathf.Abs(mButtonLowerPosition - mButtonUpperPosition) / maxitemscount;
        SetupPositions(mLeftButtons, cellHeight);
        SetupPositions(mRightButtons, cellHeight);
        // StartRoot's local scale becomes the reciprocal of this object's scale. For example, a
        // scale of 2 gives 0.5.
        StartRoot.transform.localScale = new Vector3(1.0f / transform.localScale.x, 1.0f / transform.localScale.y, 1.0f / transform.localScale.z);
        StartCoroutine(AnimateMenu(true));
    }

    private void SetupButton(int index, GameObject buttoninstance, StartControlButton btn)
    {
        // The generated name serves as both the GameObject name and the dictionary key. Model
        // indices are unique, so Add never sees a duplicate.
        buttoninstance.name = "case" + (index + 1);
        mButtonEvents.Add(buttoninstance.name, btn.Event);
        StartMenuButton button = buttoninstance.GetComponent<StartMenuButton>();
        if (btn.Caption != null)
        {
            button.SetBoldness(btn.TopLineBold, btn.BottomLineBold);
            // The split is on the literal two-character sequence backslash-n, not a newline. The
            // first part becomes the top title, the second the bottom title, and any further parts
            // are ignored.
            var splitStr = btn.Caption.Split(new[] { "\\n" }, StringSplitOptions.None);
            button.TopTitle = splitStr.Length > 0 ? splitStr[0] : string.Empty;
            button.BottomTitle = splitStr.Length > 1 ? splitStr[1] : string.Empty;
        }
        else
        {
            button.TopTitle = string.Empty;
            button.BottomTitle = string.Empty;
        }
    }

    private void SetupPositions(List<GameObject> buttonslist, float cellheight)
    {
        // spareHeight is recomputed for every button, based on that button's own height.
        float spareHeight = 1.0f;
        float start = mButtonUpperPosition;
        for (int i = 0; i < buttonslist.Count; i++)
        {
            GameObject currentbutton = buttonslist[i];
            StartMenuButton button = currentbutton.GetComponent<StartMenuButton>();
            // The rendered height is the background mesh's bounds height multiplied by the
            // button's y scale.
            float buttonheight = button.ButtonBackground.gameObject.GetComponent<MeshFilter>().mesh.bounds.size.y * button.transform.localScale.y;
            float heigththatisgoingtobeused = buttonheight;
            // A button taller than its cell gets its background y scale and collider height
            // multiplied by cell/height. For example, a height of 2 in a 1.578 cell gives a factor
            // of 0.789.
            if (buttonheight > cellheight)
            {
                float locscal = cellheight / buttonheight;
                button.ButtonBackground.transform.localScale = new Vector3(button.ButtonBackground.transform.localScale.x, locscal, button.ButtonBackground.transform.localScale.z);
                BoxCollider box = button.GetComponent<BoxCollider>();
                box.size = new Vector3(box.size.x, (box.size.y * locscal), box.size.z);
                heigththatisgoingtobeused = cellheight;
                spareHeight = Mathf.Abs(mButtonLowerPosition - mButtonUpperPosition) - (cellheight * buttonslist.Count);
            }
            else spareHeight = Mathf.Abs(mButtonLowerPosition - mButtonUpperPosition) - (buttonheight * buttonslist.Count);
            if (spareHeight > 0) { heigththatisgoingtobeused += spareHeight / buttonslist.Count; }
            // Buttons are placed from mButtonUpperPosition downward, each one a full step below
            // the previous.
            currentbutton.transform.localPosition = new Vector3(currentbutton.transform.localPosition.x, start, currentbutton.transform.localPosition.z);
            start -= heigththatisgoingtobeused;
        }
    }

    void OnDestroy()
    {
        InputMaster.Instance.RemoveCamera(MenuCamera);
    }
}
