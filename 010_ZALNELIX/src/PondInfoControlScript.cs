using System;
using System.Linq;
using UnityEngine;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.BL;
using Color = UnityEngine.Color;

/// <summary>
/// Класс для отображения числа свободных для записи пациентов на определенный/выбранный день профилактику или актуальный день
/// </summary>
public class PondInfoControlScript : ControlElementView<PondInfoControl>
{
    #region Параметры отображения текста и иконок на панели

    /// <summary>
    /// Full column sprite height in panel units; it matches the 136 height the column and striped
    /// images are created with in Awake.
    /// </summary>
    private const float mColumnTotalHeight = 136.0f; //высота столбика
    /// <summary>
    /// Fraction of the full height that a 100% free ratio fills. Example: 136 * 0.8687783 ≈ 118.15
    /// units.
    /// </summary>
    private const float mColumnValue = 0.8687783f;   //мера высоты столбика
    /// <summary>
    /// Fraction of the full height always kept under the filled part, so the triangle sits above
    /// the cap even at zero free. Example: 0.06334842 * 136 ≈ 8.6 units.
    /// </summary>
    private const float mColumnOffset = 0.06334842f; //мера смещения триугольника от вершины столбика

    protected const int XLTextSize = 15;    // шрифт "очень-очень большой"
    protected const int LTextSize = 12;     // шрифт "крупный"
    protected const int MTextSize = 10;     // шрифт "средний"
    protected const int STextSize = 8;      // шрифт "маленький"
    protected const int XSTextSize = 7;     // шрифт "очень маленький"
    protected const int XXSTextSize = 6;    // шрифт "маелнький маелнький"

    #endregion

    #region Сслыки на UI элементы

    //контейнер для всех UI элементов
    private GameObject mMyContentRoot;

    // отобжение области окрашенной в пепельно-серый фон ("colBackgroundLight")
    private NineRect mBackground;

    //номер профилактики
    private NineRect mRegionNumber;
    //надпись для даты события
    private NineRect mOnDate;

    //надпись для даты события
    private NineRect mDate;
    //надпись дата события <от</до>
    private NineRect mFromDate;
    //надпись дата события <ДД.ММ.ГГГГ>
    private NineRect mDateStart;
    //надпись дата события <до</до>
    private NineRect mToDate;
    //надпись дата события <ДД.ММ.ГГГГ>
    private NineRect mDateEnd;

    //число доступных талончиков на выбранную дату 
    private NineRect mFreeTicketsNumber;
    //общее число доступных талончиков 
    private NineRect mTotalTicketsNumber;
    //надпись над столбиком
    private NineRect mTicketsText;
    //надпись под числом свободных талончиков
    private NineRect mFreeTicketsText;
    //надпись под общим числом талончиков
    private NineRect mTotalTicketsText;
    //столбик отображает отношение свободных к общему числу талончиков
    private NineRect mColumn;
    //треугольник
    private NineRect mTriangle;
    //шапка столбика, меняет цвет на темно-оранжевый, когда доступных для записи ничего не осталось
    private NineRect mCap;

    #endregion



    #region Текущие значения данных на панели

    //true - возвращает панель в активное положение
    private bool mViewMode;
    //ссылка на ячейку с которой расчитывается доступность и люденость в соответствующей ячейке
    private PondCell mSelectedCell;
    //ссылка на строку, по которой расчитывается доступность
    private PondRow mSelectedRow;
    //выбранная дата
    private string mSelectedDate;

    #endregion


    #region Обработка команд 

    /// <param name="command">Command to execute.</param>
    public override void Command(Command command)
    {
        // The "fact" branch and the StrShow branch both fall through to base.Command after the
        // switch; only an early return skips it.
        switch (command.Name)
        {
            case "fact":
                //команда используется для смены режима с обычного на актуальный
                //<запись/информация>
                Param factParam = ((EventHandlerAction)command).Params.FirstOrDefault(x => x.Key == "PondFact");
                // Without a PondFact parameter the mode stays unchanged and base.Command is not
                // called.
                if (factParam == null)
                    return;

                // Any value other than "viewMode" switches the panel to the other mode.
                mViewMode = factParam.Value.Equals("viewMode");
                // Cells are looked up by mode too, so the stored date has to be resolved again
                // once the mode flips. With no date the row total is recalculated with the new
                // mode instead.
                if (!string.IsNullOrEmpty(mSelectedDate))
                {
                    mSelectedCell = GetPondCell(mSelectedRow, mSelectedDate);
                    if (mSelectedCell == null)
                    {
                        // The chosen day has no cell in the new mode, so the numbers are blanked
                        // and the old labels and column stay as they were.
                        CleanData();
                        return;
                    }
                }
                InitializeView();
                break;

            case StrShow:
                //команда используется для загрузки даты взаимодействия с пользователем
                Param pondRowIdParam = ((EventHandlerAction)command).Params.FirstOrDefault(x => x.Key == "PondRowID");
                Param pondDateParam = ((EventHandlerAction)command).Params.FirstOrDefault(x => x.Key == "PondDate");
                if (pondRowIdParam == null)
                    return;

                // An unknown id leaves mSelectedRow null. Without a date, InitializeView then
                // returns early and the panel keeps its previous contents.
                mSelectedRow = GetPondRow(pondRowIdParam.Value);
                // The cell and date are reset first so that a command without PondDate shows row
                // totals and not a stale day.
                mSelectedCell = null;
                mSelectedDate = string.Empty;
                if (pondDateParam != null && mSelectedRow != null)
                {
                    mSelectedDate = pondDateParam.Value;
                    mSelectedCell = GetPondCell(mSelectedRow, pondDateParam.Value);
                    if (mSelectedCell == null)
                    {
                        CleanData();
                        return;
                    }
                }

                //если режим ячейки не соответствует текущему режиму, данные не показываем
                if (mSelectedCell != null && mSelectedCell.ViewMode != mViewMode)
                {
                    CleanData();
                    return;
                }
                InitializeView();
                break;
            default:
                break;
        }

        base.Command(command);
    }

    #endregion

    #region Инициализация UI элементов панели PondInfo

    public void Awake()
    {
        //контейнер для всех UI элементов
        mMyContentRoot = new GameObject("PondInfoRoot");
        mMyContentRoot.SetParent(transform);
        
        //записать в талончике номер профилактики
        mRegionNumber = NineUI.CreateText(
            new IntSize(180, 30),
            string.Empty,
            new Vector3(10, 15, -0.2f),
            HorizontalAlignment.Center,
            VerticalAlignment.Top,
            Color.white,
            MTextSize,
            mMyContentRoot);

        //белая линиия разделяющая тексты
        var whiteLine = NineUI.CreateRect(new IntSize(160, 1), "WhiteSkin", mMyContentRoot);
        whiteLine.Position = new Vector3(20, 45, -0.1f);
        whiteLine.Colour = Color.white;

        //надпись для виджета "Количество доступных для записи пациентов"
        mTicketsText = NineUI.CreateText(
            new IntSize(180, 40),
            string.Empty,
            new Vector3(10, 45, -0.2f),
            HorizontalAlignment.Center,
            VerticalAlignment.Top,
            Color.white,
            MTextSize,
            mMyContentRoot);

        #region Текстовые записи дат
        
        //дата профилактики
        mDate = NineUI.CreateText(
             new IntSize(130, 25),
             string.Empty,
             new Vector3(60.0f, 80.0f, -0.2f),
             HorizontalAlignment.Left,
             VerticalAlignment.Bottom,
             Color.yellow,
             MTextSize,
             mMyContentRoot);
        
        //запись "на"
        mOnDate = NineUI.CreateText(
             new IntSize(50, 25),
             string.Empty,
             new Vector3(10f, 80.0f, -0.2f),
             HorizontalAlignment.Center,
             VerticalAlignment.Bottom,
             Color.white,
             STextSize,
             mMyContentRoot);

        //дата начала группы профилактик
        mDateStart = NineUI.CreateText(
             new IntSize(130, 25),
             string.Empty,
             new Vector3(60, 70, -0.2f),
             HorizontalAlignment.Left,
             VerticalAlignment.Bottom,
             Color.yellow,
             MTextSize,
             mMyContentRoot);

        //запись "С"
        mFromDate = NineUI.CreateText(
             new IntSize(50, 25),
             string.Empty,
             new Vector3(10, 70, -0.2f),
             HorizontalAlignment.Center,
             VerticalAlignment.Bottom,
             Color.white,
             STextSize,
             mMyContentRoot);

        //дата конца группы профилактик
        mDateEnd = NineUI.CreateText(
            new IntSize(130, 25),
            string.Empty,
            new Vector3(60, 95, -0.2f),
            HorizontalAlignment.Left,
            VerticalAlignment.Bottom,
            Color.yellow,
            MTextSize,
            mMyContentRoot);

        //запись "ПО"
        mToDate = NineUI.CreateText(
             new IntSize(50, 25),
             string.Empty,
             new Vector3(10, 95, -0.2f),
             HorizontalAlignment.Center,
             VerticalAlignment.Bottom,
             Color.white,
             STextSize,
             mMyContentRoot);

        #endregion

        //надпись под числом доступных для записи пациентов
        mFreeTicketsText = NineUI.CreateText(
            new IntSize(120, 25),
            string.Empty,
            new Vector3(70, 135, -0.2f),
            HorizontalAlignment.Center,
            VerticalAlignment.Top,
            Color.white,
            MTextSize,
            mMyContentRoot);

        //число доступных для записи пациентов
        mFreeTicketsNumber = NineUI.CreateText(
            new IntSize(120, 35),
            string.Empty,
            new Vector3(70, 165, -0.2f),
            HorizontalAlignment.Center,
            VerticalAlignment.Top,
            Color.white,
            XLTextSize,
            mMyContentRoot);

        //текст под общим числом доступных для записи пациентов
        mTotalTicketsText = NineUI.CreateText(
            new IntSize(120, 25),
            string.Empty,
            new Vector3(70, 210, -0.2f),
            HorizontalAlignment.Center,
            VerticalAlignment.Top,
            Color.white,
            MTextSize,
            mMyContentRoot);

        //общее число доступных для записи пациентов
        mTotalTicketsNumber = NineUI.CreateText(
            new IntSize(120, 35),
            string.Empty,
            new Vector3(70, 240, -0.2f),
            HorizontalAlignment.Center,
            VerticalAlignment.Top,
            Color.white,
            XLTextSize,
            mMyContentRoot);

        //столбик
        mColumn = NineUI.CreateImage(new IntSize(40, 136), "ZALNELIX_Pond_info_column", new Vector3(20, 130, -0.1f), false, mMyContentRoot);

        //("в полоску")
        NineUI.CreateImage(new IntSize(40, 136), "ZALNELIX_Pond_info_stripedcolumn", new Vector3(20, 130, -0.05f), false, mMyContentRoot);
        //треугольник
        mTriangle = NineUI.CreateImage(new IntSize(40, 9), "ZALNELIX_Pond_info_triangle", new Vector3(20, 130, -0.15f), false, mMyContentRoot);
        //шапка столбика
        mCap = NineUI.CreateImage(new IntSize(40, 18), "ZALNELIX_Pond_info_cap", new Vector3(20, 130, -0.2f), false, mMyContentRoot);
    }

    #region Инициализация и установка данных отображения

    /// <summary>
    /// Конфигурирует основные свойства панели выводящей сведения о профилактике
    /// </summary>
    protected override void OnSetupView(PondInfoControl bindingElement)
    {
        //Уменьшение размеров контейнера до размеров данных UI элементов
        mMyContentRoot.transform.localPosition = new Vector3(0f, ActualSize.y, 0);
        mMyContentRoot.transform.localScale = GetXYScaleRatio(new Vector3(200, 300, 1), ActualSize);

        //записи над столбиком ("Количество для записи пациентов")/("свободных/всего")
        mTicketsText.Text = bindingElement.ItemTitle;
        mFreeTicketsText.Text = bindingElement.LeftItemTitle;
        mTotalTicketsText.Text = bindingElement.RightItemTitle;
    }

    /// <summary>
    /// Определение значение записей и полей панели
    /// </summary>
    private void InitializeView()
    {
        // Nothing has been selected yet, so the current contents are kept.
        if (mSelectedRow == null && mSelectedCell == null)
            return;

        // A cell whose TotalTickets is -1 counts as having no data even when its row has data.
        bool hasData = mSelectedRow != null && mSelectedRow.HasData;
        if (hasData && mSelectedCell != null)
            hasData = mSelectedCell.TotalTickets != -1;

        string regionNum = mSelectedRow != null ? mSelectedRow.Num : null;
        DateTime? date = null;
        if (mSelectedCell != null)
        {
            date = Helper.ParseRDate(mSelectedCell.Date, "yyyy-MM-dd");
        }

        // With a day selected, that day's numbers are used. Otherwise the row's cells of the
        // current mode are summed, and non-positive values (such as -1) are left out. Example: 10,
        // -1, 5 gives 15.
        int totalTickets = mSelectedCell != null
                            ? mSelectedCell.TotalTickets
                            : mSelectedRow != null ? mSelectedRow.PondCell.Where(c => c.ViewMode == mViewMode && c.TotalTickets > 0).Sum(c => c.TotalTickets) : 0;
        int striped = mSelectedCell != null
                            ? mSelectedCell.Striped
                            : mSelectedRow != null ? mSelectedRow.PondCell.Where(c => c.ViewMode == mViewMode && c.Striped > 0).Sum(c => c.Striped) : 0;

        SetRegionData(hasData, regionNum, date, totalTickets, striped);
    }

    /// <summary>
    /// Заполняет данными текстовые надписи
    /// </summary>
    private void SetRegionNumber(string regionNumber)
    {
        // The caption is the RowTitle from the bound element followed by the row number. A null
        // number leaves only the title and a space.
        mRegionNumber.Text = string.Format("{0} {1}", Element.RowTitle, regionNumber);
    }

    /// <summary>
    /// если выбрана профилактика, заполняет надпись для даты события
    /// </summary>
    private void SetDate(DateTime? value)
    {
        if (!value.HasValue)
        {
            mDate.Text = string.Empty;
            mOnDate.Text = string.Empty;
        }
        else
        {
            mDate.Text = value.Value.ToString("dd.MM.yyyy");
            mOnDate.Text = "на";
        }
    }

    /// <summary>
    /// если выбрана группа профилактик, заполняет надпись для даты события
    /// </summary>
    private void SetDatesInterval()
    {
        // The period is shown only when no single day is selected. It is taken from the first and
        // last cells of the first row, whatever row is currently selected, so the cells are
        // assumed to be in date order.
        if (mSelectedCell != null || Element.PondRow.Count <= 0 || Element.PondRow[0].PondCell.Count <= 0)
        {
            mFromDate.Text = string.Empty;
            mDateStart.Text = string.Empty;
            mToDate.Text = string.Empty;
            mDateEnd.Text = string.Empty;

            return;
        }

        mFromDate.Text = "с";
        mToDate.Text = "по";
        mDateStart.Text = Helper.ParseRDate(Element.PondRow[0].PondCell[0].Date, "yyyy-MM-dd").ToString("dd.MM.yyyy");
            mDateEnd.Text = Helper.ParseRDate(Element.PondRow[0].PondCell[Element.PondRow[0].PondCell.Count - 1].Date, "yyyy-MM-dd").ToString("dd.MM.yyyy");
    }

    /// <summary>
    /// Заполняет данными о выбранной группе профилактик и/или выбранной профилактике
    /// </summary>
    private void SetRegionData(bool hasData, string regionNum, DateTime? date, int totalTickets, int striped)
    {
        // Dates are filled in before the data check, so they are updated even when the numbers get
        // cleared.
        SetDate(date);
        SetDatesInterval();
        if (!hasData)
        {
            CleanData();
            return;
        }

        // Striped is the taken share, so free = total - taken. Example: 20 total, 5 striped gives
        // 15 free.
        int freeTickets = totalTickets - striped;
        //настройка текстового представления
        mFreeTicketsNumber.Text = freeTickets.ToString(System.Globalization.CultureInfo.InvariantCulture);
        mTotalTicketsNumber.Text = totalTickets.ToString(System.Globalization.CultureInfo.InvariantCulture);

        //настройка столбика
        var totalHeight = mColumnTotalHeight * mColumnValue; //столбик

        //масштаб высоты столбика
        var value = (float)freeTickets / (float)(totalTickets); //0..1           
        
        //высота столба в пикселях
        var newTotalHeight = totalHeight * value;

        //высота столбика на контейнере
        int clipY = (int)(mColumnOffset * mColumnTotalHeight + newTotalHeight);

        //обрезка столбика (изменение высоты)
        mColumn.CropRect = new IntRect(0, 0, 40, clipY);

        //расположение триугольника
        mTriangle.Position = new Vector3(20, 130 + clipY, -0.15f);

        //смена цвета шапки столбика
        mCap.Skin = Skinner.GetSkin(striped == totalTickets ? "ZALNELIX_Pond_info_darkcap" : "ZALNELIX_Pond_info_cap");

        SetRegionNumber(regionNum);
    }

    /// <summary>
    /// Очищение данных об профилактике
    /// </summary>
    private void CleanData()
    {
        // Only the two numbers are cleared. Titles, dates, the column and the cap keep their last
        // state.
        mFreeTicketsNumber.Text = string.Empty;
        mTotalTicketsNumber.Text = string.Empty;
    }

    #endregion



    #region Параметры текущей месячной и пользовательской (выбранной в календаре) профилактик

    /// <summary>
    /// Вычисляет строку с информацией о Row
    /// </summary>
    private PondRow GetPondRow(string pondRowId)
    {
        return Element.PondRow.FirstOrDefault(c => c.ID.Equals(pondRowId));
    }

    /// <summary>
    /// Вычиляет строку с информацией о Cell
    /// </summary>
    private PondCell GetPondCell(PondRow pondRow, string date)
    {
        // Dates are compared as raw strings, so the format has to match exactly, and only a cell
        // of the current mode matches. Throws when pondRow is null; the callers check for that
        // first.
        return pondRow.PondCell.FirstOrDefault(c => c.Date.Equals(date) && mViewMode == c.ViewMode);
    }

    #endregion

    #endregion
}
