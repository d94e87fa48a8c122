/*
 * Draws a region's detail card under a root object. The constructor builds the fixed widgets once,
 * UpdateData fills them from an InfoRegionControl and rebuilds the per-group text rows, and
 * UpdateLayout places those rows according to the collapsed flag. The coloured bar is made of five
 * 240-wide strips at one spot, each cropped to a length in proportion to the green, yellow, red,
 * crimson or gray count. Clicking the collapse arrow or its caption flips the flag and reruns
 * UpdateLayout. Group headers stay visible while their value lines are hidden or shown, and the
 * background grows to fit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Platform.Scripts.Core;
using evvoLin.Platform.Entity;
using UnityEngine;
using Color = UnityEngine.Color;
using LinqExtensions = evvoLin.Platform.Common.LinqExtensions;

/// <summary> Таблица просмотра деталей региона </summary>
class RegionTable
{
    /// <summary> размер текста </summary>
    private const int STextSize = 8;
    private const int XSTextSize = 7;
    private const int XXSTextSize = 6;
    /// <summary> Корневой объект </summary>
    private GameObject mRoot;
    /// <summary> Фоновая картинка </summary>
    private NineRect mBackground;
    /// <summary> Миниатюра </summary>
    private NineRect mImage;
    /// <summary> Кнопка сворачивания таблицы </summary>
    private NineRect mCollapseButton;
    /// <summary> Название региона </summary>
    private NineRect mRegionNameText;
    /// <summary> Уникальных пациентов </summary>
    private NineRect mUniquePatients;
    /// <summary> Количество уникальных пациентов </summary>
    private NineRect mUniquePatientsCount;
    /// <summary> Сгруппированные заголовок + значение </summary>
    private Dictionary<NineRect, List<NineRect>> mGroups;
    /// <summary> Группы и вывод их количества </summary>
    private Dictionary<string, NineRect> mCounts;


    /// <summary>
    /// The five bar strips are stacked at the same spot, and UpdateData crops each one to its share
    /// so they sit side by side.
    /// </summary>
    private NineRect mGray;

    private NineRect mGreen;

    private NineRect mYellow;

    private NineRect mRed;

    private NineRect mCrimson;

    private NineRect mWhite;

    /// <summary>
    /// Number labels drawn over the green, yellow, red and crimson legend squares. Gray has no
    /// count label.
    /// </summary>
    private NineRect mGreenCount;

    private NineRect mYellowCount;

    private NineRect mRedCount;

    private NineRect mCrimsonCount;

    /// <summary> Флаг сжатия </summary>
    private bool mIsCollapsed = true;

    /// <summary> Конструктор </summary>
    /// <param name="root">ГО для корневого объекта</param>
    public RegionTable(GameObject root)
    {
        this.mRoot = root;

        // Every widget, including the two group dictionaries that UpdateData clears, exists once
        // the constructor returns.
        this.SetupLayout();
    }

    /// <summary>
    /// Refills the card for a region. It can be called repeatedly, because each call destroys the
    /// previous group rows before creating new ones.
    /// </summary>
    public void UpdateData(InfoRegionControl selectedRegionData)
    {
        // Only the first RegionInfo group is used. Its Name acts as a format string whose {0}
        // receives the first value's Value, and the title is empty when the group is absent.
        var regionInfo = selectedRegionData.InfoGroup.FirstOrDefault(c => c.Type == InfoGroupType.RegionInfo);
        this.mRegionNameText.Text = regionInfo == null ? string.Empty : string.Format(regionInfo.Name, regionInfo.InfoValue.Select(c => c.Value).FirstOrDefault());
        var uniquePatients = selectedRegionData.InfoGroup.FirstOrDefault(c => c.Type == InfoGroupType.UniquePatients);
        this.mUniquePatients.Text = uniquePatients == null ? string.Empty : uniquePatients.Name.ReplaceNToNewLine();
        // Shows only the first value, and stays empty when the group or its value list is missing
        // or the list is empty.
        this.mUniquePatientsCount.Text = uniquePatients == null || uniquePatients.InfoValue == null || uniquePatients.InfoValue.Count == 0 ? String.Empty : uniquePatients.InfoValue[0].Value;
        // The thumbnail skin is picked by the region's colour, replacing the gray image set in
        // SetupLayout.
        string imageName = string.Format("ZALNELIX_GirlInfomat_{0}", selectedRegionData.ColorIndex.GetColorName());
        this.mImage.Skin = Skinner.GetSkin(imageName);


        // Pixel width of the full bar, matching the 240-wide strips created in SetupLayout.
        int length = 240;
        var sum = selectedRegionData.Bar.Green + selectedRegionData.Bar.Yellow + selectedRegionData.Bar.Red +
                  selectedRegionData.Bar.Crimson + selectedRegionData.Bar.Gray;
        // Scale from counts to pixels. With counts summing to 120, widthFactor is 2, so Green 30
        // yields a strip 60 wide.
        var widthFactor = sum > 0 ? length/ sum : 0;
        var widthGreen = (int)(selectedRegionData.Bar.Green * widthFactor);
        var widthYellow =  (int)(selectedRegionData.Bar.Yellow * widthFactor);
        var widthRed = (int)(selectedRegionData.Bar.Red * widthFactor);
        var widthCrimson =  (int)(selectedRegionData.Bar.Crimson * widthFactor);
        // With no counts at all the factor is 0, every coloured strip gets width 0 and gray fills
        // the whole 240, drawing an empty bar.
        var widthGray = widthFactor == 0 ? length :(int)(selectedRegionData.Bar.Gray * widthFactor);
        this.mGreen.CropRect = new IntRect(0, 0, widthGreen, 4);
        // Each crop begins at the sum of the widths before it, which fixes the order green,
        // yellow, red, crimson, gray. Every strip is 4 high.
        this.mYellow.CropRect = new IntRect(widthGreen, 0, widthYellow, 4);
        this.mRed.CropRect = new IntRect(widthGreen + widthYellow, 0, widthRed, 4);
        this.mCrimson.CropRect = new IntRect(widthGreen + widthYellow + widthRed, 0, widthCrimson, 4);
        this.mGray.CropRect = new IntRect(widthGreen + widthYellow + widthRed + widthCrimson, 0, widthGray, 4);

        // The legend shows the raw counts, not the pixel widths.
        this.mGreenCount.Text = selectedRegionData.Bar.Green.ToString();
        this.mYellowCount.Text = selectedRegionData.Bar.Yellow.ToString();
        this.mRedCount.Text = selectedRegionData.Bar.Red.ToString();
        this.mCrimsonCount.Text = selectedRegionData.Bar.Crimson.ToString();

        // Row counter shared by headers and value lines. It restarts at 0 on every call.
        var index = 0;
        // Old headers and their value lines are destroyed before new ones are made. Unity's null
        // checks on gameObject skip objects that are already gone.
        LinqExtensions.ForEach(
            mGroups,
            group =>
            {
                if (group.Key != null)
                {
                    if (group.Key.gameObject != null)
                    {
                        UnityEngine.Object.Destroy(group.Key.gameObject);
                    }
                }
                group.Value.ForEach(rect =>
                                    {
                                        if (rect != null)
                                        {
                                            if (rect.gameObject != null)
                                            {
                                                UnityEngine.Object.Destroy(rect.gameObject);
                                            }
                                        }
                                    });
            });
        // Cleared right away so UpdateLayout sees only the rows built below.
        this.mGroups.Clear();
        LinqExtensions.ForEach(this.mCounts, item =>
        {
            if (item.Value != null)
            {
                if (item.Value.gameObject != null)
                {
                    UnityEngine.Object.Destroy(item.Value.gameObject);
                }
            }
        });
        this.mCounts.Clear();
        // ObjectCommon groups are laid out first, then BranchInfo groups.
        var infoGroups = selectedRegionData.InfoGroup.Where(c => c.Type == InfoGroupType.ObjectCommon);
        var branchInfo = selectedRegionData.InfoGroup.Where(c => c.Type == InfoGroupType.BranchInfo);
        foreach (var groups in new[] { infoGroups, branchInfo })
        {
            foreach (var infoGroup in groups)
            {
                // A header and its count share a row at y 170 + 25 × index. Index advances after
                // the count and again for each value line. For example, a first group with two
                // values puts its header at 170, its values at 195 and 220, and the next header at
                // 245.
                var header = GetDocObject(infoGroup.Name, new IntSize(100, 25), new Vector3(110, 170 + 25 * index, -0.2f), this.mRoot);
                var countText = NineUI.CreateText(new IntSize(100, 25), infoGroup.Count.ToString(), new Vector3(220, 170 + 25 * index++, -0.2f), HorizontalAlignment.Left, VerticalAlignment.Center, Color.white, STextSize, this.mRoot);

                this.mGroups.Add(header, new List<NineRect>());

                // Value lines are wider (330) and indented to x 40 under their header.
                infoGroup.InfoValue.ForEach(c => this.mGroups[header].Add(GetDocObject(c.Value, new IntSize(330, 25), new Vector3(40, 170 + 25 * index++, -0.2f), this.mRoot)));

                // Count labels are keyed by header text, so two groups with the same name would
                // make Add throw.
                this.mCounts.Add(header.Text, countText);
            }
        }

        // Applies the current collapsed state to the new rows, which overrides the positions set
        // above, and resizes the background.
        this.UpdateLayout();
    }

    /// <summary> Настройка начального макета </summary>
    private void SetupLayout()
    {
        this.mGroups = new Dictionary<NineRect, List<NineRect>>();
        this.mCounts = new Dictionary<string, NineRect>();

        // The background starts 150 high, and UpdateLayout sets its height from then on.
        this.mBackground = NineUI.CreateImage(new IntSize(400, 150), "ZALNELIX_frame", new Vector3(), false, this.mRoot);
        // Stays gray until UpdateData picks the region's colour.
        this.mImage = NineUI.CreateImage(new IntSize(60, 90), "ZALNELIX_GirlInfomat_Gray", new Vector3(20f, 20f, -0.1f), false, this.mRoot);

        this.mRegionNameText = NineUI.CreateText(new IntSize(160, 30), "Участок N -", new Vector3(110, 10f, -0.2f), HorizontalAlignment.Left, VerticalAlignment.Center, Color.yellow, STextSize, this.mRoot);
        this.mUniquePatients = NineUI.CreateText(new IntSize(160, 30), "Уникальные пациенты", new Vector3(110, 38, -0.2f), HorizontalAlignment.Left, VerticalAlignment.Center, Color.white, XSTextSize, this.mRoot);
        this.mUniquePatientsCount = NineUI.CreateText(new IntSize(80, 30), "N", new Vector3(260, 38, -0.2f), HorizontalAlignment.Center, VerticalAlignment.Center, Color.white, XSTextSize, this.mRoot);
        
        this.mGreen = NineUI.CreateImage(new IntSize(240, 4), "ZALNELIX_listpost_indicator_green", new Vector3(100, 70, -0.1f), false, this.mRoot);
        this.mYellow = NineUI.CreateImage(new IntSize(240, 4), "ZALNELIX_listpost_indicator_yellow", new Vector3(100, 70, -0.1f), false, this.mRoot);
        this.mRed = NineUI.CreateImage(new IntSize(240, 4), "ZALNELIX_listpost_indicator_red", new Vector3(100, 70, -0.1f), false, this.mRoot);
        this.mCrimson = NineUI.CreateImage(new IntSize(240, 4), "ZALNELIX_listpost_indicator_brown", new Vector3(100, 70, -0.1f), false, this.mRoot);
        this.mGray = NineUI.CreateImage(new IntSize(240, 4), "ZALNELIX_listpost_indicator_gray", new Vector3(100, 70, -0.1f), false, this.mRoot);

        // Legend squares are spaced 65 apart from x 100. They are not stored because they never
        // change.
        NineUI.CreateImage(new IntSize(55, 20), "ZALNELIX_Inquisition_Info_GreenSquare", new Vector3(100, 88, -0.1f), false, this.mRoot);
        NineUI.CreateImage(new IntSize(55, 20), "ZALNELIX_Inquisition_Info_YellowSquare", new Vector3(165, 88, -0.1f), false, this.mRoot);
        NineUI.CreateImage(new IntSize(55, 20), "ZALNELIX_Inquisition_Info_RedSquare", new Vector3(230, 88, -0.1f), false, this.mRoot);
        NineUI.CreateImage(new IntSize(55, 20), "ZALNELIX_Inquisition_Info_CrimsonSquare", new Vector3(295, 88, -0.1f), false, this.mRoot);

        // Count labels share the squares' x positions. Green and yellow use black text, red and
        // crimson use white.
        this.mGreenCount = NineUI.CreateText(new IntSize(55, 23), "-", new Vector3(100, 88, -0.2f), HorizontalAlignment.Center, VerticalAlignment.Center, Color.black, XSTextSize, this.mRoot);
        this.mYellowCount = NineUI.CreateText(new IntSize(55, 23), "-", new Vector3(165, 88, -0.2f), HorizontalAlignment.Center, VerticalAlignment.Center, Color.black, XSTextSize, this.mRoot);
        this.mRedCount = NineUI.CreateText(new IntSize(55, 23), "-", new Vector3(230, 88, -0.2f), HorizontalAlignment.Center, VerticalAlignment.Center, Color.white, XSTextSize, this.mRoot);
        this.mCrimsonCount = NineUI.CreateText(new IntSize(55, 23), "-", new Vector3(295, 88, -0.2f), HorizontalAlignment.Center, VerticalAlignment.Center, Color.white, XSTextSize, this.mRoot);

        // A thin gray line separating the summary from the group list.
        var border = NineUI.CreateRect(new IntSize(325, 1), Skinner.DefaultSkin, this.mRoot);
        border.Position = new Vector3(22, 121, -0.1f);
        border.Colour = Color.gray;
        // The collapse arrow starts at the position used while collapsed, and its collider is
        // registered for clicks just below.
        this.mCollapseButton = NineUI.CreateImage(new IntSize(29, 16), "ZALNELIX_Inquisition_Info_CollapseDown", new Vector3(10, 140, -0.1f), true, this.mRoot);
        this.mCollapseButton.TouchScale = new Vector3(1.5f, 1.5f, 1);
        InputMaster.Instance.AddPointClickEventHandler(this.mCollapseButton.GetComponent<Collider>(), this.OnCollapseButtonClick);

        // The caption is clickable too. It gets mouse input and the same handler, so clicking
        // either the caption or the arrow toggles the list.
        var collapseText = NineUI.CreateText(new IntSize(50, 25), "Врачи", new Vector3(50f, 135f, -0.2f), HorizontalAlignment.Left, VerticalAlignment.Center, Color.white, XSTextSize, mRoot);
        collapseText.IsNeedMouse = true;
        collapseText.TouchScale = new Vector3(3, 1, 1);

        InputMaster.Instance.AddPointClickEventHandler(collapseText.GetComponent<Collider>(), OnCollapseButtonClick);
    }

    /// <summary> Обновление макета </summary>
    private void UpdateLayout()
    {
        // The arrow shows Down while collapsed and Up while expanded, and the table starts
        // collapsed.
        this.mCollapseButton.Skin = Skinner.GetSkin("ZALNELIX_Inquisition_Info_Collapse" + (this.mIsCollapsed ? "Down" : "Up"));
        // Value lines are hidden while collapsed. Headers and count labels always stay active.
        LinqExtensions.ForEach(this.mGroups, group => group.Value.ForEach(text => text.gameObject.SetActive(!this.mIsCollapsed)));
        // Rows are laid out from y 135 rather than the 170 used when they were created.
        var index = 0;
        foreach (var data in this.mGroups)
        {
            data.Key.Position = new Vector3(110, 135 + 25 * index, -0.2f);
            // The count label is looked up by header text, the same key UpdateData stored.
            this.mCounts[data.Key.Text].Position = new Vector3(220, 135 + 25 * index++, -0.2f);
            // When collapsed, index advances once per group, so headers stack at 135, 160, 185 and
            // so on.
            if (this.mIsCollapsed)
            {
                continue;
            }

            // When expanded, each value line takes the next row under its header.
            data.Value.ForEach(text => text.Position = new Vector3(40, 135 + 25 * index++, -0.2f));
        }
        if (this.mIsCollapsed)
        {
            // The collapsed height is fixed at 195 whatever the number of groups, and the arrow
            // returns to its start position.
            this.mBackground.Size = new IntSize(this.mBackground.Size.Width, 195);
            this.mCollapseButton.Position = new Vector3(10, 140, -0.1f);
        }
        else
        {
            // The expanded height is 180 plus 25 per header and value line. Two groups with three
            // values in all give 180 + 5 × 25 = 305.
            var height = 180 + (this.mGroups.Count + this.mGroups.Sum(group => group.Value.Count)) * 25;
            this.mBackground.Size = new IntSize(this.mBackground.Size.Width, height);
            // The arrow sits at the background height minus twice its own height, for example 305
            // − 2 × 16 = 273.
            this.mCollapseButton.Position = new Vector3(10, this.mBackground.Size.Height - 2 * mCollapseButton.Size.Height, -0.1f);
        }
    }
    /// <summary> Метод для создани свободного текстового поля </summary>
    /// <param name="title">Текст заголовка</param>
    private static NineRect GetDocObject(string title, IntSize intSize, Vector3 position, GameObject parentGameObject)
    {
        // Every free text row uses white, left-aligned text of size XSTextSize.
        var text = NineUI.CreateText(intSize, title, position, HorizontalAlignment.Left, VerticalAlignment.Center, Color.white, XSTextSize, parentGameObject);
        return text;
    }

    /// <summary> Обработка события клика кнопки сворачивания таблицы </summary>
    /// <param name="col">Инпут</param>
    /// <param name="args">Аргументы мыши</param>
    private void OnCollapseButtonClick(Collider col, InputMaster.PointerClickArgs args)
    {
        // Toggling only changes visibility and positions. Rows are not rebuilt.
        this.mIsCollapsed = !this.mIsCollapsed;
        this.UpdateLayout();
    }
}
