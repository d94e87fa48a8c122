/*
 * Drives the dish graph popup. It has a main BoxFrame grid and a GraphCollection of the other
 * graphs, and it can open a second BoxFrame (docBoxFrameGO) over them for one selected graph. Show
 * scales the main frame out from BasePosition, which is the corner of the on-screen dish thumbnail
 * mapped into this control's space. A click on the Plain background scales the frame back there;
 * when that finishes the control raises the element's event and deactivates itself. A "show"
 * command refreshes the data and may open the detail frame for a given graph id. A "hide" command
 * turns the main frame back to its columns and closes the detail frame.
 */
using evvoLin.Platform.Entity;
using System.Linq;
using UnityEngine;

/// <summary>
/// Скрипт для управления графиками для блюд
/// </summary>
public class DishGraphControlScript : ControlElementView<DishGraphControl>
{
    public Camera Camera;
    public BoxFrameGrid BoxFrame;
    public GraphCollection GraphCollection;
    public GameObject Plain;

    /// <summary>
    /// Всплывающее окно с графиком
    /// </summary>
    private GameObject docBoxFrameGO;

    /// <summary>
    /// Last computed base position; it keeps its previous value while no thumbnail script exists.
    /// </summary>
    private Vector3 _basePosition = Vector3.zero;

    private bool DisableRequest;

    /// <summary>
    /// Базовая позиция для BoxFrame
    /// </summary>
    public Vector3 BasePosition
    {
        get
        {
            // Takes the thumbnail's position plus half its ActualSize, converts it to screen space
            // with the main camera and back to world space with this control's Camera at depth 20,
            // then into local space; each read recomputes and caches it.
            if (_dishSingle)
            {
                var corner = Camera.main.WorldToScreenPoint(_dishSingle.transform.position + _dishSingle.ActualSize * 0.5f);
                corner.z = 20;
                _basePosition = transform.InverseTransformPoint(Camera.ScreenToWorldPoint(corner));
            }
            return _basePosition;
        }
    }

    /// <summary>
    /// Начальна позиция BoxFrame
    /// </summary>
    private Vector3 initialPosition;

    /// <summary>
    /// Начальна поворот BoxFrame
    /// </summary>
    private Vector3 initialRotation;

    /// <summary>
    /// Начальный размер BoxFrame
    /// </summary>
    private Vector3 initialScale;

    /// <summary>
    /// Показывается ли график сейчас
    /// </summary>
    private bool isShowed = false;

    /// <summary>
    /// Set once the scale-out from BasePosition starts; a background click clears it so the next
    /// Show animates again.
    /// </summary>
    private bool _scaledFromBase = false;

    /// <summary>
    /// Выбранный график
    /// </summary>
    private string selectId;

    /// <summary>
    /// Оболочка для DishSingleGraphControlScript для получения экземпляра класса
    /// </summary>
    private DishSingleGraphControlScript _dishSingle { get { return (DishSingleGraphControlScript)FindObjectOfType(typeof(DishSingleGraphControlScript)); } }

    public override void Command(evvoLin.Platform.Entity.Command command)
    {
        if (command.Name == StrShow)
        {
            // Uses the command's DishGraphID parameter and falls back to MainGraphID when that
            // value is null.
            var graphId = command.Params.Where(c => c.Key == "DishGraphID").FirstOrDefault().Value ?? Element.MainGraphID;
            // false keeps the main frame's data and only refreshes an open detail frame before the
            // requested graph is opened.
            UpdateControl(graphId, false);
            ShowHandleGraph(graphId);
        }
        else if (command.Name == StrHide) 
        {
			// A main frame showing its back side is flipped back to the columns; an open detail
			// frame is closed through the same handler that ends its scale-back, which raises its
			// close event and destroys it.
			if (BoxFrame.CurrentState == BoxFrameState.Back) 
			{
				BoxFrame.ShowColumns ();
			}
            if (DocBoxFrameGrid != null)
            {
                docBoxFrameScaledToInitial(DocBoxFrameGrid);
            }
        }
    }

    protected override void OnSetupView(DishGraphControl bindingElement)
    {
        // Removing before adding keeps repeated setups from registering the handler twice; the
        // event below is handled the same way.
        InputMaster.Instance.RemovePointUpHandler(Plain.GetComponent<Collider>());
        InputMaster.Instance.AddPointUpEventHandler(Plain.GetComponent<Collider>(), OnPlainPointUpEvent);

        GraphCollection.GraphClickedEvent -= HandleGraphClickedEvent;
        GraphCollection.GraphClickedEvent += HandleGraphClickedEvent;

        // Registers this control's camera with input handling; OnDestroy unregisters it.
        InputMaster.Instance.AddCamera(Camera);

        // Full update: the main frame gets the main graph and the collection gets every other
        // graph.
        UpdateControl(Element.MainGraphID, true);
        if (bindingElement.IsWideScreen)
        {
            Camera.fieldOfView = 33;
        }
    }

    void HandleGraphClickedEvent (string id)
    {
        // Looks up the clicked graph's image among the main frame's children by ID and raises its
        // first click handle; ids with no image are ignored.
        var gi = (BoxFrame.GetComponentsInChildren<GraphImage>()).FirstOrDefault(gi2 => gi2.ColumnsData.ID == id);
        if (gi != null)
        {
            Raise(gi.ColumnsData.DishGraphHandleClick.First());
        }
    }

    void Awake()
    {

        var dc = (DishCamera)FindObjectOfType(typeof(DishCamera));
        if (dc)
        {
            // Copies the DishCamera viewport, when one exists, so this camera covers the same
            // screen area.
            Camera.rect = dc.GetComponent<Camera>().rect;
        }
        // The frame's designed position and scale are stored before it is shrunk to a quarter; a
        // quarter of initialScale is also the size it returns to on hide.
        initialPosition = BoxFrame.transform.localPosition;
        initialRotation = new Vector3(283, 180, 0);
        initialScale = BoxFrame.transform.localScale;
        BoxFrame.transform.localScale *= 0.25f;
    }

    void OnDestroy()
    {
        InputMaster.Instance.RemoveCamera(Camera);
        GraphCollection.GraphClickedEvent -= HandleGraphClickedEvent;
    }

    /// <summary>
    /// Показывает график с указанным идентификатором
    /// </summary>
    /// <param name="id">dish_graph_id</param>
    private void ShowHandleGraph(string id)
    {
        var gi = BoxFrame.GetComponentsInChildren<GraphImage>().FirstOrDefault(gi2 => gi2.ColumnsData.ID == id);
        // Opens at most one detail frame at a time, and only for an id that has an image in the
        // main frame.
        if (gi != null && docBoxFrameGO == null)
        {
            docBoxFrameGO = (GameObject)Instantiate(Resources.Load("BoxFrame"));
            docBoxFrameGO.transform.parent = BoxFrame.gameObject.transform;
            docBoxFrameGO.MoveToLayer(BoxFrame.gameObject);

            // Placed on the clicked image, pushed 0.5 along local -Z, turned 180° about X, started
            // at quarter scale and then scaled up to 0.9.
            docBoxFrameGO.transform.position = gi.transform.position;
            docBoxFrameGO.transform.localPosition += new Vector3(0, 0, -0.5f);
            docBoxFrameGO.transform.localRotation = Quaternion.Euler(180, 0, 0);

            docBoxFrameGO.transform.localScale = Vector3.one * 0.25f;
            // A click on the detail frame's own Plain starts closing it.
            InputMaster.Instance.AddPointUpEventHandler(DocBoxFrameGrid.Plain.GetComponent<Collider>(), OnBackClicked);
            DocBoxFrameGrid.ColumnsData = gi.ColumnsData;
            DocBoxFrameGrid.DataState = BoxFrame.DataState;
            DocBoxFrameGrid.HideTableButton();
            DocBoxFrameGrid.ScaleFromSlider(Vector3.one * 0.9f);
            // Remembers which graph is open so UpdateControl can refresh or close it later.
            selectId = id;
        }
    }

    private void OnBackClicked(Collider col, InputMaster.PointerUpArgs args)
    {
        // Subscribes before starting the scale-back so that docBoxFrameScaledToInitial runs when
        // it ends; UpdateControl also calls this with null arguments.
        DocBoxFrameGrid.ScaledToInitial += docBoxFrameScaledToInitial;
        DocBoxFrameGrid.ScaleToInitial();
    }

    private void docBoxFrameScaledToInitial(BoxFrameGrid sender)
    {
        // Raises the graph's close handle, detaches both handlers and destroys the frame; once
        // Unity completes the destroy, docBoxFrameGO compares equal to null and ShowHandleGraph
        // can open another frame.
        Raise(sender.ColumnsData.DishGraphHandleClose.First());
        sender.ScaledToInitial -= docBoxFrameScaledToInitial;
        InputMaster.Instance.RemovePointUpHandler(OnBackClicked);
        Destroy(sender.gameObject);
        selectId = string.Empty;
    }

    private void boxFrameScaledToBase(BoxFrameGrid sender)
    {
        // Runs when the scale-back ends; the object stays active only if a Show set isShowed again
        // in the meantime.
        sender.ScaledToBase -= boxFrameScaledToBase;
        Raise(Element.Event);
        gameObject.SetActive(isShowed);
    }

    /// <summary>
    /// Оболочка для более удобного обращения к BoxFrame для DishGraphControl
    /// </summary>
    private BoxFrameGrid DocBoxFrameGrid { get { return docBoxFrameGO ? docBoxFrameGO.GetComponent<BoxFrameGrid>() : null; } }

    private void Hide()
    {
        if (isShowed)
        {
            // Animates only when the popup is showing, shrinking the frame back to the thumbnail
            // corner at a quarter of its designed scale.
            BoxFrame.ScaleToBase(BasePosition, initialScale * 0.25f);
            BoxFrame.ScaledToBase += boxFrameScaledToBase;
        }
        isShowed = false;
    }
        
    private void OnPlainPointUpEvent(Collider col, InputMaster.PointerUpArgs args)
    {
        // Clearing the flag lets the next Show animate out again.
        _scaledFromBase = false;
        Hide();
    }

    private void UpdateControl(string graphID, bool updateMainBox)
    {
        // Always shows the popup first, then updates its data.
        Show();
        if (updateMainBox)
        {
            // The main frame gets the graph matching graphID (null if none); the collection gets
            // every graph except MainGraphID, as both its structure and its data.
            BoxFrame.ColumnsData = Element.DishGraph.FirstOrDefault(x => (x.ID == graphID));
            var listGraphItem = Element.DishGraph.Where(g => g.ID != Element.MainGraphID).ToList();
            GraphCollection.ColumnsSetStructure = listGraphItem;
            GraphCollection.ColumnsSetData = listGraphItem;
        }

        // An open detail frame gets the latest data for selectId, or starts closing when that
        // graph is gone.
        if (DocBoxFrameGrid != null && BoxFrame != null)
        {
            var column = Element.DishGraph.FirstOrDefault(g => g.ID == selectId);
            if (column != null)
            {
                DocBoxFrameGrid.ColumnsData = column;
                DocBoxFrameGrid.DataState = BoxFrame.DataState;
                DocBoxFrameGrid.HideTableButton();
            }
            else
            {
                OnBackClicked(null, null);
            }
        }
    }

    private void Show()
    {
        isShowed = true;
        gameObject.SetActive(isShowed);

        BoxFrameScaleFromBase();
        if (_dishSingle)
        {
            // The thumbnail image is hidden while the popup is out, because _scaledFromBase is
            // true after BoxFrameScaleFromBase.
            _dishSingle.graphImage.SetActive(!_scaledFromBase);
        }
    }

    private void BoxFrameScaleFromBase()
    {
        if (!_scaledFromBase)
        {
            // Rotation and start position are set before the animation carries the frame to its
            // stored position and scale.
            BoxFrame.transform.rotation = Quaternion.Euler(initialRotation);
            BoxFrame.transform.position = BasePosition;
            BoxFrame.ScaleFromBase(BasePosition, initialPosition, initialScale);
            _scaledFromBase = true;
        }
    }
}
