namespace evvoLin.Platform.Entity {

    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public partial class SmartMapDistrictControl : Control {
        private System.Collections.Generic.List<RangeColorItem> rangeColorItemField;
        
        private System.Collections.Generic.List<MapControlState> mapControlStateField;
        
        private float valueField;
        
        private string districtField;

        public SmartMapDistrictControl() {
            this.mapControlStateField = new System.Collections.Generic.List<MapControlState>();
            this.rangeColorItemField = new System.Collections.Generic.List<RangeColorItem>();
        }

        [System.Xml.Serialization.XmlElement("RangeColorItem", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<RangeColorItem> RangeColorItem {
            get {
                return this.rangeColorItemField;
            }
            set {
                this.rangeColorItemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElement("MapControlState", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<MapControlState> MapControlState {
            get {
                return this.mapControlStateField;
            }
            set {
                this.mapControlStateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttribute()]
        public float Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttribute()]
        public string District {
            get {
                return this.districtField;
            }
            set {
                this.districtField = value;
            }
        }
    }
    
}
