namespace evvoLin.Platform.Entity {
    using System.Xml.Serialization;
    using System.Collections.Generic;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public class Include : Instruction {
        
        private string pathField;
        
        private BindingSideType bindingSideField;
        
        public Include() {
            this.bindingSideField = BindingSideType.Both;
        }

        public override Bindable Clone()
        {
            var cloned = new Include();
            CloneFields(cloned);
            return cloned;
        }
        protected override void CloneFields(Bindable bindable)
        {
            base.CloneFields(bindable);
            var include = (Include)bindable;
            include.Path = this.Path; 
            include.BindingSide = this.BindingSide; 
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Path {
            get {
                return this.pathField;
            }
            set {
                this.pathField = value;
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

         public override void SetProperty(string name, string value) {
             switch (name) {
                 case "Path": Path = value; return;
                 case "BindingSide": BindingSide = (BindingSideType) System.Enum.Parse(typeof (BindingSideType), value); return; 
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
