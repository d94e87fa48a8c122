using System.Xml.Serialization;

namespace evvoLin.Platform.Entity
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = true)]
    public class DartsControl : Control
    {

        private ColorARGB centerColorField;

        private System.Collections.Generic.List<Event> dartsHandleZoomOutField;

        private System.Collections.Generic.List<Event> dartsHandleZoomInField;

        private System.Collections.Generic.List<Event> dartsHandleCenterClickField;

        private System.Collections.Generic.List<DartsSectorGroup> dartsSectorGroupField;

        private Event eventField;

        private bool zoomedField;

        private bool zoomedFieldSpecified;

        private bool renderToTextureField;

        private bool renderToTextureFieldSpecified;

        private string titleField;

        public DartsControl()
        {
            this.dartsSectorGroupField = new System.Collections.Generic.List<DartsSectorGroup>();
            this.dartsHandleCenterClickField = new System.Collections.Generic.List<Event>();
            this.dartsHandleZoomInField = new System.Collections.Generic.List<Event>();
            this.dartsHandleZoomOutField = new System.Collections.Generic.List<Event>();
            this.centerColorField = new ColorARGB();
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB CenterColor
        {
            get
            {
                return this.centerColorField;
            }
            set
            {
                this.centerColorField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public System.Collections.Generic.List<Event> DartsHandleZoomOut
        {
            get
            {
                return this.dartsHandleZoomOutField;
            }
            set
            {
                this.dartsHandleZoomOutField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public System.Collections.Generic.List<Event> DartsHandleZoomIn
        {
            get
            {
                return this.dartsHandleZoomInField;
            }
            set
            {
                this.dartsHandleZoomInField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public System.Collections.Generic.List<Event> DartsHandleCenterClick
        {
            get
            {
                return this.dartsHandleCenterClickField;
            }
            set
            {
                this.dartsHandleCenterClickField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("DartsSectorGroup", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<DartsSectorGroup> DartsSectorGroup
        {
            get
            {
                return this.dartsSectorGroupField;
            }
            set
            {
                this.dartsSectorGroupField = value;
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
        public bool Zoomed
        {
            get
            {
                return this.zoomedField;
            }
            set
            {
                this.zoomedField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ZoomedSpecified
        {
            get
            {
                return this.zoomedFieldSpecified;
            }
            set
            {
                this.zoomedFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool RenderToTexture
        {
            get
            {
                return this.renderToTextureField;
            }
            set
            {
                this.renderToTextureField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RenderToTextureSpecified
        {
            get
            {
                return this.renderToTextureFieldSpecified;
            }
            set
            {
                this.renderToTextureFieldSpecified = value;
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
