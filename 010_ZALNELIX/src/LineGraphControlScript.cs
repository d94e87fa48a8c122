/*
 * Binds a LineGraphControl element to a column diagram panel and to a shared cube module that
 * tracks hidden segments. On setup it copies the title and legend text, turns the graph points
 * into column data with date labels and a computed Y axis, and scales the content to fit the view
 * size. It then picks the cube module and syncs column visibility and legend highlights from it.
 * Legend clicks toggle a segment in the module and refresh that legend's highlight. Animate hides
 * or restores the content by tweening its scale, using the fit scale stored during setup.
 */
using System.Collections.Generic;
using System.Linq;

using evvoLin.Platform.Entity;

using UnityEngine;

public class LineGraphControlScript : ControlElementView<LineGraphControl>
{
    #region Private fields

    /// <summary>
    /// Set false by ScaleIn and true by ScaleOut; Init uses it to choose between the stored scale
    /// and zero, so the content starts collapsed until a ScaleOut runs.
    /// </summary>
    private bool mIsVisible;

    private FreaquentPanel mPanel;

    #endregion
    #region Public fields

    public List<LineGraphLegend> Legends;

    public GameObject TitleLabel;

    public GameObject MyContentRoot;

    public Collider BackgroundCollider;

    #endregion
    #region Properties

    /// <summary>
    /// Fit-to-size scale from OnSetupView, null before that; ScaleOut animates back only when it
    /// has a value.
    /// </summary>
    private Vector3? InitialScale;

    private ICubeModule mCubeModule;

    #endregion
    #region Unity stuff

    private void Awake( )
    {
        this.mPanel = this.GetComponent<FreaquentPanel>( );

        // The handler is keyed by BackgroundCollider and OnDestroy removes it by the same
        // collider, so this field must not be reassigned in between.
        InputMaster.Instance.AddPointClickEventHandler(BackgroundCollider, OnBackgroundClicked);

        foreach( var legend in this.Legends )
        {
            legend.Clicked += this.OnLegendClicked;
        }
    }

    private void OnDestroy( )
    {
        InputMaster.Instance.RemovePointClickHandler(BackgroundCollider);
    }

    private void OnBackgroundClicked(Collider col, InputMaster.PointerClickArgs args)
    {
        // A click on the background is reported upward as the element's Event.
        this.Raise(Element.Event);
    }

    #endregion
    #region Event handlers

    private void OnLegendClicked(LineGraphLegend item)
    {
        // The toggle runs before the check, so the highlight shows the state after the click:
        // highlighted when the module does not contain the index.
        this.mCubeModule.SectorClick(item.Index);
        item.SetHighlighted(!this.mCubeModule.ContainIndex(item.Index));
    }
    #endregion
    #region ControlElementView overrides

    protected override void OnSetupView(LineGraphControl element)
    {
        this.TitleLabel.GetComponent<TextMesh>( ).text = element.Title;
        if( element.Legends != null )
        {
            // Runs over the shorter list; with 5 element legends and 3 view legends, i goes 0 to 2
            // and the rest are ignored. Escaped "\n" becomes a real line break.
            for( int i = 0, loopTo = Mathf.Min(element.Legends.Count, this.Legends.Count) - 1; i <= loopTo; i++ )
            {
                this.Legends[i].Text = element.Legends[i].Text.Replace("\\n", "\n");
            }
        }

        this.SetData(element.GraphPoints);
        // Scale is reset to one before measuring so the bounds are unscaled and the ratio maps
        // them onto ActualSize.
        this.MyContentRoot.transform.localScale = Vector3.one;
        Bounds realBounds = this.MyContentRoot.GetMeshBounds();
        Vector3 ratio = ElementView.GetXYScaleRatio(realBounds.size, this.ActualSize);
        this.MyContentRoot.transform.localScale = ratio;
        InitialScale = ratio;
        // Centres the content within the ActualSize area.
        this.MyContentRoot.transform.localPosition = new Vector3(this.ActualSize.x*0.5f, this.ActualSize.y*0.5f, 1);
        this.Init( );
    }
    #endregion
    #region Private methods

    private void Init( )
    {
        // Подключаем соответствующую примеру модель управления состоянием 
        // куба легенды.
        if( CubeModule.instance != null )
        {
            this.mCubeModule = CubeModule.instance;
        }

        // Альтернативный вариант более нового примера.
        if( CubeNewModule.instance != null )
        {
            // If both modules exist, CubeNewModule wins because it is assigned last.
            this.mCubeModule = CubeNewModule.instance;
        }

        // InitialScale is per instance; if setup has not set it yet, the current scale is kept as
        // the restore scale.
        if( InitialScale.HasValue == false )
        {
            InitialScale = this.MyContentRoot.transform.localScale;
        }

        this.MyContentRoot.transform.localScale = this.mIsVisible == true ? InitialScale.Value : Vector3.zero;

        this.SyncVisibilities( );
    }

    #endregion
    #region Animation methods

    public override void Animate(evvoLin.Platform.Entity.Animate animate)
    {
        switch( animate.Name )
        {
            // Прячем интерфейс.
            case "ScaleIn":
                {
                    // Tweens to zero over one second and sends PanelClosed to this object when
                    // done.
                    this.mPanel.diagramm.HideModule(false);

                    iTween.ScaleTo(this.MyContentRoot,
                                   iTween.Hash("name", "hidefrequentpanel", "scale", Vector3.zero, "time", 1.0f, "easetype", iTween.EaseType.easeInOutSine, "oncomplete", "PanelClosed", "oncompletetarget", this.gameObject));

                    this.mIsVisible = false;
                    break;
                }

            // Восстанавливаем интерфейс.
            case "ScaleOut":
                {
                    // The object is reactivated first, and the grow-back tween starts after a 0.4
                    // second delay.
                    this.gameObject.SetActive(true);
                    if( InitialScale.HasValue == true )
                    {
                        iTween.ScaleTo(this.MyContentRoot,
                                       iTween.Hash("name",
                                                   "showfrequentpanel",
                                                   "scale",
                                                   InitialScale.Value,
                                                   "time",
                                                   1.0f,
                                                   "easetype",
                                                   iTween.EaseType.easeInOutSine,
                                                   "delay",
                                                   0.4f,
                                                   "oncomplete",
                                                   "PanelOpened",
                                                   "oncompletetarget",
                                                   this.gameObject));
                    }

                    this.mPanel.diagramm.ShowModule(true);
                    this.SyncVisibilities( );
                    this.mIsVisible = true;
                    break;
                }
        }
    }

    #endregion
    #region Columns graph methods

    private void SetData(List<GraphPoint> points)
    {
        if( points == null )
        {
            return;
        }

        var columnsData = new ColumnsData();

        columnsData.xValues = points.Select(g => new XPoint()
                                                 {
                                                     text = System.DateTime.Parse(g.Argument.First().Title).ToString("dd.MM"), 
                                                     columnValues = g.Value.Select(y => (double)y.Value1).ToList(), 
                                                 })
                                    .ToList( );

        // Maximum Value1 across all points, e.g. values 3, 12 and 8 give 12; an empty list gives 0
        // instead of calling Max on nothing.
        double maxValue = points.Any( ) == true ? points.SelectMany(s => s.Value).Select(v => v.Value1).Max( ) : 0;

        // Asks for between 5 and 7 Y-axis intervals up to maxValue.
        var yParams = new YAxisCalculatorParameters()
                      {
                          MaxValue = maxValue, 
                          MinIntervalCount = 5, 
                          MaxIntervalCount = 7
                      };
        columnsData.yValues = YAxisCalculator.EnumerateValuesFromData(yParams).ToList( );
        this.mPanel.SetColumnsData(columnsData);
    }

    #endregion
    // *** These methods are used to control cube module state ***

    private void SyncVisibilities( )
    {
        // Начальная установка палочек.
        foreach( var index in this.mCubeModule.HiddenSegments )
        {
            // скрываем палочки
            this.mPanel.diagramm.HideColumns(index);
            // Each index listed in HiddenSegments has its columns hidden and its panel switch
            // turned off.
            this.mPanel.SwitchVisible(index, false);
        }

        // Подсвечиваем маркеры в легенде в соответствии с состоянием куба.
        foreach( var legend in this.Legends )
        {
            // Same rule as a legend click: highlighted when the index is not in the module.
            legend.SetHighlighted(!this.mCubeModule.ContainIndex(legend.Index));
        }
    }

    // Use this for initialization
    private void Start( )
    {
        // Runs Init again after OnSetupView may already have, reselecting the module and
        // reapplying scale and visibility.
        this.Init( );
    }
}
