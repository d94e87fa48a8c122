/*
 * A report control view that creates one RepodumperTable for each report table of its bound
 * element, under a "Content" root, and selects the first one. Commands can select a table, export
 * one table or export all tables to PDF. An export writes an XML file to the temp folder and runs
 * PdfProc.exe on it, waiting until it exits. The XML holds the output name, the title, the logo
 * and the latest screenshot as base64 PNG, the report texts and the node of each table. The
 * screenshot is refreshed before each children pass, at a quarter of the screen resolution.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.IO;
using System.Xml.Linq;
using evvoLin.Platform.Entity;

using UnityEngine;
using Color = UnityEngine.Color;

public class ReportGeneratorControlScript : ControlElementView<ReportGeneratorControl>
{
    public enum CellCollectionMajorityType
    {
        Header,
        Standard,
        Footer
    }

    [Flags]
    public enum RowColumnIdentifier
    {
        None = 0,
        Row = 1 << 0,
        Column = 1 << 1,
        Both = Row | Column
    }

    public override Vector3 MinimumSize
    {
        get
        {
            return new Vector3(1920, 1080);
        }
    }

    /// <summary>
    /// Setting a different table switches off the previous one and switches on the new one, so at
    /// most one table is active. Null only switches off the current table.
    /// </summary>
    public RepodumperTable CurrentTable {
        get {
            return mCurrentTable;
        }
        set {
            if (mCurrentTable != value) {
                if (mCurrentTable != null) {
                    mCurrentTable.Active = false;
                }
                mCurrentTable = value;
                if (mCurrentTable != null) {
                    mCurrentTable.Active = true;
                }
            }
        }
    }

    public string CurrentTableId {
        get {
            return CurrentTable != null ? CurrentTable.Id : null;
        }
        // A null or unknown ID clears the selection rather than throwing.
        set {
            if ((value != null) && mTables.ContainsKey(value)) {
                CurrentTable = mTables[value];
            }
            else {
                CurrentTable = null;
            }
        }
    }

    private IEnumerable<RepodumperTable> Tables {
        get {
            // A null mOnlyOneTableId yields every table; otherwise only the table with that ID is
            // returned, as CreatePdf chooses.
            return from t in mTables where (mOnlyOneTableId == null || t.Value.Id == mOnlyOneTableId) select t.Value;
        }
    }

    private GameObject mRoot;

    private string mOnlyOneTableId;

    private string mDir;
    private Dictionary<string, RepodumperTable> mTables;
    private RepodumperTable mCurrentTable;

    // Screenshot
    private RenderTexture mRt;
    private Texture2D mScreenshot;

    // Logo
    private Texture2D mLogoTexture;


    // Unity events

    private void Awake()
    {
        mTables = new Dictionary<string, RepodumperTable>();
        mDir = Path.GetFullPath("reports");

        // Shifting right by 2 divides by four, so a 1920x1080 screen gives 480x270. The texture
        // and the render texture have the same size, so ReadPixels copies the whole rendered
        // frame.
        mScreenshot = new Texture2D(Screen.width >> 2, Screen.height >> 2, TextureFormat.ARGB32, false);
        mRt = new RenderTexture(Screen.width >> 2, Screen.height >> 2, 16);

        mLogoTexture = Resources.Load<Texture2D>("reports_logo");
    }

    private void OnDestroy()
    {
        // Frees the texture and the render texture created in Awake.
        Destroy(mScreenshot);
        Destroy(mRt);
    }

    // Control events

    protected override void OnBeforeChildren()
    {
        // Runs on every pass, so an export always embeds a recent frame.
        MakeScreenshot();
    }

    protected override void OnSetupView(ReportGeneratorControl element)
    {
        // Clearing first stops repeated setups from stacking duplicate tables.
        DestroyContent();
        CreateContent();
    }


    // Non-unity methods

    private void CreateContent()
    {
        mRoot = new GameObject("Content");
        mRoot.SetParent(gameObject, true);
        // The root is placed at the control's top edge, at a y equal to its height.
        mRoot.transform.localPosition = new Vector3(0, ActualSize.y, 0);

        IntSize size = new IntSize((int)ActualSize.x, (int)ActualSize.y);
        foreach (ReportTable binding in Element.ReportTable) {
            // The size is cut down to whole pixels. A repeated ID overwrites the earlier
            // dictionary entry.
            mTables[binding.ID] = new RepodumperTable(binding, size, mRoot);
        }

        if (Element.ReportTable.Count > 0) {
            // The first listed table starts out selected.
            CurrentTableId = Element.ReportTable[0].ID;
        }
        else {
            CurrentTableId = null;
        }
    }

    private void DestroyContent()
    {
        if (mRoot != null) {
            Destroy(mRoot);
        }

        foreach (var pair in mTables) {
            pair.Value.Exterminate();
        }
        mTables.Clear();
    }

    public override void Command(Command command)
    {
        // Unrecognised command names are only passed on to the base class.
        switch (command.Name) {
            case "select": {
                CurrentTableId = command.GetParamValue(Element.ReportIDKey);
            } break;
            case "export": {
                CreatePdf(command.GetParamValue(Element.ReportIDKey));
            } break;
            case "exportall": {
                // With no ID, the filter is cleared and every table is exported.
                CreatePdf();
            } break;
        }

        base.Command(command);
    }

    private void CreatePdf(string tableId = null)
    {
        // Tables reads this filter while GetNode builds the XML.
        mOnlyOneTableId = tableId;

        EnsureDirectoriExists(mDir);

        // Serialize stuff to file
        string dataFileFullName = Path.Combine(Path.GetTempPath(), "HappyXmlFromZALNELIXWithLoveLessThan256Chars.xml");
        // The XML goes to the system temp folder under a fixed name, so each export overwrites the
        // previous file.
        XDocument outer = new XDocument(GetNode());
        outer.Save(dataFileFullName);

        System.Diagnostics.Process pdfGenerator = new System.Diagnostics.Process();
        pdfGenerator.StartInfo.Arguments = string.Format("\"{0}\"", dataFileFullName);
        // Process quotes the file name itself; quoted here, Mono looks for a file whose name holds the quotes.
        pdfGenerator.StartInfo.FileName = Path.Combine(Application.streamingAssetsPath, "PdfProc.exe");
        pdfGenerator.StartInfo.UseShellExecute = false;

        pdfGenerator.Start();
        // Blocks the calling thread, and with it the frame, until the converter exits.
        pdfGenerator.WaitForExit();
    }

    private void MakeScreenshot()
    {
        RenderTexture.active = mRt;
        // The active cameras render in depth order, each one redirected to mRt and then restored.
        // The result stacks the same way as on screen.
        IEnumerable<Camera> cameras = InputMaster.Instance.Cameras.Where(c => c.gameObject.activeInHierarchy).OrderBy(c => c.depth);
        foreach (Camera cam in cameras) {
            RenderTexture prev = cam.targetTexture;
            cam.targetTexture = mRt;
            cam.Render();
            cam.targetTexture = prev;
        }

        // ReadPixels copies from RenderTexture.active, which was set at the top of this method.
        mScreenshot.ReadPixels(new Rect(0, 0, mRt.width, mRt.height), 0, 0);
        mScreenshot.Apply(updateMipmaps: false);

        Color[] pixels = mScreenshot.GetPixels();
        for (int i = 0; i < pixels.Length; ++i) {
            // Alpha is forced to 1, so the encoded PNG has no see-through areas where the cameras
            // left alpha below 1.
            pixels[i].a = 1.0f;
        }
        mScreenshot.SetPixels(pixels);

        RenderTexture.active = null;
    }

    private string GeneratePdfName(string dir)
    {
        // If report_<stamp>.pdf already exists, it tries report_<stamp>_0.pdf, then _1, and so on
        // until a name is free.
        string pdfNameBase = string.Format("report_{0}", DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
        string pdfName = Path.Combine(dir, string.Format("{0}.pdf", pdfNameBase));
        int counter = 0;
        while (File.Exists(pdfName)) {
            pdfName = Path.Combine(dir, string.Format("{0}_{1}.pdf", pdfNameBase, counter++));
        }

        return pdfName;
    }

    private void EnsureDirectoriExists(string dir)
    {
        if (!Directory.Exists(dir)) {
            Directory.CreateDirectory(dir);
        }
    }
    
    private XElement GetNode()
    {
        // Reports and output folder
        XElement outer = new XElement("PdfOuter",
            new XAttribute("OutputFilename", GeneratePdfName(mDir)),
            new XAttribute("HappyHeader", Element.Title));

        outer.Add(new XElement("Logo", new XAttribute("Data", TextureToBase64(mLogoTexture))));
        outer.Add(new XElement("Screenshot", new XAttribute("Data", TextureToBase64(mScreenshot))));

        foreach (string text in Element.ReportText) {
            // Newlines become a literal backslash-n, because XML attribute normalisation would
            // turn raw newlines into spaces when the file is read back.
            outer.Add(new XElement("SomeText", new XAttribute("Text", text.Replace("\n", "\\n"))));
        }

        foreach (RepodumperTable table in Tables) {
            outer.Add(table.GetNode());
        }

        return outer;
    }

    private string TextureToBase64(Texture2D tex)
    {
        // Encodes the texture's CPU-side pixels as PNG, then as base64 text for an XML attribute.
        return Convert.ToBase64String(tex.EncodeToPNG());
    }
}
