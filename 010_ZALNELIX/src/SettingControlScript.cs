/*
 * Draws a scaled immediate-mode settings window for a Unity scene. A corner button opens it, the
 * left column lists the top-level setting groups, and the right column renders the items of the
 * selected group. OnSetupView stores the bound control, the root buttons and the skin-based
 * styles. Start builds the scroll helpers and layout sizes from the static WindowSize computed in
 * Awake, and both Update and OnGUI rely on all of that being in place. Each item reads its value
 * from a setting provider service and writes it back when GUI.changed is set, while the updater
 * item draws from status that Update caches each frame. External commands show or hide the window
 * or force a critical-update mode that hides the left column, selects the updater group and starts
 * a download.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Diagnostics;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.BL;
using evvoLin.Platform.Mobile.BL.Settings;
using evvoLin.Platform.Updater;
using evvoLin.Platform.Mobile;
using evvoLin.Platform.Common;
using System.Linq;
using UnityEngine;
using Settings;
using System.Text.RegularExpressions;
using Assets.Platform;
using CommonServiceLocator;
using Color = UnityEngine.Color;
using Event = UnityEngine.Event;
using Debug = UnityEngine.Debug;

/// <summary>
/// Класс визуального компонента "Настройки" (2013)
/// </summary>
public class SettingControlScript : ControlElementView<SettingControl>
{
    /// <summary>
    /// Стандартная ширина окна
    /// </summary>
    private const int mDefaultWindowWidth = 2048;
    /// <summary>
    /// Пиктограмма кнопки открытия окна настроек
    /// </summary>
    public Texture ToolIcon;
    /// <summary>
    /// Пиктограмма кнопки открытия окна подсказки окна настроек
    /// </summary>
    public Texture ToolHelpIcon;
    /// <summary>
    /// Выделенная пиктограмма кнопки открытия окна подсказки окна настроек
    /// </summary>
    public Texture ToolHelpHighlightedIcon;
    /// <summary>
    /// Показано ли окно?
    /// </summary>
    private bool mIsShowed;
    /// <summary>
    /// Включает/выключает доступность интерфейса компонента
    /// </summary>
    private bool mIsGuiEnable = true;
    /// <summary>
    /// Позиция кнопки открытия окна компонента
    /// </summary>
    private Rect mBtnPosition;
    /// <summary>
    /// Схема скроллирования для левого столбца
    /// </summary>
    private TouchScroll mScrollLeft;
    /// <summary>
    /// Схема скроллирования для правого столбца
    /// </summary>
    private TouchScroll mScrollRight;
    /// <summary>
    /// Новая матрица
    /// </summary>
    private Matrix4x4 newMat;
    /// <summary>
    /// Старая матрица
    /// </summary>
    private Matrix4x4 oldMat;
    /// <summary>
    /// Параметры масштабирования
    /// </summary>
    private Vector3 mScaleUI;
    /// <summary>
    /// Регулярное выражение для ввода пинкода (может содержать только цифры)
    /// </summary>
    private Regex mRegPinMask = new Regex("[^0-9]");
    /// <summary>
    /// Стиль отображения окна компонента
    /// </summary>
    public GUISkin SettingsGuiSkin;
    /// <summary>
    /// Высота заголовка
    /// </summary>
    private int mHeaderHeight;
    /// <summary>
    /// Ширина левого столбца
    /// </summary>
    private int mColumnLeftWidth;
    /// <summary>
    /// Высота строк в правом столбце
    /// </summary>
    private int mRightRowHeight;
    /// <summary>
    /// Корневые вершины дерева конфигурации настроек
    /// </summary>
    private List<BaseSetting> rootNode;
    /// <summary>
    /// Кнопки корневых вершин дерева конфигурации настроек
    /// </summary>
    private List<RootCheckButton> rootButtons;
    /// <summary>
    /// Прогрессбар
    /// </summary>
    private ProgressBar progressBar;
    /// <summary>
    /// Буфер для хранения визуального элемента управления
    /// </summary>
    private SettingControl mSettingControl;
    /// <summary>
    /// Представляет стандартную клавиатуру уровня платформы
    /// </summary>
    private TouchScreenKeyboard keyboard;
    /// <summary>
    /// Информация о культуре
    /// </summary>
    private CultureInfo mCulture;
    /// <summary>
    /// Максимальная длина пароля
    /// </summary>
    private int mPasswordLength = 64;
    /// <summary>
    /// Если True, то необходимо отобразить критические обновления вместо обычного окна настроек
    /// </summary>
    private bool isCriticalUpdate;
    /// <summary>
    /// Строка отображения пароля
    /// </summary>
    private string mUserStr = String.Empty;
    /// <summary>
    /// Стиль отображения текста лога обновления
    /// </summary>
    private GUIStyle mNewsBlockStyle;
    /// <summary>
    /// Статус обновления
    /// </summary>
    private UpdaterStatusCode mUpdaterStatus;
    /// <summary>
    /// Строка для неопределённого значения
    /// </summary>
    private string mStringNotDefined = "value not defined";
    /// <summary>
    /// Буфер с информцией о ревизии новой версии портала
    /// </summary>
    private string mReleseNotes;
    /// <summary>
    /// Цвет фона для пинкода
    /// </summary>
    private Color mPinColor = Color.white;
    /// <summary>
    /// Включен или выключен режим подсказок
    /// </summary>
    private bool mIsHelpEnabled;
    /// <summary>
    /// Выделяется ли зона подсказки
    /// </summary>
    private bool mIsHelpHighlighted;
    float fakevalue = 2;
    /// <summary>
    /// Позиция скроллинга по горизонтали и вертикали логов обновлений
    /// </summary>
    private Vector2 newsScrollPosition = new Vector2(0, 0);
    /// <summary>
    /// Имя области подсказки
    /// </summary>
    private String mHelpName = "SettingsHelpZoneShowButton";
    /// <summary>
    /// Gets or sets the window size.
    /// </summary>
    /// <value>The size of the window.</value>
    public static Rect WindowSize { get; private set; }

    /// <summary>
    /// Выбранная корневая вершина
    /// </summary>
    RootCheckButton mCurrentRootButton;
    /// <summary>
    /// Selection goes through this setter so that at most one root button is checked: the previous
    /// button is unchecked before the new one is checked. Assigning the same button again returns
    /// early, so its check handler does not run a second time.
    /// </summary>
    private RootCheckButton CurrentRootButton
    {
        get { return mCurrentRootButton; }
        set
        {
            if (mCurrentRootButton == value) return;
            // Either side may be null, for example when the tree has no group roots. Unchecking
            // first matters because RootCheckButton only reacts to becoming checked.
            if (mCurrentRootButton != null) mCurrentRootButton.IsChecked = false;
            mCurrentRootButton = value;
            if (mCurrentRootButton != null) mCurrentRootButton.IsChecked = true;
        }
    }

    protected override void OnStyleChanged()
    {
        // Replaces the skin with the one on the style root's SettingsControlStyleScript, so the
        // inspector value is overwritten whenever the style changes.
        this.SettingsGuiSkin = this.StyleRoot.GetComponent<SettingsControlStyleScript>().mSkin;
    }

    /// <summary>
    /// Binds the view to its settings tree. It prepares number formatting, builds a root button for
    /// each top-level group, sets up the progress bar and news styles from the skin, and seeds the
    /// PIN field text.
    /// </summary>
    protected override void OnSetupView(SettingControl bindingElement)
    {
        //настроить параметры форматирования чисел
        mCulture = (CultureInfo)new CultureInfo("ru-RU").Clone();
        // The cloned culture is writable, so its group separator can become a plain space. With N1
        // formatting, 1234.5 then prints as '1 234,5', which is the form used for the download
        // sizes.
        mCulture.NumberFormat.NumberGroupSeparator = " ";

        //запоминаем параметры визуального элемента управления
        if (bindingElement != null) mSettingControl = bindingElement;

        //установка параметров по умолчанию
        if (bindingElement.GroupSetting.Items.Count == 0)
        {
            // An empty tree only logs and disables the behaviour. Execution continues, so rootNode
            // and rootButtons are still assigned as empty lists and CurrentRootButton stays null.
            Debug.LogError("Settings: Settings tree must contain at least one root node!");
            // Setting enabled to false stops Unity from calling Update and OnGUI on this
            // behaviour.
            enabled = false;
        }

        // The top-level list is kept by reference. Only its GroupSetting items get a root button,
        // so other top-level item types are never drawn.
        rootNode = bindingElement.GroupSetting.Items;

        //создать кнопки для корневых вершин
        rootButtons = rootNode.Where(it => it is GroupSetting).Select(it => new RootCheckButton((GroupSetting)it)).ToList();

        // Starts with the first group selected. Going through the setter runs the check handler,
        // which may start an update check if that group holds an auto-checking updater item.
        CurrentRootButton = rootButtons.FirstOrDefault();

        //прогрессбар
        progressBar = new Settings.ProgressBar();
        // SettingsGuiSkin must already be assigned, from the inspector or OnStyleChanged, because
        // every style here is read from it.
        progressBar.BarStyle = SettingsGuiSkin.GetStyle("ProgressBar");
        progressBar.BarBackgroundStyle = SettingsGuiSkin.GetStyle("ProgressBarBackground");
        progressBar.BarCaptionStyle = SettingsGuiSkin.label;
        // 1429 is the normal-mode width. ShowCriticalUpdateScreen widens the bar to 1960 and later
        // restores 1429.
        progressBar.Width = 1429;
        progressBar.Height = 40;

        //стиль новостей
        mNewsBlockStyle = new GUIStyle(SettingsGuiSkin.GetStyle("NewsBlock"));

        //установить пинкод
        foreach (var item in bindingElement.GroupSetting.Items)
        {
            // Only PIN items placed directly under a top-level group are searched. If several
            // exist, the last one found decides the starting text.
            if (item is GroupSetting)
            {
                var grp = (GroupSetting)item;
                foreach (var it in grp.Items)
                {
                    if (it is PinCodeSetting)
                    {
                        var sets = (ISettings)ServiceLocator.Current.GetService(typeof(ISettings));
                        // When the settings service reports that a PIN exists, the field text
                        // starts as the item's PinCodeKey string, which the password field shows
                        // masked; otherwise the field starts empty.
                        if (sets.PinCode)
                        {
                            var pin = (PinCodeSetting)it;
                            mUserStr = pin.PinCodeKey;
                        }
                        else
                            mUserStr = String.Empty;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Обработка события выполнения команды.
    /// </summary>
    /// <param name="command">Выполняемая команда.</param>
    public override void Command(Command command)
    {
        // The base handler runs first. Of all command names, only these three are acted on here,
        // and any other name falls through the switch untouched.
        base.Command(command);

        switch (command.Name)
        {
            case "showsettings":
                Show();
                break;
            case "hidesettings":
                Hide();
                break;
            case "criticalupdatescreen":
                Debug.Log("Settings:Show critical update screen.");
                // Critical mode selects the updater group, starts a download and opens the window
                // in a single-column layout.
                ShowCriticalUpdateScreen(true);
                break;
        }
    }

    /// <summary>
    /// Метод вызывается при изменении режима подсказок
    /// </summary>
    /// <param name="helpIsOn">режим подсказок включен</param>
    protected override void HelpStateChanged(bool helpIsOn)
    {
        // Only stored here; OnGUI reads it to turn the corner button into a help-zone button.
        mIsHelpEnabled = helpIsOn;
    }

    /// <summary>
    /// Метод вызывается при нахождении указателя мыши над зоной подсказки
    /// </summary>
    /// <param name="id">Id зоны, номер зоны</param>
    protected override void HighliteHelpZone(string id)
    {
        // The zone counts as highlighted only while the hovered zone is this component's own help
        // zone; any other id clears it.
        mIsHelpHighlighted = id == mHelpName;
    }

    /// <summary>
    /// Метод вызывается каждый проход - Unity.
    /// </summary>
    private void Update()
    {
        // Both scroll helpers are created in Start, which Unity runs before the first Update, so
        // they already exist here.
        mScrollLeft.Update();
        mScrollRight.Update();
        //считывание состояний и параметров обновления
        var updater = (IUpdater)ServiceLocator.Current.GetService(typeof(IUpdater));
        // The status is cached once per frame so that every OnGUI pass in that frame, layout and
        // event passes alike, draws from the same value.
        mUpdaterStatus = updater.Status;
        // Release notes keep their last value when NewProductInfo becomes null, so they stay on
        // screen.
        if (updater.NewProductInfo != null)
            mReleseNotes = updater.NewProductInfo.ReleaseNote;
    }

    /// <summary>
    /// Метод вызывается при активизации экземпляра класса - Unity.
    /// </summary>
    private void Awake()
    {
        // The window is 2048 logical units wide and as tall as the screen aspect requires: a
        // 1920x1080 screen gives 2048 / (1920 / 1080) = 1152. The float cast avoids integer
        // division of the screen sizes. WindowSize is static, so every instance shares and
        // overwrites it.
        WindowSize = new Rect(0, 0, mDefaultWindowWidth, mDefaultWindowWidth / ((float)Screen.width / Screen.height));

        //сообщить об ошибке
        if (SettingsGuiSkin == null)
        {
            // Throws when no skin is assigned in the inspector, because setup and drawing read all
            // of their styles from it.
            throw new ArgumentNullException("Settings: Skin style should be specified.");
        }
    }

    /// <summary>
    /// Метод вызывается перед первым выполнением метода обновления  - Unity.
    /// </summary>
    private void Start()
    {
        // The 60x60 open button sits 2 units in from the bottom-right corner of the ScreenMaster
        // area. It is drawn without the scale matrix, so these are unscaled coordinates.
        mBtnPosition = new Rect(ScreenMaster.Width - 62, ScreenMaster.Height - 62, 60, 60);

        // Sizes are fractions of the logical window and are truncated. For a 2048x1152 window the
        // header is 1152 / 15 = 76, the left column is 2048 / 4 + 12 = 524, and right-column rows
        // are 1152 / 20 = 57.
        mHeaderHeight = (int)(WindowSize.height / 15);
        mColumnLeftWidth = (int)(WindowSize.width / 4) + 12;
        mRightRowHeight = (int)(WindowSize.height / 20);

        Debug.Log("Column Size: " + mRightRowHeight);

        mScaleUI = new Vector3();
        // The matrix current at this point is kept so each scaled OnGUI pass can restore it when
        // it finishes.
        oldMat = GUI.matrix;

        // Scale factors map logical units to pixels. For 1920x1080 with a 2048x1152 window, both
        // are 0.9375, so the aspect ratio is preserved.
        mScaleUI.x = Screen.width / WindowSize.width;
        mScaleUI.y = Screen.height / WindowSize.height;
        mScaleUI.z = 1;
        newMat = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, mScaleUI);

        // The left area spans the left column and the right area spans the rest of the window.
        // Both are as tall as the window minus the header and receive the same scale factors.
        mScrollLeft = new TouchScroll(new Rect(0, -mHeaderHeight, mColumnLeftWidth, WindowSize.height - mHeaderHeight), mScaleUI.x, mScaleUI.y);
        mScrollRight = new TouchScroll(new Rect(mColumnLeftWidth, -mHeaderHeight, WindowSize.width - mColumnLeftWidth, WindowSize.height - mHeaderHeight), mScaleUI.x, mScaleUI.y);
    }

    /// <summary>
    /// Показать окно.
    /// </summary>
    private void Show()
    {
        // Global input is switched off while the window is open and both columns start reacting to
        // touch scrolling; Hide reverses each step.
        mIsShowed = true;
        InputMaster.Instance.InputEnabled = false;
        mScrollLeft.ActiveTouch = true;
        mScrollRight.ActiveTouch = true;
        // Clears any disabled state left by Hide, so the columns respond again.
        EnableInterface();
    }

    /// <summary>
    /// Скрыть окно.
    /// </summary>
    private void Hide()
    {
        mIsShowed = false;
        // The open button in OnGUI only responds while InputEnabled is true, so Hide must turn it
        // back on.
        InputMaster.Instance.InputEnabled = true;
        mScrollLeft.ActiveTouch = false;
        mScrollRight.ActiveTouch = false;
        DisableInterface();
    }

    /// <summary>
    /// Метод вызывается при отображении графического интерфейса пользователя - Unity.
    /// </summary>
    private void OnGUI()
    {
        //отобразить кнопку открытия окна
        if (!mIsShowed)
        {
            // The open button is drawn only while the window is hidden and the bound control does
            // not disable it.
            if (mSettingControl.DisableSettingsButton == false)
            {
                if (mIsHelpEnabled)
                {
                    var icon = mIsHelpHighlighted ? ToolHelpHighlightedIcon : ToolHelpIcon;
                    // In help mode the button uses a style-less icon that switches to its
                    // highlighted form when its zone is hovered. A click reports the help zone
                    // instead of opening the window, and it counts only while global input is on.
                    if (GUI.Button(mBtnPosition, icon, new GUIStyle()) && InputMaster.Instance.InputEnabled)
                    {
                        // Input is switched off around the help-zone call, so anything that checks
                        // InputEnabled during RaiseHelpZoneClick sees it off; it is turned back on
                        // right after.
                        InputMaster.Instance.InputEnabled = false;
                        RaiseHelpZoneClick(mHelpName);
                        InputMaster.Instance.InputEnabled = true;
                    }
                }
                else
                {
                    if (GUI.Button(mBtnPosition, ToolIcon) && InputMaster.Instance.InputEnabled)
                    {
                        // A normal click opens the window first and then raises the bound
                        // element's event.
                        Show();
                        Raise(Element.Event);
                    }
                }
            }
        }
        else
        {
            // Window drawing uses logical coordinates that the matrix from Start maps onto the
            // screen. The previous skin and matrix are restored at the end of the pass, so later
            // GUI code draws unscaled with its own skin.
            GUI.matrix = newMat;

            GUISkin oldSkin = GUI.skin;
            GUI.skin = SettingsGuiSkin;

            GUILayout.BeginArea(WindowSize, SettingsGuiSkin.GetStyle("SettingsBackground"));

            GUILayout.BeginHorizontal();
            GUILayout.BeginVertical();

            DrawHeader();

            // GUI.enabled greys out and blocks the columns while the interface is disabled. The
            // header stays clickable because it was drawn before this line, and the flag is reset
            // before the footer.
            GUI.enabled = mIsGuiEnable;
            //отрисовка черного прямоугольника интерфейса
            GUILayout.BeginHorizontal();
            //левый столбец скрывается при критическом обновлении
            if (!isCriticalUpdate)
                DrawLeftColumn();

            // The right column sits in a vertical group inside the row begun above. Every Begin
            // call here is paired with an End call in reverse order, so the layout stack is
            // balanced on each pass.
            GUILayout.BeginVertical();
            DrawRightColumn();
            GUILayout.EndVertical();
            GUILayout.EndHorizontal();
            GUI.enabled = true;

            DrawFooter();

            GUILayout.EndVertical();
            GUILayout.EndHorizontal();

            GUILayout.EndArea();
            GUI.skin = oldSkin;
            GUI.matrix = oldMat;
        }
    }

    /// <summary>
    /// Отключить интерфейс.
    /// </summary>
    public void DisableInterface()
    {
        // Only the flag changes; the next OnGUI pass applies it through GUI.enabled.
        mIsGuiEnable = false;
    }

    /// <summary>
    /// Включить интерфейс.
    /// </summary>
    public void EnableInterface()
    {
        mIsGuiEnable = true;
    }

    /// <summary>
    /// Отрисовка секции заголовка.
    /// </summary>
    private void DrawHeader()
    {
        // The header row holds an empty label that fixes its height, then flexible space that
        // pushes the exit button to the right edge.
        GUILayout.BeginHorizontal(SettingsGuiSkin.GetStyle("Header"), GUILayout.Height(mHeaderHeight));

        GUILayout.Label(String.Empty, GUILayout.Height(mHeaderHeight));
        GUILayout.FlexibleSpace();

        // In normal mode the exit button hides the window. In critical-update mode it shows a quit
        // confirmation instead.
        if (GUILayout.Button(String.Empty, SettingsGuiSkin.GetStyle("ExitButton")))
        {
            //показать сообщение
            if (isCriticalUpdate)
            {
                ShowQuitMessage();
            }
            //скрыть
            else
            {
                Hide();
            }
        }
        GUILayout.EndHorizontal();
    }

    /// <summary>
    /// Отрисовка секции футера.
    /// </summary>
    private void DrawFooter()
    {
        // The footer only reserves space: an empty label sets the row height and a seventh of the
        // window width is added, about 292.6 units for a width of 2048.
        GUILayout.BeginHorizontal(SettingsGuiSkin.GetStyle("Footer"), GUILayout.Height(mHeaderHeight));

        GUILayout.Label(String.Empty, GUILayout.Height(mHeaderHeight));
        GUILayout.Space(WindowSize.width / 7);

        GUILayout.EndHorizontal();
    }

    /// <summary>
    /// Отрисовка кнопок корневых вершин.
    /// </summary>
    private void DrawRootNodes()
    {
        foreach (var item in rootButtons)
        {
            // The style is reassigned on every draw, so a skin swap through OnStyleChanged takes
            // effect on the next pass.
            item.ControlStyle = SettingsGuiSkin.GetStyle("RootButton");
            item.Draw();

            // A clicked button becomes current, and the CurrentRootButton setter unchecks the
            // previous one.
            if (item.IsClicked())
                CurrentRootButton = item;
        }
    }

    /// <summary>
    /// Отрисовка левого вертикального столбца.
    /// </summary>
    private void DrawLeftColumn()
    {
        // The left column has a fixed logical width. Its buttons are drawn between BeginScroll and
        // EndScroll so they can be scrolled by touch.
        GUILayout.BeginHorizontal(SettingsGuiSkin.GetStyle("TransparentPanel"), GUILayout.Width(mColumnLeftWidth));

        mScrollLeft.BeginScroll();

        DrawRootNodes();
        mScrollLeft.EndScroll();

        GUILayout.EndHorizontal();
    }

    /// <summary>
    /// Отрисовка заголовка правого столбца.
    /// </summary>
    private void DrawRightColumnHeader()
    {
        GUILayout.Label("RightColumnCaption", SettingsGuiSkin.window, GUILayout.Height(mRightRowHeight));
    }

    /// <summary>
    /// Отрисовка правого вертикального столбца.
    /// </summary>
    private void DrawRightColumn()
    {
        GUILayout.BeginHorizontal(SettingsGuiSkin.window);

        mScrollRight.BeginScroll();

        // With no current group, the column contains only flexible space that fills its height.
        if (CurrentRootButton != null)
            DrawCurrentNode(CurrentRootButton.Content);
        GUILayout.FlexibleSpace();

        mScrollRight.EndScroll();

        GUILayout.EndHorizontal();
    }

    /// <summary>
    /// Отрисовка пунктов выбранной корневой вершины.
    /// </summary>
    private void DrawCurrentNode(GroupSetting currentnode)
    {
        // Every item gets an optional caption and a bordered vertical group, and its body is then
        // chosen by runtime type. Stored values are read and written as text through the provider,
        // keyed by SettingCode.
        var bl = (ISettingProvider)ServiceLocator.Current.GetService(typeof(ISettingProvider));
        foreach (var item in currentnode.Items)
        {
            //вывод заголовка
            if (item.Caption != String.Empty)
                GUILayout.Label(item.Caption);

            GUILayout.BeginVertical(SettingsGuiSkin.GetStyle("GroupField"), new GUILayoutOption[] { });

            //отрисовка вершин кода
            if (item is CodeSetting)
            {
                var codeset = (CodeSetting)item;
                // The item's Code must name a SettingCode member, because Enum.Parse throws
                // otherwise.
                var code = (SettingCode)Enum.Parse(typeof(SettingCode), codeset.Code);
                string res = String.Empty;

                // CodeSettingType selects the control. The Boolean case casts the item to
                // BoolSetting, so boolean code items are expected to be of that type.
                switch (codeset.Type)
                {
                    case CodeSettingType.Boolean:
                        GUILayout.BeginVertical();
                        GUILayout.BeginHorizontal();
                        //вывод описания
                        if (item.Description != String.Empty)
                            GUILayout.Label(item.Description);

                        var boolset = (BoolSetting)item;
                        // The stored text, or the item's default when there is none, is parsed
                        // with Boolean.Parse, which accepts 'True' or 'False' in any case. The
                        // value is written back with ToString, which gives 'True' or 'False'.
                        var bctext = bl.GetSetting<string>(code, boolset.Default);
                        var bchck = Boolean.Parse(bctext);
                        // The label is chosen from the value before the toggle is drawn, so after
                        // a click the new label appears on the next pass.
                        var btxt = bchck ? boolset.Yes : boolset.No;
                        bchck = GUILayout.Toggle(bchck, btxt);

                        // GUI.changed is shared by the whole pass, so it is cleared after each
                        // write. Otherwise the next control would see the same flag and write its
                        // own unchanged value.
                        if (GUI.changed)
                        {
                            bl.SetSetting(code, bchck.ToString());
                            GUI.changed = false;
                        }

                        GUILayout.EndHorizontal();
                        GUILayout.EndVertical();
                        break;
                    case CodeSettingType.Text:
                        GUILayout.BeginVertical();
                        GUILayout.BeginHorizontal();
                        //вывод описания
                        if (item.Description != String.Empty)
                            GUILayout.Label(item.Description);

                        res = bl.GetSetting<string>(code, String.Empty);

                        // A null from the provider is replaced with an empty string before the
                        // text field draws it.
                        if (res == null)
                            res = String.Empty;
                        res = GUILayout.TextField(res, 16535);

                        if (GUI.changed)
                        {
                            bl.SetSetting(code, res);
                            GUI.changed = false;
                        }
                        GUILayout.EndHorizontal();
                        GUILayout.EndVertical();
                        break;
                    case CodeSettingType.String:
                        GUILayout.BeginHorizontal();
                        //вывод описания
                        if (item.Description != String.Empty)
                            GUILayout.Label(item.Description);

                        res = bl.GetSetting<string>(code, String.Empty);
                        // String items are capped at 255 characters (Byte.MaxValue).
                        res = GUILayout.TextField(res, Byte.MaxValue);

                        if (GUI.changed)
                        {
                            bl.SetSetting(code, res);
                            GUI.changed = false;
                        }
                        GUILayout.EndHorizontal();
                        break;
                    case CodeSettingType.Password:
                        GUILayout.BeginHorizontal();
                        //вывод описания
                        if (item.Description != String.Empty)
                            GUILayout.Label(item.Description);

                        res = bl.GetSetting<string>(code, String.Empty);
                        // Naming the next control 'pass' lets the copy check below find out
                        // whether the password field has focus.
                        GUI.SetNextControlName("pass");
                        //при попытке копирования пароль не выводится
                        if ((Event.current.command || Event.current.control)
                            && Event.current.keyCode == KeyCode.C && GUI.GetNameOfFocusedControl() == "pass")
                        {
                            // While Ctrl or Cmd together with C is pressed in the focused password
                            // field, a text field of asterisks of the same length is drawn
                            // instead, for example '******' for a six-character password. Its
                            // result is discarded, so nothing is saved on that pass.
                            GUILayout.TextField(new string('*', res.Length), mPasswordLength);
                        }
                        else
                        {
                            // The password is masked with '*' and capped at mPasswordLength, which
                            // is 64 characters.
                            res = GUILayout.PasswordField(res, '*', mPasswordLength);

                            if (GUI.changed)
                            {
                                bl.SetSetting(code, res);
                                GUI.changed = false;
                            }
                        }
                        GUILayout.EndHorizontal();
                        break;
                    // Caption items show their description only and have no stored value.
                    case CodeSettingType.Caption:
                        if (item.Description != String.Empty)
                            GUILayout.Label(item.Description);
                        break;
                    default:
                        // An unknown type only logs an error; the item's surrounding group is
                        // still closed below.
                        Debug.LogError("Settings: Unknown node type!");
                        break;
                }
            }

            //отрисовка вершин слайдера
            if (item is SliderSetting)
            {
                var sliderset = (SliderSetting)item;
                var code = (SettingCode)Enum.Parse(typeof(SettingCode), sliderset.Code);
                var text = bl.GetSetting<string>(code, String.Empty);
                // Slider values are stored as text and parsed with the current culture. The result
                // is clamped before display, so a stored '150' with a range of 0 to 100 shows as
                // 100.
                var value = float.Parse(text);

                value = Mathf.Clamp(value, sliderset.MinValue, sliderset.MaxValue);

                GUILayout.BeginVertical();
                // The description is a format string whose {0} receives the value formatted with
                // the ru-RU based culture, so 2.5 appears as '2,5'.
                GUILayout.Label(String.Format(item.Description, value.ToString(mCulture)));

                GUILayout.BeginVertical();
                //регулировка слайдера
                value = GUILayout.HorizontalSlider(value, sliderset.MinValue, sliderset.MaxValue);
                // Snaps the value to the nearest multiple of ChangeStep. With a step of 5, 12.4
                // gives Round(2.48) * 5 = 10 and 13 gives Round(2.6) * 5 = 15. ChangeStep must be
                // non-zero, because a zero step turns the value into NaN.
                value = Mathf.Round(value / sliderset.ChangeStep) * sliderset.ChangeStep;

                GUILayout.BeginHorizontal();
                // The range ends are printed through the item's own caption formats.
                GUILayout.Label(String.Format(sliderset.MinValueCaptionFormat, sliderset.MinValue));
                GUILayout.FlexibleSpace();
                GUILayout.Label(String.Format(sliderset.MaxValueCaptionFormat, sliderset.MaxValue));
                GUILayout.EndHorizontal();
                GUILayout.EndHorizontal();

                if (GUI.changed)
                {
                    // Written back with the current culture, which matches the float.Parse call
                    // that reads it.
                    bl.SetSetting(code, value.ToString());
                }
                GUILayout.EndVertical();
            }

            //отрисовка вершин пинкода
            if (item is PinCodeSetting)
            {
                // The PIN text lives in mUserStr between passes rather than in the provider. The
                // field is tinted with mPinColor, which the hint logic below sets for the next
                // pass.
                var pcs = (PinCodeSetting)item;
                var sets = (ISettings)ServiceLocator.Current.GetService(typeof(ISettings));
                var info = (ISystemInfo)ServiceLocator.Current.GetService(typeof(ISystemInfo));
                string res = string.Empty;

                //настроить подсказки для пин-кода
                var standardColor = GUI.color;
                GUI.color = mPinColor;

                GUILayout.BeginHorizontal();
                GUILayout.Label(item.Description);

                GUI.SetNextControlName("pin");
                //при попытке копирования пинкод не выводится
                if ((Event.current.command || Event.current.control)
                    && Event.current.keyCode == KeyCode.C && GUI.GetNameOfFocusedControl() == "pin")
                {
                    // Same copy guard as the password field: asterisks of mUserStr's length are
                    // drawn and nothing is stored.
                    GUILayout.TextField(new string('*', mUserStr.Length), pcs.MaxLength);
                }
                else
                {
                    res = GUILayout.PasswordField(mUserStr, '*', pcs.MaxLength);

                    //если значение было изменено
                    if (GUI.changed)
                    {
                        // Non-digits are stripped after each edit, so typing '12a4' leaves '124'.
                        res = mRegPinMask.Replace(res, string.Empty);

                        //настроить событие для измения пинкода
                        var evt = pcs.Event;
                        // Old PIN and device entries are removed before the new ones are added, so
                        // repeated edits leave exactly one pair on the item's event object.
                        evt.Params.RemoveAll(c => c.Key == pcs.PinCodeKey);
                        evt.Params.RemoveAll(c => c.Key == pcs.DeviceIDKey);
                        evt.Params.Add(new Param { Key = pcs.PinCodeKey, Value = res });
                        evt.Params.Add(new Param { Key = pcs.DeviceIDKey, Value = info.DeviceID });

                        mUserStr = res;

                        //проверить код доступа
                        if (res.Length == pcs.MaxLength)
                        {
                            Raise(evt);
                        }
                        GUI.changed = false;
                    }
                }

                GUILayout.EndHorizontal();
                //раскраска подсказки ввода пинкода
                if (res.Length < pcs.MaxLength)
                {
                    if (GUI.GetNameOfFocusedControl() == "pin")
                    {
                        mPinColor = Color.white;
                        GUILayout.Label(String.Format(pcs.SymbolsLeftMessage, pcs.MaxLength - res.Length), SettingsGuiSkin.GetStyle("SmallLabel"));
                    }
                    else if (res.Length > 0)
                    {
                        mPinColor = Color.red;
                        GUILayout.Label(pcs.TooShortMessage, SettingsGuiSkin.GetStyle("SmallLabel"));
                    }
                }

                // Without focus, an empty or complete PIN shows whether the settings service
                // reports a PIN as already set.
                if (GUI.GetNameOfFocusedControl() != "pin")
                    if (res.Length == 0 || res.Length == pcs.MaxLength)
                    {
                        if (!sets.PinCode)
                            GUILayout.Label(pcs.EmptyMessage, SettingsGuiSkin.GetStyle("SmallLabel"));
                        else
                            GUILayout.Label(pcs.ExistsMessage, SettingsGuiSkin.GetStyle("SmallLabel"));
                    }
                // Restores the colour so items drawn after the PIN block are not tinted.
                GUI.color = standardColor;
            }

            //обновление вершин
            if (item is UpdaterSetting)
            {
                // Uses the status cached in Update rather than querying the service, so every
                // decision in this block agrees within a frame.
                var updaterset = (UpdaterSetting)item;
                var updater = (IUpdater)ServiceLocator.Current.GetService(typeof(IUpdater));

                //обновление завершено
                if (mUpdaterStatus == UpdaterStatusCode.Completed)
                {
                    var part = updater as IPartUpdater;
                    if (part != null)
                        ShowMessageAndRestart(updaterset.MessageBoxTitle, updaterset.MessageBoxText, part.GetParams().Executable);
                    else
                        MessageBox.Instance.Show(
                            "Обновление",
                            "Для завершения обновления, пожалуйста, перезапустите программу",
                            MessageBoxWindowType.Ok,
                            false, true, false, false, false, false, false, false
                        );
                }

                // Check is allowed unless the updater is busy or completed. Download needs an
                // available, different version. Install needs ReadyToInstall, or an available
                // different version when downloading is not possible. Cancel is only allowed while
                // checking, downloading or installing. For example, UpdateAvailable with
                // CanDownload false enables install, and the download button is not drawn at all.
                bool checkForUpdateEnabled = (mUpdaterStatus != UpdaterStatusCode.CheckingForUpdate
                    && mUpdaterStatus != UpdaterStatusCode.Downloading
                    && mUpdaterStatus != UpdaterStatusCode.Installing
                    && mUpdaterStatus != UpdaterStatusCode.Completed);

                bool downloadButtonEnabled = (mUpdaterStatus == UpdaterStatusCode.UpdateAvailable && updater.CurrentVersion != updater.NewVersion);

                bool installButtonEnabled = (mUpdaterStatus == UpdaterStatusCode.ReadyToInstall
                    || (!updater.CanDownload && mUpdaterStatus == UpdaterStatusCode.UpdateAvailable && updater.NewVersion != updater.CurrentVersion));

                bool cancelEnabled = (mUpdaterStatus == UpdaterStatusCode.CheckingForUpdate
                    || mUpdaterStatus == UpdaterStatusCode.Installing
                    || mUpdaterStatus == UpdaterStatusCode.Downloading);

                GUILayout.BeginVertical();

                // While an install is ready, an empty label takes the place of the current version
                // line.
                if (mUpdaterStatus == UpdaterStatusCode.ReadyToInstall)
                {
                    GUILayout.Label(string.Empty);
                }
                else if (!string.IsNullOrEmpty(updaterset.CurrentVersionText))
                {
                    GUILayout.Label(string.Format(updaterset.CurrentVersionText, updater.CurrentVersion));
                }

                // Once a status other than None or CheckingForUpdate exists, a different new
                // version picks one of three texts by status, and equal versions show the
                // not-available text.
                if (mUpdaterStatus != UpdaterStatusCode.None && mUpdaterStatus != UpdaterStatusCode.CheckingForUpdate)
                {
                    //есть обновления
                    if (updater.CurrentVersion != updater.NewVersion)
                    {
                        if (mUpdaterStatus == UpdaterStatusCode.Obsolete)
                        {
                            GUILayout.Label(string.Empty);
                        }
                        else if (mUpdaterStatus == UpdaterStatusCode.ReadyToInstall)
                        {
                            if (!string.IsNullOrEmpty(updaterset.InstallAvailableText))
                                GUILayout.Label(string.Format(updaterset.InstallAvailableText, updater.NewVersion));
                        }
                        else if (!string.IsNullOrEmpty(updaterset.UpdateAvailableText))
                            GUILayout.Label(string.Format(updaterset.UpdateAvailableText, updater.NewVersion));
                    }
                    else
                    {
                        GUILayout.Label(updaterset.UpdateNotAvailableText);
                    }
                }

                //лейбл с текущим статусом обновления
                GUILayout.Label(updaterset.UpdaterStatusText.Single(c => c.Code.Equals(mUpdaterStatus.ToString())).Text);

                GUILayout.Space(20);

                if (mUpdaterStatus == UpdaterStatusCode.Downloading)
                {
                    GUILayout.Label("Идет загрузка обновления. Не закрывайте и не перезагружайте приложение.");
                }
                if (mUpdaterStatus == UpdaterStatusCode.Installing)
                {
                    GUILayout.Label("Идет идёт установка обновления. Не закрывайте и не перезагружайте приложение.");
                }
                // Release notes go in a scroll box sized by the news style's fixed width and
                // height, which critical mode widens.
                if (!string.IsNullOrEmpty(mReleseNotes))
                {
                    GUILayout.BeginVertical(mNewsBlockStyle);
                    newsScrollPosition = GUILayout.BeginScrollView(newsScrollPosition, GUILayout.Width(mNewsBlockStyle.fixedWidth), GUILayout.Height(mNewsBlockStyle.fixedHeight));
                    GUILayout.Label(mReleseNotes);
                    GUILayout.EndScrollView();
                    GUILayout.EndVertical();
                }

                if (mUpdaterStatus == UpdaterStatusCode.Downloading)
                {
                    progressBar.Progress = updater.DownloadInfo.Downloaded;
                    progressBar.MaxValue = updater.DownloadInfo.Total;
                    // Uses 1048576 bytes per MB and the ru-RU based culture: 52428800 of 104857600
                    // bytes reads '50,0 %' and '(50,0MB из 100,0MB)'.
                    progressBar.Draw(string.Format(mCulture, "Загружено: {0:N1} % \n({1:N1}MB из {2:N1}MB)", (double)updater.DownloadInfo.Downloaded / (double)updater.DownloadInfo.Total * 100, updater.DownloadInfo.Downloaded / 1048576.0, updater.DownloadInfo.Total / 1048576.0));
                }
                GUILayout.Space(20);
                GUILayout.BeginHorizontal();
                // In critical mode only the install button is offered; check, download and cancel
                // are not drawn.
                if (!isCriticalUpdate)
                {
                    GUI.enabled = checkForUpdateEnabled;
                    if (GUILayout.Button(updaterset.CheckCaption))
                        updater.Check();

                    if (updater.CanDownload)
                    {
                        GUI.enabled = downloadButtonEnabled;
                        if (GUILayout.Button(updaterset.DownloadCaption))
                            updater.Download();
                    }
                }
                if (updater.CanInstall)
                {
                    GUI.enabled = installButtonEnabled;
                    if (GUILayout.Button(updaterset.InstallCaption))
                        updater.Install();
                }
                if (!isCriticalUpdate)
                {
                    GUI.enabled = cancelEnabled;
                    if (GUILayout.Button(updaterset.CancelCaption))
                        updater.Cancel();
                }
                GUI.enabled = true;
                GUILayout.EndHorizontal();
                GUILayout.EndVertical();
            }

            // The label comes from the caption, or, when the caption is empty, from the stored
            // value named by Code. The button is labelled with the description and raises the
            // item's event when clicked.
            var btn = item as ButtonSetting;
            if (btn != null)
            {
                GUILayout.BeginVertical();
                GUILayout.BeginHorizontal();
                //вывод текста кнопки по коду или из настроек
                if (btn.Caption != string.Empty)
                {
                    GUILayout.Label(btn.Caption);
                }
                else if (btn.Code != string.Empty)
                {
                    var code = (SettingCode)Enum.Parse(typeof(SettingCode), btn.Code);
                    string btntxt = bl.GetSetting<string>(code, String.Empty);

                    GUILayout.Label(btntxt);
                }

                if (GUILayout.Button(btn.Description, GUILayout.MaxWidth(350)))
                {
                    Raise(btn.Event);
                }
                GUILayout.EndHorizontal();
                GUILayout.EndVertical();
            }
            GUILayout.EndVertical();
        }
    }

    /// <summary>
    /// сообщение запроса закрытия окна настроек в режиме критического обновлений
    /// </summary>
    private void ShowQuitMessage()
    {
        // The handler quits only when the box reports Ok; Cancel leaves the application running.
        MessageBox.OnButtonClicked += (c) =>
        {
            if (c == MessageBoxButtonType.Ok)
            {
                Debug.Log("Settings: Quitting from the update process by the user command");
                Application.Quit();
            }
        };
        MessageBox.Instance.Show("Выход из приложения", "Вы собираетесь закрыть приложение в режиме установки принудительного обновления. Производить данное действие необходимо ТОЛЬКО в случае возникновения ошибки. В противном случае это может привести к некорректной установке обновлений.\nПродолжить ?", MessageBoxWindowType.OkCancel, false, false, true, true, false, false, false, false);
    }

    /// <summary>
    /// Set once and never cleared in this class, so the restart path runs at most once per
    /// component, even though the Completed branch calls it on every pass.
    /// </summary>
    bool mRestarting;
    /// <summary>
    /// Перезапуск приложения
    /// </summary>
    /// <param name="messageBoxTitle">Заголовок сообщения</param>
    /// <param name="messageBoxText">Текст сообщения</param>
    /// <param name="executable">Фаил исполнения</param>
    private void ShowMessageAndRestart(string messageBoxTitle, string messageBoxText, string executable)
    {
        if (mRestarting) return;

        mRestarting = true;
        var setting = (ISettingProvider)ServiceLocator.Current.GetService(typeof(ISettingProvider));
        // FollowExecuterAllowed is stored as 'True' before the new process starts.
        setting.SetSetting(SettingCode.FollowExecuterAllowed, "True");
        // Windows and Linux players start the executable as is, and macOS players add the
        // fullscreen flag when running fullscreen. On any other platform nothing starts and the
        // application keeps running, while mRestarting stays set.
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.LinuxPlayer)
        {
            Process.Start(executable);
            Application.Quit();
        }
        else if (Application.platform == RuntimePlatform.OSXPlayer)
        {
            var processStartInfo = new ProcessStartInfo(executable);
            if (Screen.fullScreen == true)
            {
                processStartInfo.Arguments = "-screen-fullscreen";
            }
            Process.Start(processStartInfo);
            Application.Quit();
        }
    }

    /// <summary>
    /// Отображение критических обновлений
    /// </summary>
    /// <param name="show"></param>
    private void ShowCriticalUpdateScreen(bool show)
    {
        // With show true, the news box and progress bar widen to 1890 and 1960 units for the
        // single-column layout. With false, the skin's news width and the 1429 bar width are
        // restored.
        isCriticalUpdate = show;
        if (show == true)
        {
            mNewsBlockStyle.fixedWidth = 1890f;
            progressBar.Width = 1960;
            // Switches to the first group holding an updater item if there is one; otherwise the
            // current group is searched, and CurrentRootButton must then be non-null.
            var updaterButton = rootButtons.FirstOrDefault(b => b.Content.Items.Any(i => i is UpdaterSetting));
            if (updaterButton != null)
                CurrentRootButton = updaterButton;
            var currentnode = CurrentRootButton.Content;
            // For each updater item in the selected group, a download starts and the window opens.
            // If there is none, nothing starts and only the critical flag remains set.
            foreach (var item in currentnode.Items)
            {
                if (item is UpdaterSetting)
                {
                    var updater = (IUpdater)ServiceLocator.Current.GetService(typeof(IUpdater));
                    updater.Download();
                    Show();
                }
            }
        }
        else
        {
            progressBar.Width = 1429;
            mNewsBlockStyle.fixedWidth = SettingsGuiSkin.GetStyle("NewsBlock").fixedWidth;
        }
    }

    /// <summary>
    /// A check button bound to one top-level group. Only the change to checked can trigger an
    /// update check, and only when the group's updater item asks for automatic checks.
    /// </summary>
    private class RootCheckButton : CheckButton
    {
        /// <summary>
        /// Создание новой кнопки-вершины
        /// </summary>
        /// <param name="content"></param>
        public RootCheckButton(GroupSetting content)
            : base(content.Caption)
        {
            Content = content;
        }
        public GroupSetting Content { get; private set; }

        /// <summary>
        /// The new modifier hides the base property, so the hook only runs when code sets it
        /// through a RootCheckButton reference, as CurrentRootButton does, and only on an actual
        /// change.
        /// </summary>
        new public bool IsChecked
        {
            get { return base.IsChecked; }
            set
            {
                if (base.IsChecked != value)
                {
                    base.IsChecked = value;
                    ChceckChanged(value);
                }
            }
        }
        private void ChceckChanged(bool check)
        {
            if (!check) return;
            // Only the first updater item in the group is considered. The predicate matches only
            // UpdaterSetting items, so the cast receives either such an item or null.
            var us = (UpdaterSetting)Content.Items.FirstOrDefault(i => i is UpdaterSetting);
            if (us != null && us.AutoCheckForUpdate)
            {
                var updater = (IUpdater)ServiceLocator.Current.GetService(typeof(IUpdater));
                updater.Check();
            }
        }
    }
}
