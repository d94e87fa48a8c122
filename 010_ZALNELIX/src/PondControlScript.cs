/*
 * Builds and drives a 3D grid of cells from the bound PondControl: one row per PondRow entry, one
 * column per distinct cell date, plus date headers, row headers, selection bars, a ticket-amount
 * model, a row-label plane and a girl model. OnSetupView runs InitializeRegions, InitializeDates
 * and InitializeCells in that order, because cells read both lists. It then wires point-click
 * handlers through InputMaster, sizes the camera and restores a selection. Clicks and incoming
 * commands change the selected cell, row, date and double-click mode, then raise show or hide
 * events taken from the entity data. Camera target moves are animated by an AnimatedVector3 that
 * Update advances each frame.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Platform.Scripts.Animation;
using Assets.Pond.Scripts;
using evvoLin.Platform.Entity;
using UnityEngine;
using Command = evvoLin.Platform.Entity.Command;
using Event = evvoLin.Platform.Entity.Event;
using Object = UnityEngine.Object;
using PondCell = Assets.Pond.Scripts.PondCell;
using TextAnchor = UnityEngine.TextAnchor;
using PondCellEntity = evvoLin.Platform.Entity.PondCell;

#endregion

public class PondControlScript : ControlElementView<PondControl>
{
    #region Constants

    /// <summary>
    /// Ticket count that gives a full-height column; InitializeCells scales every column by 150
    /// divided by the largest total when any total is higher, e.g. a largest total of 300 gives
    /// 0.5.
    /// </summary>
    private const float MaxHeightTickets = 150f;

    #endregion // Constants

    #region Static Variables

    /// <summary>
    /// Prefabs are loaded into static fields by every Awake, so all instances share them.
    /// </summary>
    private static GameObject mGirlToInstantiate;
    private static GameObject mTicketAmountToInstantiate;

    /// <summary>
    /// Mesh-bounds size of the TicketAmount prefab, used only to derive mTicketAmountOffset.
    /// </summary>
    private static Vector3 TicketAmountSize;

    private static GameObject mRegionTextPlaneToInstantiate;

    #endregion // Static Variables

    #region Variables

    // Private variables

    private List<PondRegion> mRegions = new List<PondRegion>();

    /// <summary>
    /// Columns in the order GetDates returns them; InitializeDates reuses these objects by index.
    /// </summary>
    private List<PondDate> mDates = new List<PondDate>();

    /// <summary>
    /// Flattened row-major grid: the cell for row i and date j sits at index Dates.Count * i + j,
    /// and InitializeCells reuses cells by that index.
    /// </summary>
    private List<PondCell> mCells = new List<PondCell>();

    /// <summary>
    /// Change these three through their properties, which also toggle IsSelected highlights.
    /// </summary>
    private PondCell mSelectedCell;
    private PondRegion mSelectedRegion;
    private PondDate mSelectedDate;

    /// <summary>
    /// Use the HorizontalSelection and VerticalSelection properties, which create these bars on
    /// demand.
    /// </summary>
    private PondSelection mHorizontalSelection;

    private PondSelection mVerticalSelection;

    /// <summary>
    /// Per-column step along negative x and per-row step along z, each 0.9 of the cell box size.
    /// </summary>
    private Vector3 mDateOffset;
    private Vector3 mRegionOffset;

    /// <summary>
    /// Set by the "fact" command; FindCell prefers entries whose ViewMode matches it, and cell
    /// ShowData depends on it.
    /// </summary>
    private bool mViewMode;

    private Vector3 mGreenBoxOffset;

    /// <summary>
    /// Added after the last row to place the row-label plane.
    /// </summary>
    private readonly Vector3 mRegionTextPlaneOffset = new Vector3(6.5f, 1.5f, 0f);

    #endregion // Variables

    #region Components Variables

    // Private variables
    private GameObject mPondDates;

    private GameObject mPondRegions;

    private GameObject mPondCells;

    private GameObject mTicketAmount;

    private GameObject mRegionTextPlane;

    private GameObject mRegionText;

    private GameObject mGirl;

    /// <summary>
    /// Camera controller whose target position is animated and whose xDeg drives row-number
    /// rotation.
    /// </summary>
    private maxCamera mMaxCamera;

    private Camera mCamera;

    private GameObject mDirectionalLight;

    private Vector3 mTicketAmountOffset;

    /// <summary>
    /// True after clicking a row that is already selected; then only that row's cells show data and
    /// row events use the Double variants.
    /// </summary>
    private bool mIsRegionDoubleClicked;

    /// <summary>
    /// Created in OnSetupView, which is why Update checks it for null.
    /// </summary>
    private AnimatedVector3 mAnimatedCameraPosition;

    #endregion // Components Variables

    #region Misc Variables

    /// <summary>
    /// Pending selection from the "select" and "toggleItem" commands, as a yyyy-MM-dd date and a
    /// row ID; OnSetupView consumes it when a cell matches and clears it to empty.
    /// </summary>
    string mCommandDate;
    string mCommandRowID;

    #endregion // Misc Variables

    #region Unity Methods

    /// <summary>
    /// Awake is called when the script instance is being loaded.
    /// </summary>
    public void Awake()
    {
        // Resources.Load returns null for a missing prefab, so a missing TicketAmount makes the
        // GetComponent call below throw.
        mGirlToInstantiate = Resources.Load<GameObject>("Girl");
        mTicketAmountToInstantiate = Resources.Load<GameObject>("TicketAmount");
        mRegionTextPlaneToInstantiate = Resources.Load<GameObject>("RegionTextPlane");

        TicketAmountSize = mTicketAmountToInstantiate.GetComponent<MeshFilter>().sharedMesh.bounds.size;

        gameObject.layer = LayerMask.NameToLayer("Pond");

        mPondDates = new GameObject("PondDates");
        mPondDates.SetParent(transform);

        mPondRegions = new GameObject("PondRegions");
        mPondRegions.SetParent(transform);

        mPondCells = new GameObject("PondCells");
        mPondCells.SetParent(transform);

        // The ticket-amount model sits under the dates container; InitializeDates places it past
        // the last column.
        mTicketAmount = (GameObject) Instantiate(mTicketAmountToInstantiate);
        mTicketAmount.SetParent(mPondDates);

        mRegionTextPlane = (GameObject) Instantiate(mRegionTextPlaneToInstantiate);
        mRegionTextPlane.SetParent(mPondRegions);
        // This child is destroyed and replaced by generated text in every InitializeRegions call.
        mRegionText = mRegionTextPlane.transform.FindChild("RegionText").gameObject;

        mGirl = (GameObject) Instantiate(mGirlToInstantiate);
        mGirl.SetParent(gameObject);
        mGirl.transform.localPosition = new Vector3(0, 0, -4);

        // Example: a box size x of 10 gives a column step of -9 on x.
        mDateOffset = new Vector3(PondCell.BoxFieldSize.x * -0.9f, 0, 0);
        mRegionOffset = new Vector3(0, 0, PondCell.BoxFieldSize.y * 0.9f);
        mGreenBoxOffset = new Vector3(PondRegion.GreenBoxSize.x * -1, 0, 0);
        mTicketAmountOffset = new Vector3(TicketAmountSize.x * -1, 0, 0);

        gameObject.AddComponent<MeshCollider>();
        // Turning 180 degrees about y mirrors local x and z relative to the parent, so the
        // negative-x column steps run the other way on screen.
        transform.rotation = Quaternion.Euler(0, 180, 0);
    }

    /// <summary>
    /// Update is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    public void Update()
    {
        if (mAnimatedCameraPosition != null)
            mAnimatedCameraPosition.Update();

        // Обновление номеров участков - поворот на угол камеры
        var angle = Mathf.Round(mMaxCamera.xDeg / 90f) * -90f;
        // The camera yaw is snapped to the nearest quarter turn and negated, e.g. xDeg 130 gives
        // round(1.44) = 1 and an angle of -90.
        foreach (var region in Regions)
        {
            region.RotateRegionNumber(angle);
        }
    }

    #endregion // Unity Methods

    #region PondControlScript Methods

    /// <summary>
    /// Handles "fact", "select", "unselect" and "toggleItem", then forwards every command to the
    /// base class, except when an early return below fires.
    /// </summary>
    public override void Command(Command command)
    {
        switch (command.Name)
        {
            case "fact":
                var factParam = ((EventHandlerAction) command).Params.FirstOrDefault(x => x.Key == "PondFact");
                if (factParam == null)
                    return;
                // Any value other than "viewMode" turns view mode off; an unchanged mode returns
                // before the rebuild.
                var newMode = factParam.Value.Equals("viewMode");
                if (mViewMode == newMode)
                    return;
                mViewMode = newMode;
                // Rows and cells are rebuilt because FindCell, cell ShowData and row ViewMode all
                // depend on mViewMode; the date columns do not.
                InitializeRegions();
                InitializeCells();

                // Re-raises the event for the current selection so listeners get the show or hide
                // action for the new mode; a null cell makes RaiseCellEvent do nothing.
                if (mSelectedDate != null && mSelectedRegion != null)
                {
                    var cellData = FindCell(mSelectedRegion.Region, mSelectedDate.Date);
                    var cell = mCells.FirstOrDefault(pondCell => pondCell.PondCellData == cellData);
                    RaiseCellEvent(cell);
                }
                else if (mSelectedCell == null)
                    RaiseRowEvent(mSelectedRegion);
                break;
            case "select":
                // Both parameters are required; a cell matches when its date, formatted
                // yyyy-MM-dd, and its row ID both equal the stored values.
                var rowIDParam = ((EventHandlerAction) command).Params.FirstOrDefault(x => x.Key == "PondRowID");
                var dateParam = ((EventHandlerAction) command).Params.FirstOrDefault(x => x.Key == "PondDate");
                if (rowIDParam == null || dateParam == null)
                    return;
                mCommandDate = dateParam.Value;
                mCommandRowID = rowIDParam.Value;
                var toSelect = mCells.FirstOrDefault(c => c.PondDate.Date.ToString("yyyy-MM-dd") == mCommandDate && c.PondRegion.Region.ID == mCommandRowID);
                if (toSelect != null)
                {
                    mIsRegionDoubleClicked = false;
                    SelectedRegion = null;
                    // A region click with the region already selected toggles double-click mode;
                    // the flag and the selected row are cleared just above, so this call leaves
                    // double-click mode off.
                    OnSelectedRegionDateValueChanged(toSelect.PondDate, toSelect.PondRegion, true);
                    // The row was selected just above, so the mode check inside OnCellClick sees
                    // the same row and keeps double-click mode off; no event is raised.
                    OnCellClick(toSelect, toSelect.PondDate, toSelect.PondRegion, false);
                }
                break;
            case "unselect":
                // Resets to the first cell without raising an event.
                Unselect(false);
                break;
            case "toggleItem":
                // Uses different parameter keys than "select"; missing or empty values fall
                // through to the view-mode reset below.
                rowIDParam = ((EventHandlerAction) command).Params.FirstOrDefault(x => x.Key == "ParamID");
                dateParam = ((EventHandlerAction) command).Params.FirstOrDefault(x => x.Key == "Date");
                if (rowIDParam != null && rowIDParam.Value != string.Empty && dateParam != null && dateParam.Value != string.Empty)
                {
                    mCommandDate = dateParam.Value;
                    mCommandRowID = rowIDParam.Value;

                    toSelect = mCells.FirstOrDefault(c => c.PondDate.Date.ToString("yyyy-MM-dd") == mCommandDate && c.PondRegion.Region.ID == mCommandRowID);
                    if (toSelect != null)
                    {
                        mIsRegionDoubleClicked = false;
                        // Trace: the row is preselected, so OnCellClick keeps the mode off and
                        // raises the cell event. OnRegionClick then finds the same row already
                        // selected, turns double-click mode on, clears the cell, rebuilds cells so
                        // only this row shows data, and raises the Double row event.
                        SelectedRegion = toSelect.PondRegion;
                        MoveCamera(toSelect.PondRegion);
                        OnCellClick(toSelect, toSelect.PondDate, toSelect.PondRegion, true);
                        OnRegionClick(toSelect.PondRegion, true);
                    }
                    else
                    {
                        // Outside view mode an unmatched item leaves the selection as it was.
                        if (mViewMode)
                        {
                            Unselect(true);
                        }
                    }
                }
                else
                {
                    if (mViewMode)
                    {
                        Unselect(true);
                    }
                }
                break;
        }
        base.Command(command);
    }

    /// <summary>
    /// Clears the pending command and every selection, then selects the first cell (first row,
    /// first date). With SelectedRegion just cleared, the row-click path turns double-click mode
    /// off. An empty grid leaves nothing selected.
    /// </summary>
    private void Unselect(bool clickCell = false)
    {
        mCommandDate = string.Empty;
        mCommandRowID = string.Empty;
        SelectedCell = null;
        SelectedRegion = null;

        var cell = mCells.FirstOrDefault();
        if(cell != null)
        {
            OnSelectedRegionDateValueChanged(cell.PondDate, cell.PondRegion, true);
            OnCellClick(cell, cell.PondDate, cell.PondRegion, clickCell);
        }
    }

    /// <summary>
    /// Order matters: cells need both Regions and Dates, and UpdateCamera needs mCamera, which is
    /// found in a parent SceneControlScript.
    /// </summary>
    protected override void OnSetupView(PondControl bindingElement)
    {
        InitializeRegions();
        InitializeDates();
        InitializeCells();

        var sceneControlScript = transform.GetComponentInParents<SceneControlScript>();
        mCamera = sceneControlScript.GetComponentInChildren<Camera>();
        mMaxCamera = mCamera.GetComponent<maxCamera>();

        // The animation reads and writes the camera target's local position through these
        // delegates.
        mAnimatedCameraPosition = new AnimatedVector3(() => mMaxCamera.target.localPosition, position => mMaxCamera.target.localPosition = position);

        UpdateCamera();

        // Picks the cell from a pending command first, then the previous selected cell, then the
        // first cell.
        var toSelect = mCells.FirstOrDefault(c => c.PondDate.Date.ToString("yyyy-MM-dd") == mCommandDate && c.PondRegion.Region.ID == mCommandRowID)
                       ?? mSelectedCell
                       ?? mCells.FirstOrDefault();
        if (toSelect != null)
        {
            // Only a matched pending command lands here; its values are consumed so a later setup
            // does not reapply them, and the camera is not moved.
            if (toSelect.PondDate.Date.ToString("yyyy-MM-dd") == mCommandDate && toSelect.PondRegion.Region.ID == mCommandRowID)
            {
                mCommandDate = string.Empty;
                mCommandRowID = string.Empty;
                mIsRegionDoubleClicked = false;
                SelectedRegion = toSelect.PondRegion;
                OnSelectedRegionDateValueChanged(toSelect.PondDate, toSelect.PondRegion, false);
                OnCellClick(toSelect, toSelect.PondDate, toSelect.PondRegion, true);
            }
            else if (mSelectedCell == null && mSelectedRegion != null)
            {
                if (mRegions.Exists(region => region.Region.ID == mSelectedRegion.Region.ID))
                {
                    var region = mSelectedRegion;
                    SelectedRegion = null;
                    OnNumBoxClick(region, false);
                }
                else
                {
                    toSelect = mCells.FirstOrDefault();
                    MoveCamera(toSelect.PondRegion);
                    OnCellClick(toSelect, toSelect.PondDate, toSelect.PondRegion, true);
                }
            }
            else
            {
                // Compares by formatted date and row ID rather than by object, because cells are
                // reused by index; with no match it falls back to the first cell.
                if (!mCells.Exists(c => c.PondDate.Date.ToString("yyyy-MM-dd") == toSelect.PondDate.Date.ToString("yyyy-MM-dd") && c.PondRegion.Region.ID == toSelect.PondRegion.Region.ID))
                    toSelect = mCells.FirstOrDefault();
                if (toSelect != null)
                {
                    MoveCamera(toSelect.PondRegion);
                    OnCellClick(toSelect, toSelect.PondDate, toSelect.PondRegion, true);
                }
            }
        }

        // With no cells at all, this clears the cell, date and row selection without raising an
        // event.
        if (toSelect == null)
            OnCellClick(null, null, null, false);

        foreach (var cell in mCells)
            cell.UpdatePondCell();

        // Removes the scene light and repositions the background; a texture scale of 0.5 with
        // offset 0.25 maps UVs to 0.25–0.75, showing the central half of the texture.
        Destroy(sceneControlScript.mLight);
        var background = sceneControlScript.mBackgroundGameObject;
        var diffuse = sceneControlScript.mBackgroundFade;
        background.transform.position = transform.TransformPoint(transform.localPosition);
        var mat = diffuse.GetComponent<Renderer>().material;
        mat.SetTextureScale("_MainTex", Vector2.one * 0.5f);
        mat.SetTextureOffset("_MainTex", Vector2.one * 0.25f);
    }

    #endregion // PondControlScript Methods

    #region Properties

    /// <summary>
    /// Created on first use and recreated if its GameObject has been destroyed.
    /// </summary>
    private PondSelection HorizontalSelection
    {
        get
        {
            if (mHorizontalSelection == null || mHorizontalSelection.gameObject == null)
            {
                mHorizontalSelection = new GameObject("HorizontalSelection").AddComponent<PondSelection>();
                mHorizontalSelection.gameObject.SetParent(transform);
            }
            return mHorizontalSelection;
        }
    }

    private PondSelection VerticalSelection
    {
        get
        {
            if (mVerticalSelection == null || mVerticalSelection.gameObject == null)
            {
                mVerticalSelection = new GameObject("VerticalSelection").AddComponent<PondSelection>();
                mVerticalSelection.gameObject.SetParent(transform);
            }
            return mVerticalSelection;
        }
    }

    private List<PondRegion> Regions
    {
        get { return mRegions; }
        set
        {
            mRegions = value;
            // Places the bar at the far z edge of the rows and stretches it to the row count, e.g.
            // 4 rows with a z step of 9 give offset (0, 1, 36) and scale 4.
            VerticalSelection.SelectionOffset = new Vector3(0, 1, mRegionOffset.z * mRegions.Count);
            VerticalSelection.SelectionScale = mRegions.Count;
        }
    }

    private List<PondDate> Dates
    {
        get { return mDates; }
        set
        {
            mDates = value;
            // Row green boxes depend on Dates.Count, so they are moved here; InitializeRegions
            // runs before the dates exist at setup and places them with the old count.
            Regions.ForEach(region => region.GreenBoxOffset = TotalGreenBoxOffset);
            // Example: 3 dates with an x step of -9 give an x offset of -31.5.
            HorizontalSelection.SelectionOffset = new Vector3(mDateOffset.x * (mDates.Count + .5f), 1, 0);
            HorizontalSelection.SelectionScale = mDates.Count;
        }
    }

    /// <summary>
    /// Write-only; clears the old highlight before setting the new one, and accepts null.
    /// </summary>
    private PondCell SelectedCell
    {
        set
        {
            if (mSelectedCell != null) mSelectedCell.IsSelected = false;
            mSelectedCell = value;
            if (mSelectedCell != null) mSelectedCell.IsSelected = true;
        }
    }

    private PondRegion SelectedRegion
    {
        get { return mSelectedRegion; }
        set
        {
            if (mSelectedRegion != null) mSelectedRegion.IsSelected = false;
            mSelectedRegion = value;
            if (mSelectedRegion != null) mSelectedRegion.IsSelected = true;
        }
    }

    private PondDate SelectedDate
    {
        get { return mSelectedDate; }
        set
        {
            if (mSelectedDate != null) mSelectedDate.IsSelected = false;
            mSelectedDate = value;
            if (mSelectedDate != null) mSelectedDate.IsSelected = true;
        }
    }

    /// <summary>
    /// Half a step past the last column, plus half the green box width; e.g. 4 dates, step -9,
    /// width 4 gives x = -40.5 - 2 = -42.5.
    /// </summary>
    private Vector3 TotalGreenBoxOffset { get { return mDateOffset * (Dates.Count + .5f) + mGreenBoxOffset * .5f; } }

    private Vector3 TotalTicketAmountOffset { get { return mDateOffset * (Dates.Count + .5f) + mTicketAmountOffset * .5f; } }

    /// <summary>
    /// One full row step per row, plus the fixed label offset.
    /// </summary>
    private Vector3 TotalRegionTextPlaneOffset { get { return mRegionOffset * Regions.Count + mRegionTextPlaneOffset; } }

    #endregion // Properties

    #region Private Methods

    /// <summary>
    /// Rebuilds cells for the current Regions × Dates grid, reusing existing cells by flat index
    /// and destroying extras. The height scale starts from 150, so it never exceeds 1; e.g. a
    /// largest total of 600 gives 0.25.
    /// </summary>
    private void InitializeCells()
    {
        var maxHeight = MaxHeightTickets;

        foreach (var region in Regions)
        {
            foreach (var pondCell in region.Region.PondCell)
            {
                if (pondCell.TotalTickets > maxHeight) maxHeight = pondCell.TotalTickets;
            }
        }

        var baseColumnScale = Math.Min(MaxHeightTickets / maxHeight, 1f);

        var cells = Regions.SelectMany((region, i) =>
            Dates.Select((date, j) =>
            {
                var newCell = mCells.ElementAtOrDefault(Dates.Count * i + j) ?? new GameObject("PondCell").AddComponent<PondCell>();
                newCell.gameObject.SetParent(mPondCells.transform);
                // Cell position is (row index + 0.5) row steps plus (date index + 1) column steps,
                // matching the row and date headers.
                newCell.transform.localPosition = (Regions.IndexOf(region) + 0.5f) * mRegionOffset + (Dates.IndexOf(date) + 1) * mDateOffset;
                newCell.PondCellData = FindCell(region.Region, date.Date);
                newCell.PondRegion = region;
                newCell.PondDate = date;
                newCell.ViewMode = GetViewMode(region.Region, date.Date);
                // A cell shows data when its entry matches the current view mode (or has no entry)
                // and, in double-click mode, only when it belongs to the selected row.
                newCell.ShowData = ((newCell.PondCellData == null || newCell.PondCellData.ViewMode == mViewMode)
                                    && (!mIsRegionDoubleClicked || region == SelectedRegion));
                newCell.BaseColumnScale = baseColumnScale;
                InputMaster.Instance.AddPointClickEventHandler(newCell.BoxCollider, (col, args) => OnCellClick(newCell, date, region));
                return newCell;
            }))
            .ToList();

        // Cells left over when the grid shrank lose their click handler before being destroyed.
        mCells.Except(cells).ToList()
            .ForEach(cell =>
            {
                InputMaster.Instance.RemovePointClickHandler(cell.BoxCollider);
                Destroy(cell.gameObject);
            });
        mCells = cells;
    }

    /// <summary>
    /// Rebuilds date headers from GetDates, reusing objects by index. It assigns through the Dates
    /// property so selection bars and green boxes follow the new count, then centers the container
    /// on x.
    /// </summary>
    private void InitializeDates()
    {
        var dates = GetDates();
        var newDates = dates
            .Select((date, i) =>
            {
                var pondDate = Dates.ElementAtOrDefault(i) ?? new GameObject("PondDate").AddComponent<PondDate>();
                pondDate.gameObject.SetParent(mPondDates.transform);
                pondDate.transform.localPosition = mDateOffset * (i + 1);
                pondDate.Date = date;
                InputMaster.Instance.AddPointClickEventHandler(pondDate.PlaneCollider, (col, args) => OnPondDateClick(pondDate));
                return pondDate;
            })
            .ToList();

        Dates.Except(newDates).ToList()
            .ForEach(date =>
            {
                InputMaster.Instance.RemovePointClickHandler(date.PlaneCollider);
                Destroy(date.gameObject);
            });

        Dates = newDates;

        mTicketAmount.transform.localPosition = TotalTicketAmountOffset;

        // Example: 4 dates with an x step of -9 put the container at x = 5 × -9 / 2 = -22.5.
        transform.localPosition = new Vector3((Dates.Count + 1) * mDateOffset.x / 2, transform.localPosition.y, transform.localPosition.z);
    }

    /// <summary>
    /// Rebuilds the row headers from Element.PondRow, reusing objects by index, then rebuilds the
    /// row-label plane and centers the container on z.
    /// </summary>
    private void InitializeRegions()
    {
        var maxRegionNumber = GetMaxRegionNumber(Element);
        var maxRegionTotalTickets = GetMaxRegionTotalTickets(Element);

        // A floor of 10 keeps single-digit numbers at two-digit text size.
        if (maxRegionNumber < 10)
        {
            maxRegionNumber = 10;
        }

        var regions = Element.PondRow
            .Select((region, i) =>
            {
                var pondRegion = Regions.ElementAtOrDefault(i) ?? new GameObject("PondRegion").AddComponent<PondRegion>();
                pondRegion.IsEven = i % 2 == 0;
                pondRegion.ViewMode = mViewMode;
                pondRegion.gameObject.SetParent(mPondRegions.transform);
                pondRegion.transform.localPosition = mRegionOffset * (i + 0.5f);
                // Text size shrinks with the number of digits: 10–99 gives 12 / 2 = 6, and 100–999
                // gives 4.
                pondRegion.RegionNumberTextSize = 12f / ((int) Mathf.Log10(maxRegionNumber) + 1f);
                // The ticket total is floored at 10 before taking digits, e.g. 150 gives int(2.17)
                // + 1 = 3 and a size of about 5.33.
                pondRegion.TicketsTextSize = 16f / ((int) Mathf.Log10(Mathf.Max(maxRegionTotalTickets, 10)) + 1f);
                pondRegion.Region = region;
                pondRegion.GreenBoxOffset = TotalGreenBoxOffset;
                // A green-box click selects the row only; a number-box click also moves the camera
                // to it.
                InputMaster.Instance.AddPointClickEventHandler(pondRegion.GreenBoxCollider, (col, args) => OnRegionClick(pondRegion, true));

                InputMaster.Instance.AddPointClickEventHandler(pondRegion.NumBoxCollider, (col, args) => OnNumBoxClick(pondRegion, true));

                return pondRegion;
            })
            .ToList();

        Regions.Except(regions).ToList()
            .ForEach(region =>
            {
                InputMaster.Instance.RemovePointClickHandler(region.GreenBoxCollider);
                InputMaster.Instance.RemovePointClickHandler(region.NumBoxCollider);
                Destroy(region.gameObject);
            });

        Regions = regions;

        mRegionTextPlane.transform.localPosition = TotalRegionTextPlaneOffset;
        mRegionTextPlane.transform.FindChild("PlaneContainer").localScale = new Vector3(1f, 1f, Regions.Count);
        Destroy(mRegionText);
        // The label scale grows by 1.5 per row and stops at 7, e.g. 3 rows give 4.5, and 5 or more
        // give 7.
        var textScaleFactor = Mathf.Min(7f, Regions.Count * 1.5f);
        mRegionText = FlyingText.GetObject("Участок №", new Vector3(0, 2.15f, -textScaleFactor / 2f), Quaternion.Euler(50, 90, 0), textScaleFactor, 0.1f, TextAnchor.MiddleLeft);
        mRegionText.GetComponent<Renderer>().material.color = new Color32(48, 73, 88, 255);
        mRegionText.SetParent(mRegionTextPlane);

        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, Regions.Count * mRegionOffset.z / 2);
    }

    #endregion // Private Methods

    #region Private Static Methods

    /// <summary>
    /// Entries whose Num does not parse as an int are skipped; with no numeric entries the result
    /// is 0.
    /// </summary>
    private static float GetMaxRegionNumber(PondControl bindingElement)
    {
        var maxRegionNumber = 0;
        foreach (var regionData in bindingElement.PondRow)
        {
            int currentRegionNumber;
            if (int.TryParse(regionData.Num, out currentRegionNumber))
            {
                if (currentRegionNumber > maxRegionNumber)
                {
                    maxRegionNumber = currentRegionNumber;
                }
            }
        }
        return maxRegionNumber;
    }

    private static float GetMaxRegionTotalTickets(PondControl bindingElement)
    {
        // The appended 0 keeps Max from throwing on an empty sequence and sets a floor of 0.
        return bindingElement.PondRow.Select(regionData => regionData.TotalTickets).Concat(new[] { 0 }).Max();
    }

    #endregion // Private Static Methods

    #region Event Listeners

    /// <summary>
    /// Matches the column by Date value, e.g. 4 dates, index 0, step -9: (2 - 1 - 0) × -9 + 195 =
    /// 186; an unknown date targets 0. The camera target is reset to zero once the animation target
    /// is set.
    /// </summary>
    private void OnPondDateClick(PondDate date)
    {
        var i = Dates.FindIndex(pondDate => pondDate.Date == date.Date);

        var offset = i == -1
            ? 0
            : (Dates.Count * .5f - 1 - i) * mDateOffset.x + 195;

        mAnimatedCameraPosition.TargetValue = new Vector3(offset, transform.localPosition.y, mMaxCamera.target.localPosition.z);
        mMaxCamera.target.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Mode rules: clicking the selected row toggles double-click mode; clicking another row turns
    /// it off; a cell click turns it off only when the row changes. Cells are rebuilt only when the
    /// mode actually changed, because ShowData depends on it.
    /// </summary>
    private void OnSelectedRegionDateValueChanged(PondDate date, PondRegion region, bool isRegionClicked)
    {
        var oldMode = mIsRegionDoubleClicked;
        if(isRegionClicked)
        {
            if (SelectedRegion == region)
            {
                mIsRegionDoubleClicked = !mIsRegionDoubleClicked;
            }
            else
            {
                mIsRegionDoubleClicked = false;
            }
        }
        else
        {
            if (SelectedRegion != region)
            {
                mIsRegionDoubleClicked = false;
            }
        }

        SelectedDate = date;
        SelectedRegion = region;

        VerticalSelection.Select(SelectedDate);
        HorizontalSelection.Select(SelectedRegion);

        if (oldMode != mIsRegionDoubleClicked)
        {
            InitializeCells();
        }
    }

    /// <summary>
    /// A null cell clears the cell highlight; the show or hide event is raised only when fireEvent
    /// is true.
    /// </summary>
    private void OnCellClick(PondCell cell, PondDate date, PondRegion region, bool fireEvent = true)
    {
        SelectedCell = null; // Подсветка меняется вызовом OnSelectedRegionDateValueChanged
        SelectedCell = cell;
        OnSelectedRegionDateValueChanged(date, region, false);

        if (fireEvent)
        {
            RaiseCellEvent(cell);
        }
    }

    /// <summary>
    /// Raises the first Show handler when the cell shows data and has data, otherwise the first
    /// Hide handler; a null cell or null entry raises nothing.
    /// </summary>
    private void RaiseCellEvent(PondCell cell)
    {
        if (cell != null)
        {
            if (cell.PondCellData != null)
            {
                Event action;
                if (cell.ShowData && cell.HasData)
                {
                    action = cell.PondCellData.PondHandleShow.FirstOrDefault();
                }
                else
                {
                    action = cell.PondCellData.PondHandleHide.FirstOrDefault();
                }
                Raise(action);
            }
        }
    }

    private void OnNumBoxClick(PondRegion region, bool fireEvent = true)
    {
        MoveCamera(region);
        OnRegionClick(region, fireEvent);
    }

    /// <summary>
    /// Moves the camera target only along z, e.g. 4 rows, z step 9, index 0: (2 - 1 - 0) × 9 + 80 =
    /// 89; an unknown row targets 0.
    /// </summary>
    private void MoveCamera(PondRegion region)
    {
        var i = Regions.FindIndex(r => r.Region == region.Region);

        var z = i == -1
            ? 0f
            : (Regions.Count * .5f - 1 - i) * mRegionOffset.z + 80f;

        mAnimatedCameraPosition.TargetValue = new Vector3(mMaxCamera.target.localPosition.x, mMaxCamera.target.localPosition.y, z);
    }

    /// <summary>
    /// The date is passed as null, so no column stays selected during a row selection.
    /// </summary>
    private void OnRegionClick(PondRegion region, bool fireEvent = true)
    {
        SelectedCell = null; // Подсветка меняется вызовом OnSelectedRegionDateValueChanged
        OnSelectedRegionDateValueChanged(null, region, true);

        if (fireEvent)
        {
            RaiseRowEvent(region);
        }
    }

    /// <summary>
    /// Picks a hide handler when the row has no data or empty text, and the Double variant when
    /// double-click mode is on.
    /// </summary>
    private void RaiseRowEvent(PondRegion region)
    {
        if (region == null)
        {
            return;
        }

        Event action;
        if (!region.Region.HasData || string.IsNullOrEmpty(region.Text))
        {
            action = mIsRegionDoubleClicked 
                ? region.Region.PondHandleDoubleRowHide.FirstOrDefault() 
                : region.Region.PondHandleRowHide.FirstOrDefault();
        }
        else
        {
            action = mIsRegionDoubleClicked 
                ? region.Region.PondHandleDoubleRowShow.FirstOrDefault() 
                : region.Region.PondHandleRowShow.FirstOrDefault();
        }
        Raise(action);
    }

    #endregion // Event Listeners

    #region Common Methods

    private void UpdateCamera()
    {
        // Example: 5 rows, 12 dates and aspect 1.5 give max(5, 8) = 8, a distance of 166 and a
        // minimum distance of 33.2.
        var height = Mathf.Max(Regions.Count, Dates.Count / mCamera.aspect);

        mMaxCamera.distance = height * 4 + 134;
        mMaxCamera.maxDistance = mMaxCamera.distance;
        mMaxCamera.minDistance = mMaxCamera.distance / 5;
    }

    /// <summary>
    /// True when any entry on this exact date has its ViewMode flag set.
    /// </summary>
    private bool GetViewMode(PondRow row, DateTime date)
    {
        return row.PondCell.Select(pondCell => new { pondCell = pondCell, currentDate = pondCell.Date.ParseRDate("yyyy-MM-dd") })
            .Where(a => DateTime.Compare(date, a.currentDate) == 0 && a.pondCell.ViewMode)
            .Select(a => a.pondCell)
            .Any();
    }

    /// <summary>
    /// Prefers the entry on this exact date whose ViewMode matches mViewMode, then any entry on
    /// that date, otherwise null.
    /// </summary>
    private PondCellEntity FindCell(PondRow row, DateTime date)
    {
        foreach (var pondCell in row.PondCell)
        {
            var rDate = pondCell.Date.ParseRDate("yyyy-MM-dd");

            if (DateTime.Compare(date, rDate) == 0 && mViewMode == pondCell.ViewMode)
                return pondCell;
        }
        return row.PondCell.Select(pondCell => new { pondCell = pondCell, currentDate = pondCell.Date.ParseRDate("yyyy-MM-dd") })
            .Where(a => DateTime.Compare(date, a.currentDate) == 0)
            .Select(a => a.pondCell)
            .FirstOrDefault();
    }

    /// <summary>
    /// Distinct dates in first-seen order across all rows; this order sets the column order.
    /// </summary>
    private IEnumerable<DateTime> GetDates()
    {
        var returnDates = new List<DateTime>();

        foreach (var row in Element.PondRow)
        {
            foreach (var pondCell in row.PondCell)
            {
                var rDate = pondCell.Date.ParseRDate("yyyy-MM-dd");

                if (!returnDates.Contains(rDate))
                {
                    returnDates.Add(rDate);
                }
            }
        }
        return returnDates;
    }

    #endregion // Common Methods
}
