using System;
using System.Xml.Serialization;
using System;

namespace evvoLin.Platform.Entity {
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MapTitleControl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NineRectControl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VersionControl))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    public class TextControl : Control {
        
        private ColorARGB colorARGBField;
        
        private Event eventField;
        
        private float lineSpacingField;
        
        private TextAlignment alignmentField;
        
        private bool alignmentFieldSpecified;
        
        private TextAnchor anchorField;
        
        private bool anchorFieldSpecified;
        
        private string materialField;
        
        private bool is3DField;
        
        private string fontField;
        
        private float sizeField;
        
        private int pixelSizeField;
        
        private string textField;
        
        private bool alignToBoundsField;
        
        private bool wrapBoundsField;
        
        private bool wrapBoundsFieldSpecified;
        
        private string textKeyField;
        
        public TextControl() {
            this.colorARGBField = new ColorARGB();
            this.pixelSizeField = ((int)(25));
            this.alignToBoundsField = true;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB ColorARGB {
            get {
                return this.colorARGBField;
            }
            set {
                this.colorARGBField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event Event {
            get {
                return this.eventField;
            }
            set {
                this.eventField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float LineSpacing {
            get {
                return this.lineSpacingField;
            }
            set {
                this.lineSpacingField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TextAlignment Alignment {
            get {
                return this.alignmentField;
            }
            set {
                this.alignmentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AlignmentSpecified {
            get {
                return this.alignmentFieldSpecified;
            }
            set {
                this.alignmentFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TextAnchor Anchor {
            get {
                return this.anchorField;
            }
            set {
                this.anchorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AnchorSpecified {
            get {
                return this.anchorFieldSpecified;
            }
            set {
                this.anchorFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Material {
            get {
                return this.materialField;
            }
            set {
                this.materialField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Is3D {
            get {
                return this.is3DField;
            }
            set {
                this.is3DField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Font {
            get {
                return this.fontField;
            }
            set {
                this.fontField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Size {
            get {
                return this.sizeField;
            }
            set {
                this.sizeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int PixelSize {
            get {
                return this.pixelSizeField;
            }
            set {
                this.pixelSizeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool AlignToBounds {
            get {
                return this.alignToBoundsField;
            }
            set {
                this.alignToBoundsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool WrapBounds {
            get {
                return this.wrapBoundsField;
            }
            set {
                this.wrapBoundsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WrapBoundsSpecified {
            get {
                return this.wrapBoundsFieldSpecified;
            }
            set {
                this.wrapBoundsFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TextKey {
            get {
                return this.textKeyField;
            }
            set {
                this.textKeyField = value;
            }
        }
    }
}
