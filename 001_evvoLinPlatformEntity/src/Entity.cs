namespace evvoLin.Platform.Entity {
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Bar : Bindable {
        
        private float blueField;
        
        private float pinkField;
        
        private float grayField;
        
        private float crimsonField;
        
        private float greenField;
        
        private float yellowField;
        
        private float orangeField;
        
        private float redField;
        
        private float vinousField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Blue {
            get {
                return this.blueField;
            }
            set {
                this.blueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Pink {
            get {
                return this.pinkField;
            }
            set {
                this.pinkField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Gray {
            get {
                return this.grayField;
            }
            set {
                this.grayField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Crimson {
            get {
                return this.crimsonField;
            }
            set {
                this.crimsonField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Green {
            get {
                return this.greenField;
            }
            set {
                this.greenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Yellow {
            get {
                return this.yellowField;
            }
            set {
                this.yellowField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Orange {
            get {
                return this.orangeField;
            }
            set {
                this.orangeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Red {
            get {
                return this.redField;
            }
            set {
                this.redField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Vinous {
            get {
                return this.vinousField;
            }
            set {
                this.vinousField = value;
            }
        }

    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class BarabanControl : Control {
        
        private System.Collections.Generic.List<BarabanPrefix> barabanPrefixesField;
        
        private System.Collections.Generic.List<BarabanLookup> barabanLookupsField;
        
        private string setActiveKeyField;
        
        private string submitField;
        
        private string inactiveCaptionField;
        
        private string captionField;
        
        private bool activeField;
        
        private bool activeFieldSpecified;
        
        public BarabanControl() {
            this.barabanLookupsField = new System.Collections.Generic.List<BarabanLookup>();
            this.barabanPrefixesField = new System.Collections.Generic.List<BarabanPrefix>();
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<BarabanPrefix> BarabanPrefixes {
            get {
                return this.barabanPrefixesField;
            }
            set {
                this.barabanPrefixesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<BarabanLookup> BarabanLookups {
            get {
                return this.barabanLookupsField;
            }
            set {
                this.barabanLookupsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SetActiveKey {
            get {
                return this.setActiveKeyField;
            }
            set {
                this.setActiveKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Submit {
            get {
                return this.submitField;
            }
            set {
                this.submitField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string InactiveCaption {
            get {
                return this.inactiveCaptionField;
            }
            set {
                this.inactiveCaptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Caption {
            get {
                return this.captionField;
            }
            set {
                this.captionField = value;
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
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BuildingControl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContingentControl))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class BaseColorBarControl : Control {
        
        private Event eventField;
        
        private string titleField;
        
        private bool highlightedField;
        
        private bool colorBarVisibleField;
        
        private bool selectedField;
        
        private System.Collections.Generic.List<ColorBarItem> colorBarField;
        
        private string figureField;
        
        public BaseColorBarControl() {
            this.colorBarField = new System.Collections.Generic.List<ColorBarItem>();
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
        public bool Highlighted {
            get {
                return this.highlightedField;
            }
            set {
                this.highlightedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ColorBarVisible {
            get {
                return this.colorBarVisibleField;
            }
            set {
                this.colorBarVisibleField = value;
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
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<ColorBarItem> ColorBar {
            get {
                return this.colorBarField;
            }
            set {
                this.colorBarField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Figure {
            get {
                return this.figureField;
            }
            set {
                this.figureField = value;
            }
        }

    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ContingentControl : BaseColorBarControl {
        
        private ContingentType contingentTypeField;
        
        private bool contingentTypeFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ContingentType ContingentType {
            get {
                return this.contingentTypeField;
            }
            set {
                this.contingentTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ContingentTypeSpecified {
            get {
                return this.contingentTypeFieldSpecified;
            }
            set {
                this.contingentTypeFieldSpecified = value;
            }
        }

    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class BuildingControl : BaseColorBarControl {
        
        private System.Collections.Generic.List<ColorBarItem> buildingColorBarField;
        
        private BuildingType buildingTypeField;
        
        private bool buildingTypeFieldSpecified;
        
        public BuildingControl() {
            this.buildingColorBarField = new System.Collections.Generic.List<ColorBarItem>();
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<ColorBarItem> BuildingColorBar {
            get {
                return this.buildingColorBarField;
            }
            set {
                this.buildingColorBarField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public BuildingType BuildingType {
            get {
                return this.buildingTypeField;
            }
            set {
                this.buildingTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BuildingTypeSpecified {
            get {
                return this.buildingTypeFieldSpecified;
            }
            set {
                this.buildingTypeFieldSpecified = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class BoxLegendCellControl : Control {
        
        private Event eventField;
        
        private int rowField;
        
        private int columnField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event Event {
            get {
                return this.eventField;
            }
            set {
                this.eventField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Row {
            get {
                return this.rowField;
            }
            set {
                this.rowField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Column {
            get {
                return this.columnField;
            }
            set {
                this.columnField = value;
            }
        }

    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class BoxLegendControl : Control {
        
        private string moveCommandNameField;
        
        private string moveParamKeyField;
        
        private int columnCountField;
        
        private int rowCountField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string MoveCommandName {
            get {
                return this.moveCommandNameField;
            }
            set {
                this.moveCommandNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string MoveParamKey {
            get {
                return this.moveParamKeyField;
            }
            set {
                this.moveParamKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ColumnCount {
            get {
                return this.columnCountField;
            }
            set {
                this.columnCountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int RowCount {
            get {
                return this.rowCountField;
            }
            set {
                this.rowCountField = value;
            }
        }


    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TextBrickControl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TriangleBrickControl))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class BrickBaseControl : Control {
        
        private ColorARGB inactiveTopTextColorField;
        
        private ColorARGB activeTopTextColorField;
        
        private ColorARGB inactiveTextColorField;
        
        private ColorARGB activeTextColorField;
        
        private ColorARGB inactiveColorField;
        
        private ColorARGB activeColorField;
        
        private System.Collections.Generic.List<Event> handleClickField;
        
        private bool activeField;
        
        private bool allowSelectField;
        
        private string titleField;
        
        public BrickBaseControl() {
            this.handleClickField = new System.Collections.Generic.List<Event>();
            this.activeColorField = new ColorARGB();
            this.inactiveColorField = new ColorARGB();
            this.activeTextColorField = new ColorARGB();
            this.inactiveTextColorField = new ColorARGB();
            this.activeTopTextColorField = new ColorARGB();
            this.inactiveTopTextColorField = new ColorARGB();
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB InactiveTopTextColor {
            get {
                return this.inactiveTopTextColorField;
            }
            set {
                this.inactiveTopTextColorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB ActiveTopTextColor {
            get {
                return this.activeTopTextColorField;
            }
            set {
                this.activeTopTextColorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB InactiveTextColor {
            get {
                return this.inactiveTextColorField;
            }
            set {
                this.inactiveTextColorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB ActiveTextColor {
            get {
                return this.activeTextColorField;
            }
            set {
                this.activeTextColorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB InactiveColor {
            get {
                return this.inactiveColorField;
            }
            set {
                this.inactiveColorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB ActiveColor {
            get {
                return this.activeColorField;
            }
            set {
                this.activeColorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<Event> HandleClick {
            get {
                return this.handleClickField;
            }
            set {
                this.handleClickField = value;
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
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool AllowSelect {
            get {
                return this.allowSelectField;
            }
            set {
                this.allowSelectField = value;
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
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TriangleBrickControl : BrickBaseControl {
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TextBrickControl : BrickBaseControl {
        
        private System.Collections.Generic.List<Event> handleSelectField;
        
        public TextBrickControl() {
            this.handleSelectField = new System.Collections.Generic.List<Event>();
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<Event> HandleSelect {
            get {
                return this.handleSelectField;
            }
            set {
                this.handleSelectField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class BrickControl : Control {
        
        private BrickSelect brickSelectField;
        
        private BrickClick brickClickField;
        
        private bool activeField;
        
        private bool allowSelectField;
        
        private string titleField;
        
        public BrickControl() {
            this.brickClickField = new BrickClick();
            this.brickSelectField = new BrickSelect();
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public BrickSelect BrickSelect {
            get {
                return this.brickSelectField;
            }
            set {
                this.brickSelectField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public BrickClick BrickClick {
            get {
                return this.brickClickField;
            }
            set {
                this.brickClickField = value;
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
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool AllowSelect {
            get {
                return this.allowSelectField;
            }
            set {
                this.allowSelectField = value;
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
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class BrickSelect : Bindable {
        
        private Event eventField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event Event {
            get {
                return this.eventField;
            }
            set {
                this.eventField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class BrickClick : Bindable {
        
        private Event eventField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event Event {
            get {
                return this.eventField;
            }
            set {
                this.eventField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class BuildingTextControl : Control {
        
        private Event eventField;
        
        private string titleField;
        
        private bool highlightedField;
        
        private bool selectedField;
        
        private string figureField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event Event {
            get {
                return this.eventField;
            }
            set {
                this.eventField = value;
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
        public bool Highlighted {
            get {
                return this.highlightedField;
            }
            set {
                this.highlightedField = value;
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
        public string Figure {
            get {
                return this.figureField;
            }
            set {
                this.figureField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CalendarControl : Control {
        
        private System.Collections.Generic.List<HalfYear> halfYearsField;
        
        private System.Collections.Generic.List<Quarter> quartersField;
        
        private System.Collections.Generic.List<Month> monthsField;
        
        private System.Collections.Generic.List<WeekDay> weekDaysField;
        
        private System.Collections.Generic.List<EnabledCalendarIntervalType> enabledCalendarIntervalTypesField;
        
        private Event eventField;
        
        private string selectCurrentCaptionField;
        
        private string selectedDateCaptionField;
        
        private string currentDateCaptionField;
        
        private string eventKeyField;
        
        private string dateField;
        
        private string minDateField;
        
        private string maxDateField;
        
        private CalendarIntervalType calendarIntervalTypeField;
        
        private bool calendarIntervalTypeFieldSpecified;
        
        private string setModeKeyField;
        
        private string monthModeNameField;
        
        private string dayModeNameField;
        
        private string weekModeNameField;
        
        private string quarterModeNameField;
        
        private string halfYearModeNameField;
        
        private string yearModeNameField;
        
        public CalendarControl() {
            this.enabledCalendarIntervalTypesField = new System.Collections.Generic.List<EnabledCalendarIntervalType>();
            this.weekDaysField = new System.Collections.Generic.List<WeekDay>();
            this.monthsField = new System.Collections.Generic.List<Month>();
            this.quartersField = new System.Collections.Generic.List<Quarter>();
            this.halfYearsField = new System.Collections.Generic.List<HalfYear>();
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<HalfYear> HalfYears {
            get {
                return this.halfYearsField;
            }
            set {
                this.halfYearsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<Quarter> Quarters {
            get {
                return this.quartersField;
            }
            set {
                this.quartersField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<Month> Months {
            get {
                return this.monthsField;
            }
            set {
                this.monthsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<WeekDay> WeekDays {
            get {
                return this.weekDaysField;
            }
            set {
                this.weekDaysField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<EnabledCalendarIntervalType> EnabledCalendarIntervalTypes {
            get {
                return this.enabledCalendarIntervalTypesField;
            }
            set {
                this.enabledCalendarIntervalTypesField = value;
            }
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
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SelectCurrentCaption {
            get {
                return this.selectCurrentCaptionField;
            }
            set {
                this.selectCurrentCaptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SelectedDateCaption {
            get {
                return this.selectedDateCaptionField;
            }
            set {
                this.selectedDateCaptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CurrentDateCaption {
            get {
                return this.currentDateCaptionField;
            }
            set {
                this.currentDateCaptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string EventKey {
            get {
                return this.eventKeyField;
            }
            set {
                this.eventKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Date {
            get {
                return this.dateField;
            }
            set {
                this.dateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string MinDate {
            get {
                return this.minDateField;
            }
            set {
                this.minDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string MaxDate {
            get {
                return this.maxDateField;
            }
            set {
                this.maxDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CalendarIntervalType CalendarIntervalType {
            get {
                return this.calendarIntervalTypeField;
            }
            set {
                this.calendarIntervalTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CalendarIntervalTypeSpecified {
            get {
                return this.calendarIntervalTypeFieldSpecified;
            }
            set {
                this.calendarIntervalTypeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SetModeKey {
            get {
                return this.setModeKeyField;
            }
            set {
                this.setModeKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string MonthModeName {
            get {
                return this.monthModeNameField;
            }
            set {
                this.monthModeNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DayModeName {
            get {
                return this.dayModeNameField;
            }
            set {
                this.dayModeNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string WeekModeName {
            get {
                return this.weekModeNameField;
            }
            set {
                this.weekModeNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string QuarterModeName {
            get {
                return this.quarterModeNameField;
            }
            set {
                this.quarterModeNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string HalfYearModeName {
            get {
                return this.halfYearModeNameField;
            }
            set {
                this.halfYearModeNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string YearModeName {
            get {
                return this.yearModeNameField;
            }
            set {
                this.yearModeNameField = value;
            }
        }
    }
}
