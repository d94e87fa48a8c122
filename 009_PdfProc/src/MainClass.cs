using System;
using System.Xml.Linq;
using System.Windows.Forms;
using System.Linq;
using PdfSharp.Drawing;
using System.IO;
using System.Reflection;

namespace PdfProc
{
	/// <summary>
	/// Main class.
	/// </summary>
	internal class MainClass
	{
		/// <summary>
		/// Reads the XML description given on the command line and creates the PDF from it.
		/// </summary>
		/// <returns>The exit code.</returns>
		/// <param name="args">Arguments.</param>
		static int Main(string[] args)
		{
			PdfSharp.Fonts.GlobalFontSettings.FontResolver = new FontResolver();
			// Exit codes: 1 no argument, 2 XML could not be loaded, 3 content missing or
			// malformed, 4 rendering or saving failed, 0 success.
			if (args.Length == 0) return 1;
			var fileName = args[0];

			XDocument xDoc;
			try {
				xDoc = XDocument.Load(fileName);
			}
			catch (Exception ex) {
				MessageBox.Show(ex.Message);
				return 2;
			}

			// Create an instance of the execute class. Populate it with the data from the document.
			PdfWorker worker = null;
			try {
				// Any missing element or attribute throws here and is reported as exit code 3, so
				// both root attributes, Logo and Screenshot are all mandatory.
				worker = new PdfWorker() {
					// Title of PDF. Shows on each page.
					Title = xDoc.Root.Attribute("HappyHeader").Value,
					// File name to save PDF under.
					FileName = xDoc.Root.Attribute("OutputFilename").Value,
					// Logo to show in header.
					Logo = FromBase64(xDoc.Root.Element("Logo").Attribute("Data").Value),
					// Screencshot to show on first page.
					Screenshot = FromBase64(xDoc.Root.Element("Screenshot").Attribute("Data").Value),
					// Tables we are documenting.
					Tables = xDoc.Root.Elements("Table").Select(el => TableDesc.Parse(el)).ToList(),
					// Additional text to display.
					Texts = xDoc.Root.Elements("SomeText").Select(el => el.Attribute("Text").Value).ToList()
				};
			}
			catch (Exception ex) {
				MessageBox.Show(ex.Message);
				return 3;
			}


			// Execute the PdfWorker to do its stuff and create the PDF.
			try {
				worker.Run();
			}
			catch (Exception ex) {
				MessageBox.Show(ex.Message);
				return 4;
			}

			return 0;
		}

		/// <summary>
		/// The stream stays open on purpose, because an image created from a stream may need that
		/// stream for its whole lifetime.
		/// </summary>
		private static XImage FromBase64(string data)
		{
			var bytes = Convert.FromBase64String(data);
			var stream = new MemoryStream(bytes);
			return XImage.FromStream(stream);
		}

		/// <summary>
		/// This method is ued by assembly binding to find referenced assemblies.
		/// PdfSharp must not be uses as managed DLL, but instead is bundled as a .bin resource.
		/// This resolver will first look in the same folder as the application for "PdfSharp.bin" and load that.
		/// Otherwise it will return NULL and assembly binding will fail, which is fine.
		/// </summary>
		/// <returns>Resolved assemlby of NULL;</returns>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
		{
			try {
				var asmName = new AssemblyName(args.Name);
				// Element 0 is the executable path, so the lookup is relative to the program
				// folder rather than the current directory.
				var mainExeFile = Environment.GetCommandLineArgs()[0];
				// Only a backslash is searched for; without one, Substring throws and the catch
				// turns that into a null result.
				var exePath = mainExeFile.Substring(0, mainExeFile.LastIndexOf("\\"));

				var dllFile = Path.Combine(exePath, asmName.Name + ".bin");
				if (File.Exists(dllFile)) {
					return Assembly.LoadFrom(dllFile);
				}
				return null;
			}
			catch {
				return null;
			}
		}

		/// <summary>
		/// Initializes the <see cref="PdfProc.MainClass"/> class.
		/// Attaches the assembly resolve handler.
		/// </summary>
		static MainClass()
		{
			// Registered in the static constructor so the handler is in place before Main first
			// needs a PdfSharp type.
			AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;
		}
	}

	public class ColorARGB
	{
		public int A { get; set; }
		public int R { get; set; }
		public int G { get; set; }
		public int B { get; set; }

		public static ColorARGB Parse(XAttribute attr)
		{
			// Needs at least three comma-separated integers; extra parts are ignored and alpha is
			// always 255. Example: "255,0,0" gives opaque red.
			var parts = attr.Value.Split(',');
			var res = new ColorARGB() {
				A = 255,
				R = int.Parse(parts[0]),
				G = int.Parse(parts[1]),
				B = int.Parse(parts[2]),
			};
			return res;
		}
	}

	public static class PdfExtensions
	{
		public static XBrush ToBrush(this ColorARGB col)
		{
			return new XSolidBrush(XColor.FromArgb(col.A, col.R, col.G, col.B));
		}

		/// <summary>
		/// Values outside the enum fall back to Near.
		/// </summary>
		public static XStringAlignment ToX(this HorizontalAlign val)
		{
			switch (val) {
				case HorizontalAlign.Left:
					return XStringAlignment.Near;
				case HorizontalAlign.Center:
					return XStringAlignment.Center;
				case HorizontalAlign.Right:
					return XStringAlignment.Far;
			}
			return XStringAlignment.Near;
		}

		/// <summary>
		/// Values outside the enum fall back to Far.
		/// </summary>
		public static XLineAlignment ToX(this VerticalAlign val)
		{
			switch (val) {
				case VerticalAlign.Top:
					return XLineAlignment.Near;
				case VerticalAlign.Center:
					return XLineAlignment.Center; 
				case VerticalAlign.Bottom:
					return XLineAlignment.Far;
			}
			return XLineAlignment.Far;
		}
	}
}
