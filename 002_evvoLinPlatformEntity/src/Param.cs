namespace evvoLin.Platform.Entity {
    using System.Xml.Serialization;
    using System.Collections.Generic;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public class Param : Bindable {
        
        private string valueField;
        
        private string keyField;

        public override Bindable Clone()
        {
            var cloned = new Param();
            CloneFields(cloned);
            return cloned;
        }
        protected override void CloneFields(Bindable bindable)
        {
            base.CloneFields(bindable);
            var param = (Param)bindable;
            param.Value = this.Value; 
            param.Key = this.Key; 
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

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }

        public override void SetProperty(string name, string value) {
            switch (name) { 
                case "Value": Value = value; return; 
                case "Key": Key = value; return; 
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
