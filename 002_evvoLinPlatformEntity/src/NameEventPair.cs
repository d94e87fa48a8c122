namespace evvoLin.Platform.Entity {
    using System.Xml.Serialization;
    using System.Collections.Generic;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public class NameEventPair : Bindable {
        
        private Event eventField;
        
        private string nameField;
        
        public NameEventPair() {
            this.eventField = new Event();
        }

        public override Bindable Clone()
        {
            var cloned = new NameEventPair();
            CloneFields(cloned);
            return cloned;
        }
        protected override void CloneFields(Bindable bindable)
        {
            base.CloneFields(bindable);
            var nameEventPair = (NameEventPair)bindable;
            if (this.Event != null) 
            { 
                nameEventPair.Event = (Event)this.Event.Clone();
            }
            nameEventPair.Name = this.Name; 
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
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        public override void SetProperty(string name, string value) {
            switch (name) { 
                case "Name": Name = value; return; 
                default: 
                    base.SetProperty(name, value); 
                    return; 
            } 
        }

        public override  List<Bindable> GetChildrenElements()
        {
			List<Bindable> ret =  GetChildren();
            return ret; 
        }

        protected override  List<Bindable> GetChildren()
        {
            List<Bindable> ret =  base.GetChildren();
			ret.Add(this.Event);
			return ret; 
        }

        public override void Remove(Bindable bindable)
        {
            if (bindable.Equals(this.Event))
            {
                this.Event = new Event();
                return;
            }
            base.Remove(bindable); 
        }

        public override void AddAfter(Bindable bindable, Bindable forAdd)
        {
            base.AddAfter(bindable, forAdd); 
        }
    }
}
