/*
 * Shows a trend table as a header column of row buttons beside scrollable data columns, both built
 * from a TrendTableControl element. OnSetupView matches each cell to its column and row by ID,
 * rebuilds both parts, then reapplies the remembered sort and selected row. The two parts scroll
 * together: vertical scroll input from either one is passed on to both. Sort state and the last
 * sort order (a list of element row indices in display order) persist between setups. The "print"
 * command turns the element and both parts into XML and sends it over TCP, prefixed with its
 * length. Awake must run before OnSetupView, because it creates mSizes and mSortData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using evvoLin.Platform.Entity;
using UnityEngine;
using evvoLin.Platform.Mobile.BL;
using CommonServiceLocator;
using System.Net.Sockets;
using System.Xml.Linq;
using System.Net;
using System.Xml;
using System.Text;
using System.IO;
using Color = UnityEngine.Color;

public class TrendTableControlScript : ControlElementView<TrendTableControl>
{
	/// <summary>
	/// Declared as float so that expressions such as 3 / mVisibleRowsCount give about 0.273 rather
	/// than integer zero.
	/// </summary>
	public const float mVisibleRowsCount = 11;
	
	[SerializeField]
	private Texture2D mLogoTexture;
	
	public TrendTableHeaderColumn mHeaderColumn;
	public TrendTableCommonColumns mCommonColumns;
	
	public TrendTableText mHeaderColumnCaption;
	
	public GameObject mLegend;
	
	private TrendTableSizes mSizes;
	
	private SortData mSortData;
	
	/// <summary>
	/// Position i holds the element row index shown at display position i. It is null until the
	/// first ApplySortOrder after a setup.
	/// </summary>
	private List<int> mPreviousSortOrder;
	
	/// <summary>
	/// Row ID of the selected row. It is kept across setups so the selection can be reapplied after
	/// a rebuild.
	/// </summary>
	private string mOldSelected;
	
	public TrendTableText Caption { get; set; }
	
	/// <summary>
	/// One geometry instance is handed to both column components in Awake, so they all read the
	/// same values.
	/// </summary>
	public class TrendTableSizes
	{
		public float AngleDelta;
		public float AngleStep;
		
		public float AreaWidth;
		public float AreaHeigh;
		
		public float AreaRowHeight;
		public float AreaColumnWidth;
		public float AreaColumnBaseWidth;
		
		public float HeaderRowHeight;
	}
	
	
	public class SortData 
	{
		public string mKey;
		public SortModeEnum mSortMode;
	}
	
	/// <summary>
	/// Sort only switches between MaxToMin and MinToMax. None is only the default of a new
	/// SortData, which is what the first setup applies.
	/// </summary>
	public enum SortModeEnum
	{
		None,
		MaxToMin,
		MinToMax
	}
	
	private void Awake()
	{
		BoxCollider col = mCommonColumns.mMainCollider;
		
		mSizes = new TrendTableSizes();
	   
		// AngleDelta is 26, so each of the 11 visible rows gets an AngleStep of about 2.364.
		mSizes.AngleDelta = 260 / 10f;
		mSizes.AngleStep = mSizes.AngleDelta / mVisibleRowsCount;
		
		mSizes.AreaWidth = col.size.x;
		// The header height is the distance from the local origin to the collider's top edge, and
		// the data area takes the rest. With size.y 10 and center.y 1, the header is 6, the area
		// is 4 and each row is about 0.364.
		mSizes.HeaderRowHeight = col.size.y * 0.5f + col.center.y;
		mSizes.AreaHeigh = col.size.y - mSizes.HeaderRowHeight;
		// Dividing by 7.5 makes seven and a half base-width columns span the visible area.
		mSizes.AreaColumnWidth = mSizes.AreaWidth / 7.5f;
		
		mSizes.AreaRowHeight = mSizes.AreaHeigh /mVisibleRowsCount;
		
		mSizes.AreaColumnBaseWidth = mSizes.AreaWidth / 7.5f;
		
		// Both components get OnVerticalScroll, so a vertical drag on either one moves both.
		mHeaderColumn.Initialize(OnVerticalScroll, mSizes);
		mCommonColumns.Initialize(OnHorizontalScroll, OnVerticalScroll, mSizes);

		mSortData = new SortData();
	}
	
	private void OnDestroy()
	{
		mHeaderColumn.Deinitialize();
		mCommonColumns.Deinitialize();
	}
	protected override void OnSetupView(TrendTableControl element)
	{
		var parent = Parent as TrendPlacerControlScript;
		if(parent != null)
		{	
			parent.TuneMe(this);
		}

		// The row list may differ now, so GetSortedIndex uses the raw element order until
		// ApplySortOrder runs further down.
		mPreviousSortOrder = null;

		mCommonColumns.ApplySelectedOn(Element.TrendColumn);
		
		Caption.Caption = element.Title;
		mHeaderColumnCaption.Caption = element.RowTitle;
		

		// Maps each row ID to its element index. If an ID appears twice, the later index wins.
		Dictionary<string, int> rowsRelation = new Dictionary<string, int>();
		Dictionary<string, TrendTableCommonColumns.ColumnCreationInformation> columnsRelation = new Dictionary<string, TrendTableCommonColumns.ColumnCreationInformation>();
		
		
		int i = 0;
		foreach (var row in element.TrendRow)
		{
			rowsRelation[row.RowID] = i++;
		}
		
		i = 0;
		// The captured counter makes column 0 light, then alternates. The second caption line
		// starts with a newline so it renders under the first.
		var columnsInformation = element.TrendColumn.Select(c => 
			new TrendTableCommonColumns.ColumnCreationInformation 
				{
					Key = c.ColumnID, 
					CaptionLine1 = new TrendTableCommonColumns.ColoredText() { Text = c.FirstLineTitle, Color = c.FirstLineColorARGB.ToColor() }, 
					CaptionLine2 = new TrendTableCommonColumns.ColoredText() { Text = "\n" + c.SecondLineTitle, Color = c.SecondLineColorARGB.ToColor() },
					ClickSelectEvent = new TrendTableRaisableEvent(c.TrendColumnSelectClick.Event, this),
					ClickSortEvent = new TrendTableRaisableEvent(c.TrendColumnSortClick.Event, this),
					IsLight = (i++ % 2 == 0),
					Selected = c.IsSelected,
					Cells = new TrendCell[element.TrendRow.Count],
					BackgrounColour = c.PrintColorARGB.ToColor()
			}).ToList();
		foreach (TrendTableCommonColumns.ColumnCreationInformation column in columnsInformation) 
		{
			columnsRelation[column.Key] = column;
		}
		// Cells whose row or column ID is unknown are dropped. Slots with no matching cell stay
		// null, and a duplicate cell overwrites the earlier one.
		foreach (var trendTableCell in element.TrendCell)
		{
			if (rowsRelation.ContainsKey(trendTableCell.RowID) && columnsRelation.ContainsKey(trendTableCell.ColumnID))
			{
				columnsRelation[trendTableCell.ColumnID].Cells[rowsRelation[trendTableCell.RowID]] = trendTableCell;
			}
		}
		// Restores the base column width ratio before the columns are rebuilt.
		mSizes.AreaColumnWidth = mSizes.AreaWidth / 7.5f;
		
		mHeaderColumn.Recreate(new TrendTableRaisableEvent(element.RowTitleSortClick.Event, this), element.TrendRow.Select(r => 
			new TrendTableHeaderColumn.HeaderColumnButtonCreationInfo() 
				{
					RowKey = r.RowID,
					Text = r.Title, 
					IsHighlited = r.IsHighlighted, 
					ClickEvent = new TrendTableRaisableEvent(r.Event, this),
					Background = r.PrintColorARGB.ToColor()
				}));
		mCommonColumns.Recreate(  columnsInformation, element.TrendRow.Count);

		// The sort is reapplied before the row is selected. ApplySortOrder may scroll toward
		// mOldSelected, which still holds the previous selection.
		ApplySortOrder(mSortData);
		SelectRow(mOldSelected);

		// The legend is rebuilt on every setup and shows at most the first legend cell.
		DestroyLegend();
		if (element.LegendsVisible && element.TrendLegendCell.Any())
		{
			CreateLegend(element.TrendLegendCell.First()); 
		}
	}

	private void DestroyLegend()
	{
		for (int i = mLegend.transform.childCount - 1; i >= 0; i--)
		{
			Destroy (mLegend.transform.GetChild(i).gameObject);
		}
	}

	private void CreateLegend(TrendCell data)
	{
		// The skin height is scaled to 0.30 units and the window is 10 units wide. For example, a
		// height of 30 gives a scale of 0.01 and a width of 1000.
		int size = Skinner.GetSkin("ZALNELIX_triangle_red_for_column").Size.Height;
		
		float scale = 0.30f / size;
		int width = (int)(10 / scale);
		mLegend.transform.localScale = new UnityEngine.Vector3(scale, scale, scale);
		NineRect window = NineUI.CreateRect(new IntSize(width, size), "ZALNELIX_triangle_red_for_column", mLegend);

		window.TextVerticalAlignment = VerticalAlignment.Center;
		window.TextSize = 12;
		// A null cell gives an empty legend with no background.
		if (data == null)
		{
			window.Text = string.Empty;
			window.IsBackgroundVisible = false;
			return;
		}
		// Cell types not listed here keep the skin set at creation, but still get white text and
		// the description.
		switch (data.CellType)
		{
			case TrendCellType.Green:
				window.Skin = Skinner.GetSkin("ZALNELIX_tick_green_for_table");
				window.IsBackgroundVisible = true;
				break;
			case TrendCellType.Red:
				window.Skin = Skinner.GetSkin("ZALNELIX_tick_red_for_table");
				window.IsBackgroundVisible = true;
				break;
			case TrendCellType.GreenExclamation:
				window.Skin = Skinner.GetSkin("ZALNELIX_triangle_green_for_column");
				window.IsBackgroundVisible = true;
				break;
			case TrendCellType.RedExclamation:
				window.Skin = Skinner.GetSkin("ZALNELIX_triangle_red_for_column");
				window.IsBackgroundVisible = true;
				break;
			case TrendCellType.Simple:
				window.Skin = Skinner.GetSkin("ZALNELIX_triangle_red_for_column");
				window.IsBackgroundVisible = false;
				break;
			case TrendCellType.Text:
				window.Skin = Skinner.DefaultSkin;
				window.TextHorizontalAlignment = HorizontalAlignment.Center;
				window.IsBackgroundVisible = false;
				break;
		}
		window.TextColor = Color.white;
		window.Text = data.Description;
	}
	
	/// <summary>
	/// partOfHeight is a normalized position. The header rotates and the data columns translate to
	/// that same position.
	/// </summary>
	private void OnVerticalScroll(float partOfHeight)
	{
		mHeaderColumn.RotateViaNormalize(partOfHeight);
		mCommonColumns.MoveVerticalViaNormalize(partOfHeight);
	}
	
	private void OnHorizontalScroll(float partOfWidth)
	{
		mCommonColumns.MoveHorizontalViaNormalize(partOfWidth);
	}
	
	
	/// <summary>
	/// A new key starts at MaxToMin, and clicking the same key again flips the direction. For
	/// example, A gives MaxToMin, A again gives MinToMax, and then B gives MaxToMin.
	/// </summary>
	private void Sort(string key)
	{
		if (mSortData.mKey != key)
		{
			mSortData.mKey = key;
			mSortData.mSortMode = SortModeEnum.MaxToMin;
		}
		else 
		{
			if (mSortData.mSortMode == SortModeEnum.MaxToMin)
				mSortData.mSortMode = SortModeEnum.MinToMax;
			else
				mSortData.mSortMode = SortModeEnum.MaxToMin;
		}
		
		ApplySortOrder(mSortData);

	}
	
	private void ApplySortOrder(SortData sortData, bool focusOnSelected = true)
	{
		ApplySortOrder(mCommonColumns.GetSortOrder(sortData), focusOnSelected);
	}
	
	/// <summary>
	/// The same order goes to both parts so that header buttons and data rows stay aligned.
	/// </summary>
	private void ApplySortOrder(List<int> sortOrder, bool focusOnSelected = true)
	{
		mPreviousSortOrder = sortOrder;

		mCommonColumns.ApplySortOrder(mPreviousSortOrder);
		mHeaderColumn.ApplySortOrder(mPreviousSortOrder);
		
		if (focusOnSelected && !IsSelectedRowVisible())
			FocusOnRow(mOldSelected, 3 / mVisibleRowsCount);
	}
	
	/// <summary>
	/// A row's angle is its display index divided by 11. The view shows angles from (angle minus
	/// 10/11) up to angle. Row 14 has angle 1.273; with the view at 0 that row is out of range, so
	/// the view moves to 1.273 - 0.273 = 1.0. An unknown key does nothing.
	/// </summary>
	private void FocusOnRow(string rowKey, float additionalOffsetFromTop)
	{
		var rowIndex = GetSortedIndex(rowKey);

		if(rowIndex < 0)
			return;

		float angle = rowIndex * 1 / mVisibleRowsCount;

		var viewAngle = mHeaderColumn.GetAngleViaNormalize();
		
		if (viewAngle > angle || viewAngle < angle - (10 / mVisibleRowsCount) /*10 rows area*/)
		{
			angle = angle - additionalOffsetFromTop; // 3 row offset from top
			
			mHeaderColumn.SetAngleViaNormalize(angle);
			mCommonColumns.SetVerticalOffsetViaNormalize(angle);
		}
	}
	
	/// <summary>
	/// Returns the display position of a row ID, or -1 if the ID is not found. When a sort order
	/// exists, it walks that order and looks up each element row it points to.
	/// </summary>
	private int GetSortedIndex(string rowKey)
	{
		if (mPreviousSortOrder != null)
		{
			for(int i = 0; i < mPreviousSortOrder.Count; ++i)
			{
				if(Element.TrendRow[mPreviousSortOrder[i]].RowID == rowKey)
					return i;
			}
		}
		else {
			for(int i = 0; i < Element.TrendRow.Count; ++i)
			{
				if(Element.TrendRow[i].RowID == rowKey)
					return i;
			}
		}

		return -1;
	}
	
	/// <summary>
	/// After toggling, the parent placer is told whether compare mode can now be used.
	/// </summary>
	private void ToggleSelectColumn(string columnId)
	{
		mCommonColumns.ToggleSelect(columnId);
		
		var parent = Parent as TrendPlacerControlScript;
		if(parent != null)
		{	
			parent.CanCompare = mCommonColumns.CanUseSelectMode;
		}
	}

	/// <summary>
	/// The ID is stored even when no row matches, so it can be reapplied after the next setup.
	/// </summary>
	private void SelectRow(string rowId)
	{
		mOldSelected = rowId;
		mCommonColumns.SelectRow(mOldSelected);
		mHeaderColumn.SelectButton(mOldSelected);
	}

	/// <summary>
	/// Uses the same ten-row window test as FocusOnRow. A missing row counts as not visible.
	/// </summary>
	private Boolean IsSelectedRowVisible()
	{
		var sortedIndex = GetSortedIndex(mOldSelected);
		if(sortedIndex < 0)
			return false;

		float selectedIndexAngle = sortedIndex * 1 / mVisibleRowsCount;
		var viewAngle = mHeaderColumn.GetAngleViaNormalize();
		
		return viewAngle <= selectedIndexAngle && viewAngle >= selectedIndexAngle - (10 / mVisibleRowsCount);
	}
	
	/// <summary>
	/// Every command, recognized or not, is also forwarded to the base class after local handling.
	/// </summary>
	public override void Command(Command command)
	{
		switch (command.Name) 
		{
			case "sort":
				Sort(command.GetParamValue(Element.SortColumnParamName));
				break;
			case "compare":
				mCommonColumns.IsSelectedMode = !mCommonColumns.IsSelectedMode;
				break;
			case "select":
				ToggleSelectColumn(command.GetParamValue(Element.SelectColumnParamName));
				break;
			case "resetselected":
				mCommonColumns.DeselectAll();
				break;
			case "resetcompare":
				mCommonColumns.IsSelectedMode = false;
				mCommonColumns.DeselectAll();
				break;
			case "print":
				SendPDFRequest();
				break;
			case "selectrow":
				SelectRow(command.GetParamValue(Element.SelectRowParamName));
				break;
			case "resetverticalposition":
				mHeaderColumn.SetAngleViaNormalize(0);
				mCommonColumns.SetVerticalOffsetViaNormalize(0);
				mCommonColumns.SetHorizontalOffsetViaNormalize(0);
				break;
			case "focusonrow":
				FocusOnRow(command.GetParamValue(Element.SelectRowParamName), 3 / mVisibleRowsCount);
				break;
			default:
				break;
		}

		base.Command(command);
	}
	/// <summary>
	/// The setting must be "host:port"; int.Parse throws if the port part is missing or not a
	/// number. Only IPv4 addresses are used. The message is a 4-byte big-endian length followed by
	/// the XML bytes, so 300 bytes of XML are prefixed with 00 00 01 2C.
	/// </summary>
	private void SendPDFRequest()
	{
		// The report server's host:port is a setting (ReportServer).
		ISettings settings = (ISettings)ServiceLocator.Current.GetService(typeof(ISettings));
		string[] reportServer = settings.ReportServer.Split(':');
		string ipOrDns = reportServer[0];
		int port = int.Parse(reportServer[1]);
		
		var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
		IPAddress ip;
		if (!IPAddress.TryParse(ipOrDns, out ip))
		{
			// Either host is name, or invalid ip address.
			IPHostEntry host = Dns.GetHostEntry(ipOrDns);
			// Takes the first IPv4 address the DNS lookup returns. If there is none, ip stays null
			// and the error below is logged.
			ip = host.AddressList.FirstOrDefault(el => el.AddressFamily == AddressFamily.InterNetwork);
			
		}
		
		if (ip == null)
		{
			Debug.LogError(string.Format("Cant resolve '{0}'", ipOrDns));
			return;
		}

		string mail = settings.UserEmail;
		// Without a user email, nothing is serialized or sent.
		if (string.IsNullOrEmpty(mail))
		{
			return;
		}
		
		MemoryStream stream = GetStream(ConvertToNode(Element, mail));
		
		byte[] messageBytes = stream.ToArray();
		
		var hdr = new byte[4];
		
		hdr[0] = (byte)((messageBytes.Length >> 24) & 0xFF);
		hdr[1] = (byte)((messageBytes.Length >> 16) & 0xFF);
		hdr[2] = (byte)((messageBytes.Length >> 8) & 0xFF);
		hdr[3] = (byte)((messageBytes.Length ) & 0xFF);
		
		socket.Connect(ip, port);
		socket.Send(hdr, 4, SocketFlags.None);
		socket.Send(messageBytes, messageBytes.Length, SocketFlags.None);
		socket.Close();

	}

	/// <summary>
	/// The writer is disposed before returning, which flushes the UTF-8, indented XML into the
	/// stream. ToArray returns all the bytes regardless of the stream position.
	/// </summary>
	private MemoryStream GetStream(XElement root)
	{
		MemoryStream memoryStream = new MemoryStream();
		
		XmlWriterSettings settings = new XmlWriterSettings();
		settings.Indent = true;
		settings.Encoding = Encoding.UTF8;
		
		using (XmlWriter writer = XmlWriter.Create(memoryStream, settings))
		{
			var doc = new XDocument(root);
			doc.WriteTo(writer);
		}
		return memoryStream;
	}
	
	/// <summary>
	/// Builds the PdfSender root from the element's mail and file attributes and the logo as base64
	/// PNG. Child tables are added in this order: info header, main table, legend. In the main
	/// table, the header row has height 29, and cell (0,0) holds the row title.
	/// </summary>
	private XElement ConvertToNode(TrendTableControl table, string mail)
	{
		var main = new XElement("PdfSender",
		                        new XAttribute("mailto", mail),
		                        new XAttribute("mailSubject", Element.MailSubject),
		                        new XAttribute("mailBody", Element.MailBody),
		                        new XAttribute("filename", Element.PrintFilename),
		                        new XAttribute("HappyHeader", Element.PrintTableHeader),
		                        new XElement("Logo", new XAttribute("Data", TextureToBase64(mLogoTexture))));

		main.Add(GenerateHeaderTable());
		XElement mainTable = new XElement("Table", new XAttribute("HeaderRowCount", 1));

		mainTable.Add(new XElement("RowDefinition", new XAttribute("Height", "29")));
		mainTable.Add(mHeaderColumn.GetDefinitionNodes());
		mainTable.Add(new XElement("ColumnDefinition", new XAttribute("Width", "2")));
		mainTable.Add(mCommonColumns.GetDefinitionsNodes());
		mainTable.Add(TrendTableCell.GenerateNode(0, 0, table.RowTitle, 1, 1, null, table.RowTitlePrintColorARGB.ToColor(), VerticalAlignment.Center, HorizontalAlignment.Center, TrendCellType.Simple));
		mainTable.Add(mHeaderColumn.GetCellsNodes());
		mainTable.Add(mCommonColumns.GetCellsNodes());

		main.Add(mainTable);

		main.Add(GenerateLegendTable());
		
		return main;
	}
	
	/// <summary>
	/// EncodeToPNG needs the texture to be readable in Unity.
	/// </summary>
	private string TextureToBase64(Texture2D tex)
	{
		string data = Convert.ToBase64String(tex.EncodeToPNG());
		return data;
	}

	/// <summary>
	/// Row 0 is left empty, and legend item i goes in row i + 1: its value in column 1 and its
	/// description in column 2. For example, two legend cells give three rows.
	/// </summary>
	private XElement GenerateLegendTable()
	{
		var table = new XElement("Table", new XAttribute("HeaderRowCount", 0));
		
		table.Add(new XElement("RowDefinition", new XAttribute("Height", "14.5")));
		table.Add(Element.TrendLegendCell.Select(el => new XElement("RowDefinition", new XAttribute("Height", "14.5"))));
		
		
		table.Add(new XElement("ColumnDefinition", new XAttribute("Width", "1")));
		
		table.Add(new XElement("ColumnDefinition", new XAttribute("Width", "1")));
		table.Add(new XElement("ColumnDefinition", new XAttribute("Width", "13")));

		for (int i = 0; i < Element.TrendLegendCell.Count; i++)
		{
			var el = Element.TrendLegendCell[i];
			table.Add(TrendTableCell.GenerateNode(i + 1, 1, el.Value, 1, 1, 
			                                      el.PrintTextColorARGB.ToColor(),
			                                      el.PrintColorARGB.ToColor(),
			                                      VerticalAlignment.Center, HorizontalAlignment.Center, el.CellType));
			table.Add(TrendTableCell.GenerateNode(i + 1, 2, el.Description, 1, 1, null, null, VerticalAlignment.Center, HorizontalAlignment.Left, TrendCellType.Simple));
		}
		
		return table;
	}
	
	/// <summary>
	/// One row of height 14.5 per TrendInfo entry, all in a single column, with left-aligned text.
	/// </summary>
	private XElement GenerateHeaderTable()
	{
		var table = new XElement("Table", new XAttribute("HeaderRowCount", 0));
		
		table.Add(Element.TrendInfo.Select(el => new XElement("RowDefinition", new XAttribute("Height", "14.5"))));
		table.Add(new XElement("ColumnDefinition", new XAttribute("Width", "1")));

		for (int i = 0; i < Element.TrendInfo.Count; i++)
		{
			table.Add(TrendTableCell.GenerateNode(i, 0, Element.TrendInfo[i].Text, 1, 1, null, null, VerticalAlignment.Center, HorizontalAlignment.Left, TrendCellType.Simple));
		}
		
		return table;
	}
}
