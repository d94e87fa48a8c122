using System;
using System.Xml.Serialization;
using System;
using System.Collections.Generic;

namespace evvoLin.Platform.Entity
{
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    
    public class MapRingControl : Control {
        
        private System.Collections.Generic.List <ColorBarItem> roundBarItemField;
        
        private System.Collections.Generic.List<MapRingControlStateDescription> stateDescriptionField;
        
        private MapRingControlStateDescription defaultDescriptionField;
        
        public MapRingControl() {
            this.defaultDescriptionField = new MapRingControlStateDescription();
            this.stateDescriptionField = new System.Collections.Generic.List<MapRingControlStateDescription>();
            this.roundBarItemField = new System.Collections.Generic.List<ColorBarItem>();
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("RoundBarItem", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<ColorBarItem> RoundBarItem {
            get {
                return this.roundBarItemField;
            }
            set {
                this.roundBarItemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("StateDescription", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<MapRingControlStateDescription> StateDescription {
            get {
                return this.stateDescriptionField;
            }
            set {
                this.stateDescriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MapRingControlStateDescription DefaultDescription {
            get {
                return this.defaultDescriptionField;
            }
            set {
                this.defaultDescriptionField = value;
            }
        }
    }
}
