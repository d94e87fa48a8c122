#pragma warning disable 1591

namespace evvoLin.Platform.Entity {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public partial class Set : EventHandlerAction 
    {
        public override Bindable Clone()
        {
            var clone = new Set();
            CloneFields(clone);
            return clone;
        }
        
        protected override void CloneFields(Bindable bindable)
        {
            base.CloneFields(bindable);
            var item = (Set)bindable;
            
        }
        
        public override void SetProperty(string name, string value)
        {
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
    }
}
#pragma warning restore 1591
