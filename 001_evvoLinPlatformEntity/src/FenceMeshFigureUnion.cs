using System;
using System.ComponentModel;
using System.Xml.Serialization;
namespace evvoLin.Platform.Entity {
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class FenceMeshFigureUnion : Bindable {
        
        private ColorARGB colorARGBField;
        
        private Event eventField;
        
        private bool useMeshInsteadOfFigureField;
        
        private bool useMeshInsteadOfFigureFieldSpecified;
        
        private int figureValueField;
        
        private string meshNameField;
        
        private string titleField;
        
        private string plankIDField;
        public FenceMeshFigureUnion() {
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
        public bool UseMeshInsteadOfFigure {
            get {
                return this.useMeshInsteadOfFigureField;
            }
            set {
                this.useMeshInsteadOfFigureField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UseMeshInsteadOfFigureSpecified {
            get {
                return this.useMeshInsteadOfFigureFieldSpecified;
            }
            set {
                this.useMeshInsteadOfFigureFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int FigureValue {
            get {
                return this.figureValueField;
            }
            set {
                this.figureValueField = value;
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
        public string PlankID {
            get {
                return this.plankIDField;
            }
            set {
                this.plankIDField = value;
            }
        }
    }
}
