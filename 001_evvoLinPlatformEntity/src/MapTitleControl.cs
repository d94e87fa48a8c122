using System;
using System.Xml.Serialization;
using System.Xml.Serialization;

namespace evvoLin.Platform.Entity {
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    public class MapTitleControl : TextControl {
        
        private System.Collections.Generic.List<MapTitleControlStateDescription> stateDescriptionField;
        
        private MapTitleControlStateDescription defaultDescriptionField;
        
        private System.Collections.Generic.List<RangeBooleanItem> rangeVisibleItemsField;
        
        private float valueField;
        
        private bool valueFieldSpecified;
        
        public MapTitleControl() {
            this.rangeVisibleItemsField = new System.Collections.Generic.List<RangeBooleanItem>();
            this.defaultDescriptionField = new MapTitleControlStateDescription();
            this.stateDescriptionField = new System.Collections.Generic.List<MapTitleControlStateDescription>();
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("StateDescription", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<MapTitleControlStateDescription> StateDescription {
            get {
                return this.stateDescriptionField;
            }
            set {
                this.stateDescriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MapTitleControlStateDescription DefaultDescription {
            get {
                return this.defaultDescriptionField;
            }
            set {
                this.defaultDescriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("RangeVisibleItems", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<RangeBooleanItem> RangeVisibleItems {
            get {
                return this.rangeVisibleItemsField;
            }
            set {
                this.rangeVisibleItemsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValueSpecified {
            get {
                return this.valueFieldSpecified;
            }
            set {
                this.valueFieldSpecified = value;
            }
        }
    }
}
