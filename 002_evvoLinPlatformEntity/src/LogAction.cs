#pragma warning disable 1591

namespace evvoLin.Platform.Entity {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public partial class LogAction : EventHandlerAction 
    {
        
        private string categoryField;
        
        private string actionField;
        
        private string nameField;
        
        private string valueField;
        
        public override Bindable Clone()
        {
            var clone = new LogAction();
            CloneFields(clone);
            return clone;
        }
        
        protected override void CloneFields(Bindable bindable)
        {
            base.CloneFields(bindable);
            var item = (LogAction)bindable;
            
            item.Category = this.Category;
            
            item.Action = this.Action;
            
            item.Name = this.Name;
            
            item.Value = this.Value;
        }
        
        public override void SetProperty(string name, string value)
        {
            switch (name)
            {
                case "Category":
                    Category = value;
                    return;
                case "Action":
                    Action = value;
                    return;
                case "Name":
                    Name = value;
                    return;
                case "Value":
                    Value = value;
                    return;
            } 
            base.SetProperty(name, value);
        }
        
        public override System.Collections.Generic.List<Bindable> GetChildrenElements()
        {
            var bindables = GetChildren();
            return bindables;
        }
        
        protected override System.Collections.Generic.List<Bindable> GetChildren()
        {
            var bindables = (base.GetChildren());
            
            return bindables;
        }
        
        public override void Remove(Bindable bindable)
        {
            base.Remove(bindable);
        }

        public override void AddAfter(Bindable bindable, Bindable forAdd)
        {
            base.AddAfter(bindable, forAdd);
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Category {
            get {
                return this.categoryField;
            }
            set {
                this.categoryField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Action {
            get {
                return this.actionField;
            }
            set {
                this.actionField = value;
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
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
}
#pragma warning restore 1591
