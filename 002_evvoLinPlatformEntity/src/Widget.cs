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
    public class Widget : Element
    {
        private System.Collections.Generic.List<EventHandler> eventHandlerField;

        private System.Collections.Generic.List<Param> paramsField;

        private Event eventField;

        private WidgetType widgetTypeField;

        private bool widgetTypeFieldSpecified;

        private System.DateTime expireDateField;

        private bool expireDateFieldSpecified;

        private string nameField;

        private BindingSideType bindingSideField;

        [NonSerialized()]
        private object locker = new object();

        public Widget() {
            this.eventField = new Event();
            this.paramsField = new System.Collections.Generic.List<Param>();
            this.eventHandlerField = new System.Collections.Generic.List<EventHandler>();
            this.bindingSideField = BindingSideType.Server;
        }

        public override Bindable Clone() {
            var clone = new Widget();
            CloneFields(clone);
            return clone;
        }

        protected override void CloneFields(Bindable bindable) {
            base.CloneFields(bindable);
            var clone = (Widget)bindable;
            foreach (var handler in this.EventHandler)
                clone.EventHandler.Add((EventHandler)handler.Clone());
            foreach (var param in this.Params)
                clone.Params.Add((Param)param.Clone());
            if (this.Event != null)
                clone.Event = (Event)this.Event.Clone();
            clone.WidgetType = this.WidgetType;
            clone.WidgetTypeSpecified = this.WidgetTypeSpecified;
            clone.ExpireDate = this.ExpireDate;
            clone.ExpireDateSpecified = this.ExpireDateSpecified;
            clone.Name = this.Name;
            clone.BindingSide = this.BindingSide;
        }

        public override void SetProperty(string name, string value) {
            switch (name) {
                case "WidgetType":
                    this.WidgetType = (WidgetType)Enum.Parse(typeof(WidgetType), value);
                    this.WidgetTypeSpecified = true;
                    return;
                case "WidgetTypeSpecified":
                    this.WidgetTypeSpecified = bool.Parse(value);
                    return;
                case "ExpireDate":
                    this.ExpireDate = Convert.ToDateTime(value);
                    this.ExpireDateSpecified = true;
                    return;
                case "ExpireDateSpecified":
                    this.ExpireDateSpecified = bool.Parse(value);
                    return;
                case "Name":
                    this.Name = value;
                    return;
                case "BindingSide":
                    this.BindingSide = (BindingSideType)Enum.Parse(typeof(BindingSideType), value);
                    return;
                default:
                    base.SetProperty(name, value);
                    return;
            }
        }

        public override List<Bindable> GetChildrenElements() {
            return GetChildren();
        }

        protected override List<Bindable> GetChildren() {
            var children = base.GetChildren();
            children.AddRange(this.EventHandler.Select(c => (Bindable)c));
            children.AddRange(this.Params.Select(c => (Bindable)c));
            children.Add(this.Event);
            return children;
        }

        public override void Remove(Bindable bindable) {
            if (bindable is EventHandler && this.EventHandler.Contains((EventHandler)bindable)) {
                this.EventHandler.Remove((EventHandler)bindable);
                return;
            }
            if (bindable is Param && this.Params.Contains((Param)bindable)) {
                this.Params.Remove((Param)bindable);
                return;
            }
            if (bindable.Equals(this.Event)) {
                this.Event = new Event();
                return;
            }
            base.Remove(bindable);
        }

        public override void AddAfter(Bindable bindable, Bindable forAdd) {
            if (bindable is EventHandler && this.EventHandler.Contains((EventHandler)bindable)) {
                this.EventHandler.Add((EventHandler)forAdd);
                return;
            }
            if (bindable is Param && this.Params.Contains((Param)bindable)) {
                this.Params.Add((Param)forAdd);
                return;
            }
            base.AddAfter(bindable, forAdd);
        }

        public void Clear() {
            lock (locker)
            {
                runtimeParams = null;
            }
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
        
        [NonSerialized()]
        private List<Param> runtimeParams;

        /// <remarks/>
        public List<Param> RuntimeParams
        {
            get
            {
                if (runtimeParams != null)
                    return runtimeParams;

                lock (locker)
                {
                    if (runtimeParams != null)
                        return runtimeParams;

                    var list = new List<Param>();
                    if (Params != null)
                        list.AddRange(Params.Select(c => new Param { Key = c.Key, Value = c.Value }));
                    runtimeParams = list;
                }
                return runtimeParams;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event Event {
            get {
                return this.eventField;
            }
            set {
                this.eventField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public WidgetType WidgetType {
            get {
                return this.widgetTypeField;
            }
            set {
                this.widgetTypeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WidgetTypeSpecified {
            get {
                return this.widgetTypeFieldSpecified;
            }
            set {
                this.widgetTypeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime ExpireDate {
            get {
                return this.expireDateField;
            }
            set {
                this.expireDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExpireDateSpecified {
            get {
                return this.expireDateFieldSpecified;
            }
            set {
                this.expireDateFieldSpecified = value;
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

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public BindingSideType BindingSide {
            get {
                return this.bindingSideField;
            }
            set {
                this.bindingSideField = value;
            }
        }
    }
}
