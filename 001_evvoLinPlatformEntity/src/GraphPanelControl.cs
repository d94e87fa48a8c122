using System;
using System.ComponentModel;
using System.Xml.Serialization;
namespace evvoLin.Platform.Entity {
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GraphPanelControl : Control {
        
        private bool hasHoleField;
        
        private string titleField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool HasHole {
            get {
                return this.hasHoleField;
            }
            set {
                this.hasHoleField = value;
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
    }
}
