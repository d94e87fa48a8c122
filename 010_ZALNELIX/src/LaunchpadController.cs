/*
 * Builds and drives a 3D grid of buttons and bars. Each column gets two buttons on opposite edges
 * along x, and each row (a header row first) gets two buttons on the side edges along z. Each cell
 * is placed where its column button's x meets its row button's z. Selection has three kinds: a
 * column or a row hides the other cells, and an item selects one cell and highlights its column
 * and row buttons. Every Select call first clears all current selection, and repeating the current
 * id toggles it off. Init must run before the other methods.
 */
using Assets.Platform.Scripts.Core;
using evvoLin.Platform.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Transform = UnityEngine.Transform;

public class LaunchpadController : MonoBehaviour
{
    public LaunchpadCell CellPrefab;
    public LaunchpadButton ButtonPrefab;

    public float HeaderOffset;

    /// <summary>
    /// Keyed by side ID, so Dictionary.Add throws on a duplicate ID. The "Sec" maps hold the second
    /// button of each pair, so every state change is applied to both maps.
    /// </summary>
    private Dictionary<string, LaunchpadButton> mColumnButtons;
    private Dictionary<string, LaunchpadButton> mRowButtons;
    private Dictionary<string, LaunchpadButton> mColumnSecButtons;
    private Dictionary<string, LaunchpadButton> mRowSecButtons;
	
    private List<LaunchpadCell> mItems;

    /// <summary>
    /// string.Empty means nothing is selected; Deselect and DeselectItem test against it.
    /// </summary>
    private string mSelectedRowId = string.Empty;
    private string mSelectedColumnId = string.Empty;
    private string mSelectedItemRowId = string.Empty;
    private string mSelectedItemColumnId = string.Empty;

    private void CreateColumn(LaunchpadSide item, float i, int rowCount, Action<evvoLin.Platform.Entity.Event> raiser)
    {
        LaunchpadButton button = (LaunchpadButton)Instantiate(ButtonPrefab);
        button.gameObject.SetParent(gameObject, true);
        LaunchpadButton button2 = (LaunchpadButton) Instantiate(ButtonPrefab);
        button2.gameObject.SetParent(gameObject, true);

        Transform tr = button.transform;
        // Columns step along -x, one unit per index. The first button sits in front of the grid at
        // z = -1.5 - HeaderOffset. The second sits past the last row at z = rowCount - 0.5 and is
        // turned 180 degrees.
        tr.localPosition = new Vector3(-i, 0, -1.5f - HeaderOffset);
        tr.localRotation = Quaternion.identity;

        tr = button2.transform;
        tr.localPosition = new Vector3(-i, 0, (rowCount -0.5f));
        tr.localRotation = Quaternion.AngleAxis(180, Vector3.up);

        // i is a float, so the colour alternates as Orange for even indexes and Mint for the
        // others.
        button.Init(item, i % 2 == 0 ? LSDCell.CellColor.Orange : LSDCell.CellColor.Mint, raiser);
        button2.Init(item, i % 2 == 0 ? LSDCell.CellColor.Orange : LSDCell.CellColor.Mint, raiser);

        mColumnButtons.Add(item.ID, button);
        mColumnSecButtons.Add(item.ID, button2);
    }

    private void CreateRow(LaunchpadSide item, float i, int columnCount, Action<evvoLin.Platform.Entity.Event> raiser)
    {
        LaunchpadButton button = (LaunchpadButton)Instantiate(ButtonPrefab);
        button.gameObject.SetParent(gameObject, true);
        LaunchpadButton button2 = (LaunchpadButton)Instantiate(ButtonPrefab);
        button2.gameObject.SetParent(gameObject, true);

        Transform tr = button.transform;
        // Rows sit at z = i. The first button is at x = 0.5, beside column 0. The second is at x =
        // -columnCount + 0.5, beside the last column at x = -(columnCount - 1).
        tr.localPosition = new Vector3(0.5f, 0, i);
        tr.localRotation = Quaternion.AngleAxis(-90, Vector3.up);

        tr = button2.transform;
        tr.localPosition = new Vector3(-columnCount + 0.5f, 0, i);
        tr.localRotation = Quaternion.AngleAxis(90, Vector3.up);

        button.MeshRotateAngle = 45;
        button2.MeshRotateAngle = -45;

        // For the header row, i is -1 - HeaderOffset. With HeaderOffset 0, -1 % 2 is -1, so it
        // gets Mint.
        button.Init(item, i % 2 == 0 ? LSDCell.CellColor.Orange : LSDCell.CellColor.Mint, raiser);
        button2.Init(item, i % 2 == 0 ? LSDCell.CellColor.Orange : LSDCell.CellColor.Mint, raiser);

        mRowButtons.Add(item.ID, button);
        mRowSecButtons.Add(item.ID, button2);
    }

    public void Init(LaunchpadControl data, Action<evvoLin.Platform.Entity.Event> raiser)
    {
        mColumnButtons = new Dictionary<string, LaunchpadButton>();
        mRowButtons = new Dictionary<string, LaunchpadButton>();
        mColumnSecButtons = new Dictionary<string, LaunchpadButton>();
        mRowSecButtons = new Dictionary<string, LaunchpadButton>();
        mItems = new List<LaunchpadCell>();

        int i = 0;
        foreach (var item in data.ColumnItems)
        {
            CreateColumn(item, i, data.RowItems.Count, raiser);
            i++;
        }
        // The header row is created before the data rows, at z = -1 - HeaderOffset, and goes into
        // the same row maps under its own ID.
        CreateRow(data.HeaderRow, -1-HeaderOffset, data.ColumnItems.Count, raiser);


        i = 0;
        foreach (var item in data.RowItems)
        {
            CreateRow(item, i, data.ColumnItems.Count, raiser);
            i++;
        }

        foreach (var item in data.CellItems)
        {
            // The row variable holds the column button's x and the column variable holds the row
            // button's z. A cell whose IDs are not in the maps throws KeyNotFoundException.
            float row = mColumnButtons[item.ColumnID].transform.localPosition.x;
            float column = mRowButtons[item.RowID].transform.localPosition.z;
            LaunchpadCell cell = (LaunchpadCell)Instantiate(CellPrefab);
            cell.gameObject.SetParent(gameObject, true);

            Transform tr = cell.transform;
            tr.localPosition = new Vector3(row, 0, column);

            // Cells start at factor 1; SetHeight rescales them later through their Height setter.
            cell.Init(item, 1, raiser);
            mItems.Add(cell);
        }       
    }

    public void SetHeight(float height)
    {
        mItems.ForEach(v =>
        {
            v.Height = height;
        });
    }

    public void SelectColumn(string id)
    {
        // The id is compared before Deselect clears it. A null id never matches the empty marker,
        // so it only clears and then returns at the IsNullOrEmpty check.
        bool wasSelected = id == mSelectedColumnId;

        Deselect();
        DeselectItem();
        if (wasSelected) return;

        if (string.IsNullOrEmpty(id)) return;

        mColumnButtons[id].IsSelected = true;
        mColumnSecButtons[id].IsSelected = true;

        // Only cells in the chosen column stay visible.
        mItems.ForEach(item => { item.Hide = item.ColumnId != id; });

        mSelectedColumnId = id;
    }

    public void SelectRow(string id)
    {
        bool wasSelected = id == mSelectedRowId;

        Deselect();
        DeselectItem();

        if (wasSelected) return;

        if (string.IsNullOrEmpty(id)) return;

        mRowButtons[id].IsSelected = true;
        mRowSecButtons[id].IsSelected = true;

        mItems.ForEach(item => { item.Hide = item.RowId != id; });

        mSelectedRowId = id;
    }
	
    public void SelectItem(string columnId, string rowId)
    {
        // An item counts as reselected only when both ids match the stored pair.
        bool wasSelected = columnId == mSelectedItemColumnId && rowId == mSelectedItemRowId;

        Deselect();
        DeselectItem();

        if (wasSelected) return;

        if (string.IsNullOrEmpty(columnId) || string.IsNullOrEmpty(rowId)) return;

        // The cell is marked selected, while its buttons are only highlighted, which changes their
        // text colour rather than their overlay.
        mItems.ForEach(item => { item.IsSelected = item.RowId == rowId && item.ColumnId == columnId; });

        mColumnButtons[columnId].IsHighlighted = true;
        mColumnSecButtons[columnId].IsHighlighted = true;
        mRowButtons[rowId].IsHighlighted = true;
        mRowSecButtons[rowId].IsHighlighted = true;

        mSelectedItemColumnId = columnId;
        mSelectedItemRowId = rowId;
    }

    /// <summary>
    /// Clears column and row selection and unhides all cells. Item highlights are left alone, so
    /// the Select methods call DeselectItem as well.
    /// </summary>
    public void Deselect()
    {
        if (mSelectedColumnId != string.Empty)
        {
            mColumnButtons[mSelectedColumnId].IsSelected = false;
            mColumnSecButtons[mSelectedColumnId].IsSelected = false;
            mSelectedColumnId = string.Empty;
        }
        if (mSelectedRowId != string.Empty)
        {
            mRowButtons[mSelectedRowId].IsSelected = false;
            mRowSecButtons[mSelectedRowId].IsSelected = false;
            mSelectedRowId = string.Empty;
        }
        mItems.ForEach(item => { item.Hide = false; });
    }

    /// <summary>
    /// Clears the selected flag on every cell, then removes the highlight from the stored column
    /// and row button pairs.
    /// </summary>
    public void DeselectItem()
    {
        mItems.ForEach(item => { item.IsSelected = false; });
        if (mSelectedItemColumnId != string.Empty)
        {
            mColumnButtons[mSelectedItemColumnId].IsHighlighted = false;
            mColumnSecButtons[mSelectedItemColumnId].IsHighlighted = false;
            mSelectedItemColumnId = string.Empty;
        }
        if (mSelectedItemRowId != string.Empty)
        {
            mRowButtons[mSelectedItemRowId].IsHighlighted = false;
            mRowSecButtons[mSelectedItemRowId].IsHighlighted = false;
            mSelectedItemRowId = string.Empty;
        }
    }
}
