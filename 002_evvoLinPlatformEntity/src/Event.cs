using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Linq;
using System.CodeDom.Compiler;

namespace evvoLin.Platform.Entity
{
    /// <remarks/>
    [GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [SerializableAttribute()]
    [XmlRootAttribute(Namespace = "", IsNullable = true)]
    public class Event : Bindable
    {
        
        private List<Param> paramsField;
        
        private string nameField;

        public Event()
        {
            this.paramsField = new List<Param>();
        }

        /// <remarks/>
        [XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public List<Param> Params
        {
            get
            {
                return this.paramsField;
            }
            set
            {
                this.paramsField = value;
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
            var clone = new Event();
            CloneFields(clone);
            return clone;
        }

        protected override void CloneFields(Bindable bindable)
        {
            base.CloneFields(bindable);
            var clone = (Event)bindable;
            foreach (var item in Params)
            {
                var clonedChild = item.Clone();
                clone.Params.Add((Param)clonedChild);
            }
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
            children.AddRange(
                from child in Params
                select (Bindable)child);
            return children;
        }

        public override void Remove(Bindable bindable)
        {
            if (bindable is Param && Params.Contains((Param)bindable)) {
                Params.Remove((Param)bindable);
            } else {
                base.Remove(bindable);
            }
        }

        public override void AddAfter(Bindable bindable, Bindable forAdd)
        {
            if (bindable is Param && Params.Contains((Param)bindable)) {
                Params.Add((Param)forAdd);
            } else {
                base.AddAfter(bindable, forAdd);
            }
        }
    }
}
