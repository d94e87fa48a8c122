namespace evvoLin.Platform.Entity
{
    using System.Xml.Serialization;
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DishGraphControl : Control {

        private Event eventField;

        private System.Collections.Generic.List<DishGraph> dishGraphField;

        private bool isWideScreenField;

        private string workingTitleField;

        private string grayTitleField;

        private string blueTitleField;

        private string greenTitleField;

        private string collectionNameField;

        private string mainGraphIDField;

        public DishGraphControl()
        {
            this.dishGraphField = new System.Collections.Generic.List<DishGraph>();
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event Event {
            get {
                return this.eventField;
            }
            set {
                this.eventField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("DishGraph", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<DishGraph> DishGraph {
            get {
                return this.dishGraphField;
            }
            set {
                this.dishGraphField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsWideScreen {
            get {
                return this.isWideScreenField;
            }
            set {
                this.isWideScreenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string WorkingTitle {
            get {
                return this.workingTitleField;
            }
            set {
                this.workingTitleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string GrayTitle {
            get {
                return this.grayTitleField;
            }
            set {
                this.grayTitleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BlueTitle {
            get {
                return this.blueTitleField;
            }
            set {
                this.blueTitleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string GreenTitle {
            get {
                return this.greenTitleField;
            }
            set {
                this.greenTitleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CollectionName {
            get {
                return this.collectionNameField;
            }
            set {
                this.collectionNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string MainGraphID {
            get {
                return this.mainGraphIDField;
            }
            set {
                this.mainGraphIDField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DishGraph : Bindable {

        private System.Collections.Generic.List<DishGraphValue> dishGraphValueField;

        private System.Collections.Generic.List<Event> dishGraphHandleCloseField;

        private System.Collections.Generic.List<Event> dishGraphHandleClickField;

        private float maxField;

        private Event eventField;

        private int lineIntervalField;

        private string smallTitleField;

        private string nameField;

        private string idField;

        public DishGraph()
        {
            this.dishGraphHandleClickField = new System.Collections.Generic.List<Event>();
            this.dishGraphHandleCloseField = new System.Collections.Generic.List<Event>();
            this.dishGraphValueField = new System.Collections.Generic.List<DishGraphValue>();
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("DishGraphValue", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<DishGraphValue> DishGraphValue {
            get {
                return this.dishGraphValueField;
            }
            set {
                this.dishGraphValueField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<Event> DishGraphHandleClose {
            get {
                return this.dishGraphHandleCloseField;
            }
            set {
                this.dishGraphHandleCloseField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<Event> DishGraphHandleClick {
            get {
                return this.dishGraphHandleClickField;
            }
            set {
                this.dishGraphHandleClickField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public float Max {
            get {
                return this.maxField;
            }
            set {
                this.maxField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event Event {
            get {
                return this.eventField;
            }
            set {
                this.eventField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int LineInterval {
            get {
                return this.lineIntervalField;
            }
            set {
                this.lineIntervalField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SmallTitle {
            get {
                return this.smallTitleField;
            }
            set {
                this.smallTitleField = value;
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DishGraphValue : Bindable {

        private float maxField;

        private string dateField;

        private float darkBlueTimeField;

        private float blueTimeField;
        
        private float darkGreenTimeField;

        private float greenTimeField;

        private float grayTimeField;

        private float workingTimeField;

        private int typeField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Max {
            get {
                return this.maxField;
            }
            set {
                this.maxField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Date {
            get {
                return this.dateField;
            }
            set {
                this.dateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float DarkBlueTime {
            get {
                return this.darkBlueTimeField;
            }
            set {
                this.darkBlueTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float BlueTime {
            get {
                return this.blueTimeField;
            }
            set {
                this.blueTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float DarkGreenTime {
            get {
                return this.darkGreenTimeField;
            }
            set {
                this.darkGreenTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float GreenTime {
            get {
                return this.greenTimeField;
            }
            set {
                this.greenTimeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float GrayTime {
            get {
                return this.grayTimeField;
            }
            set {
                this.grayTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float WorkingTime {
            get {
                return this.workingTimeField;
            }
            set {
                this.workingTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
    }

    
}
