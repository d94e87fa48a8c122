/*
 * Runs PdfProc.exe end to end under mono against a per-test copy of description.xml, then reads
 * the produced PDF back with pdftotext and pdfimages. Each test instance gets its own GUID-named
 * temp folder, created in the constructor and deleted in Dispose, and every output path points
 * into it. RunPdfProc polls the process and presses Return on any visible window titled OK,
 * recording that a dialog appeared. The success test expects exit code 0 with no dialog; the error
 * theory expects codes 1 to 4, with a dialog in every case but the missing argument.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

// Runs PdfProc.exe with mono as the program is run (the test command is `xvfb-run -a dotnet test`, so
// DISPLAY is set); its MessageBox is dismissed with xdotool.
public class PdfProcTests : IDisposable
{
	/// <summary>
	/// CodeBase is a URI, so Uri.LocalPath turns it into a file path; PdfProc.exe and the sample
	/// description.xml are looked up in this folder.
	/// </summary>
	static readonly string Dir = Path.GetDirectoryName(new Uri(typeof(PdfProcTests).Assembly.CodeBase).LocalPath);
	readonly string mTmp = Path.Combine(Path.GetTempPath(), "PdfProcTests-" + Guid.NewGuid().ToString("N"));

	public PdfProcTests() { Directory.CreateDirectory(mTmp); }
	public void Dispose() { Directory.Delete(mTmp, true); }

	/// <summary>
	/// All of stdout is read before waiting, so a tool that fills the pipe cannot stall on it; a
	/// tool still running after 20 seconds is killed and the test fails with a timeout.
	/// </summary>
	static (int rc, string output) Tool(string file, string args)
	{
		var p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true });
		var output = p.StandardOutput.ReadToEnd();
		if (!p.WaitForExit(20000)) { p.Kill(); throw new TimeoutException(file + " " + args); }
		return (p.ExitCode, output);
	}

	// Runs PdfProc; while it runs, a visible "OK" button (the MessageBox) is answered with Return.
	static (int rc, bool dialog) RunPdfProc(string args)
	{
		var p = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Dir, "PdfProc.exe") + "\" " + args) { UseShellExecute = false });
		var dialog = false;
		var deadline = DateTime.UtcNow.AddSeconds(60);
		// Each half-second poll asks xdotool for a visible window named exactly OK; exit code 0
		// means one was found, and Return closes it so PdfProc can go on and exit.
		while (!p.WaitForExit(500)) {
			if (DateTime.UtcNow > deadline) { p.Kill(); throw new TimeoutException("PdfProc did not exit"); }
			if (Tool("xdotool", "search --onlyvisible --name ^OK$").rc == 0) {
				dialog = true;
				Tool("xdotool", "key Return");
			}
		}
		return (p.ExitCode, dialog);
	}

	/// <summary>
	/// Loads the sample, redirects OutputFilename into the temp folder, lets the caller edit the
	/// root, saves the copy there and returns its path quoted so it stays one command-line
	/// argument.
	/// </summary>
	string Description(Action<XElement> change)
	{
		var doc = XDocument.Load(Path.Combine(Dir, "description.xml"));
		doc.Root.SetAttributeValue("OutputFilename", Path.Combine(mTmp, "out.pdf"));
		change(doc.Root);
		var file = Path.Combine(mTmp, "description.xml");
		doc.Save(file);
		return "\"" + file + "\"";
	}

	[Fact]
	public void ExampleDescriptionGivesTwoPageReport()
	{
		var run = RunPdfProc(Description(root => { }));
		Assert.Equal((0, false), run);

		var pdf = Path.Combine(mTmp, "out.pdf");
		// The trailing dash makes pdftotext write to stdout, and -layout keeps a row's cells on
		// one line, which the page-2 checks rely on.
		var pages = Tool("pdftotext", "-layout \"" + pdf + "\" -").output.Split('\f');
		Assert.Equal(3, pages.Length); // two pages, each ended by a form feed
		foreach (var text in new[] { "PdfProc example report", "Weekly production overview", "shows the dashboard",
			"repeats its header row", "Area", "Running", "both running", "2,230", "Shift start" })
			Assert.Contains(text, pages[0]);
		Assert.DoesNotContain("Shift end", pages[0]);
		// Page 2: header band, the table's header row again, the rest of the rows, page number 2.
		var page2 = pages[1].Split('\n').Select(l => l.Trim()).Where(l => l != "").ToList();
		Assert.Equal(new[] { "PdfProc example report", "No. Event", "8 Line B restarted" }, page2.Take(3));
		Assert.Equal(new[] { "12 Shift end", "2" }, page2.Skip(page2.Count - 2));
		// The last non-blank line of page 1 is its page number.
		Assert.Equal("1", pages[0].Split('\n').Select(l => l.Trim()).Last(l => l != ""));
		// The logo on both pages, the screenshot on page 1.
		var images = Tool("pdfimages", "-list \"" + pdf + "\"").output.Split('\n').Skip(2)
			.Where(l => l.Trim() != "").Select(l => l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
			.Select(c => c[0] + ":" + c[3] + "x" + c[4]).ToList();
		// Sorting makes the check independent of the order pdfimages lists the images in.
		Assert.Equal(new[] { "1:146x40", "1:160x120", "2:146x40" }, images.OrderBy(i => i));
	}

	[Theory]
	[InlineData("no argument", 1)]
	[InlineData("malformed XML", 2)]
	[InlineData("no Screenshot", 3)]
	[InlineData("output folder missing", 4)]
	public void ErrorsGiveExitCodeAndDialog(string error, int expected)
	{
		string args;
		switch (error) {
			case "no argument": args = ""; break;
			case "malformed XML":
				args = Path.Combine(mTmp, "bad.xml");
				// The attribute value is never closed, so the file cannot be parsed as XML.
				File.WriteAllText(args, "<PdfOuter HappyHeader=\"x");
				break;
			case "no Screenshot": args = Description(root => root.Element("Screenshot").Remove()); break;
			default: args = Description(root => root.SetAttributeValue("OutputFilename", Path.Combine(mTmp, "missing", "out.pdf"))); break;
		}
		// Expected codes follow the cases' order, and only code 1, the missing argument, expects
		// no dialog.
		Assert.Equal((expected, expected != 1), RunPdfProc(args));
		// No failing run may leave an output file at the usual place.
		Assert.False(File.Exists(Path.Combine(mTmp, "out.pdf")));
	}
}
