/*
 * Shows one bar of the launchpad grid. Init stacks a Cap over a Wall scaled to the data height
 * times a factor, tints every child renderer with the data colour, and registers a click handler.
 * A click raises the first event of either the selected-cell or the normal-cell click list,
 * depending on IsSelected. LaunchpadController sets the Hide and IsSelected flags. Update eases
 * two timers through their curves: hiding collapses the bar from its stored height mY toward the
 * floor, and selecting fades an overlay whose alpha is also scaled by the hide factor.
 */
using Assets.Platform.Scripts.Core;
using evvoLin.Platform.Entity;
using System;
using System.Linq;
using UnityEngine;
using Transform = UnityEngine.Transform;

public class LaunchpadCell : MonoBehaviour
{
    public Transform Root;
    public Transform Cap;
    public Transform Wall;
    public Renderer SelectRenderer;

    public float HideDuration;
    public float SelectDuration;
    public AnimationCurve HideCurve;
    public AnimationCurve SelectCurve;

    public bool Hide;
    public bool IsSelected;

    private evvoLin.Platform.Entity.LaunchpadCell mData;
    Action<evvoLin.Platform.Entity.Event> mRaiser;

    private Renderer[] mRenderers;
	
    private float mElapsedHideTime;
    private float mElapsedSelectTime;
    private float mY;

    public string ColumnId { get { return mData.ColumnID; } }
    public string RowId { get { return mData.RowID; } }

    /// <summary>
    /// Setter only: it rescales the bar to the data height times the given factor and stores the
    /// result in mY, which Update later scales. Unlike Init, it writes _Scale without the small
    /// 0.03 lift.
    /// </summary>
    public float Height
    {
        set
        {
            float h = mData.Height * value;
            Cap.localPosition = new Vector3(0, h, 0);
            Wall.localScale = new Vector3(1, 1, h);
            SelectRenderer.material.SetFloat("_Scale", h);
            mY = h;
        }
    }

    public void Init(evvoLin.Platform.Entity.LaunchpadCell data, float height, Action<evvoLin.Platform.Entity.Event> raiser)
    {
        mData = data;
        mRaiser = raiser;
        float h = data.Height * height;
        Cap.localPosition = new Vector3(0, h, 0);
        Wall.localScale = new Vector3(1, 1, h);
        // Mathf.Lerp clamps h to the range 0..1, so the extra lift is 0.03 for a flat bar and
        // falls to 0 at h = 1 or above. For example, h = 0.5 gives _Scale 0.515.
        SelectRenderer.material.SetFloat("_Scale", h + Mathf.Lerp(0.03f, 0, h));
        SelectRenderer.material.SetFloat("_Alpha", 0);
        SelectRenderer.enabled = false;

        mRenderers = GetComponentsInChildren<Renderer>();
        // Reading .material gives each renderer its own material instance, so tinting one cell
        // does not change other cells.
        mRenderers.ForEach(r => { r.material.color = mData.ColorARGB.ToColor(); });
        mY = h;

        InputMaster.Instance.AddPointClickEventHandler(GetComponentInChildren<Collider>(), OnMouseClickEvent);
    }

    void OnMouseClickEvent(Collider col, InputMaster.PointerClickArgs args)
    {
        if (IsSelected)
        {
            // FirstOrDefault gives null for an empty list, and that null is passed to the raiser
            // as is.
            mRaiser(mData.SelectedCellHandleClick.FirstOrDefault());
        }
        else
        {
            mRaiser(mData.CellHandleClick.FirstOrDefault());
        }

    }

    void OnDestroy()
    {
        InputMaster.Instance.RemovePointClickHandler(GetComponentInChildren<Collider>());
    }

    void Update()
    {
        bool needUp = false;
        if (IsSelected && mElapsedSelectTime != SelectDuration)
        {
            mElapsedSelectTime += Time.deltaTime;
            mElapsedSelectTime = Mathf.Min(mElapsedSelectTime, SelectDuration);
            needUp = true;
        }
        else if (!IsSelected && mElapsedSelectTime != 0)
        {
            mElapsedSelectTime -= Time.deltaTime;
            mElapsedSelectTime = Mathf.Max(mElapsedSelectTime, 0);
            needUp = true;
        }

        // The hide timer works like the select timer but with its own duration, so a bar can
        // collapse while its selection fades.
        if (Hide && mElapsedHideTime != HideDuration)
        {
            mElapsedHideTime += Time.deltaTime;
            mElapsedHideTime = Mathf.Min(mElapsedHideTime, HideDuration);
            needUp = true;
        }
        else if (!Hide && mElapsedHideTime != 0)
        {
            mElapsedHideTime -= Time.deltaTime;
            mElapsedHideTime = Mathf.Max(mElapsedHideTime, 0);
            needUp = true;
        }

        if (!needUp) return;

        // hideT scales both the bar height and the overlay alpha. At hideT 0 the Cap sits at the
        // floor, the Wall has zero depth, and the overlay is off whatever selectT is.
        float selectT = SelectCurve.Evaluate(mElapsedSelectTime/SelectDuration);
        float hideT = HideCurve.Evaluate(mElapsedHideTime/HideDuration);
        Cap.localPosition = new Vector3(0, mY * hideT, 0);
        Wall.localScale = new Vector3(1, 1, mY * hideT);
        SelectRenderer.material.SetFloat("_Alpha", selectT * hideT);
        // The Lerp lift is taken from the full height mY, not from the hidden height, so it stays
        // constant while the bar collapses.
        SelectRenderer.material.SetFloat("_Scale", hideT * mY + Mathf.Lerp(0.03f, 0, mY));
        if (SelectRenderer.enabled && selectT * hideT == 0)
        {
            SelectRenderer.enabled = false;
        }
        else if (!SelectRenderer.enabled && selectT * hideT != 0)
        {
            SelectRenderer.enabled = true;
        }
    }
}
