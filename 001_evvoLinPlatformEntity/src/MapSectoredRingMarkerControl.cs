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
    
    public class MapSectoredRingMarkerControl : Control {
        
        private System.Collections.Generic.List<MapSectoredRingMarkerControlStateDescription> stateDescriptionField;
        
        private MapSectoredRingMarkerControlStateDescription defaultDescriptionField;
        
        public MapSectoredRingMarkerControl() {
            this.defaultDescriptionField = new MapSectoredRingMarkerControlStateDescription();
            this.stateDescriptionField = new System.Collections.Generic.List<MapSectoredRingMarkerControlStateDescription>();
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("StateDescription", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<MapSectoredRingMarkerControlStateDescription> StateDescription {
            get {
                return this.stateDescriptionField;
            }
            set {
                this.stateDescriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MapSectoredRingMarkerControlStateDescription DefaultDescription {
            get {
                return this.defaultDescriptionField;
            }
            set {
                this.defaultDescriptionField = value;
            }
        }
    }
}
