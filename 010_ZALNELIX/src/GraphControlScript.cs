/*
 * Hosts a graph prefab inside a UI element and lays out a zoom button, a title header and the
 * graph area. The element's points and legends are turned into DataSheet tables for
 * BaseGraphControl. After the first load and a slide to today, the graph is subscribed to the
 * adapter's data, bounds and legend events, and later changes reach it through those. The zoom
 * button and the "setDate" command act on BaseGraphControl. DataPoint is a string-keyed property
 * bag whose typed reads return RetVal.
 */
using System.Collections.Generic;
using UnityEngine;
using evvoLin.Platform.Entity;
using System.Linq;

/// <summary>
/// Графический элемент управления, отображающий графики
/// </summary>
public class GraphControlScript : ControlElementView<GraphControl>
{
    /// <summary>
    /// Offset applied to this transform. Child positions subtract it, so their layout stays in
    /// element coordinates.
    /// </summary>
    private Vector3 shiftPositionGraph;
    private NineButton mButtonZoom;
    private NineRect mHeader;
    /// <summary>
    /// Current zoom state, toggled by OnZoomButtonClick. The button shows as selected in ViewAll.
    /// </summary>
    private GraphSizeChangeState mButtonAction;
    private Graph graph;
    private LordGraphBorderValue mBorderValue;
    private BaseGraphControl baseGraphControl = new BaseGraphControl();
    private BaseGraphControl.LoadedData data = default(BaseGraphControl.LoadedData);

    public override Vector3 MinimumSize
    {
        get
        {
            return new Vector3(886f, 195f, 1f);
        }
    }

    /// <summary>
    /// Layout must come before BindingGraph, which uses the graph created here. The collider center
    /// subtracts the same shift: with ActualSize 886×195 it is (443, -97.5, 0) - (70, -59, -5) =
    /// (373, -38.5, 5).
    /// </summary>
    protected override void OnSetupView(GraphControl elemennt)
    {
        shiftPositionGraph = new Vector3(70f, -59f, -5f);
        transform.localPosition = shiftPositionGraph;
        CreateGraphControl(ActualSize);
        BindingGraph();
        (GetComponent<Collider>() as BoxCollider).center = new Vector3(ActualSize.x * .5f, -ActualSize.y * .5f, 0) - shiftPositionGraph;
    }

    private void CreateGraphControl(Vector2 size)
    {
        var sizeZoomButton = new IntSize(63, 34);
        var positionZoomButton = new Vector3(size.x - 146f - shiftPositionGraph.x,
            10f + shiftPositionGraph.y,
            -2f);
        
        // The header takes the width left of the 146-unit right margin used by the zoom button.
        var sizeHeader = new IntSize(Mathf.RoundToInt(size.x - 10f - 146f), 34);
        var positionHeader = new Vector3(10f - shiftPositionGraph.x, 10f + shiftPositionGraph.y, -2f);

        var sizeLegend = Element.Legends.Count > 0 ? new IntSize(200, 106) : new IntSize(70, 106);
        // The graph gets what remains after the legend and the shift: 886 wide with legends gives
        // 886 - 200 - 70 = 616.
        var sizeGraph = new IntSize(Mathf.RoundToInt(size.x - sizeLegend.Width - shiftPositionGraph.x), 106);
        var positionGraph = new Vector3(0f, (float)-sizeGraph.Height, -10f);

        CreateButtonZoom(positionZoomButton, sizeZoomButton);
        CreateHeader(positionHeader, sizeHeader);
        CreateGraph(positionGraph, sizeGraph);
    }

    private void CreateButtonZoom(Vector3 position, IntSize size)
    {
        mButtonZoom = NineUI.CreateButton(size, "ZALNELIX_Graph_Zoom_in_btn", gameObject);
        mButtonZoom.Position = position;
        mButtonZoom.Click += OnZoomButtonClick;
        mButtonZoom.SetState(true);
    }

    private void CreateHeader(Vector3 position, IntSize size)
    {
        mHeader = NineUI.CreateRect(size, Skinner.DefaultSkin, gameObject);
        mHeader.Position = position;
        mHeader.IsBackgroundVisible = false;
        mHeader.TextVerticalAlignment = VerticalAlignment.Top;
        mHeader.TextSize = 7;
        mHeader.Text = Element.Title;
    }
    
    private void CreateGraph(Vector3 position, IntSize size)
    {
        var graphObject = Instantiate(Resources.Load("Graph"), Vector3.zero, Quaternion.identity) as GameObject;// создание копии префаба
        graphObject.transform.parent = transform;
        ExtensionHelpers.MoveToLayer(graphObject, transform);
        graphObject.transform.localPosition = position;
        graphObject.transform.localScale = transform.localScale;
        graph = graphObject.GetComponent<Graph>();
		graph.ParentScale = Parent.transform.localScale;
		graph.windowGraph.localScale = new Vector3(size.Width, size.Height, 1);
		// The legend sits at the graph area's right edge, which matches the x scale given to
		// windowGraph.
		graph.windowLegend.localPosition = new Vector3(size.Width, 0, 0);
		graph.windowAxisY.localPosition -= new Vector3(10f, 0, 0);
		graph.windowAxisX.localPosition -= new Vector3(0, 7.5f, 0);
    }
    
    /// <summary>
    /// Returns early, leaving the graph without data or handlers, when the element is missing or
    /// has no points. Arguments are stored by key with their title, values by key with Value1, and
    /// legends go into a second sheet under "legend".
    /// </summary>
    private void BindingGraph()
    {
        var elem = Element;
        if (elem == null || !elem.GraphPoints.Any()) return;

        var ds = new DataSheet();
        var legendDs = new DataSheet();

        elem.GraphPoints.ForEach(gp =>
        {
            var dp = new DataPoint();
            foreach (var arg in gp.Argument)
                dp.SetValue(arg.Key, arg.Title);

            foreach (var val in gp.Value)
                dp.SetValue(val.Key, val.Value1);

            ds.Points.Add(dp);
        });

        elem.Legends.ForEach(legend =>
        {
            var dp = new DataPoint();
            dp.SetValue("legend", legend.Text);

            legendDs.Points.Add(dp);
        });

        data.GraphData = ds;
        data.LegendData = legendDs;

        var adapter = baseGraphControl.Adapter;
        baseGraphControl.MinYCount = 5;
        baseGraphControl.MaxYCount = 7;
        // Date and value column names come from the first point only, so every point is expected
        // to use the same keys.
        baseGraphControl.DateColumnName = elem.GraphPoints[0].Argument[0].Key;

        var valueColumnNames = new List<string>();
        foreach (var value in elem.GraphPoints[0].Value)
        {
            valueColumnNames.Add(value.Key);
        }

        baseGraphControl.ValueColumnsName = valueColumnNames;
        baseGraphControl.CreateData(data);
        baseGraphControl.OnActivateGraph();
        SlideOnDefaultDate();

        // Colors are created before the handlers are attached below.
        graph.CreateGraphColor(valueColumnNames, Element.Legends.Count);
        
        // These are subscribed after the first load; subscribing calls each handler at once with
        // the current data, bounds and legend, so the graph starts from the load and slide above.
        adapter.DataChangedEvent += graph.SetData;
        adapter.BoundsChangedEvent += graph.SetBounds;
        adapter.LegendChangedEvent += graph.SetLegend;
    }
    
    private void SlideOnDefaultDate()
    {
        // Shows the current date with the zoom value 7.
        baseGraphControl.SlideOnDateAndZoom(  System.DateTime.Now, 7);
    }
    

    /// <summary>
    /// Включает/выключает элемент управления  с установкой состояния кнопки до значения по умолчанию
    /// </summary>
    /// <param name="visible">Состояние элемента управления - true - включен, false - выключен</param>
    public void VisibilityGraph(bool visible)
    {
        Visibility = visible;
        if (visible)
        {
            // Each time the graph is shown it is re-activated, and the button's selected state is
            // resynced with mButtonAction.
            baseGraphControl.OnActivateGraph();
            mButtonZoom.IsSelected = mButtonAction == GraphSizeChangeState.ViewAll;
        }
    }

    public override void Command(Command command)
    {
        // Only "setDate" is handled here. Its "Date" parameter is parsed as yyyy-MM-dd, and First
        // throws if that parameter is absent. Every command is then passed on to the base class.
        string graphCommandSetDate = "setDate";
        if (command.Name == graphCommandSetDate)
            baseGraphControl.SlideOnDate(
                    command.Params.First(d => d.Key == "Date").Value.ParseRDate("yyyy-MM-dd"));

        base.Command(command);
    }
    
    /// <summary>
    /// From ViewCoupleOfPoints it returns to today with zoom 7 and switches to ViewAll. From any
    /// other state it shows the last six months and switches to ViewCoupleOfPoints.
    /// </summary>
    private void OnZoomButtonClick(NineButton btn)
    {
        if (mButtonAction == GraphSizeChangeState.ViewCoupleOfPoints)
        {
            SlideOnDefaultDate();
            mButtonAction = GraphSizeChangeState.ViewAll;
        }
        else
        {
            System.DateTime now = System.DateTime.Now;
            System.DateTime then = now.AddMonths(-6);
            baseGraphControl.SlideOnDateAndZoom(then, now);

            mButtonAction = GraphSizeChangeState.ViewCoupleOfPoints;
        }
        mButtonZoom.IsSelected = mButtonAction == GraphSizeChangeState.ViewAll;
    }
}

/// <summary>
/// Result of a lookup that may have failed. Value gives default(T) when nothing was found, while
/// Get substitutes the caller's fallback.
/// </summary>
public class RetVal<T>
{
    private bool mExists;
    private T mValue;

    public RetVal(bool exists)
    {
        mExists = exists;
        mValue = default(T);
    }

    public RetVal(bool exists, T value)
    {
        mExists = exists;
        mValue = value;
    }

    public T Value
    {
        get { return mValue; }
    }

    public T Get(T def)
    {
        return mExists ? Value : def;
    }
}
public class DataPoint
{
    private Dictionary<string, object> mProperties;

    public DataPoint()
    {
        mProperties = new Dictionary<string, object>();
    }

    /// <summary>
    /// Получить значение поля типа T выбранной строки таблицы c именем “name”.
    /// </summary>
    /// <typeparam name="T"> Тип значения поля</typeparam>
    /// <param name="name"> Имя поля</param>
    public RetVal<T> GetValue<T>(string name)
    {
        T ret;

        // A value that exists but cannot be converted is reported the same way as a missing one.
        if (mProperties.ContainsKey(name) && TryCast(mProperties[name], out ret))
        {
            return new RetVal<T>(true, ret);
        }

        return new RetVal<T>(false);
    }

    /// <summary>
    /// Назначить значение "value" полю с именем "name".
    /// </summary>
    /// <param name="name"> Имя поля</param>
    /// <param name="value"> Значение поля</param>
    public void SetValue(string name, object value)
    {
        // Setting a name that already exists overwrites its value.
        mProperties[name] = value;
    }

    /// <summary>
    /// Tries an exact type match, then T's TypeConverter with invariant culture, then
    /// Convert.ChangeType. Example: the string "3.5" read as float passes through the converter and
    /// gives 3.5 whatever the current culture. Any exception, including the one from obj.GetType()
    /// on a null value, yields false and default(T).
    /// </summary>
    private static bool TryCast<T>(object obj, out T ret)
    {
        if (obj is T)
        {
            ret = (T)obj;
            return true;
        }

        var converter = System.ComponentModel.TypeDescriptor.GetConverter(typeof(T));
        try
        {
            if (converter != null && converter.CanConvertFrom(obj.GetType()))
            {
                ret = (T)converter.ConvertFrom(null, System.Globalization.CultureInfo.InvariantCulture, obj);
                return true;
            }
            else
            {
                ret = (T)System.Convert.ChangeType(obj, typeof(T));
                return true;
            }
        }
        catch
        {
            ret = default(T);
            return false;
        }
    }
}
/// <summary>
/// The constructor creates only Points; Fields stays null until it is assigned.
/// </summary>
public class DataSheet
{
    public DataSheet()
    {
        Points = new List<DataPoint>();
    }

    /// <summary>
    /// Список полеей набора данных.
    /// </summary>
    public List<string> Fields { get; set; }

    /// <summary>
    /// Список данных.
    /// </summary>
    public List<DataPoint> Points { get; set; }
}
