using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace evvoLin.Platform.Entity
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public class Transform : Bindable
    {
        
        private DepthAlign depthAlignmentField;
        
        private bool depthAlignmentFieldSpecified;
        
        private VerticalAlign verticalAlignmentField;
        
        private bool verticalAlignmentFieldSpecified;
        
        private HorizontalAlign horizontalAlignmentField;
        
        private bool horizontalAlignmentFieldSpecified;
        
        private Gravity gravityField;
        
        private bool gravityFieldSpecified;
        
        private string marginField;
        
        private string paddingField;
        
        private string depthField;
        
        private string heightField;
        
        private string widthField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public DepthAlign DepthAlignment
        {
            get
            {
                return this.depthAlignmentField;
            }
            set
            {
                this.depthAlignmentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DepthAlignmentSpecified
        {
            get
            {
                return this.depthAlignmentFieldSpecified;
            }
            set
            {
                this.depthAlignmentFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public VerticalAlign VerticalAlignment
        {
            get
            {
                return this.verticalAlignmentField;
            }
            set
            {
                this.verticalAlignmentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VerticalAlignmentSpecified
        {
            get
            {
                return this.verticalAlignmentFieldSpecified;
            }
            set
            {
                this.verticalAlignmentFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public HorizontalAlign HorizontalAlignment
        {
            get
            {
                return this.horizontalAlignmentField;
            }
            set
            {
                this.horizontalAlignmentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HorizontalAlignmentSpecified
        {
            get
            {
                return this.horizontalAlignmentFieldSpecified;
            }
            set
            {
                this.horizontalAlignmentFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public Gravity Gravity
        {
            get
            {
                return this.gravityField;
            }
            set
            {
                this.gravityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GravitySpecified
        {
            get
            {
                return this.gravityFieldSpecified;
            }
            set
            {
                this.gravityFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Margin
        {
            get
            {
                return this.marginField;
            }
            set
            {
                this.marginField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Padding
        {
            get
            {
                return this.paddingField;
            }
            set
            {
                this.paddingField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Depth
        {
            get
            {
                return this.depthField;
            }
            set
            {
                this.depthField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Height
        {
            get
            {
                return this.heightField;
            }
            set
            {
                this.heightField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Width
        {
            get
            {
                return this.widthField;
            }
            set
            {
                this.widthField = value;
            }
        }

        public override Bindable Clone()
        {
            var clone = new Transform();
            CloneFields(clone);
            return clone;
        }

        protected override void CloneFields(Bindable bindable)
        {
            base.CloneFields(bindable);
            var clone = (Transform)bindable;
            clone.DepthAlignment = DepthAlignment;
            clone.DepthAlignmentSpecified = DepthAlignmentSpecified;
            clone.VerticalAlignment = VerticalAlignment;
            clone.VerticalAlignmentSpecified = VerticalAlignmentSpecified;
            clone.HorizontalAlignment = HorizontalAlignment;
            clone.HorizontalAlignmentSpecified = HorizontalAlignmentSpecified;
            clone.Gravity = Gravity;
            clone.GravitySpecified = GravitySpecified;
            clone.Margin = Margin;
            clone.Padding = Padding;
            clone.Depth = Depth;
            clone.Height = Height;
            clone.Width = Width;
        }

        public override void SetProperty(string name, string value)
        {
            string propName = name;
            switch (propName)
            {
                case "DepthAlignment": this.DepthAlignment = (DepthAlign)Enum.Parse(typeof(DepthAlign), value); this.DepthAlignmentSpecified = true; break;
                case "DepthAlignmentSpecified": this.DepthAlignmentSpecified = Boolean.Parse(value); break;
                case "VerticalAlignment": this.VerticalAlignment = (VerticalAlign)Enum.Parse(typeof(VerticalAlign), value); this.VerticalAlignmentSpecified = true; break;
                case "VerticalAlignmentSpecified": this.VerticalAlignmentSpecified = Boolean.Parse(value); break;
                case "HorizontalAlignment": this.HorizontalAlignment = (HorizontalAlign)Enum.Parse(typeof(HorizontalAlign), value); this.HorizontalAlignmentSpecified = true; break;
                case "HorizontalAlignmentSpecified": this.HorizontalAlignmentSpecified = Boolean.Parse(value); break;
                case "Gravity": this.Gravity = (Gravity)Enum.Parse(typeof(Gravity), value); this.GravitySpecified = true; break;
                case "GravitySpecified": this.GravitySpecified = Boolean.Parse(value); break;
                case "Margin": this.Margin = value; break;
                case "Padding": this.Padding = value; break;
                case "Depth": this.Depth = value; break;
                case "Height": this.Height = value; break;
                case "Width": this.Width = value; break;
                default: base.SetProperty(name, value); break;
            }
        }

        public override List<Bindable> GetChildrenElements()
        {
            var children = GetChildren();
            return children;
        }

        protected override List<Bindable> GetChildren()
        {
            var children = base.GetChildren();
            return children;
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
