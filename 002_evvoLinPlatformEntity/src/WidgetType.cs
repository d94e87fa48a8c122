#pragma warning disable 1591

namespace evvoLin.Platform.Entity {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public enum WidgetType {
        
        /// <remarks/>
        Widget,
        
        /// <remarks/>
        Informer,
        
        /// <remarks/>
        View,
        
        /// <remarks/>
        SCREENSAVER_BRAIN,
    }
}
#pragma warning restore 1591
