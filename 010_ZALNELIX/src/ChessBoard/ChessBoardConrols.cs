/*
 * Builds the view side of a chess-board control. Each cell view measures and arranges its children
 * on top of a box that it spawns from resources, and it turns clicks on that box into its
 * element's event. Row and column views store enabled and selected flags and push them onto the
 * first child that implements the highlight or selection interface. They do this whenever a flag
 * changes and again once the children exist. Two list-backed containers in the ChessBoard
 * namespace hold column and row views and find them by identifier; the row container can also
 * return a row's position.
 */
using UnityEngine;
using System.Collections.Generic;

using System.Linq;
using evvoLin.Platform.Entity;
using Assets.Platform.Scripts.Core;

public class ChessCellControlScript : ControlElementView<ChessCellControl>
{
	#region Consts

	/// <summary>
	/// Box height as a fraction of cell width. MeasureOverride reserves this much height and
	/// ArrangeOverride builds the box at this height, so both depend on the same value.
	/// </summary>
	public const float BoxHeightCoef = 0.15f;

	#endregion

	#region Fields

	private Vector3 mContentSize;
	/// <summary>
	/// Shrinks the box to 95% on every axis, so neighbouring boxes leave a small gap between them.
	/// </summary>
	private Vector3 mCellBoxScale = new Vector3 (0.95f, 0.95f, 0.95f);

	#endregion

	#region Properties

	public string RowId
	{
		get { return Element.RowID; }
	}

	public string ColumnId
	{
		get { return Element.ColumnID; }
	}

	/// <summary>
	/// ArrangeOverride passes the inverse of this flag to the box it creates.
	/// </summary>
	public bool UseDarkTexture
	{
		private get;
		set;
	}

	/// <summary>
	/// Loads the prefab from Resources on every read; the result is not cached.
	/// </summary>
	public GameObject ChessBoardBoxInstance
	{
		get {	return Resources.Load<GameObject> ("ChessBoardBoxInstance");}
	}
		
	#endregion

	#region ControlElementView<T> implementation

	public void RaiseEvent ()
	{
		Raise (Element.Event);
	}

	protected override void MeasureOverride (Vector3 availableSize)
	{
		// Example: an available size of 100 wide by 200 tall gives children a height of (200 - 15)
		// * 0.98 = 181.3. The 15 is reserved for the box and 2% is left as margin.
		mContentSize = new Vector3 (availableSize.x, (availableSize.y - availableSize.x * BoxHeightCoef) * 0.98f, availableSize.z);

		foreach (ElementView child in Children)
			child.Measure (mContentSize);
	}

	protected override void ArrangeOverride (Vector3 size)
	{
		float boxHeight = size.x * BoxHeightCoef;

		Vector3 center = new Vector3 (size.x * 0.5f, boxHeight * 0.5f, size.z * 0.5f);
		Vector3 newSize = new Vector3 (size.x, boxHeight, size.z);
		newSize.Scale (mCellBoxScale);

		// Each call to this method instantiates a new box and registers another click handler for
		// that box's collider.
		ChessBoardBox chessBoardBox = (Instantiate<GameObject> (ChessBoardBoxInstance)).GetComponent<ChessBoardBox> ();
		chessBoardBox.gameObject.AlignToBounds (new UnityEngine.Bounds (center, newSize));
		chessBoardBox.gameObject.SetParent (this.gameObject);
		// The box receives the opposite of the cell's flag.
		chessBoardBox.UseDarkTexture = !UseDarkTexture;


		InputMaster.Instance.AddPointClickEventHandler (chessBoardBox.BoxCollider, OnClick);

		foreach (ElementView child in Children)
			child.Arrange (new Vector3 (0, boxHeight, 0), new Vector3 (size.x, child.FullSize.y, size.z));
	}

	#endregion


	private void OnClick(Collider col, InputMaster.PointerClickArgs args)
	{
		RaiseEvent ();
	}
}

public class ChessColumnControlScript : ControlElementView<ChessColumnControl>
{
	#region Fields

	private bool mEnabled;
	private bool mSelected;

	#endregion

	#region Properties

	/// <summary>
	/// Searches the children again on every access and returns the first one that implements
	/// ISelected, or null.
	/// </summary>
	public ISelected SelectedChildren
	{
		get
		{
			return (from ch in Children.OfType<ISelected>() 
				select ch).FirstOrDefault ();  
		}
	}

	public IHighlighted HighlightedChildren
	{
		get
		{
			return (from ch in Children.OfType<IHighlighted>() 
				select ch).FirstOrDefault ();  
		}
	}

	public string ColumnId
	{
		get { return Element.ColumnID; }
	}

	public bool Enabled
	{
		get { return mEnabled; }
		set 
		{
			mEnabled = value;
			// The flag is stored even when no child matches, so OnAfterChildren can apply it
			// later.
			if (null != HighlightedChildren)
				HighlightedChildren.Highlighted = value;
		}
	}

	public bool Selected
	{
		get { return mSelected; }
		set 
		{
			mSelected = value;
			if (null != SelectedChildren)
				SelectedChildren.Selected = value;
		}
	}

	public Vector3 ColumnOriginPosition
	{
		get;
		set;
	}

	#endregion

	#region ControlElementView<ChessColumnControl> implementation

	protected override void OnAfterChildren ()
	{
		// Reapplies the stored flags once children exist. If either interface is missing from the
		// children, neither flag is applied here.
		if (null != SelectedChildren && null != HighlightedChildren)
		{
			SelectedChildren.Selected = Selected;
			HighlightedChildren.Highlighted = Enabled;
		}
	}

	#endregion
}

/// <summary>
/// Follows the same pattern as the column view, keyed by row identifier instead.
/// </summary>
public class ChessRowControlScript : ControlElementView<ChessRowControl>
{
	#region Fields

	private bool mEnabled;
	private bool mSelected;

	#endregion

	#region Properties

	public ISelected SelectedChildren
	{
		get
		{
			return (from ch in Children.OfType<ISelected>() 
				select ch).FirstOrDefault ();  
		}
	}

	public IHighlighted HighlightedChildren
	{
		get
		{
			return (from ch in Children.OfType<IHighlighted>() 
				select ch).FirstOrDefault ();  
		}
	}

	public string RowId
	{
		get { return Element.RowID; }
	}

	public bool Enabled
	{
		get { return mEnabled; }
		set 
		{
			mEnabled = value;
			if (null != HighlightedChildren)
				HighlightedChildren.Highlighted = value;
		}
	}

	public bool Selected
	{
		get { return mSelected; }
		set 
		{
			mSelected = value;
			if (null != SelectedChildren)
				SelectedChildren.Selected = value;
		}
	}

	public Vector3 RowOriginPosition
	{
		get;
		set;
	}

	#endregion

	#region ControlElementView<ChessRowControl> implementation

	protected override void OnAfterChildren ()
	{
		if (null != SelectedChildren && null != HighlightedChildren)
		{
			SelectedChildren.Selected = Selected;
			HighlightedChildren.Highlighted = Enabled;
		}
	}

	#endregion
}

namespace ChessBoard
{
	
	/// <summary>
	/// Duplicate identifiers are allowed; GetColumn returns the first match in insertion order, or
	/// null if there is none.
	/// </summary>
	public class ColumnsConteiner
	{
		private List<ChessColumnControlScript> mColumns;
		public ColumnsConteiner ()
		{
			mColumns = new List<ChessColumnControlScript> ();
		}

		public IEnumerable<ChessColumnControlScript> Columns
		{
			get { return mColumns; }
		}

		public int Count 
		{
			get { return mColumns.Count; }
		}

		public void AddColumn (ChessColumnControlScript columnItem)
		{
			mColumns.Add (columnItem);
		}

		public ChessColumnControlScript GetColumn (string columnId)
		{
			return mColumns.FirstOrDefault (column => column.ColumnId == columnId);
		}
	}

	public class RowsConteiner
	{
		private List<ChessRowControlScript> mRows;
		public RowsConteiner()
		{
			mRows = new List<ChessRowControlScript> ();
		}

		public IEnumerable<ChessRowControlScript> Rows
		{
			get { return mRows; }
		}

		public int Count 
		{
			get { return mRows.Count; }
		}

		public void AddRow (ChessRowControlScript rowItem)
		{
			mRows.Add (rowItem);
		}

		public ChessRowControlScript GetRow (string rowId)
		{
			return mRows.FirstOrDefault (row => row.RowId == rowId);
		}

		/// <summary>
		/// Returns the insertion-order index of the row, or -1 when no row has that identifier.
		/// </summary>
		public int IndexOf(string rowId)
		{
			return mRows.FindIndex(row => row.RowId == rowId);
		}
	}
}
