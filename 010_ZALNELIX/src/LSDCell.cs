/*
 * Shows one cell of a grid. Creation builds a "Root" child that holds a column and a legend made
 * from prefabs, turns on the background object for the cell's color and registers a click handler
 * with InputMaster. Creation waits until the cell is first enabled, through Init or SetActive.
 * Each frame, Update moves three separate timers toward the targets set by UseRotation, Hide and
 * ShowSelect, and these drive the root's rotation, the root's scale and the alpha of the select
 * renderers. A click passes the cell's event, row and column to the raiser delegate.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = System.Random;
using evvoLin.Platform.Entity;
using Event = evvoLin.Platform.Entity.Event;
using Transform = UnityEngine.Transform;
using Color = UnityEngine.Color;

public class LSDCell : MonoBehaviour
{
    #region Поля

    private LSDColumn mColumn;
    private LSDLegend mLegend;

    private MeshRenderer[] mSelectRenderers;

    private float mElapsedTime;
    private float mElapsedRotateTime;
    private float mElapsedHideTime;

    private Data mData;
    private CellColor mCellColor;
    bool mIsCreated;
    Transform mRoot;
    Action<Event, int, int> mRaiser;
    Event mClickEvent;
    int mRowID;
    int mColumnID;
    public string Tag { get { return mData.Tag; } }

    #endregion Поля

    public List<GameObject> Cells;
    public GameObject HighlightFrame;

    public LSDColumn ColumnPrefab;
    public LSDLegend LegendPrefab;
    public GameObject Select;

    public float Height;
    public float ColumnSize;
    public float Duration;
    public float RotateDuration;
    public AnimationCurve RotateCurve;
    public float HideDuration;
    public AnimationCurve HideCurve;
    public bool ShowSelect;
    public bool ShowLegend;
    public bool UseRotation;
    public bool Hide;

    #region Методы

    /// <summary>
    /// When enabled is false, the cell only stores its data and deactivates itself, and Create runs
    /// on the first SetActive(true).
    /// </summary>
    public void Init(CellColor cellColor, Data data, bool enabled, Action<Event, int, int> raiser, float height, int rowID, int columnID)
    {
        mData = data;
        mCellColor = cellColor;
        mRaiser = raiser;

        mClickEvent = data.ClickEvent;
        mRowID = rowID;
        mColumnID = columnID;

        Height = height;

        if (enabled)
            Create();
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void SetActive(bool active)
    {
        gameObject.SetActive(active);

        if (active && !mIsCreated)
            Create();

        // If Hide is already set when the cell is shown, the hide timer jumps to its end and the
        // root is hidden at once, so no hide animation plays.
        if (Hide && mIsCreated)
        {
            mElapsedHideTime = HideDuration;
            mRoot.gameObject.SetActive(false);
        }
    }

    void OnMouseClickEvent(Collider col, InputMaster.PointerClickArgs args)
    {
        // Writes "true" or "false" into the shared event's IsActive parameter, taken from
        // ShowSelect at click time before the raiser handles it.
        var param = mClickEvent.Params.FirstOrDefault(x => x.Key == "IsActive");
        if (param != null)
        {
            param.Value = ShowSelect.ToString().ToLower();
        }


        mRaiser(mClickEvent, mRowID, mColumnID);
    }

    void Create()
    {
        var rootObject = new GameObject("Root");
        rootObject.SetParent(gameObject);

        mRoot = rootObject.transform;
        mColumn = (LSDColumn)Instantiate(ColumnPrefab, Vector3.zero, Quaternion.identity);
        mColumn.gameObject.SetParent(rootObject);
        mColumn.transform.localScale = new Vector3(ColumnSize, 1, ColumnSize);
        mColumn.Init(mData, Height);

        mLegend = (LSDLegend)Instantiate(LegendPrefab, Vector3.zero, Quaternion.identity);
        mLegend.gameObject.SetParent(rootObject);
        // The legend's x offset shrinks with the number of horizontal columns: 4 columns give 0.5
        // - 0.1 = 0.4. It sits 1.5 column widths in front on z.
        mLegend.transform.localPosition = new Vector3(0.5f - 0.025f * mData.HorizontalColumns.Count, 0, -ColumnSize * 1.5f);
        mLegend.Init(mData);

        HighlightFrame.SetActive(mData.IsHighlighted);
        
        // Indexes by enum value, so Cells must follow the CellColor order and have an entry for
        // the color used.
        Cells[(int)mCellColor].SetActive(true);

        // Select is switched on briefly because GetComponentsInChildren skips inactive children by
        // default. It is then hidden, since the fade timer starts at 0.
        Select.SetActive(true);
        mSelectRenderers = Select.GetComponentsInChildren<MeshRenderer>();
        Select.SetActive(false);

        InputMaster.Instance.AddPointClickEventHandler(GetComponent<Collider>(), OnMouseClickEvent);

        // Gates Update and keeps SetActive from building the cell a second time.
        mIsCreated = true;
    }

    void OnDestroy()
    {
        InputMaster.Instance.RemovePointClickHandler(GetComponent<Collider>());
    }

    void Update()
    {
        // Before Create, mRoot and mSelectRenderers are not set.
        if (!mIsCreated)
        {
            return;
        }

        // The timer is clamped so it lands exactly on its target and the branch stops running.
        // Curve progress maps to 0–90 degrees around Y.
        if (UseRotation && mElapsedRotateTime != RotateDuration)
        {
            mElapsedRotateTime += Time.deltaTime;
            mElapsedRotateTime = Mathf.Min(mElapsedRotateTime, RotateDuration);

            float progress = RotateCurve.Evaluate(mElapsedRotateTime / RotateDuration);
            mRoot.localRotation = Quaternion.AngleAxis(90 * progress, Vector3.up);
        }
        else if (!UseRotation && mElapsedRotateTime != 0)
        {
            mElapsedRotateTime -= Time.deltaTime;
            mElapsedRotateTime = Mathf.Max(mElapsedRotateTime, 0);

            float progress = RotateCurve.Evaluate(mElapsedRotateTime / RotateDuration);
            mRoot.localRotation = Quaternion.AngleAxis(90 * progress, Vector3.up);
        }

        if (Hide && mElapsedHideTime != HideDuration)
        {
            mElapsedHideTime += Time.deltaTime;
            mElapsedHideTime = Mathf.Min(mElapsedHideTime, HideDuration);

            float progress = HideCurve.Evaluate(mElapsedHideTime / HideDuration);
            // Width and depth use progress^0.1, so they stay wider than the height: a progress of
            // 0.5 gives 0.5 height but about 0.93 width.
            mRoot.localScale = new Vector3(Mathf.Pow(progress, 0.1f), progress, Mathf.Pow(progress, 0.1f));
            // The root is deactivated only once the timer has reached its end exactly.
            if (mElapsedHideTime == HideDuration)
            {
                mRoot.gameObject.SetActive(false);
            }
        }
        else if (!Hide && mElapsedHideTime != 0)
        {
            mElapsedHideTime -= Time.deltaTime;
            mElapsedHideTime = Mathf.Max(mElapsedHideTime, 0);

            // Showing mirrors the curve as 1 - curve(1 - t) and uses the exponent 0.33, so a
            // progress of 0.5 gives a width of about 0.80.
            float progress = 1 - HideCurve.Evaluate(1 - mElapsedHideTime / HideDuration);
            mRoot.localScale = new Vector3(Mathf.Pow(progress, 0.33f), progress, Mathf.Pow(progress, 0.33f));

            // A root hidden at the end of hiding is reactivated on the first frame of showing.
            if (!mRoot.gameObject.activeSelf)
            {
                mRoot.gameObject.SetActive(true);
            }
        }

        // Materials are only touched on frames where the select timer moved.
        bool shouldUpdateSelect = false;

        if (ShowSelect && mElapsedTime != Duration)
        {
            mElapsedTime += Time.deltaTime;
            mElapsedTime = Mathf.Min(mElapsedTime, Duration);
            shouldUpdateSelect = true;
        }
        else if (!ShowSelect && mElapsedTime != 0)
        {
            mElapsedTime -= Time.deltaTime;
            mElapsedTime = Mathf.Max(mElapsedTime, 0);
            shouldUpdateSelect = true;
        }

        if (!shouldUpdateSelect)
        {
            return;
        }

        foreach (var selectRenderer in mSelectRenderers)
        {
            // Alpha runs from 0 to 1 as elapsed/Duration. Reading .material gives each renderer
            // its own material instance.
            selectRenderer.material.SetFloat("_Alpha", mElapsedTime / Duration);
        }

        // Select is deactivated when fully faded out and reactivated as soon as fading in starts.
        if (mElapsedTime == 0 && Select.activeSelf)
        {
            Select.SetActive(false);
        }
        else if (mElapsedTime != 0 && !Select.activeSelf)
        {
            Select.SetActive(true);
        }
    }
    #endregion Методы

    /// <summary>
    /// Passed to both the column and the legend. Its Tag is exposed through the cell's Tag
    /// property.
    /// </summary>
    public class Data
    {
        public float MaxValue;
        public string Tag;
        public bool IsHighlighted;
        public bool IsWeekend;
        public Event ClickEvent;
        public List<VerticalColumn> VerticalColumns;
        public List<HorizontalColumn> HorizontalColumns;

        public class VerticalColumn
        {
            public Color Color;
            public float FromValue;
            public float Value;
            public string Title;
        }

        public class HorizontalColumn
        {
            public Color Color;
            public float Value;
            public string Title;
        }
    }

    /// <summary>
    /// Each value is used as an index into Cells.
    /// </summary>
    public enum CellColor
    {
        Dark,
        Light,
        Blue,
        Weekend,
        Orange,
        Mint,
        White,
        Gray
    }
}
