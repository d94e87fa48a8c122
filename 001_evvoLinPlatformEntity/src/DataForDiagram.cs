namespace evvoLin.Platform.Entity
{
    using System.Xml.Serialization;
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DartsGraphControl : Control {

        private Event eventField;

        private bool visibleField;

        private string collectionNameField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event Event {
            get {
                return this.eventField;
            }
            set {
                this.eventField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Visible {
            get {
                return this.visibleField;
            }
            set {
                this.visibleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CollectionName {
            get {
                return this.collectionNameField;
            }
            set {
                this.collectionNameField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DiagramDataControl : Control {

        private System.Collections.Generic.List<DiagramGraph> graphsField;

        public DiagramDataControl()
        {
            this.graphsField = new System.Collections.Generic.List<DiagramGraph>();
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Graphs", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<DiagramGraph> Graphs {
            get {
                return this.graphsField;
            }
            set {
                this.graphsField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DiagramGraph : Bindable {

        private System.Collections.Generic.List<DiagramDataPoint> pointsField;

        private string graphIDField;

        private string graphNameField;
        
        public DiagramGraph() {
            this.pointsField = new System.Collections.Generic.List<DiagramDataPoint>();
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Points", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<DiagramDataPoint> Points {
            get {
                return this.pointsField;
            }
            set {
                this.pointsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string GraphID {
            get {
                return this.graphIDField;
            }
            set {
                this.graphIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string GraphName {
            get {
                return this.graphNameField;
            }
            set {
                this.graphNameField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DiagramDataPoint : Bindable {

        private System.Collections.Generic.List<DiagramDataPointPair> pairsField;
        private string pointIDField;

        public DiagramDataPoint() {
            this.pairsField = new System.Collections.Generic.List<DiagramDataPointPair>();
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Pairs", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<DiagramDataPointPair> Pairs {
            get {
                return this.pairsField;
            }
            set {
                this.pairsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PointID {
            get {
                return this.pointIDField;
            }
            set {
                this.pointIDField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DiagramDataPointPair : Bindable
    {

        private string nameField;
        private string valueField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        /// <remarks/>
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
}
