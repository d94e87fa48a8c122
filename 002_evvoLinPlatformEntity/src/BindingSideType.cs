#pragma warning disable 1591

namespace evvoLin.Platform.Entity {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public enum BindingSideType {
        
        /// <remarks/>
        Both,
        
        /// <remarks/>
        Server,
        
        /// <remarks/>
        Client,
        
        /// <remarks/>
        None,
        
        /// <remarks/>
        Response,
        
        /// <remarks/>
        ClientOnly,
    }
}
#pragma warning restore 1591
