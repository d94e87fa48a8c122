#pragma warning disable 1591

namespace evvoLin.Platform.Entity {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public partial class Command : EventHandlerAction 
    {
        
        private bool queueField;
        
        private string nameField;
        
        private string idField;
        
        public override Bindable Clone()
        {
            var clone = new Command();
            CloneFields(clone);
            return clone;
        }
        
        protected override void CloneFields(Bindable bindable)
        {
            base.CloneFields(bindable);
            var item = (Command)bindable;
            
            item.Queue = this.Queue;
            
            item.Name = this.Name;
            
            item.ID = this.ID;
        }
        
        public override void SetProperty(string name, string value)
        {
            switch (name)
            {
                case "Queue":
                    Queue = bool.Parse(value);
                    return;
                case "Name":
                    Name = value;
                    return;
                case "ID":
                    ID = value;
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
        public bool Queue {
            get {
                return this.queueField;
            }
            set {
                this.queueField = value;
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
        public string ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
}
#pragma warning restore 1591
