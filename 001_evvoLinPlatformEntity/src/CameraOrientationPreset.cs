using System.Xml.Serialization;

namespace evvoLin.Platform.Entity
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = true)]
    public class CameraOrientationPreset : Bindable
    {

        private string distanceField;

        private string xDegField;

        private string yDegField;

        private string targetOffsetZField;

        private string targetOffsetYField;

        private string targetOffsetXField;

        private string presetIDField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Distance
        {
            get
            {
                return this.distanceField;
            }
            set
            {
                this.distanceField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string XDeg
        {
            get
            {
                return this.xDegField;
            }
            set
            {
                this.xDegField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string YDeg
        {
            get
            {
                return this.yDegField;
            }
            set
            {
                this.yDegField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TargetOffsetZ
        {
            get
            {
                return this.targetOffsetZField;
            }
            set
            {
                this.targetOffsetZField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TargetOffsetY
        {
            get
            {
                return this.targetOffsetYField;
            }
            set
            {
                this.targetOffsetYField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TargetOffsetX
        {
            get
            {
                return this.targetOffsetXField;
            }
            set
            {
                this.targetOffsetXField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PresetID
        {
            get
            {
                return this.presetIDField;
            }
            set
            {
                this.presetIDField = value;
            }
        }
    }
}
