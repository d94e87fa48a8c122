/*
 * Builds a stacked legend from the LegendControl model, turning each legend group into an
 * instantiated FlowLegendInfoGroup whose items are header or entry objects. Each item gets click
 * handlers that raise the model's events. OnSetupView parents the InfoRoot container created in
 * Awake and calls Rebuild, and the "mode" command changes the header mode and calls Rebuild again.
 * Rebuild destroys the previous groups, lays the new ones out top to bottom under InfoRoot, then
 * scales and positions InfoRoot to the control's actual size.
 */
using System.Collections.Generic;
using System.Linq;

using evvoLin.Platform.Entity;

using UnityEngine;

using ZALNELIX;

public class LegendControlScript : ControlElementView<LegendControl>
{
    #region Properties

    /// <summary>
    /// Container for all group objects; it is created in Awake, so it exists before OnSetupView
    /// moves it under this object.
    /// </summary>
    private GameObject InfoRoot;

    #endregion

    #region Fields

    /// <summary>
    /// Null until first set; once filled from the model or by a command, later setups keep it
    /// rather than re-reading the model.
    /// </summary>
    private LegendHeaderMode? mLegendHeaderMode;

    /// <summary>
    /// Groups built by the last Rebuild, kept so the next Rebuild can destroy them before building
    /// new ones.
    /// </summary>
    private readonly List<FlowLegendInfoGroup> mGroups = new List<FlowLegendInfoGroup>( );

    #endregion

    #region ControlElementView overrides

    protected override void OnSetupView(LegendControl model)
    {
        this.InfoRoot.transform.localPosition = Vector3.zero;
        this.InfoRoot.SetParent(this.gameObject);

        if( this.mLegendHeaderMode.HasValue == false )
        {
            this.mLegendHeaderMode = this.Element.LegendHeaderMode;
        }

        this.Rebuild( );
    }
    #endregion

    public void Rebuild( )
    {
        // Destroying the old groups first stops repeated rebuilds from stacking duplicate legends.
        this.mGroups.ForEach(gr => Destroy(gr.gameObject));
        this.mGroups.Clear( );

        foreach( LegendGroup group in this.Element.LegendGroup )
        {
            var legendInfoGroup = (Instantiate(Resources.Load<GameObject>("InfoGroup")) as GameObject).GetComponent<FlowLegendInfoGroup>( );
            // Turns literal backslash-n sequences in model titles into real line breaks.
            legendInfoGroup.Caption = group.Title.Replace("\\n", "\n");
            legendInfoGroup.GroupColor = group.Color.ToColor();

            foreach( LegendItem legendItem in group.Items )
            {
                {
                    var legendHeader = legendItem as LegendHeader;
                    if( legendHeader != null )
                    {
                        var headerInfo = (Instantiate(legendInfoGroup.Header) as GameObject).GetComponent<FlowLegendInfoHeader>( );
                        headerInfo.Value = legendHeader.Value;
                        headerInfo.PeopleCount = legendHeader.Count;
                        headerInfo.Caption = legendHeader.Title.Replace("\\n", "\n");
                        headerInfo.Icon = legendHeader.Icon;
                        // The handler reads legendHeader.CountClick.Event at click time, not at
                        // build time; legendHeader is declared inside the loop, so each handler
                        // keeps its own item.
                        headerInfo.CountClick += (col, args) => this.Raise(legendHeader.CountClick.Event);
                        headerInfo.ValueClick += (col, args) => this.Raise(legendHeader.ValueClick.Event);
                        headerInfo.OmitSeparator = true;
                        legendInfoGroup.Items.Add(headerInfo);
                    }
                    else
                    {
                        var concreteItem = (Instantiate(legendInfoGroup.Entry) as GameObject).GetComponent<FlowLegendInfoItem>( );
                        concreteItem.Caption = legendItem.Title.Replace("\\n", "\n");
                        concreteItem.Value = legendItem.Value;
                        concreteItem.IsSingleLineCaption = legendItem.IsSingleLineCaption;
                        concreteItem.RectColors = legendItem.Colors.Select(colorArgb => colorArgb.ToColor()).ToList( );
                        concreteItem.OmitSeparator = legendItem.OmitSeparator;
                        concreteItem.CaptionColor = legendItem.TitleColor.ToColor();
                        concreteItem.ValueColor = legendItem.ValueColor.ToColor();
                        concreteItem.CaptionClick += (col, args) => this.Raise(legendItem.CountClick.Event);
                        concreteItem.ValueClick += (col, args) => this.Raise(legendItem.ValueClick.Event);
                        legendInfoGroup.Items.Add(concreteItem);
                    }
                }
            }
            this.mGroups.Add(legendInfoGroup);
        }

        // Groups are stacked downward: with heights 1.0 and 0.5, the first sits at y 0 and the
        // second at -1.06, leaving 0.06 between them.
        float currentYcoord = 0;
        foreach( var legendInfoGroup in this.mGroups )
        {
            // Without a mode, each group keeps its own LegendHeaderMode.
            if( this.mLegendHeaderMode.HasValue == true )
            {
                legendInfoGroup.LegendHeaderMode = this.mLegendHeaderMode.Value;
            }
            // The group must be rebuilt before its Height is read for the next offset.
            legendInfoGroup.Rebuild( );
            legendInfoGroup.gameObject.SetParent(this.InfoRoot);
            legendInfoGroup.transform.localPosition = new Vector3(0, currentYcoord, 0);
            currentYcoord -= legendInfoGroup.Height + 0.06f;
        }

        // Scale grows with the control's width on every axis, and x is stretched a further 1.3
        // times; for example, width 2 gives (2.6, 2, 2).
        this.InfoRoot.transform.localScale = this.ActualSize.x * new Vector3(1.3f, 1, 1);

        // Сдвигаем масштабированную легенду на половину ширины по x и на высоту по y.
        this.InfoRoot.transform.localPosition = new Vector3( this.ActualSize.x * 0.5f, this.ActualSize.y, 0f );
    }

    #region Command management actions

    public override void Command( Command command )
    {
        base.Command(command);
        switch( command.Name )
        {
            // Если передается указание на изменение режима отображения заголовка, то применяем его изменения
            // и запускаем процедуру обновления модели.
            case "mode":
                // The parameter text is converted through the enum's type converter, so either a
                // member name or its number is accepted; an unconvertible value throws before the
                // mode is changed.
                string numberValue = command.GetParamValue(this.Element.ModeCommandParamKey);
                var c = System.ComponentModel.TypeDescriptor.GetConverter(typeof( LegendHeaderMode ));
                var mode = (LegendHeaderMode)c.ConvertFromString(numberValue);
                this.mLegendHeaderMode = mode;
                this.Rebuild( );
                break;
            default:
                break;
        }
    }

    #endregion

    #region Unity internals

    private void Awake( )
    {
        this.InfoRoot = new GameObject("InfoRoot");
    }

    #endregion
}
