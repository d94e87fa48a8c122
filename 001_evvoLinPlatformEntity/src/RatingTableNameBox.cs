namespace evvoLin.Platform.Entity {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public class RatingTableNameBox : RatingTableElement {
        
        private ColorARGB colorARGBField;
        
        private ColorARGB textColorARGBField;
        
        private ColorARGB selectedTextColorARGBField;
        
        private RatingTableElementHighlight highlightField;
        
        private string textField;
        
        private TextAlignment textAlignmentField;
        
        private bool textAlignmentFieldSpecified;
        
        private TextAnchor textAnchorField;
        
        private bool textAnchorFieldSpecified;
        
        private string faceSkinField;
        
        private float textSizeField;
        
        private bool textSizeFieldSpecified;
        
        private float heightField;
        
        private float widthField;
        
        public RatingTableNameBox() {
            this.highlightField = new RatingTableElementHighlight();
            this.selectedTextColorARGBField = new ColorARGB();
            this.textColorARGBField = new ColorARGB();
            this.colorARGBField = new ColorARGB();
            this.heightField = 25F;
            this.widthField = 25F;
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
        public ColorARGB TextColorARGB {
            get {
                return this.textColorARGBField;
            }
            set {
                this.textColorARGBField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB SelectedTextColorARGB {
            get {
                return this.selectedTextColorARGBField;
            }
            set {
                this.selectedTextColorARGBField = value;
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
        public string Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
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
        public string FaceSkin {
            get {
                return this.faceSkinField;
            }
            set {
                this.faceSkinField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float TextSize {
            get {
                return this.textSizeField;
            }
            set {
                this.textSizeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TextSizeSpecified {
            get {
                return this.textSizeFieldSpecified;
            }
            set {
                this.textSizeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
            }
        }
    }
}
