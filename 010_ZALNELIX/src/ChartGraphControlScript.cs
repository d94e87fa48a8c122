using System;
using System.Collections.Generic;
using System.Linq;
using evvoLin.Platform.Entity;
using UnityEngine;

/// <summary>
/// Slides a column chart in and out of view; the visible state is static, so every instance shares
/// it and it survives re-setup.
/// </summary>
public class ChartGraphControlScript : ControlElementView<ChartGraphControl>
{

    public GameObject ChartGraph;


	public GameObject MyContentRoot;

	
	//объект, на котором висит скрипт, управляющий диаграммой
    private ChartGraphManager chartGraphManager;
	//нужно ли показывать диаграмму - она загружается перед тем, как показася. Скрипт управляющий диаграммой загружается не сразу, поэтому
	//приходится подождать и после этого показать
	private bool isNeedToShow;

	/// <summary>
	/// Запоминаем изначальное положение объекта перед тем, как начнем его анимировать
	/// </summary>
	Vector3 InitialPotition;
	
	// Use this for initialization
    void Start()
    {
        chartGraphManager = ChartGraph.GetComponent<ChartGraphManager>();
    }

    private static bool isVisible = true;
	
	// Update is called once per frame
	void Update()
	{
		// The manager may not be ready when Init runs, so showing is deferred to the next frame.
		if (isNeedToShow)
		{
			isNeedToShow = false;
			chartGraphManager.ShowModule(true);
		}
		
	}

	
     private void Init() {

        InitialPotition = this.transform.localPosition;
		
        //Если блок сейчас показан, то просто устанавливаем позицию на место
	    if (isVisible)
	    {
	        this.transform.localPosition = InitialPotition;
			isNeedToShow = true;
	    }
	    //иначе уводим его за левую границу экрана
	    else
	    {
	        var position = InitialPotition;
	        position.x = GetLeftOffset();
	        this.transform.localPosition = position;
	    }
	}

	/// <summary>
	/// Находим, на сколько надо сместить объект, что бы он выполз полностью.
	/// В параметрах задается двойной отступ - потому, что перестраивается всегда не весь контентрут, а только один из его дочерних элементов, а по нему
	/// (если по колонке - ширину колонки, если по столбцу - высоту столбца) посчитать все размеры составного контрола не получится.
	/// поэтому сдвигаем на заведомо бОльшее расстояние
	/// </summary>
	private float GetLeftOffset()
	{
		// Twice the width, because ActualSize covers only one child; for a width of 300 the block
		// moves to x = -600.
		return -1*ActualSize.x*2;
	}

	public override void Animate(Animate animate)
	{
	    float seconds = 1.0f;
		switch (animate.Name)
	    {
            case "SlideLeft":
			    iTween.MoveTo(gameObject, 
                    iTween.Hash(
                    "name", @"hidePanelStep",
                    "x", GetLeftOffset(),
                    "islocal", true,
                    "easetype", iTween.EaseType.easeInOutSine,
                    "time", seconds));
				// The module is hidden at once, while the slide is still running.
				chartGraphManager.HideModule(false);
				isVisible = false;
                break;

            case "SlideRight":
				// The object must be active again before iTween can move it back.
				gameObject.SetActive(true);
				chartGraphManager.ShowModule(true);
			    iTween.MoveTo(gameObject, 
                    iTween.Hash(
                    "name", @"showPanelStep",
                     "x", InitialPotition.x,
                    "islocal", true,
                    "easetype", iTween.EaseType.easeInOutSine,
                    "time", seconds,
                    "delay", .3f));
				isVisible = true;
                break;
            default:
                break;
	    }
	}


    protected override void OnSetupView(ChartGraphControl element)
    {
        chartGraphManager = ChartGraph.GetComponent<ChartGraphManager>();

        //подствлять данные
        ColumnsData data = new ColumnsData();

        //берем только первые 14 значений - остальные не рисуем

        List<GraphPoint> graphPoints = element.GraphPoints.Take(14).ToList();
        data.xValues = graphPoints.Select(g => new XPoint
            {
                text = DateTime.Parse(g.Argument.First().Title).ToString("dd.MM"),
                columnValues = g.Value.Select(v => (double) v.Value1).ToList()
            }).ToList();

        // With no points the axis is built for a maximum of 0.
        var maxValue = graphPoints.Any() ? graphPoints.SelectMany(s => s.Value).Select(v => v.Value1).Max() : 0;

        var parameters = new YAxisCalculatorParameters
        {
            MaxValue = maxValue,
            MinIntervalCount = 5,
            MaxIntervalCount = 7
            

        };
        data.yValues = YAxisCalculator.EnumerateValuesFromData(parameters).ToList();


		// Scale is reset first so the mesh bounds are measured at natural size, not at the
		// previous fit.
		MyContentRoot.transform.localScale = Vector3.one;
        var meshBounds = MyContentRoot.GetMeshBounds();
        MyContentRoot.transform.localScale = GetXYScaleRatio(meshBounds.size, ActualSize);

        chartGraphManager.SetData (data);
		// Init must run after the new size is set, since the hidden position depends on it.
		Init ();
    }
}
