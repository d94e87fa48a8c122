using System;
using System.Xml.Serialization;
using System.Xml.Serialization;

namespace evvoLin.Platform.Entity {
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    public class OSMWay : Bindable {
        
        private System.Collections.Generic.List<string> oSMNodesField;
        
        private string idField;
        
        public OSMWay() {
            this.oSMNodesField = new System.Collections.Generic.List<string>();
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("OSMNodes", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<string> OSMNodes {
            get {
                return this.oSMNodesField;
            }
            set {
                this.oSMNodesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
}
