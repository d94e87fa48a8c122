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
    
    public class MapArea : Bindable {
        
        private System.Collections.Generic.List<MapPoint> mapPointField;
        
        private System.Collections.Generic.List<MapArea> mapArea1Field;
        
        private MapLevel mapLevelField;
        
        private bool mapLevelFieldSpecified;
        
        private string idField;
        
        public MapArea() {
            this.mapArea1Field = new System.Collections.Generic.List<MapArea>();
            this.mapPointField = new System.Collections.Generic.List<MapPoint>();
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("MapPoint", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<MapPoint> MapPoint {
            get {
                return this.mapPointField;
            }
            set {
                this.mapPointField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("MapArea", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<MapArea> MapArea1 {
            get {
                return this.mapArea1Field;
            }
            set {
                this.mapArea1Field = value;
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
        public string ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
}
