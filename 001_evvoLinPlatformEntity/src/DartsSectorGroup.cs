using System.Xml.Serialization;

namespace evvoLin.Platform.Entity
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = true)]
    public class DartsSectorGroup : Bindable
    {

        private System.Collections.Generic.List<DartsSector> dartsSectorField;

        private int indexField;

        public DartsSectorGroup()
        {
            this.dartsSectorField = new System.Collections.Generic.List<DartsSector>();
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("DartsSector", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<DartsSector> DartsSector
        {
            get
            {
                return this.dartsSectorField;
            }
            set
            {
                this.dartsSectorField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Index
        {
            get
            {
                return this.indexField;
            }
            set
            {
                this.indexField = value;
            }
        }
    }
}
