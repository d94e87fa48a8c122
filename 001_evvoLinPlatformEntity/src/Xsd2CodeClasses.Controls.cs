namespace evvoLin.Platform.Entity {
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class BarGraphControl : BaseGraphControl {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ThreeDLineDiagramControl : BaseGraphControl {
        private System.Collections.Generic.List<float> graphDepthField;
        private Event eventField;
        private string collapsedTitleField;
        private string legendKeyField;
        private string paramKeyField;
        private float selectedField;
        private bool useGapOnZeroField;
        public ThreeDLineDiagramControl() {
            this.graphDepthField = new System.Collections.Generic.List<float>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event Event {
            get {
                return this.eventField;
            }
            set {
                this.eventField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CollapsedTitle {
            get {
                return this.collapsedTitleField;
            }
            set {
                this.collapsedTitleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LegendKey {
            get {
                return this.legendKeyField;
            }
            set {
                this.legendKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ParamKey {
            get {
                return this.paramKeyField;
            }
            set {
                this.paramKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Selected {
            get {
                return this.selectedField;
            }
            set {
                this.selectedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool UseGapOnZero {
            get {
                return this.useGapOnZeroField;
            }
            set {
                this.useGapOnZeroField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("GraphDepth", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<float> GraphDepth {
            get {
                return this.graphDepthField;
            }
            set {
                this.graphDepthField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ColumnGraphControl : BaseGraphControl {
        private bool autoAlignYField;
        private string columnSkinField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool AutoAlignY {
            get {
                return this.autoAlignYField;
            }
            set {
                this.autoAlignYField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ColumnSkin {
            get {
                return this.columnSkinField;
            }
            set {
                this.columnSkinField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ColumnChart2DControl : BaseGraphControl {
        private float columnWidthField;
        private float textSizeField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float ColumnWidth {
            get {
                return this.columnWidthField;
            }
            set {
                this.columnWidthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float TextSize {
            get {
                return this.textSizeField;
            }
            set {
                this.textSizeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AutoYColumnGraphControl : BaseGraphControl {
        private string columnSkinField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ColumnSkin {
            get {
                return this.columnSkinField;
            }
            set {
                this.columnSkinField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AreaPointGraphControl : AreaGraphControl {
        private float pointValueField;
        private string pointTitleField;
        private string pointSubTitleField;
        private string selectKeyField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float PointValue {
            get {
                return this.pointValueField;
            }
            set {
                this.pointValueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PointTitle {
            get {
                return this.pointTitleField;
            }
            set {
                this.pointTitleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PointSubTitle {
            get {
                return this.pointSubTitleField;
            }
            set {
                this.pointSubTitleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SelectKey {
            get {
                return this.selectKeyField;
            }
            set {
                this.selectKeyField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RoundBarGraphControl : BaseGraphControl {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RastaColumnControl : BaseGraphControl {
        private Event eventField;
        private string meshValueKeyField;
        private string negativeTagValueField;
        private string positiveTagValueField;
        private string paramKeyField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event Event {
            get {
                return this.eventField;
            }
            set {
                this.eventField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string MeshValueKey {
            get {
                return this.meshValueKeyField;
            }
            set {
                this.meshValueKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string NegativeTagValue {
            get {
                return this.negativeTagValueField;
            }
            set {
                this.negativeTagValueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PositiveTagValue {
            get {
                return this.positiveTagValueField;
            }
            set {
                this.positiveTagValueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ParamKey {
            get {
                return this.paramKeyField;
            }
            set {
                this.paramKeyField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ChartGraphControl : BaseGraphControl {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class IsometricColumnControl : BaseGraphControl {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GraphControl : BaseGraphControl {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LsdGraphColumnControl : BaseGraphControl {
        private System.Collections.Generic.List<LsdRow> lsdRowsField;
        private System.Collections.Generic.List<Event> lsdGraphHandleClickField;
        private System.Collections.Generic.List<Event> lsdGraphHandleColumnSelectedField;
        private System.Collections.Generic.List<Event> lsdGraphHandleZoomInField;
        private System.Collections.Generic.List<Event> pOIChangeEventField;
        private System.Collections.Generic.List<Event> visibleTagsChangedEventField;
        private string firstTitleField;
        private string secondTitleField;
        private string secondRaiseParamNameField;
        private bool renderToTextureField;
        public LsdGraphColumnControl() {
            this.lsdRowsField = new System.Collections.Generic.List<LsdRow>();
            this.lsdGraphHandleClickField = new System.Collections.Generic.List<Event>();
            this.lsdGraphHandleColumnSelectedField = new System.Collections.Generic.List<Event>();
            this.lsdGraphHandleZoomInField = new System.Collections.Generic.List<Event>();
            this.pOIChangeEventField = new System.Collections.Generic.List<Event>();
            this.visibleTagsChangedEventField = new System.Collections.Generic.List<Event>();
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Event> LsdGraphHandleClick {
            get {
                return this.lsdGraphHandleClickField;
            }
            set {
                this.lsdGraphHandleClickField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Event> LsdGraphHandleColumnSelected {
            get {
                return this.lsdGraphHandleColumnSelectedField;
            }
            set {
                this.lsdGraphHandleColumnSelectedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Event> LsdGraphHandleZoomIn {
            get {
                return this.lsdGraphHandleZoomInField;
            }
            set {
                this.lsdGraphHandleZoomInField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Event> POIChangeEvent {
            get {
                return this.pOIChangeEventField;
            }
            set {
                this.pOIChangeEventField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Event> VisibleTagsChangedEvent {
            get {
                return this.visibleTagsChangedEventField;
            }
            set {
                this.visibleTagsChangedEventField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FirstTitle {
            get {
                return this.firstTitleField;
            }
            set {
                this.firstTitleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SecondTitle {
            get {
                return this.secondTitleField;
            }
            set {
                this.secondTitleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SecondRaiseParamName {
            get {
                return this.secondRaiseParamNameField;
            }
            set {
                this.secondRaiseParamNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool RenderToTexture {
            get {
                return this.renderToTextureField;
            }
            set {
                this.renderToTextureField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("LsdRows", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<LsdRow> LsdRows {
            get {
                return this.lsdRowsField;
            }
            set {
                this.lsdRowsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LineGraphControl : BaseGraphControl {
        private Event eventField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event Event {
            get {
                return this.eventField;
            }
            set {
                this.eventField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LaunchpadGraphControl : BaseGraphControl {
        private string dateField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Date {
            get {
                return this.dateField;
            }
            set {
                this.dateField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class NineRectControl : TextControl {
        private string skinField;
        private float widthField;
        private float heightField;
        private bool stretchField;
        private bool untouchableField;
        private bool useColorARGBField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Skin {
            get {
                return this.skinField;
            }
            set {
                this.skinField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Stretch {
            get {
                return this.stretchField;
            }
            set {
                this.stretchField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Untouchable {
            get {
                return this.untouchableField;
            }
            set {
                this.untouchableField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool UseColorARGB {
            get {
                return this.useColorARGBField;
            }
            set {
                this.useColorARGBField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class VersionControl : TextControl {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ButtonControl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BackButtonControl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BarButtonControl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TextButtonControl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Button3DControl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MapButtonControl))]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class BaseButtonControl : Control {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ButtonControl : BaseButtonControl {
        private Event eventField;
        private string captionField;
        private string skinField;
        private int widthField;
        private int heightField;
        private bool stretchField;
        private bool disabledField;
        private bool selectedField;
        private bool toggleField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event Event {
            get {
                return this.eventField;
            }
            set {
                this.eventField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Caption {
            get {
                return this.captionField;
            }
            set {
                this.captionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Skin {
            get {
                return this.skinField;
            }
            set {
                this.skinField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Stretch {
            get {
                return this.stretchField;
            }
            set {
                this.stretchField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Disabled {
            get {
                return this.disabledField;
            }
            set {
                this.disabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Selected {
            get {
                return this.selectedField;
            }
            set {
                this.selectedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Toggle {
            get {
                return this.toggleField;
            }
            set {
                this.toggleField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class BackButtonControl : BaseButtonControl {
        private Event eventField;
        private string captionField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event Event {
            get {
                return this.eventField;
            }
            set {
                this.eventField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Caption {
            get {
                return this.captionField;
            }
            set {
                this.captionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class BarButtonControl : BaseButtonControl {
        private Event eventField;
        private Bar barField;
        private string captionField;
        private string iconField;
        private bool barDisabledField;
        private bool colorReverseField;
        private bool selectedField;
        public BarButtonControl() {
            this.barField = new Bar();
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event Event {
            get {
                return this.eventField;
            }
            set {
                this.eventField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Bar Bar {
            get {
                return this.barField;
            }
            set {
                this.barField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Caption {
            get {
                return this.captionField;
            }
            set {
                this.captionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Icon {
            get {
                return this.iconField;
            }
            set {
                this.iconField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool BarDisabled {
            get {
                return this.barDisabledField;
            }
            set {
                this.barDisabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ColorReverse {
            get {
                return this.colorReverseField;
            }
            set {
                this.colorReverseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Selected {
            get {
                return this.selectedField;
            }
            set {
                this.selectedField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TextButtonControl : BaseButtonControl {
        private Event eventField;
        private string captionField;
        private string skinField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event Event {
            get {
                return this.eventField;
            }
            set {
                this.eventField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Caption {
            get {
                return this.captionField;
            }
            set {
                this.captionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Skin {
            get {
                return this.skinField;
            }
            set {
                this.skinField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Button3DControl : BaseButtonControl {
        private Event eventField;
        private ColorARGB buttonColorARGBField;
        private ColorARGB captionColorARGBField;
        private string captionField;
        private string meshField;
        private string normalField;
        private string pressedField;
        private bool disabledField;
        public Button3DControl() {
            this.buttonColorARGBField = new ColorARGB();
            this.captionColorARGBField = new ColorARGB();
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event Event {
            get {
                return this.eventField;
            }
            set {
                this.eventField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB ButtonColorARGB {
            get {
                return this.buttonColorARGBField;
            }
            set {
                this.buttonColorARGBField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB CaptionColorARGB {
            get {
                return this.captionColorARGBField;
            }
            set {
                this.captionColorARGBField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Caption {
            get {
                return this.captionField;
            }
            set {
                this.captionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Mesh {
            get {
                return this.meshField;
            }
            set {
                this.meshField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Normal {
            get {
                return this.normalField;
            }
            set {
                this.normalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Pressed {
            get {
                return this.pressedField;
            }
            set {
                this.pressedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Disabled {
            get {
                return this.disabledField;
            }
            set {
                this.disabledField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class MapButtonControl : BaseButtonControl {
        private Event eventField;
        private System.Collections.Generic.List<Event> toggledClickField;
        private System.Collections.Generic.List<Event> notToggledClickField;
        private int widthField;
        private int heightField;
        private bool disabledField;
        private bool isToggledField;
        private bool updateToggledValueField;
        public MapButtonControl() {
            this.toggledClickField = new System.Collections.Generic.List<Event>();
            this.notToggledClickField = new System.Collections.Generic.List<Event>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event Event {
            get {
                return this.eventField;
            }
            set {
                this.eventField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Event> ToggledClick {
            get {
                return this.toggledClickField;
            }
            set {
                this.toggledClickField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Event> NotToggledClick {
            get {
                return this.notToggledClickField;
            }
            set {
                this.notToggledClickField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Disabled {
            get {
                return this.disabledField;
            }
            set {
                this.disabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsToggled {
            get {
                return this.isToggledField;
            }
            set {
                this.isToggledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool UpdateToggledValue {
            get {
                return this.updateToggledValueField;
            }
            set {
                this.updateToggledValueField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InfoCountControl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InfoPersonControl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InfoPersonTableControl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InfoRegionControl))]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class InfoControl : Control {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class InfoCountControl : InfoControl {
        private System.Collections.Generic.List<InfoGroup> infoGroupField;
        private int colorIndexField;
        private bool useHexIconField;
        public InfoCountControl() {
            this.infoGroupField = new System.Collections.Generic.List<InfoGroup>();
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ColorIndex {
            get {
                return this.colorIndexField;
            }
            set {
                this.colorIndexField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool UseHexIcon {
            get {
                return this.useHexIconField;
            }
            set {
                this.useHexIconField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("InfoGroup", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<InfoGroup> InfoGroup {
            get {
                return this.infoGroupField;
            }
            set {
                this.infoGroupField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class InfoPersonControl : InfoControl {
        private System.Collections.Generic.List<InfoGroup> infoGroupField;
        private int colorIndexField;
        public InfoPersonControl() {
            this.infoGroupField = new System.Collections.Generic.List<InfoGroup>();
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ColorIndex {
            get {
                return this.colorIndexField;
            }
            set {
                this.colorIndexField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("InfoGroup", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<InfoGroup> InfoGroup {
            get {
                return this.infoGroupField;
            }
            set {
                this.infoGroupField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class InfoPersonTableControl : InfoControl {
        private System.Collections.Generic.List<InfoGroup> infoGroupField;
        private InfoPersonTableControlCollapseEvent collapseEventField;
        private InfoPersonTableControlExpandEvent expandEventField;
        private string expandMaxField;
        private int colorIndexField;
        public InfoPersonTableControl() {
            this.infoGroupField = new System.Collections.Generic.List<InfoGroup>();
            this.collapseEventField = new InfoPersonTableControlCollapseEvent();
            this.expandEventField = new InfoPersonTableControlExpandEvent();
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ColorIndex {
            get {
                return this.colorIndexField;
            }
            set {
                this.colorIndexField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("InfoGroup", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<InfoGroup> InfoGroup {
            get {
                return this.infoGroupField;
            }
            set {
                this.infoGroupField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public InfoPersonTableControlCollapseEvent CollapseEvent {
            get {
                return this.collapseEventField;
            }
            set {
                this.collapseEventField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public InfoPersonTableControlExpandEvent ExpandEvent {
            get {
                return this.expandEventField;
            }
            set {
                this.expandEventField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ExpandMax {
            get {
                return this.expandMaxField;
            }
            set {
                this.expandMaxField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class InfoRegionControl : InfoControl {
        private System.Collections.Generic.List<InfoGroup> infoGroupField;
        private Bar barField;
        private int colorIndexField;
        public InfoRegionControl() {
            this.infoGroupField = new System.Collections.Generic.List<InfoGroup>();
            this.barField = new Bar();
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Bar Bar {
            get {
                return this.barField;
            }
            set {
                this.barField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ColorIndex {
            get {
                return this.colorIndexField;
            }
            set {
                this.colorIndexField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("InfoGroup", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<InfoGroup> InfoGroup {
            get {
                return this.infoGroupField;
            }
            set {
                this.infoGroupField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InputTextControl))]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class InputControl : Control {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class InputTextControl : InputControl {
        private Event eventField;
        private Event tabPressedEventField;
        private ColorARGB colorARGBField;
        private string textField;
        private string placeholderField;
        private string backSkinField;
        private string addKeyField;
        private string valueKeyField;
        private int maxLengthField;
        private InputTextType typeField;
        private TextAnchor anchorField;
        public InputTextControl() {
            this.colorARGBField = new ColorARGB();
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event Event {
            get {
                return this.eventField;
            }
            set {
                this.eventField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event TabPressedEvent {
            get {
                return this.tabPressedEventField;
            }
            set {
                this.tabPressedEventField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB ColorARGB {
            get {
                return this.colorARGBField;
            }
            set {
                this.colorARGBField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Placeholder {
            get {
                return this.placeholderField;
            }
            set {
                this.placeholderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BackSkin {
            get {
                return this.backSkinField;
            }
            set {
                this.backSkinField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AddKey {
            get {
                return this.addKeyField;
            }
            set {
                this.addKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ValueKey {
            get {
                return this.valueKeyField;
            }
            set {
                this.valueKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int MaxLength {
            get {
                return this.maxLengthField;
            }
            set {
                this.maxLengthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public InputTextType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TextAnchor Anchor {
            get {
                return this.anchorField;
            }
            set {
                this.anchorField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UICanvasControl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UIRectControl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UITextControl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UIImageControl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UIImageMyGUIControl))]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UIElementControl : Control {
        private UIElementControlLayoutElement layoutElementField;
        private TextAnchor placementField;
        private TextAnchor pivotField;
        private ColorARGB colorARGBField;
        private Color colorField;
        private string widthOverrideField;
        private string heightOverrideField;
        private string positionOverrideField;
        public UIElementControl() {
            this.layoutElementField = new UIElementControlLayoutElement();
            this.colorARGBField = new ColorARGB();
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB ColorARGB {
            get {
                return this.colorARGBField;
            }
            set {
                this.colorARGBField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public Color Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string WidthOverride {
            get {
                return this.widthOverrideField;
            }
            set {
                this.widthOverrideField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string HeightOverride {
            get {
                return this.heightOverrideField;
            }
            set {
                this.heightOverrideField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PositionOverride {
            get {
                return this.positionOverrideField;
            }
            set {
                this.positionOverrideField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public UIElementControlLayoutElement LayoutElement {
            get {
                return this.layoutElementField;
            }
            set {
                this.layoutElementField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TextAnchor Placement {
            get {
                return this.placementField;
            }
            set {
                this.placementField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TextAnchor Pivot {
            get {
                return this.pivotField;
            }
            set {
                this.pivotField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UICanvasControl : UIElementControl {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UIRectControl : UIElementControl {
        private UIRectControlContentSizeFilter contentSizeFilterField;
        private UIRectControlMask maskField;
        private UIRectControlScrollable scrollableField;
        private UILayoutOrientation orientationField;
        private TextAnchor childAlignmentField;
        private bool childDoNotExpandWidthField;
        private bool childDoNotExpandHeightField;
        public UIRectControl() {
            this.contentSizeFilterField = new UIRectControlContentSizeFilter();
            this.maskField = new UIRectControlMask();
            this.scrollableField = new UIRectControlScrollable();
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ChildDoNotExpandWidth {
            get {
                return this.childDoNotExpandWidthField;
            }
            set {
                this.childDoNotExpandWidthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ChildDoNotExpandHeight {
            get {
                return this.childDoNotExpandHeightField;
            }
            set {
                this.childDoNotExpandHeightField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public UIRectControlContentSizeFilter ContentSizeFilter {
            get {
                return this.contentSizeFilterField;
            }
            set {
                this.contentSizeFilterField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public UIRectControlMask Mask {
            get {
                return this.maskField;
            }
            set {
                this.maskField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public UIRectControlScrollable Scrollable {
            get {
                return this.scrollableField;
            }
            set {
                this.scrollableField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public UILayoutOrientation Orientation {
            get {
                return this.orientationField;
            }
            set {
                this.orientationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TextAnchor ChildAlignment {
            get {
                return this.childAlignmentField;
            }
            set {
                this.childAlignmentField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UITextControl : UIElementControl {
        private TextAnchor anchorField;
        private TextFontStyle fontStyleField;
        private UIHorizontalWrapMode horizontalWrapField;
        private Event eventField;
        private string textField;
        private string fontField;
        private int sizeField;
        private float lineSpacingField;
        private bool bestFitField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event Event {
            get {
                return this.eventField;
            }
            set {
                this.eventField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Font {
            get {
                return this.fontField;
            }
            set {
                this.fontField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Size {
            get {
                return this.sizeField;
            }
            set {
                this.sizeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float LineSpacing {
            get {
                return this.lineSpacingField;
            }
            set {
                this.lineSpacingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool BestFit {
            get {
                return this.bestFitField;
            }
            set {
                this.bestFitField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TextAnchor Anchor {
            get {
                return this.anchorField;
            }
            set {
                this.anchorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TextFontStyle FontStyle {
            get {
                return this.fontStyleField;
            }
            set {
                this.fontStyleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public UIHorizontalWrapMode HorizontalWrap {
            get {
                return this.horizontalWrapField;
            }
            set {
                this.horizontalWrapField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UIImageMyGUIControl))]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UIImageControl : UIElementControl {
        private UIImageType imageTypeField;
        private string srcField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Src {
            get {
                return this.srcField;
            }
            set {
                this.srcField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public UIImageType ImageType {
            get {
                return this.imageTypeField;
            }
            set {
                this.imageTypeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UIImageMyGUIControl : UIImageControl {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AuthControl : Control {
        private System.Collections.Generic.List<Event> authLoginField;
        private System.Collections.Generic.List<Event> authPinField;
        private System.Collections.Generic.List<Event> authSuccessField;
        private string deviceIDKeyField;
        private string loginKeyField;
        private string rememberKeyField;
        public AuthControl() {
            this.authLoginField = new System.Collections.Generic.List<Event>();
            this.authPinField = new System.Collections.Generic.List<Event>();
            this.authSuccessField = new System.Collections.Generic.List<Event>();
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Event> AuthLogin {
            get {
                return this.authLoginField;
            }
            set {
                this.authLoginField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Event> AuthPin {
            get {
                return this.authPinField;
            }
            set {
                this.authPinField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Event> AuthSuccess {
            get {
                return this.authSuccessField;
            }
            set {
                this.authSuccessField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DeviceIDKey {
            get {
                return this.deviceIDKeyField;
            }
            set {
                this.deviceIDKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LoginKey {
            get {
                return this.loginKeyField;
            }
            set {
                this.loginKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RememberKey {
            get {
                return this.rememberKeyField;
            }
            set {
                this.rememberKeyField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class HorizontalGantControl : Control {
        private string gantItemKeyField;
        private string levelKeyField;
        private GantItem rootItemField;
        private System.Collections.Generic.List<GantDate> datesField;
        private string lpuTypeTitleField;
        public HorizontalGantControl() {
            this.rootItemField = new GantItem();
            this.datesField = new System.Collections.Generic.List<GantDate>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public GantItem RootItem {
            get {
                return this.rootItemField;
            }
            set {
                this.rootItemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<GantDate> Dates {
            get {
                return this.datesField;
            }
            set {
                this.datesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LpuTypeTitle {
            get {
                return this.lpuTypeTitleField;
            }
            set {
                this.lpuTypeTitleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string GantItemKey {
            get {
                return this.gantItemKeyField;
            }
            set {
                this.gantItemKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LevelKey {
            get {
                return this.levelKeyField;
            }
            set {
                this.levelKeyField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class IconBoxGraphControl : Control {
        private System.Collections.Generic.List<IconBoxGraphPoint> iconBoxGraphPointsField;
        private System.Collections.Generic.List<Event> clickField;
        private System.Collections.Generic.List<Event> moveField;
        private System.Collections.Generic.List<Event> hideField;
        private string clickParamKeyField;
        private string moveParamKeyField;
        private bool allowShowDetailsField;
        private bool disableSelectionField;
        private bool selectionNoneField;
        public IconBoxGraphControl() {
            this.iconBoxGraphPointsField = new System.Collections.Generic.List<IconBoxGraphPoint>();
            this.clickField = new System.Collections.Generic.List<Event>();
            this.moveField = new System.Collections.Generic.List<Event>();
            this.hideField = new System.Collections.Generic.List<Event>();
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<IconBoxGraphPoint> IconBoxGraphPoints {
            get {
                return this.iconBoxGraphPointsField;
            }
            set {
                this.iconBoxGraphPointsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Event> Click {
            get {
                return this.clickField;
            }
            set {
                this.clickField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Event> Move {
            get {
                return this.moveField;
            }
            set {
                this.moveField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Event> Hide {
            get {
                return this.hideField;
            }
            set {
                this.hideField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ClickParamKey {
            get {
                return this.clickParamKeyField;
            }
            set {
                this.clickParamKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string MoveParamKey {
            get {
                return this.moveParamKeyField;
            }
            set {
                this.moveParamKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool AllowShowDetails {
            get {
                return this.allowShowDetailsField;
            }
            set {
                this.allowShowDetailsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool DisableSelection {
            get {
                return this.disableSelectionField;
            }
            set {
                this.disableSelectionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool SelectionNone {
            get {
                return this.selectionNoneField;
            }
            set {
                this.selectionNoneField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ImageControl : Control {
        private string srcField;
        private bool stretchField;
        private bool flipHorizontalField;
        private bool flipVerticalField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Src {
            get {
                return this.srcField;
            }
            set {
                this.srcField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Stretch {
            get {
                return this.stretchField;
            }
            set {
                this.stretchField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool FlipHorizontal {
            get {
                return this.flipHorizontalField;
            }
            set {
                this.flipHorizontalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool FlipVertical {
            get {
                return this.flipVerticalField;
            }
            set {
                this.flipVerticalField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class InquisitionCameraControl : Control {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class InquisitionControl : Control {
        private System.Collections.Generic.List<InquisitionLpu> inquisitionLpuField;
        private Event eventField;
        private bool widescreenField;
        public InquisitionControl() {
            this.inquisitionLpuField = new System.Collections.Generic.List<InquisitionLpu>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event Event {
            get {
                return this.eventField;
            }
            set {
                this.eventField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Widescreen {
            get {
                return this.widescreenField;
            }
            set {
                this.widescreenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("InquisitionLpu", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<InquisitionLpu> InquisitionLpu {
            get {
                return this.inquisitionLpuField;
            }
            set {
                this.inquisitionLpuField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class InquisitionInfoControl : Control {
        private System.Collections.Generic.List<InquisitionInfoData> inquisitionInfoDataField;
        public InquisitionInfoControl() {
            this.inquisitionInfoDataField = new System.Collections.Generic.List<InquisitionInfoData>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("InquisitionInfoData", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<InquisitionInfoData> InquisitionInfoData {
            get {
                return this.inquisitionInfoDataField;
            }
            set {
                this.inquisitionInfoDataField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class InquisitionLegendControl : Control {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LabelControl : Control {
        private string textField;
        private string skinField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Skin {
            get {
                return this.skinField;
            }
            set {
                this.skinField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LaunchpadControl : Control {
        private System.Collections.Generic.List<LaunchpadSide> columnItemsField;
        private System.Collections.Generic.List<LaunchpadSide> rowItemsField;
        private LaunchpadSide headerRowField;
        private System.Collections.Generic.List<LaunchpadCell> cellItemsField;
        private string columnIDKeyField;
        private string rowIDKeyField;
        public LaunchpadControl() {
            this.columnItemsField = new System.Collections.Generic.List<LaunchpadSide>();
            this.rowItemsField = new System.Collections.Generic.List<LaunchpadSide>();
            this.headerRowField = new LaunchpadSide();
            this.cellItemsField = new System.Collections.Generic.List<LaunchpadCell>();
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ColumnIDKey {
            get {
                return this.columnIDKeyField;
            }
            set {
                this.columnIDKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RowIDKey {
            get {
                return this.rowIDKeyField;
            }
            set {
                this.rowIDKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ColumnItems", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<LaunchpadSide> ColumnItems {
            get {
                return this.columnItemsField;
            }
            set {
                this.columnItemsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("RowItems", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<LaunchpadSide> RowItems {
            get {
                return this.rowItemsField;
            }
            set {
                this.rowItemsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LaunchpadSide HeaderRow {
            get {
                return this.headerRowField;
            }
            set {
                this.headerRowField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CellItems", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<LaunchpadCell> CellItems {
            get {
                return this.cellItemsField;
            }
            set {
                this.cellItemsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LegendControl : Control {
        private System.Collections.Generic.List<LegendGroup> legendGroupField;
        private LegendHeaderMode legendHeaderModeField;
        private string modeCommandParamKeyField;
        public LegendControl() {
            this.legendGroupField = new System.Collections.Generic.List<LegendGroup>();
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public LegendHeaderMode LegendHeaderMode {
            get {
                return this.legendHeaderModeField;
            }
            set {
                this.legendHeaderModeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ModeCommandParamKey {
            get {
                return this.modeCommandParamKeyField;
            }
            set {
                this.modeCommandParamKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("LegendGroup", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<LegendGroup> LegendGroup {
            get {
                return this.legendGroupField;
            }
            set {
                this.legendGroupField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LsdDartsControl : Control {
        private System.Collections.Generic.List<LsdRingGroup> lsdRingGroupField;
        private System.Collections.Generic.List<Event> lsdDartsHandleClickField;
        private System.Collections.Generic.List<Event> lsdDartsHandleZoomInField;
        private bool zoomedField;
        public LsdDartsControl() {
            this.lsdRingGroupField = new System.Collections.Generic.List<LsdRingGroup>();
            this.lsdDartsHandleClickField = new System.Collections.Generic.List<Event>();
            this.lsdDartsHandleZoomInField = new System.Collections.Generic.List<Event>();
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Event> LsdDartsHandleClick {
            get {
                return this.lsdDartsHandleClickField;
            }
            set {
                this.lsdDartsHandleClickField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Event> LsdDartsHandleZoomIn {
            get {
                return this.lsdDartsHandleZoomInField;
            }
            set {
                this.lsdDartsHandleZoomInField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Zoomed {
            get {
                return this.zoomedField;
            }
            set {
                this.zoomedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("LsdRingGroup", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<LsdRingGroup> LsdRingGroup {
            get {
                return this.lsdRingGroupField;
            }
            set {
                this.lsdRingGroupField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class MapBarControl : Control {
        private System.Collections.Generic.List<ColorBarItem> colorBarItemsField;
        private System.Collections.Generic.List<MapBarControlStateDescription> stateDescriptionField;
        private MapBarControlStateDescription defaultDescriptionField;
        public MapBarControl() {
            this.colorBarItemsField = new System.Collections.Generic.List<ColorBarItem>();
            this.stateDescriptionField = new System.Collections.Generic.List<MapBarControlStateDescription>();
            this.defaultDescriptionField = new MapBarControlStateDescription();
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<ColorBarItem> ColorBarItems {
            get {
                return this.colorBarItemsField;
            }
            set {
                this.colorBarItemsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("StateDescription", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<MapBarControlStateDescription> StateDescription {
            get {
                return this.stateDescriptionField;
            }
            set {
                this.stateDescriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MapBarControlStateDescription DefaultDescription {
            get {
                return this.defaultDescriptionField;
            }
            set {
                this.defaultDescriptionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class MapControl : Control {
        private System.Collections.Generic.List<MapRoutePoint> routeField;
        private string latitudeField;
        private string longitudeField;
        private string zoomLevelField;
        private bool isWideScreenField;
        private bool showReflectionsField;
        public MapControl() {
            this.routeField = new System.Collections.Generic.List<MapRoutePoint>();
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Latitude {
            get {
                return this.latitudeField;
            }
            set {
                this.latitudeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Longitude {
            get {
                return this.longitudeField;
            }
            set {
                this.longitudeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ZoomLevel {
            get {
                return this.zoomLevelField;
            }
            set {
                this.zoomLevelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsWideScreen {
            get {
                return this.isWideScreenField;
            }
            set {
                this.isWideScreenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ShowReflections {
            get {
                return this.showReflectionsField;
            }
            set {
                this.showReflectionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Route", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<MapRoutePoint> Route {
            get {
                return this.routeField;
            }
            set {
                this.routeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class MapDistrictControl : Control {
        private System.Collections.Generic.List<MapControlState> mapControlStateField;
        private string districtField;
        public MapDistrictControl() {
            this.mapControlStateField = new System.Collections.Generic.List<MapControlState>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("MapControlState", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<MapControlState> MapControlState {
            get {
                return this.mapControlStateField;
            }
            set {
                this.mapControlStateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string District {
            get {
                return this.districtField;
            }
            set {
                this.districtField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class MapIconCircleControl : Control {
        private IconBox iconBoxField;
        private System.Collections.Generic.List<MapIconCircleControlStateDescription> stateDescriptionField;
        private MapIconCircleControlStateDescription defaultDescriptionField;
        public MapIconCircleControl() {
            this.iconBoxField = new IconBox();
            this.stateDescriptionField = new System.Collections.Generic.List<MapIconCircleControlStateDescription>();
            this.defaultDescriptionField = new MapIconCircleControlStateDescription();
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public IconBox IconBox {
            get {
                return this.iconBoxField;
            }
            set {
                this.iconBoxField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("StateDescription", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<MapIconCircleControlStateDescription> StateDescription {
            get {
                return this.stateDescriptionField;
            }
            set {
                this.stateDescriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MapIconCircleControlStateDescription DefaultDescription {
            get {
                return this.defaultDescriptionField;
            }
            set {
                this.defaultDescriptionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class MapItemControl : Control {
        private string geoField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Geo {
            get {
                return this.geoField;
            }
            set {
                this.geoField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class MapLineControl : Control {
        private System.Collections.Generic.List<MapLine> mapLineField;
        private System.Collections.Generic.List<MapNearLine> mapNearLineField;
        public MapLineControl() {
            this.mapLineField = new System.Collections.Generic.List<MapLine>();
            this.mapNearLineField = new System.Collections.Generic.List<MapNearLine>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("MapLine", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<MapLine> MapLine {
            get {
                return this.mapLineField;
            }
            set {
                this.mapLineField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("MapNearLine", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<MapNearLine> MapNearLine {
            get {
                return this.mapNearLineField;
            }
            set {
                this.mapNearLineField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class MeshControl : Control {
        private string modelField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Model {
            get {
                return this.modelField;
            }
            set {
                this.modelField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class MessageBoxControl : Control {
        private System.Collections.Generic.List<MessageButton> messageButtonField;
        private bool activeBackgroundField;
        private bool isCriticalField;
        private string titleField;
        private string messageField;
        private MessageBoxWindowType typeField;
        public MessageBoxControl() {
            this.messageButtonField = new System.Collections.Generic.List<MessageButton>();
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public MessageBoxWindowType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("MessageButton", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<MessageButton> MessageButton {
            get {
                return this.messageButtonField;
            }
            set {
                this.messageButtonField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ActiveBackground {
            get {
                return this.activeBackgroundField;
            }
            set {
                this.activeBackgroundField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsCritical {
            get {
                return this.isCriticalField;
            }
            set {
                this.isCriticalField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class MinimapControl : Control {
        private ColorARGB frameColorField;
        private float frameLineThicknessField;
        private double leftField;
        private double topField;
        private double rightField;
        private double bottomField;
        public MinimapControl() {
            this.frameColorField = new ColorARGB();
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB FrameColor {
            get {
                return this.frameColorField;
            }
            set {
                this.frameColorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float FrameLineThickness {
            get {
                return this.frameLineThicknessField;
            }
            set {
                this.frameLineThicknessField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double Left {
            get {
                return this.leftField;
            }
            set {
                this.leftField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double Top {
            get {
                return this.topField;
            }
            set {
                this.topField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double Right {
            get {
                return this.rightField;
            }
            set {
                this.rightField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double Bottom {
            get {
                return this.bottomField;
            }
            set {
                this.bottomField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class NavigationControl : Control {
        private System.Collections.Generic.List<navigationItem> navigationItemField;
        public NavigationControl() {
            this.navigationItemField = new System.Collections.Generic.List<navigationItem>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("NavigationItem", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<navigationItem> NavigationItem {
            get {
                return this.navigationItemField;
            }
            set {
                this.navigationItemField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Number3DControl : Control {
        private ColorARGB colorField;
        private int numberField;
        private string titleField;
        public Number3DControl() {
            this.colorField = new ColorARGB();
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Number {
            get {
                return this.numberField;
            }
            set {
                this.numberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class OptionBracedControl : Control {
        private System.Collections.Generic.List<OptionBracedItem> optionBracedItemField;
        private string selectIDKeyField;
        private bool chooseAllAvailableField;
        public OptionBracedControl() {
            this.optionBracedItemField = new System.Collections.Generic.List<OptionBracedItem>();
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SelectIDKey {
            get {
                return this.selectIDKeyField;
            }
            set {
                this.selectIDKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ChooseAllAvailable {
            get {
                return this.chooseAllAvailableField;
            }
            set {
                this.chooseAllAvailableField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OptionBracedItem", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<OptionBracedItem> OptionBracedItem {
            get {
                return this.optionBracedItemField;
            }
            set {
                this.optionBracedItemField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class OrganControl : Control {
        private System.Collections.Generic.List<OrganColumn> organColumnField;
        private System.Collections.Generic.List<OrganFact> organFactField;
        private string titleField;
        private string columnTitleField;
        private int columnCountField;
        private string columnIDKeyField;
        private string factIDKeyField;
        public OrganControl() {
            this.organColumnField = new System.Collections.Generic.List<OrganColumn>();
            this.organFactField = new System.Collections.Generic.List<OrganFact>();
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ColumnTitle {
            get {
                return this.columnTitleField;
            }
            set {
                this.columnTitleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ColumnCount {
            get {
                return this.columnCountField;
            }
            set {
                this.columnCountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ColumnIDKey {
            get {
                return this.columnIDKeyField;
            }
            set {
                this.columnIDKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FactIDKey {
            get {
                return this.factIDKeyField;
            }
            set {
                this.factIDKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OrganColumn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<OrganColumn> OrganColumn {
            get {
                return this.organColumnField;
            }
            set {
                this.organColumnField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OrganFact", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<OrganFact> OrganFact {
            get {
                return this.organFactField;
            }
            set {
                this.organFactField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PageControl : Control {
        private System.Collections.Generic.List<Page> pageField;
        private string pageIDKeyField;
        public PageControl() {
            this.pageField = new System.Collections.Generic.List<Page>();
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PageIDKey {
            get {
                return this.pageIDKeyField;
            }
            set {
                this.pageIDKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Page", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Page> Page {
            get {
                return this.pageField;
            }
            set {
                this.pageField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PanelControl : Control {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PatrickControl : Control {
        private System.Collections.Generic.List<PatrickSpline> patrickSplineField;
        private System.Collections.Generic.List<PatrickAxis> patrickAxisField;
        private Event eventField;
        private string selectSplineKeyField;
        public PatrickControl() {
            this.patrickSplineField = new System.Collections.Generic.List<PatrickSpline>();
            this.patrickAxisField = new System.Collections.Generic.List<PatrickAxis>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event Event {
            get {
                return this.eventField;
            }
            set {
                this.eventField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SelectSplineKey {
            get {
                return this.selectSplineKeyField;
            }
            set {
                this.selectSplineKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PatrickSpline", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<PatrickSpline> PatrickSpline {
            get {
                return this.patrickSplineField;
            }
            set {
                this.patrickSplineField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PatrickAxis", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<PatrickAxis> PatrickAxis {
            get {
                return this.patrickAxisField;
            }
            set {
                this.patrickAxisField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SceneControl : Control {
        private Event eventField;
        private ColorARGB mainBGColourField;
        private string backgroundGridStepField;
        private bool backgroundVisibleField;
        private bool hasLightField;
        private bool isColliderHiddenField;
        private bool isWideScreenField;
        private string layerField;
        public SceneControl() {
            this.mainBGColourField = new ColorARGB();
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event Event {
            get {
                return this.eventField;
            }
            set {
                this.eventField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB MainBGColour {
            get {
                return this.mainBGColourField;
            }
            set {
                this.mainBGColourField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BackgroundGridStep {
            get {
                return this.backgroundGridStepField;
            }
            set {
                this.backgroundGridStepField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool BackgroundVisible {
            get {
                return this.backgroundVisibleField;
            }
            set {
                this.backgroundVisibleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool HasLight {
            get {
                return this.hasLightField;
            }
            set {
                this.hasLightField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsColliderHidden {
            get {
                return this.isColliderHiddenField;
            }
            set {
                this.isColliderHiddenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsWideScreen {
            get {
                return this.isWideScreenField;
            }
            set {
                this.isWideScreenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Layer {
            get {
                return this.layerField;
            }
            set {
                this.layerField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SceneNodeControl : Control {
        private string xField;
        private string yField;
        private string zField;
        private string widthField;
        private string heightField;
        private string depthField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string X {
            get {
                return this.xField;
            }
            set {
                this.xField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Y {
            get {
                return this.yField;
            }
            set {
                this.yField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Z {
            get {
                return this.zField;
            }
            set {
                this.zField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Depth {
            get {
                return this.depthField;
            }
            set {
                this.depthField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ScreenSaverBrainControl : Control {
        private System.Collections.Generic.List<Event> counterEventsField;
        private ColorARGB ctoColorField;
        private ColorARGB infomatColorField;
        private ColorARGB internetColorField;
        private ColorARGB untappedColorField;
        private int delayDisplayInMinutesField;
        private int graphDisplayPeriodInMinutesField;
        private int patchDataIntervalLengthInMinutesField;
        private string queueRaitingIDField;
        private string untappedDemandRaitingIdField;
        public ScreenSaverBrainControl() {
            this.counterEventsField = new System.Collections.Generic.List<Event>();
            this.ctoColorField = new ColorARGB();
            this.infomatColorField = new ColorARGB();
            this.internetColorField = new ColorARGB();
            this.untappedColorField = new ColorARGB();
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Event> CounterEvents {
            get {
                return this.counterEventsField;
            }
            set {
                this.counterEventsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB ctoColor {
            get {
                return this.ctoColorField;
            }
            set {
                this.ctoColorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB infomatColor {
            get {
                return this.infomatColorField;
            }
            set {
                this.infomatColorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB internetColor {
            get {
                return this.internetColorField;
            }
            set {
                this.internetColorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB untappedColor {
            get {
                return this.untappedColorField;
            }
            set {
                this.untappedColorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int DelayDisplayInMinutes {
            get {
                return this.delayDisplayInMinutesField;
            }
            set {
                this.delayDisplayInMinutesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int GraphDisplayPeriodInMinutes {
            get {
                return this.graphDisplayPeriodInMinutesField;
            }
            set {
                this.graphDisplayPeriodInMinutesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int PatchDataIntervalLengthInMinutes {
            get {
                return this.patchDataIntervalLengthInMinutesField;
            }
            set {
                this.patchDataIntervalLengthInMinutesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string QueueRaitingID {
            get {
                return this.queueRaitingIDField;
            }
            set {
                this.queueRaitingIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string UntappedDemandRaitingId {
            get {
                return this.untappedDemandRaitingIdField;
            }
            set {
                this.untappedDemandRaitingIdField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ScreenSaverGraphControl : Control {
        private int xAxisLengthInMinutesField;
        private int xAxisStripesIntervalInMinutesField;
        private int yStripesCountField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int XAxisLengthInMinutes {
            get {
                return this.xAxisLengthInMinutesField;
            }
            set {
                this.xAxisLengthInMinutesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int XAxisStripesIntervalInMinutes {
            get {
                return this.xAxisStripesIntervalInMinutesField;
            }
            set {
                this.xAxisStripesIntervalInMinutesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int YStripesCount {
            get {
                return this.yStripesCountField;
            }
            set {
                this.yStripesCountField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ScreenSaverMapColumnControl : Control {
        private string nameField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ScreenshotControl : Control {
        private Event eventField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event Event {
            get {
                return this.eventField;
            }
            set {
                this.eventField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Select3DControl : Control {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SelectControl : Control {
        private System.Collections.Generic.List<SelectOption> selectOptionField;
        public SelectControl() {
            this.selectOptionField = new System.Collections.Generic.List<SelectOption>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SelectOption", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<SelectOption> SelectOption {
            get {
                return this.selectOptionField;
            }
            set {
                this.selectOptionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SettingControl : Control {
        private GroupSetting groupSettingField;
        private Event eventField;
        private bool disableSettingsButtonField;
        public SettingControl() {
            this.groupSettingField = new GroupSetting();
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event Event {
            get {
                return this.eventField;
            }
            set {
                this.eventField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool DisableSettingsButton {
            get {
                return this.disableSettingsButtonField;
            }
            set {
                this.disableSettingsButtonField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public GroupSetting GroupSetting {
            get {
                return this.groupSettingField;
            }
            set {
                this.groupSettingField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UpdaterControl : Control {
    }
}
