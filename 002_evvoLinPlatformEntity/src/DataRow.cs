namespace evvoLin.Platform.Entity {
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using System.Linq;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public class DataRow : Bindable {
        
        private System.Collections.Generic.List<DataCell> dataCellField;
        
        public DataRow() {
            this.dataCellField = new System.Collections.Generic.List<DataCell>();
        }

        public override Bindable Clone()
        {
            var cloned = new DataRow();
            CloneFields(cloned);
            return cloned;
        }
        protected override void CloneFields(Bindable bindable)
        {
            base.CloneFields(bindable);
            var dataRow = (DataRow)bindable;
            foreach (var dc in this.DataCell)
            {
                var cln = (DataCell)dc.Clone();
                dataRow.DataCell.Add(cln);
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("DataCell", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<DataCell> DataCell {
            get {
                return this.dataCellField;
            }
            set {
                this.dataCellField = value;
            }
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
            var bindables =  base.GetChildren();
			bindables.AddRange(from c in this.DataCell select (Bindable)c);
			return bindables; 
        }

        public override void Remove(Bindable bindable)
        {
            if (bindable is DataCell && DataCell.Contains((DataCell)bindable))
            {
                DataCell.Remove((DataCell)bindable);
                return;
            }
            base.Remove(bindable);
        }

        public override void AddAfter(Bindable bindable, Bindable forAdd)
        {
            if (bindable is DataCell && DataCell.Contains((DataCell)bindable))
            {
                DataCell.Add((DataCell)forAdd);
                return;
            }
            base.AddAfter(bindable, forAdd);
        }
    }
}
