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
    public class CacheControl : Control
    {
        private List<Cache> cacheField;

        public CacheControl()
        {
            this.cacheField = new List<Cache>();
        }

        /// <remarks/>
        [XmlElementAttribute("Cache", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<Cache> Cache
        {
            get
            {
                return this.cacheField;
            }
            set
            {
                this.cacheField = value;
            }
        }

        public override Bindable Clone()
        {
            var clone = new CacheControl();
            CloneFields(clone);
            return clone;
        }

        protected override void CloneFields(Bindable bindable)
        {
            base.CloneFields(bindable);
            var clone = (CacheControl)bindable;
            foreach (var item in Cache)
            {
                var clonedChild = item.Clone();
                clone.Cache.Add((Cache)clonedChild);
            }
        }

        public override void SetProperty(string name, string value)
        {
            string propName = name;
            switch (propName)
            {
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
                from child in Cache
                select (Bindable)child);
            return children;
        }

        public override void Remove(Bindable bindable)
        {
            if (bindable is Cache && Cache.Contains((Cache)bindable)) {
                Cache.Remove((Cache)bindable);
            } else {
                base.Remove(bindable);
            }
        }

        public override void AddAfter(Bindable bindable, Bindable forAdd)
        {
            if (bindable is Cache && Cache.Contains((Cache)bindable)) {
                Cache.Add((Cache)forAdd);
            } else {
                base.AddAfter(bindable, forAdd);
            }
        }
    }
}
