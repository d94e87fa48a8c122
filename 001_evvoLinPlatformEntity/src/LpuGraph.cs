using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
namespace evvoLin.Platform.Entity {
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public class LpuGraph : Bindable {
        
        private System.Collections.Generic.List<LpuItem> lpuItemsField;
        
        private GraphControl graphControlField;
        
        private Bar barField;
        
        private bool selectedField;
        
        private string nameField;
        
        private string lpuIDField;
        public LpuGraph() {
            this.barField = new Bar();
            this.graphControlField = new GraphControl();
            this.lpuItemsField = new System.Collections.Generic.List<LpuItem>();
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<LpuItem> LpuItems {
            get {
                return this.lpuItemsField;
            }
            set {
                this.lpuItemsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public GraphControl GraphControl {
            get {
                return this.graphControlField;
            }
            set {
                this.graphControlField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Bar Bar {
            get {
                return this.barField;
            }
            set {
                this.barField = value;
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
        public string LpuID {
            get {
                return this.lpuIDField;
            }
            set {
                this.lpuIDField = value;
            }
        }
    }
}
