using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
namespace evvoLin.Platform.Entity {
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Control))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Settings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DataSourceControl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CacheControl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WidgetControl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Widget))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Template))]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public class Element : Bindable , IElement , IElementItems {

        private System.Collections.Generic.List<object> items1Field;

        public Element() {
            this.items1Field = new System.Collections.Generic.List<object>();
        }

        public override Bindable Clone() {
            var clone = new Element();
            CloneFields(clone);
            return clone;
        }

        protected override void CloneFields(Bindable bindable) {
            base.CloneFields(bindable);
            var clone = (Element)bindable;
            foreach (var item in this.Items)
                clone.Items.Add(((Bindable)item).Clone());
        }

        public override void SetProperty(string name, string value) {
            base.SetProperty(name, value);
        }

        public override List<Bindable> GetChildrenElements() {
            return GetChildren();
        }

        protected override List<Bindable> GetChildren() {
            var children = base.GetChildren();
            children.AddRange(this.Items.Select(c => (Bindable)c));
            return children;
        }

        public override void Remove(Bindable bindable) {
            if (bindable != null && this.Items.Contains(bindable)) {
                this.Items.Remove(bindable);
                return;
            }
            base.Remove(bindable);
        }

        public override void AddAfter(Bindable bindable, Bindable forAdd) {
            if (bindable is Element && this.Items.Contains(bindable)) {
                this.Items.Add((Element)forAdd);
                return;
            }
            base.AddAfter(bindable, forAdd);
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public IEnumerable<IElement> Children {
            get {
                return Items.Select(c => (IElement)c);
            }
        }
        
        /// <remarks/>
        public System.Collections.Generic.List<object> Items {
            get {
                return this.items1Field;
            }
            set {
                this.items1Field = value;
            }
        }
    }
}
