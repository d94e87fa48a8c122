namespace evvoLin.Platform.Entity {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public class RequestControl : Element {
        
        private System.Collections.Generic.List<string> urlField;
        
        private string nameField;
        
        public RequestControl() {
            this.urlField = new System.Collections.Generic.List<string>();
        }
        
        // Element.Clone would give a plain Element: a bound layout keeps the request and its URLs.
        public override Bindable Clone() {
            var clone = new RequestControl();
            CloneFields(clone);
            clone.Url = new System.Collections.Generic.List<string>(this.Url);
            clone.Name = this.Name;
            return clone;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Url", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<string> Url {
            get {
                return this.urlField;
            }
            set {
                this.urlField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }
}
