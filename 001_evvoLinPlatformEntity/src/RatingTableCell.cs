namespace evvoLin.Platform.Entity {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public class RatingTableCell : Bindable {
        
        private Event eventField;
        
        private RatingTableElementHighlight highlightField;
        
        private TextAlignment textAlignmentField;
        
        private bool textAlignmentFieldSpecified;
        
        private TextAnchor textAnchorField;
        
        private bool textAnchorFieldSpecified;
        
        private string rowIdField;
        
        private string valueField;
        
        public RatingTableCell() {
            this.highlightField = new RatingTableElementHighlight();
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
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RatingTableElementHighlight Highlight {
            get {
                return this.highlightField;
            }
            set {
                this.highlightField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TextAlignment TextAlignment {
            get {
                return this.textAlignmentField;
            }
            set {
                this.textAlignmentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TextAlignmentSpecified {
            get {
                return this.textAlignmentFieldSpecified;
            }
            set {
                this.textAlignmentFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TextAnchor TextAnchor {
            get {
                return this.textAnchorField;
            }
            set {
                this.textAnchorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TextAnchorSpecified {
            get {
                return this.textAnchorFieldSpecified;
            }
            set {
                this.textAnchorFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RowId {
            get {
                return this.rowIdField;
            }
            set {
                this.rowIdField = value;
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
    }
}
