using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
namespace evvoLin.Platform.Entity {
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public class ScrollTableHeader : Bindable {
        
        private Event eventField;
        
        private System.Collections.Generic.List<Event> valueEventField;
        
        private System.Collections.Generic.List<Event> infoEventField;
        
        private ColorARGB colorARGBField;
        
        private ColorARGB valueColorARGBField;
        
        private ColorARGB highlightColorField;
        
        private string valueField;
        
        private string titleField;
        
        private string infoField;
        
        private bool highlightedField;
        
        private bool highlightedFieldSpecified;
        
        private string headerNameOverlapField;
        public ScrollTableHeader() {
            this.highlightColorField = new ColorARGB();
            this.valueColorARGBField = new ColorARGB();
            this.colorARGBField = new ColorARGB();
            this.infoEventField = new System.Collections.Generic.List<Event>();
            this.valueEventField = new System.Collections.Generic.List<Event>();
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
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<Event> ValueEvent {
            get {
                return this.valueEventField;
            }
            set {
                this.valueEventField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<Event> InfoEvent {
            get {
                return this.infoEventField;
            }
            set {
                this.infoEventField = value;
            }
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
        public ColorARGB ValueColorARGB {
            get {
                return this.valueColorARGBField;
            }
            set {
                this.valueColorARGBField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB HighlightColor {
            get {
                return this.highlightColorField;
            }
            set {
                this.highlightColorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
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
        public string Info {
            get {
                return this.infoField;
            }
            set {
                this.infoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Highlighted {
            get {
                return this.highlightedField;
            }
            set {
                this.highlightedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HighlightedSpecified {
            get {
                return this.highlightedFieldSpecified;
            }
            set {
                this.highlightedFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string HeaderNameOverlap {
            get {
                return this.headerNameOverlapField;
            }
            set {
                this.headerNameOverlapField = value;
            }
        }
    }
}
