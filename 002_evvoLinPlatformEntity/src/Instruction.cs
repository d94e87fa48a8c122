namespace evvoLin.Platform.Entity {
    using System.Xml.Serialization;
    using System.Collections.Generic;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SourceCode))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Include))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Bind))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Collection))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DataSource))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Debugger))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Declare))]
    public class Instruction : Bindable {
        

        public override Bindable Clone()
        {
            var cloned = new Instruction();
            CloneFields(cloned);
            return cloned;
        }
        protected override void CloneFields(Bindable bindable)
        {
            base.CloneFields(bindable);
            var instruction = (Instruction)bindable;
        }
        public override void SetProperty(string name, string value) {
            base.SetProperty(name, value); 
        }

        public override  List<Bindable> GetChildrenElements()
        {
			List<Bindable> ret =  GetChildren();
            return ret; 
        }

        protected override  List<Bindable> GetChildren()
        {
            List<Bindable> ret =  base.GetChildren();
			return ret; 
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
