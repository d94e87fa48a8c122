using System;
using System.ComponentModel;
using System.Xml.Serialization;
namespace evvoLin.Platform.Entity {
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public class ValueColor : Bindable {
        
        private ColorARGB colorARGBField;
        
        private float valueField;
        
        private bool valueFieldSpecified;
        public ValueColor() {
            this.colorARGBField = new ColorARGB();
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
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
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
