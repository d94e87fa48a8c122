namespace evvoLin.Platform.Entity
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class FallenFenceControl : Control {

        private System.Collections.Generic.List<FencePlank> planksField;

        public FallenFenceControl()
        {
            this.planksField = new System.Collections.Generic.List<FencePlank>();
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Planks", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<FencePlank> Planks {
            get {
                return this.planksField;
            }
            set {
                this.planksField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class FencePlank : Bindable {

        private System.Collections.Generic.List<FenceMeshFigureUnion> availableFiguresField;

        private GraphControl graphControlField;

        private Bar barField;

        private Event eventField;

        private string titleField;

        private string idField;

        public FencePlank() {
            this.barField = new Bar();
            this.graphControlField = new GraphControl();
            this.availableFiguresField = new System.Collections.Generic.List<FenceMeshFigureUnion>();
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AvailableFigures", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<FenceMeshFigureUnion> AvailableFigures {
            get {
                return this.availableFiguresField;
            }
            set {
                this.availableFiguresField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public GraphControl GraphControl {
            get {
                return this.graphControlField;
            }
            set {
                this.graphControlField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Bar Bar {
            get {
                return this.barField;
            }
            set {
                this.barField = value;
            }
        }
        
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
        public string Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        /// <remarks/>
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
