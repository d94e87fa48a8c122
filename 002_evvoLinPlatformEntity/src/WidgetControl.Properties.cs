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
    public partial class WidgetControl : Control
    {
        private List<Param> paramsField;

        private string nameField;

        private BindingSideType bindingSideField;

        private bool disableCacheField;

        private bool disableCacheFieldSpecified;

        public WidgetControl()
        {
            this.paramsField = new List<Param>();
            this.bindingSideField = BindingSideType.Server;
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

        /// <remarks/>
        [XmlAttributeAttribute()]
        public BindingSideType BindingSide
        {
            get
            {
                return this.bindingSideField;
            }
            set
            {
                this.bindingSideField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public bool DisableCache
        {
            get
            {
                return this.disableCacheField;
            }
            set
            {
                this.disableCacheField = value;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool DisableCacheSpecified
        {
            get
            {
                return this.disableCacheFieldSpecified;
            }
            set
            {
                this.disableCacheFieldSpecified = value;
            }
        }

        public override Bindable Clone()
        {
            var clone = new WidgetControl();
            CloneFields(clone);
            return clone;
        }

        protected override void CloneFields(Bindable bindable)
        {
            base.CloneFields(bindable);
            var clone = (WidgetControl)bindable;
            foreach (var item in Params)
            {
                var clonedChild = item.Clone();
                clone.Params.Add((Param)clonedChild);
            }
            clone.Name = Name;
            clone.BindingSide = BindingSide;
            clone.DisableCache = DisableCache;
            clone.DisableCacheSpecified = DisableCacheSpecified;
        }

        public override void SetProperty(string name, string value)
        {
            string propName = name;
            switch (propName)
            {
                case "Name": this.Name = value; break;
                case "BindingSide": this.BindingSide = (BindingSideType)Enum.Parse(typeof(BindingSideType), value); break;
                case "DisableCache": this.DisableCache = Boolean.Parse(value); this.DisableCacheSpecified = true; break;
                case "DisableCacheSpecified": this.DisableCacheSpecified = Boolean.Parse(value); break;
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
            if (bindable is Param && Params.Contains((Param)bindable))
            {
                Params.Remove((Param)bindable);
                return;
            }

            base.Remove(bindable);
        }

        public override void AddAfter(Bindable bindable, Bindable forAdd)
        {
            if (bindable is Param && Params.Contains((Param)bindable)) {
                Params.Add((Param)forAdd);
                return;
            }

            base.AddAfter(bindable, forAdd);
        }
    }
}
