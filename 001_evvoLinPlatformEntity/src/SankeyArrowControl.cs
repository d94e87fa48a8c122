namespace evvoLin.Platform.Entity {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public class SankeyArrowControl : Control {
        
        private System.Collections.Generic.List<Vector3d> pointsField;
        
        private Vector3d originField;
        
        private System.Collections.Generic.List<SankeyArrow> sankeyArrowField;
        
        private bool drawTriangleForTextField;
        
        private bool useOneTextField;
        
        private float arrowLengthField;
        
        private float textSizeField;
        
        private SankeyArrowType typeField;
        
        private bool typeFieldSpecified;
        
        private float radiusField;
        
        private float spacingField;
        
        private float lineEndField;
        
        private float lineStartField;
        
        public SankeyArrowControl() {
            this.sankeyArrowField = new System.Collections.Generic.List<SankeyArrow>();
            this.originField = new Vector3d();
            this.pointsField = new System.Collections.Generic.List<Vector3d>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Points", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Vector3d> Points {
            get {
                return this.pointsField;
            }
            set {
                this.pointsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Vector3d Origin {
            get {
                return this.originField;
            }
            set {
                this.originField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SankeyArrow", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<SankeyArrow> SankeyArrow {
            get {
                return this.sankeyArrowField;
            }
            set {
                this.sankeyArrowField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool DrawTriangleForText {
            get {
                return this.drawTriangleForTextField;
            }
            set {
                this.drawTriangleForTextField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool UseOneText {
            get {
                return this.useOneTextField;
            }
            set {
                this.useOneTextField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float ArrowLength {
            get {
                return this.arrowLengthField;
            }
            set {
                this.arrowLengthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float TextSize {
            get {
                return this.textSizeField;
            }
            set {
                this.textSizeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SankeyArrowType Type {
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
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Radius {
            get {
                return this.radiusField;
            }
            set {
                this.radiusField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Spacing {
            get {
                return this.spacingField;
            }
            set {
                this.spacingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float LineEnd {
            get {
                return this.lineEndField;
            }
            set {
                this.lineEndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float LineStart {
            get {
                return this.lineStartField;
            }
            set {
                this.lineStartField = value;
            }
        }
    }
}
