namespace evvoLin.Platform.Entity {
    using System.Xml.Serialization;
    
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BarGraphControl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ThreeDLineDiagramControl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ColumnGraphControl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ColumnChart2DControl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AutoYColumnGraphControl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AreaGraphControl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AreaPointGraphControl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RoundBarGraphControl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RastaColumnControl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ChartGraphControl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IsometricColumnControl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GraphControl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LsdGraphColumnControl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LineGraphControl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LaunchpadGraphControl))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class BaseGraphControl : Control {
        private System.Collections.Generic.List<Axis> axisesField;
        private System.Collections.Generic.List<Legend> legendsField;
        private System.Collections.Generic.List<GraphPoint> graphPointsField;
        private System.Collections.Generic.List<Event> sliderValueChangedField;
        private GraphMode graphModeField;
        private bool graphModeFieldSpecified;
        private string selectParamKeyField;
        private bool legendVisibleField;
        private int countField;
        private int skipField;
        private int maxRangeField;
        private int minRangeField;
        private bool reverseLegendField;
        private string defaultStateField;
        private string titleField;
        private string legendParamKeyField;
        private string legendTextParamKeyField;
        private string sliderParamKeyField;
        public BaseGraphControl() {
            this.sliderValueChangedField = new System.Collections.Generic.List<Event>();
            this.graphPointsField = new System.Collections.Generic.List<GraphPoint>();
            this.legendsField = new System.Collections.Generic.List<Legend>();
            this.axisesField = new System.Collections.Generic.List<Axis>();
            this.maxRangeField = 10;
            this.minRangeField = 999;
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Axis> Axises {
            get {
                return this.axisesField;
            }
            set {
                this.axisesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Legend> Legends {
            get {
                return this.legendsField;
            }
            set {
                this.legendsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<GraphPoint> GraphPoints {
            get {
                return this.graphPointsField;
            }
            set {
                this.graphPointsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Event> SliderValueChanged {
            get {
                return this.sliderValueChangedField;
            }
            set {
                this.sliderValueChangedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public GraphMode GraphMode {
            get {
                return this.graphModeField;
            }
            set {
                this.graphModeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GraphModeSpecified {
            get {
                return this.graphModeFieldSpecified;
            }
            set {
                this.graphModeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SelectParamKey {
            get {
                return this.selectParamKeyField;
            }
            set {
                this.selectParamKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool LegendVisible {
            get {
                return this.legendVisibleField;
            }
            set {
                this.legendVisibleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Count {
            get {
                return this.countField;
            }
            set {
                this.countField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Skip {
            get {
                return this.skipField;
            }
            set {
                this.skipField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int MaxRange {
            get {
                return this.maxRangeField;
            }
            set {
                this.maxRangeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int MinRange {
            get {
                return this.minRangeField;
            }
            set {
                this.minRangeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ReverseLegend {
            get {
                return this.reverseLegendField;
            }
            set {
                this.reverseLegendField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DefaultState {
            get {
                return this.defaultStateField;
            }
            set {
                this.defaultStateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LegendParamKey {
            get {
                return this.legendParamKeyField;
            }
            set {
                this.legendParamKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LegendTextParamKey {
            get {
                return this.legendTextParamKeyField;
            }
            set {
                this.legendTextParamKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SliderParamKey {
            get {
                return this.sliderParamKeyField;
            }
            set {
                this.sliderParamKeyField = value;
            }
        }
    }

#pragma warning restore 1591


    #pragma warning disable 1591
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlInclude(typeof(AreaPointGraphControl))]
    public class AreaGraphControl : BaseGraphControl {
        public AreaGraphControl() {
        }
    }

#pragma warning restore 1591

    #pragma warning disable 1591
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AnimatedBackgroundControl : Control {
        public AnimatedBackgroundControl() {
        }
    }

#pragma warning restore 1591


    #pragma warning disable 1591
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GantSectoredPieControl : Control {
        private Event eventField;
        
        private System.Collections.Generic.List<GantSectorContent> sectorsField;
        
        private bool isSmallPreviewField;

        private bool isSmallPreviewFieldSpecified;
        
        public GantSectoredPieControl() {
            this.sectorsField = new System.Collections.Generic.List<GantSectorContent>();
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event Event {
            get {
                return this.eventField;
            }
            set {
                this.eventField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Sector", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<GantSectorContent> Sectors {
            get {
                return this.sectorsField;
            }
            set {
                this.sectorsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsSmallPreview {
            get {
                return this.isSmallPreviewField;
            }
            set {
                this.isSmallPreviewField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsSmallPreviewSpecified {
            get {
                return this.isSmallPreviewFieldSpecified;
            }
            set {
                this.isSmallPreviewFieldSpecified = value;
            }
        }
    }

#pragma warning restore 1591


    #pragma warning disable 1591
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GantSectorContent : Bindable {
        private ColorARGB colorARGBField;
        
        private string outerSectorTextField;
        
        private string innerSectorTextField;

        private string descriptionField;
        
        public GantSectorContent() {
            this.colorARGBField = new ColorARGB();
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB ColorARGB {
            get {
                return this.colorARGBField;
            }
            set {
                this.colorARGBField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string OuterSectorText {
            get {
                return this.outerSectorTextField;
            }
            set {
                this.outerSectorTextField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string InnerSectorText {
            get {
                return this.innerSectorTextField;
            }
            set {
                this.innerSectorTextField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
    }

#pragma warning restore 1591

    #pragma warning disable 1591
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GantPie : Bindable {

        private Event eventField;
        
        private GantSectoredPieControl gantSectoredPieControlField;
        
        private string idField;

        private string datePositionField;
        
        public GantPie() {
            this.gantSectoredPieControlField = new GantSectoredPieControl();
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event Event {
            get {
                return this.eventField;
            }
            set {
                this.eventField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public GantSectoredPieControl GantSectoredPieControl {
            get {
                return this.gantSectoredPieControlField;
            }
            set {
                this.gantSectoredPieControlField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DatePosition {
            get {
                return this.datePositionField;
            }
            set {
                this.datePositionField = value;
            }
        }
    }

#pragma warning restore 1591


    #pragma warning disable 1591
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GantPipe : Bindable {
        private System.Collections.Generic.List<GantPie> pipePiesField;

        private bool isInitializedField;
        
        private bool isInitializedFieldSpecified;
        
        private string yellowGreenBorderField;
        
        private string redYellowBorderField;
        
        private string factEndField;
        
        private string factStartField;
        
        private string planEndField;

        private string planStartField;
        
        public GantPipe() {
            this.pipePiesField = new System.Collections.Generic.List<GantPie>();
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("PipePie", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<GantPie> PipePies {
            get {
                return this.pipePiesField;
            }
            set {
                this.pipePiesField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsInitialized {
            get {
                return this.isInitializedField;
            }
            set {
                this.isInitializedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsInitializedSpecified {
            get {
                return this.isInitializedFieldSpecified;
            }
            set {
                this.isInitializedFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string YellowGreenBorder {
            get {
                return this.yellowGreenBorderField;
            }
            set {
                this.yellowGreenBorderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RedYellowBorder {
            get {
                return this.redYellowBorderField;
            }
            set {
                this.redYellowBorderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FactEnd {
            get {
                return this.factEndField;
            }
            set {
                this.factEndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FactStart {
            get {
                return this.factStartField;
            }
            set {
                this.factStartField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PlanEnd {
            get {
                return this.planEndField;
            }
            set {
                this.planEndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PlanStart {
            get {
                return this.planStartField;
            }
            set {
                this.planStartField = value;
            }
        }
    }

#pragma warning restore 1591

    #pragma warning disable 1591
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GantSubservice : Bindable {
        private Event eventField;
        
        private GantPipe pipeField;
        
        private string idField;

        private string titleField;
        
        public GantSubservice() {
            this.pipeField = new GantPipe();
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event Event {
            get {
                return this.eventField;
            }
            set {
                this.eventField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public GantPipe Pipe {
            get {
                return this.pipeField;
            }
            set {
                this.pipeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
    }

#pragma warning restore 1591

    #pragma warning disable 1591
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AxisXColorSelector : Bindable {
        private ColorARGB columnMainColorField;
        
        private ColorARGB bGMainLightColorField;
        
        private ColorARGB bGMainDarkColorField;
        
        private int countField;

        private bool countFieldSpecified;
        
        public AxisXColorSelector() {
            this.bGMainDarkColorField = new ColorARGB();
            this.bGMainLightColorField = new ColorARGB();
            this.columnMainColorField = new ColorARGB();
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB ColumnMainColor {
            get {
                return this.columnMainColorField;
            }
            set {
                this.columnMainColorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB BGMainLightColor {
            get {
                return this.bGMainLightColorField;
            }
            set {
                this.bGMainLightColorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB BGMainDarkColor {
            get {
                return this.bGMainDarkColorField;
            }
            set {
                this.bGMainDarkColorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Count {
            get {
                return this.countField;
            }
            set {
                this.countField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CountSpecified {
            get {
                return this.countFieldSpecified;
            }
            set {
                this.countFieldSpecified = value;
            }
        }
    }

#pragma warning restore 1591


    #pragma warning disable 1591
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TypewriterLegendPart : Bindable {
        private ColorARGB colorARGBField;
        
        private string keyField;
        
        private int graphPointOrderField;
        
        private bool graphPointOrderFieldSpecified;
        
        private bool stripedField;

        private bool stripedFieldSpecified;
        
        public TypewriterLegendPart() {
            this.colorARGBField = new ColorARGB();
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB ColorARGB {
            get {
                return this.colorARGBField;
            }
            set {
                this.colorARGBField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int GraphPointOrder {
            get {
                return this.graphPointOrderField;
            }
            set {
                this.graphPointOrderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GraphPointOrderSpecified {
            get {
                return this.graphPointOrderFieldSpecified;
            }
            set {
                this.graphPointOrderFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Striped {
            get {
                return this.stripedField;
            }
            set {
                this.stripedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StripedSpecified {
            get {
                return this.stripedFieldSpecified;
            }
            set {
                this.stripedFieldSpecified = value;
            }
        }
    }

#pragma warning restore 1591

    #pragma warning disable 1591
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TypewriterLegend : Bindable {

        private System.Collections.Generic.List<TypewriterLegendPart> typewriterLegendPartField;
        
        private string textField;

        private string keyField;
        
        public TypewriterLegend() {
            this.typewriterLegendPartField = new System.Collections.Generic.List<TypewriterLegendPart>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TypewriterLegendPart", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<TypewriterLegendPart> TypewriterLegendPart {
            get {
                return this.typewriterLegendPartField;
            }
            set {
                this.typewriterLegendPartField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
    }

#pragma warning restore 1591


    #pragma warning disable 1591
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TableColumnLegend : Bindable {
        private Event eventField;
        
        private System.Collections.Generic.List<ColorARGB> colorARGBField;
        
        private string keyField;
        
        private string textField;
        
        private bool activeField;
        
        private bool activeFieldSpecified;
        
        private bool strippedField;
        
        private bool strippedFieldSpecified;
        
        private float offsetXField;
        
        private bool offsetXFieldSpecified;
        
        private float offsetYField;

        private bool offsetYFieldSpecified;
        
        public TableColumnLegend() {
            this.colorARGBField = new System.Collections.Generic.List<ColorARGB>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event Event {
            get {
                return this.eventField;
            }
            set {
                this.eventField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ColorARGB", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<ColorARGB> ColorARGB {
            get {
                return this.colorARGBField;
            }
            set {
                this.colorARGBField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Active {
            get {
                return this.activeField;
            }
            set {
                this.activeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ActiveSpecified {
            get {
                return this.activeFieldSpecified;
            }
            set {
                this.activeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Stripped {
            get {
                return this.strippedField;
            }
            set {
                this.strippedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StrippedSpecified {
            get {
                return this.strippedFieldSpecified;
            }
            set {
                this.strippedFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float OffsetX {
            get {
                return this.offsetXField;
            }
            set {
                this.offsetXField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OffsetXSpecified {
            get {
                return this.offsetXFieldSpecified;
            }
            set {
                this.offsetXFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float OffsetY {
            get {
                return this.offsetYField;
            }
            set {
                this.offsetYField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OffsetYSpecified {
            get {
                return this.offsetYFieldSpecified;
            }
            set {
                this.offsetYFieldSpecified = value;
            }
        }
    }

#pragma warning restore 1591

    #pragma warning disable 1591
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LpuItem : Bindable {
        private string qualityField;
        
        private string absValueField;
        
        private string typeField;
        
        private string nameField;

        private string lpuIDField;
        
        public LpuItem() {
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Quality {
            get {
                return this.qualityField;
            }
            set {
                this.qualityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string AbsValue {
            get {
                return this.absValueField;
            }
            set {
                this.absValueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LpuID {
            get {
                return this.lpuIDField;
            }
            set {
                this.lpuIDField = value;
            }
        }
    }

#pragma warning restore 1591


    #pragma warning disable 1591
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CubePart : Bindable {
        private string colorField;
        
        private string valueField;

        private string nameField;
        
        public CubePart() {
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }

#pragma warning restore 1591


    #pragma warning disable 1591
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CubeRate : Bindable {
        private string percentTextField;
        
        private string percentField;
        
        private string colorField;

        private string valueField;
        
        private string nameField;
        
        public CubeRate() {
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PercentText {
            get {
                return this.percentTextField;
            }
            set {
                this.percentTextField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Percent {
            get {
                return this.percentField;
            }
            set {
                this.percentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }

#pragma warning restore 1591


    #pragma warning disable 1591
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class IconBoxGraphPoint : Bindable {
        private IconBox iconBoxField;
        
        private bool selectedField;
        
        private string valueField;

        private string titleField;
        
        public IconBoxGraphPoint() {
            this.iconBoxField = new IconBox();
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public IconBox IconBox {
            get {
                return this.iconBoxField;
            }
            set {
                this.iconBoxField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Selected {
            get {
                return this.selectedField;
            }
            set {
                this.selectedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
    }

#pragma warning restore 1591


    #pragma warning disable 1591
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class IconBox : Bindable {
        private System.Collections.Generic.List<IconBoxItem> iconBoxItemField;
        
        public IconBox() {
            this.iconBoxItemField = new System.Collections.Generic.List<IconBoxItem>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("IconBoxItem", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<IconBoxItem> IconBoxItem {
            get {
                return this.iconBoxItemField;
            }
            set {
                this.iconBoxItemField = value;
            }
        }
    }

#pragma warning restore 1591


    #pragma warning disable 1591
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class IconBoxItem : Bindable {
        private string imageField;
        
        private string textField;
        
        public IconBoxItem() {
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Image {
            get {
                return this.imageField;
            }
            set {
                this.imageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
    }
}
