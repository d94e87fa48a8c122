using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using CommonServiceLocator;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.BL;
using evvoLin.Platform.Mobile.Client;
using UnityEngine;
using UnityEngine.Internal;
using UnityHost;
using Xunit;
using Transform = UnityEngine.Transform;
using Color = UnityEngine.Color;
using TextAnchor = UnityEngine.TextAnchor;

namespace Front.Tests
{
    /// <summary>
    /// The table views (info cards, flat rating, rating table blocks, report export) run from their layouts in
    /// 010's StreamingAssets/Tests through the host and SceneScript (the screen is 1600 x 900 x 10).
    /// </summary>
    [Collection("Front")]
    public class TablesTests
    {
        static T View<T>(ScenePlayer scene, string id) where T : ElementView
        {
            // Inactive children are searched too. Single throws unless exactly one view of type T
            // has the ID, so a duplicated or missing ID fails the test here.
            return scene.Root.GetComponentsInChildren<T>(true).Single(v => ((Control)v.Element).ID == id);
        }

        /// <summary>The NineUI rect under the view that shows this text.</summary>
        static NineRect Text(Component view, string text)
        {
            // Single again: each text a test asks for must be shown by exactly one rect under the
            // view, inactive rects included.
            return view.GetComponentsInChildren<NineRect>(true).Single(r => r.Text == text);
        }

        static NineRect Skinned(Component view, string skin)
        {
            // Matches a rect whose Skin equals what Skinner.GetSkin returns for the name, and
            // exactly one rect may match.
            return view.GetComponentsInChildren<NineRect>(true).Single(r => r.Skin == Skinner.GetSkin(skin));
        }

        /// <summary>
        /// An inclusive range of plus or minus 0.01 around the expected value.
        /// </summary>
        static void Near(float expected, float actual) { Assert.InRange(actual, expected - 0.01f, expected + 0.01f); }

        /// <summary>
        /// Passes when the two points are less than 0.01 apart; the message prints both vectors.
        /// </summary>
        static void Near(Vector3 expected, Vector3 actual) { Assert.True((expected - actual).magnitude < 0.01f, expected + " != " + actual); }

        /// <summary>Where the rects showing these texts stand (NineUI positions: Y down), in order.</summary>
        static void At(Component view, params object[] textThenXY)
        {
            // The arguments come in threes (text, x, y), and z is always expected at -0.2. The
            // coordinates are cast to int, so they must be written as integers; a float would
            // throw. For example, "318", 300, 40 expects the rect showing "318" at (300, 40,
            // -0.2).
            for (int i = 0; i < textThenXY.Length; i += 3)
                Near(new Vector3((int)textThenXY[i + 1], (int)textThenXY[i + 2], -0.2f), Text(view, (string)textThenXY[i]).Position);
        }

        /// <summary>A press and a release on the middle of the rect's collider.</summary>
        static void Click(ScenePlayer scene, NineRect rect)
        {
            scene.Frame();                                        // new rects build their mesh and collider on Start
            // The collider's world centre goes through the scene camera to screen pixels, so the
            // driver points exactly at the rect.
            InputDriver.SetMousePosition(scene.Camera.WorldToScreenPoint(rect.GetComponent<Collider>().bounds.center));
            scene.Frame();                                        // the pointer comes over it, no button held
            // Press and release land in separate frames.
            InputDriver.SetMouseButton(0, true);
            scene.Frame();
            InputDriver.SetMouseButton(0, false);
            scene.Frame();
            // Two frames after the release let the click's handler and the layout change it causes
            // finish before the caller asserts.
            scene.Frame();
        }

        static List<string> Raised(ScenePlayer scene)
        {
            var names = new List<string>();
            // Only events raised after this call are recorded, in order. The handler stays
            // subscribed for the scene's life.
            scene.Scene.Event += (sender, e) => names.Add(e.Name);
            return names;
        }

        static Command Command(string name, string key = null, string value = null)
        {
            var command = new Command { Name = name };
            // Without a key, no Params list is set here.
            if (key != null) command.Params = new List<Param> { new Param { Key = key, Value = value } };
            return command;
        }

        static string Layout(string name)
        {
            // Layouts are read from the Tests folder under the data's StreamingAssets.
            return File.ReadAllText(Path.Combine(Front.Data, "StreamingAssets", "Tests", name + ".xml"));
        }

        /// <summary>Runs a copy of 010's layout with one piece of its text replaced.</summary>
        static ScenePlayer RunChanged(string name, string from, string to)
        {
            string xml = Layout(name);
            // Asserting that the text is present makes a changed layout fail here, rather than
            // running unchanged. Replace changes every occurrence.
            Assert.Contains(from, xml);
            return Front.Run(name, xml.Replace(from, to));
        }

        /// <summary>A scroll table cell's text stands by its anchor in the unit box (Y up), the padding 0.05 in from its edges.</summary>
        [Theory]
        [InlineData(TextAnchor.UpperLeft, -0.45f, 0.45f)]
        [InlineData(TextAnchor.LowerRight, 0.45f, -0.45f)]
        [InlineData(TextAnchor.MiddleCenter, 0f, 0f)]
        public void ScrollTableCell_PlacesItsTextByItsAnchor(TextAnchor anchor, float x, float y)
        {
            // The layout is run only for a started host; the cell is built by hand, outside any
            // view.
            var scene = Front.Run("InfoCount");
            var cell = new GameObject("cell").AddComponent<ScrollTable.TextBox>();
            // The unit cube is the box the anchor is measured in. Half its size less the 0.05
            // padding gives the 0.45 offsets.
            cell.RefBox = GameObject.CreatePrimitive(PrimitiveType.Cube);
            cell.FrontSkin = "ZALNELIX_circle_fill";
            cell.FontSize = 4;
            cell.Text = "Cell";
            cell.textAnchor = anchor;
            // Rebuild places the text mesh, and its local position is what the theory checks.
            cell.Rebuild();
            Near(new Vector3(x, y, -0.52f), cell.TextMesh.transform.localPosition);
        }

        [Fact]
        public void InfoCount_ShowsTheCountsAndTheHexIconOfItsColour_AndBlanksAMissingCount()
        {
            var scene = Front.Run("InfoCount");
            var view = View<InfoCountControlScript>(scene, "count");
            Assert.Contains("\"Поликлиника\\n№ 5\"", scene.Hierarchy());
            // The last entry expects an empty text at (300, 70): the count the layout leaves out
            // is shown blank, not as zero.
            At(view, "1 204", 260, 20, "Записано на приём", 100, 40, "318", 300, 40, "Свободные талоны", 100, 70, "", 300, 70);
            // Rect 1, the first after the background, carries the colour's icon skin.
            Assert.Same(Skinner.GetSkin("ZALNELIX_LpuDocTable_Green"), view.GetComponentsInChildren<NineRect>(true)[1].Skin);
        }

        [Fact]
        public void InfoPerson_ListsItsGroupsCollapsed_AndTheArrowExpandsAndCollapsesThem()
        {
            var scene = Front.Run("InfoPerson");
            var view = View<InfoPersonControlScript>(scene, "person");
            Assert.Contains("\"Участок 12 -\"", scene.Hierarchy());     // the Text group's name formats its first value
            Assert.Contains("\"Свободные\\nталоны\"", scene.Hierarchy());
            Assert.Equal("", Text(view, "").Text);                       // a Days group without values: no count
            Assert.Same(Skinner.GetSkin("ZALNELIX_DocTable_Red"), view.GetComponentsInChildren<NineRect>(true)[1].Skin);
            // Rect 0 is the background; its height follows the number of rows shown.
            NineRect background = view.GetComponentsInChildren<NineRect>(true)[0];
            // Doctors (Normal) then cabinets (Time); collapsed, only the group rows stand, one under another.
            At(view, "Терапевты", 110, 117, "Хирурги", 110, 142, "Кабинеты", 110, 167, "2", 220, 117);
            Assert.False(Text(view, "Иванова А. П.").gameObject.activeSelf);
            // A collapsed view is 185 high.
            Assert.Equal(185, background.Size.Height);

            // Clicking the down arrow expands every group. Members are indented to x 40, and each
            // following group moves down 25 per inserted row.
            Click(scene, Skinned(view, "ZALNELIX_Inquisition_Info_CollapseDown"));
            At(view, "Терапевты", 110, 117, "Иванова А. П.", 40, 142, "Петров С. Н.", 40, 167, "Хирурги", 110, 192,
                "Сидоров В. В.", 40, 217, "Кабинеты", 110, 242, "Кабинет 214", 40, 267);
            Assert.True(Text(view, "Кабинет 214").gameObject.activeSelf);
            // Seven rows shown give 135 + 7 * 25 = 310.
            Assert.Equal(135 + 7 * 25, background.Size.Height);
            // Once expanded, the arrow wears the up skin. It stands 24 above the background's
            // bottom edge: 310 - 24 = 286.
            NineRect arrow = Skinned(view, "ZALNELIX_Inquisition_Info_CollapseUp");
            Near(new Vector3(10, 310 - 24, -0.1f), arrow.Position);

            Click(scene, arrow);
            // Collapsing brings back the height of 185 and hides the members again.
            Assert.Equal(185, background.Size.Height);
            Assert.False(Text(view, "Кабинет 214").gameObject.activeSelf);
        }

        [Theory]
        [InlineData("60%", 0.6f, true)]     // 135 + (4 rows + 1) * 25 + 2 arrow heights = 292, under 60% of 720
        [InlineData("25%", 0.25f, false)]   // cut to 25% of 720: the row at 195 is hidden
        public void InfoPersonTable_ExpandsUpToExpandMax_RaisingItsExpandAndCollapseEvents(string expandMax, float max, bool lastShown)
        {
            // One layout serves both limits by swapping its ExpandMax attribute.
            var scene = RunChanged("InfoPersonTable", "ExpandMax=\"60%\"", "ExpandMax=\"" + expandMax + "\"");
            var view = View<InfoPersonTableControlScript>(scene, "personTable");
            // Subscribing before the clicks counts only the expand and collapse events.
            var raised = Raised(scene);
            Assert.Contains("\"Иванова Анна Петровна\"", scene.Hierarchy());
            NineRect background = view.GetComponentsInChildren<NineRect>(true)[0];
            Assert.Same(Skinner.GetSkin("ZALNELIX_DocTable_Yellow"), view.GetComponentsInChildren<NineRect>(true)[1].Skin);
            // Collapsed, the districts stand at x 20, a row apart; the count "7" sits at (350,
            // 75).
            At(view, "Участок 3", 20, 145, "Участок 5", 20, 170, "Замещает", 205, 145, "7", 350, 75);
            Assert.Equal(185, background.Size.Height);
            Assert.False(Text(view, "ул. Ленина, 1").gameObject.activeSelf);

            Click(scene, Skinned(view, "ZALNELIX_Inquisition_Info_CollapseDown"));
            Assert.Equal(new[] { "PersonExpanded" }, raised);
            // The expanded height is the smaller of the limit and the content. With 60% of 720
            // (432) it is 292; with 25% it is 180, so rows below that are hidden.
            Assert.Equal((int)Mathf.Min(max * view.ActualSize.y, 292), background.Size.Height);
            // The two address rows are inserted under the first district at x 30, pushing the next
            // district from 170 down to 220.
            At(view, "ул. Ленина, 1", 30, 170, "ул. Мира, 4", 30, 195, "Участок 5", 20, 220, "Участок 8", 215, 170);
            Assert.True(Text(view, "ул. Ленина, 1").gameObject.activeSelf);
            // Only the last address row depends on the limit.
            Assert.Equal(lastShown, Text(view, "ул. Мира, 4").gameObject.activeSelf);

            Click(scene, Skinned(view, "ZALNELIX_Inquisition_Info_CollapseUp"));
            Assert.Equal(new[] { "PersonExpanded", "PersonCollapsed" }, raised);
            Assert.Equal(185, background.Size.Height);
        }

        /// <summary>
        /// In the first case the counts 3, 1, 2, 0, 2 total 8, so each count is 30 of the 240.
        /// Green covers 0..90, yellow 90..120, red 120..180, crimson is empty at 180, and gray
        /// covers 180..240.
        /// </summary>
        [Theory]
        [InlineData("<Bar Green=\"3\" Yellow=\"1\" Red=\"2\" Crimson=\"0\" Gray=\"2\" />", "0,90 90,30 120,60 180,0 180,60")]
        [InlineData("<Bar />", "0,0 0,0 0,0 0,0 0,240")]   // no counts at all: the whole bar is gray
        public void InfoRegion_SplitsIts240WideBarByTheCounts(string bar, string segments)
        {
            // Only the Bar element is swapped; the rest of the layout stays.
            var scene = RunChanged("InfoRegion", "<Bar Green=\"3\" Yellow=\"1\" Red=\"2\" Crimson=\"0\" Gray=\"2\" />", bar);
            var view = View<InfoRegionControlScript>(scene, "region");
            // Rects 5 to 9 are the five segments, in the order the comment below gives.
            NineRect[] rects = view.GetComponentsInChildren<NineRect>(true);
            // green, yellow, red, crimson, gray: each cropped to its x and width
            Assert.Equal(segments, string.Join(" ", rects.Skip(5).Take(5).Select(r => r.CropRect.Value.X + "," + r.CropRect.Value.Width)));
            // Rect 1 holds the region's crimson icon.
            Assert.Same(Skinner.GetSkin("ZALNELIX_GirlInfomat_Crimson"), rects[1].Skin);
            Assert.Contains("\"Участок 7 -\"", scene.Hierarchy());
            Assert.Equal("", rects[4].Text);                             // unique patients without a value
            At(view, "Филиалы", 110, 160);                          // common groups first, then branches
            // The background of this layout is 195 high.
            Assert.Equal(195, rects[0].Size.Height);
        }

        [Fact]
        public void FlatRating_ShowsTheLargestValuesDownFromItsCaption_WithBarsScaledToTheLargest()
        {
            var scene = Front.Run("FlatRating");
            var view = View<FlatRatingControlScript>(scene, "rating");
            // 800 x 450: caption 2 of 5 font units (180), three lines of 90 each.
            Near(90, view.transform.Cast<Transform>().First().localPosition.y);
            // The rating rows are the children named Line, in child order.
            Transform[] lines = view.transform.Cast<Transform>().Where(t => t.name == "Line").ToArray();
            Assert.Equal(new[] { "Терапия", "Неврология", "Кардиология" }, lines.Select(l => l.GetComponentInChildren<TextMesh>().text));
            // Rows are 90 high under the 180 caption, so their centres are at 180 + 45 = 225, then
            // 315 and 405.
            Assert.Equal(new[] { 225f, 315f, 405f }, lines.Select(l => l.localPosition.y));
            // Each row's Quad bar is paired with the value it should show.
            foreach (var pair in lines.Zip(new[] { 100f, 75f, 40f }, (l, v) => new { Bar = l.Find("Quad"), Value = v }))
            {
                // the bar column is 5 of 10 weights (400) wide at the largest value, after the 3-weight title column
                Near(new Vector3(400 * pair.Value / 100, 90, 1), pair.Bar.localScale);
                Near(440, pair.Bar.localPosition.x);           // centred in its column
            }
            // Only three rows are built; the fourth entry does not appear in the hierarchy.
            Assert.DoesNotContain("Хирургия", scene.Hierarchy());
        }

        [Fact]
        public void FlatRating_AddedLineWithAKnownId_ShowsItsNewTitleAndValue()
        {
            var scene = Front.Run("FlatRating");
            var view = View<FlatRatingControlScript>(scene, "rating");
            view.AddLine(new TitleValuePair { Id = "x", Title = "Педиатрия", Value = 50 });
            // The second line reuses the Id "x", so it replaces the first rather than adding
            // another row.
            view.AddLine(new TitleValuePair { Id = "x", Title = "Онкология", Value = 60 });
            // The frame lets the view rebuild its rows.
            scene.Frame();
            // ranked with the layout's lines: 100, 75, then the added 60 in the last row
            var line = view.transform.Cast<Transform>().Last(t => t.name == "Line");
            Assert.Equal(new[] { "Онкология", "60" }, line.GetComponentsInChildren<TextMesh>().Select(t => t.text));
        }

        [Fact]
        public void RatingTable_SplitsItsBoxIntoBlocksByPercent_NamingThoseWithoutIdByTheirPath()
        {
            var scene = Front.Run("RatingTable");
            var view = View<RatingTableControlScript>(scene, "rating");
            Transform root = view.transform.Find("Root");
            // The root is scaled to the view's 800 x 450 x 10 box and moved to its centre. Block
            // positions below are in that unit box.
            Near(new Vector3(800, 450, 10), root.localScale);
            Near(new Vector3(400, 225, 5), root.localPosition);
            // a row of 40% and 60% centred on the root; the second is a column of 25% and 75%
            Near(new Vector3(-0.3f, 0, 0), root.Find("Block:names").localPosition);
            Transform right = root.Find("Block:1");
            // The 60% block starts at -0.1, so its centre is -0.1 + 0.3 = 0.2 and its width 0.6.
            Near(new Vector3(0.2f, 0, 0), right.localPosition);
            Near(new Vector3(0.6f, 1, 1), right.localScale);
            // Inside the column, the 25% block's centre is 0.5 - 0.125 = 0.375, and the 75%
            // block's is -0.5 + 0.375 = -0.125.
            Near(new Vector3(0, 0.375f, 0), right.Find("Block:top").localPosition);
            Near(new Vector3(0, -0.125f, 0), right.Find("Block:1-1").localPosition);
            Near(new Vector3(1, 0.75f, 1), right.Find("Block:1-1").localScale);
        }

        /// <summary>A table of one row is not laid out; it exports as a table without rows or cells.</summary>
        [Fact]
        public void ReportGenerator_ATableOfOneRow_ExportsWithoutRowsOrCells()
        {
            var scene = Front.Run("ReportGenerator");
            var view = View<ReportGeneratorControlScript>(scene, "report");
            // Selecting "short" makes the one-row table current.
            view.Command(Command("select", "table", "short"));
            // GetNode gives the table as the XML that export sends.
            XElement table = view.CurrentTable.GetNode();
            Assert.Equal("0", (string)table.Attribute("HeaderRowCount"));
            Assert.Empty(table.Elements("RowDefinition"));
            Assert.Empty(table.Elements("Cell"));
        }

        /// <summary>A fresh start like Front.Run's, with PdfProc in the data folder and the working folder a new one.</summary>
        static ScenePlayer RunReport(string name, string xml, string cwd)
        {
            // A fresh data folder from Front, which is filled further below.
            string data = Front.DataFolder();
            // Executables, libraries and configs come along from StreamingAssets, so PdfProc can
            // run from the new data folder.
            foreach (string file in Directory.GetFiles(Path.Combine(Front.Data, "StreamingAssets"), "*.*")
                .Where(f => f.EndsWith(".exe") || f.EndsWith(".dll") || f.EndsWith(".config")))
                File.Copy(file, Path.Combine(data, "StreamingAssets", Path.GetFileName(file)));
            Front.AddLayout(data, name, xml);
            Directory.CreateDirectory(cwd);
            Directory.SetCurrentDirectory(cwd);                       // the report folder is ./reports
            // Only the data path is given here, unlike the trend start below.
            var scene = Front.Start("DataPath=" + data);
            Assert.True(Front.Until(scene, () => Front.Shown(scene, name)));
            return scene;
        }

        static XElement ExportedXml()
        {
            // The export writes its XML to this fixed file in the temp folder. The test reads it
            // again after every export.
            return XElement.Load(Path.Combine(Path.GetTempPath(), "HappyXmlFromZALNELIXWithLoveLessThan256Chars.xml"));
        }

        [Fact]
        public void ReportGenerator_LaysOutItsTable_AndExportsTheSelectedPartThroughPdfProc()
        {
            // The working directory is process-wide, so it is saved here and restored in finally
            // for the other tests.
            string cwd = Directory.GetCurrentDirectory(), work = Path.Combine(Front.Folder, "report-work");
            try
            {
                var scene = RunReport("ReportGenerator", null, work);
                var view = View<ReportGeneratorControlScript>(scene, "report");
                // Content holds one root per table, and only the current table's root is active.
                Assert.Equal("visits", view.CurrentTableId);       // the first table is shown
                Transform[] roots = view.transform.Find("Content").Cast<Transform>().ToArray();
                Assert.True(roots[0].gameObject.activeSelf);
                Assert.False(roots[1].gameObject.activeSelf);
                // Columns share the width 2:1:1 (what is left goes on); rows of one text line are 40 + 28 high.
                int width = (int)view.ActualSize.x, first = width / 2, second = (width - first) / 2;
                NineRect header = Text(view, "Январь"), total = Text(view, "Итого"), empty = Text(view, "");
                // The header cell of the second column stands 2 in from its column and the top,
                // and is 4 narrower and shorter than its slot (64 = 68 - 4). With a width of 1001,
                // first is 500 and second is 250.
                Near(new Vector3(first + 2, -2, 0), header.transform.localPosition);
                Assert.Equal(second - 4, header.Size.Width);
                Assert.Equal(64, header.Size.Height);
                // The footer is the sixth row, at index 5, so it stands 5 * 68 down.
                Near(new Vector3(0, -5 * 68, 0), total.transform.parent.parent.localPosition);    // the footer row
                // The third column gets whatever is left of the width, less the same inset of 4.
                Assert.Equal(width - first - second - 4, empty.Size.Width);

                view.Command(Command("export", "table", "visits"));
                XElement xml = ExportedXml();
                string pdf = (string)xml.Attribute("OutputFilename");
                // The PDF goes under reports in the new working folder, named with the report_
                // prefix.
                Assert.StartsWith(Path.Combine(work, "reports", "report_"), pdf);
                Assert.True(File.Exists(pdf) && new FileInfo(pdf).Length > 1000, "no PDF: " + pdf);
                Assert.Equal("Отчёт по отделениям", (string)xml.Attribute("HappyHeader"));
                // The second text keeps a literal backslash-n in the XML attribute.
                Assert.Equal(new[] { "Период: январь - февраль", "Источник: тестовые данные\\n(выгрузка из журнала)" }, xml.Elements("SomeText").Select(t => (string)t.Attribute("Text")));
                // A text and a cell of two lines keep their lines in the PDF.
                var pdftotext = Process.Start(new ProcessStartInfo("pdftotext", "-layout \"" + pdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true, StandardOutputEncoding = Encoding.UTF8 });
                // pdftotext must be on the path. With -layout it writes to standard output, read
                // here as UTF-8, and each line is trimmed.
                string[] lines = pdftotext.StandardOutput.ReadToEnd().Split('\n').Select(l => l.Trim()).ToArray();
                // The two halves of the backslash-n text show as separate lines, so the PDF breaks
                // it.
                Assert.Subset(new HashSet<string>(lines), new HashSet<string> { "Источник: тестовые данные", "(выгрузка из журнала)", "299", "(-6)" });
                XElement table = xml.Element("Table");
                Assert.Equal(3, table.Elements("ColumnDefinition").Count());
                // 18 cells are 6 rows of 3 columns.
                Assert.Equal(18, table.Elements("Cell").Count());

                // A header row's cell toggles its column: the column leaves the export, the ones after it move up.
                Click(scene, header);
                // A toggled header cell turns white.
                Assert.Equal(Color.white, header.Colour);
                view.Command(Command("export", "table", "visits"));
                table = ExportedXml().Element("Table");
                // Only the first and third columns are left, keeping their widths.
                Assert.Equal(new[] { first.ToString(), (width - first - second).ToString() }, table.Elements("ColumnDefinition").Select(c => (string)c.Attribute("Width")));
                XElement february = table.Elements("Cell").Single(c => (string)c.Attribute("Text") == "Февраль");
                // The February cell moves from column 2 to column 1.
                Assert.Equal("1", (string)february.Attribute("Column"));
                // 6 rows of the 2 remaining columns.
                Assert.Equal(12, table.Elements("Cell").Count());
                // Each export leaves its own PDF, so the two do not share a name.
                Assert.Equal(2, Directory.GetFiles(Path.Combine(work, "reports"), "*.pdf").Length);

                view.Command(Command("select", "table", "short"));
                // Selecting another table swaps which root is active.
                Assert.False(roots[0].gameObject.activeSelf);
                Assert.True(roots[1].gameObject.activeSelf);
            }
            finally { Directory.SetCurrentDirectory(cwd); }
        }

        [Fact]
        public void ReportGenerator_ScrollsATableTallerThanItself_KeepingHeaderAndFooterInPlace()
        {
            // Twenty rows in one column: row 0 becomes the header, row 19 the footer, and rows
            // 1..18 the body that scrolls.
            string cells = string.Concat(Enumerable.Range(0, 20).Select(r => "<ReportTableCell Row=\"" + r + "\" Column=\"0\" Text=\"row " + r + "\" />"));
            string xml = "<Response><Widget Name=\"LongReport\"><ReportGeneratorControl ID=\"report\" Title=\"Long\"><Transform Width=\"100%\" Height=\"100%\" />"
                + "<ReportTable ID=\"long\" HeaderRows=\"1\" FooterRows=\"1\"><ReportTableColumn Size=\"1\" />" + cells + "</ReportTable>"
                + "</ReportGeneratorControl></Widget></Response>";
            var scene = Front.Run("LongReport", xml);
            var view = View<ReportGeneratorControlScript>(scene, "report");
            int height = (int)view.ActualSize.y;
            // The Y is negated so that a larger value means further down. Each row is the cell's
            // grandparent.
            Func<string, float> rowY = text => -Text(view, text).transform.parent.parent.localPosition.y;
            Assert.Equal(0, rowY("row 0"));
            Assert.Equal(68 + 40, rowY("row 1"));            // body rows start under the header and the top arrow strip
            Assert.Equal(height - 68, rowY("row 19"));       // the footer stands on the bottom edge
            // Body rows sit under ScrollPart, while the header and footer do not.
            Assert.Equal("ScrollPart", Text(view, "row 5").transform.parent.parent.parent.name);
            // at the top: no arrow up, arrows down; body cells are cropped to the window between the strips
            NineRect top = Skinned(view, "ZALNELIX_Reports_arrow_top"), bottom = Skinned(view, "ZALNELIX_Reports_arrow_bottom");
            Assert.False(top.IsVisible);
            Assert.True(bottom.IsVisible);
            // The bottom arrow strip sits just above the footer: height - 68 - 40.
            Near(new Vector3(0, height - 68 - 40, -0.1f), bottom.Position);
            // Row 18 lies beyond the window, so it carries a crop rect.
            Assert.True(Text(view, "row 18").CropRect.HasValue);
        }

        /// <summary>
        /// Front.Start's fresh start, with the scene asset the trend report's view comes from (its prefab holds the
        /// report logo) registered once the scene is empty.
        /// </summary>
        static ScenePlayer StartWithTrendPrefab(string data)
        {
            // The host is reset before the scene exists.
            Front.Fresh();
            // This start has its own database folder and product code Z.
            var scene = new ScenePlayer("DataPath=" + data, "PersistentDataPath=" + Path.Combine(Front.Folder, "trend-db"), "ServerUrl=" + Front.Server.BaseUrl, "ProductCode=Z");
            scene.Load();
            // The prefab is registered after Load and before the first frame, when the view is
            // built from it.
            GameObject prefab = Player.CreatePrefab("TrendReportGeneratorControl");
            var script = prefab.AddComponent<TrendReportGeneratorControlScript>();
            // Reflection sets the private mLogoTexture to a small texture. If the field name does
            // not match, GetField returns null and SetValue throws.
            typeof(TrendReportGeneratorControlScript).GetField("mLogoTexture", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(script, new Texture2D(8, 8));
            scene.Frame();
            return scene;
        }

        [Fact]
        public void TrendReportGenerator_SendsItsTablesToTheReportServerOfTheSetting_OnlyForAUserWithAnEmail()
        {
            var server = new PlatformServer.StandInServer(Path.Combine(Front.Folder, "reports-server"), 0, 0);
            server.Start();
            try
            {
                string data = Front.DataFolder();
                Front.AddLayout(data, "TrendReportGenerator");
                var scene = StartWithTrendPrefab(data);
                Assert.True(Front.Until(scene, () => Front.Shown(scene, "TrendReportGenerator")));
                var view = View<TrendReportGeneratorControlScript>(scene, "trendReport");
                var settings = ServiceLocator.Current.GetInstance<ISettings>();
                settings.ReportServer = "127.0.0.1:" + server.ReportPort;

                // The first export has an empty email and must send nothing; the second one does
                // send.
                settings.UserEmail = "";
                view.Command(Command("exportall"));
                settings.UserEmail = "chief@example.org";
                view.Command(Command("exportall"));

                string file = Path.Combine(server.Received, "report-1.xml");
                // This waits up to 100 times 50 ms for the mail text of the first received report.
                for (int i = 0; i < 100 && !File.Exists(Path.ChangeExtension(file, ".mail.txt")); i++) Thread.Sleep(50);
                // The extra pause gives a stray second report time to arrive before the
                // single-file check.
                Thread.Sleep(100);
                Assert.Single(Directory.GetFiles(server.Received, "report-*.xml"));   // nothing went without an email
                // The mail text starts with To and Subject lines separated by a bare newline.
                Assert.StartsWith("To: chief@example.org\nSubject: Отчёт за февраль\n", File.ReadAllText(Path.ChangeExtension(file, ".mail.txt")));
                XElement mail = XElement.Load(file);
                // The attributes are joined by bars, so a missing one shows up as an empty field
                // between them.
                Assert.Equal("chief@example.org|Отчёт за февраль|Отчёт во вложении|trend-february.pdf|Динамика показателей",
                    string.Join("|", new[] { "mailto", "mailSubject", "mailBody", "filename", "HappyHeader" }.Select(a => (string)mail.Attribute(a))));
                XElement[] tables = mail.Elements("Table").ToArray();
                Assert.Equal(new[] { "Период: февраль", "Подразделение: все" }, tables[0].Elements("Cell").Select(c => (string)c.Attribute("Text")));
                // The body table's columns are 2 and 1.5 wide.
                Assert.Equal(new[] { "2", "1.5" }, tables[1].Elements("ColumnDefinition").Select(c => (string)c.Attribute("Width")));
                Assert.Equal(5, tables[1].Elements("RowDefinition").Count());
                // the templates in a cell's text pick its type and are cut out: cell types first, then arrows
                Func<string, string> cell = row => tables[1].Elements("Cell").Where(c => (string)c.Attribute("Row") == row && (string)c.Attribute("Column") == "1")
                    .Select(c => c.Attribute("Text").Value + "|" + c.Attribute("ArrowDirection").Value + "|" + c.Attribute("HorizontalAlignment").Value).Single();
                Assert.Equal("1 204|ArrowRight|Right", cell("1"));
                Assert.Equal("17|ArrowLeft|Center", cell("2"));
                Assert.Equal("\u2713|OnlyText|Left", cell("3"));
                Assert.Equal("12|ArrowNone|Left", cell("4"));
                // The header row's first cell has white text on the background 30,60,120.
                Assert.Equal("255,255,255|30,60,120", tables[1].Elements("Cell").Where(c => (string)c.Attribute("Row") == "0").Select(c => c.Attribute("TextColour").Value + "|" + c.Attribute("BackgroundColour").Value).First());
            }
            finally { server.Stop(); }
        }
    }
}
