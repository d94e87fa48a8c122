/*
 * Builds the axis strip of a Gantt chart as clickable 3D text labels. It has two modes. In date
 * mode each date becomes a mark placed along the axis in proportion to its time. In service mode
 * each service becomes a label laid out left to right, with a row of sub-service panels under it.
 * SetDates or SetServices stores the input, resets the lookup dictionaries with null objects and
 * creates the background panel through OnAfterChildren; OnSetupView then creates the objects,
 * fills the dictionaries and sizes the background. ApplyCrop passes a clipping rectangle to every
 * material, and clicks raise the item's Event on the stored control.
 */
using Assets.Platform.Scripts.Core;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.Presentation;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Color = UnityEngine.Color;
using TextAlignment = UnityEngine.TextAlignment;
using TextAnchor = UnityEngine.TextAnchor;

/// <summary>
/// Компонент, описывающий ось диаграммы Ганта
/// </summary>
class GanttGraphAxis : ScrollPanelControlScript
{
    /// <summary>
    /// True after SetDates and false after SetServices; OnSetupView uses it to choose which layout
    /// to build.
    /// </summary>
    bool mUseDates;
    /// <summary>
    /// Keys are the dates passed to SetDates; each value stays null until OnSetupView creates the
    /// label for that date.
    /// </summary>
    Dictionary<GantDate, GameObject> mDates = new Dictionary<GantDate, GameObject>();
    Dictionary<GantService, GameObject> mServices = new Dictionary<GantService, GameObject>();
    /// <summary>
    /// Filled only in service mode; ApplyCrop walks its values to clip each panel and its text.
    /// </summary>
    Dictionary<GantSubservice, GanttSubService> mSubServices = new Dictionary<GantSubservice, GanttSubService>();
    GanttPanel mBackground;
    /// <summary>
    /// Remembers the highlighted label so SelectDate can turn it back to white before highlighting
    /// another one.
    /// </summary>
    GameObject mSelectedDateObject;
    /// <summary>
    /// The time span that fits in the visible axis length; positions and the stretched axis size
    /// are computed as ratios to it.
    /// </summary>
    TimeSpan mGanttAreaWidth;
    DateTime mStartDate;
    DateTime mEndDate;
    IElementView mGanttControl;
    /// <summary>
    /// The number of service slots that fit in the visible width; service mode divides the axis
    /// width by it.
    /// </summary>
    int mVisibleServices;

    /// <summary>
    /// Задать массив дат на основе времени (нижняя планка временная шкала)
    /// </summary>
    /// <param name="dates"></param>
    /// <param name="ganttControl"></param>
    /// <param name="startDate"></param>
    /// <param name="endDate"></param>
    /// <param name="ganttAreaWidth"></param>
    public void SetDates(List<GantDate> dates, IElementView ganttControl, DateTime startDate, DateTime endDate, TimeSpan ganttAreaWidth)
    {
        mGanttControl = ganttControl;
        mUseDates = true;
        // Each date starts with a null label. If the same key appears twice, ToDictionary throws.
        mDates = dates.ToDictionary(date => date, date => (GameObject) null);
        mStartDate = startDate;
        mEndDate = endDate;
        mGanttAreaWidth = ganttAreaWidth;
        // Each call creates a new background panel instance.
        OnAfterChildren();
    }

    /// <summary>
    /// Задать массив названий услуг (нижняя планка по услугам)
    /// </summary>
    /// <param name="services"></param>
    /// <param name="ganttControl"></param>
    /// <param name="visibleServices"></param>
    public void SetServices(List<GantService> services, IElementView ganttControl, int visibleServices)
    {
        mGanttControl = ganttControl;
        mUseDates = false;
        // Each service starts with a null label until OnSetupView creates it; a repeated key makes
        // ToDictionary throw.
        mServices = services.ToDictionary(service => service, service => (GameObject) null);
        mVisibleServices = visibleServices;
        OnAfterChildren();
    }

    /// <summary>
    /// Выделить дату в нижней планке
    /// </summary>
    /// <param name="dateId"></param>
    public void SelectDate(string dateId)
    {
        // When nothing matches, FirstOrDefault returns a pair whose value is null. Before
        // OnSetupView runs, every value is null. In both cases Unity's null-to-false conversion
        // makes the method return.
        var date = mDates.FirstOrDefault(d => d.Key.Date == dateId);
        if (!date.Value)
            return;

        if (mSelectedDateObject)
            mSelectedDateObject.GetComponent<Renderer>().material.SetColor("_Color", new Color32(255, 255, 255, 255));
        // The selected label is tinted light blue, and its object is kept for the next reset.
        date.Value.GetComponent<Renderer>().material.SetColor("_Color", new Color32(0, 171, 255, 255));
        mSelectedDateObject = date.Value;
    }

    /// <summary>
    /// Выделить ближайшую дату к заданной задатой позиции (в глобальных координатах)
    /// </summary>
    /// <param name="globalPosition"></param>
    public void SelectClosestDate(Vector3 globalPosition)
    {
        // Picks the date whose label is nearest to the world point. It then raises that date's
        // Event on the control instead of highlighting the label directly.
        var date = mDates.MinBy(pair => Vector3.Distance(pair.Value.transform.position, globalPosition));
        if (date.Key != null)
            SceneScript.Instance.Raise(mGanttControl, date.Key.Event);
    }

    /// <summary>
    /// Lays out the labels for the current mode, then sizes the background to actualSize.
    /// actualSize can be stretched beyond ActualSize so that the full axis can be scrolled.
    /// </summary>
    protected override void OnSetupView(ScrollPanelControl model)
    {
        // Actual размеры оси
        var actualSize = ActualSize;

        if (mUseDates)
        {
            // Вычислить соотношение ганттовского времени
            float startDate = mStartDate.Ticks, endDate = mEndDate.Ticks;
            var ganttAreaWidth = mGanttAreaWidth.Ticks;
            // A vertical axis is stretched along y and a horizontal axis along x.
            if (Element.Vertical)
                actualSize.y *= (endDate - startDate) / ganttAreaWidth;
            else
                actualSize.x *= (endDate - startDate) / ganttAreaWidth;

            // Размера шрифта текста
            float textSize = Element.Horizontal ? ActualSize.y / 6 : ActualSize.x / 4;

            // Опции текста
            TextOptions3D textOptions = new TextOptions3D 
            { 
                Alignment = TextAlignment.Center, 
                Anchor = TextAnchor.MiddleCenter, 
                Color = Color.white, 
                Size = textSize, 
                ExtrudeDepth = textSize / 10, 
                Material = "GanttTextCrop",
                LineSpacing = 1,
            };

            // Для каждой даты
            foreach (var eventDate in mDates.Keys.ToList())
            {
                // Спарсить тики в разметку шкалы
                float date = Helper.ParseRDate(eventDate.Date, "yyyy-MM-dd").Ticks;
                // Fraction of the visible width from the start date. For example, a date 5 days
                // after the start with a 10-day width gives 0.5, so a horizontal mark lands at
                // half of ActualSize.x. Values above 1 lie in the scrolled-off part.
                float positionByTime = (date - startDate) / ganttAreaWidth;

                // Вычислить позицию отметки на шкале
                float x = Element.Horizontal ? ActualSize.x * positionByTime : ActualSize.x / 2; 
                // On a horizontal axis, marks sit at one third of the height. On a vertical axis
                // they are centred across the width.
                float y = Element.Horizontal ? ActualSize.y / 3 : ActualSize.y * positionByTime;

                // Создать отметку на шкале
                var dateObject = TextFactory.GetText(eventDate.Title, 
                    new Vector3(x, y, ActualSize.z / 2.01f), Quaternion.Euler(Element.Horizontal ? 45 : 0, 0, 0), textOptions);
                // Raising the label's render queue makes Unity draw it after the background, so
                // the text stays on top.
                dateObject.GetComponent<Renderer>().material.renderQueue += 5;
                dateObject.SetParent(mRoot, true);

                // Добавить хэндлер на ивент отметки
                InputMaster.Instance.AddPointClickEventHandler(dateObject.AddComponent<BoxCollider>(), (col, args) => SceneScript.Instance.Raise(mGanttControl, eventDate.Event));

                // Запомнить созданную отметку в предке
                mDates[eventDate] = dateObject;
            }
        }
        else
        {
            // Размер шрифта текста
            float textSize = Element.Horizontal ? ActualSize.y / 3 : ActualSize.x / 5;

            // Опции текста
            TextOptions3D textOptions = new TextOptions3D
            {
                Alignment = TextAlignment.Center,
                Anchor = TextAnchor.MiddleCenter,
                Color = Color.white,
                Size = textSize,
                ExtrudeDepth = textSize / 10,
                Material = "GanttTextCrop",
                LineSpacing = 1,
            };

            // Опции для текста у правого бока подсервиса
            TextOptions3D subserviceTextOptions = new TextOptions3D
            {
                Alignment = TextAlignment.Center,
                Anchor = TextAnchor.MiddleCenter,
                Color = Color.white,
                Size = textSize / 2,
                ExtrudeDepth = textSize / 10,
                Material = "GanttTextCrop",
                LineSpacing = 1,
            };

            // Смещение каждой отметки в прогрессии
            var offset = new Vector3(0, ActualSize.y / 3, ActualSize.z / 4);
            
            // Вычислить размер оси
            actualSize.x *= mServices.Keys.Select(service => Mathf.Max((float) service.SubServices.Count, 1)).Sum() / mVisibleServices;
            
            // Пройтись по всем итемам
            foreach (var service in mServices.Keys.ToList())
            {
                // Посчитать размер этой оси
                var subservicesCount = Mathf.Max(service.SubServices.Count, 1);
                // A service takes one slot per sub-service, with at least one slot. For example,
                // ActualSize.x 12, 4 visible slots and 3 sub-services give 12/4*3 = 9.
                var totalWidth = ActualSize.x / mVisibleServices * subservicesCount;

                // Обновить позицию смещения
                offset.x += totalWidth / 2;

                // Создать текст отметки
                var serviceObject = TextFactory.GetText(service.Title, offset, Quaternion.Euler(45, 0, 0), textOptions);
                // Same render queue offset as the date labels, so service text draws over the
                // background.
                serviceObject.GetComponent<Renderer>().material.renderQueue += 5;
                serviceObject.SetParent(mRoot, true);

                // Созранить объект
                mServices[service] = serviceObject;

                // Добавить хэндлер на ивент отметки
                InputMaster.Instance.AddPointClickEventHandler(serviceObject.AddComponent<BoxCollider>(), (col, args) => SceneScript.Instance.Raise(mGanttControl, service.Event));

                // Вычислить смещение первого подсервиса
                var subserviceOffset = new Vector3(-totalWidth * (service.SubServices.Count - 1) / (service.SubServices.Count * 2), ActualSize.y / 2, 0);

                // Создать подсервисы
                foreach (var subservice in service.SubServices)
                {
                    // Создать подсервис
                    var subserviceObject = UnityEngine.Object.Instantiate(Resources.Load<GanttSubService>("Prefabs/GanttSubService"));
                    // Plus 4 here and plus 5 on the text keeps each sub-service caption drawn over
                    // its own panel.
                    subserviceObject.SubServicePanel.GetComponent<Renderer>().material.renderQueue += 4;
                    subserviceObject.transform.localPosition = subserviceOffset;

                    // Подогнать его под размер
                    var bounds = new Bounds(
                        new Vector3(0, 0, ActualSize.z * 0.05f), 
                        new Vector3(totalWidth / service.SubServices.Count, ActualSize.y / 2, ActualSize.z) * 0.98f);
                    // The panel is fitted to a box one slot wide, half the axis height and the
                    // full depth, then shrunk to 98% so neighbouring panels keep a gap.
                    subserviceObject.SubServicePanel.AlignToBounds(bounds);
                    subserviceObject.gameObject.SetParent(serviceObject, true);
                    // A local rotation of -45 degrees about X counters the 45 degree tilt of the
                    // service label, which is now the parent.
                    subserviceObject.transform.localRotation = Quaternion.Euler(-45, 0, 0);

                    // Созранить объект
                    mSubServices[subservice] = subserviceObject;

                    // Создать текст
                    var textSubObject = TextFactory.GetText(subservice.Title, Vector3.zero, Quaternion.identity, subserviceTextOptions);
                    textSubObject.GetComponent<Renderer>().material.renderQueue += 5;
                    // TextRoot is stored here because ApplyCrop reads it from every sub-service to
                    // clip the caption.
                    subserviceObject.TextRoot = textSubObject;
                    textSubObject.SetParent(subserviceObject.gameObject, true);

                    // Добавить хэндлер на ивент отметки
                    InputMaster.Instance.AddPointClickEventHandler(textSubObject.AddComponent<BoxCollider>(), (col, args) => SceneScript.Instance.Raise(mGanttControl, subservice.Event));

                    // Сместить позицию подсервиса
                    subserviceOffset.x += totalWidth / service.SubServices.Count;
                }

                // Сместить позицию сервиса
                offset.x += totalWidth / 2;
            }
        }

        // Подогнать графику под размер сервиса
        if (Element.Horizontal)
            mBackground.Quad.GetComponent<MeshRenderer>().enabled = false;
        // The line is hidden in both modes, and the quad is hidden only on a horizontal axis.
        mBackground.Line.GetComponent<MeshRenderer>().enabled = false;
        // The background is sized to the stretched actualSize. Because GetChildBoundsInternal
        // reads its mesh bounds, the scrollable content covers the whole axis.
        mBackground.Arrange(new Vector3(0, 0, ActualSize.z / 2), actualSize);
        base.OnSetupView(model);
    }

    #region scroll panel overrides
    /// <summary>
    /// Creates the grey, 0.9-alpha background from the crop panel prefab and parents it under
    /// mRoot. A new instance is made on every call.
    /// </summary>
    protected override void OnAfterChildren()
    {
        base.OnAfterChildren();

        mBackground = UnityEngine.Object.Instantiate(Resources.Load<GanttPanel>("Prefabs/GanttCropPanel"));
        mBackground.Quad.GetComponent<Renderer>().material.SetVector("_ScaleOffset", new Vector4(1, 1, 0, 0));
        mBackground.Quad.GetComponent<Renderer>().material.SetFloat("_Alpha", 0.9f);
        mBackground.SetColor(new Color32(190, 190, 190, 255));
        mBackground.gameObject.SetParent(mRoot, true);
    }

    /// <summary>
    /// Packs the crop rectangle into a Color, with r and g holding min x and y and b and a holding
    /// max x and y, and writes it to the _CropBounds property of every created material. Without
    /// bounds, only the base crop runs.
    /// </summary>
    protected override void ApplyCrop(Bounds? bounds)
    {
        base.ApplyCrop(bounds);

        if (!bounds.HasValue)
            return;

        // Создать границы обрезки для оси
        var min = bounds.Value.min;
        var max = bounds.Value.max;
        var cropBounds = new Color(min.x, min.y, max.x, max.y);
        mBackground.SetCropBounds(cropBounds);

        // Создать границы обрезки для всех сабсервисов
        foreach (var subserviceObject in mSubServices.Values)
        {
            // The panel and the caption each have their own material, so both need the rectangle.
            subserviceObject.SubServicePanel.GetComponent<Renderer>().material.SetColor("_CropBounds", cropBounds);
            subserviceObject.TextRoot.GetComponent<Renderer>().material.SetColor("_CropBounds", cropBounds);
        }

        // Создать границы обрезки для всех сервисов
        foreach (var serviceObject in mServices.Values)
            serviceObject.GetComponent<Renderer>().material.SetColor("_CropBounds", cropBounds);

        // Создать границы обрезки для всех дат
        foreach (var dateObject in mDates.Values)
            dateObject.GetComponent<Renderer>().material.SetColor("_CropBounds", cropBounds);
    }

    /// <summary>
    /// The content bounds are the background quad's mesh bounds, converted into the parent's local
    /// space. They cover the stretched axis length set in OnSetupView.
    /// </summary>
    protected override Bounds GetChildBoundsInternal()
    {
        return ExtensionHelpers.BoundsToLocal(transform.parent.gameObject, mBackground.Quad.GetMeshBounds()).Value;
    }
    #endregion
}
