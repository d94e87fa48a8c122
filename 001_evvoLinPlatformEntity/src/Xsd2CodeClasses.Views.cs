namespace evvoLin.Platform.Entity {
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LegendGroup : Bindable {
        private string titleField;
        private ColorARGB colorField;
        private System.Collections.Generic.List<LegendItem> itemsField;
        public LegendGroup() {
            this.colorField = new ColorARGB();
            this.itemsField = new System.Collections.Generic.List<LegendItem>();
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
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("LegendItem", typeof(LegendItem), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlElementAttribute("LegendHeader", typeof(LegendHeader), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<LegendItem> Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LegendHeader))]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LegendItem : Bindable {
        private string titleField;
        private string valueField;
        private bool isSingleLineCaptionField;
        private bool omitSeparatorField;
        private System.Collections.Generic.List<ColorARGB> colorsField;
        private ColorARGB titleColorField;
        private ColorARGB valueColorField;
        private LegendItemCountClick countClickField;
        private LegendItemValueClick valueClickField;
        public LegendItem() {
            this.colorsField = new System.Collections.Generic.List<ColorARGB>();
            this.titleColorField = new ColorARGB();
            this.valueColorField = new ColorARGB();
            this.countClickField = new LegendItemCountClick();
            this.valueClickField = new LegendItemValueClick();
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
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsSingleLineCaption {
            get {
                return this.isSingleLineCaptionField;
            }
            set {
                this.isSingleLineCaptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool OmitSeparator {
            get {
                return this.omitSeparatorField;
            }
            set {
                this.omitSeparatorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Colors", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<ColorARGB> Colors {
            get {
                return this.colorsField;
            }
            set {
                this.colorsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB TitleColor {
            get {
                return this.titleColorField;
            }
            set {
                this.titleColorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB ValueColor {
            get {
                return this.valueColorField;
            }
            set {
                this.valueColorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LegendItemCountClick CountClick {
            get {
                return this.countClickField;
            }
            set {
                this.countClickField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LegendItemValueClick ValueClick {
            get {
                return this.valueClickField;
            }
            set {
                this.valueClickField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LegendItemCountClick : Bindable {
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LegendItemValueClick : Bindable {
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LegendHeader : LegendItem {
        private string countField;
        private string iconField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Count {
            get {
                return this.countField;
            }
            set {
                this.countField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Icon {
            get {
                return this.iconField;
            }
            set {
                this.iconField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class InquisitionLpu : Bindable {
        private string iDField;
        private string nameField;
        private Color colorField;
        private Event eventField;
        private System.Collections.Generic.List<InquisitionRegion> inquisitionRegionField;
        private System.Collections.Generic.List<InquisitionLink> inquisitionLinkField;
        private System.Collections.Generic.List<InquisitionRegionDoctor> inquisitionRegionDoctorField;
        private System.Collections.Generic.List<InquisitionLpuDoctor> inquisitionLpuDoctorField;
        private System.Collections.Generic.List<InquisitionClusterDoctor> inquisitionClusterDoctorField;
        public InquisitionLpu() {
            this.inquisitionRegionField = new System.Collections.Generic.List<InquisitionRegion>();
            this.inquisitionLinkField = new System.Collections.Generic.List<InquisitionLink>();
            this.inquisitionRegionDoctorField = new System.Collections.Generic.List<InquisitionRegionDoctor>();
            this.inquisitionLpuDoctorField = new System.Collections.Generic.List<InquisitionLpuDoctor>();
            this.inquisitionClusterDoctorField = new System.Collections.Generic.List<InquisitionClusterDoctor>();
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ID {
            get {
                return this.iDField;
            }
            set {
                this.iDField = value;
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
        public Color Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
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
        
        [System.Xml.Serialization.XmlElementAttribute("InquisitionRegion", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<InquisitionRegion> InquisitionRegion {
            get {
                return this.inquisitionRegionField;
            }
            set {
                this.inquisitionRegionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("InquisitionLink", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<InquisitionLink> InquisitionLink {
            get {
                return this.inquisitionLinkField;
            }
            set {
                this.inquisitionLinkField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("InquisitionRegionDoctor", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<InquisitionRegionDoctor> InquisitionRegionDoctor {
            get {
                return this.inquisitionRegionDoctorField;
            }
            set {
                this.inquisitionRegionDoctorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("InquisitionLpuDoctor", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<InquisitionLpuDoctor> InquisitionLpuDoctor {
            get {
                return this.inquisitionLpuDoctorField;
            }
            set {
                this.inquisitionLpuDoctorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("InquisitionClusterDoctor", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<InquisitionClusterDoctor> InquisitionClusterDoctor {
            get {
                return this.inquisitionClusterDoctorField;
            }
            set {
                this.inquisitionClusterDoctorField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class InquisitionRegion : Bindable {
        private string iDField;
        private string nameField;
        private Color colorField;
        private int countField;
        private System.Collections.Generic.List<Event> selectClickField;
        private System.Collections.Generic.List<Event> unselectClickField;
        public InquisitionRegion() {
            this.selectClickField = new System.Collections.Generic.List<Event>();
            this.unselectClickField = new System.Collections.Generic.List<Event>();
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ID {
            get {
                return this.iDField;
            }
            set {
                this.iDField = value;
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
        public Color Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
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
        
        [System.Xml.Serialization.XmlElementAttribute("SelectClick", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Event> SelectClick {
            get {
                return this.selectClickField;
            }
            set {
                this.selectClickField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("UnselectClick", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Event> UnselectClick {
            get {
                return this.unselectClickField;
            }
            set {
                this.unselectClickField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class InquisitionLink : Bindable {
        private string docIDField;
        private string regionIDField;
        private Color colorField;
        private int figureField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DocID {
            get {
                return this.docIDField;
            }
            set {
                this.docIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RegionID {
            get {
                return this.regionIDField;
            }
            set {
                this.regionIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public Color Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Figure {
            get {
                return this.figureField;
            }
            set {
                this.figureField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class InquisitionRegionDoctor : Bindable {
        private string iDField;
        private Color colorField;
        private System.Collections.Generic.List<Event> selectClickField;
        private System.Collections.Generic.List<Event> unselectClickField;
        public InquisitionRegionDoctor() {
            this.selectClickField = new System.Collections.Generic.List<Event>();
            this.unselectClickField = new System.Collections.Generic.List<Event>();
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ID {
            get {
                return this.iDField;
            }
            set {
                this.iDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public Color Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SelectClick", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Event> SelectClick {
            get {
                return this.selectClickField;
            }
            set {
                this.selectClickField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("UnselectClick", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Event> UnselectClick {
            get {
                return this.unselectClickField;
            }
            set {
                this.unselectClickField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class InquisitionLpuDoctor : Bindable {
        private string iDField;
        private Color colorField;
        private bool odrField;
        private System.Collections.Generic.List<Event> selectClickField;
        private System.Collections.Generic.List<Event> unselectClickField;
        public InquisitionLpuDoctor() {
            this.selectClickField = new System.Collections.Generic.List<Event>();
            this.unselectClickField = new System.Collections.Generic.List<Event>();
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ID {
            get {
                return this.iDField;
            }
            set {
                this.iDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public Color Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Odr {
            get {
                return this.odrField;
            }
            set {
                this.odrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SelectClick", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Event> SelectClick {
            get {
                return this.selectClickField;
            }
            set {
                this.selectClickField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("UnselectClick", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Event> UnselectClick {
            get {
                return this.unselectClickField;
            }
            set {
                this.unselectClickField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class InquisitionClusterDoctor : Bindable {
        private string lpuIDField;
        private Color colorField;
        private System.Collections.Generic.List<Event> selectClickField;
        private System.Collections.Generic.List<Event> unselectClickField;
        public InquisitionClusterDoctor() {
            this.selectClickField = new System.Collections.Generic.List<Event>();
            this.unselectClickField = new System.Collections.Generic.List<Event>();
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
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public Color Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SelectClick", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Event> SelectClick {
            get {
                return this.selectClickField;
            }
            set {
                this.selectClickField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("UnselectClick", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Event> UnselectClick {
            get {
                return this.unselectClickField;
            }
            set {
                this.unselectClickField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum DemoColor {
        
        Unknown,
        
        Green,
        
        DarkGreen,
        
        Red,
        
        Yellow,
        
        Gray,
        
        Orange,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class InquisitionInfoData : Bindable {
        private string iDField;
        private string titleField;
        private System.Collections.Generic.List<InquisitionInfoRow> inquisitionInfoRowField;
        public InquisitionInfoData() {
            this.inquisitionInfoRowField = new System.Collections.Generic.List<InquisitionInfoRow>();
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ID {
            get {
                return this.iDField;
            }
            set {
                this.iDField = value;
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
        
        [System.Xml.Serialization.XmlElementAttribute("InquisitionInfoRow", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<InquisitionInfoRow> InquisitionInfoRow {
            get {
                return this.inquisitionInfoRowField;
            }
            set {
                this.inquisitionInfoRowField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class InquisitionInfoRow : Bindable {
        private string nameField;
        private float totalField;
        private System.Collections.Generic.List<InquisitionInfoCell> inquisitionInfoCellField;
        public InquisitionInfoRow() {
            this.inquisitionInfoCellField = new System.Collections.Generic.List<InquisitionInfoCell>();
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
        public float Total {
            get {
                return this.totalField;
            }
            set {
                this.totalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("InquisitionInfoCell", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<InquisitionInfoCell> InquisitionInfoCell {
            get {
                return this.inquisitionInfoCellField;
            }
            set {
                this.inquisitionInfoCellField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class InquisitionInfoCell : Bindable {
        private Color colorField;
        private float valueField;
        private Event eventField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public Color Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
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
    public class GroupSetting : BaseSetting {
        private System.Collections.Generic.List<BaseSetting> itemsField;
        public GroupSetting() {
            this.itemsField = new System.Collections.Generic.List<BaseSetting>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("GroupSetting", typeof(GroupSetting), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlElementAttribute("ButtonSetting", typeof(ButtonSetting), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlElementAttribute("CodeSetting", typeof(CodeSetting), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlElementAttribute("BoolSetting", typeof(BoolSetting), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlElementAttribute("SliderSetting", typeof(SliderSetting), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlElementAttribute("PinCodeSetting", typeof(PinCodeSetting), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlElementAttribute("UpdaterSetting", typeof(UpdaterSetting), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<BaseSetting> Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BoolSetting))]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CodeSetting : BaseSetting {
        private string codeField;
        private CodeSettingType typeField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CodeSettingType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class BoolSetting : CodeSetting {
        private string defaultField;
        private string yesField;
        private string noField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Default {
            get {
                return this.defaultField;
            }
            set {
                this.defaultField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Yes {
            get {
                return this.yesField;
            }
            set {
                this.yesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string No {
            get {
                return this.noField;
            }
            set {
                this.noField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SliderSetting : BaseSetting {
        private string codeField;
        private float minValueField;
        private float maxValueField;
        private float changeStepField;
        private string minValueCaptionFormatField;
        private string maxValueCaptionFormatField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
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
        public float MaxValue {
            get {
                return this.maxValueField;
            }
            set {
                this.maxValueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float ChangeStep {
            get {
                return this.changeStepField;
            }
            set {
                this.changeStepField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string MinValueCaptionFormat {
            get {
                return this.minValueCaptionFormatField;
            }
            set {
                this.minValueCaptionFormatField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string MaxValueCaptionFormat {
            get {
                return this.maxValueCaptionFormatField;
            }
            set {
                this.maxValueCaptionFormatField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PinCodeSetting : BaseSetting {
        private Event eventField;
        private string pinCodeKeyField;
        private string deviceIDKeyField;
        private int maxLengthField;
        private string symbolsLeftMessageField;
        private string tooShortMessageField;
        private string emptyMessageField;
        private string existsMessageField;
        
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
        public string PinCodeKey {
            get {
                return this.pinCodeKeyField;
            }
            set {
                this.pinCodeKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DeviceIDKey {
            get {
                return this.deviceIDKeyField;
            }
            set {
                this.deviceIDKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int MaxLength {
            get {
                return this.maxLengthField;
            }
            set {
                this.maxLengthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SymbolsLeftMessage {
            get {
                return this.symbolsLeftMessageField;
            }
            set {
                this.symbolsLeftMessageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TooShortMessage {
            get {
                return this.tooShortMessageField;
            }
            set {
                this.tooShortMessageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string EmptyMessage {
            get {
                return this.emptyMessageField;
            }
            set {
                this.emptyMessageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ExistsMessage {
            get {
                return this.existsMessageField;
            }
            set {
                this.existsMessageField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UpdaterSetting : BaseSetting {
        private System.Collections.Generic.List<UpdaterStatusText> updaterStatusTextField;
        private bool autoCheckForUpdateField;
        private string checkCaptionField;
        private string downloadCaptionField;
        private string installCaptionField;
        private string cancelCaptionField;
        private string currentVersionTextField;
        private string updateAvailableTextField;
        private string installAvailableTextField;
        private string updateNotAvailableTextField;
        private string messageBoxTitleField;
        private string messageBoxTextField;
        public UpdaterSetting() {
            this.updaterStatusTextField = new System.Collections.Generic.List<UpdaterStatusText>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("UpdaterStatusText", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<UpdaterStatusText> UpdaterStatusText {
            get {
                return this.updaterStatusTextField;
            }
            set {
                this.updaterStatusTextField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool AutoCheckForUpdate {
            get {
                return this.autoCheckForUpdateField;
            }
            set {
                this.autoCheckForUpdateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CheckCaption {
            get {
                return this.checkCaptionField;
            }
            set {
                this.checkCaptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DownloadCaption {
            get {
                return this.downloadCaptionField;
            }
            set {
                this.downloadCaptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string InstallCaption {
            get {
                return this.installCaptionField;
            }
            set {
                this.installCaptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CancelCaption {
            get {
                return this.cancelCaptionField;
            }
            set {
                this.cancelCaptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CurrentVersionText {
            get {
                return this.currentVersionTextField;
            }
            set {
                this.currentVersionTextField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string UpdateAvailableText {
            get {
                return this.updateAvailableTextField;
            }
            set {
                this.updateAvailableTextField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string InstallAvailableText {
            get {
                return this.installAvailableTextField;
            }
            set {
                this.installAvailableTextField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string UpdateNotAvailableText {
            get {
                return this.updateNotAvailableTextField;
            }
            set {
                this.updateNotAvailableTextField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string MessageBoxTitle {
            get {
                return this.messageBoxTitleField;
            }
            set {
                this.messageBoxTitleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string MessageBoxText {
            get {
                return this.messageBoxTextField;
            }
            set {
                this.messageBoxTextField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UpdaterStatusText : Bindable {
        private string codeField;
        private string textField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LaunchpadSide : Bindable {
        private Event eventField;
        private string iDField;
        private string titleField;
        private string meshNameField;
        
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
        public string ID {
            get {
                return this.iDField;
            }
            set {
                this.iDField = value;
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
        public string MeshName {
            get {
                return this.meshNameField;
            }
            set {
                this.meshNameField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LaunchpadCell : Bindable {
        private ColorARGB colorARGBField;
        private System.Collections.Generic.List<Event> cellHandleClickField;
        private System.Collections.Generic.List<Event> selectedCellHandleClickField;
        private string columnIDField;
        private string rowIDField;
        private float heightField;
        public LaunchpadCell() {
            this.colorARGBField = new ColorARGB();
            this.cellHandleClickField = new System.Collections.Generic.List<Event>();
            this.selectedCellHandleClickField = new System.Collections.Generic.List<Event>();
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
        
        [System.Xml.Serialization.XmlElementAttribute("CellHandleClick", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Event> CellHandleClick {
            get {
                return this.cellHandleClickField;
            }
            set {
                this.cellHandleClickField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SelectedCellHandleClick", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Event> SelectedCellHandleClick {
            get {
                return this.selectedCellHandleClickField;
            }
            set {
                this.selectedCellHandleClickField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ColumnID {
            get {
                return this.columnIDField;
            }
            set {
                this.columnIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RowID {
            get {
                return this.rowIDField;
            }
            set {
                this.rowIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LsdRingGroup : Bindable {
        private System.Collections.Generic.List<LsdHourSector> lsdHourSectorField;
        private System.Collections.Generic.List<LsdRing> lsdRingField;
        public LsdRingGroup() {
            this.lsdHourSectorField = new System.Collections.Generic.List<LsdHourSector>();
            this.lsdRingField = new System.Collections.Generic.List<LsdRing>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("LsdHourSector", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<LsdHourSector> LsdHourSector {
            get {
                return this.lsdHourSectorField;
            }
            set {
                this.lsdHourSectorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("LsdRing", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<LsdRing> LsdRing {
            get {
                return this.lsdRingField;
            }
            set {
                this.lsdRingField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LsdHourSector : Bindable {
        private Event eventField;
        private string sectorKeyField;
        private string titleLeftField;
        private string titleRightField;
        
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
        public string SectorKey {
            get {
                return this.sectorKeyField;
            }
            set {
                this.sectorKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TitleLeft {
            get {
                return this.titleLeftField;
            }
            set {
                this.titleLeftField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TitleRight {
            get {
                return this.titleRightField;
            }
            set {
                this.titleRightField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LsdRing : Bindable {
        private System.Collections.Generic.List<LsdTimeSectorItem> lsdTimeSectorItemField;
        private string ringKeyField;
        private LsdSectorSortType sortTypeField;
        public LsdRing() {
            this.lsdTimeSectorItemField = new System.Collections.Generic.List<LsdTimeSectorItem>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("LsdTimeSectorItem", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<LsdTimeSectorItem> LsdTimeSectorItem {
            get {
                return this.lsdTimeSectorItemField;
            }
            set {
                this.lsdTimeSectorItemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RingKey {
            get {
                return this.ringKeyField;
            }
            set {
                this.ringKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public LsdSectorSortType SortType {
            get {
                return this.sortTypeField;
            }
            set {
                this.sortTypeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LsdTimeSectorItem : Bindable {
        private ColorARGB colorARGBField;
        private float startField;
        private float endField;
        private LsdItemType typeField;
        private int sortOrderField;
        private bool stripedField;
        public LsdTimeSectorItem() {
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
        public float Start {
            get {
                return this.startField;
            }
            set {
                this.startField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float End {
            get {
                return this.endField;
            }
            set {
                this.endField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public LsdItemType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int SortOrder {
            get {
                return this.sortOrderField;
            }
            set {
                this.sortOrderField = value;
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
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LsdRow : Bindable {
        private Event eventField;
        private System.Collections.Generic.List<LsdRowItem> lsdRowItemField;
        private string titleField;
        public LsdRow() {
            this.lsdRowItemField = new System.Collections.Generic.List<LsdRowItem>();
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
        
        [System.Xml.Serialization.XmlElementAttribute("LsdRowItem", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<LsdRowItem> LsdRowItem {
            get {
                return this.lsdRowItemField;
            }
            set {
                this.lsdRowItemField = value;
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LsdRowItem : Bindable {
        private Event eventField;
        private System.Collections.Generic.List<Argument> argumentField;
        private System.Collections.Generic.List<LsdColumnItem> lsdColumnItemField;
        private bool isWeekEndField;
        public LsdRowItem() {
            this.argumentField = new System.Collections.Generic.List<Argument>();
            this.lsdColumnItemField = new System.Collections.Generic.List<LsdColumnItem>();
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
        
        [System.Xml.Serialization.XmlElementAttribute("Argument", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Argument> Argument {
            get {
                return this.argumentField;
            }
            set {
                this.argumentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("LsdColumnItem", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<LsdColumnItem> LsdColumnItem {
            get {
                return this.lsdColumnItemField;
            }
            set {
                this.lsdColumnItemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsWeekEnd {
            get {
                return this.isWeekEndField;
            }
            set {
                this.isWeekEndField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LsdColumnItem : Bindable {
        private System.Collections.Generic.List<ParallelPart> parallelPartField;
        private System.Collections.Generic.List<SeriesPart> seriesPartField;
        private string tagField;
        public LsdColumnItem() {
            this.parallelPartField = new System.Collections.Generic.List<ParallelPart>();
            this.seriesPartField = new System.Collections.Generic.List<SeriesPart>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ParallelPart", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<ParallelPart> ParallelPart {
            get {
                return this.parallelPartField;
            }
            set {
                this.parallelPartField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SeriesPart", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<SeriesPart> SeriesPart {
            get {
                return this.seriesPartField;
            }
            set {
                this.seriesPartField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Tag {
            get {
                return this.tagField;
            }
            set {
                this.tagField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ParallelPart : Bindable {
        private ColorARGB colorARGBField;
        private string titleField;
        private float startValueField;
        private float valueField;
        public ParallelPart() {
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
        public string Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float StartValue {
            get {
                return this.startValueField;
            }
            set {
                this.startValueField = value;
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
    public class SeriesPart : Bindable {
        private ColorARGB colorARGBField;
        private string titleField;
        private float valueField;
        public SeriesPart() {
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
    public class MapRoutePoint : Bindable {
        private double latitudeField;
        private double longitudeField;
        private double zoomLevelField;
        private double angleField;
        private double azimuthField;
        private float timeOffsetField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double Latitude {
            get {
                return this.latitudeField;
            }
            set {
                this.latitudeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double Longitude {
            get {
                return this.longitudeField;
            }
            set {
                this.longitudeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double ZoomLevel {
            get {
                return this.zoomLevelField;
            }
            set {
                this.zoomLevelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double Angle {
            get {
                return this.angleField;
            }
            set {
                this.angleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double Azimuth {
            get {
                return this.azimuthField;
            }
            set {
                this.azimuthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float TimeOffset {
            get {
                return this.timeOffsetField;
            }
            set {
                this.timeOffsetField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class MapNearPoint : Bindable {
        private string iDField;
        private bool hasNearDataField;
        private string nearZoneIndexField;
        private string nearLengthField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ID {
            get {
                return this.iDField;
            }
            set {
                this.iDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool HasNearData {
            get {
                return this.hasNearDataField;
            }
            set {
                this.hasNearDataField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string NearZoneIndex {
            get {
                return this.nearZoneIndexField;
            }
            set {
                this.nearZoneIndexField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string NearLength {
            get {
                return this.nearLengthField;
            }
            set {
                this.nearLengthField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class MessageButton : Bindable {
        private Event eventField;
        private MessageBoxButtonType typeField;
        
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
        public MessageBoxButtonType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class navigationItem : Bindable {
        private System.Collections.Generic.List<Event> mapMoveField;
        private System.Collections.Generic.List<Event> mapRequestField;
        private string textField;
        public navigationItem() {
            this.mapMoveField = new System.Collections.Generic.List<Event>();
            this.mapRequestField = new System.Collections.Generic.List<Event>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("MapMove", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Event> MapMove {
            get {
                return this.mapMoveField;
            }
            set {
                this.mapMoveField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("MapRequest", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Event> MapRequest {
            get {
                return this.mapRequestField;
            }
            set {
                this.mapRequestField = value;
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class OptionBracedItem : Bindable {
        private Event eventField;
        private string iDField;
        private string titleField;
        private bool selectedField;
        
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
        public string ID {
            get {
                return this.iDField;
            }
            set {
                this.iDField = value;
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
        public bool Selected {
            get {
                return this.selectedField;
            }
            set {
                this.selectedField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Page : Bindable {
        private Event eventField;
        private string iDField;
        private bool selectedField;
        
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
        public string ID {
            get {
                return this.iDField;
            }
            set {
                this.iDField = value;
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
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SelectOption : Bindable {
        private Event eventField;
        private string nameField;
        private bool selectedField;
        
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
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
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
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class OrganFact : Bindable {
        private Axis axisField;
        private ColorARGB colorARGBField;
        private string keyField;
        private string titleField;
        public OrganFact() {
            this.axisField = new Axis();
            this.colorARGBField = new ColorARGB();
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Axis Axis {
            get {
                return this.axisField;
            }
            set {
                this.axisField = value;
            }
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
        public string Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class OrganColumn : Bindable {
        private Event eventField;
        private System.Collections.Generic.List<OrganValue> organValueField;
        private string iDField;
        private string titleField;
        public OrganColumn() {
            this.organValueField = new System.Collections.Generic.List<OrganValue>();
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
        
        [System.Xml.Serialization.XmlElementAttribute("OrganValue", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<OrganValue> OrganValue {
            get {
                return this.organValueField;
            }
            set {
                this.organValueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ID {
            get {
                return this.iDField;
            }
            set {
                this.iDField = value;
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class OrganValue : Bindable {
        private string keyField;
        private float currentField;
        private float previousField;
        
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
        public float Current {
            get {
                return this.currentField;
            }
            set {
                this.currentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Previous {
            get {
                return this.previousField;
            }
            set {
                this.previousField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PatrickSpline : Bindable {
        private Event eventField;
        private ColorARGB colorARGBField;
        private System.Collections.Generic.List<PatrickValue> patrickValueField;
        private System.Collections.Generic.List<PatrickSpline> patrickSpline1Field;
        private string keyField;
        private float weightField;
        public PatrickSpline() {
            this.colorARGBField = new ColorARGB();
            this.patrickValueField = new System.Collections.Generic.List<PatrickValue>();
            this.patrickSpline1Field = new System.Collections.Generic.List<PatrickSpline>();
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
        public ColorARGB ColorARGB {
            get {
                return this.colorARGBField;
            }
            set {
                this.colorARGBField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PatrickValue", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<PatrickValue> PatrickValue {
            get {
                return this.patrickValueField;
            }
            set {
                this.patrickValueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PatrickSpline", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<PatrickSpline> PatrickSpline1 {
            get {
                return this.patrickSpline1Field;
            }
            set {
                this.patrickSpline1Field = value;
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
        public float Weight {
            get {
                return this.weightField;
            }
            set {
                this.weightField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PatrickValue : Bindable {
        private string titleField;
        private float valueField;
        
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
    public class PatrickAxis : Bindable {
        private string titleField;
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CoolBarItem : Bindable {
        private ColorARGB barColorField;
        private ColorARGB textColorField;
        private ColorARGB figureColorField;
        private string keyField;
        private string textField;
        private string valueFormatField;
        public CoolBarItem() {
            this.barColorField = new ColorARGB();
            this.textColorField = new ColorARGB();
            this.figureColorField = new ColorARGB();
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB BarColor {
            get {
                return this.barColorField;
            }
            set {
                this.barColorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB TextColor {
            get {
                return this.textColorField;
            }
            set {
                this.textColorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB FigureColor {
            get {
                return this.figureColorField;
            }
            set {
                this.figureColorField = value;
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
        public string ValueFormat {
            get {
                return this.valueFormatField;
            }
            set {
                this.valueFormatField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class OutputColumn : Bindable {
        private Event eventField;
        private System.Collections.Generic.List<OutputColumnItem> outputColumnItemField;
        private string keyField;
        private string captionField;
        public OutputColumn() {
            this.outputColumnItemField = new System.Collections.Generic.List<OutputColumnItem>();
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
        
        [System.Xml.Serialization.XmlElementAttribute("OutputColumnItem", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<OutputColumnItem> OutputColumnItem {
            get {
                return this.outputColumnItemField;
            }
            set {
                this.outputColumnItemField = value;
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
        public string Caption {
            get {
                return this.captionField;
            }
            set {
                this.captionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class OutputColumnItem : Bindable {
        private System.Collections.Generic.List<Value> valueField;
        private string legendKeyField;
        public OutputColumnItem() {
            this.valueField = new System.Collections.Generic.List<Value>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Value", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Value> Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LegendKey {
            get {
                return this.legendKeyField;
            }
            set {
                this.legendKeyField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class InfoGroup : Bindable {
        private System.Collections.Generic.List<InfoValue> infoValueField;
        private InfoGroupType typeField;
        private string nameField;
        private int countField;
        public InfoGroup() {
            this.infoValueField = new System.Collections.Generic.List<InfoValue>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("InfoValue", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<InfoValue> InfoValue {
            get {
                return this.infoValueField;
            }
            set {
                this.infoValueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public InfoGroupType Type {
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
        public int Count {
            get {
                return this.countField;
            }
            set {
                this.countField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class InfoValue : Bindable {
        private string valueField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Value {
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
    public class InfoPersonTableControlCollapseEvent : Bindable {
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class InfoPersonTableControlExpandEvent : Bindable {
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UIElementControlLayoutElement : Bindable {
        private bool enabledField;
        private float flexibleWidthField;
        private float flexibleHeightField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Enabled {
            get {
                return this.enabledField;
            }
            set {
                this.enabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float FlexibleWidth {
            get {
                return this.flexibleWidthField;
            }
            set {
                this.flexibleWidthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float FlexibleHeight {
            get {
                return this.flexibleHeightField;
            }
            set {
                this.flexibleHeightField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UIRectControlContentSizeFilter : Bindable {
        private bool enabledField;
        private UIFitMode horizontalFitField;
        private UIFitMode verticalFitField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Enabled {
            get {
                return this.enabledField;
            }
            set {
                this.enabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public UIFitMode HorizontalFit {
            get {
                return this.horizontalFitField;
            }
            set {
                this.horizontalFitField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public UIFitMode VerticalFit {
            get {
                return this.verticalFitField;
            }
            set {
                this.verticalFitField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UIRectControlMask : Bindable {
        private bool enabledField;
        private bool showMaskGraphicField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Enabled {
            get {
                return this.enabledField;
            }
            set {
                this.enabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ShowMaskGraphic {
            get {
                return this.showMaskGraphicField;
            }
            set {
                this.showMaskGraphicField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UIRectControlScrollable : Bindable {
        private bool enabledField;
        private UIScrollMovementType scrollTypeField;
        private bool horizontalField;
        private bool verticalField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Enabled {
            get {
                return this.enabledField;
            }
            set {
                this.enabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public UIScrollMovementType ScrollType {
            get {
                return this.scrollTypeField;
            }
            set {
                this.scrollTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Horizontal {
            get {
                return this.horizontalField;
            }
            set {
                this.horizontalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Vertical {
            get {
                return this.verticalField;
            }
            set {
                this.verticalField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum UILayoutOrientation {
        
        NONE,
        
        HORIZONTAL,
        
        VERTICAL,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum UIFitMode {
        
        Unconstrained,
        
        MinSize,
        
        PreferredSize,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum UIScrollMovementType {
        
        Unrestricted,
        
        Elastic,
        
        Clamped,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum UIHorizontalWrapMode {
        
        Wrap,
        
        Overflow,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum UIImageType {
        
        Simple,
        
        Sliced,
        
        Tiled,
        
        Filled,
    }
}
