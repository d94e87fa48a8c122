using UnityEngine;
using System;
using System.Collections.Generic;
using evvoLin.Platform.Entity;

/// <summary>
///   Встаивается в глобальену сцену.
///   Состоит из элементов куданужно добавить графикитп, сами графики, и границы времени графика.
/// </summary>
public abstract class BoxGrid : MonoBehaviour
{
    #region Unity references

    /// BoxCollection должен вставляться в этот GameObject.
    public GameObject BoxCollectionGameObject;

    /// Нижняя граница графика. GraphHeight - GraphBottom = вертикальный размер графика
    /// <br> При выравнивании по верху, используестя для коррекции положения записей из-за выравнивания
    public GameObject GraphBottom;

    /// Верхняя граница графика. GraphHeight - GraphBottom = вертикальный размер графика
    /// <br> При выравнивании по верху, используестя для коррекции положения записей из-за выравнивания
    public GameObject GraphTop;

    /// Подписи отображающие даты
    public GameObject DateLabelGameObject;

    /// Подписи отображающие номера часов
    public GameObject HourLabelGameObject;

    /// Горизонтальные линии всех графиков
    public GameObject HorizontalLinesGameObject;

    /// Выделенные горизонтальные линии всех графиков. Обычно ставится 0, 10, 20 и т.п.
    public GameObject HorizontalDarkLinesGameObject;

    #endregion

    /// <summary>
    /// Больший масштаб в пикселях для соргетствия раозмеру в юнитах.
    /// </summary>
    protected abstract float BaseScale { get; }

    /// <summary>
    /// Размер одной клетки графика в юнитах.
    /// </summary>
    protected float BoxDefaultScale = 1.073f;

    protected float GroupLines;
    protected float TopYValue;
    protected float LineInterval;

    protected BoxCollection mBoxCollection;
    protected LabelCollection mLabelCollection;
    protected LabelCollection mHourCollection;

    protected LineCollection mHorizontalLineCollection;
    protected LineCollection mHorizontalDarkLineCollection;

    protected bool mBottomAligned = true;

    /// <summary>
    /// Данные о графике: верхняя граница, интервал линий, данные записей
    /// </summary>
    private DishGraph mColumnsData;

    /// <summary>
    /// Даты для подписей.
    /// </summary>
    protected abstract List<String> DateLabels { get; }

    /// <summary>
    /// Часы для подписей.
    /// </summary>
    protected abstract List<String> HourLabels { get; }

    /// <summary>
    /// Записи текущего графика.
    /// </summary>
    protected abstract List<DishGraphValue> CurrentData { get; }

    /// <summary>
    /// Должен создавать заголовок графика (его подпись и единицы в которых размер/скорость/...).
    /// </summary>
    protected abstract void createHeaderText();

    /// <summary>
    /// Включает анимацию появления колонок.
    /// <br> Если наследник переопределяет на true, то CurrentData должно возвращать исторические данные, так как анимация работает от нуля до текущих значений. 
    /// <br> Иначе возможны странные визуальные эффекты.
    /// </summary>
    protected virtual bool UseAnimation { get { return true; } }

    /// <summary>
    /// Высота графика, расстояние между GraphTop и GraphBottom.
    /// </summary>
    protected float GraphHeight { get { return (GraphTop.transform.localPosition - GraphBottom.transform.localPosition).y; } }

    /// <summary>
    /// При BottomAligned = false сдвигает граифк на его высоту вверх.
    /// </summary>
    protected Vector3 GraphOffset { get { return new Vector3(0, mBottomAligned ? 0 : GraphHeight, 0); } }

    /// <summary>
    /// Определяет выравнивание графика. GraphBottom не меняет положение, 
    /// зато все остальные элементы переезжают на свою высоту вверх.
    /// </summary>
    public bool BottomAligned
    {
        // Works only after ColumnsData has been assigned once, because createBoxCollection is what
        // fills mBoxCollection; before that the setter throws NullReferenceException.
        set
        {
            mBottomAligned = value;
            mBoxCollection.BottomAligned = value;
        }
    }

    /// <summary>
    /// Показывать трудозатраты или нет.
    /// </summary>
    protected virtual bool ShowWorkTime { get { return true; } }

    /// <summary>
    /// При BottomAligned = false сдвигает горизонтальные линии гарфика на LineInterval вверх.
    /// </summary>
    protected virtual Vector3 LineOffset { get { return new Vector3(0, mBottomAligned ? LineInterval : -LineInterval, 0); } }

    /// <summary>
    /// Количество линий графика.
    /// </summary>
    protected float LineCount { get { return TopYValue * BoxDefaultScale / GroupLines; } }

    /// <summary>
    /// Возвращает данные графика.
    /// </summary>
    public DishGraph ColumnsData
    {
        get { return mColumnsData; }
        set
        {
            // A null value becomes an empty DishGraph, so refresh can still read LineInterval and
            // Max.
            if (value == null) value = new DishGraph();
            mColumnsData = value; 
            refresh();
        }
    }

    /// <summary>
    /// Обновляет расположение всех вспомогательных элементов.
    /// </summary>
    private void refresh()
    {
        // GroupLines and TopYValue must be set before LineInterval, because LineCount reads both.
        // Example: Max 100, LineInterval 10, BoxDefaultScale 1.073 give LineCount 10.73; with
        // GraphHeight 2 the spacing is about 0.186.
        GroupLines = ColumnsData.LineInterval;
        TopYValue = ColumnsData.Max;
        LineInterval = GraphHeight / LineCount;

        // Lines and hour labels are built after the line spacing is known, because LineOffset
        // depends on LineInterval. The header comes last, once everything else is laid out.
        createBoxCollection();
        createHorizontalLines();
        createHourLabelCollection();
        createDateLabelCollection();
        createHeaderText();

    }

    /// <summary>
    /// Обновляет данные о колонках графика.
    /// </summary>
    private void createBoxCollection()
    {
        // BoxCollectionGameObject must carry a BoxCollection. Its settings are pushed before
        // SetData and Refresh, so the refresh already uses them.
        mBoxCollection = BoxCollectionGameObject.GetComponent<BoxCollection>();
        mBoxCollection.TopYValue = TopYValue;
        mBoxCollection.UseAnimation = UseAnimation;
        mBoxCollection.BottomAligned = mBottomAligned;
        mBoxCollection.BaseScale = BaseScale;
        mBoxCollection.GraphOffset = GraphOffset;
        mBoxCollection.ShowWorkTime = ShowWorkTime;
        mBoxCollection.SetData(CurrentData);
        mBoxCollection.Refresh();
    }

    /// <summary>
    /// Создает подписи с датами.
    /// </summary>
    private void createDateLabelCollection()
    {
        // The object is reparented to this grid with identity rotation and unit scale, so it
        // follows the grid's transform rather than its previous parent's.
        DateLabelGameObject.transform.parent = gameObject.transform;
        DateLabelGameObject.MoveToLayer(gameObject);
        DateLabelGameObject.transform.localRotation = Quaternion.identity;
        DateLabelGameObject.transform.localScale = Vector3.one;
        mLabelCollection = DateLabelGameObject.GetComponent<LabelCollection>();
        mLabelCollection.SetData(DateLabels);
    }

    /// <summary>
    /// Создает подписи с часами (0,10,20, .... 1000,2000)
    /// </summary>
    protected void createHourLabelCollection()
    {
        HourLabelGameObject.transform.parent = gameObject.transform;
        HourLabelGameObject.MoveToLayer(gameObject);
        HourLabelGameObject.transform.localRotation = Quaternion.identity;
        HourLabelGameObject.transform.localScale = Vector3.one;

        // The AxisText child is optional and FindChild returns null without it. Its y keeps its
        // size but takes the sign of the alignment: 0.05 stays 0.05 when bottom aligned and
        // becomes -0.05 otherwise.
        var t = HourLabelGameObject.transform.FindChild("AxisText");

        if (t != null)
        {
            var v = t.localPosition;
            t.localPosition = new Vector3(v.x, mBottomAligned ? Mathf.Abs(v.y) : -Mathf.Abs(v.y), v.z);
        }

        mHourCollection = HourLabelGameObject.GetComponent<LabelCollection>();
        // LineOffset is +LineInterval when bottom aligned and -LineInterval otherwise, so labels
        // step downward in top alignment.
        mHourCollection.Offset = LineOffset;
        mHourCollection.FirstLabelOffset = 1f;
        mHourCollection.SetData(HourLabels);
    }

    /// <summary>
    /// Создает горзионтальные линии графика.
    /// </summary>
    protected void createHorizontalLines()
    {
        HorizontalLinesGameObject.transform.parent = gameObject.transform;
        HorizontalLinesGameObject.MoveToLayer(gameObject);
        HorizontalLinesGameObject.transform.localRotation = Quaternion.identity;
        HorizontalLinesGameObject.transform.localScale = Vector3.one;
        mHorizontalLineCollection = HorizontalLinesGameObject.GetComponent<LineCollection>();
        mHorizontalLineCollection.Offset = LineOffset;
        // Ceiling keeps a line for a partial last interval: 10.73 gives 11 lines. GroupLines must
        // not be zero, or the float division makes LineCount infinite.
        mHorizontalLineCollection.SetData((int)Math.Ceiling(LineCount), "HorizontalLine");

        // A UnityEngine.Object converts to false when unassigned or destroyed, so the dark lines
        // are optional.
        if (HorizontalDarkLinesGameObject == false) return;
        HorizontalDarkLinesGameObject.transform.parent = gameObject.transform;
        HorizontalDarkLinesGameObject.MoveToLayer(gameObject);
        HorizontalDarkLinesGameObject.transform.localRotation = Quaternion.identity;
        HorizontalDarkLinesGameObject.transform.localScale = Vector3.one;
        mHorizontalDarkLineCollection = HorizontalDarkLinesGameObject.GetComponent<LineCollection>();
        mHorizontalDarkLineCollection.Offset = LineOffset;
        mHorizontalDarkLineCollection.FirstLineOffset = .5f;
        mHorizontalDarkLineCollection.SetData((int)Math.Ceiling(LineCount), "HorizontalLineDark");
    }
}
