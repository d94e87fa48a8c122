using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using evvoLin.Platform.Entity.Language;
namespace evvoLin.Platform.Entity {

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class Response : Bindable, ISize {

        private System.Collections.Generic.List<Widget> widgetField;

        private System.Collections.Generic.List<Template> templateField;

        private int size;

        public Response() {
            this.templateField = new System.Collections.Generic.List<Template>();
            this.widgetField = new System.Collections.Generic.List<Widget>();
        }

        public override Bindable Clone() {
            var clone = new Response();
            CloneFields(clone);
            return clone;
        }

        protected override void CloneFields(Bindable bindable) {
            base.CloneFields(bindable);
            var clone = (Response)bindable;
            clone.Size = this.Size;
            foreach (var widget in this.Widget)
                clone.Widget.Add((Widget)widget.Clone());
            foreach (var template in this.Template)
                clone.Template.Add((Template)template.Clone());
        }

        public override void SetProperty(string name, string value) {
            base.SetProperty(name, value);
        }

        public override List<Bindable> GetChildrenElements() {
            return GetChildren();
        }

        protected override List<Bindable> GetChildren() {
            var children = base.GetChildren();
            children.AddRange(this.Widget.Select(c => (Bindable)c));
            children.AddRange(this.Template.Select(c => (Bindable)c));
            return children;
        }

        public override void Remove(Bindable bindable) {
            if (bindable is Widget && this.Widget.Contains((Widget)bindable)) {
                this.Widget.Remove((Widget)bindable);
                return;
            }
            if (bindable is Template && this.Template.Contains((Template)bindable)) {
                this.Template.Remove((Template)bindable);
                return;
            }
            base.Remove(bindable);
        }

        public override void AddAfter(Bindable bindable, Bindable forAdd) {
            if (bindable is Widget && this.Widget.Contains((Widget)bindable)) {
                this.Widget.Add((Widget)forAdd);
                return;
            }
            if (bindable is Template && this.Template.Contains((Template)bindable)) {
                this.Template.Add((Template)forAdd);
                return;
            }
            base.AddAfter(bindable, forAdd);
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Widget", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Widget> Widget {
            get {
                return this.widgetField;
            }
            set {
                this.widgetField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Template", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Template> Template {
            get {
                return this.templateField;
            }
            set {
                this.templateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Size {
            get {
                return size;
            }
            set {
                size = value;
            }
        }

        /// <remarks/>
        [NonSerialized()]
        private readonly List<string> source = new List<string>();

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public List<string> Source
        {
            get
            {
                return source;
            }
        }
    }
}
