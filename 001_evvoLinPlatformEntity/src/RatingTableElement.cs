namespace evvoLin.Platform.Entity {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RatingTableNameBox))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RatingTableColumn))]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public abstract class RatingTableElement : Bindable {
        
        private Event eventField;
        
        private string idField;
        
        private string relativeIdsField;
        
        private string paddingField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event Event {
            get {
                return this.eventField;
            }
            set {
                this.eventField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RelativeIds {
            get {
                return this.relativeIdsField;
            }
            set {
                this.relativeIdsField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Padding {
            get {
                return this.paddingField;
            }
            set {
                this.paddingField = value;
            }
        }
    }
}
