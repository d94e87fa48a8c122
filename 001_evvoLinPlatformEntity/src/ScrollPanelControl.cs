using System;
using System.ComponentModel;
using System.Xml.Serialization;
namespace evvoLin.Platform.Entity {
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ScrollTableControl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GridScrollPanelControl))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ScrollPanelControl : Control {
        
        private float scrollBarSizeField;
        
        private string offsetYField;
        
        private string offsetXField;
        
        private string sliderSkinField;
        
        private string sliderBackgroundSkinField;
        
        private bool verticalField;
        
        private bool horizontalField;
        
        private bool showSliderField;
        
        private bool showSliderFieldSpecified;
        
        private bool showSliderBackgroundField;
        
        private bool showSliderBackgroundFieldSpecified;
        public ScrollPanelControl() {
            this.scrollBarSizeField = 0.02F;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float ScrollBarSize {
            get {
                return this.scrollBarSizeField;
            }
            set {
                this.scrollBarSizeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string OffsetY {
            get {
                return this.offsetYField;
            }
            set {
                this.offsetYField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string OffsetX {
            get {
                return this.offsetXField;
            }
            set {
                this.offsetXField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SliderSkin {
            get {
                return this.sliderSkinField;
            }
            set {
                this.sliderSkinField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SliderBackgroundSkin {
            get {
                return this.sliderBackgroundSkinField;
            }
            set {
                this.sliderBackgroundSkinField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Vertical {
            get {
                return this.verticalField;
            }
            set {
                this.verticalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Horizontal {
            get {
                return this.horizontalField;
            }
            set {
                this.horizontalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ShowSlider {
            get {
                return this.showSliderField;
            }
            set {
                this.showSliderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ShowSliderSpecified {
            get {
                return this.showSliderFieldSpecified;
            }
            set {
                this.showSliderFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ShowSliderBackground {
            get {
                return this.showSliderBackgroundField;
            }
            set {
                this.showSliderBackgroundField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ShowSliderBackgroundSpecified {
            get {
                return this.showSliderBackgroundFieldSpecified;
            }
            set {
                this.showSliderBackgroundFieldSpecified = value;
            }
        }
    }
}
