using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using System.CodeDom.Compiler;

namespace evvoLin.Platform.Entity
{
    /// <remarks/>
    [GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [SerializableAttribute()]
    [XmlRootAttribute(Namespace = "", IsNullable = true)]
    public partial class DataSourceControl
    {
        
        private Text dataField;
        
        private string nameField;

        public DataSourceControl()
        {
            this.dataField = new Text();
        }

        /// <remarks/>
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Text Data
        {
            get
            {
                return this.dataField;
            }
            set
            {
                this.dataField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        public override Bindable Clone()
        {
            var clone = new DataSourceControl();
            CloneFields(clone);
            return clone;
        }

        protected override void CloneFields(Bindable bindable)
        {
            base.CloneFields(bindable);
            var clone = (DataSourceControl)bindable;
            clone.Data = Data;
            clone.Name = Name;
        }

        public override void SetProperty(string name, string value)
        {
            string propName = name;
            switch (propName)
            {
                case "Name": this.Name = value; break;
                default: base.SetProperty(name, value); break;
            }
        }

        public override List<Bindable> GetChildrenElements()
        {
            var children = GetChildren();
            return children;
        }

        protected override List<Bindable> GetChildren()
        {
            var children = base.GetChildren();
            return children;
        }

        public override void Remove(Bindable bindable)
        {
            base.Remove(bindable);
        }

        public override void AddAfter(Bindable bindable, Bindable forAdd)
        {
            base.AddAfter(bindable, forAdd);
        }
    }
}
