/*
 * Builds a row of fence planks from a data list, plus one shared figure control and one shared
 * link control, and tracks which plank is selected. Init finds the scene's camera, creates the two
 * controls, then creates one plank per entry, passing each the controls, the event raiser and a
 * callback that points the camera at that plank. The Select overloads and Deselect keep at most
 * one plank selected. The camera's first target and offset are saved when a plank first calls back
 * and restored on Deselect. Init must run before Select, because the plank list is only created
 * there.
 */
using System;
using UnityEngine;
using evvoLin.Platform.Entity;
using Transform = UnityEngine.Transform;

public class FencePlankControl : MonoBehaviour
{
    #region Public Properties

    public FencePlank PlankPrefab;
    public FenceFigureControl FigureControlPrefab;
    public FenceLinkControl LinkControlPrefab;
    public float Length;

    #endregion

    #region Private Declarations

    /// <summary>
    /// Null means the camera is on its own target; otherwise this holds the target to restore in
    /// Deselect.
    /// </summary>
    private Transform mOrigCameraTarget;
    private Vector3 mOrigCameraOffset;

    private maxCamera mMaxCamera;

    /// <summary>
    /// Index into mPlanks of the selected plank, or -1 when none is selected.
    /// </summary>
    private int mSelectedIndex = -1;

    private System.Collections.Generic.List<FencePlank> mPlanks;
    private FenceFigureControl mFigureControl;
    private FenceLinkControl mLinkControl;

    #endregion

    #region Public Properties

    public System.Collections.Generic.List<FencePlank> Planks
    {
        get { return mPlanks; }
    }

    #endregion

    #region Public Methods

    public void Init(System.Collections.Generic.List<evvoLin.Platform.Entity.FencePlank> data, Action<evvoLin.Platform.Entity.Event> raiser)
    {
        // Needs a SceneControlScript ancestor whose children include a Camera carrying maxCamera.
        var scene = transform.GetComponentInParents<SceneControlScript>();
        mMaxCamera = scene.GetComponentInChildren<Camera>().GetComponent<maxCamera>();

        mFigureControl = Instantiate(FigureControlPrefab) as FenceFigureControl;
        mFigureControl.gameObject.SetParent(gameObject, true);
        mFigureControl.Init(data);
        var figureControlTransform = mFigureControl.transform;
        // Places the figure control past the plank graph; with a graph length of 4 it sits at x
        // 5.65.
        figureControlTransform.localPosition = new Vector3(1.65f + PlankPrefab.GraphPrefab.Length, 0f, 0f);
        figureControlTransform.localRotation = Quaternion.identity;
        figureControlTransform.localScale = Vector3.one;

        mLinkControl = Instantiate(LinkControlPrefab) as FenceLinkControl;
        mLinkControl.Init(data);
        mLinkControl.gameObject.SetParent(gameObject, true);
        var linkControlTransform = mLinkControl.transform;
        linkControlTransform.localPosition = new Vector3(1.4f + PlankPrefab.GraphPrefab.Length, 0f, 0.5f);
        linkControlTransform.localRotation = Quaternion.identity;
        linkControlTransform.localScale = Vector3.one;

        // The two controls are created first because every plank is handed both of them.
        mPlanks = new System.Collections.Generic.List<FencePlank>();

        var index = 0;
        foreach (var plankData in data)
        {
            var plank = Instantiate(PlankPrefab) as FencePlank;
            plank.gameObject.SetParent(gameObject, true);
            var plankTransform = plank.transform;
            // Planks are one unit apart along z: the third entry sits at z 2.
            plankTransform.localPosition = new Vector3(0f, 0f, index);
            plankTransform.localRotation = Quaternion.identity;
            plankTransform.localScale = Vector3.one;
            var isLast = index == data.Count - 1;
            plank.Init(plankData, index, isLast, raiser, plankData.Event, mFigureControl, mLinkControl, TargetCameraToPlank);
            mPlanks.Add(plank);
            index++;
        }
    }

    public void Select(string id, string tag)
    {
        var index = 0;
        foreach (var plank in mPlanks)
        {
            if (plank.Id == id)
                break;
            index++;
        }
        // Reselecting the current plank keeps its state and only changes the chosen item. An
        // unknown id leaves index equal to Count; then everything is deselected and nothing
        // selected.
        if (index != mSelectedIndex)
        {
            Deselect();
            if (index == mPlanks.Count)
                return;
            mPlanks[index].Select();
            mSelectedIndex = index;
        }
        mPlanks[index].SelectItem(tag);
    }

    /// <summary>
    /// Calling this with the already selected id clears only its chosen item and keeps the plank
    /// selected; an unknown id deselects everything.
    /// </summary>
    public void Select(string id)
    {
        var index = 0;
        foreach (var plank in mPlanks)
        {
            if (plank.Id == id)
                break;
            index++;
        }
        if (index == mSelectedIndex)
        {
            mPlanks[mSelectedIndex].DeselectItem();
            return;
        }
        Deselect();
        if (index != mPlanks.Count)
        {
            mPlanks[index].Select();
            mSelectedIndex = index;
        }
    }

    public void Deselect()
    {
        if (mSelectedIndex != -1)
        {
            mPlanks[mSelectedIndex].Deselect();
            mSelectedIndex = -1;
        }
        if (mOrigCameraTarget != null)
        {
            mMaxCamera.target = mOrigCameraTarget;
            mMaxCamera.targetOffset = mOrigCameraOffset;
            mOrigCameraTarget = null;
        }
    }

    #endregion

    #region Private Methods

    private void TargetCameraToPlank(Transform target)
    {
        if (mOrigCameraTarget == null)
        {
            // The original is saved only once, so moving between planks still restores the
            // starting view.
            mOrigCameraTarget = mMaxCamera.target;
            mOrigCameraOffset = mMaxCamera.targetOffset;
        }
        mMaxCamera.target = target;
        // Centres on the plank's length: a Length of 10 gives an x offset of -5.
        mMaxCamera.targetOffset.x = -Length * 0.5f;
    }

    #endregion
}
