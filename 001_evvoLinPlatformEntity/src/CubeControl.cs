using System.Xml.Serialization;

namespace evvoLin.Platform.Entity
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = true)]
    public class CubeControl : Control
    {

        private System.Collections.Generic.List<CubeRate> cubeRatesField;

        private System.Collections.Generic.List<CubePart> cubePartsField;

        private Event eventField;

        private bool isWideScreenField;

        private string subtitleField;

        private string titleField;

        private string unitField;

        public CubeControl()
        {
            this.cubePartsField = new System.Collections.Generic.List<CubePart>();
            this.cubeRatesField = new System.Collections.Generic.List<CubeRate>();
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public System.Collections.Generic.List<CubeRate> CubeRates
        {
            get
            {
                return this.cubeRatesField;
            }
            set
            {
                this.cubeRatesField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public System.Collections.Generic.List<CubePart> CubeParts
        {
            get
            {
                return this.cubePartsField;
            }
            set
            {
                this.cubePartsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event Event
        {
            get
            {
                return this.eventField;
            }
            set
            {
                this.eventField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsWideScreen
        {
            get
            {
                return this.isWideScreenField;
            }
            set
            {
                this.isWideScreenField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Subtitle
        {
            get
            {
                return this.subtitleField;
            }
            set
            {
                this.subtitleField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Title
        {
            get
            {
                return this.titleField;
            }
            set
            {
                this.titleField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Unit
        {
            get
            {
                return this.unitField;
            }
            set
            {
                this.unitField = value;
            }
        }
    }
}
