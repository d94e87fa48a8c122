using UnityEngine;

/// <summary>
/// A loading overlay that registers itself as the static Instance. Show and Hide only record the
/// requested state; Update reconciles that state with Showed on the following frame. The show path
/// slides the background in and scales the wait sign up with iTween. The hide path slides the
/// background out and shrinks the sign to zero. Objects stay active until the hide move completes,
/// and OnHideComplete then deactivates the background, the sign and the camera.
/// </summary>
public class StandbyScreen : MonoBehaviour {

    private const float animationTime = 0.4f;
    public Transform LoaderBackGround;
    public Transform WaitSign;
    public Camera LoaderCamera;

    public static StandbyScreen Instance;

    private bool mNeedToShow = false;
    public bool Showed { get; private set; }

    public void Init()
    {
        Instance = this;
        // This is the height of the camera view at distance 34, 2·tan(fov/2)·34. A 60° field of
        // view gives about 39.3, and a 16:9 aspect makes the width about 69.8, so the background
        // fills the view.
        float height = 2f * Mathf.Tan(LoaderCamera.fieldOfView * 0.5f * Mathf.Deg2Rad) * 34;
        float width = LoaderCamera.aspect * height;
        LoaderBackGround.transform.localScale = new Vector3(width, height, 1);

        // Both Showed and the request start false, so Update does nothing until Show is called.
        HideInternal();
    }

    void Awake() {
        Init();
    }

    void Update() {
        // Several Show calls within one frame start a single animation, and a Show followed by a
        // Hide in the same frame starts none.
        if (mNeedToShow != Showed) {
           if (mNeedToShow)
            {
                ShowInternal();
            }
            else
            {
                HideInternal();
            }
        }
    }

    public void Show()
    {
        mNeedToShow = true;
    }

    public void Hide()
    {
        mNeedToShow = false;
    }

    private void ShowInternal()
    {
        Showed = true;
        LoaderBackGround.gameObject.SetActive(true);
        WaitSign.gameObject.SetActive(true);
        LoaderCamera.gameObject.SetActive(true);
        // Stopping the running tweens first keeps a half-finished hide from still moving these
        // objects during the show.
        iTween.Stop(LoaderBackGround.gameObject);
        iTween.Stop(WaitSign.gameObject);

        iTween.MoveTo(LoaderBackGround.gameObject, iTween.Hash(
                "name", "ahowloaderback",
                "position", new Vector3(0,0,14),
                "islocal", true,
                "easetype", iTween.EaseType.easeInOutSine,
                "time", animationTime,
                "delay", 0.0F));

        iTween.ScaleTo(WaitSign.gameObject, iTween.Hash(
                "name", "showclock",
                "scale", new Vector3(5.209697f, 5.209697f, 5.209697f),
                "time", animationTime,
                "easetype", iTween.EaseType.easeInOutSine,
                "delay", 0.0F ));
    }

    private void HideInternal()
    {
        Showed = false;
        iTween.Stop(LoaderBackGround.gameObject);
        iTween.Stop(WaitSign.gameObject);
        // The oncomplete callback is attached to the background move only, so deactivation waits
        // for that slide to finish.
        iTween.MoveTo(LoaderBackGround.gameObject, iTween.Hash(
                "name", "ahowloaderback",
                "position", new Vector3(0,0,-25),
                "islocal", true,
                "easetype", iTween.EaseType.easeInOutSine,
                "time", animationTime,
                "delay", 0.0F,
                "oncomplete", "OnHideComplete",
                "oncompletetarget", this.gameObject
                ));

        iTween.ScaleTo(WaitSign.gameObject, iTween.Hash(
                "name", "showclock",
                "scale", Vector3.zero,
                "time", animationTime,
                "easetype", iTween.EaseType.easeInOutSine,
                "delay", 0.0F));
    }

    void OnHideComplete()
    {
        LoaderBackGround.gameObject.SetActive(false);
        WaitSign.gameObject.SetActive(false);
        LoaderCamera.gameObject.SetActive(false);
    }


}
