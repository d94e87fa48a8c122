/*
 * Sends the bound report element to a report server as a "PdfSender" XML message. On the
 * "exportall" command it builds a root carrying the mail details, a base64 PNG logo, a header
 * table from ReportText and one table per ReportTable. The XML is serialized as indented UTF-8 and
 * written over TCP, preceded by its length. Nothing is sent if the host resolves to no IPv4
 * address or no user email is set.
 */
using System;
using System.Linq;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Xml;
using System.Xml.Linq;
using System.IO;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.BL;
using CommonServiceLocator;
using UnityEngine;

public class TrendReportGeneratorControlScript : ControlElementView<TrendReportGeneratorControl>
{
	[SerializeField] private Texture2D mLogoTexture;

	protected override void OnSetupView(TrendReportGeneratorControl element)
	{
	}

	public override void Command(evvoLin.Platform.Entity.Command command)
	{
		switch (command.Name)
		{
			case "exportall":
				SendPDFRequest();
				break;
		}
		base.Command(command);
	}


	private void SendPDFRequest()
	{
		// The report server's host:port is a setting (ReportServer).
		var settings = (ISettings)ServiceLocator.Current.GetService(typeof(ISettings));
		// ReportServer must hold host:port. For example, "host:9000" gives the server "host" and
		// port 9000.
		string[] reportServer = settings.ReportServer.Split(':');
		string server = reportServer[0];
		int port = int.Parse(reportServer[1]);

		var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
		IPAddress address;
		// A literal IP address is used directly. Otherwise DNS is queried and the first IPv4
		// address is taken, to match the InterNetwork socket.
		if (!IPAddress.TryParse(server, out address))
		{
			var hostEntry = Dns.GetHostEntry(server);
			address = hostEntry.AddressList.FirstOrDefault(el => el.AddressFamily == AddressFamily.InterNetwork);
		}

		if (address == null)
		{
			Debug.LogError(string.Format("Cant resolve '{0}'", server));
			return;
		}

		var mailTo = settings.UserEmail;
		// An empty recipient ends the export silently, after the address check but before any
		// connection is made.
		if (string.IsNullOrEmpty(mailTo))
		{
			return;
		}
		var fileStream = GetStream(ConvertToNode(mailTo));
		byte[] messageBytes = fileStream.ToArray();
		// Builds a 4-byte big-endian length prefix. For example, a 300-byte message gives the
		// bytes 0, 0, 1, 44.
		byte[] length = new byte[4];
		length[0] = (byte)(messageBytes.Length >> 24);
		length[1] = (byte)(messageBytes.Length >> 16);
		length[2] = (byte)(messageBytes.Length >> 8);
		length[3] = (byte)(messageBytes.Length >> 0);
		socket.Connect(address, port);
		socket.Send(length, 4, SocketFlags.None);
		socket.Send(messageBytes, messageBytes.Length, SocketFlags.None);
		socket.Close();

	}

	private MemoryStream GetStream(XElement root)
	{
		var fileStream = new MemoryStream();
		var setting = new XmlWriterSettings
		{
			Indent = true,
			Encoding = System.Text.Encoding.UTF8,
		};

		// Disposing the writer at the end of the using block flushes all the XML into fileStream.
		// ToArray then copies the whole buffer, whatever the stream's position.
		using (var writer = XmlWriter.Create(fileStream, setting))
		{
			var doc = new XDocument(root);
			doc.WriteTo(writer);
		}
		return fileStream;
	}

	private XElement ConvertToNode(string mailTo)
	{
		// The root attributes carry the recipient and the element's mail subject, body, file name
		// and title. The logo texture is embedded as base64 PNG data.
		var header = new XElement("PdfSender",
			   new XAttribute("mailto", mailTo),
			   new XAttribute("mailSubject", Element.MailSubject),
			   new XAttribute("mailBody", Element.MailBody),
			   new XAttribute("filename", Element.PrintFilename),
			   new XAttribute("HappyHeader", Element.Title),
			   new XElement("Logo",
				   new XAttribute("Data", TextureToBase64(mLogoTexture)))
		   );
		header.Add(GenerateHeaderTable());	   
		header.Add(Element.ReportTable.Select(t => CreateTable(t)));

		return header;
	}

	private string TextureToBase64(Texture2D tex)
	{
		var bytes = tex.EncodeToPNG();
		return Convert.ToBase64String(bytes);

	}

	private XElement GenerateHeaderTable()
	{
		// Builds one row of height 14.5 per ReportText line and a single column of width 1. Each
		// text goes at row i, column 0, with no colors, left-aligned, vertically centred and with
		// no arrow.
		var table = new XElement("Table", new XAttribute("HeaderRowCount", "0"));
		table.Add(Element.ReportText.Select(el => new XElement("RowDefinition", new XAttribute("Height", "14.5"))));
		table.Add(new XElement("ColumnDefinition", new XAttribute("Width", "1")));
		for (int i = 0; i < Element.ReportText.Count; i++ )
		{
			table.Add(TrendTableCell.GenerateNode(i, 0, Element.ReportText[i], 1, 1, null, null, VerticalAlignment.Center, HorizontalAlignment.Left, TrendCellType.ArrowNone));
		}
		return table;
	}

	private XElement CreateTable(ReportTable table)
	{
		// The row count is the highest cell row plus one, so cells in rows 0 to 4 give 5 row
		// definitions. A table with no cells makes Max throw.
		int rows = table.ReportTableCell.Select(c => c.Row).Max() + 1;
		var node = new XElement("Table", new XAttribute("HeaderRowCount", table.HeaderRows.ToString(CultureInfo.InvariantCulture)));
		// Repeat yields one XElement instance each time. XContainer.Add clones an element that
		// already has a parent, so every row still gets its own node.
		node.Add(Enumerable.Repeat(new XElement("RowDefinition", new XAttribute("Height", "14.5")), rows));		
		for(int i = 0; i < table.ReportTableColumn.Count; i++)
		{
			node.Add(new XElement("ColumnDefinition", new XAttribute("Width", table.ReportTableColumn[i].Size.ToString(CultureInfo.InvariantCulture))));
		}
		node.Add(table.ReportTableCell.Select(c=>GenerateCell(c)));
		return node;
	}

	private XElement GenerateCell(ReportTableCell cell)
	{
		TrendCellType type;
		string text;
		SplitText(cell.Text, out text, out type);
		return TrendTableCell.GenerateNode(cell.Row, cell.Column, text, cell.RowSpan, cell.ColumnSpan, cell.TextColor.ToColor(), cell.BackColor.ToColor(), cell.VerticalAlignment.ToVerticalAligment(), cell.HorizontalAlignment.ToHorizontalAligment(), type);
	}

	private void SplitText(string inputText, out string text, out TrendCellType celltype)
	{
		// Cell-type templates are checked before arrow templates, and within each list the first
		// match wins. Only the matched template text is removed from the cell text. Both branches
		// are taken only when TrendArrow is set.
		if((Element.TrendArrow != null) && Element.TrendCellTypes.Any(a=>inputText.Contains(a.TextTemplate)))
		{
			var type = Element.TrendCellTypes.First(a => inputText.Contains(a.TextTemplate));
			text = inputText.Replace(type.TextTemplate, String.Empty);
			celltype = type.CellType;
		}
		else if ((Element.TrendArrow != null) && Element.TrendArrow.Any(a => inputText.Contains(a.TextTemplate)))
		{
			var arrow = Element.TrendArrow.First(a => inputText.Contains(a.TextTemplate));
			text = inputText.Replace(arrow.TextTemplate, String.Empty);
			celltype = ConvertDirectionToCellType(arrow.TrendDirection);
		}
		else
		{
			celltype = TrendCellType.Simple;
			text = inputText;
		}
	}

	/// <summary>
	/// Any direction other than Left or Right maps to ArrowNone.
	/// </summary>
	private static TrendCellType ConvertDirectionToCellType(TrendDirection direction)
	{
		switch (direction)
		{
			case TrendDirection.Left:
				return TrendCellType.ArrowLeft;
			case TrendDirection.Right:
				return TrendCellType.ArrowRight;
		}
		return TrendCellType.ArrowNone;
	}
}
