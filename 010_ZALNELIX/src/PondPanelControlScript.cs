using System.Collections;
using UnityEngine;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.BL;

/// <summary>
/// A side panel that slides between its own transform (shown) and the Collapsed anchor (hidden),
/// moving by animating the local position of Panel to zero.
/// </summary>
public class PondPanelControlScript : ControlElementView<PondPanelControl>
{
    /// <summary>
    /// Фоновое изображение скина
    /// </summary>
    public GameObject Panel;
    /// <summary>
    /// Game object, к которому прикрепляется панель в свернутом состоянии
    /// </summary>
    public GameObject Collapsed;

    #region Параметры размера элемента

    /// <summary>
    /// Определяет минимально допустимый размер панели
    /// </summary>
    public override Vector3 MinimumSize
    {
        get
        {
            return new Vector3(200, 50);
        }
    }

    #endregion

    #region Ссылки на UI элементы

    private NineRect mBackground;     //основа панели
    private NineRect mArrow;          //стрелка скрытия/отображения панели
    private GameObject mArrowPivot;   //размечает координатные оси (0,0) группа объединяет стрелку и ее трансформацию
    #endregion

    #region Управляющие параметры

    /// <summary>
    /// показывать или нет данное окно
    /// </summary>
    private bool mVisible;
    /// <summary>
    /// размер стрелки в пикселях, необходим для настройки позиции панели относительно родителя, либо для ее границ
    /// </summary>
    private Vector2 mArrowSize;
    /// <summary>
    /// true - пока панель фона (mBackground) панели перемещается по экрану
    /// </summary>
    private bool mMoving;
    /// <summary>
    /// Если true - Сдвигает панель фона на единицу в оси Z назад, для предотвращения перекрытия контрола стрелки панели фоном
    /// </summary>
    private bool mShiftBackground;
    /// <summary>
    /// Останавливает многократную инициализацию независимой инициализации UI элементов
    /// </summary>
    private bool mIsInitialized;
    #endregion

    #region Обработка команд

    /// <summary>
    /// Обрабатывает команды скрытия и отображения панели
    /// </summary>
    public override void Command(Command command)
    {
        switch (command.Name)
        {
            case StrHide:
                currentInfoStateValueChanged(false);
                break;
            case StrShow:
                currentInfoStateValueChanged(true);
                break;
            default:
                base.Command(command);
                break;
        }
    }

    #endregion

    #region Инициализация

    #region Специальные параметры настройки UI элементов

    /// <summary>
    /// Дочерние элементы размещаются и переносятся на панель Panel
    /// </summary>
    protected override void ArrangeOverride(Vector3 size)
    {
        //размер стрелки в пикселях
        mArrowSize = new Vector2(ActualSize.x / 30, ActualSize.x / 10) * 0.9f;

        foreach (var child in Children)
        {
            ElementView view = child as ElementView;
            if (view != null)
            {
                // When collapsing is allowed, children are shifted right by the arrow width so the
                // arrow strip stays free.
                view.Arrange(new Vector3(Element.AllowCollapse ? mArrowSize.x : 0, 0, -1.0f), size);
                // Children are moved under Panel so they slide together with it.
                view.gameObject.SetParent(Panel);// для отображения всех контролов как child Panel.
            }
        }
    }

    #endregion

    /// <summary>
    /// Создает подложку панели и стрелку, которая скрывает и отображает панель
    /// </summary>
    protected override void OnSetupView(PondPanelControl bindingElement)
    {
        //если скин не задан - используем значение по умолчанию
        string back = string.IsNullOrEmpty(bindingElement.Skin) ? "ZALNELIX_Pond_Info_Background" : bindingElement.Skin;
        var isFloorLayout = Element.Slide == Slide.None;
        
        //фоновое изображение (подложка панели) на размер панели
        mBackground = mBackground ?? NineUI.CreateImage(new IntSize((int)ActualSize.x, (int)ActualSize.y), back,
            new Vector3(0, -ActualSize.y, ActualSize.z), !Element.DisableClick, Panel);

        mBackground.TouchScale = new Vector3(1.2f, 1.0f, 1.0f);

        if (Element.AllowCollapse)
        {
            // The arrow is built only once and not at all for the Slide.None layout, so the arrow
            // handlers are not wired there either.
            if (!isFloorLayout && mArrow == null)
            {
                //создаем отдельные новые контейнеры необходимые для разметки координат стрелки 
                mArrowPivot = new GameObject("Arrow pivot");//создаем родительскую область для стрелки
                mArrowPivot.transform.localScale = new Vector3(mArrowSize.x, mArrowSize.y, 1);//растягиваем разметку стрелки

                mArrowPivot.transform.parent = Panel.transform;// здесь панель Panel определяет границы стрелки 

                //создаем иконку
                mArrow = NineUI.CreateImage(new IntSize((int)mArrowSize.x, (int)mArrowSize.y), "ZALNELIX_Pond_Info_Arrow",
                    Vector3.one * -0.5f, true, mArrowPivot);
                //назначаем обработчики скрытия
                InputMaster.Instance.AddPointUpEventHandler(mBackground.GetComponent<Collider>(),
                    (col, args) => { currentInfoStateValueChanged(!mVisible); });
                InputMaster.Instance.AddPointUpEventHandler(mArrow.GetComponent<Collider>(),
                    (col, args) => { currentInfoStateValueChanged(!mVisible); });

                //расположение стрелки
                PlaceArrow();
            }
        }

        //настраиваем положение свернутой панели
        var collapsedPosition = Collapsed.transform.localPosition;
        // The collapsed offset is computed only on the first setup. Later setups reuse the
        // anchor's current position.
        if (!isFloorLayout && !mIsInitialized)
        {
            //для горизонтальных слайдов смещение по x, для вертикальных - по y
            if (Element.Slide == Slide.Left || Element.Slide == Slide.Right)
            {
                // Unless CollapseFully is set, a strip two arrow-widths wide stays on screen.
                // Example: width 300 with arrow 9 gives an offset of 282.
                collapsedPosition = Element.CollapseFully ? new Vector3(ActualSize.x, 0) : new Vector3(ActualSize.x - mArrowSize.x * 2, 0);
            }
            else
            {
                collapsedPosition = Element.CollapseFully ? new Vector3(0, ActualSize.y) : new Vector3(0, ActualSize.y - mArrowSize.x * 2);
            }

            // Up and Right slides move the collapsed anchor in the negative direction.
            if (Element.Slide == Slide.Up || Element.Slide == Slide.Right)
                collapsedPosition *= -1;   // invert side
        }
        Collapsed.transform.localPosition = collapsedPosition;

        //Проверяем стартовый статус панели и перемещаем ее 
        //Если mVisible == true - панель активирована
        if (!mIsInitialized)
        {
            // The initial state is taken from Collapsed only once. After that, mVisible follows
            // user toggles.
            mVisible = !Element.Collapsed;
            Panel.transform.parent = mVisible
                ? gameObject.transform //здесь назначиаем родительской панелью панель - слой контролов StretchablePanel
                : Collapsed.transform; //движение панели самой по себе
            ExtensionHelpers.MoveToLayer(Panel, mVisible ? gameObject : Collapsed);
            mIsInitialized = true;
        }
        //Панель требует позиционирования при отрицательной статуса visible 
        if (!mVisible)
        {
            // While hidden, Panel is snapped onto the collapsed anchor without animation.
            Panel.gameObject.transform.localPosition = Vector3.zero; // Возвроащаем контрол в бекграунд в точку взаимодействия с объектом панелью
        }
        
    }

    /// <summary>
    /// Update is called once per frame
    /// </summary>
    private void Update()
    {
        //Сдвинем коллайдер фоновой панели на единицу назад, чтобы он не перекрывал стрелку
        if (!mShiftBackground)
        {
            // The collapider may not exist on the first frame, so this is retried every frame
            // until it succeeds once.
            var boxCollider = mBackground.GetComponent<Collider>() as BoxCollider;
            if (boxCollider != null)
            {
                (mBackground.GetComponent<Collider>() as BoxCollider).center -= Vector3.forward;
                mShiftBackground = true;
            }
        }
    }

    private void OnDestroy()
    {
        //скрытые по панели кнопки
        if (mBackground != null)
        {
            InputMaster.Instance.RemovePointUpHandler(mBackground.GetComponent<Collider>());
            Destroy(mBackground);
            mBackground = null;
        }

        //разметка стрелки
        if (mArrowPivot != null)
        {
            Destroy(mArrowPivot);
            mArrowPivot = null;
        }

        //скрытый по панели  инпут
        if (mArrow != null)
        {
            InputMaster.Instance.RemovePointUpHandler(mArrow.GetComponent<Collider>());
            Destroy(mArrow);
            mArrow = null;
        }
    }

    #endregion

    #region Отображение панели информации

    /// <summary>
    /// Панель перемещается между развернутым и свернутым положением, анимация перемещения выполняется при помощи iTween
    /// </summary>
    /// <param name="visible">true - показать панель, false - скрыть.</param>
    private void currentInfoStateValueChanged(bool visible)
    {
        // Requests that come in while a move is running are dropped, not queued.
        if (!mMoving)
        {
            //Разворачиваем стрелку, если состояние панели меняется
            if (mArrowPivot)
            {
                // The arrow flips only when the state actually changes, so repeated Show or Hide
                // commands don't turn it the wrong way.
                bool shouldMove = Panel.transform.parent == gameObject.transform && !visible ||
                               Panel.transform.parent == Collapsed.transform && visible;
                if (shouldMove)
                {
                    mArrowPivot.transform.Rotate(0, 0, 180);
                }
            }
            // Any running tween on Panel is stopped before the re-parenting.
            iTween.Stop(Panel.gameObject);
            mVisible = visible;
            // After re-parenting, the local position is relative to the new parent, so tweening to
            // zero slides Panel from where it was to its new anchor.
            Panel.transform.parent = visible
                ? gameObject.transform//аннотируем что панель - родительская StretchablePanel
                : Collapsed.transform;//панель с областью виджета тянется самостоятельно
            ExtensionHelpers.MoveToLayer(Panel, visible ? gameObject : Collapsed);
            
            Hashtable hash = new Hashtable();
            hash.Add("position", Vector3.zero);
            hash.Add("time", 0.5f);
            hash.Add("easetype", iTween.EaseType.easeInOutSine);
            hash.Add("islocal", true);
            hash.Add("oncomplete", "MoveComplete");
            // MoveComplete is looked up by name on this game object, so renaming that method
            // breaks the reset of mMoving.
            hash.Add("onCompleteTarget", gameObject);
            
            iTween.MoveTo(Panel.gameObject, hash);
            // This is cleared only by MoveComplete. If the tween is stopped from elsewhere, later
            // toggles are ignored.
            mMoving = true;
        }
    }

    /// <summary>
    /// Вызывается по окончании перемещения панели
    /// </summary>
    private void MoveComplete()
    {
        mMoving = false;
    }

    /// <summary>
    /// Располагает и поворачивает стрелку в зависимости от направления слайда панели
    /// </summary>
    private void PlaceArrow()
    {
        //Размчаем стрелку на первоначальной торцвой панели
        float desiredW = ActualSize.x / 2;
        float desiredH = ActualSize.y / 2;
        // Undoes the pivot's scale so the arrow image keeps its pixel size.
        mArrow.transform.localScale = mArrowPivot.transform.worldToLocalMatrix * Vector3.one;
        
        //если тип слайда левый, либо правый, размечаем координату х
        if (Element.Slide == Slide.Left || Element.Slide == Slide.Right)
        {
            //назначаем их стрелке
            desiredW = Element.Slide == Slide.Left ? mArrowSize.x : ActualSize.x - mArrowSize.x;
            //в случае окрытия панели справа - разворачиваем центральную точку вершинами в другую сторону 
            if (Element.Slide == Slide.Right)
                mArrowPivot.transform.Rotate(0, 0, 180);
        }
        else
        {
            //для вертикальных слайдов поворачиваем стрелку
            mArrowPivot.transform.Rotate(0, 0, 90);
            //размечаем координату y
            desiredH = Element.Slide == Slide.Down ? mArrowSize.x : ActualSize.y - mArrowSize.x;
            //задаем направление стрелки в зависимости от слайда
            if (Element.Slide == Slide.Up)
                mArrowPivot.transform.Rotate(0, 0, 180);
        }

        //для свернутой панели разворачиваем стрелку
        if (Element.Collapsed)
        {
            // A panel that starts collapsed has its arrow pointing the other way, which matches
            // the flip in currentInfoStateValueChanged.
            mArrowPivot.transform.Rotate(0, 0, 180);
        }

        //рендерим стрелку
        mArrowPivot.transform.localPosition = new Vector3(desiredW, desiredH, ActualSize.z - 0.1f);
    }

    #endregion
}
