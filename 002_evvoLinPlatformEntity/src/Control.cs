using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
namespace evvoLin.Platform.Entity {
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Settings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DataSourceControl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DataCell))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CacheControl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Response))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Element))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WidgetControl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Widget))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DataRow))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EventHandler))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public partial class Control : Bindable {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [DefaultValue(false)]
        public bool IgnoreCacheValidResult {
            get {
                return this.ignoreCacheValidResultField;
            }
            set {
                this.ignoreCacheValidResultField = value;
            }
        }
    }
}
