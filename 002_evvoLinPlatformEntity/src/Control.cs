/*
 * Adds an IgnoreCacheValidResult flag to Control, serialized as an XML attribute. The XmlInclude
 * list names the derived types so that XmlSerializer can read and write them wherever a member is
 * typed as Control.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
namespace evvoLin.Platform.Entity {
    using System;
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Settings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DataSourceControl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DataCell))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Response))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Element))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Widget))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DataRow))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EventHandler))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Control {
        
        /// <summary>
        /// Starts false, which matches the declared default below.
        /// </summary>
        private bool ignoreCacheValidResultField;
        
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
