using System.Xml.Serialization;

namespace evvoLin.Platform.Entity
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = true)]
    public class DartsBar : Bindable
    {

        private System.Collections.Generic.List<ColorBarItem> colorBarItemField;

        private DartsBarType dartsBarTypeField;

        private bool dartsBarTypeFieldSpecified;

        public DartsBar()
        {
            this.colorBarItemField = new System.Collections.Generic.List<ColorBarItem>();
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ColorBarItem", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<ColorBarItem> ColorBarItem
        {
            get
            {
                return this.colorBarItemField;
            }
            set
            {
                this.colorBarItemField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public DartsBarType DartsBarType
        {
            get
            {
                return this.dartsBarTypeField;
            }
            set
            {
                this.dartsBarTypeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DartsBarTypeSpecified
        {
            get
            {
                return this.dartsBarTypeFieldSpecified;
            }
            set
            {
                this.dartsBarTypeFieldSpecified = value;
            }
        }
    }
}
