using System.Xml.Serialization;

namespace evvoLin.Platform.Entity
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = true)]
    public class DartsSector : Bindable
    {

        private System.Collections.Generic.List<Event> dartsImageClickField;

        private System.Collections.Generic.List<DartsSection> dartsSectionField;

        private System.Collections.Generic.List<DartsSection> wrongScheduleSectionsField;

        private System.Collections.Generic.List<DartsBar> dartsBarField;

        private Event eventField;

        private bool showImageField;

        private bool highLoadedField;

        private bool highLoadedFieldSpecified;

        private string countField;

        private string dartsSectionMaxField;

        private string sectorKeyField;

        private string titleField;

        public DartsSector()
        {
            this.dartsBarField = new System.Collections.Generic.List<DartsBar>();
            this.wrongScheduleSectionsField = new System.Collections.Generic.List<DartsSection>();
            this.dartsSectionField = new System.Collections.Generic.List<DartsSection>();
            this.dartsImageClickField = new System.Collections.Generic.List<Event>();
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public System.Collections.Generic.List<Event> DartsImageClick
        {
            get
            {
                return this.dartsImageClickField;
            }
            set
            {
                this.dartsImageClickField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("DartsSection", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<DartsSection> DartsSection
        {
            get
            {
                return this.dartsSectionField;
            }
            set
            {
                this.dartsSectionField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("WrongScheduleSections", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<DartsSection> WrongScheduleSections
        {
            get
            {
                return this.wrongScheduleSectionsField;
            }
            set
            {
                this.wrongScheduleSectionsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("DartsBar", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<DartsBar> DartsBar
        {
            get
            {
                return this.dartsBarField;
            }
            set
            {
                this.dartsBarField = value;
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
        public bool ShowImage
        {
            get
            {
                return this.showImageField;
            }
            set
            {
                this.showImageField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool HighLoaded
        {
            get
            {
                return this.highLoadedField;
            }
            set
            {
                this.highLoadedField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HighLoadedSpecified
        {
            get
            {
                return this.highLoadedFieldSpecified;
            }
            set
            {
                this.highLoadedFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Count
        {
            get
            {
                return this.countField;
            }
            set
            {
                this.countField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DartsSectionMax
        {
            get
            {
                return this.dartsSectionMaxField;
            }
            set
            {
                this.dartsSectionMaxField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SectorKey
        {
            get
            {
                return this.sectorKeyField;
            }
            set
            {
                this.sectorKeyField = value;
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
    }
}
