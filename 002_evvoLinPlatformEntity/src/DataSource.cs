namespace evvoLin.Platform.Entity {
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using System.Linq;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public class DataSource : Instruction {
        
        private System.Collections.Generic.List<Filter> filterField;
        
        private System.Collections.Generic.List<Column> columnField;
        
        private string nameField;
        
        private string codeField;
        
        private string addressField;
        
        private string methodField;
        
        private bool disableCacheField;
        
        private bool disableCacheFieldSpecified;
        
        public DataSource() {
            this.columnField = new System.Collections.Generic.List<Column>();
            this.filterField = new System.Collections.Generic.List<Filter>();
            this.methodField = "Get";
        }

        public override Bindable Clone()
        {
            var cloned = new DataSource();
            CloneFields(cloned);
            return cloned;
        }
        protected override void CloneFields(Bindable bindable)
        {
            base.CloneFields(bindable);
            var dataSource = (DataSource)bindable;
            foreach (var f in this.Filter)
            {
                var cln = (Filter)f.Clone();
                dataSource.Filter.Add(cln);
            }
            foreach (var c in this.Column)
            {
                var cln = (Column)c.Clone();
                dataSource.Column.Add(cln);
            }
            dataSource.Name = this.Name; 
            dataSource.Code = this.Code; 
            dataSource.Address = this.Address; 
            dataSource.Method = this.Method; 
            dataSource.DisableCache = this.DisableCache; 
            dataSource.DisableCacheSpecified = this.DisableCacheSpecified; 
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Filter", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Filter> Filter {
            get {
                return this.filterField;
            }
            set {
                this.filterField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Column", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Column> Column {
            get {
                return this.columnField;
            }
            set {
                this.columnField = value;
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
        public string Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Address {
            get {
                return this.addressField;
            }
            set {
                this.addressField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Method {
            get {
                return this.methodField;
            }
            set {
                this.methodField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool DisableCache {
            get {
                return this.disableCacheField;
            }
            set {
                this.disableCacheField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DisableCacheSpecified {
            get {
                return this.disableCacheFieldSpecified;
            }
            set {
                this.disableCacheFieldSpecified = value;
            }
        }

        public override void SetProperty(string name, string value) {
            switch (name) { 
                case "Name": Name = value; return; 
                case "Code": Code = value; return; 
                case "Address": Address = value; return; 
                case "Method": Method = value; return; 
                case "DisableCache": DisableCache = System.Boolean.Parse(value); DisableCacheSpecified = true; return; 
                case "DisableCacheSpecified": DisableCacheSpecified = System.Boolean.Parse(value); return; 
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
            var bindables =  base.GetChildren();
			bindables.AddRange(from c in this.Filter select (Bindable)c);
			bindables.AddRange(from c in this.Column select (Bindable)c);
			return bindables; 
        }

        public override void Remove(Bindable bindable)
        {
            if (bindable is Filter && Filter.Contains((Filter)bindable))
            {
                Filter.Remove((Filter)bindable);
                return;
            }
            if (bindable is Column && Column.Contains((Column)bindable))
            {
                Column.Remove((Column)bindable);
                return;
            }
            base.Remove(bindable);
        }

        public override void AddAfter(Bindable bindable, Bindable forAdd)
        {
            if (bindable is Filter && Filter.Contains((Filter)bindable))
            {
                Filter.Add((Filter)forAdd);
                return;
            }
            if (bindable is Column && Column.Contains((Column)bindable))
            {
                Column.Add((Column)forAdd);
                return;
            }
            base.AddAfter(bindable, forAdd);
        }
    }
}
