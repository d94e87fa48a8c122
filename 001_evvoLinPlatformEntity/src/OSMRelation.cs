using System;
using System.Xml.Serialization;
using System.Xml.Serialization;
using System;
using System.Collections.Generic;

namespace evvoLin.Platform.Entity
{
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    
    public class OSMRelation : Bindable {
        
        private System.Collections.Generic.List <string> oSMInnerWaysField;
        
        private System.Collections.Generic.List <string> oSMOuterWaysField;
        
        private string idField;
        
        public OSMRelation() {
            this.oSMOuterWaysField = new System.Collections.Generic.List <string>();
            this.oSMInnerWaysField = new System.Collections.Generic.List <string>();
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("OSMInnerWays", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List <string> OSMInnerWays {
            get {
                return this.oSMInnerWaysField;
            }
            set {
                this.oSMInnerWaysField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("OSMOuterWays", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List <string> OSMOuterWays {
            get {
                return this.oSMOuterWaysField;
            }
            set {
                this.oSMOuterWaysField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
}
