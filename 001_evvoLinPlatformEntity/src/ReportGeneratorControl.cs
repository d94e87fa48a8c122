namespace evvoLin.Platform.Entity {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TrendReportGeneratorControl))]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public class ReportGeneratorControl : Control {
        
        private System.Collections.Generic.List<ReportTable> reportTableField;
        
        private System.Collections.Generic.List<string> reportTextField;
        
        private string reportIDKeyField;
        
        private string titleField;
        
        public ReportGeneratorControl() {
            this.reportTextField = new System.Collections.Generic.List<string>();
            this.reportTableField = new System.Collections.Generic.List<ReportTable>();
        }

        [System.Xml.Serialization.XmlElementAttribute("ReportTable", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<ReportTable> ReportTable {
            get {
                return this.reportTableField;
            }
            set {
                this.reportTableField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ReportText", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<string> ReportText {
            get {
                return this.reportTextField;
            }
            set {
                this.reportTextField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ReportIDKey {
            get {
                return this.reportIDKeyField;
            }
            set {
                this.reportIDKeyField = value;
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
    }
}
