namespace evvoLin.Platform.Entity
{
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("PoolNick", Namespace="", IsNullable=true)]
    public class PoolNick : Bindable
    {
        
        private float valueField;
        
        private string titleField;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Value")]
        public float Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Title")]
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
    [System.Xml.Serialization.XmlRootAttribute("PrismControl", Namespace="", IsNullable=true)]
    public class PrismControl : Control
    {
        
        private System.Collections.Generic.List<PrismControlStateDescription> stateDescriptionField;
        
        private PrismControlStateDescription defaultDescriptionField;
        
        private System.Collections.Generic.List<RangeColorItem> rangeColorItemsField;
        
        private PrismType prismTypeField;
        
        private bool prismTypeFieldSpecified;
        
        private float valueField;
        
        private bool valueFieldSpecified;
        
        public PrismControl()
        {
            this.rangeColorItemsField = new System.Collections.Generic.List<RangeColorItem>();
            this.defaultDescriptionField = new PrismControlStateDescription();
            this.stateDescriptionField = new System.Collections.Generic.List<PrismControlStateDescription>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("StateDescription", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<PrismControlStateDescription> StateDescription
        {
            get
            {
                return this.stateDescriptionField;
            }
            set
            {
                this.stateDescriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PrismControlStateDescription DefaultDescription
        {
            get
            {
                return this.defaultDescriptionField;
            }
            set
            {
                this.defaultDescriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("RangeColorItems", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<RangeColorItem> RangeColorItems
        {
            get
            {
                return this.rangeColorItemsField;
            }
            set
            {
                this.rangeColorItemsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="PrismType")]
        public PrismType PrismType
        {
            get
            {
                return this.prismTypeField;
            }
            set
            {
                this.prismTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PrismTypeSpecified
        {
            get
            {
                return this.prismTypeFieldSpecified;
            }
            set
            {
                this.prismTypeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Value")]
        public float Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValueSpecified
        {
            get
            {
                return this.valueFieldSpecified;
            }
            set
            {
                this.valueFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("PrismControlStateDescription", Namespace="", IsNullable=true)]
    public class PrismControlStateDescription : Bindable
    {
        
        private System.Collections.Generic.List<ColorARGB> mainColorField;
        
        private System.Collections.Generic.List<ColorARGB> secondaryColorField;
        
        private System.Collections.Generic.List<ColorARGB> textColorField;
        
        private System.Collections.Generic.List<ColorARGB> glowColorField;
        
        private System.Collections.Generic.List<ColorARGB> highlightColorField;
        
        private bool glowEnabledField;
        
        private bool glowEnabledFieldSpecified;
        
        private bool highlightEnabledField;
        
        private bool highlightEnabledFieldSpecified;
        
        private MapPointState stateField;
        
        private bool stateFieldSpecified;
        
        private string stateSecondaryField;
        
        private string textField;
        
        private bool useRangeColorsField;
        
        private bool useRangeColorsFieldSpecified;
        
        public PrismControlStateDescription()
        {
            this.highlightColorField = new System.Collections.Generic.List<ColorARGB>();
            this.glowColorField = new System.Collections.Generic.List<ColorARGB>();
            this.textColorField = new System.Collections.Generic.List<ColorARGB>();
            this.secondaryColorField = new System.Collections.Generic.List<ColorARGB>();
            this.mainColorField = new System.Collections.Generic.List<ColorARGB>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("MainColor", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<ColorARGB> MainColor
        {
            get
            {
                return this.mainColorField;
            }
            set
            {
                this.mainColorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SecondaryColor", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<ColorARGB> SecondaryColor
        {
            get
            {
                return this.secondaryColorField;
            }
            set
            {
                this.secondaryColorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TextColor", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<ColorARGB> TextColor
        {
            get
            {
                return this.textColorField;
            }
            set
            {
                this.textColorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("GlowColor", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<ColorARGB> GlowColor
        {
            get
            {
                return this.glowColorField;
            }
            set
            {
                this.glowColorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("HighlightColor", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<ColorARGB> HighlightColor
        {
            get
            {
                return this.highlightColorField;
            }
            set
            {
                this.highlightColorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="GlowEnabled")]
        public bool GlowEnabled
        {
            get
            {
                return this.glowEnabledField;
            }
            set
            {
                this.glowEnabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GlowEnabledSpecified
        {
            get
            {
                return this.glowEnabledFieldSpecified;
            }
            set
            {
                this.glowEnabledFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="HighlightEnabled")]
        public bool HighlightEnabled
        {
            get
            {
                return this.highlightEnabledField;
            }
            set
            {
                this.highlightEnabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HighlightEnabledSpecified
        {
            get
            {
                return this.highlightEnabledFieldSpecified;
            }
            set
            {
                this.highlightEnabledFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="State")]
        public MapPointState State
        {
            get
            {
                return this.stateField;
            }
            set
            {
                this.stateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StateSpecified
        {
            get
            {
                return this.stateFieldSpecified;
            }
            set
            {
                this.stateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="StateSecondary")]
        public string StateSecondary
        {
            get
            {
                return this.stateSecondaryField;
            }
            set
            {
                this.stateSecondaryField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Text")]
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
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="UseRangeColors")]
        public bool UseRangeColors
        {
            get
            {
                return this.useRangeColorsField;
            }
            set
            {
                this.useRangeColorsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UseRangeColorsSpecified
        {
            get
            {
                return this.useRangeColorsFieldSpecified;
            }
            set
            {
                this.useRangeColorsFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("RangeColorItem", Namespace="", IsNullable=true)]
    public class RangeColorItem : Bindable
    {
        
        private ColorARGB colorARGBField;
        
        private ColorARGB textColorARGBField;
        
        private float toField;
        
        private float fromField;
        
        private string idField;
        
        public RangeColorItem()
        {
            this.textColorARGBField = new ColorARGB();
            this.colorARGBField = new ColorARGB();
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB ColorARGB
        {
            get
            {
                return this.colorARGBField;
            }
            set
            {
                this.colorARGBField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB TextColorARGB
        {
            get
            {
                return this.textColorARGBField;
            }
            set
            {
                this.textColorARGBField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="To")]
        public float To
        {
            get
            {
                return this.toField;
            }
            set
            {
                this.toField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="From")]
        public float From
        {
            get
            {
                return this.fromField;
            }
            set
            {
                this.fromField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="ID")]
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
    [System.Xml.Serialization.XmlRootAttribute("RastagunBaseControl", Namespace="", IsNullable=true)]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RastaponControl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RastagunControl))]
    public class RastagunBaseControl : Control
    {
        
        private System.Collections.Generic.List<Event> checksChangedField;
        
        private System.Collections.Generic.List<Event> columnsChangedField;
        
        private System.Collections.Generic.List<RastagunColumn> rastagunColumnField;
        
        private System.Collections.Generic.List<RastagunFact> rastagunFactField;
        
        private string selectedFactsKeyField;
        
        private string checksChangedKeyField;
        
        private string columnsChangedKeyField;
        
        private int maxSelectedCountField;
        
        private int skipField;
        
        private int columnCountField;
        
        private float checkSpacingField;
        
        private bool collapsedField;
        
        private string collapseKeyField;
        
        private string sortSubFactIDField;

        private string subFactIDKeyField;

        private string factIDKeyField;

        private string columnIDKeyField;

        public RastagunBaseControl()
        {
            this.rastagunFactField = new System.Collections.Generic.List<RastagunFact>();
            this.rastagunColumnField = new System.Collections.Generic.List<RastagunColumn>();
            this.columnsChangedField = new System.Collections.Generic.List<Event>();
            this.checksChangedField = new System.Collections.Generic.List<Event>();
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Event> ChecksChanged
        {
            get
            {
                return this.checksChangedField;
            }
            set
            {
                this.checksChangedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Event> ColumnsChanged
        {
            get
            {
                return this.columnsChangedField;
            }
            set
            {
                this.columnsChangedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("RastagunColumn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<RastagunColumn> RastagunColumn
        {
            get
            {
                return this.rastagunColumnField;
            }
            set
            {
                this.rastagunColumnField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("RastagunFact", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<RastagunFact> RastagunFact
        {
            get
            {
                return this.rastagunFactField;
            }
            set
            {
                this.rastagunFactField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="SelectedFactsKey")]
        public string SelectedFactsKey
        {
            get
            {
                return this.selectedFactsKeyField;
            }
            set
            {
                this.selectedFactsKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="ChecksChangedKey")]
        public string ChecksChangedKey
        {
            get
            {
                return this.checksChangedKeyField;
            }
            set
            {
                this.checksChangedKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="ColumnsChangedKey")]
        public string ColumnsChangedKey
        {
            get
            {
                return this.columnsChangedKeyField;
            }
            set
            {
                this.columnsChangedKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="MaxSelectedCount")]
        public int MaxSelectedCount
        {
            get
            {
                return this.maxSelectedCountField;
            }
            set
            {
                this.maxSelectedCountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Skip")]
        public int Skip
        {
            get
            {
                return this.skipField;
            }
            set
            {
                this.skipField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="ColumnCount")]
        public int ColumnCount
        {
            get
            {
                return this.columnCountField;
            }
            set
            {
                this.columnCountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="CheckSpacing")]
        public float CheckSpacing
        {
            get
            {
                return this.checkSpacingField;
            }
            set
            {
                this.checkSpacingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Collapsed")]
        public bool Collapsed
        {
            get
            {
                return this.collapsedField;
            }
            set
            {
                this.collapsedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="CollapseKey")]
        public string CollapseKey
        {
            get
            {
                return this.collapseKeyField;
            }
            set
            {
                this.collapseKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="SortSubFactID")]
        public string SortSubFactID
        {
            get
            {
                return this.sortSubFactIDField;
            }
            set
            {
                this.sortSubFactIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="SubFactIDKey")]
        public string SubFactIDKey
        {
            get
            {
                return this.subFactIDKeyField;
            }
            set
            {
                this.subFactIDKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="FactIDKey")]
        public string FactIDKey
        {
            get
            {
                return this.factIDKeyField;
            }
            set
            {
                this.factIDKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="ColumnIDKey")]
        public string ColumnIDKey
        {
            get
            {
                return this.columnIDKeyField;
            }
            set
            {
                this.columnIDKeyField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("RastagunColumn", Namespace="", IsNullable=true)]
    public class RastagunColumn : Bindable
    {
        
        private System.Collections.Generic.List<Event> checkClickField;
        
        private System.Collections.Generic.List<Event> columnClickField;
        
        private System.Collections.Generic.List<RastagunValue> rastagunValueField;
        
        private bool checkedField;
        
        private bool highlightedField;
        
        private bool selectedField;
        
        private string titleField;
        
        private string idField;
        
        public RastagunColumn()
        {
            this.rastagunValueField = new System.Collections.Generic.List<RastagunValue>();
            this.columnClickField = new System.Collections.Generic.List<Event>();
            this.checkClickField = new System.Collections.Generic.List<Event>();
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Event> CheckClick
        {
            get
            {
                return this.checkClickField;
            }
            set
            {
                this.checkClickField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Event> ColumnClick
        {
            get
            {
                return this.columnClickField;
            }
            set
            {
                this.columnClickField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("RastagunValue", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<RastagunValue> RastagunValue
        {
            get
            {
                return this.rastagunValueField;
            }
            set
            {
                this.rastagunValueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Checked")]
        public bool Checked
        {
            get
            {
                return this.checkedField;
            }
            set
            {
                this.checkedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Highlighted")]
        public bool Highlighted
        {
            get
            {
                return this.highlightedField;
            }
            set
            {
                this.highlightedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Selected")]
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
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Title")]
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
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="ID")]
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
    [System.Xml.Serialization.XmlRootAttribute("RastagunValue", Namespace="", IsNullable=true)]
    public class RastagunValue : Bindable
    {
        
        private float valueField;
        
        private string textField;
        
        private string keyField;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Value")]
        public float Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Text")]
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
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Key")]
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
    [System.Xml.Serialization.XmlRootAttribute("RastagunFact", Namespace="", IsNullable=true)]
    public class RastagunFact : Bindable
    {
        
        private Event eventField;
        
        private System.Collections.Generic.List<RastagunCheck> rastagunCheckField;
        
        private System.Collections.Generic.List<RastagunSubFact> rastagunSubFactField;
        
        private Axis axisField;
        
        private ColorARGB titleColorARGBField;
        
        private ColorARGB titleBackgroundColorARGBField;
        
        private bool selectedField;
        
        private bool visibleField;
        
        private bool hideCheckersField;
        
        private string titleField;
        
        private bool useTitleBackgroundField;
        
        private string idField;
        
        public RastagunFact()
        {
            this.titleBackgroundColorARGBField = new ColorARGB();
            this.titleColorARGBField = new ColorARGB();
            this.axisField = new Axis();
            this.rastagunSubFactField = new System.Collections.Generic.List<RastagunSubFact>();
            this.rastagunCheckField = new System.Collections.Generic.List<RastagunCheck>();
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
        
        [System.Xml.Serialization.XmlElementAttribute("RastagunCheck", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<RastagunCheck> RastagunCheck
        {
            get
            {
                return this.rastagunCheckField;
            }
            set
            {
                this.rastagunCheckField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("RastagunSubFact", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<RastagunSubFact> RastagunSubFact
        {
            get
            {
                return this.rastagunSubFactField;
            }
            set
            {
                this.rastagunSubFactField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Axis Axis
        {
            get
            {
                return this.axisField;
            }
            set
            {
                this.axisField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB TitleColorARGB
        {
            get
            {
                return this.titleColorARGBField;
            }
            set
            {
                this.titleColorARGBField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB TitleBackgroundColorARGB
        {
            get
            {
                return this.titleBackgroundColorARGBField;
            }
            set
            {
                this.titleBackgroundColorARGBField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Selected")]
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
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Visible")]
        public bool Visible
        {
            get
            {
                return this.visibleField;
            }
            set
            {
                this.visibleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="HideCheckers")]
        public bool HideCheckers
        {
            get
            {
                return this.hideCheckersField;
            }
            set
            {
                this.hideCheckersField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Title")]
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
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="UseTitleBackground")]
        public bool UseTitleBackground
        {
            get
            {
                return this.useTitleBackgroundField;
            }
            set
            {
                this.useTitleBackgroundField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="ID")]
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
    [System.Xml.Serialization.XmlRootAttribute("RastagunCheck", Namespace="", IsNullable=true)]
    public class RastagunCheck : Bindable
    {
        
        private System.Collections.Generic.List<Event> eventField;
        
        private ColorARGB colorARGBField;
        
        private bool checkedField;
        
        private string titleField;
        
        private string subFactIDField;
        
        public RastagunCheck()
        {
            this.colorARGBField = new ColorARGB();
            this.eventField = new System.Collections.Generic.List<Event>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Event", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Event> Event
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
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB ColorARGB
        {
            get
            {
                return this.colorARGBField;
            }
            set
            {
                this.colorARGBField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Checked")]
        public bool Checked
        {
            get
            {
                return this.checkedField;
            }
            set
            {
                this.checkedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Title")]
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
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="SubFactID")]
        public string SubFactID
        {
            get
            {
                return this.subFactIDField;
            }
            set
            {
                this.subFactIDField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("RastagunSubFact", Namespace="", IsNullable=true)]
    public class RastagunSubFact : Bindable
    {
        
        private Event eventField;
        
        private ColorARGB colorARGBField;
        
        private bool totalField;
        
        private bool visibleField;
        
        private string titleField;
        
        private string idField;
        
        public RastagunSubFact()
        {
            this.colorARGBField = new ColorARGB();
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
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB ColorARGB
        {
            get
            {
                return this.colorARGBField;
            }
            set
            {
                this.colorARGBField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Total")]
        public bool Total
        {
            get
            {
                return this.totalField;
            }
            set
            {
                this.totalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Visible")]
        public bool Visible
        {
            get
            {
                return this.visibleField;
            }
            set
            {
                this.visibleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Title")]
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
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="ID")]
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
    [System.Xml.Serialization.XmlRootAttribute("RastaponControl", Namespace="", IsNullable=true)]
    public class RastaponControl : RastagunBaseControl
    {
        
        private System.Collections.Generic.List<Event> cellChangedField;

        public RastaponControl()
        {
            this.cellChangedField = new System.Collections.Generic.List<Event>();
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Event> CellChanged
        {
            get
            {
                return this.cellChangedField;
            }
            set
            {
                this.cellChangedField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("RastagunControl", Namespace="", IsNullable=true)]
    public class RastagunControl : RastagunBaseControl
    {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("RatingTableControl", Namespace="", IsNullable=true)]
    public class RatingTableControl : Control
    {
        
        private System.Collections.Generic.List<RatingTableBlock> tableBlockField;
        
        private string selectColumnParamField;
        
        private string selectRowParamField;
        
        public RatingTableControl()
        {
            this.tableBlockField = new System.Collections.Generic.List<RatingTableBlock>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TableBlock", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<RatingTableBlock> TableBlock
        {
            get
            {
                return this.tableBlockField;
            }
            set
            {
                this.tableBlockField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="SelectColumnParam")]
        public string SelectColumnParam
        {
            get
            {
                return this.selectColumnParamField;
            }
            set
            {
                this.selectColumnParamField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="SelectRowParam")]
        public string SelectRowParam
        {
            get
            {
                return this.selectRowParamField;
            }
            set
            {
                this.selectRowParamField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("RatingTableBlock", Namespace="", IsNullable=true)]
    public class RatingTableBlock : Bindable
    {
        
        private System.Collections.Generic.List<RatingTableBlock> tableBlockField;
        
        private RatingTableNameBox nameBoxField;
        
        private RatingTableColumn columnField;
        
        private string idField;
        
        private RatingTableElementType nestedElementField;
        
        private bool nestedElementFieldSpecified;
        
        private RatingTableOrientation orientationField;
        
        private bool orientationFieldSpecified;
        
        private string widthField;
        
        private string heightField;
        
        public RatingTableBlock()
        {
            this.columnField = new RatingTableColumn();
            this.nameBoxField = new RatingTableNameBox();
            this.tableBlockField = new System.Collections.Generic.List<RatingTableBlock>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TableBlock", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<RatingTableBlock> TableBlock
        {
            get
            {
                return this.tableBlockField;
            }
            set
            {
                this.tableBlockField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RatingTableNameBox NameBox
        {
            get
            {
                return this.nameBoxField;
            }
            set
            {
                this.nameBoxField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RatingTableColumn Column
        {
            get
            {
                return this.columnField;
            }
            set
            {
                this.columnField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Id")]
        public string Id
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
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="NestedElement")]
        public RatingTableElementType NestedElement
        {
            get
            {
                return this.nestedElementField;
            }
            set
            {
                this.nestedElementField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NestedElementSpecified
        {
            get
            {
                return this.nestedElementFieldSpecified;
            }
            set
            {
                this.nestedElementFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Orientation")]
        public RatingTableOrientation Orientation
        {
            get
            {
                return this.orientationField;
            }
            set
            {
                this.orientationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OrientationSpecified
        {
            get
            {
                return this.orientationFieldSpecified;
            }
            set
            {
                this.orientationFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Width")]
        public string Width
        {
            get
            {
                return this.widthField;
            }
            set
            {
                this.widthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Height")]
        public string Height
        {
            get
            {
                return this.heightField;
            }
            set
            {
                this.heightField = value;
            }
        }
    }
}
