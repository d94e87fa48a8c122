namespace evvoLin.Platform.Entity {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public class ReportTable : Bindable {
        
        private System.Collections.Generic.List<ReportTableCell> reportTableCellField;
        
        private System.Collections.Generic.List<ReportTableColumn> reportTableColumnField;
        
        private int footerRowsField;
        
        private int headerColumnsField;
        
        private int headerRowsField;
        
        private string titleField;
        
        private string idField;
        
        public ReportTable() {
            this.reportTableColumnField = new System.Collections.Generic.List<ReportTableColumn>();
            this.reportTableCellField = new System.Collections.Generic.List<ReportTableCell>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ReportTableCell", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<ReportTableCell> ReportTableCell {
            get {
                return this.reportTableCellField;
            }
            set {
                this.reportTableCellField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ReportTableColumn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<ReportTableColumn> ReportTableColumn {
            get {
                return this.reportTableColumnField;
            }
            set {
                this.reportTableColumnField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int FooterRows {
            get {
                return this.footerRowsField;
            }
            set {
                this.footerRowsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int HeaderColumns {
            get {
                return this.headerColumnsField;
            }
            set {
                this.headerColumnsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int HeaderRows {
            get {
                return this.headerRowsField;
            }
            set {
                this.headerRowsField = value;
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
