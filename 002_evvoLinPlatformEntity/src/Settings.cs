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
    public class Settings : Element
    {
        
        private List<Setting> settingField;

        public Settings()
        {
            this.settingField = new List<Setting>();
        }

        /// <remarks/>
        [XmlElementAttribute("Setting", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<Setting> Setting
        {
            get
            {
                return this.settingField;
            }
            set
            {
                this.settingField = value;
            }
        }

        public override Bindable Clone()
        {
            var clone = new Settings();
            CloneFields(clone);
            return clone;
        }

        protected override void CloneFields(Bindable bindable)
        {
            base.CloneFields(bindable);
            var clone = (Settings)bindable;
            foreach (var item in Setting)
            {
                var clonedChild = item.Clone();
                clone.Setting.Add((Setting)clonedChild);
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
                from child in Setting
                select (Bindable)child);
            return children;
        }

        public override void Remove(Bindable bindable)
        {
            if (bindable is Setting && Setting.Contains((Setting)bindable)) {
                Setting.Remove((Setting)bindable);
            } else {
                base.Remove(bindable);
            }
        }

        public override void AddAfter(Bindable bindable, Bindable forAdd)
        {
            if (bindable is Setting && Setting.Contains((Setting)bindable)) {
                Setting.Add((Setting)forAdd);
            } else {
                base.AddAfter(bindable, forAdd);
            }
        }
    }
}
