using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
namespace evvoLin.Platform.Entity {
    using System;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Request))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Set))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Cache))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Command))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Animate))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LogAction))]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public class EventHandlerAction : Bindable
    {
        private System.Collections.Generic.List<Param> paramsField;

        public EventHandlerAction() {
            this.paramsField = new System.Collections.Generic.List<Param>();
        }

        public override Bindable Clone() {
            var clone = new EventHandlerAction();
            CloneFields(clone);
            return clone;
        }

        protected override void CloneFields(Bindable bindable) {
            base.CloneFields(bindable);
            var clone = (EventHandlerAction)bindable;
            foreach (var param in this.Params)
                clone.Params.Add((Param)param.Clone());
        }

        public override void SetProperty(string name, string value) {
            base.SetProperty(name, value);
        }

        public override List<Bindable> GetChildrenElements() {
            return GetChildren();
        }

        protected override List<Bindable> GetChildren() {
            var children = base.GetChildren();
            children.AddRange(this.Params.Select(c => (Bindable)c));
            return children;
        }

        public override void Remove(Bindable bindable) {
            if (bindable is Param && this.Params.Contains((Param)bindable)) {
                this.Params.Remove((Param)bindable);
                return;
            }
            base.Remove(bindable);
        }

        public override void AddAfter(Bindable bindable, Bindable forAdd) {
            if (bindable is Param && this.Params.Contains((Param)bindable)) {
                this.Params.Add((Param)forAdd);
                return;
            }
            base.AddAfter(bindable, forAdd);
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Param> Params {
            get {
                return this.paramsField;
            }
            set {
                this.paramsField = value;
            }
        }
    }
}
