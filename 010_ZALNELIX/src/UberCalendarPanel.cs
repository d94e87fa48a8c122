/*
 * Builds and drives a drop-down date picker for one of several interval types: days, weeks,
 * months, quarters, half-years and years. SetupLayout parses the allowed date range and builds the
 * fixed widgets from a CalendarControl. Each click handler then changes ShownDate (the period
 * being browsed), ShownType (the mode on screen), or both. When a click commits a choice, it sets
 * SelectedDate, which stamps the shown mode as SelectedType, and it calls OnDateSelected. Every
 * change ends in UpdateShownDate, which rebuilds the week and day grid, refreshes the highlights,
 * and calls UpdateLayout to show only the widgets for the current mode and resize the panel.
 */
using System;
using System.Collections.Generic;
using evvoLin.Platform.Entity;
using UnityEngine;
using Color = UnityEngine.Color;
using System.Globalization;


internal class UberCalendarPanel : MonoBehaviour
{
    /// <summary>
    /// Initial size of the background image. UpdateLayout later replaces it with a height that
    /// depends on the mode plus mTopButtonsOffset.
    /// </summary>
    public static IntSize BackgroundSize = new IntSize(432, 735);

    /// <summary>
    /// Vertical space taken by the rows of interval-type buttons, 45 per row of three. Every widget
    /// below them is shifted down by this amount, so it must be set before they are created.
    /// </summary>
    private int mTopButtonsOffset;

    private DateTime mMinDate;
    private DateTime mMaxDate;

    private DateTime mCurrentDate;

    private DateTime mSelectedDate;
    private DateTime mShownDate;
    private DateTime ShownDate { get { return mShownDate; } set { mShownDate = value; } }
    /// <summary>
    /// Stores only the date part and moves the view to it. It also commits the currently shown mode
    /// as the selected type. It calls UpdateShownDate, which touches widgets, so it needs
    /// SetupLayout to have run first.
    /// </summary>
    public DateTime SelectedDate { get { return mSelectedDate; } set { ShownDate = mSelectedDate = value.Date; SelectedType = ShownType; UpdateShownDate(); } }

    public DateTime CurrentDate { get { return mCurrentDate; } set { mCurrentDate = value; } }

    private CalendarIntervalType mSelectedType;
    private CalendarIntervalType mShownType;

    /// <summary>
    /// Also sets ShownType, so setting the selected type from outside switches the visible mode to
    /// match.
    /// </summary>
    public CalendarIntervalType SelectedType { get { return mSelectedType; } set { ShownType = mSelectedType = value; } }
    public CalendarIntervalType ShownType { get { return mShownType; } set { mShownType = value; } }

    /// <summary>
    /// Called with the committed type and date after each committing click.
    /// </summary>
    public Action<CalendarIntervalType, DateTime> OnDateSelected { get; set; }


    private Dictionary<CalendarIntervalType, NineRect> mIntervalButtons = new Dictionary<CalendarIntervalType, NineRect>();

    private NineRect mBackground;

    private NineRect mYearDecreaseButton;
    private NineRect mYear;
    private NineRect mYearIncreaseButton;

    private Dictionary<int, NineRect> mMonthButtons = new Dictionary<int, NineRect>();

    private Dictionary<int, NineRect> mQuarterButtons = new Dictionary<int, NineRect>();

    private Dictionary<int, NineRect> mHalfYearButtons = new Dictionary<int, NineRect>();

    private NineRect mDaysOfWeekBackground;
    private List<NineRect> mDaysOfWeek = new List<NineRect>();
    private Dictionary<DateTime, NineRect> mWeeks = new Dictionary<DateTime, NineRect>();
    private Dictionary<DateTime, NineRect> mDaysOfMonth = new Dictionary<DateTime, NineRect>();

    private NineRect mLatestDateButton;


    /// <summary>
    /// The order matters: CreateTopButtons computes mTopButtonsOffset, and every later Create call
    /// positions its widgets with it. The year label keeps its "0000" text until the first
    /// UpdateShownDate.
    /// </summary>
    public void SetupLayout(CalendarControl control)
    {
        // Dates must be exactly "yyyy-MM-dd" in the invariant culture, and only leading whitespace
        // is tolerated. An unparsable value falls back to one year inside the DateTime range.
        // Together with the checks on the year buttons in UpdateShownDate, this margin keeps year
        // stepping within that range.
        if (!DateTime.TryParseExact(control.MinDate, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.AllowLeadingWhite, out mMinDate))
            mMinDate = DateTime.MinValue.AddYears(1);
        if (!DateTime.TryParseExact(control.MaxDate, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.AllowLeadingWhite, out mMaxDate))
            mMaxDate = DateTime.MaxValue.AddYears(-1);

        mBackground = NineUI.CreateImageButton(BackgroundSize, "ZALNELIX_cal_drop_back", new Vector3(), false, gameObject);
        mBackground.IsNeedMouse = true;

        CreateTopButtons(control.EnabledCalendarIntervalTypes);

        CreateYearButtons();
        CreateHalfYearButtons(control.HalfYears);
        CreateQuarterButtons(control.Quarters);
        CreateMonthButtons(control.Months);
        CreateDaysOfWeek(control.WeekDays);
        CreateLatestDateButton(control.SelectCurrentCaption);
    }


    /// <summary>
    /// Lays the buttons out three per row. For example, 4 types give Mathf.CeilToInt(4/3f) = 2
    /// rows, so mTopButtonsOffset = 90. The buttons from any earlier call are destroyed before the
    /// new ones are built.
    /// </summary>
    public void CreateTopButtons(List<EnabledCalendarIntervalType> enabledCalendarIntervalTypes)
    {
        mTopButtonsOffset = Mathf.CeilToInt(enabledCalendarIntervalTypes.Count / 3f) * 45;

        mIntervalButtons.ForEach(button => Destroy(button.Value.gameObject));
        mIntervalButtons.Clear();

        int i = 0;
        foreach (EnabledCalendarIntervalType type in enabledCalendarIntervalTypes)
        {
            // For example, i = 4 lands in column 1 of row 1, at x = 25 + 130 = 155 and y = 20 + 45
            // = 65.
            Vector3 buttonPos = new Vector3(25 + 130 * (i % 3), 20 + 45 * (i / 3), -1);

            NineButton intervalButton = NineUI.CreateImageButton(new IntSize(129, 45), "ZALNELIX_cal_drop_day_button", buttonPos, false, gameObject);
            intervalButton.TextHorizontalAlignment = HorizontalAlignment.Center;
            intervalButton.TextVerticalAlignment = VerticalAlignment.Center;
            intervalButton.Text = type.Name;
            intervalButton.IsEnabled = type.Enabled;
            intervalButton.TextColor = type.Enabled ? Color.white : Color.gray;

            if (type.Enabled)
            {
                intervalButton.IsNeedMouse = true;
                // Copies the loop item so each click handler switches to its own button's type.
                EnabledCalendarIntervalType clickedType = type;
                // Only enabled types get a click handler. Disabled ones are drawn in gray and
                // ignore clicks.
                InputMaster.Instance.AddPointClickEventHandler(intervalButton.GetComponent<Collider>(), (col, args) => ToggleMode(clickedType.CalendarIntervalType));
            }

            mIntervalButtons[type.CalendarIntervalType] = intervalButton;

            i++;
        }
    }

    private void CreateYearButtons()
    {
        /* Decrease year button */
        mYearDecreaseButton = NineUI.CreateImageButton(new IntSize(58, 50), "ZALNELIX_cal_drop_left", new Vector3(26, 30 + mTopButtonsOffset, -1), false, gameObject);
        mYearDecreaseButton.IsNeedMouse = true;
        // Both year arrows step from ShownDate rather than SelectedDate, so they browse relative
        // to the period on screen.
        InputMaster.Instance.AddPointClickEventHandler(mYearDecreaseButton.GetComponent<Collider>(), (col, args) => SelectYear(ShownDate.Year - 1));


        /* Current year */
        mYear = NineUI.CreateText(new IntSize(130, 50), "0000", new Vector3(154, 30 + mTopButtonsOffset, -1), HorizontalAlignment.Center, VerticalAlignment.Center, Color.white, 10, gameObject);


        /* Increase year button */
        mYearIncreaseButton = NineUI.CreateImageButton(new IntSize(58, 50), "ZALNELIX_cal_drop_right", new Vector3(357, 30 + mTopButtonsOffset, -1), false, gameObject);
        mYearIncreaseButton.IsNeedMouse = true;
        InputMaster.Instance.AddPointClickEventHandler(mYearIncreaseButton.GetComponent<Collider>(), (col, args) => SelectYear(ShownDate.Year + 1));
    }

    /// <summary>
    /// Months are keyed 1, 2, 3 and so on in list order, so the list must start with January for
    /// the keys to match DateTime.Month. Buttons sit three per row; for example, i = 4 (the fifth
    /// entry, key 5) goes at x = 155 and y = 98 + offset + 45.
    /// </summary>
    private void CreateMonthButtons(List<Month> months)
    {
        int i = 0;
        foreach (Month monthData in months)
        {
            Vector3 buttonPos = new Vector3(25 + 130 * (i % 3), 98 + mTopButtonsOffset + 45 * (i / 3), -1);

            NineButton monthButton = NineUI.CreateImageButton(new IntSize(129, 44), "ZALNELIX_cal_drop_day_button", buttonPos, false, gameObject);
            monthButton.IsNeedMouse = true;
            monthButton.TextHorizontalAlignment = HorizontalAlignment.Center;
            monthButton.TextVerticalAlignment = VerticalAlignment.Center;
            monthButton.Text = monthData.Name;
            {
                // The pre-increment makes keys start at 1. Declaring the variable inside the block
                // gives each click handler its own copy.
                int monthNumber = ++i;
                mMonthButtons[monthNumber] = monthButton;

                InputMaster.Instance.AddPointClickEventHandler(monthButton.GetComponent<Collider>(), (col, args) => SelectMonth(monthNumber));
            }
        }
    }

    /// <summary>
    /// Quarters are keyed from 1 in list order and laid out two per row, each 194 wide.
    /// </summary>
    private void CreateQuarterButtons(List<Quarter> quarters)
    {
        int i = 0;
        foreach (Quarter quarterData in quarters)
        {
            Vector3 buttonPos = new Vector3(25 + 195 * (i % 2), 98 + mTopButtonsOffset + 45 * (i / 2), -1);

            NineButton quarterButton = NineUI.CreateImageButton(new IntSize(194, 44), "ZALNELIX_cal_drop_day_button", buttonPos, false, gameObject);
            quarterButton.IsNeedMouse = true;
            quarterButton.TextHorizontalAlignment = HorizontalAlignment.Center;
            quarterButton.TextVerticalAlignment = VerticalAlignment.Center;
            quarterButton.Text = quarterData.Name;
            {
                int quarterNumber = ++i;
                mQuarterButtons[quarterNumber] = quarterButton;

                InputMaster.Instance.AddPointClickEventHandler(quarterButton.GetComponent<Collider>(), (col, args) => SelectQuarter(quarterNumber));
            }
        }
    }

    /// <summary>
    /// Half-years are keyed from 1 in list order and laid out two per row, like the quarters.
    /// </summary>
    private void CreateHalfYearButtons(List<HalfYear> halfYears)
    {
        int i = 0;
        foreach (HalfYear halfYearData in halfYears)
        {
            Vector3 buttonPos = new Vector3(25 + 195 * (i % 2), 98 + mTopButtonsOffset + 45 * (i / 2), -1);

            NineButton halfYearButton = NineUI.CreateImageButton(new IntSize(194, 44), "ZALNELIX_cal_drop_day_button", buttonPos, false, gameObject);
            halfYearButton.IsNeedMouse = true;
            halfYearButton.TextHorizontalAlignment = HorizontalAlignment.Center;
            halfYearButton.TextVerticalAlignment = VerticalAlignment.Center;
            halfYearButton.Text = halfYearData.Name;
            {
                int halfYearNumber = ++i;
                mHalfYearButtons[halfYearNumber] = halfYearButton;

                InputMaster.Instance.AddPointClickEventHandler(halfYearButton.GetComponent<Collider>(), (col, args) => SelectHalfYear(halfYearNumber));
            }
        }
    }

    /// <summary>
    /// Places one header cell per entry, 55 wide, across the same 390-wide strip as the day grid.
    /// The grid columns run Monday to Sunday, so the list should follow that order.
    /// </summary>
    private void CreateDaysOfWeek(List<WeekDay> weekDays)
    {
        mDaysOfWeekBackground = NineUI.CreateImageButton(new IntSize(390, 35), "ZALNELIX_cal_drop_top_plane", new Vector3(25, 312 + mTopButtonsOffset, -1), false, gameObject);
        int i = 0;
        foreach (WeekDay weekData in weekDays)
        {
            Vector3 weekPos = new Vector3(25 + 55 * i, 312 + mTopButtonsOffset, -1);

            NineButton day = NineUI.CreateImageButton(new IntSize(55, 35), null, weekPos, false, gameObject);
            day.IsBackgroundVisible = false;
            day.TextHorizontalAlignment = HorizontalAlignment.Center;
            day.TextVerticalAlignment = VerticalAlignment.Center;
            day.Text = weekData.Name;
            mDaysOfWeek.Add(day);

            i++;
        }
    }

    /// <summary>
    /// Builds six week rows starting from the week that contains the first of the shown month. Each
    /// row is keyed by its start date, with the time stripped, so UpdateShownDate can match it
    /// against the selected date's week.
    /// </summary>
    private void CreateWeeks()
    {
        mWeeks.ForEach(week => Destroy(week.Value.gameObject));
        mWeeks.Clear();

        // Moves back to the first of the month; for example, the 17th gives AddDays(-16).
        DateTime monthStart = ShownDate.AddDays(-ShownDate.Day + 1);
        DateTime weeksStart = monthStart.StartOfWeek(DayOfWeek.Monday);

        // Six rows of seven days (42 cells) cover any month, whatever weekday it starts on.
        for (int y = 0; y < 6; y++)
        {
            Vector3 weekPos = new Vector3(25, 352 + mTopButtonsOffset + 42 * y, -1);

            NineButton week = NineUI.CreateImageButton(new IntSize(390, 41), "ZALNELIX_cal_drop_day_button", weekPos, false, gameObject);
            week.IsNeedMouse = true;
            DateTime weekStart = weeksStart.AddDays(y * 7).Date;
            InputMaster.Instance.AddPointClickEventHandler(week.GetComponent<Collider>(), (col, args) => SelectWeek(weekStart));
            mWeeks[weekStart] = week;
        }
    }

    /// <summary>
    /// Rebuilds the 42 day cells for the shown month. Day cells sit at z = -2, in front of the week
    /// rows at -1. Cells that belong to the previous or next month are disabled and get no click
    /// handler.
    /// </summary>
    private void CreateDaysOfMonth()
    {
        mDaysOfMonth.ForEach(day => Destroy(day.Value.gameObject));
        mDaysOfMonth.Clear();

        DateTime monthStart = ShownDate.AddDays(-ShownDate.Day + 1);
        DateTime weeksStart = monthStart.StartOfWeek(DayOfWeek.Monday);

        for (int i = 0; i < 42; i++)
        {
            Vector3 dayPos = new Vector3(25 + 55 * (i % 7), 352 + mTopButtonsOffset + 42 * (i / 7), -2);

            NineButton day = NineUI.CreateImageButton(new IntSize(54, 41), "ZALNELIX_cal_drop_day_button", dayPos, false, gameObject);
            DateTime date = weeksStart.AddDays(i);
            day.IsEnabled = date.Month == ShownDate.Month;
            day.IsNeedMouse = date.Month == ShownDate.Month;
            // Days outside the month are gray in Days mode and black in other modes.
            day.TextColor = date.Month == ShownDate.Month ? Color.white : ShownType == CalendarIntervalType.Days ? Color.gray : Color.black;
            day.TextHorizontalAlignment = HorizontalAlignment.Center;
            day.TextVerticalAlignment = VerticalAlignment.Center;
            day.Text = date.Day.ToString();
            if (day.IsNeedMouse)
                InputMaster.Instance.AddPointClickEventHandler(day.GetComponent<Collider>(), (col, args) => SelectDay(date));

            mDaysOfMonth[date] = day;
        }
    }


    private void CreateLatestDateButton(string caption)
    {
        mLatestDateButton = NineUI.CreateImageButton(new IntSize(390, 45), "ZALNELIX_cal_drop_top_plane", new Vector3(13, 620 + mTopButtonsOffset, -1), false, gameObject);
        mLatestDateButton.IsNeedMouse = true;
        mLatestDateButton.TextHorizontalAlignment = HorizontalAlignment.Center;
        mLatestDateButton.TextVerticalAlignment = VerticalAlignment.Center;
        mLatestDateButton.Text = caption;

        InputMaster.Instance.AddPointClickEventHandler(mLatestDateButton.GetComponent<Collider>(), (col, args) => SelectLatestDate());
    }


    /// <summary>
    /// Only switches the visible mode. SelectedType stays unchanged until a click in the new mode
    /// commits a choice.
    /// </summary>
    private void ToggleMode(CalendarIntervalType type)
    {
        ShownType = type;

        UpdateShownDate();
    }

    private void SelectYear(int year)
    {
        // Steps by the difference in years, so the month and day are kept. A 29 February becomes
        // 28 February in a non-leap year.
        ShownDate = ShownDate.AddYears(year - ShownDate.Year);

        // A year arrow commits a selection only in Years mode. In the other modes it just browses.
        if (ShownType == CalendarIntervalType.Years)
        {
            SelectedDate = ShownDate;
            OnDateSelected(SelectedType, mSelectedDate);
        }

        UpdateShownDate();
    }

    private void SelectHalfYear(int halfYear)
    {
        // Moves to the last month of the half-year; for example, half-year 1 from month 9 gives
        // AddMonths(6 - 9), which is June. AddMonths clamps the day to the end of the month, so
        // the 31st becomes the 30th of June.
        ShownDate = ShownDate.AddMonths(halfYear * 6 - ShownDate.Month);

        // Half-year and quarter buttons are active only in their own modes, so a click there
        // always commits.
        SelectedDate = ShownDate;
        OnDateSelected(SelectedType, mSelectedDate);

        UpdateShownDate();
    }

    private void SelectQuarter(int quarter)
    {
        // Moves to the last month of the quarter; for example, quarter 2 from month 9 gives
        // AddMonths(6 - 9), which is June.
        ShownDate = ShownDate.AddMonths(quarter * 3 - ShownDate.Month);

        SelectedDate = ShownDate;
        OnDateSelected(SelectedType, mSelectedDate);

        UpdateShownDate();
    }

    private void SelectMonth(int month)
    {
        ShownDate = ShownDate.AddMonths(month - ShownDate.Month);

        // A month click commits only in Months mode. In Days and Weeks mode it just changes which
        // month the grid shows.
        if (ShownType == CalendarIntervalType.Months)
        {
            SelectedDate = ShownDate;
            OnDateSelected(SelectedType, mSelectedDate);
        }

        UpdateShownDate();
    }

    private void SelectWeek(DateTime date)
    {
        SelectedDate = date;
        OnDateSelected(SelectedType, mSelectedDate);

        UpdateShownDate();
    }

    private void SelectDay(DateTime date)
    {
        SelectedDate = date;
        OnDateSelected(SelectedType, mSelectedDate);

        UpdateShownDate();
    }

    /// <summary>
    /// Commits mMaxDate, which is either the parsed maximum or its far-future fallback, in the
    /// current mode.
    /// </summary>
    private void SelectLatestDate()
    {
        SelectedDate = mMaxDate;
        OnDateSelected(SelectedType, mSelectedDate);

        UpdateShownDate();
    }


    /// <summary>
    /// Recreates the grid, refreshes the year label and arrows, then sets the highlights. Each
    /// highlight also requires SelectedType == ShownType, so after a mode switch the old selection
    /// stays unhighlighted until something is chosen in the new mode.
    /// </summary>
    private void UpdateShownDate()
    {
        CreateWeeks();
        CreateDaysOfMonth();

        mYear.Text = ShownDate.Year.ToString();

        // With a minimum year of 2020, showing 2020 disables the decrease arrow.
        mYearDecreaseButton.IsNeedMouse = mYearDecreaseButton.IsEnabled = ShownDate.Year > mMinDate.Year;

        mYearIncreaseButton.IsNeedMouse = mYearIncreaseButton.IsEnabled = ShownDate.Year < mMaxDate.Year;

        // Quarter numbers come from the month, rounded up; for example, month 5 gives
        // CeilToInt(1.67) = 2. For half-years, month 7 gives CeilToInt(1.17) = 2.
        mQuarterButtons.ForEach(pair => pair.Value.IsSelected = ShownDate.Year == SelectedDate.Year && pair.Key == Mathf.CeilToInt(ShownDate.Month / 3f) && SelectedType == ShownType);
        mHalfYearButtons.ForEach(pair => pair.Value.IsSelected = ShownDate.Year == SelectedDate.Year && pair.Key == Mathf.CeilToInt(ShownDate.Month / 6f) && SelectedType == ShownType);

        // In Months mode the selected month is highlighted. In Days and Weeks mode the shown month
        // is highlighted instead, so the month row acts as a navigator.
        if (ShownType == CalendarIntervalType.Months)
            mMonthButtons.ForEach(pair => pair.Value.IsSelected = ShownDate.Year == SelectedDate.Year && pair.Key == SelectedDate.Month && SelectedType == ShownType);
        else
            mMonthButtons.ForEach(pair => pair.Value.IsSelected = pair.Key == ShownDate.Month);

        mWeeks.ForEach(pair => pair.Value.IsSelected = pair.Key == SelectedDate.StartOfWeek(DayOfWeek.Monday) && SelectedType == ShownType);

        mDaysOfMonth.ForEach(pair => pair.Value.IsSelected = pair.Key == SelectedDate && SelectedType == ShownType);

        UpdateLayout();
    }

    /// <summary>
    /// Weeks and Days mode also show the month row, and Days mode also implies the week section. In
    /// Weeks mode the row buttons are active and the day cells lose their background and mouse
    /// input, so clicks reach the rows behind them.
    /// </summary>
    private void UpdateLayout()
    {
        mIntervalButtons.ForEach(pair => pair.Value.IsSelected = pair.Key == ShownType);

        bool showDays = ShownType == CalendarIntervalType.Days;
        bool showWeeks = showDays || ShownType == CalendarIntervalType.Weeks;
        bool showMonths = showWeeks || ShownType == CalendarIntervalType.Months;
        bool showQuarters = ShownType == CalendarIntervalType.Quarters;
        bool showHalfYears = ShownType == CalendarIntervalType.HalfYears;

        mDaysOfWeekBackground.gameObject.SetActive(showWeeks);
        mDaysOfWeek.ForEach(dayOfWeek => dayOfWeek.gameObject.SetActive(showWeeks));
        // The week rows stay hidden in Days mode, because there the day cells themselves take the
        // clicks.
        mWeeks.Values.ForEach(week => week.gameObject.SetActive(showWeeks && !showDays));
        mDaysOfMonth.Values.ForEach(dayOfMonth =>
        {
            dayOfMonth.gameObject.SetActive(showWeeks);
            dayOfMonth.IsBackgroundVisible = showDays;
            dayOfMonth.IsNeedMouse = showDays;
        });
        mMonthButtons.Values.ForEach(month => month.gameObject.SetActive(showMonths));
        mQuarterButtons.Values.ForEach(quarters => quarters.gameObject.SetActive(showQuarters));
        mHalfYearButtons.Values.ForEach(hakfYears => hakfYears.gameObject.SetActive(showHalfYears));

        int backgroundHeight, latestButtonPosHeight;
        // The default case covers Days, Weeks and any other type; it uses the tallest layout, for
        // the full grid.
        switch (ShownType)
        {
            default:
                backgroundHeight = 690;
                latestButtonPosHeight = 620;
                break;
            case CalendarIntervalType.Months:
                backgroundHeight = 375;
                latestButtonPosHeight = 305;
                break;
            case CalendarIntervalType.Quarters:
                backgroundHeight = 285;
                latestButtonPosHeight = 215;
                break;
            case CalendarIntervalType.HalfYears:
                backgroundHeight = 240;
                latestButtonPosHeight = 170;
                break;
            case CalendarIntervalType.Years:
                backgroundHeight = 180;
                latestButtonPosHeight = 110;
                break;
        }
        // The interval-button rows add their height on top of the height for each mode. For
        // example, Years mode with an offset of 90 gives a panel 270 tall.
        mBackground.Size = new IntSize(432, backgroundHeight + mTopButtonsOffset);
        // Places the latest-date button by mode here, at x = 25 rather than the x = 13 it was
        // created with.
        mLatestDateButton.Position = new Vector3(25, latestButtonPosHeight + mTopButtonsOffset, -1);
    }
}
