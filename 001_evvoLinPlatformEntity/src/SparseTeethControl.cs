namespace evvoLin.Platform.Entity {

    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public partial class SparseTeethControl : Control {
        private Event eventField;
        
        private System.Collections.Generic.List<SparseTeethButton> sparseTeethButtonField;
        
        private System.Collections.Generic.List<SparseTeethGroup> sparseTeethGroupField;
        
        private System.Collections.Generic.List<SparseTeethLegend> sparseTeethLegendField;
        
        private string unitField;
        
        private string titleField;
        
        private string paramKeyField;
        
        private bool renderToTextureField;
        
        private bool renderToTextureFieldSpecified;

        public SparseTeethControl() {
            this.sparseTeethLegendField = new System.Collections.Generic.List<SparseTeethLegend>();
            this.sparseTeethGroupField = new System.Collections.Generic.List<SparseTeethGroup>();
            this.sparseTeethButtonField = new System.Collections.Generic.List<SparseTeethButton>();
        }

        [System.Xml.Serialization.XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event Event {
            get {
                return this.eventField;
            }
            set {
                this.eventField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElement("SparseTeethButton", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<SparseTeethButton> SparseTeethButton {
            get {
                return this.sparseTeethButtonField;
            }
            set {
                this.sparseTeethButtonField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElement("SparseTeethGroup", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<SparseTeethGroup> SparseTeethGroup {
            get {
                return this.sparseTeethGroupField;
            }
            set {
                this.sparseTeethGroupField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElement("SparseTeethLegend", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<SparseTeethLegend> SparseTeethLegend {
            get {
                return this.sparseTeethLegendField;
            }
            set {
                this.sparseTeethLegendField = value;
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
        public string Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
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
        public bool RenderToTexture {
            get {
                return this.renderToTextureField;
            }
            set {
                this.renderToTextureField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool RenderToTextureSpecified {
            get {
                return this.renderToTextureFieldSpecified;
            }
            set {
                this.renderToTextureFieldSpecified = value;
            }
        }
    }

    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public partial class SparseTeethButton : Bindable {
        private Event eventField;
        
        private string captionField;
        
        private bool selectedField;

        [System.Xml.Serialization.XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event Event {
            get {
                return this.eventField;
            }
            set {
                this.eventField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttribute()]
        public string Caption {
            get {
                return this.captionField;
            }
            set {
                this.captionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttribute()]
        public bool Selected {
            get {
                return this.selectedField;
            }
            set {
                this.selectedField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public partial class SparseTeethGroup : Bindable {
        private System.Collections.Generic.List<SparseTeethValue> sparseTeethValueField;
        
        private ColorARGB captionColorField;
        
        private string idField;
        
        private string captionField;
        
        private bool selectedField;

        public SparseTeethGroup() {
            this.captionColorField = new ColorARGB();
            this.sparseTeethValueField = new System.Collections.Generic.List<SparseTeethValue>();
        }

        [System.Xml.Serialization.XmlElement("SparseTeethValue", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<SparseTeethValue> SparseTeethValue {
            get {
                return this.sparseTeethValueField;
            }
            set {
                this.sparseTeethValueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB CaptionColor {
            get {
                return this.captionColorField;
            }
            set {
                this.captionColorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttribute()]
        public string ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttribute()]
        public string Caption {
            get {
                return this.captionField;
            }
            set {
                this.captionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttribute()]
        public bool Selected {
            get {
                return this.selectedField;
            }
            set {
                this.selectedField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public partial class SparseTeethValue : Bindable {
        private System.Collections.Generic.List<SparseTeethSubvalue> sparseTeethSubvalueField;
        
        private string keyField;
        
        private string titleField;
        
        private float valueField;

        public SparseTeethValue() {
            this.sparseTeethSubvalueField = new System.Collections.Generic.List<SparseTeethSubvalue>();
        }

        [System.Xml.Serialization.XmlElement("SparseTeethSubvalue", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<SparseTeethSubvalue> SparseTeethSubvalue {
            get {
                return this.sparseTeethSubvalueField;
            }
            set {
                this.sparseTeethSubvalueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttribute()]
        public string Key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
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
        
        [System.Xml.Serialization.XmlAttribute()]
        public float Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public partial class SparseTeethSubvalue : Bindable {
        private float valueField;
        
        private string keyField;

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
        public string Key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public partial class SparseTeethLegend : Bindable {
        private Event eventField;
        
        private ColorARGB colorARGBField;
        
        private System.Collections.Generic.List<SparseTeethSubLegend> sparseTeethSubLegendField;
        
        private string keyField;
        
        private string titleField;
        
        private Color colorField;
        
        private bool colorFieldSpecified;
        
        private bool useColorARGBField;
        
        private bool useColorARGBFieldSpecified;
        
        private bool selectedField;

        public SparseTeethLegend() {
            this.sparseTeethSubLegendField = new System.Collections.Generic.List<SparseTeethSubLegend>();
            this.colorARGBField = new ColorARGB();
        }

        [System.Xml.Serialization.XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event Event {
            get {
                return this.eventField;
            }
            set {
                this.eventField = value;
            }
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
        
        [System.Xml.Serialization.XmlElement("SparseTeethSubLegend", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<SparseTeethSubLegend> SparseTeethSubLegend {
            get {
                return this.sparseTeethSubLegendField;
            }
            set {
                this.sparseTeethSubLegendField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttribute()]
        public string Key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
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
        
        [System.Xml.Serialization.XmlAttribute()]
        public Color Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool ColorSpecified {
            get {
                return this.colorFieldSpecified;
            }
            set {
                this.colorFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttribute()]
        public bool UseColorARGB {
            get {
                return this.useColorARGBField;
            }
            set {
                this.useColorARGBField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool UseColorARGBSpecified {
            get {
                return this.useColorARGBFieldSpecified;
            }
            set {
                this.useColorARGBFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttribute()]
        public bool Selected {
            get {
                return this.selectedField;
            }
            set {
                this.selectedField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public partial class SparseTeethSubLegend : Bindable {
        private ColorARGB colorARGBField;
        
        private string keyField;
        
        private string titleField;

        public SparseTeethSubLegend() {
            this.colorARGBField = new ColorARGB();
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
        public string Key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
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
}
