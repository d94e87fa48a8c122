namespace evvoLin.Platform.Entity
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DishSingleGraphControl : Control {

        private DishGraph dishGraphField;

        public DishSingleGraphControl()
        {
            this.dishGraphField = new DishGraph();
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DishGraph DishGraph {
            get {
                return this.dishGraphField;
            }
            set {
                this.dishGraphField = value;
            }
        }
    }

}
