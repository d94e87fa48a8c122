using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
namespace evvoLin.Platform.Entity {
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public class FenceControl : Control {
        
        private System.Collections.Generic.List<LpuGraph> lpuGraphField;
        public FenceControl() {
            this.lpuGraphField = new System.Collections.Generic.List<LpuGraph>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("LpuGraph", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<LpuGraph> LpuGraph {
            get {
                return this.lpuGraphField;
            }
            set {
                this.lpuGraphField = value;
            }
        }
    }
}
