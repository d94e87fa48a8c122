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
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public class EventHandler : Bindable
    {
        private System.Collections.Generic.List<EventHandlerAction> items1Field;

        private string nameField;

        public EventHandler() {
            this.items1Field = new System.Collections.Generic.List<EventHandlerAction>();
        }

        public override Bindable Clone() {
            var clone = new EventHandler();
            CloneFields(clone);
            return clone;
        }

        protected override void CloneFields(Bindable bindable) {
            base.CloneFields(bindable);
            var clone = (EventHandler)bindable;
            foreach (var action in this.Items)
                clone.Items.Add((EventHandlerAction)action.Clone());
            clone.Name = this.Name;
        }

        public override void SetProperty(string name, string value) {
            if (name == "Name") {
                this.Name = value;
                return;
            }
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
            if (bindable is EventHandlerAction && this.Items.Contains((EventHandlerAction)bindable)) {
                this.Items.Remove((EventHandlerAction)bindable);
                return;
            }
            base.Remove(bindable);
        }

        public override void AddAfter(Bindable bindable, Bindable forAdd) {
            if (bindable is EventHandlerAction && this.Items.Contains((EventHandlerAction)bindable)) {
                this.Items.Add((EventHandlerAction)forAdd);
                return;
            }
            base.AddAfter(bindable, forAdd);
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Cache", typeof(Cache), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlElementAttribute("Request", typeof(Request), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlElementAttribute("Set", typeof(Set), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlElementAttribute("LogAction", typeof(LogAction), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlElementAttribute("Command", typeof(Command), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlElementAttribute("Animate", typeof(Animate), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlElementAttribute("EventHandlerAction", typeof(EventHandlerAction), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<EventHandlerAction> Items {
            get {
                return this.items1Field;
            }
            set {
                this.items1Field = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }
}
