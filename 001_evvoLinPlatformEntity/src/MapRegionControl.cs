using System;
using System.Xml.Serialization;
using System;
using System.Collections.Generic;


namespace evvoLin.Platform.Entity
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = true)]
    public class MapRegionControl : Control
    {

        private Event eventField;

        private System.Collections.Generic.List<OSMNode> nodesField;

        private System.Collections.Generic.List<OSMWay> waysField;

        private System.Collections.Generic.List<OSMRelation> relationsField;

        private ColorARGB fillColourField;

        private string titleField;

        public MapRegionControl()
        {
            this.fillColourField = new ColorARGB();
            this.relationsField = new System.Collections.Generic.List<OSMRelation>();
            this.waysField = new System.Collections.Generic.List<OSMWay>();
            this.nodesField = new System.Collections.Generic.List<OSMNode>();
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
        [System.Xml.Serialization.XmlElementAttribute("Nodes", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<OSMNode> Nodes
        {
            get
            {
                return this.nodesField;
            }
            set
            {
                this.nodesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Ways", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<OSMWay> Ways
        {
            get
            {
                return this.waysField;
            }
            set
            {
                this.waysField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Relations", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<OSMRelation> Relations
        {
            get
            {
                return this.relationsField;
            }
            set
            {
                this.relationsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB FillColour
        {
            get
            {
                return this.fillColourField;
            }
            set
            {
                this.fillColourField = value;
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
