namespace evvoLin.Platform.Entity {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public class RatingTableCellStyle : Bindable {
        
        private RatingTableCellType cellsTypeField;
        
        private bool cellsTypeFieldSpecified;
        
        private string skinField;
        
        private float heightField;
        
        private float widthField;
        
        private float textSizeField;
        
        private bool textSizeFieldSpecified;
        
        public RatingTableCellStyle() {
            this.heightField = 25F;
            this.widthField = 25F;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public RatingTableCellType CellsType {
            get {
                return this.cellsTypeField;
            }
            set {
                this.cellsTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CellsTypeSpecified {
            get {
                return this.cellsTypeFieldSpecified;
            }
            set {
                this.cellsTypeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Skin {
            get {
                return this.skinField;
            }
            set {
                this.skinField = value;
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
    }
}
