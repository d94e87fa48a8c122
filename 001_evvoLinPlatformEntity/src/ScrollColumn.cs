using System;
using System.ComponentModel;
using System.Xml.Serialization;
namespace evvoLin.Platform.Entity {
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public class ScrollColumn : ScrollColumnGroup {
        
        private ColorARGB textColorARGBField;
        
        private RaitingColumnType raitingColumnTypeField;
        
        private bool raitingColumnTypeFieldSpecified;
        
        private RaitingCellsStyle raitingCellsStyleField;
        
        private bool raitingCellsStyleFieldSpecified;
        
        private string columnIdField;
        public ScrollColumn() {
            this.textColorARGBField = new ColorARGB();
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
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public RaitingColumnType RaitingColumnType {
            get {
                return this.raitingColumnTypeField;
            }
            set {
                this.raitingColumnTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RaitingColumnTypeSpecified {
            get {
                return this.raitingColumnTypeFieldSpecified;
            }
            set {
                this.raitingColumnTypeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public RaitingCellsStyle RaitingCellsStyle {
            get {
                return this.raitingCellsStyleField;
            }
            set {
                this.raitingCellsStyleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RaitingCellsStyleSpecified {
            get {
                return this.raitingCellsStyleFieldSpecified;
            }
            set {
                this.raitingCellsStyleFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ColumnId {
            get {
                return this.columnIdField;
            }
            set {
                this.columnIdField = value;
            }
        }
    }
}
