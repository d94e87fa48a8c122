namespace evvoLin.Platform.Entity {
    using System.Xml.Serialization;
    using System.Collections.Generic;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public class SourceCode : Instruction {
        
        private Text textField;
        
        private BindingSideType bindingSideField;
        
        private bool staticField;
        
        public SourceCode() {
            this.textField = new Text();
            this.bindingSideField = BindingSideType.Both;
        }

        public override Bindable Clone()
        {
            var cloned = new SourceCode();
            CloneFields(cloned);
            return cloned;
        }
        protected override void CloneFields(Bindable bindable)
        {
            base.CloneFields(bindable);
            var sourceCode = (SourceCode)bindable;
            sourceCode.Text = this.Text; 
            sourceCode.BindingSide = this.BindingSide; 
            sourceCode.Static = this.Static; 
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Text Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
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

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Static {
            get {
                return this.staticField;
            }
            set {
                this.staticField = value;
            }
        }

        public override void SetProperty(string name, string value) {
            switch (name) {
                case "BindingSide": BindingSide = (BindingSideType) System.Enum.Parse(typeof (BindingSideType), value); return;
                case "Static": Static = System.Boolean.Parse(value); return;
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
