#pragma warning disable 1591

namespace evvoLin.Platform.Entity
{
    using System;
    using System.Linq;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public partial class Template : Element
    {
        
        private System.Collections.Generic.List<EventHandler> eventHandlerField;
        
        private string nameField;
        
        public override Bindable Clone()
        {
            var clone = new Template();
            CloneFields(clone);
            return clone;
        }

        protected override void CloneFields(Bindable bindable)
        {
            base.CloneFields(bindable);
            var item = (Template)bindable;
            foreach (var eventHandlerorModifyorSetorCommandorLog in this.EventHandler)
            {
                var cloneEventHandlerorModifyorSetorCommandorLog = (EventHandler)eventHandlerorModifyorSetorCommandorLog.Clone();
                item.EventHandler.Add(cloneEventHandlerorModifyorSetorCommandorLog);
            }
            
            item.Name = this.Name;
        }
        
        public override void SetProperty(string name, string value)
        {
            switch (name)
            {
                case "Name":
                    Name = value;
                    return;
            } 
            base.SetProperty(name, value);
        }
        
        public override List<Bindable> GetChildrenElements()
        {
            var bindables = GetChildren();
            return bindables;
        }
        
        protected override List<Bindable> GetChildren()
        {
            var bindables = (base.GetChildren());
            
            bindables.AddRange(this.EventHandler.Select(c => c as Bindable));
            
            return bindables;
        }
        
        public override void Remove(Bindable bindable)
        {
            if (bindable is EventHandler && this.EventHandler.Contains(bindable as EventHandler)) {
                this.EventHandler.Remove(bindable as EventHandler);
                return;
            }
            base.Remove(bindable);
        }

        public override void AddAfter(Bindable bindable, Bindable forAdd)
        {
            if (bindable is EventHandler && this.EventHandler.Contains(bindable as EventHandler))
            {
                this.EventHandler.Add(forAdd as EventHandler);
                return;
            }
            base.AddAfter(bindable, forAdd);
        }
        /// <remarks/>
        public Template() {
            this.eventHandlerField = new System.Collections.Generic.List<EventHandler>();
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("EventHandler", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<EventHandler> EventHandler {
            get {
                return this.eventHandlerField;
            }
            set {
                this.eventHandlerField = value;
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
#pragma warning restore 1591
