namespace evvoLin.Platform.Entity {

    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public partial class SliderControl : Control {
        private System.Collections.Generic.List<Nick> nickField;
        
        private System.Collections.Generic.List<SliderValue> sliderValueField;
        
        private System.Collections.Generic.List<Event> valueChangedField;
        
        private System.Collections.Generic.List<Event> valueChangingField;
        
        private System.Collections.Generic.List<Event> collapseClickField;
        
        private System.Collections.Generic.List<Event> expandClickField;
        
        private float stepField;
        
        private float smallStepField;
        
        private float maxValueField;
        
        private float minValueField;
        
        private string unitField;
        
        private string paramKeyField;
        
        private bool collapsibleField;
        
        private bool collapsedField;
        
        private bool useSingleColorSliderField;

        public SliderControl() {
            this.expandClickField = new System.Collections.Generic.List<Event>();
            this.collapseClickField = new System.Collections.Generic.List<Event>();
            this.valueChangingField = new System.Collections.Generic.List<Event>();
            this.valueChangedField = new System.Collections.Generic.List<Event>();
            this.sliderValueField = new System.Collections.Generic.List<SliderValue>();
            this.nickField = new System.Collections.Generic.List<Nick>();
        }

        [System.Xml.Serialization.XmlElement("Nick", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Nick> Nick {
            get {
                return this.nickField;
            }
            set {
                this.nickField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElement("SliderValue", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<SliderValue> SliderValue {
            get {
                return this.sliderValueField;
            }
            set {
                this.sliderValueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArray(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItem(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<Event> ValueChanged {
            get {
                return this.valueChangedField;
            }
            set {
                this.valueChangedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArray(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItem(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<Event> ValueChanging {
            get {
                return this.valueChangingField;
            }
            set {
                this.valueChangingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArray(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItem(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<Event> CollapseClick {
            get {
                return this.collapseClickField;
            }
            set {
                this.collapseClickField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArray(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItem(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<Event> ExpandClick {
            get {
                return this.expandClickField;
            }
            set {
                this.expandClickField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttribute()]
        public float Step {
            get {
                return this.stepField;
            }
            set {
                this.stepField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttribute()]
        public float SmallStep {
            get {
                return this.smallStepField;
            }
            set {
                this.smallStepField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttribute()]
        public float MaxValue {
            get {
                return this.maxValueField;
            }
            set {
                this.maxValueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttribute()]
        public float MinValue {
            get {
                return this.minValueField;
            }
            set {
                this.minValueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttribute()]
        public string Unit {
            get {
                return this.unitField;
            }
            set {
                this.unitField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttribute()]
        public string ParamKey {
            get {
                return this.paramKeyField;
            }
            set {
                this.paramKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttribute()]
        public bool Collapsible {
            get {
                return this.collapsibleField;
            }
            set {
                this.collapsibleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttribute()]
        public bool Collapsed {
            get {
                return this.collapsedField;
            }
            set {
                this.collapsedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttribute()]
        public bool UseSingleColorSlider {
            get {
                return this.useSingleColorSliderField;
            }
            set {
                this.useSingleColorSliderField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public partial class Nick : Bindable {
        private float valueField;
        
        private string titleField;

        [System.Xml.Serialization.XmlAttribute()]
        public float Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttribute()]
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
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public partial class SliderValue : Bindable {
        private ColorARGB colorARGBField;
        
        private float maxValueField;
        
        private float minValueField;
        
        private float currentValueField;
        
        private string titleFormatField;
        
        private bool isCenterField;

        public SliderValue() {
            this.colorARGBField = new ColorARGB();
            this.isCenterField = false;
        }

        [System.Xml.Serialization.XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB ColorARGB {
            get {
                return this.colorARGBField;
            }
            set {
                this.colorARGBField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttribute()]
        public float MaxValue {
            get {
                return this.maxValueField;
            }
            set {
                this.maxValueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttribute()]
        public float MinValue {
            get {
                return this.minValueField;
            }
            set {
                this.minValueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttribute()]
        public float CurrentValue {
            get {
                return this.currentValueField;
            }
            set {
                this.currentValueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttribute()]
        public string TitleFormat {
            get {
                return this.titleFormatField;
            }
            set {
                this.titleFormatField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttribute()]
        public bool IsCenter {
            get {
                return this.isCenterField;
            }
            set {
                this.isCenterField = value;
            }
        }
    }
    
}
