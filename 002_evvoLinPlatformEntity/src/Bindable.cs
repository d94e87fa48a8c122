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
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Column))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Setting))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Transform))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Event))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Param))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EventHandlerAction))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Set))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Command))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Animate))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LogAction))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Request))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DataRow))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EventHandler))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Element))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Settings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DataSourceControl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Control))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CacheControl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WidgetControl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Widget))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DataCell))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Response))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Filter))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Instruction))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Include))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SourceCode))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Collection))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DataSource))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Debugger))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Declare))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Cache))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Bind))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Template))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NameEventPair))]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public class Bindable
    {
        private List<Instruction> itemsField;

        private string conditionField;

        public Bindable() {
            this.itemsField = new List<Instruction>();
        }

        public virtual Bindable Clone() {
            var clone = new Bindable();
            CloneFields(clone);
            return clone;
        }

        public virtual void SetProperty(string name, string value) {
            switch (name) {
                case "Condition":
                    this.Condition = value;
                    break;
            }
        }

        public virtual List<Bindable> GetChildrenElements() {
            return GetChildren();
        }

        public string GetCondition() {
            return this.Condition;
        }

        public virtual void Remove(Bindable bindable) {
            foreach (var instruction in this.Instructions) {
                if (bindable.Equals(instruction)) {
                    this.Instructions.Remove(instruction);
                    return;
                }
            }
        }

        public virtual void AddAfter(Bindable bindable, Bindable forAdd) {
            if (this.Instructions.Contains((Instruction)bindable)) {
                this.Instructions.Add((Instruction)forAdd);
            }
        }

        protected virtual void CloneFields(Bindable bindable) {
            foreach (var instruction in this.Instructions)
                bindable.Instructions.Add((Instruction)instruction.Clone());
            bindable.Condition = this.Condition;
        }

        protected virtual List<Bindable> GetChildren() {
            var children = new List<Bindable>();
            children.AddRange(this.Instructions.Select(c => (Bindable)c));
            return children;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElement("Instruction", typeof(Instruction), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlElement("Declare", typeof(Declare), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlElement("Include", typeof(Include), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlElement("Collection", typeof(Collection), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlElement("DataSource", typeof(DataSource), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlElement("Debugger", typeof(Debugger), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlElement("SourceCode", typeof(SourceCode), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlElement("Bind", typeof(Bind), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<Instruction> Instructions {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Condition {
            get {
                return this.conditionField;
            }
            set {
                this.conditionField = value;
            }
        }
    }
}
