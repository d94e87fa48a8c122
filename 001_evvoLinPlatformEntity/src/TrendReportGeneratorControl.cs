namespace evvoLin.Platform.Entity {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public class TrendReportGeneratorControl : ReportGeneratorControl {
        
        private System.Collections.Generic.List<TrendArrow> trendArrowField;
        
        private System.Collections.Generic.List<TrendCellTypeContainer> trendCellTypesField;
        
        private string mailBodyField;
        
        private string mailSubjectField;
        
        private string printFilenameField;
        
        public TrendReportGeneratorControl() {
            this.trendCellTypesField = new System.Collections.Generic.List<TrendCellTypeContainer>();
            this.trendArrowField = new System.Collections.Generic.List<TrendArrow>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TrendArrow", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<TrendArrow> TrendArrow {
            get {
                return this.trendArrowField;
            }
            set {
                this.trendArrowField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TrendCellTypes", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<TrendCellTypeContainer> TrendCellTypes {
            get {
                return this.trendCellTypesField;
            }
            set {
                this.trendCellTypesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string MailBody {
            get {
                return this.mailBodyField;
            }
            set {
                this.mailBodyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string MailSubject {
            get {
                return this.mailSubjectField;
            }
            set {
                this.mailSubjectField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PrintFilename {
            get {
                return this.printFilenameField;
            }
            set {
                this.printFilenameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public class TrendArrow : Bindable {
        
        private ColorARGB colorField;
        
        private TrendDirection trendDirectionField;
        
        private bool trendDirectionFieldSpecified;
        
        private string textTemplateField;
        
        public TrendArrow() {
            this.colorField = new ColorARGB();
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TrendDirection TrendDirection {
            get {
                return this.trendDirectionField;
            }
            set {
                this.trendDirectionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TrendDirectionSpecified {
            get {
                return this.trendDirectionFieldSpecified;
            }
            set {
                this.trendDirectionFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TextTemplate {
            get {
                return this.textTemplateField;
            }
            set {
                this.textTemplateField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public class TrendCellTypeContainer : Bindable {
        
        private TrendCellType cellTypeField;
        
        private bool cellTypeFieldSpecified;
        
        private string textTemplateField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TrendCellType CellType {
            get {
                return this.cellTypeField;
            }
            set {
                this.cellTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CellTypeSpecified {
            get {
                return this.cellTypeFieldSpecified;
            }
            set {
                this.cellTypeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TextTemplate {
            get {
                return this.textTemplateField;
            }
            set {
                this.textTemplateField = value;
            }
        }
    }
}
