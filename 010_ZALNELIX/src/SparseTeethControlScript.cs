/*
 * Builds and drives a three-dimensional chart view: one section object per model group laid out
 * side by side, left and back grids with numbered lines, a row of top buttons, and a legend, all
 * under one content root. OnSetupView runs the steps in order: buttons, then sections, then the
 * grid, which needs the section count and the button list. After that it sets the period text,
 * settles the selection, and fits the root to ActualSize. Scene objects are reused by position
 * across setups, and surplus ones are destroyed. Each frame, Update feeds the camera pitch into
 * every section. RenderToTexture can replace the live root with a flat textured rect.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Assets.Platform.Scripts.Core;
using ZALNELIX;
using evvoLin.Platform.Entity;
using UnityEngine;
using Action = System.Action;
using Math = System.Math;
using Color = UnityEngine.Color;

internal class SparseTeethControlScript : ControlElementView<SparseTeethControl>
{
    /// <summary>
    /// Update clamps the camera's yDeg into this range and maps it to 0..1. For example, 10 gives
    /// (10-5)/(15-5) = 0.5, anything at or below 5 gives 0, and anything at or above 15 gives 1.
    /// </summary>
    private const float minAlignDegree = 5f;
    private const float maxAlignDegree = 15f;

    public GameObject Legend;
    public GameObject Section;
    public GameObject GridBack;
    public GameObject GridLeft;
    public GameObject GridBackCap;
    public GameObject GridLeftCap;
    public GameObject Digits;
    public GameObject TopButton;
    public GameObject ButtonSelection;
    public GameObject RTTCamera;

    /// <summary>
    /// Found in OnSetupView. While it is null, Update does nothing and no EyeOfSauron gets a
    /// target.
    /// </summary>
    private maxCamera MaxCamera;

    /// <summary>
    /// DarkGray marks the numbered grid lines, and VeryDarkGray marks the unlabeled lines between
    /// them.
    /// </summary>
    private readonly Color DarkGray = new Color(0.4f, 0.4f, 0.4f, 0.6f);
    private readonly Color VeryDarkGray = new Color(0.3f, 0.3f, 0.3f, 0.6f);

    /// <summary>
    /// Created by RenderToTexture and destroyed at the next capture. A null mNineRect means no
    /// capture has run.
    /// </summary>
    private NineRect mNineRect;
    private Texture2D mNineRectTexture;
    private Material mNineRectMaterial;
    private GameObject mRoot;
    private GameObject mGridLeftRoot;
    private GameObject mGridBackRoot;
    private GameObject mSectionsRoot;
    private GameObject mTopButtonsRoot;
    private GameObject mLegend;
    private GameObject mGridLeftCap;
    private GameObject mGridBackCap;

    private SparseTeethButtonSelection mButtonSelection;

    /// <summary>
    /// Pairs of lines: even indices hold numbered lines and odd indices hold the blank line above
    /// each. Entries are reused by index on the next data change.
    /// </summary>
    private List<SparseTeethGrid> mGridLeftObjects;
    private List<SparseTeethGrid> mGridBackObjects;
    /// <summary>
    /// Selected group IDs in the order they were added. SelectionChanged joins them with commas
    /// into the event parameter.
    /// </summary>
    private List<string> mSelectedSections;
    /// <summary>
    /// Keyed by group ID. Existing entries are reused by their position in enumeration order
    /// through ElementAt.
    /// </summary>
    private Dictionary<string, SparseTeethSection> mSections;
    private List<SparseTeethTopButton> mTopButtons;

    /// <summary>
    /// Width of the FloorPart1 mesh plus a 5% gap. The mesh is looked up on each access.
    /// </summary>
    private float SectionWidth { get { return Section.transform.FindChild("FloorPart1").GetComponent<MeshFilter>().sharedMesh.bounds.size.x * 1.05f; } }
    /// <summary>
    /// Sections run along negative x, so section j sits at -j times SectionWidth.
    /// </summary>
    private Vector3 SectionOffset { get { return new Vector3(-SectionWidth, 0, 0); } }
    private Vector3 GridBackSize { get { return GridBack.transform.FindChild("GridBackLine").GetComponent<MeshFilter>().sharedMesh.bounds.size; } }
    /// <summary>
    /// One vertical grid step equals the depth (z size) of the back line mesh.
    /// </summary>
    private Vector3 GridOffset { get { return new Vector3(0, GridBackSize.z, 0); } }

    protected override void OnSetupView(SparseTeethControl model)
    {
        var camera = transform.parent.parent.GetComponentInChildren<Camera>();

        if (camera != null)
        {
            MaxCamera = camera.GetComponent<maxCamera>();
        }

        // Buttons and sections must exist before OnCurrentDataChanged, which scales the grid by
        // mSections.Count and spreads mTopButtons across it.
        CreateTopButtons(model);
        OnSparseTeethStructureChanged(model);
        OnCurrentDataChanged(model);
        OnCurrentPeriodTextChanged(model.Title);

        // Groups flagged Selected in the model replace the current selection. Otherwise the
        // current selection survives only if it contains the first group's ID; if it does not, it
        // becomes just that ID. For example, {B,C} with first group A becomes {A}, while {A,C}
        // stays as it is. With no groups, the selection is left untouched.
        var notEmptySelection = model.SparseTeethGroup.Any(sparseTeethGroup => sparseTeethGroup.Selected == true);
        if (notEmptySelection)
        {
            mSelectedSections.Clear();

            foreach (var group in model.SparseTeethGroup)
            {
                if (group.Selected)
                {
                    mSelectedSections.Add(group.ID);
                }
            }
        }
        else
        {
            var firstSection = model.SparseTeethGroup.FirstOrDefault();

            if (firstSection != null)
            {
                if (!mSelectedSections.Contains(firstSection.ID))
                {
                    mSelectedSections.Clear();
                }

                if (mSelectedSections.Count == 0)
                {
                    mSelectedSections.Add(firstSection.ID);
                }
            }
        }

        SetSelectedSection();
        SelectionChanged();

        // Grid labels are inactive only while the root is rotated and fitted, then they are
        // switched back on.
        foreach (var grid in mGridBackObjects.Concat(mGridLeftObjects))
        {
            grid.SetTextActive(false);
        }

        // The rotation is assigned rather than added, so repeated setups do not compound the half
        // turn. The bounds run from zero to ActualSize, and the content is centered in x and z and
        // rests on the bottom.
        mRoot.transform.localRotation = Quaternion.AngleAxis(180f, Vector3.up);
        mRoot.AlignToBounds(new Bounds(ActualSize*0.5f, ActualSize), true, AlignType.Center, AlignType.Bottom, AlignType.Center);

        foreach (var grid in mGridBackObjects.Concat(mGridLeftObjects))
        {
            grid.SetTextActive(true);
        }

        if (model.RenderToTexture)
        {
            RenderToTexture();
        }
    }

    /// <summary>
    /// Builds the fixed hierarchy once and creates the lists that later setups reuse. The RTT
    /// camera is parented under the root so it follows the root's fit.
    /// </summary>
    public void Awake()
    {
        mRoot = new GameObject("ContentRoot");
        mRoot.SetParent(gameObject);

        RTTCamera.SetParent(mRoot);

        mGridLeftObjects = new List<SparseTeethGrid>();
        mGridBackObjects = new List<SparseTeethGrid>();
        mSections = new Dictionary<string, SparseTeethSection>();
        mTopButtons = new List<SparseTeethTopButton>();
        mSelectedSections = new List<string>();

        mLegend = (GameObject)Instantiate(Legend);
        mLegend.SetParent(mRoot);

        mGridLeftRoot = new GameObject("GridLeftRoot");
        mGridLeftRoot.SetParent(mRoot);
        mGridLeftCap = (GameObject)Instantiate(GridLeftCap);
        mGridLeftCap.SetParent(mGridLeftRoot);

        mGridBackRoot = new GameObject("GridBackRoot");
        mGridBackRoot.SetParent(mRoot);
        mGridBackCap = (GameObject)Instantiate(GridBackCap);
        mGridBackCap.SetParent(mGridBackRoot);

        mSectionsRoot = new GameObject("SectionsRoot");
        mSectionsRoot.SetParent(mRoot);

        mTopButtonsRoot = new GameObject("TopButtonsRoot");
        mTopButtonsRoot.SetParent(mRoot);
    }

    /// <summary>
    /// Each frame, every section gets the same AlignAmount derived from the camera pitch.
    /// </summary>
    void Update()
    {
        if (MaxCamera == null)
        {
            return;
        }

        var deg = Mathf.Clamp(MaxCamera.yDeg, minAlignDegree, maxAlignDegree);
        var align = (deg - minAlignDegree)/(maxAlignDegree - minAlignDegree);
        foreach (var section in mSections.Values)
        {
            section.AlignAmount = align;
        }
    }

    /// <summary>
    /// Hides everything but the sections and freezes them unselected, unanimated and fully aligned.
    /// Calling Update directly applies that state before the render.
    /// </summary>
    private void RenderToTexture()
    {
        mLegend.SetActive(false);
        mGridLeftRoot.SetActive(false);
        mGridBackRoot.SetActive(false);
        mTopButtonsRoot.SetActive(false);

        var lightGO = new GameObject("Light");
        lightGO.SetParent(gameObject);
        lightGO.transform.localRotation = Quaternion.Euler(40, 345, 0);
        var lightGOLight = lightGO.AddComponent<Light>();
        lightGOLight.type = LightType.Directional;
        // Layer 30 is the same layer the object is moved to below, so the temporary light reaches
        // only this chart.
        lightGOLight.cullingMask = 1 << 30;

        foreach (var section in mSections.Values)
        {
            section.AnimationEnabled = false;
            section.VerticalLineRoot.SetActive(false);
            section.IsSelected = false;
            section.AlignAmount = 1;
            section.Update();
        }

        // The flat rect of an earlier setup goes with its texture and material; at once, so it is
        // not drawn into the new texture.
        if (mNineRect != null)
        {
            DestroyImmediate(mNineRect.gameObject);
            Destroy(mNineRectMaterial);
            Destroy(mNineRectTexture);
        }

        var rttCamera = RTTCamera.GetComponent<Camera>();
        rttCamera.gameObject.SetActive(true);

        var aspect = ActualSize.x/ActualSize.y;
        rttCamera.aspect = aspect;

        // The object is detached and moved to layer 30 for the render, then its layer and parent
        // are restored.
        var oldLayer = gameObject.layer;
        var oldParent = gameObject.transform.parent;
        gameObject.transform.parent = null;
        gameObject.MoveToLayer(30);
        rttCamera.cullingMask = 1 << 30;

        // Height is fixed at 256 and width follows the aspect ratio, truncated. For example, an
        // ActualSize of 4 by 2 gives aspect 2 and a 512 by 256 texture.
        var height = 256;
        var width = (int)(height * aspect);
        var renderTexture = new RenderTexture(width, height, 24);
        rttCamera.targetTexture = renderTexture;
        rttCamera.Render();
        RenderTexture.active = renderTexture;

        var texture = new Texture2D(width, height, TextureFormat.ARGB32, false);
        texture.wrapMode = TextureWrapMode.Clamp;
        // ReadPixels copies from RenderTexture.active, which is why the render texture is made
        // active first.
        texture.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        texture.Apply();

        RenderTexture.active = null;
        rttCamera.targetTexture = null;
        Destroy(renderTexture);
        Destroy(lightGO);

        // After capture the live root, including the RTT camera under it, is inactive. The rect
        // shows the texture stretched over ActualSize and ignores the mouse.
        mRoot.gameObject.SetActive(false);
        mNineRectTexture = texture;
        mNineRect = CreateNineRect(width, height, texture, gameObject);
        mNineRect.AlignToBounds(new Bounds(ActualSize/2, ActualSize), false, AlignType.Stretch, AlignType.Stretch, AlignType.Center);
        mNineRect.IsNeedMouse = false;
        gameObject.MoveToLayer(oldLayer);
        gameObject.transform.parent = oldParent;
        gameObject.MoveToLayer(oldParent);
    }

    /// <summary>
    /// A single Normal state covers the whole texture. The material is kept in a field so the next
    /// capture can destroy it.
    /// </summary>
    private NineRect CreateNineRect(int width, int height, Texture text, GameObject parent)
    {
        var states = new Dictionary<SkinState, IntRect> {
            { SkinState.Normal, new IntRect(0, 0, width, height) }
        };

        var material = new Material(Shader.Find(Skinner.DefaultShader)) {mainTexture = text};
        mNineRectMaterial = material;

        var descriptor = new SkinDescriptor(
            "sparse_teeth",
            new IntSize(width, height),
            shadingMargin: 0,
            sortingOrder: -100,
            symmetricalHorizontaly: 0,
            symmetricalVertically: 0,
            states: states,
            material: material,
            cropRect: null);

        var nineRect = NineUI.CreateRect(new IntSize(width, height), descriptor, parent);
        return nineRect;
    }

    private void OnCurrentPeriodTextChanged(string value)
    {
        mGridBackCap.GetComponent<SparseTeethGrid>().PeriodText = value;
    }

    /// <summary>
    /// Moves the shared selection marker under the given button. A marker with no parent yet (fresh
    /// from Instantiate) is reset rather than moved.
    /// </summary>
    private void OnCurrentPeriodChanged(SparseTeethTopButton value)
    {
        var oldParent = mButtonSelection.transform.parent;
        mButtonSelection.transform.localScale = Vector3.one;
        mButtonSelection.transform.parent = value.transform;
        mButtonSelection.transform.MoveToLayer(value.transform);

        if (oldParent == null)
        {
            mButtonSelection.ResetToInitial();
        }
        else
        {
            mButtonSelection.MoveToButton();
        }
    }

    /// <summary>
    /// Existing buttons are reused by index, and new ones come from the TopButton prefab. Each
    /// click handler is removed before it is added, so a reused collider does not pile up handlers.
    /// When several buttons are selected, the marker ends on the last one.
    /// </summary>
    private void CreateTopButtons(SparseTeethControl model)
    {
        var newList = new List<SparseTeethTopButton>();
        mButtonSelection = mButtonSelection ?? ((GameObject) Instantiate(ButtonSelection)).GetComponent<SparseTeethButtonSelection>();

        var createTopButton = (Func<SparseTeethButton, SparseTeethTopButton>) (teethButton =>
        {
            var button = ((GameObject) Instantiate(TopButton)).GetComponent<SparseTeethTopButton>();
            button.gameObject.SetParent(mTopButtonsRoot);
            return button;
        });

        int i = 0;
        foreach (var button in model.SparseTeethButton)
        {
            var topButton = (mTopButtons.Count > i) ? mTopButtons.ElementAt(i) : createTopButton(button);
            topButton.Text = button.Caption;

            // A local copy gives each closure its own button.
            var button1 = button;
            InputMaster.Instance.RemovePointClickHandler(topButton.ButtonRect.GetComponent<Collider>());
            InputMaster.Instance.AddPointClickEventHandler(topButton.ButtonRect.GetComponent<Collider>(),
                (col, args) => buttonClick(button1));
            i++;
            newList.Add(topButton);

            if (button.Selected)
            {
                OnCurrentPeriodChanged(topButton);
            }
        }

        // Buttons beyond the new count lose their handler and are destroyed.
        foreach (var surplusButton in mTopButtons.Skip(i))
        {
            InputMaster.Instance.RemovePointClickHandler(surplusButton.ButtonRect.GetComponent<Collider>());
            Destroy(surplusButton.gameObject);
        }

        mTopButtons = newList;
    }

    /// <summary>
    /// Buttons without an Event do nothing when clicked.
    /// </summary>
    void buttonClick(SparseTeethButton button)
    {
        if (button.Event != null)
        {
            Raise(button.Event);
        }
    }

    /// <summary>
    /// Asks YAxisCalculator for exactly 4 intervals and falls back to 5 when it reports none.
    /// Labels are k times the rounded-up step: a step of 2.5 over 4 intervals gives 0, 3, 6, 9.
    /// </summary>
    private void OnCurrentDataChanged(SparseTeethControl model)
    {
        Int32 intervalCount;
        double stepSize;

        float maxValue = getMaxValue(model);

        var parameters = new YAxisCalculatorParameters
        {
            MaxValue = maxValue,
            MinIntervalCount = 4,
            MaxIntervalCount = 4
        };

        YAxisCalculator.CalculateValuesFromData(parameters, out intervalCount, out stepSize);

        if (intervalCount == 0)
        {
            intervalCount = 5;
        }

        var newList = new List<SparseTeethGrid>();
        var newListBack = new List<SparseTeethGrid>();
        float gridBackScale = mSections.Count*SectionWidth/GridBackSize.x;
        var gridBackScaleV3 = new Vector3(gridBackScale, 1, 1);
        var numbers = Enumerable.Range(0, intervalCount).Select(k => (int)(k * Math.Ceiling(stepSize))).ToList();
        int i = 0;

        // Number i puts its labeled line at step 2i-1 and its blank line at step 2i. With 4
        // numbers, labels sit at -1, 1, 3, 5 and blanks at 0, 2, 4, 6.
        foreach (var number in numbers)
        {
            var numberGrid = (mGridLeftObjects.Count > 2 * i) ? mGridLeftObjects.ElementAt(2 * i) : ((GameObject)(Instantiate(GridLeft))).GetComponent<SparseTeethGrid>();
            numberGrid.transform.localPosition = GridOffset * (2 * i - 1);
            numberGrid.gameObject.SetParent(mGridLeftRoot);
            numberGrid.Number = number.ToString(CultureInfo.InvariantCulture);
            numberGrid.Color = DarkGray;

            var numberBackGrid = (mGridLeftObjects.Count > 2 * i + 1) ? mGridLeftObjects.ElementAt(2 * i + 1) : ((GameObject)(Instantiate(GridLeft))).GetComponent<SparseTeethGrid>();
            numberBackGrid.transform.localPosition = GridOffset * (2 * i);
            numberBackGrid.gameObject.SetParent(mGridLeftRoot);
            numberBackGrid.Number = String.Empty;
            numberBackGrid.Color = VeryDarkGray;

            newList.Add(numberGrid);
            newList.Add(numberBackGrid);

            var numberGridBack = (mGridBackObjects.Count > 2 * i) ? mGridBackObjects.ElementAt(2 * i) : ((GameObject)(Instantiate(GridBack))).GetComponent<SparseTeethGrid>();
            numberGridBack.transform.localPosition = GridOffset * (2 * i - 1);
            numberGridBack.transform.localScale = gridBackScaleV3;
            numberGridBack.gameObject.SetParent(mGridBackRoot);
            numberGridBack.Number = number.ToString(CultureInfo.InvariantCulture);
            numberGridBack.Color = DarkGray;
            numberGridBack.FixTextPositionScale();

            var numberBackGridBack = (mGridBackObjects.Count > 2 * i + 1) ? mGridBackObjects.ElementAt(2 * i + 1) : ((GameObject)(Instantiate(GridBack))).GetComponent<SparseTeethGrid>();
            numberBackGridBack.transform.localPosition = GridOffset * (2 * i);
            numberBackGridBack.transform.localScale = gridBackScaleV3;
            numberBackGridBack.gameObject.SetParent(mGridBackRoot);
            numberBackGridBack.Number = String.Empty;
            numberBackGridBack.Color = VeryDarkGray;
            numberBackGridBack.FixTextPositionScale();

            newListBack.Add(numberGridBack);
            newListBack.Add(numberBackGridBack);

            i++;
        }
        // Lines left over from a longer previous scale are destroyed.
        foreach (var staleGrid in mGridLeftObjects.Skip(2 * i).Concat(mGridBackObjects.Skip(2 * i)))
        {
            Destroy(staleGrid.gameObject);
        }
        mGridLeftObjects = newList;
        mGridBackObjects = newListBack;

        // The caps sit one step above the last blank line: step 7 for 4 numbers. The back cap is a
        // quarter unit wider than the sections.
        var topCapPosition = GridOffset * (2 * i - 1);
        float gridCapScale = (mSections.Count*SectionWidth + .25f)/GridBackSize.x;
        var s = mGridBackCap.transform.localScale;
        s.x = gridCapScale;

        mGridLeftCap.transform.localPosition = topCapPosition;
        mGridLeftCap.GetComponent<SparseTeethGrid>()
            .Text = model.Unit;
        mGridLeftCap.GetComponent<SparseTeethGrid>().FixTextPositionScale();

        mGridBackCap.transform.localPosition = topCapPosition;
        mGridBackCap.transform.localScale = s;
        mGridBackCap.GetComponent<SparseTeethGrid>()
            .Text = model.Unit;
        mGridBackCap.GetComponent<SparseTeethGrid>().FixTextPositionScale();

        if (MaxCamera != null)
        {
            var eyes = mGridLeftCap.GetComponentsInChildren<EyeOfSauron>();
            eyes.ToList().ForEach(eye => { eye.TargetObject = MaxCamera.gameObject; });
        }

        // Buttons share the full grid width, so each button's x scale is the grid scale times 4
        // over the button count.
        var buttonsScale = gridBackScaleV3;
        buttonsScale.x *= 4f/mTopButtons.Count;

        int n = 1;
        foreach (var button in mTopButtons)
        {
            var v3 = SectionOffset;
            v3.Scale(gridBackScaleV3);
            button.transform.localScale = buttonsScale;
            // Buttons sit one step above the caps and are spread evenly over the sections' width.
            // For example, 6 sections and 3 buttons place them at 0, -2 and -4 section widths.
            button.transform.localPosition = SectionOffset * mSections.Count / mTopButtons.Count * (n - 1) + GridOffset * (2 * i);
            button.FixTextPositionScale();
            n++;
        }

        // Value-to-height factor: two grid steps per label step. For example, a line depth of 0.5
        // and label step 3 give 1/3 per unit. A single label falls back to a step of 1.
        var gridsDist = (numbers.Count>1) ? numbers[1] - numbers[0] : 1;
        var gridHeight = 2 * GridBackSize.z;
        var gridScale = gridHeight / gridsDist;

        foreach (var section in mSections)
        {
            section.Value.GridHeight = topCapPosition.y;
            section.Value.GridScale = gridScale;
        }
    }

    /// <summary>
    /// Largest value over all groups. Groups without values count as 0, so the result is never
    /// below 0.
    /// </summary>
    float getMaxValue(SparseTeethControl model)
    {
        float res = 0;
        foreach (var section in model.SparseTeethGroup)
        {
            var max = section.SparseTeethValue.Count > 0 ?
                section.SparseTeethValue.Select(element => element.Value).Max() : 0;

            if (max > res)
            {
                res = max;
            }
        }

        return res;
    }

    /// <summary>
    /// Sections are reused by position, given fresh click handlers, and placed one SectionOffset
    /// apart. Each one gets its group and the shared legend info. Surplus sections are unhooked and
    /// destroyed.
    /// </summary>
    private void OnSparseTeethStructureChanged(SparseTeethControl model)
    {
        var newDictionary = new Dictionary<string, SparseTeethSection>();

        int j = 0;
        foreach (var section in model.SparseTeethGroup)
        {
            var sparseTeethSection = (mSections.Count > j) ? mSections.ElementAt(j).Value : ((GameObject)(Instantiate(Section))).GetComponent<SparseTeethSection>();

            InputMaster.Instance.RemovePointClickHandler(sparseTeethSection.SelectArea.GetComponent<Collider>());
            var section1 = section;
            InputMaster.Instance.AddPointClickEventHandler(sparseTeethSection.SelectArea.GetComponent<Collider>(), (col, args) => SectionClick(section1.ID));
            sparseTeethSection.transform.localPosition = SectionOffset * (j++);
            sparseTeethSection.gameObject.SetParent(mSectionsRoot);
            sparseTeethSection.LegendInfo = model.SparseTeethLegend;

            sparseTeethSection.ElementInfo = section;

            newDictionary[section.ID] = sparseTeethSection;
        }

        foreach (var value in mSections.Values.Skip(j))
        {
            InputMaster.Instance.RemovePointClickHandler(value.SelectArea.GetComponent<Collider>());
            Destroy(value.gameObject);
        }

        mSections = newDictionary;

        // The legend is centered under the row of sections, with a fixed offset down and back.
        mLegend.transform.localPosition = SectionOffset * j / 2 + new Vector3(0.0f, -0.6f, 8.0f);

        var legend = mLegend.GetComponent<SparseTeethLegend>();
        legend.OnCurrentAgeModeChanged(model);

        if (MaxCamera != null)
        {
            var eyes = mLegend.GetComponentsInChildren<EyeOfSauron>();
            eyes.ToList().ForEach(eye => { eye.TargetObject = MaxCamera.gameObject; });
        }
    }

    /// <summary>
    /// A click toggles the group's ID in or out of the selection, then the highlight and the event
    /// are updated.
    /// </summary>
    private void SectionClick(string id)
    {
        if (mSelectedSections.Contains(id))
        {
            mSelectedSections.Remove(id);
        }
        else
        {
            mSelectedSections.Add(id);
        }

        SetSelectedSection();
        SelectionChanged();
    }

    /// <summary>
    /// All highlights are cleared first. Selected IDs with no matching section are skipped but stay
    /// in the list.
    /// </summary>
    private void SetSelectedSection()
    {
        foreach (var section in mSections)
        {
            section.Value.IsSelected = false;
        }

        foreach (var selectedSectionId in mSelectedSections)
        {
            if (mSections.ContainsKey(selectedSectionId))
            {
                mSections[selectedSectionId].IsSelected = true;
            }
        }
    }

    /// <summary>
    /// Does nothing without an element event. Otherwise it makes sure a first parameter exists and
    /// fills it with the joined IDs, for example "A,C", then raises the event.
    /// </summary>
    private void SelectionChanged()
    {
        var targetEvent = Element.Event;
        if (targetEvent == null)
        {
            return;
        }
        if (targetEvent.Params == null || targetEvent.Params.Count < 1)
        {
            targetEvent.Params = new List<Param> { new Param() };
        }
        targetEvent.Params[0].Value = String.Join(",", mSelectedSections.ToArray());
        Raise(targetEvent);
    }

    /// <summary>
    /// Crops the flat rect from the texture capture; when that capture never ran there is nothing
    /// to crop.
    /// </summary>
    protected override void ApplyCrop(Bounds? bounds)
    {
        if (mNineRect == null)
        {
            return;
        }
        // The crop is computed from the rect's own game object.
        mNineRect.CropRect = mNineRect.gameObject.BoundsToRect(bounds);
    }
}
