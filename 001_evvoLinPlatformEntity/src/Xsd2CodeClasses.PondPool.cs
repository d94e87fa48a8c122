namespace evvoLin.Platform.Entity {
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PieChartControl : Control {
        
        private Event eventField;
        
        private System.Collections.Generic.List<PieChartSector> pieChartSectorField;
        
        private float radiusField;
        
        public PieChartControl() {
            this.pieChartSectorField = new System.Collections.Generic.List<PieChartSector>();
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
        
        [System.Xml.Serialization.XmlElementAttribute("PieChartSector", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<PieChartSector> PieChartSector {
            get {
                return this.pieChartSectorField;
            }
            set {
                this.pieChartSectorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Radius {
            get {
                return this.radiusField;
            }
            set {
                this.radiusField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PieChartSector : Bindable {
        
        private ColorARGB colorField;
        
        private string titleField;
        
        private float valueField;
        
        public PieChartSector() {
            this.colorField = new ColorARGB();
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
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
        public float Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PlanFactControl : Control {
        
        private Argument factField;
        
        private Argument planField;
        
        private string titleField;
        
        public PlanFactControl() {
            this.planField = new Argument();
            this.factField = new Argument();
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Argument Fact {
            get {
                return this.factField;
            }
            set {
                this.factField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Argument Plan {
            get {
                return this.planField;
            }
            set {
                this.planField = value;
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
}
namespace evvoLin.Platform.Entity {
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PlaneBarControl : Control {
        
        private System.Collections.Generic.List<ColorBarItem> colorBarItemsField;
        
        private string skinField;
        
        public PlaneBarControl() {
            this.colorBarItemsField = new System.Collections.Generic.List<ColorBarItem>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ColorBarItems", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<ColorBarItem> ColorBarItems {
            get {
                return this.colorBarItemsField;
            }
            set {
                this.colorBarItemsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Skin {
            get {
                return this.skinField;
            }
            set {
                this.skinField = value;
            }
        }
    }
}
namespace evvoLin.Platform.Entity {
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PondControl : Control {
        
        private Event eventField;
        
        private System.Collections.Generic.List<PondRow> pondRowField;
        
        public PondControl() {
            this.pondRowField = new System.Collections.Generic.List<PondRow>();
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
        
        [System.Xml.Serialization.XmlElementAttribute("PondRow", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<PondRow> PondRow {
            get {
                return this.pondRowField;
            }
            set {
                this.pondRowField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PondRow : Bindable {
        
        private System.Collections.Generic.List<Event> pondHandleRowShowField;
        
        private System.Collections.Generic.List<Event> pondHandleRowHideField;
        
        private System.Collections.Generic.List<Event> pondHandleDoubleRowShowField;
        
        private System.Collections.Generic.List<Event> pondHandleDoubleRowHideField;
        
        private System.Collections.Generic.List<PondCell> pondCellField;
        
        private int stripedField;
        
        private int totalTicketsField;
        
        private bool hasDataField;
        
        private string nameField;
        
        private string numField;
        
        private string idField;
        
        public PondRow() {
            this.pondCellField = new System.Collections.Generic.List<PondCell>();
            this.pondHandleDoubleRowHideField = new System.Collections.Generic.List<Event>();
            this.pondHandleDoubleRowShowField = new System.Collections.Generic.List<Event>();
            this.pondHandleRowHideField = new System.Collections.Generic.List<Event>();
            this.pondHandleRowShowField = new System.Collections.Generic.List<Event>();
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<Event> PondHandleRowShow {
            get {
                return this.pondHandleRowShowField;
            }
            set {
                this.pondHandleRowShowField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<Event> PondHandleRowHide {
            get {
                return this.pondHandleRowHideField;
            }
            set {
                this.pondHandleRowHideField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<Event> PondHandleDoubleRowShow {
            get {
                return this.pondHandleDoubleRowShowField;
            }
            set {
                this.pondHandleDoubleRowShowField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<Event> PondHandleDoubleRowHide {
            get {
                return this.pondHandleDoubleRowHideField;
            }
            set {
                this.pondHandleDoubleRowHideField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PondCell", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<PondCell> PondCell {
            get {
                return this.pondCellField;
            }
            set {
                this.pondCellField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Striped {
            get {
                return this.stripedField;
            }
            set {
                this.stripedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int TotalTickets {
            get {
                return this.totalTicketsField;
            }
            set {
                this.totalTicketsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool HasData {
            get {
                return this.hasDataField;
            }
            set {
                this.hasDataField = value;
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
        public string Num {
            get {
                return this.numField;
            }
            set {
                this.numField = value;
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
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PondCell : Bindable {
        
        private System.Collections.Generic.List<Event> pondHandleShowField;
        
        private System.Collections.Generic.List<Event> pondHandleHideField;
        
        private bool viewModeField;
        
        private int stripedField;
        
        private int totalTicketsField;
        
        private string dateField;
        
        private string idField;
        
        public PondCell() {
            this.pondHandleShowField = new System.Collections.Generic.List<Event>();
            this.pondHandleHideField = new System.Collections.Generic.List<Event>();
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<Event> PondHandleHide {
            get {
                return this.pondHandleHideField;
            }
            set {
                this.pondHandleHideField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<Event> PondHandleShow {
            get {
                return this.pondHandleShowField;
            }
            set {
                this.pondHandleShowField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ViewMode {
            get {
                return this.viewModeField;
            }
            set {
                this.viewModeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Striped {
            get {
                return this.stripedField;
            }
            set {
                this.stripedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int TotalTickets {
            get {
                return this.totalTicketsField;
            }
            set {
                this.totalTicketsField = value;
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
        public string ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
}
namespace evvoLin.Platform.Entity {
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlInclude(typeof(PondWeekGraphControl))]
    public class PondDayGraphControl : Control {
        
        private System.Collections.Generic.List<PondDayGraphItem> pondDayGraphItemField;
        
        private string titleField;
        
        private string dateField;
        
        public PondDayGraphControl() {
            this.pondDayGraphItemField = new System.Collections.Generic.List<PondDayGraphItem>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PondDayGraphItem", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<PondDayGraphItem> PondDayGraphItem {
            get {
                return this.pondDayGraphItemField;
            }
            set {
                this.pondDayGraphItemField = value;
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
        public string Date {
            get {
                return this.dateField;
            }
            set {
                this.dateField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PondDayGraphItem : Bindable {
        
        private string targetDateField;
        
        private string dateField;
        
        private int redCountField;
        
        private int greenCountField;
        
        private bool isHighlightedField;
        
        private bool isGrayField;
        
        public PondDayGraphItem() {
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TargetDate {
            get {
                return this.targetDateField;
            }
            set {
                this.targetDateField = value;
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
        public int RedCount {
            get {
                return this.redCountField;
            }
            set {
                this.redCountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int GreenCount {
            get {
                return this.greenCountField;
            }
            set {
                this.greenCountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsHighlighted {
            get {
                return this.isHighlightedField;
            }
            set {
                this.isHighlightedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsGray {
            get {
                return this.isGrayField;
            }
            set {
                this.isGrayField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PondWeekGraphControl : PondDayGraphControl {
        
        public PondWeekGraphControl() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PondInfoControl : Control {
        
        private System.Collections.Generic.List<PondRow> pondRowField;
        
        private Event eventField;
        
        private string rightItemTitleField;
        
        private string leftItemTitleField;
        
        private string itemTitleField;
        
        private string rowTitleField;
        
        public PondInfoControl() {
            this.pondRowField = new System.Collections.Generic.List<PondRow>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PondRow", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<PondRow> PondRow {
            get {
                return this.pondRowField;
            }
            set {
                this.pondRowField = value;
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
        public string RightItemTitle {
            get {
                return this.rightItemTitleField;
            }
            set {
                this.rightItemTitleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LeftItemTitle {
            get {
                return this.leftItemTitleField;
            }
            set {
                this.leftItemTitleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ItemTitle {
            get {
                return this.itemTitleField;
            }
            set {
                this.itemTitleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RowTitle {
            get {
                return this.rowTitleField;
            }
            set {
                this.rowTitleField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PondLegendControl : Control {
        
        private System.Collections.Generic.List<PondLegendItem> pondLegendItemField;
        
        private Event eventField;
        
        public PondLegendControl() {
            this.pondLegendItemField = new System.Collections.Generic.List<PondLegendItem>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PondLegendItem", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<PondLegendItem> PondLegendItem {
            get {
                return this.pondLegendItemField;
            }
            set {
                this.pondLegendItemField = value;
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
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PondLegendItem : Bindable {
        
        private Event eventField;
        
        private string titleField;
        
        private string typeField;
        
        private int levelField;
        
        public PondLegendItem() {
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
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Level {
            get {
                return this.levelField;
            }
            set {
                this.levelField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PondPanelControl : Control {
        
        private Event eventField;
        
        private Slide slideField;
        
        private bool slideFieldSpecified;
        
        private bool collapsedField;
        
        private bool allowCollapseField;
        
        private bool disableClickField;
        
        private bool collapseFullyField;
        
        private string skinField;
        
        public PondPanelControl() {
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
        public Slide Slide {
            get {
                return this.slideField;
            }
            set {
                this.slideField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SlideSpecified {
            get {
                return this.slideFieldSpecified;
            }
            set {
                this.slideFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Collapsed {
            get {
                return this.collapsedField;
            }
            set {
                this.collapsedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool AllowCollapse {
            get {
                return this.allowCollapseField;
            }
            set {
                this.allowCollapseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool DisableClick {
            get {
                return this.disableClickField;
            }
            set {
                this.disableClickField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool CollapseFully {
            get {
                return this.collapseFullyField;
            }
            set {
                this.collapseFullyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Skin {
            get {
                return this.skinField;
            }
            set {
                this.skinField = value;
            }
        }
    }
}
namespace evvoLin.Platform.Entity {
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PoolControl : Control {
        
        private System.Collections.Generic.List<PoolValue> poolValueField;
        
        private System.Collections.Generic.List<PoolClock> poolClockField;
        
        private PoolAxis axisField;
        
        private PoolAxis axisExtendedField;
        
        private string titleField;
        
        private string subtitleField;
        
        private PoolType typeField;
        
        private bool typeFieldSpecified;
        
        public PoolControl() {
            this.axisExtendedField = new PoolAxis();
            this.axisField = new PoolAxis();
            this.poolClockField = new System.Collections.Generic.List<PoolClock>();
            this.poolValueField = new System.Collections.Generic.List<PoolValue>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PoolValue", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<PoolValue> PoolValue {
            get {
                return this.poolValueField;
            }
            set {
                this.poolValueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PoolClock", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<PoolClock> PoolClock {
            get {
                return this.poolClockField;
            }
            set {
                this.poolClockField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PoolAxis Axis {
            get {
                return this.axisField;
            }
            set {
                this.axisField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PoolAxis AxisExtended {
            get {
                return this.axisExtendedField;
            }
            set {
                this.axisExtendedField = value;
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
        public string Subtitle {
            get {
                return this.subtitleField;
            }
            set {
                this.subtitleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public PoolType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified {
            get {
                return this.typeFieldSpecified;
            }
            set {
                this.typeFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PoolValue : Bindable {
        
        private int countField;
        
        private float valueField;
        
        public PoolValue() {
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
        public float Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PoolClock : Bindable {
        
        private ColorARGB colorField;
        
        private float maxValueField;
        
        private float minValueField;
        
        private float toValueField;
        
        private float fromValueField;
        
        private string titleFormatField;
        
        public PoolClock() {
            this.colorField = new ColorARGB();
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float MaxValue {
            get {
                return this.maxValueField;
            }
            set {
                this.maxValueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float MinValue {
            get {
                return this.minValueField;
            }
            set {
                this.minValueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float ToValue {
            get {
                return this.toValueField;
            }
            set {
                this.toValueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float FromValue {
            get {
                return this.fromValueField;
            }
            set {
                this.fromValueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TitleFormat {
            get {
                return this.titleFormatField;
            }
            set {
                this.titleFormatField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PoolAxis : Bindable {
        
        private string formatField;
        
        private int fromField;
        
        private int toField;
        
        private int intervalField;
        
        public PoolAxis() {
            this.formatField = "{0:D0}";
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Format {
            get {
                return this.formatField;
            }
            set {
                this.formatField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int From {
            get {
                return this.fromField;
            }
            set {
                this.fromField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int To {
            get {
                return this.toField;
            }
            set {
                this.toField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Interval {
            get {
                return this.intervalField;
            }
            set {
                this.intervalField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PoolHandleControl : Control {
        
        private Transform miniTransformField;
        
        private Event eventField;
        
        private System.Collections.Generic.List<PoolNick> poolNickField;
        
        private System.Collections.Generic.List<PoolClock> poolClockField;
        
        private System.Collections.Generic.List<Event> poolHandleZoomOutField;
        
        private System.Collections.Generic.List<Event> poolHandleZoomInField;
        
        private System.Collections.Generic.List<Event> poolHandleChangingField;
        
        private System.Collections.Generic.List<Event> poolHandleChangedField;
        
        private float stepField;
        
        private float maxValueField;
        
        private float minValueField;
        
        private string unitField;
        
        private string paramKeyField;
        
        public PoolHandleControl() {
            this.poolHandleChangedField = new System.Collections.Generic.List<Event>();
            this.poolHandleChangingField = new System.Collections.Generic.List<Event>();
            this.poolHandleZoomInField = new System.Collections.Generic.List<Event>();
            this.poolHandleZoomOutField = new System.Collections.Generic.List<Event>();
            this.poolClockField = new System.Collections.Generic.List<PoolClock>();
            this.poolNickField = new System.Collections.Generic.List<PoolNick>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Transform MiniTransform {
            get {
                return this.miniTransformField;
            }
            set {
                this.miniTransformField = value;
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
        
        [System.Xml.Serialization.XmlElementAttribute("PoolNick", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<PoolNick> PoolNick {
            get {
                return this.poolNickField;
            }
            set {
                this.poolNickField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PoolClock", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<PoolClock> PoolClock {
            get {
                return this.poolClockField;
            }
            set {
                this.poolClockField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<Event> PoolHandleZoomOut {
            get {
                return this.poolHandleZoomOutField;
            }
            set {
                this.poolHandleZoomOutField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<Event> PoolHandleZoomIn {
            get {
                return this.poolHandleZoomInField;
            }
            set {
                this.poolHandleZoomInField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<Event> PoolHandleChanging {
            get {
                return this.poolHandleChangingField;
            }
            set {
                this.poolHandleChangingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<Event> PoolHandleChanged {
            get {
                return this.poolHandleChangedField;
            }
            set {
                this.poolHandleChangedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Step {
            get {
                return this.stepField;
            }
            set {
                this.stepField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float MaxValue {
            get {
                return this.maxValueField;
            }
            set {
                this.maxValueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float MinValue {
            get {
                return this.minValueField;
            }
            set {
                this.minValueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Unit {
            get {
                return this.unitField;
            }
            set {
                this.unitField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ParamKey {
            get {
                return this.paramKeyField;
            }
            set {
                this.paramKeyField = value;
            }
        }
    }
}
