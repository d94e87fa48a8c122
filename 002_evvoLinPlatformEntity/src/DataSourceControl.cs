using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
namespace evvoLin.Platform.Entity {
    using System;
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DataSourceControl : Control
    {
    }
}
