using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
namespace evvoLin.Platform.Entity {
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public class ScrollTableControl : ScrollPanelControl {
        
        private System.Collections.Generic.List<ScrollColumnGroup> scrollColumnGroupField;
        
        private System.Collections.Generic.List<ScrollCell> scrollCellField;
        
        private System.Collections.Generic.List<ScrollColumn> scrollColumnField;
        
        private ColorARGB oddRowColorARGBField;
        
        private ColorARGB evenRowColorARGBField;
        
        private ColorARGB rowColorARGBField;
        
        private Event eventField;
        
        private ColorARGB colorARGBField;
        
        private string selectRowIdField;
        
        private string selectColumnIdField;
        
        private int showColumnsField;
        
        private int showRowsField;
        
        private bool renderToTextureField;
        
        private string rowTitleField;
        
        private string titleFontSizeField;
        
        private string headersFontSizeField;
        
        private string cellFontSizeField;
        
        private string titleField;
        
        private bool groupesHaveHeaderField;
        
        private bool groupesHaveHeaderFieldSpecified;
        
        private string titleHeightField;
        
        private string columnsHeaderHeightField;
        
        private string groupsHeaderHeightField;
        public ScrollTableControl() {
            this.colorARGBField = new ColorARGB();
            this.rowColorARGBField = new ColorARGB();
            this.evenRowColorARGBField = new ColorARGB();
            this.oddRowColorARGBField = new ColorARGB();
            this.scrollColumnField = new System.Collections.Generic.List<ScrollColumn>();
            this.scrollCellField = new System.Collections.Generic.List<ScrollCell>();
            this.scrollColumnGroupField = new System.Collections.Generic.List<ScrollColumnGroup>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ScrollColumnGroup", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<ScrollColumnGroup> ScrollColumnGroup {
            get {
                return this.scrollColumnGroupField;
            }
            set {
                this.scrollColumnGroupField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ScrollCell", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<ScrollCell> ScrollCell {
            get {
                return this.scrollCellField;
            }
            set {
                this.scrollCellField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ScrollColumn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<ScrollColumn> ScrollColumn {
            get {
                return this.scrollColumnField;
            }
            set {
                this.scrollColumnField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB OddRowColorARGB {
            get {
                return this.oddRowColorARGBField;
            }
            set {
                this.oddRowColorARGBField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB EvenRowColorARGB {
            get {
                return this.evenRowColorARGBField;
            }
            set {
                this.evenRowColorARGBField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB RowColorARGB {
            get {
                return this.rowColorARGBField;
            }
            set {
                this.rowColorARGBField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event Event {
            get {
                return this.eventField;
            }
            set {
                this.eventField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB ColorARGB {
            get {
                return this.colorARGBField;
            }
            set {
                this.colorARGBField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SelectRowId {
            get {
                return this.selectRowIdField;
            }
            set {
                this.selectRowIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SelectColumnId {
            get {
                return this.selectColumnIdField;
            }
            set {
                this.selectColumnIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ShowColumns {
            get {
                return this.showColumnsField;
            }
            set {
                this.showColumnsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ShowRows {
            get {
                return this.showRowsField;
            }
            set {
                this.showRowsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool RenderToTexture {
            get {
                return this.renderToTextureField;
            }
            set {
                this.renderToTextureField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RowTitle {
            get {
                return this.rowTitleField;
            }
            set {
                this.rowTitleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TitleFontSize {
            get {
                return this.titleFontSizeField;
            }
            set {
                this.titleFontSizeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string HeadersFontSize {
            get {
                return this.headersFontSizeField;
            }
            set {
                this.headersFontSizeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CellFontSize {
            get {
                return this.cellFontSizeField;
            }
            set {
                this.cellFontSizeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool GroupesHaveHeader {
            get {
                return this.groupesHaveHeaderField;
            }
            set {
                this.groupesHaveHeaderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GroupesHaveHeaderSpecified {
            get {
                return this.groupesHaveHeaderFieldSpecified;
            }
            set {
                this.groupesHaveHeaderFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TitleHeight {
            get {
                return this.titleHeightField;
            }
            set {
                this.titleHeightField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ColumnsHeaderHeight {
            get {
                return this.columnsHeaderHeightField;
            }
            set {
                this.columnsHeaderHeightField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string GroupsHeaderHeight {
            get {
                return this.groupsHeaderHeightField;
            }
            set {
                this.groupsHeaderHeightField = value;
            }
        }
    }
}
