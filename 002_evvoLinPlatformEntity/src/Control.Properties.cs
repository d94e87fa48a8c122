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
    [XmlIncludeAttribute(typeof(CacheControl))]
    [XmlIncludeAttribute(typeof(WidgetControl))]
    [XmlRootAttribute(Namespace = "", IsNullable = true)]
    public partial class Control : Element, IControl
    {
        
        private Transform transformField;
        
        private List<NameEventPair> helpEventsField;
        
        private bool staticField;
        
        private bool visibleField;
        
        private bool lazyField;
        
        private string backgroundField;
        
        private string idField;
        
        private string styleField;

        public Control()
        {
            this.helpEventsField = new List<NameEventPair>();
            this.transformField = new Transform();
            this.visibleField = true;
        }

        /// <remarks/>
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Transform Transform
        {
            get
            {
                return this.transformField;
            }
            set
            {
                this.transformField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute("HelpEvents", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<NameEventPair> HelpEvents
        {
            get
            {
                return this.helpEventsField;
            }
            set
            {
                this.helpEventsField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public bool Static
        {
            get
            {
                return this.staticField;
            }
            set
            {
                this.staticField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public bool Visible
        {
            get
            {
                return this.visibleField;
            }
            set
            {
                this.visibleField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public bool Lazy
        {
            get
            {
                return this.lazyField;
            }
            set
            {
                this.lazyField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Background
        {
            get
            {
                return this.backgroundField;
            }
            set
            {
                this.backgroundField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string ID
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Style
        {
            get
            {
                return this.styleField;
            }
            set
            {
                this.styleField = value;
            }
        }

        public override Bindable Clone()
        {
            // The generated controls (001) have no Clone of their own: the copy keeps the runtime
            // type and the control's own values, and the parts below are cloned afresh.
            var clone = (Control)MemberwiseClone();
            clone.Instructions = new List<Instruction>();
            clone.Items = new List<object>();
            clone.HelpEvents = new List<NameEventPair>();
            CloneFields(clone);
            return clone;
        }

        protected override void CloneFields(Bindable bindable)
        {
            base.CloneFields(bindable);
            var clone = (Control)bindable;
            if (Transform != null)
            {
                clone.Transform = (Transform)Transform.Clone();
            }
            foreach (var item in HelpEvents)
            {
                var clonedChild = item.Clone();
                clone.HelpEvents.Add((NameEventPair)clonedChild);
            }
            clone.Static = Static;
            clone.Visible = Visible;
            clone.Lazy = Lazy;
            clone.Background = Background;
            clone.ID = ID;
            clone.Style = Style;
        }

        public override void SetProperty(string name, string value)
        {
            string propName = name;
            switch (propName)
            {
                case "Static": this.Static = Boolean.Parse(value); break;
                case "Visible": this.Visible = Boolean.Parse(value); break;
                case "Lazy": this.Lazy = Boolean.Parse(value); break;
                case "Background": this.Background = value; break;
                case "ID": this.ID = value; break;
                case "Style": this.Style = value; break;
                default:
                    // The generated controls (001) have no SetProperty of their own: a Bind sets
                    // their attributes by name.
                    var property = GetType().GetProperty(name);
                    if (property != null && property.CanWrite && property.DeclaringType.IsSubclassOf(typeof(Control)))
                        property.SetValue(this, property.PropertyType.IsEnum ? Enum.Parse(property.PropertyType, value) : Convert.ChangeType(value, property.PropertyType, System.Globalization.CultureInfo.InvariantCulture), null);
                    else
                        base.SetProperty(name, value);
                    break;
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
            children.Add(Transform);
            children.AddRange(
                from child in HelpEvents
                select (Bindable)child);
            return children;
        }

        public override void Remove(Bindable bindable)
        {
            if (bindable.Equals(Transform)) {
                Transform = new Transform();
            } else if (bindable is NameEventPair && HelpEvents.Contains((NameEventPair)bindable)) {
                HelpEvents.Remove((NameEventPair)bindable);
            } else {
                base.Remove(bindable);
            }
        }

        public override void AddAfter(Bindable bindable, Bindable forAdd)
        {
            if (bindable is NameEventPair && HelpEvents.Contains((NameEventPair)bindable)) {
                HelpEvents.Add((NameEventPair)forAdd);
            } else {
                base.AddAfter(bindable, forAdd);
            }
        }
    }
}
