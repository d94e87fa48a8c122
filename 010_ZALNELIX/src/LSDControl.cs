/*
 * Builds and drives a 3D schedule grid: rows of cells with a pair of row buttons at the sides, a
 * date button per column along an X axis, and a back panel, with only a window of VisibleCount
 * columns active at once. Init must come first because it creates the root and the lists, then one
 * AddRow per row, then SetXAxis, SetYAxis and SetButtons, which size their strips and positions
 * from the final row count. At most one row, date column or single item is tracked as selected,
 * each by fields that hold -1 when unset. Rewind slides the window by toggling which columns are
 * active and shifting the root. Selection and window changes reach the host by reusing the first
 * POIChange or VisibleTagsChanged event of the control's element, loaded with one key/value pair
 * and handed to the stored raiser.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using evvoLin.Platform.Entity;
using System;
using Transform = UnityEngine.Transform;
using Event = evvoLin.Platform.Entity.Event;

public class LSDControl : MonoBehaviour
{
	public LSDCell CellPrefab;
	public LSDButton ButtonPrefab;
	public LSDRewindButton LeftCornerButtonPrefab;
	public LSDRewindButton RightCornerButtonPrefab;
	public LSDBack BackPrefab;

	public Camera Camera;
	public Light CameraLight;
	/// <summary>
	/// Width of the visible column window; AddRow lowers it to the smallest row length seen so far.
	/// </summary>
	public int VisibleCount = 7;
	public float FontSize;

	/// <summary>
	/// Static, so every instance's Init overwrites it with its own FontSize.
	/// </summary>
	public static float SharedFontSize;

	public float Padding;
	public float Height;

	private int mRowCount;
	private Transform mRoot;
	/// <summary>
	/// Absolute index of the first visible column; column numbers sent to the host are made
	/// relative to it as column - mIndex.
	/// </summary>
	private int mIndex;

	/// <summary>
	/// Absolute row index of the selected row, or -1.
	/// </summary>
	private int mSelectedRow = -1;
	/// <summary>
	/// Absolute column index of the selected date, or -1.
	/// </summary>
	private int mSelectedDateIndex = -1;
	private int mSelectedItemRow = -1;
	private int mSelectedItemColumn = -1;

	private List<GameObject> mXAxisObjects;
	private List<List<LSDCell>> mCellRows;
	private List<LSDButton> mButtonRows;
	private LSDBack mBack;

	private LsdGraphColumnControlScript mControl;
	private Action<Event> mRaiser;

	private List<LSDRewindButton> mRewindButtons;

	/// <summary>
	/// One key per axis entry, taken from secondValues; Rewind joins the visible slice with commas.
	/// </summary>
	private List<string> mDateKeys;

	/// <summary>
	/// With no row or date selected, a second click on the same cell clears it and reports
	/// ScheduleAll, and any other cell becomes the selected item. With a row or date selected, only
	/// cells inside it report a target and selection is unchanged. Example: mIndex 3, column 5, row
	/// 2 reports ScheduleColumn2ScheduleRow2. Only row is clamped here.
	/// </summary>
	public void SelectItem(int row, int column)
	{
		if (mSelectedRow == -1 && mSelectedDateIndex == -1)
		{
			row = Mathf.Clamp(row, 0, mCellRows.Count - 1);

			// Computed before the Deselect calls, since they reset the fields it compares against.
			bool alreadySelected = row == mSelectedItemRow && column == mSelectedItemColumn;

			DeselectRow();
			DeselectDate();
			DeselectItem();

			if (alreadySelected)
			{
				this.RaisePOIChangeEvent("Target", "ScheduleAll");
			}
			else
			{
				LSDCell cell = mCellRows[row][column];

				cell.ShowLegend = true;
				cell.ShowSelect = true;

				mSelectedItemRow = row;
				mSelectedItemColumn = column;
				
				this.RaisePOIChangeEvent("Target", "ScheduleColumn" + (mSelectedItemColumn - mIndex) + "ScheduleRow" + mSelectedItemRow);

            }
		}
		else if (mSelectedDateIndex == column)
		{
			this.RaisePOIChangeEvent("Target", "ScheduleColumn" + (column - mIndex) + "ScheduleRow" + row);
		}
		else if (mSelectedRow == row)
		{
			this.RaisePOIChangeEvent("Target", "ScheduleColumn" + (column - mIndex) + "ScheduleRow" + row);
		}
	}

	public void DeselectAll()
	{
		DeselectRow();
		DeselectDate();
		DeselectItem();
	}

	/// <summary>
	/// Does nothing when no item is selected; otherwise hides the cell's legend and selection
	/// marker.
	/// </summary>
	public void DeselectItem()
	{
		if (mSelectedItemRow == -1 || mSelectedItemColumn == -1)
		{
			return;
		}

		LSDCell cell = mCellRows[mSelectedItemRow][mSelectedItemColumn];

		cell.ShowLegend = false;
		cell.ShowSelect = false;

		mSelectedItemRow = -1;
		mSelectedItemColumn = -1;
	}

	/// <summary>
	/// Toggles a row: selecting the selected row again clears everything and reports ScheduleAll.
	/// Otherwise the chosen row shows its legends, all other rows are hidden, both side buttons of
	/// the row are marked clicked and the back panel moves to that row.
	/// </summary>
	public void SelectRow(int index)
	{
		index = Mathf.Clamp(index, 0, mCellRows.Count - 1);

		bool alreadySelected = index == mSelectedRow;

		DeselectRow();
		DeselectDate();
		DeselectItem();

		if (alreadySelected)
		{
			this.RaisePOIChangeEvent("Target", "ScheduleAll");
		}
		else
		{
			for (int i = 0; i < mCellRows.Count; i++)
			{
				if (i == index)
				{
					mCellRows[i].ForEach(c => {
						c.ShowLegend = true;
					});
				}
				else
                {
					mCellRows[i].ForEach(c => {
						c.Hide = true;
					});
				}
			}

			// Only the left button is stored per row; its ConnectedButton is the right one made in
			// AddRow.
			mButtonRows[index].Clicked = true;

			if (mButtonRows[index].ConnectedButton)
			{
				mButtonRows[index].ConnectedButton.Clicked = true;
			}

			mBack.SwitchPosition(index, this.VisibleCount, true, false);
			
			mSelectedRow = index;
			
			this.RaisePOIChangeEvent("Target", "ScheduleRow" + index);
        }
	}

	/// <summary>
	/// Undoes SelectRow: legends off on the selected row, other rows shown again, both buttons
	/// unclicked and the back panel returned to position 0.
	/// </summary>
	public void DeselectRow()
	{
		if (mSelectedRow == -1)
		{
			return;
		}

		for (int i = 0; i < mCellRows.Count; i++)
		{
			if (i == mSelectedRow)
			{
				mCellRows[i].ForEach(c => {
					c.ShowLegend = false;
				});
			}
			else
			{
				mCellRows[i].ForEach(c => {
					c.Hide = false;
				});
			}
		}

		mButtonRows[mSelectedRow].Clicked = false;

		if (mButtonRows[mSelectedRow].ConnectedButton)
		{
			mButtonRows[mSelectedRow].ConnectedButton.Clicked = false;
		}

		mSelectedRow = -1;
		
		this.mBack.SwitchPosition(0, this.VisibleCount, true, true);
	}

	/// <summary>
	/// Toggles a date column in the same way as SelectRow. The index is absolute, but the back
	/// panel receives the position inside the visible window (index - mIndex) and spans mRowCount
	/// rows instead of VisibleCount.
	/// </summary>
	public void SelectDate(int index)
	{
		index = Mathf.Clamp(index, 0, mXAxisObjects.Count - 1);
		
		bool alreadySelected = index == mSelectedDateIndex;

		DeselectRow();
		DeselectDate();
		DeselectItem();

		if (alreadySelected)
		{
			this.RaisePOIChangeEvent("Target", "ScheduleAll");
		}
		else
		{
			foreach (List<LSDCell> objs in mCellRows)
			{
				for (int i = 0; i < objs.Count; i++)
				{
					if (i == index)
					{
						objs[i].ShowLegend = true;
						objs[i].UseRotation = true;
					}
					else
					{
						objs[i].Hide = true;
					}
				}
			}

			mXAxisObjects[index].GetComponent<LSDButton>().Clicked = true;

			this.mBack.SwitchPosition(index - mIndex, mRowCount, false, false);

			mSelectedDateIndex = index;

			if (mSelectedDateIndex != -1)
			{
				this.RaisePOIChangeEvent("Target", "ScheduleColumn" + (index - mIndex));
			}
        }
	}

	/// <summary>
	/// Undoes SelectDate, including the rotation turned on for the column's cells.
	/// </summary>
	public void DeselectDate()
	{
		if (mSelectedDateIndex == -1)
		{
			return;
		}

		foreach (List<LSDCell> objs in mCellRows)
		{
			for (int i = 0; i < objs.Count; i++)
			{
				if (i == mSelectedDateIndex)
				{
					objs[i].ShowLegend = false;
					objs[i].UseRotation = false;
				}
				else
				{
					objs[i].Hide = false;
				}
			}
		}

		mXAxisObjects[mSelectedDateIndex].GetComponent<LSDButton>().Clicked = false;

		this.mBack.SwitchPosition(0, this.VisibleCount, true, true);

		mSelectedDateIndex = -1;
	}

	/// <summary>
	/// Slides the window by count columns, clamping the new start to 0..total - VisibleCount.
	/// Example: 20 dates, VisibleCount 7, mIndex 10, count 5 gives from 13, to 20; columns 10..12
	/// are deactivated, 17..19 activated, and 13..16 stay active.
	/// </summary>
	public void Rewind(int count, bool setIndex = false)
	{
		int currentFrom = Mathf.Clamp(mIndex, 0, mXAxisObjects.Count);
		int currentTo = Mathf.Min(mIndex + this.VisibleCount, mXAxisObjects.Count);

		int from = Mathf.Clamp(mIndex + count, 0, Mathf.Max(0, mXAxisObjects.Count - this.VisibleCount));
		int to = Mathf.Min(from + this.VisibleCount, mXAxisObjects.Count);
		
		// When the window would not move, setIndex writes count itself into mIndex and nothing
		// else is updated.
		if (mIndex == from)
		{
			if (setIndex)
			{
				mIndex = count;
			}
			
			return;
		}

		// A move that would push the selected date out of the new window is refused with no
		// change.
		if (this.mSelectedDateIndex != -1 && (this.mSelectedDateIndex < from || this.mSelectedDateIndex > to - 1))
		{
			return;
		}

		// The host is told about the new visible dates once the window is known to move.
		this.RaiseVisibleTagsChangedEvent(string.Join(",", mDateKeys.GetRange(from, to - from).ToArray()));

		int currentItemsFrom = 0;
		int currentItemsTo = 0;
		int itemsFrom = 0;
		int itemsTo = 0;

		// A positive count hides columns leaving on the left and shows new ones on the right;
		// otherwise the new right edge onward is hidden and columns from the new start are shown.
		// Max and Min keep overlapping columns untouched when the shift is smaller than the
		// window.
		if (count > 0)
		{
			currentItemsFrom = currentFrom;
			currentItemsTo = from;
			itemsFrom = Mathf.Max(from, currentTo);
			itemsTo = to;
		}
		else
		{
			currentItemsFrom = to;
			currentItemsTo = currentTo;
			itemsFrom = from;
			itemsTo = Mathf.Min(currentFrom, to);
		}

		for (int i = currentItemsFrom; i < currentItemsTo; i++)
		{
			mXAxisObjects[i].SetActive(false);
		}

		for (int i = itemsFrom; i < itemsTo; i++)
		{
			mXAxisObjects[i].SetActive(true);
		}

		foreach (List<LSDCell> objs in mCellRows)
		{
			for (int i = currentItemsFrom; i < currentItemsTo; i++)
			{
				objs[i].SetActive(false);
			}
			
			for (int i = itemsFrom; i < itemsTo; i++)
			{
				objs[i].SetActive(true);
			}
		}

		if (this.mSelectedDateIndex != -1)
		{
			// Moves the back panel by the same column delta so it stays on the selected date.
			this.mBack.ForceMove(from - mIndex);
		}

		mIndex = from;
		mControl.RewindCount = mIndex;

		// Each column occupies 1 + Padding units, so the root moves left by mIndex * (1 +
		// Padding).
		mRoot.localPosition = new Vector3(-mIndex - mIndex * Padding, 0, 0);

		// Re-reports the selected target because its window-relative column number changed.
		if(mSelectedDateIndex != -1) {
			this.RaisePOIChangeEvent("Target", "ScheduleColumn" + (mSelectedDateIndex - mIndex));
		} else if(mSelectedItemColumn != -1 && mSelectedItemRow != -1) {
			this.RaisePOIChangeEvent("Target", "ScheduleColumn" + (mSelectedItemColumn - mIndex) + "ScheduleRow" + mSelectedItemRow);
		}
	}

	public void Init(LsdGraphColumnControlScript control, Action<Event> raiser)
	{
		SharedFontSize = this.FontSize;

		GameObject root = new GameObject("Root");
		root.SetParent(gameObject);
		mRoot = root.transform;

		mCellRows = new List<List<LSDCell>>();
		mButtonRows = new List<LSDButton>();

		mControl = control;
		mRaiser = raiser;
	}

	/// <summary>
	/// Rows stack along -z with spacing 1 + Padding. Cells outside the current window are created
	/// with draw false. The left button carries a RowSelect strip as wide as the visible window;
	/// the right button's strip is zero-sized. The two are linked so a row selection marks both.
	/// </summary>
	public void AddRow(List<LSDCell.Data> data, string name, Event clickEvent)
	{
		VisibleCount = Mathf.Min(VisibleCount, data.Count);

		GameObject root = new GameObject("Row_" + mRowCount);
		root.SetParent(mRoot.gameObject);
		root.transform.localPosition = new Vector3(0, 0, -mRowCount * (1 + Padding));

		List<LSDCell> cells = new List<LSDCell>();
		bool draw = false;
		int count = 0;
		int fill = 0;
		foreach (LSDCell.Data cellData in data)
		{
			if (count >= mIndex && count <= mIndex + VisibleCount - 1)
			{
				draw = true;
			}
			else
			{
				draw = false;
			}

			if (cellData.IsWeekend && !data[Mathf.Min(data.Count - 1, count + 1)].IsWeekend)
			{
				fill = 1;
			}

			LSDCell cell = GameObject.Instantiate(CellPrefab, Vector3.zero, Quaternion.identity) as LSDCell;
			// The cell keeps its row and column so RaiseCellClickEvent can compare them with the
			// selection.
			cell.Init(LSDCell.CellColor.Light, cellData, draw, RaiseCellClickEvent, Height, mRowCount, count);
			cell.transform.localPosition = new Vector3(count * (1 + Padding), 0, 0);
			cell.gameObject.SetParent(root);
			
			cells.Add(cell);
			
			fill++;
					
			count++;
		}

		mCellRows.Add(cells);

		LSDButton left = GameObject.Instantiate(ButtonPrefab) as LSDButton;
		left.gameObject.SetParent(gameObject);
		left.transform.localPosition = new Vector3(-0.5f - Padding * 0.5f, 0, -mRowCount * (1 + Padding));
		left.transform.localRotation = Quaternion.AngleAxis(-90, Vector3.up);
		left.RowSelect.transform.localPosition = new Vector3(0, 0, (-(VisibleCount + VisibleCount * Padding) - Padding * 0.25f) * 0.5f);
		left.RowSelect.transform.localScale = new Vector3(VisibleCount + (VisibleCount - 1) * Padding, 1, 1);
		left.Init(name, LSDCell.CellColor.Dark, clickEvent, mRaiser, string.Empty, string.Empty, string.Empty);

		LSDButton right = GameObject.Instantiate(ButtonPrefab) as LSDButton;
		right.gameObject.SetParent(gameObject);
		right.transform.localPosition = new Vector3(-0.5f - Padding * 0.5f + VisibleCount + VisibleCount * Padding, 0, -mRowCount * (1 + Padding));
		right.transform.localRotation = Quaternion.AngleAxis(90, Vector3.up);
		right.RowSelect.transform.localPosition = Vector3.zero;
		right.RowSelect.transform.localScale = Vector3.zero;
		right.Init(name, LSDCell.CellColor.Dark, clickEvent, mRaiser, string.Empty, string.Empty, string.Empty);

		left.ConnectedButton = right;
		right.ConnectedButton = left;

		mButtonRows.Add(left);

		mRowCount++;
	}

	/// <summary>
	/// Places both rewind buttons half a row step past the last row, level with the X axis, so it
	/// needs every AddRow done first.
	/// </summary>
	public void SetButtons()
	{
		mRewindButtons = new List<LSDRewindButton>();

		LSDRewindButton left = GameObject.Instantiate(LeftCornerButtonPrefab) as LSDRewindButton;
		left.gameObject.SetParent(gameObject);
		left.transform.localPosition = new Vector3(-0.5f - 0.5f * Padding, 0, -(mRowCount - 0.5f) * (1 + Padding));
		left.transform.localRotation = Quaternion.AngleAxis(-90, Vector3.up);
		left.Init(this);
		mRewindButtons.Add(left);

		LSDRewindButton right = GameObject.Instantiate(RightCornerButtonPrefab) as LSDRewindButton;
		right.gameObject.SetParent(gameObject);
		right.transform.localPosition = new Vector3(-0.5f - 0.5f * Padding + VisibleCount + VisibleCount * Padding, 0, -(mRowCount - 0.5f) * (1 + Padding));
		right.transform.localRotation = Quaternion.AngleAxis(-90, Vector3.up);
		right.Init(this);
		mRewindButtons.Add(right);
	}

	/// <summary>
	/// Does nothing before SetButtons has run.
	/// </summary>
	public void ResetRewindButtons()
	{
		if (mRewindButtons == null)
		{
			return;
		}

		foreach (LSDRewindButton button in mRewindButtons)
		{
			button.ResetRotation();
		}
	}

	/// <summary>
	/// Creates one date button per entry; values, secondValues and weekends are indexed by the same
	/// position and need at least data.Count items, while click events may be fewer and missing
	/// ones become null. Colour alternates Light and Dark by index, with Weekend taking precedence.
	/// The RowSelect strip spans mRowCount rows, so rows must already be added.
	/// </summary>
	public void SetXAxis(List<string> data, List<int> values, List<string> secondValues, List<bool> weekends, List<Event> clickEvent, string raiseSecondValueName = "")
	{
		GameObject root = new GameObject("Axis_X");
		root.SetParent(mRoot.gameObject);
		root.transform.localPosition = new Vector3(0, 0, -(mRowCount - 0.5f) * (1 + Padding));

		mXAxisObjects = new List<GameObject>();
		mDateKeys = new List<string>();

		bool draw = false;
		int i = 0;
		foreach (string axis in data)
		{
			if (i >= mIndex && i <= mIndex + VisibleCount - 1)
			{
				draw = true;
			}
			else
			{
				draw = false;
			}

			LSDButton button = GameObject.Instantiate(ButtonPrefab) as LSDButton;
			button.gameObject.SetParent(root);
			button.transform.localPosition = new Vector3(i + i * Padding, 0, 0);
			button.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
			button.RowSelect.transform.localPosition = new Vector3(0, 0, (-(mRowCount + mRowCount * Padding) - Padding * 0.25f) * 0.5f);
			button.RowSelect.transform.localScale = new Vector3(mRowCount + (mRowCount - 1) * Padding, 1, 1);

			LSDCell.CellColor color = i % 2 == 0 ? LSDCell.CellColor.Light : LSDCell.CellColor.Dark;
			color = weekends[i] ? LSDCell.CellColor.Weekend : color;

			Event evnt = i < clickEvent.Count ? clickEvent[i] : null;

			button.Init(axis, color, evnt, mRaiser, values[i].ToString(), raiseSecondValueName, secondValues[i]);
			button.gameObject.SetActive(draw);
			mXAxisObjects.Add(button.gameObject);
			mDateKeys.Add(secondValues[i]);

			i++;
		}
	}
	
	/// <summary>
	/// Creates the back panel that every select and deselect method moves, so it must run before
	/// any of them.
	/// </summary>
	public void SetYAxis(string firstTitle, string secondTitle, List<string> values, Event clickEvent, Action<Event> raiser)
	{
		mBack = GameObject.Instantiate(BackPrefab) as LSDBack;
		mBack.gameObject.SetParent(gameObject);
		mBack.Init(firstTitle, secondTitle, values, 0.1f, Padding, VisibleCount, clickEvent, raiser);
	}

	/// <summary>
	/// Does nothing if the element has no POIChange event; otherwise the shared event's params are
	/// replaced by the single pair before it is raised.
	/// </summary>
	private void RaisePOIChangeEvent(string key, string value)
	{
		Event evnt = mControl.Element.POIChangeEvent.FirstOrDefault();
		if (evnt != null)
		{
			if (evnt.Params == null)
			{
				evnt.Params = new List<Param>();
			}
			else
			{
				evnt.Params.Clear();
			}
			evnt.Params.Add(new Param { Key = key, Value = value });
			
			mRaiser(evnt);
		}
	}

	/// <summary>
	/// Same reuse as RaisePOIChangeEvent, with the key fixed to VisibleScheduleDate.
	/// </summary>
	private void RaiseVisibleTagsChangedEvent(string value)
	{
		Event evnt = mControl.Element.VisibleTagsChangedEvent.FirstOrDefault();
		if (evnt != null)
		{
			if (evnt.Params == null)
			{
				evnt.Params = new List<Param>();
			}
			else
			{
				evnt.Params.Clear();
			}
			evnt.Params.Add(new Param { Key = "VisibleScheduleDate", Value = value });
			
			mRaiser(evnt);
		}
	}

	/// <summary>
	/// Handed to every cell in AddRow. While a row or date is selected, only clicks inside it
	/// report a POI target. With nothing selected, the cell's own event goes to the raiser
	/// unchanged.
	/// </summary>
	private void RaiseCellClickEvent(Event ev, int rowIndex, int columnIndex)
	{
		if (this.mSelectedRow != -1 || this.mSelectedDateIndex != -1)
		{
			if (this.mSelectedRow == rowIndex || this.mSelectedDateIndex == columnIndex)
			{
				this.RaisePOIChangeEvent("Target", "ScheduleColumn" + (columnIndex - mIndex) + "ScheduleRow" + rowIndex);
			}
		}
		else if ((mSelectedRow != -1 && this.mSelectedRow == rowIndex) || (mSelectedDateIndex != -1 && this.mSelectedDateIndex == columnIndex) || (mSelectedRow == -1 && mSelectedDateIndex == -1))
		{
			mRaiser(ev);
		}
	}
}
