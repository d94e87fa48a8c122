using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
namespace evvoLin.Platform.Entity {
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public class FlatRatingControl : Control {
        
        private System.Collections.Generic.List<TitleValuePair> lineItemsField;
        
        private string captionField;
        
        private int lineItemsMaxCountField;
        
        private bool lineItemsMaxCountFieldSpecified;
        
        private string barSkinField;
        
        private float lineHeaderColumnWidthField;
        
        private bool lineHeaderColumnWidthFieldSpecified;
        
        private float lineBarColumnWidthField;
        
        private bool lineBarColumnWidthFieldSpecified;
        
        private float lineValueColumnWidthField;
        
        private bool lineValueColumnWidthFieldSpecified;
        
        private float captionFontSizeField;
        
        private bool captionFontSizeFieldSpecified;
        
        private float lineFontSizeField;
        
        private bool lineFontSizeFieldSpecified;
        public FlatRatingControl() {
            this.lineItemsField = new System.Collections.Generic.List<TitleValuePair>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("LineItems", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<TitleValuePair> LineItems {
            get {
                return this.lineItemsField;
            }
            set {
                this.lineItemsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Caption {
            get {
                return this.captionField;
            }
            set {
                this.captionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int LineItemsMaxCount {
            get {
                return this.lineItemsMaxCountField;
            }
            set {
                this.lineItemsMaxCountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LineItemsMaxCountSpecified {
            get {
                return this.lineItemsMaxCountFieldSpecified;
            }
            set {
                this.lineItemsMaxCountFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BarSkin {
            get {
                return this.barSkinField;
            }
            set {
                this.barSkinField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float LineHeaderColumnWidth {
            get {
                return this.lineHeaderColumnWidthField;
            }
            set {
                this.lineHeaderColumnWidthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LineHeaderColumnWidthSpecified {
            get {
                return this.lineHeaderColumnWidthFieldSpecified;
            }
            set {
                this.lineHeaderColumnWidthFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float LineBarColumnWidth {
            get {
                return this.lineBarColumnWidthField;
            }
            set {
                this.lineBarColumnWidthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LineBarColumnWidthSpecified {
            get {
                return this.lineBarColumnWidthFieldSpecified;
            }
            set {
                this.lineBarColumnWidthFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float LineValueColumnWidth {
            get {
                return this.lineValueColumnWidthField;
            }
            set {
                this.lineValueColumnWidthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LineValueColumnWidthSpecified {
            get {
                return this.lineValueColumnWidthFieldSpecified;
            }
            set {
                this.lineValueColumnWidthFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float CaptionFontSize {
            get {
                return this.captionFontSizeField;
            }
            set {
                this.captionFontSizeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CaptionFontSizeSpecified {
            get {
                return this.captionFontSizeFieldSpecified;
            }
            set {
                this.captionFontSizeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float LineFontSize {
            get {
                return this.lineFontSizeField;
            }
            set {
                this.lineFontSizeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LineFontSizeSpecified {
            get {
                return this.lineFontSizeFieldSpecified;
            }
            set {
                this.lineFontSizeFieldSpecified = value;
            }
        }
    }
}
