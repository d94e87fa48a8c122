using System.Xml.Serialization;

namespace evvoLin.Platform.Entity
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = true)]
    public class ChessBoardControl : Control
    {

        private Event eventField;

        private string cellRowKeyField;

        private string rowKeyField;

        private string rowsKeyField;

        private string cellColumnKeyField;

        private string columnKeyField;

        private string columnsKeyField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event Event
        {
            get
            {
                return this.eventField;
            }
            set
            {
                this.eventField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CellRowKey
        {
            get
            {
                return this.cellRowKeyField;
            }
            set
            {
                this.cellRowKeyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RowKey
        {
            get
            {
                return this.rowKeyField;
            }
            set
            {
                this.rowKeyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RowsKey
        {
            get
            {
                return this.rowsKeyField;
            }
            set
            {
                this.rowsKeyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CellColumnKey
        {
            get
            {
                return this.cellColumnKeyField;
            }
            set
            {
                this.cellColumnKeyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ColumnKey
        {
            get
            {
                return this.columnKeyField;
            }
            set
            {
                this.columnKeyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ColumnsKey
        {
            get
            {
                return this.columnsKeyField;
            }
            set
            {
                this.columnsKeyField = value;
            }
        }
    }
}
