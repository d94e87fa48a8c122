using System;
using System.Xml.Serialization;
using System;
using System.Collections.Generic;

namespace evvoLin.Platform.Entity
{
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    
    public class MapStateControl : Control {
        
        private System.Collections.Generic.List<MapPoint> mapPointField;
        
        private System.Collections.Generic.List<MapArea> mapAreaField;
        
        private string nameField;
        
        private string mapAreaIDField;
        
        public MapStateControl() {
            this.mapAreaField = new System.Collections.Generic.List<MapArea>();
            this.mapPointField = new System.Collections.Generic.List<MapPoint>();
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("MapPoint", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<MapPoint> MapPoint
        {
            get
            {
                return this.mapPointField;
            }
            set
            {
                this.mapPointField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("MapArea", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<MapArea> MapArea {
            get {
                return this.mapAreaField;
            }
            set {
                this.mapAreaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string MapAreaID {
            get {
                return this.mapAreaIDField;
            }
            set {
                this.mapAreaIDField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    
    public class MapPoint : Bindable {
        
        private System.Collections.Generic.List<Event> mapPointHandleNearField;
        
        private System.Collections.Generic.List <Event> mapPointHandleSelectField;
        
        private System.Collections.Generic.List<Event> mapPointBarHandleClickField;
        
        private MapLevel mapLevelField;
        
        private bool mapLevelFieldSpecified;
        
        private MapPointState stateField;
        
        private bool stateFieldSpecified;
        
        private string controlIDField;
        
        public MapPoint() {
            this.mapPointBarHandleClickField = new System.Collections.Generic.List<Event>();
            this.mapPointHandleSelectField = new System.Collections.Generic.List<Event>();
            this.mapPointHandleNearField = new System.Collections.Generic.List<Event>();
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<Event> MapPointHandleNear {
            get {
                return this.mapPointHandleNearField;
            }
            set {
                this.mapPointHandleNearField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List <Event> MapPointHandleSelect {
            get {
                return this.mapPointHandleSelectField;
            }
            set {
                this.mapPointHandleSelectField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<Event> MapPointBarHandleClick {
            get {
                return this.mapPointBarHandleClickField;
            }
            set {
                this.mapPointBarHandleClickField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public MapLevel MapLevel {
            get {
                return this.mapLevelField;
            }
            set {
                this.mapLevelField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MapLevelSpecified {
            get {
                return this.mapLevelFieldSpecified;
            }
            set {
                this.mapLevelFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public MapPointState State {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StateSpecified {
            get {
                return this.stateFieldSpecified;
            }
            set {
                this.stateFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ControlID {
            get {
                return this.controlIDField;
            }
            set {
                this.controlIDField = value;
            }
        }
    }
}
