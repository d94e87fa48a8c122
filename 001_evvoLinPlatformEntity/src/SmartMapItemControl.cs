namespace evvoLin.Platform.Entity {

    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public partial class SmartMapItemControl : Control {
        private System.Collections.Generic.List<SmartMapPointDetailID> smartMapPointDetailIDField;
        
        private System.Collections.Generic.List<MapControlState> mapControlStateField;
        
        private System.Collections.Generic.List<RangeColorItem> rangeColorItemField;
        
        private bool isHighlightedField;
        
        private bool isHighlightedFieldSpecified;
        
        private bool isBigMarkerField;
        
        private string tagField;
        
        private MapPointType typeField;
        
        private bool typeFieldSpecified;
        
        private float valueField;
        
        private string nameField;

        public SmartMapItemControl() {
            this.rangeColorItemField = new System.Collections.Generic.List<RangeColorItem>();
            this.mapControlStateField = new System.Collections.Generic.List<MapControlState>();
            this.smartMapPointDetailIDField = new System.Collections.Generic.List<SmartMapPointDetailID>();
        }

        [System.Xml.Serialization.XmlElement("SmartMapPointDetailID", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<SmartMapPointDetailID> SmartMapPointDetailID {
            get {
                return this.smartMapPointDetailIDField;
            }
            set {
                this.smartMapPointDetailIDField = value;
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
        
        [System.Xml.Serialization.XmlElement("RangeColorItem", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<RangeColorItem> RangeColorItem {
            get {
                return this.rangeColorItemField;
            }
            set {
                this.rangeColorItemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttribute()]
        public bool IsHighlighted {
            get {
                return this.isHighlightedField;
            }
            set {
                this.isHighlightedField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool IsHighlightedSpecified {
            get {
                return this.isHighlightedFieldSpecified;
            }
            set {
                this.isHighlightedFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttribute()]
        public bool IsBigMarker {
            get {
                return this.isBigMarkerField;
            }
            set {
                this.isBigMarkerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttribute()]
        public string Tag {
            get {
                return this.tagField;
            }
            set {
                this.tagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttribute()]
        public MapPointType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool TypeSpecified {
            get {
                return this.typeFieldSpecified;
            }
            set {
                this.typeFieldSpecified = value;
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
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public partial class SmartMapPointDetailID : Bindable {
        private string idField;

        public SmartMapPointDetailID() {
        }

        [System.Xml.Serialization.XmlAttribute()]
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
