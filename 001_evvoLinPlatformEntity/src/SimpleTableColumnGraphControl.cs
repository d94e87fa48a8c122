namespace evvoLin.Platform.Entity {

    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public partial class SimpleTableColumnGraphControl : Control {
        private Event eventField;
        
        private System.Collections.Generic.List<Axis> axisesField;
        
        private System.Collections.Generic.List<TableColumnLegend> legendsField;
        
        private System.Collections.Generic.List<GraphPoint> graphPointsField;
        
        private string titleField;
        
        public SimpleTableColumnGraphControl() {
            this.graphPointsField = new System.Collections.Generic.List<GraphPoint>();
            this.legendsField = new System.Collections.Generic.List<TableColumnLegend>();
            this.axisesField = new System.Collections.Generic.List<Axis>();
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
        
        [System.Xml.Serialization.XmlArray(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItem(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<Axis> Axises {
            get {
                return this.axisesField;
            }
            set {
                this.axisesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArray(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItem(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<TableColumnLegend> Legends {
            get {
                return this.legendsField;
            }
            set {
                this.legendsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArray(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItem(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<GraphPoint> GraphPoints {
            get {
                return this.graphPointsField;
            }
            set {
                this.graphPointsField = value;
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
