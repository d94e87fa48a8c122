namespace evvoLin.Platform.Entity {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public class RatingTableColumn : RatingTableElement {
        
        private System.Collections.Generic.List<RatingTableCell> cellField;
        
        private RatingTableCellStyle cellStyleField;
        
        private ColorARGB oddRowColorARGBField;
        
        private ColorARGB evenRowColorARGBField;
        
        private int vizibleCountField;
        
        public RatingTableColumn() {
            this.evenRowColorARGBField = new ColorARGB();
            this.oddRowColorARGBField = new ColorARGB();
            this.cellStyleField = new RatingTableCellStyle();
            this.cellField = new System.Collections.Generic.List<RatingTableCell>();
            this.vizibleCountField = 10;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Cell", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<RatingTableCell> Cell {
            get {
                return this.cellField;
            }
            set {
                this.cellField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RatingTableCellStyle CellStyle {
            get {
                return this.cellStyleField;
            }
            set {
                this.cellStyleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB OddRowColorARGB {
            get {
                return this.oddRowColorARGBField;
            }
            set {
                this.oddRowColorARGBField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB EvenRowColorARGB {
            get {
                return this.evenRowColorARGBField;
            }
            set {
                this.evenRowColorARGBField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int VizibleCount {
            get {
                return this.vizibleCountField;
            }
            set {
                this.vizibleCountField = value;
            }
        }
    }
}
