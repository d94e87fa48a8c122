using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using System;
using System.CodeDom.Compiler;

namespace evvoLin.Platform.Entity
{
    /// <remarks/>
    [GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [SerializableAttribute()]
    [XmlIncludeAttribute(typeof(Cache))]
    [XmlRootAttribute(Namespace = "", IsNullable = true)]
    public class Request : EventHandlerAction
    {

        private bool backgroundField;

        private bool disableCacheField;

        private bool disableCacheFieldSpecified;

        private RequestType requestTypeField;

        private BindingSideType bindingSideField;

        private System.DateTime expireDateField;

        private bool expireDateFieldSpecified;

        private WidgetType widgetTypeField;

        private bool widgetTypeFieldSpecified;

        private string nameField;

        private string addressField;

        private string idField;

        private string methodField;

        public Request()
        {
            this.requestTypeField = RequestType.Widget;
            this.bindingSideField = BindingSideType.Server;
            this.methodField = "Get";
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public bool Background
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
        public bool DisableCache
        {
            get
            {
                return this.disableCacheField;
            }
            set
            {
                this.disableCacheField = value;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool DisableCacheSpecified
        {
            get
            {
                return this.disableCacheFieldSpecified;
            }
            set
            {
                this.disableCacheFieldSpecified = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public RequestType RequestType
        {
            get
            {
                return this.requestTypeField;
            }
            set
            {
                this.requestTypeField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public BindingSideType BindingSide
        {
            get
            {
                return this.bindingSideField;
            }
            set
            {
                this.bindingSideField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public System.DateTime ExpireDate
        {
            get
            {
                return this.expireDateField;
            }
            set
            {
                this.expireDateField = value;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool ExpireDateSpecified
        {
            get
            {
                return this.expireDateFieldSpecified;
            }
            set
            {
                this.expireDateFieldSpecified = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public WidgetType WidgetType
        {
            get
            {
                return this.widgetTypeField;
            }
            set
            {
                this.widgetTypeField = value;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool WidgetTypeSpecified
        {
            get
            {
                return this.widgetTypeFieldSpecified;
            }
            set
            {
                this.widgetTypeFieldSpecified = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Address
        {
            get
            {
                return this.addressField;
            }
            set
            {
                this.addressField = value;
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
        public string Method
        {
            get
            {
                return this.methodField;
            }
            set
            {
                this.methodField = value;
            }
        }

        public override Bindable Clone()
        {
            var clone = new Request();
            CloneFields(clone);
            return clone;
        }

        protected override void CloneFields(Bindable bindable)
        {
            base.CloneFields(bindable);
            var clone = (Request)bindable;
            clone.Background = Background;
            clone.DisableCache = DisableCache;
            clone.DisableCacheSpecified = DisableCacheSpecified;
            clone.RequestType = RequestType;
            clone.BindingSide = BindingSide;
            clone.ExpireDate = ExpireDate;
            clone.ExpireDateSpecified = ExpireDateSpecified;
            clone.WidgetType = WidgetType;
            clone.WidgetTypeSpecified = WidgetTypeSpecified;
            clone.Name = Name;
            clone.Address = Address;
            clone.ID = ID;
            clone.Method = Method;
        }

        public override void SetProperty(string name, string value)
        {
            string propName = name;
            switch (propName)
            {
                case "Background": this.Background = Boolean.Parse(value); break;
                case "DisableCache": this.DisableCache = Boolean.Parse(value); this.DisableCacheSpecified = true; break;
                case "DisableCacheSpecified": this.DisableCacheSpecified = Boolean.Parse(value); break;
                case "RequestType": this.RequestType = (RequestType)Enum.Parse(typeof(RequestType), value); break;
                case "BindingSide": this.BindingSide = (BindingSideType)Enum.Parse(typeof(BindingSideType), value); break;
                case "ExpireDate": this.ExpireDate = Convert.ToDateTime(value); this.ExpireDateSpecified = true; break;
                case "ExpireDateSpecified": this.ExpireDateSpecified = Boolean.Parse(value); break;
                case "WidgetType": this.WidgetType = (WidgetType)Enum.Parse(typeof(WidgetType), value); this.WidgetTypeSpecified = true; break;
                case "WidgetTypeSpecified": this.WidgetTypeSpecified = Boolean.Parse(value); break;
                case "Name": this.Name = value; break;
                case "Address": this.Address = value; break;
                case "ID": this.ID = value; break;
                case "Method": this.Method = value; break;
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
            return children;
        }

        public override void Remove(Bindable bindable)
        {
            base.Remove(bindable);
        }

        public override void AddAfter(Bindable bindable, Bindable forAdd)
        {
            base.AddAfter(bindable, forAdd);
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [SerializableAttribute()]
    [XmlRootAttribute(Namespace = "", IsNullable = true)]
    public class Cache : Request
    {
        public override Bindable Clone()
        {
            var clone = new Cache();
            CloneFields(clone);
            return clone;
        }

        protected override void CloneFields(Bindable bindable)
        {
            base.CloneFields(bindable);
            var clone = (Cache)bindable;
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
            return children;
        }

        public override void Remove(Bindable bindable)
        {
            base.Remove(bindable);
        }

        public override void AddAfter(Bindable bindable, Bindable forAdd)
        {
            base.AddAfter(bindable, forAdd);
        }
    }
}
