/*
 * Shows one selected record from the bound InquisitionInfoControl as a title, three row totals and
 * four colour counters for each of two rows: circles for the DocIndex row and squares for the
 * RegionIndex row. Awake builds every rect once under a content root. OnSetupView scales that root
 * and selects the current or first record, and Update then counts the numbers up from the previous
 * record's values to the new ones. Command handles external select, deselect and per-colour toggle
 * commands; those toggles flip mActiveColors and tint the matching image white or gray. OnClick
 * never changes mActiveColors itself; it only raises cell events through ToggleColor, so the flags
 * change only inside Command.
 */
using System.Collections.Generic;
using System.Linq;
using evvoLin.Platform.Entity;
using UnityEngine;
using Color = evvoLin.Platform.Entity.Color;

public class InquisitionInfoControlScript : ControlElementView<InquisitionInfoControl>
{
    #region Constants

    /// <summary>
    /// Serves both as an index into a record's InquisitionInfoRow list and as a key of
    /// mActiveColors. Row 0 feeds only the first title and total, while row DocIndex feeds the
    /// second title and total plus the four circle counters.
    /// </summary>
    private const int DocIndex = 1;

    /// <summary>
    /// Row used for the third title and total and for the four square counters; also the second key
    /// of mActiveColors.
    /// </summary>
    private const int RegionIndex = 2;

    /// <summary>
    /// Font size for the numbers drawn over the circle and square images.
    /// </summary>
    private const int LTextSize = 12;

    /// <summary>
    /// Font size for the record title, the row labels and the row totals.
    /// </summary>
    private const int MTextSize = 10;

    #endregion

    #region Fields

    /// <summary>
    /// Parent of every rect built in SetupLayout. Created in Awake, then positioned and scaled in
    /// OnSetupView, so the whole layout moves and resizes as one unit.
    /// </summary>
    private GameObject mMyContentRoot;

    /// <summary>
    /// Overwritten with the selected record's Title in Select.
    /// </summary>
    private NineRect mLpuNameText;

    /// <summary>
    /// Label for row 0, set from that row's Name when the row exists.
    /// </summary>
    private NineRect mDocTitle;

    /// <summary>
    /// Animated in Update from row 0's Total.
    /// </summary>
    private NineRect mDocCount;

    private NineRect mRegionTitle;

    private NineRect mRegionCount;

    private NineRect mActiveDocTitle;

    private NineRect mActiveDocCount;

    /// <summary>
    /// Circle counter texts, one per colour, animated from the DocIndex row's cell values.
    /// </summary>
    private NineRect mRedCircleText;

    private NineRect mYellowCircleText;

    private NineRect mGreenCircleText;

    private NineRect mGrayCircleText;

    /// <summary>
    /// Square counter texts, animated from the RegionIndex row's cell values.
    /// </summary>
    private NineRect mRedSquareText;

    private NineRect mYellowSquareText;

    private NineRect mGreenSquareText;

    private NineRect mGraySquareText;

    /// <summary>
    /// Clickable circle and square images; each is tinted white while its colour flag is active and
    /// gray while it is not.
    /// </summary>
    private NineRect mRedCircle;

    private NineRect mYellowCircle;

    private NineRect mGreenCircle;

    private NineRect mGrayCircle;

    private NineRect mRedSquare;

    private NineRect mYellowSquare;

    private NineRect mGreenSquare;

    private NineRect mGraySquare;

    /// <summary>
    /// Seconds a full count animation takes; Update divides each frame's deltaTime by it.
    /// </summary>
    private float mAnimationTime = 0.5f;

    /// <summary>
    /// Progress of the count animation, from 0 to 1. Select resets it to 0 and Update stops writing
    /// texts once it reaches 1. It also starts at 0, so Update runs from the first frame and
    /// replaces the texts set in SetupLayout.
    /// </summary>
    private float mCurrentAnimationTime;

    /// <summary>
    /// Record shown before the latest Select; the animation starts from its values. While it is
    /// null (first selection), GetValue yields 0, so counts rise from zero.
    /// </summary>
    private InquisitionInfoData mPrevLpuData;

    /// <summary>
    /// Record being shown. ToggleColor also looks up the cells whose events it raises here.
    /// </summary>
    private InquisitionInfoData mLpuData;

    #endregion

    #region Properties

    public override Vector3 MinimumSize
    {
        get { return new Vector3(240, 300, 1); }
    }

    #endregion

    #region Public Methods and Operators

    /// <summary>
    /// Dispatches on command.Name and then forwards the command to base.Command. Unknown names go
    /// straight to the base. A "select" command without an LpuID parameter returns early, so the
    /// base never sees it.
    /// </summary>
    public override void Command(evvoLin.Platform.Entity.Command command)
    {
        switch (command.Name)
        {
            case "select":
                // The LpuID parameter is checked first: a command carrying only PondRowID does
                // nothing. When both are present, Deselect runs and the LpuID value is ignored.
                var selectParam = command.Params.FirstOrDefault(x => x.Key == "LpuID");
                if (selectParam == null)
                    return;

                var deselectParam = command.Params.FirstOrDefault(x => x.Key == "PondRowID");
                if (deselectParam != null)
                    Deselect();
                else
                    Select(selectParam.Value);

                break;
            case "toggledoctor":
                // A toggle command without a Color parameter changes nothing here but still
                // reaches base.Command.
                var toggleParam = command.Params.FirstOrDefault(x => x.Key == "Color");
                if (toggleParam != null)
                {
                    // Enum.Parse is case-sensitive here and throws on a name that is not a member
                    // of Color.
                    var color = (Color) System.Enum.Parse(typeof (Color), toggleParam.Value);
                    // Flips the circle row's flag. The read happens before the write, so a colour
                    // other than the four seeded in the constructor throws KeyNotFoundException.
                    mActiveColors[DocIndex][color] = !mActiveColors[DocIndex][color];
                    // Active maps to white and inactive to gray. For example, toggling Red while
                    // it is active stores false and tints mRedCircle gray.
                    UnityEngine.Color colorVal = mActiveColors[DocIndex][color] ? UnityEngine.Color.white : UnityEngine.Color.gray;
                    switch (color)
                    {
                        case Color.Red:
                            mRedCircle.GetComponent<Renderer>().material.color = colorVal;
                            break;
                        case Color.Yellow:
                            mYellowCircle.GetComponent<Renderer>().material.color = colorVal;
                            break;
                        case Color.Green:
                            mGreenCircle.GetComponent<Renderer>().material.color = colorVal;
                            break;
                        case Color.Gray:
                            mGrayCircle.GetComponent<Renderer>().material.color = colorVal;
                            break;
                    }
                }
                break;
            case "togglesector":
                // Reuses the toggleParam declared in the "toggledoctor" section, because all
                // switch sections share one scope. The two color locals live in separate if
                // blocks, so they do not clash.
                toggleParam = command.Params.FirstOrDefault(x => x.Key == "Color");
                if (toggleParam != null)
                {
                    var color = (Color)System.Enum.Parse(typeof(Color), toggleParam.Value);
                    // Same flip as the doctor toggle, but on the RegionIndex flags; the result is
                    // shown on the square images.
                    mActiveColors[RegionIndex][color] = !mActiveColors[RegionIndex][color];
                    UnityEngine.Color colorVal = mActiveColors[RegionIndex][color] ? UnityEngine.Color.white : UnityEngine.Color.gray;
                    switch (color)
                    {
                        case Color.Red:
                            mRedSquare.GetComponent<Renderer>().material.color = colorVal;
                            break;
                        case Color.Yellow:
                            mYellowSquare.GetComponent<Renderer>().material.color = colorVal;
                            break;
                        case Color.Green:
                            mGreenSquare.GetComponent<Renderer>().material.color = colorVal;
                            break;
                        case Color.Gray:
                            mGraySquare.GetComponent<Renderer>().material.color = colorVal;
                            break;
                    }
                }
                break;
        }

        base.Command(command);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Builds the layout during Awake, so every rect field is set before OnSetupView, Command or
    /// Update can touch it.
    /// </summary>
    public void Awake()
    {
        mMyContentRoot = new GameObject();
        mMyContentRoot.SetParent(transform, true);

        SetupLayout();
    }

    /// <summary>
    /// Runs when the view is set up for its binding element. It positions and scales the content
    /// root and then re-selects a record.
    /// </summary>
    protected override void OnSetupView(InquisitionInfoControl bindingElement)
    {
        gameObject.layer = 4;

        // Moves the content root up by the control's actual height.
        mMyContentRoot.transform.localPosition = new Vector3(0, ActualSize.y, 0f);
        mMyContentRoot.transform.localScale = GetXYScaleRatio(new Vector3(200, 300, 1), ActualSize);

        // Keeps the currently shown record's ID if there is one, otherwise takes the first
        // record's ID. With an empty list the ID is null, and Select then returns unless some
        // record has a null ID.
        string selectedId = mLpuData != null ? mLpuData.ID : Element.InquisitionInfoData.Select(d => d.ID).FirstOrDefault();

        // Re-selecting the same ID still restarts the animation, from the previously held record
        // object to the one now found in the list.
        Select(selectedId);
    }

    /// <summary>
    /// Looks up the record by ID; an ID with no match leaves everything unchanged. On a match it
    /// restarts the animation, updates the row titles and resets every colour flag to active.
    /// </summary>
    private void Select(string id)
    {
        InquisitionInfoData data = Element.InquisitionInfoData.FirstOrDefault(c => c.ID == id);
        if (data == null)
            return;

        // The order matters: the current record moves into mPrevLpuData before mLpuData is
        // replaced, so Update interpolates from the old values to the new ones.
        mCurrentAnimationTime = 0;
        mPrevLpuData = mLpuData;
        mLpuData = data;

        // A row missing from the new record leaves its title showing whatever the earlier record
        // set.
        var docInfo = GetRow(data, 0);
        if (docInfo != null)
            mDocTitle.Text = docInfo.Name;
        var activeDocInfo = GetRow(data, DocIndex);
        if (activeDocInfo != null)
            mActiveDocTitle.Text = activeDocInfo.Name;
        var regionInfo = GetRow(data, RegionIndex);
        if (regionInfo != null)
            mRegionTitle.Text = regionInfo.Name;
        mLpuNameText.Text = data.Title;

        // Each new selection starts with all eight colour flags active, whatever the earlier
        // toggles left.
        foreach (var color in new[] {Color.Red, Color.Yellow, Color.Green, Color.Gray})
        {
            mActiveColors[DocIndex][color] = true;
            mActiveColors[RegionIndex][color] = true;
        }

        // Since every flag was just set to true, these lines tint all eight images white.
        mRedCircle.GetComponent<Renderer>().material.color = mActiveColors[DocIndex][Color.Red] ? UnityEngine.Color.white : UnityEngine.Color.gray;
        mYellowCircle.GetComponent<Renderer>().material.color = mActiveColors[DocIndex][Color.Yellow] ? UnityEngine.Color.white : UnityEngine.Color.gray;
        mGreenCircle.GetComponent<Renderer>().material.color = mActiveColors[DocIndex][Color.Green] ? UnityEngine.Color.white : UnityEngine.Color.gray;
        mGrayCircle.GetComponent<Renderer>().material.color = mActiveColors[DocIndex][Color.Gray] ? UnityEngine.Color.white : UnityEngine.Color.gray;
        mRedSquare.GetComponent<Renderer>().material.color = mActiveColors[RegionIndex][Color.Red] ? UnityEngine.Color.white : UnityEngine.Color.gray;
        mYellowSquare.GetComponent<Renderer>().material.color = mActiveColors[RegionIndex][Color.Yellow] ? UnityEngine.Color.white : UnityEngine.Color.gray;
        mGreenSquare.GetComponent<Renderer>().material.color = mActiveColors[RegionIndex][Color.Green] ? UnityEngine.Color.white : UnityEngine.Color.gray;
        mGraySquare.GetComponent<Renderer>().material.color = mActiveColors[RegionIndex][Color.Gray] ? UnityEngine.Color.white : UnityEngine.Color.gray;
    }

    /// <summary>
    /// Clears all eight flags and tints every image gray. It leaves mLpuData, the counts and the
    /// titles as they were, so OnClick's last branch applies afterwards.
    /// </summary>
    private void Deselect()
    {
        // Afterwards no row has an active flag, so the next click reaches OnClick's final branch.
        foreach (var color in new[] { Color.Red, Color.Yellow, Color.Green, Color.Gray })
        {
            mActiveColors[DocIndex][color] = false;
            mActiveColors[RegionIndex][color] = false;
        }

        mRedCircle.GetComponent<Renderer>().material.color = mActiveColors[DocIndex][Color.Red] ? UnityEngine.Color.white : UnityEngine.Color.gray;
        mYellowCircle.GetComponent<Renderer>().material.color = mActiveColors[DocIndex][Color.Yellow] ? UnityEngine.Color.white : UnityEngine.Color.gray;
        mGreenCircle.GetComponent<Renderer>().material.color = mActiveColors[DocIndex][Color.Green] ? UnityEngine.Color.white : UnityEngine.Color.gray;
        mGrayCircle.GetComponent<Renderer>().material.color = mActiveColors[DocIndex][Color.Gray] ? UnityEngine.Color.white : UnityEngine.Color.gray;
        mRedSquare.GetComponent<Renderer>().material.color = mActiveColors[RegionIndex][Color.Red] ? UnityEngine.Color.white : UnityEngine.Color.gray;
        mYellowSquare.GetComponent<Renderer>().material.color = mActiveColors[RegionIndex][Color.Yellow] ? UnityEngine.Color.white : UnityEngine.Color.gray;
        mGreenSquare.GetComponent<Renderer>().material.color = mActiveColors[RegionIndex][Color.Green] ? UnityEngine.Color.white : UnityEngine.Color.gray;
        mGraySquare.GetComponent<Renderer>().material.color = mActiveColors[RegionIndex][Color.Gray] ? UnityEngine.Color.white : UnityEngine.Color.gray;
    }

    /// <summary>
    /// Every position is in the content root's local units. Lines and images use z -0.1 and texts
    /// use z -0.2, so each counter text is layered apart from the image it overlaps (for example,
    /// text at y 137 over a circle at y 135).
    /// </summary>
    private void SetupLayout()
    {
        // Two gray divider lines, one above the doctor block (y 60) and one above the region block
        // (y 195).
        NineRect line = NineUI.CreateRect(new IntSize(220, 1), Skinner.DefaultSkin, mMyContentRoot);
        line.Colour = UnityEngine.Color.gray;
        line.Position = new Vector3(20, 60, -0.1f);

        line = NineUI.CreateRect(new IntSize(220, 1), Skinner.DefaultSkin, mMyContentRoot);
        line.Colour = UnityEngine.Color.gray;
        line.Position = new Vector3(20, 195, -0.1f);

        // The initial text is replaced by the record's Title on the first successful Select.
        mLpuNameText = NineUI.CreateText(
            new IntSize(240, 50),
            "ГПУ № 123",
            new Vector3(10, 20, -0.2f),
            HorizontalAlignment.Center,
            VerticalAlignment.Top,
            UnityEngine.Color.yellow,
            MTextSize,
            mMyContentRoot);

        // The initial label texts here are replaced by row names whenever the selected record has
        // those rows.
        mDocTitle = NineUI.CreateText(
            new IntSize(110, 25),
            "Врачей:",
            new Vector3(20, 75, -0.2f),
            HorizontalAlignment.Left,
            VerticalAlignment.Bottom,
            UnityEngine.Color.white,
            MTextSize,
            mMyContentRoot);

        // Starts at "0" and is rewritten every frame by Update while the animation runs.
        mDocCount = NineUI.CreateText(
            new IntSize(110, 25),
            "0",
            new Vector3(105, 75, -0.2f),
            HorizontalAlignment.Left,
            VerticalAlignment.Bottom,
            UnityEngine.Color.white,
            MTextSize,
            mMyContentRoot);

        mDocCount.FontStyle = FontStyle.Bold;

        mActiveDocTitle = NineUI.CreateText(
            new IntSize(110, 25),
            "Активных:",
            new Vector3(20, 105, -0.2f),
            HorizontalAlignment.Left,
            VerticalAlignment.Bottom,
            UnityEngine.Color.white,
            MTextSize,
            mMyContentRoot);

        mActiveDocCount = NineUI.CreateText(
            new IntSize(110, 25),
            "0",
            new Vector3(130, 105, -0.2f),
            HorizontalAlignment.Left,
            VerticalAlignment.Bottom,
            UnityEngine.Color.white,
            MTextSize,
            mMyContentRoot);

        mActiveDocCount.FontStyle = FontStyle.Bold;

        mRegionTitle = NineUI.CreateText(
            new IntSize(110, 25),
            "Участков:",
            new Vector3(20, 220, -0.2f),
            HorizontalAlignment.Left,
            VerticalAlignment.Bottom,
            UnityEngine.Color.white,
            MTextSize,
            mMyContentRoot);

        mRegionCount = NineUI.CreateText(
            new IntSize(110, 25),
            "0",
            new Vector3(130, 220, -0.2f),
            HorizontalAlignment.Left,
            VerticalAlignment.Bottom,
            UnityEngine.Color.white,
            MTextSize,
            mMyContentRoot);

        mRegionCount.FontStyle = FontStyle.Bold;

        // The arrow image is kept only in a local variable and is never updated after creation.
        NineRect smallArrow0 = NineUI.CreateImage(new IntSize(25, 22),
            "ZALNELIX_Inquisition_Info_ArrowUp",
            new Vector3(175, 105, -0.1f),
            false, mMyContentRoot);

        // Initial counter digits; Update overwrites them on the first frame, because
        // mCurrentAnimationTime starts below 1.
        mRedCircleText = NineUI.CreateText(
            new IntSize(50, 50),
            "2",
            new Vector3(15, 137, -0.2f),
            HorizontalAlignment.Center,
            VerticalAlignment.Center,
            UnityEngine.Color.black,
            LTextSize,
            mMyContentRoot);

        mRedCircleText.FontStyle = FontStyle.Bold;

        mYellowCircleText = NineUI.CreateText(
            new IntSize(50, 50),
            "14",
            new Vector3(75, 137, -0.2f),
            HorizontalAlignment.Center,
            VerticalAlignment.Center,
            UnityEngine.Color.black,
            LTextSize,
            mMyContentRoot);

        mYellowCircleText.FontStyle = FontStyle.Bold;

        mGreenCircleText = NineUI.CreateText(
            new IntSize(50, 50),
            "19",
            new Vector3(135, 137, -0.2f),
            HorizontalAlignment.Center,
            VerticalAlignment.Center,
            UnityEngine.Color.black,
            LTextSize,
            mMyContentRoot);

        mGreenCircleText.FontStyle = FontStyle.Bold;

        mGrayCircleText = NineUI.CreateText(
            new IntSize(50, 50),
            "23",
            new Vector3(195, 137, -0.2f),
            HorizontalAlignment.Center,
            VerticalAlignment.Center,
            UnityEngine.Color.black,
            LTextSize,
            mMyContentRoot);

        mGrayCircleText.FontStyle = FontStyle.Bold;

        mRedSquareText = NineUI.CreateText(
            new IntSize(50, 40),
            "7",
            new Vector3(15, 252, -0.2f),
            HorizontalAlignment.Center,
            VerticalAlignment.Center,
            UnityEngine.Color.black,
            LTextSize,
            mMyContentRoot);

        mRedSquareText.FontStyle = FontStyle.Bold;

        mYellowSquareText = NineUI.CreateText(
            new IntSize(50, 40),
            "5",
            new Vector3(75, 252, -0.2f),
            HorizontalAlignment.Center,
            VerticalAlignment.Center,
            UnityEngine.Color.black,
            LTextSize,
            mMyContentRoot);

        mYellowSquareText.FontStyle = FontStyle.Bold;

        mGreenSquareText = NineUI.CreateText(
            new IntSize(50, 40),
            "15",
            new Vector3(135, 252, -0.2f),
            HorizontalAlignment.Center,
            VerticalAlignment.Center,
            UnityEngine.Color.black,
            LTextSize,
            mMyContentRoot);

        mGreenSquareText.FontStyle = FontStyle.Bold;

        mGraySquareText = NineUI.CreateText(
            new IntSize(50, 40),
            "27",
            new Vector3(195, 252, -0.2f),
            HorizontalAlignment.Center,
            VerticalAlignment.Center,
            UnityEngine.Color.black,
            LTextSize,
            mMyContentRoot);

        mGraySquareText.FontStyle = FontStyle.Bold;

        // Each circle is created with a collider taken from GetComponent and gets a click handler.
        // The lambda captures DocIndex and a fixed colour, so a click on any circle goes to
        // OnClick with its own row and colour.
        mRedCircle = NineUI.CreateImage(new IntSize(50, 50),
            "ZALNELIX_Inquisition_RedCircle",
            new Vector3(15, 135, -0.1f),
            true, mMyContentRoot);

        // Circles get a touch scale of 1.2 by 1.4, while the 40-high squares below get 1.2 by 1.6.
        mRedCircle.TouchScale = new Vector3(1.2f, 1.4f, 1f);

        InputMaster.Instance.AddPointClickEventHandler(
            mRedCircle.GetComponent<Collider>(),
            (col, args) => OnClick(DocIndex, Color.Red));

        mYellowCircle = NineUI.CreateImage(new IntSize(50, 50),
            "ZALNELIX_Inquisition_YellowCircle",
            new Vector3(75, 135, -0.1f),
            true, mMyContentRoot);

        mYellowCircle.TouchScale = new Vector3(1.2f, 1.4f, 1f);

        InputMaster.Instance.AddPointClickEventHandler(
            mYellowCircle.GetComponent<Collider>(),
            (col, args) => OnClick(DocIndex, Color.Yellow));

        mGreenCircle = NineUI.CreateImage(new IntSize(50, 50),
            "ZALNELIX_Inquisition_GreenCircle",
            new Vector3(135, 135, -0.1f),
            true, mMyContentRoot);

        mGreenCircle.TouchScale = new Vector3(1.2f, 1.4f, 1f);

        InputMaster.Instance.AddPointClickEventHandler(
            mGreenCircle.GetComponent<Collider>(),
            (col, args) => OnClick(DocIndex, Color.Green));

        mGrayCircle = NineUI.CreateImage(new IntSize(50, 50),
            "ZALNELIX_Inquisition_GrayCircle",
            new Vector3(195, 135, -0.1f),
            true, mMyContentRoot);

        mGrayCircle.TouchScale = new Vector3(1.2f, 1.4f, 1f);

        InputMaster.Instance.AddPointClickEventHandler(
            mGrayCircle.GetComponent<Collider>(),
            (col, args) => OnClick(DocIndex, Color.Gray));

        // Square images for the RegionIndex row, wired the same way as the circles but with
        // RegionIndex passed to OnClick.
        mRedSquare = NineUI.CreateImage(new IntSize(50, 40),
           "ZALNELIX_Inquisition_RedSquare",
           new Vector3(15, 250, -0.1f),
           true, mMyContentRoot);

        mRedSquare.TouchScale = new Vector3(1.2f, 1.6f, 1f);

        InputMaster.Instance.AddPointClickEventHandler(
            mRedSquare.GetComponent<Collider>(),
            (col, args) => OnClick(RegionIndex, Color.Red));

        mYellowSquare = NineUI.CreateImage(new IntSize(50, 40),
            "ZALNELIX_Inquisition_YellowSquare",
            new Vector3(75, 250, -0.1f),
            true, mMyContentRoot);

        mYellowSquare.TouchScale = new Vector3(1.2f, 1.6f, 1f);

        InputMaster.Instance.AddPointClickEventHandler(
            mYellowSquare.GetComponent<Collider>(),
            (col, args) => OnClick(RegionIndex, Color.Yellow));

        mGreenSquare = NineUI.CreateImage(new IntSize(50, 40),
            "ZALNELIX_Inquisition_GreenSquare",
            new Vector3(135, 250, -0.1f),
            true, mMyContentRoot);

        mGreenSquare.TouchScale = new Vector3(1.2f, 1.6f, 1f);

        InputMaster.Instance.AddPointClickEventHandler(
            mGreenSquare.GetComponent<Collider>(),
            (col, args) => OnClick(RegionIndex, Color.Green));

        mGraySquare = NineUI.CreateImage(new IntSize(50, 40),
            "ZALNELIX_Inquisition_GraySquare",
            new Vector3(195, 250, -0.1f),
            true, mMyContentRoot);

        mGraySquare.TouchScale = new Vector3(1.2f, 1.6f, 1f);

        InputMaster.Instance.AddPointClickEventHandler(
            mGraySquare.GetComponent<Collider>(),
            (col, args) => OnClick(RegionIndex, Color.Gray));
    }

    /// <summary>
    /// Active flag per row and colour. The outer keys are only DocIndex and RegionIndex, and each
    /// inner dictionary holds the four colours seeded in the constructor. The field initializer
    /// runs before the constructor body that fills it.
    /// </summary>
    private readonly Dictionary<int, Dictionary<Color, bool>> mActiveColors = new Dictionary<int, Dictionary<Color, bool>>()
    {
        { DocIndex, new Dictionary<Color, bool>() },
        { RegionIndex, new Dictionary<Color, bool>() }, 
    };
     
    /// <summary>
    /// Seeds all four colours as active in both rows, so indexer reads in Command, Select and
    /// OnClick find every key.
    /// </summary>
    public InquisitionInfoControlScript()
    {
        foreach (var color in new[] { Color.Red, Color.Yellow, Color.Green, Color.Gray })
        {
            mActiveColors[DocIndex][color] = true;
            mActiveColors[RegionIndex][color] = true;
        }
    }

    /// <summary>
    /// Decides which cells to raise events for, based on which rows currently have any active flag.
    /// Starting from all eight active, clicking the red circle raises events for the seven other
    /// cells, so only the red circle stays active once those toggles come back. When only the
    /// clicked row has active flags, a click toggles just that cell, and the row's last active cell
    /// cannot be turned off.
    /// </summary>
    private void OnClick(int index, Color color)
    {
        bool isDocMulti = mActiveColors[DocIndex].Any(col => col.Value);
        bool isRegionMulti = mActiveColors[RegionIndex].Any(col => col.Value);
        // When both rows have an active flag, every cell except the clicked one is toggled,
        // whatever its current state.
        if (isDocMulti && isRegionMulti)
        {
            // Keys are copied with ToList so the loops walk fixed lists rather than the live
            // dictionaries.
            var keys = mActiveColors.Keys.ToList();
            foreach (var key in keys)
            {
                var activeColors = mActiveColors[key].Keys.ToList();
                foreach (var col in activeColors)
                {
                    if (col != color || key != index)
                        ToggleColor(key, col);
                }
            }
        }
        else if (isDocMulti)
        {
            if (index == DocIndex)
            {
                // Turns a cell on if it is off. It turns a cell off only while more than one
                // doctor colour is active: with only Red active, clicking Red does nothing.
                if (mActiveColors[index].Count(col => col.Value) > 1 || !mActiveColors[index][color])
                    ToggleColor(index, color);
            }
            else
            {
                // A click in the row that has no active flags raises events for every inactive
                // cell in both rows, which turns everything back on.
                var keys = mActiveColors.Keys.ToList();
                foreach (var key in keys)
                {
                    var activeColors = mActiveColors[key].Keys.ToList();
                    foreach (var col in activeColors)
                    {
                        if (!mActiveColors[key][col])
                            ToggleColor(key, col);
                    }
                }
            }
        }
        else if (isRegionMulti)
        {
            if (index == RegionIndex)
            {
                // Mirror of the doctor case for the region row: its last active colour cannot be
                // switched off.
                if (mActiveColors[index].Count(col => col.Value) > 1 || !mActiveColors[index][color])
                    ToggleColor(index, color);
            }
            else
            {
                // Same reset as in the doctor branch: every inactive cell in both rows is toggled.
                var keys = mActiveColors.Keys.ToList();
                foreach (var key in keys)
                {
                    var activeColors = mActiveColors[key].Keys.ToList();
                    foreach (var col in activeColors)
                    {
                        if (!mActiveColors[key][col])
                            ToggleColor(key, col);
                    }
                }
            }
        }
        else
        {
            // In this branch neither row has an active flag (for example after Deselect), so the
            // loop raises nothing and only the clicked cell is toggled on.
            var keys = mActiveColors.Keys.ToList();
            foreach (var key in keys)
            {
                var activeColors = mActiveColors[key].Keys.ToList();
                foreach (var col in activeColors)
                {
                    if (mActiveColors[key][col])
                        ToggleColor(key, col);
                }
            }

            ToggleColor(index, color);
        }
    }

    /// <summary>
    /// A cell with no match in the shown record, or with a null Event, is skipped silently, and so
    /// is the case where no record is selected. In those cases no flag changes, since flags change
    /// only when a toggle command reaches Command.
    /// </summary>
    private void ToggleColor(int index, Color color)
    {
        var cell = GetCell(mLpuData, index, color);
        if (cell != null && cell.Event != null) 
        { 
            Raise(cell.Event); 
        }
    }

    /// <summary>
    /// Returns null for a missing record, a missing row list or an index past the end; callers pass
    /// only 0, DocIndex or RegionIndex.
    /// </summary>
    private InquisitionInfoRow GetRow(InquisitionInfoData data, int index)
    {
        if (data == null || data.InquisitionInfoRow == null || data.InquisitionInfoRow.Count <= index)
            return null;
        
        return data.InquisitionInfoRow[index];
    }

    /// <summary>
    /// Returns null when no cell has the colour. If several cells share a colour, the first one in
    /// list order is used.
    /// </summary>
    private InquisitionInfoCell GetCell(InquisitionInfoData data, int index, Color color)
    {
        if (data == null || data.InquisitionInfoRow == null || data.InquisitionInfoRow.Count <= index
            || data.InquisitionInfoRow[index].InquisitionInfoCell == null
            || data.InquisitionInfoRow[index].InquisitionInfoCell.All(c => c.Color != color))
            return null;
        
        return data.InquisitionInfoRow[index].InquisitionInfoCell.FirstOrDefault(c => c.Color == color);
    }

    /// <summary>
    /// Row Total, or 0 when the row is missing. Update relies on the 0 so that a null previous
    /// record animates from zero.
    /// </summary>
    private float GetValue(InquisitionInfoData data, int index)
    {
        return GetRow(data, index) == null ? 0 : GetRow(data, index).Total;
    }

    /// <summary>
    /// Cell Value for the colour, or 0 when the row or the cell is missing.
    /// </summary>
    private float GetValue(InquisitionInfoData data, int index, Color color)
    {
        return GetCell(data, index, color) == null ? 0 : GetCell(data, index, color).Value;
    }

    /// <summary>
    /// Each frame, advances the animation and rewrites all eleven numbers from the previous and
    /// current records. It stops writing once progress reaches 1, so counts stay put until the next
    /// Select.
    /// </summary>
    private void Update()
    {
        if (mCurrentAnimationTime >= 1)
        {
            return;
        }

        // With mAnimationTime 0.5 and a 0.016-second frame, progress grows by 0.032 per frame, so
        // it reaches 1 in about 32 frames.
        mCurrentAnimationTime += Time.deltaTime / mAnimationTime;
        mCurrentAnimationTime = Mathf.Clamp01(mCurrentAnimationTime);
        // Progress is rounded to tenths, so counts move in steps. Progress 0.34 becomes 0.3, and
        // from 10 to 30 that gives Lerp 16.
        float time = Mathf.Round(mCurrentAnimationTime * 10) / 10;

        // The int cast truncates, so Lerp(0, 7, 0.3) = 2.1 shows "2". The frame whose clamped
        // progress reaches 1 writes the exact new totals before the early return takes over.
        mDocCount.Text = ((int)Mathf.Lerp(GetValue(mPrevLpuData, 0), GetValue(mLpuData, 0), time)).ToString();
        mActiveDocCount.Text = ((int)Mathf.Lerp(GetValue(mPrevLpuData, DocIndex), GetValue(mLpuData, DocIndex), time)).ToString();
        mRedCircleText.Text = ((int)Mathf.Lerp(GetValue(mPrevLpuData, DocIndex, Color.Red), GetValue(mLpuData, DocIndex, Color.Red), time)).ToString();
        mYellowCircleText.Text = ((int)Mathf.Lerp(GetValue(mPrevLpuData, DocIndex, Color.Yellow), GetValue(mLpuData, DocIndex, Color.Yellow), time)).ToString();
        mGreenCircleText.Text = ((int)Mathf.Lerp(GetValue(mPrevLpuData, DocIndex, Color.Green), GetValue(mLpuData, DocIndex, Color.Green), time)).ToString();
        mGrayCircleText.Text = ((int)Mathf.Lerp(GetValue(mPrevLpuData, DocIndex, Color.Gray), GetValue(mLpuData, DocIndex, Color.Gray), time)).ToString();
        mRegionCount.Text = ((int)Mathf.Lerp(GetValue(mPrevLpuData, RegionIndex), GetValue(mLpuData, RegionIndex), time)).ToString();
        mRedSquareText.Text = ((int)Mathf.Lerp(GetValue(mPrevLpuData, RegionIndex, Color.Red), GetValue(mLpuData, RegionIndex, Color.Red), time)).ToString();
        mYellowSquareText.Text = ((int)Mathf.Lerp(GetValue(mPrevLpuData, RegionIndex, Color.Yellow), GetValue(mLpuData, RegionIndex, Color.Yellow), time)).ToString();
        mGreenSquareText.Text = ((int)Mathf.Lerp(GetValue(mPrevLpuData, RegionIndex, Color.Green), GetValue(mLpuData, RegionIndex, Color.Green), time)).ToString();
        mGraySquareText.Text = ((int)Mathf.Lerp(GetValue(mPrevLpuData, RegionIndex, Color.Gray), GetValue(mLpuData, RegionIndex, Color.Gray), time)).ToString();
    }

    private void OnDestroy()
    {
    }

    #endregion
}
