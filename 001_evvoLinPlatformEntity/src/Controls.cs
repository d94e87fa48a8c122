namespace evvoLin.Platform.Entity
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public partial class StartControl : Control
    {
        private System.Collections.Generic.List<StartControlButton> buttonsField;

        private Event eventField;

        public StartControl()
        {
            this.buttonsField = new System.Collections.Generic.List<StartControlButton>();
        }

        [System.Xml.Serialization.XmlElementAttribute("Buttons", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<StartControlButton> Buttons
        {
            get
            {
                return this.buttonsField;
            }
            set
            {
                this.buttonsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event Event
        {
            get
            {
                return this.eventField;
            }
            set
            {
                this.eventField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public partial class StartControlButton : Bindable
    {

        private Event eventField;

        private string captionField;

        private DockSide dockSideField;

        private bool dockSideFieldSpecified;

        private bool topLineBoldField;

        private bool topLineBoldFieldSpecified;

        private bool bottomLineBoldField;

        private bool bottomLineBoldFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event Event
        {
            get
            {
                return this.eventField;
            }
            set
            {
                this.eventField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Caption
        {
            get
            {
                return this.captionField;
            }
            set
            {
                this.captionField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public DockSide DockSide
        {
            get
            {
                return this.dockSideField;
            }
            set
            {
                this.dockSideField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DockSideSpecified
        {
            get
            {
                return this.dockSideFieldSpecified;
            }
            set
            {
                this.dockSideFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool TopLineBold
        {
            get
            {
                return this.topLineBoldField;
            }
            set
            {
                this.topLineBoldField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TopLineBoldSpecified
        {
            get
            {
                return this.topLineBoldFieldSpecified;
            }
            set
            {
                this.topLineBoldFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool BottomLineBold
        {
            get
            {
                return this.bottomLineBoldField;
            }
            set
            {
                this.bottomLineBoldField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BottomLineBoldSpecified
        {
            get
            {
                return this.bottomLineBoldFieldSpecified;
            }
            set
            {
                this.bottomLineBoldFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public partial class TableColumnGraphControl : Control
    {

        private System.Collections.Generic.List<TableColumnMode> tableColumnModeField;

        private System.Collections.Generic.List<DisableRotateButtonMode> disableRotateButtonModeKeyField;

        private System.Collections.Generic.List<Event> showFrontClickField;

        private System.Collections.Generic.List<Event> showBackClickField;

        private System.Collections.Generic.List<Event> selectClickField;

        private System.Collections.Generic.List<Axis> axisesField;

        private System.Collections.Generic.List<GraphPoint> graphPointsField;

        private bool isRotatableField;

        private bool isRotatableFieldSpecified;

        private string modeField;

        private TableColumnSide sideField;

        private bool sideFieldSpecified;

        private string sideParamKeyField;

        private string modeParamKeyField;

        private string selectParamKeyField;

        private string selectedKeyField;

        private string backSideTitleField;

        public TableColumnGraphControl()
        {
            this.graphPointsField = new System.Collections.Generic.List<GraphPoint>();
            this.axisesField = new System.Collections.Generic.List<Axis>();
            this.selectClickField = new System.Collections.Generic.List<Event>();
            this.showBackClickField = new System.Collections.Generic.List<Event>();
            this.showFrontClickField = new System.Collections.Generic.List<Event>();
            this.disableRotateButtonModeKeyField = new System.Collections.Generic.List<DisableRotateButtonMode>();
            this.tableColumnModeField = new System.Collections.Generic.List<TableColumnMode>();
        }

        [System.Xml.Serialization.XmlElementAttribute("TableColumnMode", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<TableColumnMode> TableColumnMode
        {
            get
            {
                return this.tableColumnModeField;
            }
            set
            {
                this.tableColumnModeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("DisableRotateButtonModeKey", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<DisableRotateButtonMode> DisableRotateButtonModeKey
        {
            get
            {
                return this.disableRotateButtonModeKeyField;
            }
            set
            {
                this.disableRotateButtonModeKeyField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<Event> ShowFrontClick
        {
            get
            {
                return this.showFrontClickField;
            }
            set
            {
                this.showFrontClickField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<Event> ShowBackClick
        {
            get
            {
                return this.showBackClickField;
            }
            set
            {
                this.showBackClickField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<Event> SelectClick
        {
            get
            {
                return this.selectClickField;
            }
            set
            {
                this.selectClickField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<Axis> Axises
        {
            get
            {
                return this.axisesField;
            }
            set
            {
                this.axisesField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<GraphPoint> GraphPoints
        {
            get
            {
                return this.graphPointsField;
            }
            set
            {
                this.graphPointsField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsRotatable
        {
            get
            {
                return this.isRotatableField;
            }
            set
            {
                this.isRotatableField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsRotatableSpecified
        {
            get
            {
                return this.isRotatableFieldSpecified;
            }
            set
            {
                this.isRotatableFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Mode
        {
            get
            {
                return this.modeField;
            }
            set
            {
                this.modeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TableColumnSide Side
        {
            get
            {
                return this.sideField;
            }
            set
            {
                this.sideField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SideSpecified
        {
            get
            {
                return this.sideFieldSpecified;
            }
            set
            {
                this.sideFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SideParamKey
        {
            get
            {
                return this.sideParamKeyField;
            }
            set
            {
                this.sideParamKeyField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ModeParamKey
        {
            get
            {
                return this.modeParamKeyField;
            }
            set
            {
                this.modeParamKeyField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SelectParamKey
        {
            get
            {
                return this.selectParamKeyField;
            }
            set
            {
                this.selectParamKeyField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SelectedKey
        {
            get
            {
                return this.selectedKeyField;
            }
            set
            {
                this.selectedKeyField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BackSideTitle
        {
            get
            {
                return this.backSideTitleField;
            }
            set
            {
                this.backSideTitleField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public partial class TableColumnMode : Bindable
    {

        private Event eventField;

        private System.Collections.Generic.List<TableButton> tableButtonField;

        private System.Collections.Generic.List<TableColumnLegend> buttonLegendsField;

        private System.Collections.Generic.List<TableColumnLegend> graphLegendsField;

        private string keyField;

        private string titleField;

        public TableColumnMode()
        {
            this.graphLegendsField = new System.Collections.Generic.List<TableColumnLegend>();
            this.buttonLegendsField = new System.Collections.Generic.List<TableColumnLegend>();
            this.tableButtonField = new System.Collections.Generic.List<TableButton>();
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event Event
        {
            get
            {
                return this.eventField;
            }
            set
            {
                this.eventField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("TableButton", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<TableButton> TableButton
        {
            get
            {
                return this.tableButtonField;
            }
            set
            {
                this.tableButtonField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<TableColumnLegend> ButtonLegends
        {
            get
            {
                return this.buttonLegendsField;
            }
            set
            {
                this.buttonLegendsField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<TableColumnLegend> GraphLegends
        {
            get
            {
                return this.graphLegendsField;
            }
            set
            {
                this.graphLegendsField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Key
        {
            get
            {
                return this.keyField;
            }
            set
            {
                this.keyField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Title
        {
            get
            {
                return this.titleField;
            }
            set
            {
                this.titleField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public partial class TableButton : Bindable
    {

        private Event eventField;

        private string textField;

        private bool selectedField;

        private bool selectedFieldSpecified;

        private TableButtonType typeField;

        private bool typeFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event Event
        {
            get
            {
                return this.eventField;
            }
            set
            {
                this.eventField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Text
        {
            get
            {
                return this.textField;
            }
            set
            {
                this.textField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Selected
        {
            get
            {
                return this.selectedField;
            }
            set
            {
                this.selectedField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SelectedSpecified
        {
            get
            {
                return this.selectedFieldSpecified;
            }
            set
            {
                this.selectedFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TableButtonType Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified
        {
            get
            {
                return this.typeFieldSpecified;
            }
            set
            {
                this.typeFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public partial class DisableRotateButtonMode : Bindable
    {

        private string keyField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Key
        {
            get
            {
                return this.keyField;
            }
            set
            {
                this.keyField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public partial class TextBarControl : Control
    {

        private Bar barField;

        private bool disableColorBarField;

        private bool disableColorBarFieldSpecified;

        private string typeTitleField;

        private string subtitleField;

        private string titleField;

        private bool colorReverseField;

        public TextBarControl()
        {
            this.barField = new Bar();
            this.colorReverseField = false;
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Bar Bar
        {
            get
            {
                return this.barField;
            }
            set
            {
                this.barField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool DisableColorBar
        {
            get
            {
                return this.disableColorBarField;
            }
            set
            {
                this.disableColorBarField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DisableColorBarSpecified
        {
            get
            {
                return this.disableColorBarFieldSpecified;
            }
            set
            {
                this.disableColorBarFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TypeTitle
        {
            get
            {
                return this.typeTitleField;
            }
            set
            {
                this.typeTitleField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Subtitle
        {
            get
            {
                return this.subtitleField;
            }
            set
            {
                this.subtitleField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Title
        {
            get
            {
                return this.titleField;
            }
            set
            {
                this.titleField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ColorReverse
        {
            get
            {
                return this.colorReverseField;
            }
            set
            {
                this.colorReverseField = value;
            }
        }


    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public partial class ThreeDLineContainerControl : Control
    {

        private Event eventField;
        private bool collapsedField;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event Event
        {
            get
            {
                return this.eventField;
            }
            set
            {
                this.eventField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Collapsed
        {
            get {
                return this.collapsedField;
            }
            set {
                this.collapsedField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public partial class TouchOverlayPanelControl : Control
    {

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public partial class TransportControl : Control
    {

        private TransportFlow fromOtherLpuToResearchFlowField;

        private ColorTransportFlow fromStartToStartFlowField;

        private TransportFlow fromStartToOtherResearchFlowField;

        private TransportFlow fromStartToResearchFlowField;

        private TransportPoint researchOutputField;

        private TransportPoint researchInputField;

        private TransportPoint courierPointField;

        private TransportPoint startPointField;

        private System.Collections.Generic.List<Event> transportZoomInClickField;

        private System.Collections.Generic.List<Event> transportHandleOtherLpuClickField;

        private System.Collections.Generic.List<Event> transportHandleOtherCkdlClickField;

        private string textTwoField;

        private string textOneField;

        private bool renderToTextureField;

        public TransportControl()
        {
            this.transportHandleOtherCkdlClickField = new System.Collections.Generic.List<Event>();
            this.transportHandleOtherLpuClickField = new System.Collections.Generic.List<Event>();
            this.transportZoomInClickField = new System.Collections.Generic.List<Event>();
            this.startPointField = new TransportPoint();
            this.courierPointField = new TransportPoint();
            this.researchInputField = new TransportPoint();
            this.researchOutputField = new TransportPoint();
            this.fromStartToResearchFlowField = new TransportFlow();
            this.fromStartToOtherResearchFlowField = new TransportFlow();
            this.fromStartToStartFlowField = new ColorTransportFlow();
            this.fromOtherLpuToResearchFlowField = new TransportFlow();
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransportFlow FromOtherLpuToResearchFlow
        {
            get
            {
                return this.fromOtherLpuToResearchFlowField;
            }
            set
            {
                this.fromOtherLpuToResearchFlowField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorTransportFlow FromStartToStartFlow
        {
            get
            {
                return this.fromStartToStartFlowField;
            }
            set
            {
                this.fromStartToStartFlowField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransportFlow FromStartToOtherResearchFlow
        {
            get
            {
                return this.fromStartToOtherResearchFlowField;
            }
            set
            {
                this.fromStartToOtherResearchFlowField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransportFlow FromStartToResearchFlow
        {
            get
            {
                return this.fromStartToResearchFlowField;
            }
            set
            {
                this.fromStartToResearchFlowField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransportPoint ResearchOutput
        {
            get
            {
                return this.researchOutputField;
            }
            set
            {
                this.researchOutputField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransportPoint ResearchInput
        {
            get
            {
                return this.researchInputField;
            }
            set
            {
                this.researchInputField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransportPoint CourierPoint
        {
            get
            {
                return this.courierPointField;
            }
            set
            {
                this.courierPointField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransportPoint StartPoint
        {
            get
            {
                return this.startPointField;
            }
            set
            {
                this.startPointField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<Event> TransportZoomInClick
        {
            get
            {
                return this.transportZoomInClickField;
            }
            set
            {
                this.transportZoomInClickField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<Event> TransportHandleOtherLpuClick
        {
            get
            {
                return this.transportHandleOtherLpuClickField;
            }
            set
            {
                this.transportHandleOtherLpuClickField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<Event> TransportHandleOtherCkdlClick
        {
            get
            {
                return this.transportHandleOtherCkdlClickField;
            }
            set
            {
                this.transportHandleOtherCkdlClickField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TextTwo
        {
            get
            {
                return this.textTwoField;
            }
            set
            {
                this.textTwoField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TextOne
        {
            get
            {
                return this.textOneField;
            }
            set
            {
                this.textOneField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool RenderToTexture
        {
            get
            {
                return this.renderToTextureField;
            }
            set
            {
                this.renderToTextureField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ColorTransportFlow))]
    public partial class TransportFlow : Bindable
    {

        private Event eventField;

        private bool existsField;

        private bool existsFieldSpecified;

        private string endTextField;

        private string startTextField;

        private string idField;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event Event
        {
            get
            {
                return this.eventField;
            }
            set
            {
                this.eventField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Exists
        {
            get
            {
                return this.existsField;
            }
            set
            {
                this.existsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExistsSpecified
        {
            get
            {
                return this.existsFieldSpecified;
            }
            set
            {
                this.existsFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string EndText
        {
            get
            {
                return this.endTextField;
            }
            set
            {
                this.endTextField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string StartText
        {
            get
            {
                return this.startTextField;
            }
            set
            {
                this.startTextField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ID
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public partial class ColorTransportFlow : TransportFlow
    {

        private float greenCountField;

        private float redCountField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float GreenCount
        {
            get
            {
                return this.greenCountField;
            }
            set
            {
                this.greenCountField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float RedCount
        {
            get
            {
                return this.redCountField;
            }
            set
            {
                this.redCountField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public partial class TransportPoint : Bindable
    {

        private float greenCountField;

        private float redCountField;

        private string greenTextField;

        private string greenPercentTextField;

        private string redTextField;

        private string redPercentTextField;

        private string lostTextField;

        private string lostPercentTextField;

        private string titleField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float GreenCount
        {
            get
            {
                return this.greenCountField;
            }
            set
            {
                this.greenCountField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float RedCount
        {
            get
            {
                return this.redCountField;
            }
            set
            {
                this.redCountField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string GreenText
        {
            get
            {
                return this.greenTextField;
            }
            set
            {
                this.greenTextField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string GreenPercentText
        {
            get
            {
                return this.greenPercentTextField;
            }
            set
            {
                this.greenPercentTextField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RedText
        {
            get
            {
                return this.redTextField;
            }
            set
            {
                this.redTextField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RedPercentText
        {
            get
            {
                return this.redPercentTextField;
            }
            set
            {
                this.redPercentTextField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LostText
        {
            get
            {
                return this.lostTextField;
            }
            set
            {
                this.lostTextField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LostPercentText
        {
            get
            {
                return this.lostPercentTextField;
            }
            set
            {
                this.lostPercentTextField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Title
        {
            get
            {
                return this.titleField;
            }
            set
            {
                this.titleField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public partial class TrendPlacerControl : Control
    {

        private TrendPlacerCompareClick trendPlacerCompareClickField;

        private TrendPlacerBackClick trendPlacerBackClickField;

        private TrendPlacerPrintClick trendPlacerPrintClickField;

        private TrendPlacerTitleClick trendPlacerTitleClickField;

        private System.Collections.Generic.List<TrendPlacerButton> coloredButtonField;

        private string titleField;

        private string compareTextField;

        private string backTextField;

        private bool isBackSideField;

        private bool showPrintButtonField;

        private bool coloredButtonsEnabledField;

        public TrendPlacerControl()
        {
            this.coloredButtonField = new System.Collections.Generic.List<TrendPlacerButton>();
            this.trendPlacerTitleClickField = new TrendPlacerTitleClick();
            this.trendPlacerPrintClickField = new TrendPlacerPrintClick();
            this.trendPlacerBackClickField = new TrendPlacerBackClick();
            this.trendPlacerCompareClickField = new TrendPlacerCompareClick();
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TrendPlacerCompareClick TrendPlacerCompareClick
        {
            get
            {
                return this.trendPlacerCompareClickField;
            }
            set
            {
                this.trendPlacerCompareClickField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TrendPlacerBackClick TrendPlacerBackClick
        {
            get
            {
                return this.trendPlacerBackClickField;
            }
            set
            {
                this.trendPlacerBackClickField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TrendPlacerPrintClick TrendPlacerPrintClick
        {
            get
            {
                return this.trendPlacerPrintClickField;
            }
            set
            {
                this.trendPlacerPrintClickField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TrendPlacerTitleClick TrendPlacerTitleClick
        {
            get
            {
                return this.trendPlacerTitleClickField;
            }
            set
            {
                this.trendPlacerTitleClickField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("ColoredButton", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<TrendPlacerButton> ColoredButton
        {
            get
            {
                return this.coloredButtonField;
            }
            set
            {
                this.coloredButtonField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Title
        {
            get
            {
                return this.titleField;
            }
            set
            {
                this.titleField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CompareText
        {
            get
            {
                return this.compareTextField;
            }
            set
            {
                this.compareTextField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BackText
        {
            get
            {
                return this.backTextField;
            }
            set
            {
                this.backTextField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsBackSide
        {
            get
            {
                return this.isBackSideField;
            }
            set
            {
                this.isBackSideField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ShowPrintButton
        {
            get
            {
                return this.showPrintButtonField;
            }
            set
            {
                this.showPrintButtonField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ColoredButtonsEnabled
        {
            get
            {
                return this.coloredButtonsEnabledField;
            }
            set
            {
                this.coloredButtonsEnabledField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public partial class TrendPlacerCompareClick : Bindable
    {

        private Event eventField;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event Event
        {
            get
            {
                return this.eventField;
            }
            set
            {
                this.eventField = value;
            }
        }
    }
}
