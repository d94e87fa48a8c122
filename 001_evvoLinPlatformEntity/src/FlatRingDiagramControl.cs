using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
namespace evvoLin.Platform.Entity {
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public class FlatRingDiagramControl : Control {
        
        private System.Collections.Generic.List<ValueColor> sectorsField;
        
        private float innerRadiusField;
        
        private float outerRadiusField;
        public FlatRingDiagramControl() {
            this.sectorsField = new System.Collections.Generic.List<ValueColor>();
            this.innerRadiusField = 0F;
            this.outerRadiusField = 1F;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Sectors", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<ValueColor> Sectors {
            get {
                return this.sectorsField;
            }
            set {
                this.sectorsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float InnerRadius {
            get {
                return this.innerRadiusField;
            }
            set {
                this.innerRadiusField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float OuterRadius {
            get {
                return this.outerRadiusField;
            }
            set {
                this.outerRadiusField = value;
            }
        }
    }
}
