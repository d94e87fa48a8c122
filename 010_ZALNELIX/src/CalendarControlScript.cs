/*
 * Presents a date picker as a clickable strip with date labels and an optional pop-up panel, and
 * raises events when the user picks a period. OnSetupView builds the child controls, parses the
 * bound date and hands it to SelectingDate. SelectingDate stores the date and interval, toggles
 * label visibility, syncs the panel and clears mInitialized. Update then rewrites the label texts
 * once per change. Choices made in the panel flow through SelectRaise into RaiseDateEvent. The
 * "setmode" command re-runs SelectingDate with a new interval but the same date.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Color = UnityEngine.Color;
using evvoLin.Platform.Entity;

class CalendarControlScript : ControlElementView<CalendarControl>
{
	CalendarIntervalType mIntervalType;
	/// <summary>
	/// Components are written as fractions of 255 because UnityEngine.Color takes channel values
	/// from 0 to 1.
	/// </summary>
	Color mTextColor = new Color( 247f / 255f, 220f / 255f, 55f / 255f );

	DateTime mSelectDate;

	UberCalendarPanel mPanel;

	NineButton mBack;
	NineRect mCurrentDateText;
	NineRect mSelectedDateText;

	NineRect mCurrentDateCaption;
	NineRect mSelectedDateCaption;

	/// <summary>
	/// Dirty flag: false means Update must rewrite the label texts on its next frame, after which
	/// it becomes true.
	/// </summary>
	bool mInitialized;

	public override Vector3 MinimumSize { get { return new Vector3( 240, 72, 1 ); } }

	/// <summary>
	/// Each child control is created only if it does not exist yet, so repeated setups reuse them;
	/// the calendar panel, by contrast, is rebuilt every time.
	/// </summary>
	protected override void OnSetupView( CalendarControl bindingElement )
	{
		var actSize = ActualSize;
		if ( !mBack )
		{
			mBack = NineUI.CreateButton( new IntSize( Mathf.RoundToInt( actSize.x ),
				Mathf.RoundToInt( actSize.y ) ), Skinner.DefaultSkin,
				gameObject );
			mBack.TextHorizontalAlignment = HorizontalAlignment.Center;
			mBack.TextVerticalAlignment = VerticalAlignment.Center;
			mBack.TextSize = 12;
			// Shifts the button up by its own height within the parent.
			mBack.transform.localPosition += new Vector3( 0, ActualSize.y, 0 );
			mBack.IsBackgroundVisible = false;
			mBack.Click += OnBtnClick;
		}

		if ( !mCurrentDateText )
		{
			mCurrentDateText = NineUI.CreateRect( new IntSize( 79, 17 ), Skinner.DefaultSkin, mBack.gameObject );
			mCurrentDateText.Position = new Vector3( 147, 7, -2 );
			mCurrentDateText.IsBackgroundVisible = false;
			mCurrentDateText.IsNeedMouse = false;
			mCurrentDateText.TextSize = 7;
		}

		if ( !mSelectedDateText )
		{
			mSelectedDateText = NineUI.CreateRect( new IntSize( 138, 48 ), Skinner.DefaultSkin, mBack.gameObject );
			mSelectedDateText.Position = new Vector3( 110, 23, -2 );
			mSelectedDateText.IsBackgroundVisible = false;
			mSelectedDateText.IsNeedMouse = false;
			mSelectedDateText.TextVerticalAlignment = VerticalAlignment.Center;
			mSelectedDateText.TextHorizontalAlignment = HorizontalAlignment.Left;
			mSelectedDateText.TextColor = mTextColor;
			mSelectedDateText.TextSize = 11;
		}

		if ( !mCurrentDateCaption )
		{
			mCurrentDateCaption = NineUI.CreateRect( new IntSize( 107, 17 ), Skinner.DefaultSkin, mBack.gameObject );
			mCurrentDateCaption.Position = new Vector3( 40, 7, -2 );
			mCurrentDateCaption.IsBackgroundVisible = false;
			mCurrentDateCaption.IsNeedMouse = false;
			mCurrentDateCaption.TextSize = 7;
		}

		if ( !mSelectedDateCaption )
		{
			mSelectedDateCaption = NineUI.CreateRect( new IntSize( 70, 16 ), Skinner.DefaultSkin, mBack.gameObject );
			mSelectedDateCaption.Position = new Vector3( 27, 43, -2 );
			mSelectedDateCaption.IsBackgroundVisible = false;
			mSelectedDateCaption.IsNeedMouse = false;
			mSelectedDateCaption.TextColor = mTextColor;
			mSelectedDateCaption.TextSize = 6;
		}

		// Destroys the previous panel first so a second setup does not leave two panels attached.
		if ( mPanel )
			Destroy( mPanel.gameObject );

		// No panel is built when no interval types are enabled; later code therefore checks mPanel
		// before using it.
		if ( bindingElement.EnabledCalendarIntervalTypes.Any() )
		{
			var gmObj = new GameObject( "CalendarPanel" );
			gmObj.SetParent( gameObject, true );
			mPanel = gmObj.AddComponent<UberCalendarPanel>();
			mPanel.SetupLayout( Element );

			float scaleFactor = Assets.Platform.ScreenMaster.IsWideScreen
									? 1.5f
									: 1.8f;

			// Height is derived from width, not from ActualSize.y. For example, width 240 on a
			// wide screen gives 360 by 576.
			var panelSize = new Vector3( ActualSize.x * scaleFactor, ActualSize.x * scaleFactor * 1.6f, ActualSize.z );

			// Takes the smaller scale so the panel background fits both dimensions without
			// distortion.
			var ratio = Mathf.Min( panelSize.x / UberCalendarPanel.BackgroundSize.Width,
				panelSize.y / UberCalendarPanel.BackgroundSize.Height );

			mPanel.transform.localPosition = new Vector3( 60 * ( 0.7f - scaleFactor ), -10.0f, -90 );
			mPanel.transform.localScale = new Vector3( ratio, ratio, 1 );
			mPanel.gameObject.SetActive( false );

			mPanel.OnDateSelected = SelectRaise;
		}

		DateTime selectDate;

		// An empty or malformed date string falls back to today, so the control always has a date
		// to show.
		if ( !DateTime.TryParseExact( bindingElement.Date, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.AllowLeadingWhite,
			out selectDate ) )
			selectDate = DateTime.Today;

		SelectingDate( bindingElement.CalendarIntervalType, selectDate );

		mCurrentDateCaption.Text = Element.CurrentDateCaption;
		mSelectedDateCaption.Text = Element.SelectedDateCaption;

		// Forces Update to redraw the texts with the new captions and date.
		mInitialized = false;
	}

	public override void Command( Command command )
	{
		switch ( command.Name )
		{
			case "setmode":
				// Mode names that match none of the three branches are ignored; in every case the
				// base handler still runs.
				var mode = command.GetParamValue( Element.SetModeKey, null );
				if ( mode == Element.MonthModeName )
					SelectingDate( CalendarIntervalType.Month, mSelectDate );
				else if ( mode == Element.WeekModeName )
					SelectingDate( CalendarIntervalType.Week, mSelectDate );
				else if ( mode == Element.DayModeName )
					SelectingDate( CalendarIntervalType.Day, mSelectDate );
				break;
		}
		base.Command( command );
	}

	void SelectingDate( CalendarIntervalType type, DateTime selectDate )
	{
		mSelectDate = selectDate;
		mIntervalType = type;

		// In Day mode for today the button shows the plain date itself, so the four separate
		// labels are hidden.
		if ( mSelectDate == DateTime.Today && mIntervalType == CalendarIntervalType.Day )
		{
			mCurrentDateText.IsVisible = false;
			mSelectedDateText.IsVisible = false;
			mCurrentDateCaption.IsVisible = false;
			mSelectedDateCaption.IsVisible = false;
		}
		else
		{
			mCurrentDateText.IsVisible = true;
			mSelectedDateText.IsVisible = true;
			mCurrentDateCaption.IsVisible = true;
			mSelectedDateCaption.IsVisible = true;
		}

		mInitialized = false;
		if ( mPanel )
		{
			mPanel.CurrentDate = DateTime.Now.Date;
			mPanel.SelectedType = mIntervalType;
			mPanel.SelectedDate = mSelectDate;
			// Hides the panel after each selection, closing the pop-up once the user has chosen.
			mPanel.gameObject.SetActive( false );
		}
	}

	void OnBtnClick( NineButton btn )
	{
		if ( mPanel )
			mPanel.gameObject.SetActive( !mPanel.gameObject.activeSelf );
	}

	/// <summary>
	/// Stores the new choice first, then picks the event. Normally this is the element's own event,
	/// but when the interval type changed, the event configured for that type is used if one
	/// exists.
	/// </summary>
	void SelectRaise( CalendarIntervalType type, DateTime selectedDate )
	{
		var oldType = mIntervalType;
		SelectingDate( type, selectedDate );
		var e = Element.Event;

		if ( oldType != type )
		{
			var interval = Element.EnabledCalendarIntervalTypes.FirstOrDefault( c => c.CalendarIntervalType == type );
			if ( interval != null )
			{
				e = interval.Event;
			}
			
		}

		RaiseDateEvent( e, selectedDate, type );
	}

	void RaiseTypeEvent( CalendarIntervalType type )
	{
		var interval = Element.EnabledCalendarIntervalTypes.FirstOrDefault( c => c.CalendarIntervalType == type );
		if ( interval != null )
		{
			Raise( interval.Event );
		}
	}

	/// <summary>
	/// Any earlier date and mode parameters are removed before adding new ones, because the same
	/// Event object is reused on every raise and would otherwise collect duplicates.
	/// </summary>
	void RaiseDateEvent( evvoLin.Platform.Entity.Event e, DateTime selectedDate, CalendarIntervalType type )
	{
		if ( e != null )
		{
			if ( e.Params != null )
			{
				e.Params.RemoveAll( c => c.Key == Element.EventKey );
				e.Params.RemoveAll( c => c.Key == Element.SetModeKey );
			}
			else
			{
				e.Params = new List<Param>();
			}

			// Quarter, HalfYear and Year keep the selected date unchanged as the period start;
			// only Month and Week are normalized.
			DateTime periodStart = selectedDate;
			string calMode = Element.DayModeName;

			switch ( type )
			{
				case CalendarIntervalType.Month:
					periodStart = new DateTime( selectedDate.Year, selectedDate.Month, 1 );
					calMode = Element.MonthModeName;
					break;
				case CalendarIntervalType.Week:
					periodStart = StartOfWeek( selectedDate, DayOfWeek.Monday );
					calMode = Element.WeekModeName;
					break;
				case CalendarIntervalType.Quarter:
					calMode = Element.QuarterModeName;
					break;
				case CalendarIntervalType.HalfYear:
					calMode = Element.HalfYearModeName;
					break;
				case CalendarIntervalType.Year:
					calMode = Element.YearModeName;
					break;
			}

			e.Params.Add( new Param() { Key = Element.EventKey, Value = periodStart.ToString( "yyyy-MM-dd" ) } );
			e.Params.Add( new Param() { Key = Element.SetModeKey, Value = calMode } );
			Raise( e );
		}
	}

	/// <summary>
	/// Runs every frame but does work only while mInitialized is false, so the texts are rebuilt
	/// once per selection.
	/// </summary>
	void Update()
	{
		if ( !mInitialized )
		{
			if ( mSelectDate == DateTime.Today && mIntervalType == CalendarIntervalType.Day )
			{
				mBack.Text = mSelectDate.ToString( "dd.MM.yyyy" );
			}
			else
			{
				mBack.Text = string.Empty;
				mCurrentDateText.Text = DateTime.Now.ToString( "dd.MM.yyyy" );

				switch ( mIntervalType )
				{
					case CalendarIntervalType.Day:
						mSelectedDateText.TextSize = 11;
						mSelectedDateText.Text = mSelectDate.ToString( "dd.MM.yyyy" );
						break;

					case CalendarIntervalType.Week:
						mSelectedDateText.TextSize = 9;
						var startOfWeek = StartOfWeek( mSelectDate, DayOfWeek.Monday );
						var endOfWeek = startOfWeek.AddDays( 6 );
						// The line break splits the week range over two lines, which is why the
						// smaller text size is used here.
						mSelectedDateText.Text = string.Format( "{0} -\n{1}", startOfWeek.ToString( "dd.MM.yyyy" ), endOfWeek.ToString( "dd.MM.yyyy" ) );
						break;

					case CalendarIntervalType.Month:
						mSelectedDateText.TextSize = 11;
						// Month names are formatted and title-cased with the ru-RU culture,
						// regardless of the current system culture.
						CultureInfo provider = CultureInfo.GetCultureInfo( "ru-RU" );
						mSelectedDateText.Text = provider.TextInfo.ToTitleCase( mSelectDate.ToString( "MMM yyyy", provider ) );
						break;

					case CalendarIntervalType.Quarter:
						mSelectedDateText.TextSize = 11;
						// Maps the month onto 1–4. For example, month 5 gives 5/3 ≈ 1.67, which
						// rounds up to 2 and is used as index 1 into Quarters.
						int quarter = Mathf.CeilToInt( mSelectDate.Month / 3f );
						mSelectedDateText.Text = string.Format( "{0} {1}", Element.Quarters[quarter - 1].ShortName, mSelectDate.Year );
						break;

					case CalendarIntervalType.HalfYear:
						mSelectedDateText.TextSize = 11;
						// Month 7 gives 7/6 ≈ 1.17, which rounds up to 2 and selects HalfYears[1];
						// months 1 to 6 select index 0.
						int half = Mathf.CeilToInt( mSelectDate.Month / 6f );
						mSelectedDateText.Text = string.Format( "{0} {1}", Element.HalfYears[half - 1].ShortName, mSelectDate.Year );
						break;

					case CalendarIntervalType.Year:
						mSelectedDateText.TextSize = 11;
						mSelectedDateText.Text = mSelectDate.Year.ToString();
						break;
				}
			}
			mInitialized = true;
		}
	}

	/// <summary>
	/// Steps back to the nearest earlier or same day that matches startOfWeek. For a Sunday with
	/// Monday as the start, diff is 0 − 1 = −1, becomes 6, and the date moves back six days to
	/// Monday.
	/// </summary>
	public static DateTime StartOfWeek( DateTime dt, DayOfWeek startOfWeek = DayOfWeek.Monday )
	{
		var diff = dt.DayOfWeek - startOfWeek;
		if ( diff < 0 )
		{
			diff += 7;
		}

		// The .Date call drops the time of day, so the result is midnight of the first day of the
		// week.
		return dt.AddDays( -diff ).Date;
	}
}
