/*
 * Shows a modal dialog in Unity's immediate-mode GUI through a single scene instance. Show stores
 * the title, text, icon and button flags, computes the box height, and starts two iTween tweens
 * for scale and opacity. Each frame, OnGUI draws the box through ShowMessage, scaled and centred
 * by the GUI matrix, and passes any click to OnButtonClick. OnButtonClick raises the static
 * OnButtonClicked event, tweens the box out, re-enables input and quits the application for
 * critical messages. The state moves Showing, Visible, Hiding, Hidden, and ShowComplete advances
 * it when the scale tween ends.
 */
using UnityEngine;
using Color = UnityEngine.Color;
using evvoLin.Platform.Entity;
using System;

public class MessageBox : MonoBehaviour {

	public delegate void MessageBoxEventHandler(MessageBoxButtonType button);
	/// <summary>
	/// Raised with the clicked button, and also with Btn_NONE when Hide is called.
	/// </summary>
	public static event MessageBoxEventHandler OnButtonClicked;
	// Windows window state
	enum WindowState {
		/// <summary>
		/// Showing and Hiding mean a scale tween is running, and ShowComplete turns them into
		/// Visible and Hidden.
		/// </summary>
		MSHidden,
		MSShowing,
		MSHiding,
		MSVisible
	}

	// default button labels
	string OkText = "OK";
	string YesText = "Да";
	string NoText = "Нет";
	string RetryText = "Повтор";
	string ExitText = "Выход";
	/// <summary>
	/// ShowMessage draws these labels on the buttons, and Show also measures SendReportText to size
	/// the box.
	/// </summary>
	string SendReportText = "Отправить отчёт";

	// showing/hiding time
	public float ShowTime = 0.7f;
	
	// MessageBox size constants
	float MBWidth = 1150;
	/// <summary>
	/// Sizes are in a 1920-pixel-wide reference space that OnGUI scales by GetRatio, so on a
	/// 1280-wide screen the 1150 width draws at about 767 pixels.
	/// </summary>
	float MBMinimalHeight = 340;
	float MBMaximalHeight = 800;
	
	Rect WarningRect;
	string MessageTitle;
	string MessageText;
	public GUISkin MessageBoxGUIStyle;
	public Texture InformationIcon;
	public Texture QuestionIcon;
	public Texture WarningIcon;
	public Texture ErrorIcon;
	public Texture2D VignetteTexture;
	MessageBoxWindowType messageType;
	WindowState windowState = WindowState.MSHidden;
	/// <summary>
	/// Copied from Show's arguments, and isCritical makes OnButtonClick quit the application.
	/// </summary>
	bool bOk, bYes, bNo, bExit, bRetry, bReport, isCritical;
	bool activeBackground, allowScrollBar;

	float screenW, screenH;
	/// <summary>
	/// The scale tween drives this while showing or hiding, and OnGUI resets it to GetRatio each
	/// frame while visible.
	/// </summary>
	float guiscale;
	Color guicolor;
	Vector2 ScrollPoint;
	Texture Icon;
	/// <summary>
	/// Awake sets this, so it holds the most recently awakened component.
	/// </summary>
	static public MessageBox Instance;

	void Awake() {
		Instance = this;
	}
	
	/// <summary>
	/// Show message in message box
	/// </summary>
	/// <param name='Title'>
	/// Title message
	/// </param>
	/// <param name='Message'>
	/// Message text
	/// </param>
	/// <param name='warningtype'>
	/// Warning type: Error, Warning, Question or Information
	/// </param>
	/// <param name='BOk'>
	/// Need Ok button
	/// </param>
	/// <param name='BYes'>
	/// Need Yes button
	/// </param>
	/// <param name='BNo'>
	/// Need No button
	/// </param>
	/// <param name='BExit'>
	/// Need Exit button
	/// </param>
	/// <param name='BRetry'>
	/// Need Retry button
	/// </param>
	/// <param name='BSendReport'>
	/// Need Send Report button
	/// </param>
	public void Show(string Title, string Message, MessageBoxWindowType warningtype, bool ActiveBackground, bool BOk = true, bool BYes = false, bool BNo = false, bool BExit = false, bool BRetry = false, bool BSendReport = false, bool IsCritical = false) {
		// A call during a show or hide animation is ignored, while a call when hidden or visible
		// replaces the content and replays the show animation.
		if(windowState != WindowState.MSHiding && windowState != WindowState.MSShowing) {
			windowState = WindowState.MSShowing;
			this.guiscale = 0.001f;
			// The scale tween's oncomplete calls ShowComplete to reach Visible, and the opacity
			// tween runs for ShowTime / 1.5, so the fade-in finishes first.
			iTween.ValueTo(this.gameObject, iTween.Hash("name", "menuScale", "from", 0.001f, "to", this.GetRatio(), "time", this.ShowTime, "onupdate", "UpdateMenuScale", "easetype", iTween.EaseType.easeInOutCubic, "oncomplete", "ShowComplete"));
			iTween.ValueTo(this.gameObject, iTween.Hash("name", "menuOpacity", "from", 0, "to", 1, "time", this.ShowTime / 1.5f, "onupdate", "UpdateMenuColor", "easytype", iTween.EaseType.easeInOutCubic));
			this.bOk = BOk;
			this.bYes = BYes;
			this.bNo = BNo;
			this.bExit = BExit;
			this.bRetry = BRetry;
			this.bReport = BSendReport;
			this.isCritical = IsCritical;
			this.MessageTitle = Title.ToUpper();
			this.MessageText = Message;
			this.messageType = warningtype;
			this.activeBackground = ActiveBackground;
			Icon = null;
			switch (warningtype) {
			    case MessageBoxWindowType.Information:
				     Icon = InformationIcon;
				     break;
			    case MessageBoxWindowType.Question:
				     Icon = QuestionIcon;
				     break;
			    case MessageBoxWindowType.Warning:
				     Icon = WarningIcon;
				     break;
			    case MessageBoxWindowType.Error:
				     Icon = ErrorIcon;
				     break;
			    default:
				break;
			}
			// A modal box, with no active background, blocks input until OnButtonClick re-enables
			// it.
			if(!activeBackground && InputMaster.Instance != null)
				InputMaster.Instance.InputEnabled = false;
			
			// losing focuse for send report button
			GUI.FocusControl("none");
			
			// update text label width for correct calculation height
			this.MessageBoxGUIStyle.GetStyle("Messagebox Text Label").fixedWidth = this.MBWidth - Icon.width - 40;
			// calculate message box height
			float textHeight = this.MessageBoxGUIStyle.GetStyle("Messagebox Text Label").CalcHeight(new GUIContent(Message), this.MBWidth);
			// Total height adds the icon width, treated as its height, the button height and the
			// report label height to the text height.
			textHeight = textHeight + Icon.width + this.MessageBoxGUIStyle.GetStyle("Messagebox button").fixedHeight + this.MessageBoxGUIStyle.GetStyle("Messagebox Error Report Label").CalcSize(new GUIContent(this.SendReportText)).y;
			float minimalH;
			// With a report button, the minimum height grows by the window's top padding.
			if(this.bReport)
				minimalH = this.MBMinimalHeight + this.MessageBoxGUIStyle.GetStyle("Messagebox Window").padding.top;
			else minimalH = this.MBMinimalHeight;
			if(textHeight < minimalH)
				textHeight = minimalH;
			this.WarningRect = new Rect(0, 0, this.MBWidth, textHeight);
			// The rect is created at y 0, so this always sets y to 20, and the on-screen position
			// comes from the GUI matrix in OnGUI.
			if(this.WarningRect.y <= 0)
				this.WarningRect.y = 20;

			// Heights of 800 or more are clamped to 800, and the text then goes into a scroll
			// view.
			if(this.WarningRect.height >= this.MBMaximalHeight) {
				this.WarningRect.height = this.MBMaximalHeight;
				this.allowScrollBar = true;
			} else this.allowScrollBar = false;
		}
	}
	
	// Hide message box
	public void Hide() {
		// Clearing isCritical first keeps Hide from quitting; the box still fires the event, then
		// jumps straight to Hidden with its tweens stopped.
		isCritical = false;
		OnButtonClick(MessageBoxButtonType.Btn_NONE);
		this.windowState = WindowState.MSHidden;
		iTween.Stop(this.gameObject);
	}
	
	/// <summary>
	/// Draws one frame of the box and returns the button clicked in that frame, or Btn_NONE,
	/// checking the buttons in the order OK, Yes, No, Retry, Exit.
	/// </summary>
	MessageBoxButtonType ShowMessage(string Title, string Message, MessageBoxWindowType warningtype, bool BOk = true, bool BYes = false, bool BNo = false, bool BRetry = false, bool BExit = false, bool BSendReport = false) {
		// MessageBox area
		GUILayout.BeginArea(this.WarningRect, Title, this.MessageBoxGUIStyle.GetStyle("Messagebox Window"));
		// set title on top (Little fix window area flow to up)
		GUILayout.FlexibleSpace();
		// Empty space between title area and area with icon and text
		GUILayout.Space(this.MessageBoxGUIStyle.GetStyle("Messagebox Window").border.top / 2);
		GUILayout.BeginVertical();
		// area with icon and text
		GUILayout.BeginHorizontal();
		// draw icon only if we have texture for it
		if(Icon) {
			GUILayout.Label(new GUIContent(Icon), this.MessageBoxGUIStyle.GetStyle("Messagebox Icon"));
		}
		// selecting font style for TextLabel
		GUI.skin.settings.selectionColor = this.MessageBoxGUIStyle.settings.selectionColor;
		// ScrollPoint is kept between frames, so the scroll position survives redraws.
		if(allowScrollBar) {
			ScrollPoint = GUILayout.BeginScrollView(ScrollPoint);
			// The TextArea return value is discarded, so typed edits never change MessageText.
			GUILayout.TextArea(Message, this.MessageBoxGUIStyle.GetStyle("Messagebox Text Label"));
			GUILayout.EndScrollView();
		} else {
			GUILayout.TextArea(Message, this.MessageBoxGUIStyle.GetStyle("Messagebox Text Label"));
		}
		GUILayout.EndHorizontal();
		GUILayout.Space(20);
		// Placed buttons
		GUILayout.FlexibleSpace();
		GUILayout.BeginHorizontal();
		GUIStyle buttonstyle = this.MessageBoxGUIStyle.GetStyle("Messagebox button");
		if (BOk && GUILayout.Button(this.OkText, buttonstyle)) {
			return MessageBoxButtonType.Btn_OK; // When clicking OK return OK
		} 
		if(BYes && GUILayout.Button(this.YesText, buttonstyle)) {
			return MessageBoxButtonType.Btn_Yes; // When clicking YES return YES
		}
		if(BNo && GUILayout.Button(this.NoText, buttonstyle)) {
			return MessageBoxButtonType.Btn_No; // When clicking NO return NO
		}
		if(BRetry && GUILayout.Button(this.RetryText, buttonstyle)) {
			return MessageBoxButtonType.Btn_Retry; // When clicking RETRY return RETRY
		}
		if(BExit && GUILayout.Button(this.ExitText, buttonstyle)) {
			return MessageBoxButtonType.Btn_Close; // When clicking EXIT return EXIT
		}
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
		GUILayout.Space(10);
		// Button send message
		if(BSendReport) {
			// when clicking SENDREPORT return SENDREPORT
			if(GUILayout.Button(this.SendReportText, this.MessageBoxGUIStyle.GetStyle("Messagebox Error Report Label"))) {
				return MessageBoxButtonType.Btn_Report;
			}
		}
		GUILayout.EndArea();
		return MessageBoxButtonType.Btn_NONE;
	}

	/// <summary>
	/// Notifies subscribers first, then tweens from the current ratio down to 0.001 and fades out,
	/// and re-enables input even if it was never disabled.
	/// </summary>
	public void OnButtonClick(MessageBoxButtonType bclicked) {
		if(OnButtonClicked != null)
			OnButtonClicked(bclicked);
		iTween.ValueTo(this.gameObject, iTween.Hash("name", "menuScale", "from", this.GetRatio(), "to", 0.001f, "time", this.ShowTime, "onupdate", "UpdateMenuScale", "easetype", iTween.EaseType.easeInOutCubic, "oncomplete", "ShowComplete"));
		iTween.ValueTo(this.gameObject, iTween.Hash("name", "menuOpacity", "from", 1, "to", 0, "time", this.ShowTime, "onupdate", "UpdateMenuColor", "easytype", iTween.EaseType.easeInOutCubic));
		this.windowState = WindowState.MSHiding;
		if(InputMaster.Instance != null) {
			InputMaster.Instance.InputEnabled = true;
		}

		// The quit comes after the event, so subscribers still see the clicked button.
		if(isCritical)
			Application.Quit();
	}
	
	// Show message function
	void OnGUI() {
		if(windowState != WindowState.MSHidden) {
			switch(windowState) {
			case (WindowState.MSShowing) :
				break;
			case (WindowState.MSVisible) :
				// While visible, the scale follows the current screen width every frame, so a
				// resized window rescales the box.
				this.guiscale = this.GetRatio();
				break;
			case (WindowState.MSHiding) :
				break;
			}
		
			// The opacity tween's alpha tints both the vignette and the box.
			GUI.color = this.guicolor;
			if (!this.activeBackground) {
				GUI.DrawTexture(new Rect(0, 0, this.screenW, this.screenH), this.VignetteTexture);
			}
			
			Matrix4x4 svMat = GUI.matrix;
			// The translation centres the scaled box: on a 1920x1080 screen at scale 1 a 1150-wide
			// box starts at x = 960 - 575 = 385.
			GUI.matrix = Matrix4x4.TRS(new Vector3(this.screenW / 2 - (this.WarningRect.width / 2) * this.guiscale, this.screenH / 2 - (this.WarningRect.height / 2) * this.guiscale, 0), Quaternion.identity, new Vector3(this.guiscale, this.guiscale, 1));
			MessageBoxButtonType bclicked = ShowMessage(this.MessageTitle, this.MessageText, this.messageType, this.bOk, this.bYes, this.bNo, this.bRetry, this.bExit, this.bReport);
			GUI.matrix = svMat;
			// Clicks during Hiding are ignored, so OnButtonClick does not restart the hide tweens
			// or fire the event twice.
			if(bclicked != MessageBoxButtonType.Btn_NONE && windowState != WindowState.MSHiding) {
				OnButtonClick(bclicked);
			}
		}
	}
	
	/// <summary>
	/// Called by the scale tween's oncomplete in both directions, and it changes nothing if Hide
	/// has already set Hidden.
	/// </summary>
	void ShowComplete() {
		if(windowState == WindowState.MSShowing) {
			windowState = WindowState.MSVisible;
		}
		else if(windowState == WindowState.MSHiding) {
			windowState = WindowState.MSHidden;
		}
	}

	void UpdateMenuColor(float val) {
		// Always white, so only the alpha from the opacity tween changes how the GUI is tinted.
		this.guicolor = new Color();
		this.guicolor.r = 1;
		this.guicolor.g = 1;
		this.guicolor.b = 1;
		this.guicolor.a = val;
	}
	
	void UpdateMenuScale(float val) {
		this.guiscale = val;
	}
	
	/// <summary>
	/// Also caches the screen size that OnGUI uses for the vignette and centring, so Show must call
	/// this before the first draw.
	/// </summary>
	float GetRatio() {
		this.screenW = Screen.width;
		this.screenH = Screen.height;
		return this.screenW / 1920.0f;
	}
}
