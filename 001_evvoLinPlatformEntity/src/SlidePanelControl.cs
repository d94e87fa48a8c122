namespace evvoLin.Platform.Entity {

    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public partial class SlidePanelControl : Control {
        private System.Collections.Generic.List<Event> slideDownField;
        
        private System.Collections.Generic.List<Event> slideUpField;
        
        private Slide slideField;
        
        private bool slideFieldSpecified;

        public SlidePanelControl() {
            this.slideUpField = new System.Collections.Generic.List<Event>();
            this.slideDownField = new System.Collections.Generic.List<Event>();
        }

        [System.Xml.Serialization.XmlArray(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItem(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<Event> SlideDown {
            get {
                return this.slideDownField;
            }
            set {
                this.slideDownField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArray(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItem(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<Event> SlideUp {
            get {
                return this.slideUpField;
            }
            set {
                this.slideUpField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttribute()]
        public Slide Slide {
            get {
                return this.slideField;
            }
            set {
                this.slideField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool SlideSpecified {
            get {
                return this.slideFieldSpecified;
            }
            set {
                this.slideFieldSpecified = value;
            }
        }
    }
    
}
