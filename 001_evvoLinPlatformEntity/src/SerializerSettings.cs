namespace evvoLin.Platform.Entity {
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using System;
    using System.ComponentModel;
    using evvoLin.Platform.Mobile.Client.Services;
    
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class VerticalGantControl : Control {
        
        private GantItem rootItemField;
        
        private System.Collections.Generic.List<GantService> servicesField;
        
        private System.Collections.Generic.List<GantDate> datesField;
        
        private int gantAreaWidthField;
        
        private string pipePieIDField;
        
        private string dateKeyField;
        
        private string serviceIDKeyField;
        
        private string subServiceIDKeyField;
        
        private string levelKeyField;
        
        private string gantItemKeyField;
        
        private string deadlineField;
        
        private string lpuTypeTitleField;
        
        public VerticalGantControl() {
            this.datesField = new System.Collections.Generic.List<GantDate>();
            this.servicesField = new System.Collections.Generic.List<GantService>();
            this.rootItemField = new GantItem();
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
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Service", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<GantService> Services {
            get {
                return this.servicesField;
            }
            set {
                this.servicesField = value;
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
        public int GantAreaWidth {
            get {
                return this.gantAreaWidthField;
            }
            set {
                this.gantAreaWidthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PipePieID {
            get {
                return this.pipePieIDField;
            }
            set {
                this.pipePieIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DateKey {
            get {
                return this.dateKeyField;
            }
            set {
                this.dateKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ServiceIDKey {
            get {
                return this.serviceIDKeyField;
            }
            set {
                this.serviceIDKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SubServiceIDKey {
            get {
                return this.subServiceIDKeyField;
            }
            set {
                this.subServiceIDKeyField = value;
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
        public string Deadline {
            get {
                return this.deadlineField;
            }
            set {
                this.deadlineField = value;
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
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GantService : Bindable {
        
        private Event eventField;
        
        private System.Collections.Generic.List<GantSubservice> subServicesField;
        
        private string idField;
        
        private string titleField;
        
        public GantService() {
            this.subServicesField = new System.Collections.Generic.List<GantSubservice>();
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
        
        [System.Xml.Serialization.XmlArrayItemAttribute("SubService", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<GantSubservice> SubServices {
            get {
                return this.subServicesField;
            }
            set {
                this.subServicesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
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
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ScreenSaverBrainData : Control {
        
        private System.Collections.Generic.List<ScreenSaverTimeItem> lpuDataField;
        
        private System.Collections.Generic.List<ScreenSaverTimeItem> cityDataField;
        
        private System.Collections.Generic.List<ScreenSaverTimeItem> graphDataField;
        
        public ScreenSaverBrainData() {
            this.graphDataField = new System.Collections.Generic.List<ScreenSaverTimeItem>();
            this.cityDataField = new System.Collections.Generic.List<ScreenSaverTimeItem>();
            this.lpuDataField = new System.Collections.Generic.List<ScreenSaverTimeItem>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("LpuData", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<ScreenSaverTimeItem> LpuData {
            get {
                return this.lpuDataField;
            }
            set {
                this.lpuDataField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CityData", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<ScreenSaverTimeItem> CityData {
            get {
                return this.cityDataField;
            }
            set {
                this.cityDataField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("GraphData", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<ScreenSaverTimeItem> GraphData {
            get {
                return this.graphDataField;
            }
            set {
                this.graphDataField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ScreenSaverTimeItem : Bindable {
        
        private string idField;
        
        private string timeStampField;
        
        private int infomatCountField;
        
        private bool infomatCountFieldSpecified;
        
        private int internetCountField;
        
        private bool internetCountFieldSpecified;
        
        private int ctoCountField;
        
        private bool ctoCountFieldSpecified;
        
        private int untappedCountField;
        
        private bool untappedCountFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TimeStamp {
            get {
                return this.timeStampField;
            }
            set {
                this.timeStampField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int infomatCount {
            get {
                return this.infomatCountField;
            }
            set {
                this.infomatCountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool infomatCountSpecified {
            get {
                return this.infomatCountFieldSpecified;
            }
            set {
                this.infomatCountFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int internetCount {
            get {
                return this.internetCountField;
            }
            set {
                this.internetCountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool internetCountSpecified {
            get {
                return this.internetCountFieldSpecified;
            }
            set {
                this.internetCountFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ctoCount {
            get {
                return this.ctoCountField;
            }
            set {
                this.ctoCountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ctoCountSpecified {
            get {
                return this.ctoCountFieldSpecified;
            }
            set {
                this.ctoCountFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int untappedCount {
            get {
                return this.untappedCountField;
            }
            set {
                this.untappedCountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool untappedCountSpecified {
            get {
                return this.untappedCountFieldSpecified;
            }
            set {
                this.untappedCountFieldSpecified = value;
            }
        }
    }
    
    public class SerializerSettings : ISerializerSettings {
        
        private static readonly System.Type[] elementTypes = new System.Type[] {
                typeof(evvoLin.Platform.Entity.AnimatedBackgroundControl),
                typeof(evvoLin.Platform.Entity.AreaGraphControl),
                typeof(evvoLin.Platform.Entity.AreaPointGraphControl),
                typeof(evvoLin.Platform.Entity.AutoYColumnGraphControl),
                typeof(evvoLin.Platform.Entity.BackButtonControl),
                typeof(evvoLin.Platform.Entity.BarabanControl),
                typeof(evvoLin.Platform.Entity.BarButtonControl),
                typeof(evvoLin.Platform.Entity.BarGraphControl),
                typeof(evvoLin.Platform.Entity.BaseColorBarControl),
                typeof(evvoLin.Platform.Entity.BaseGraphControl),
                typeof(evvoLin.Platform.Entity.BoxLegendCellControl),
                typeof(evvoLin.Platform.Entity.BoxLegendControl),
                typeof(evvoLin.Platform.Entity.BrickBaseControl),
                typeof(evvoLin.Platform.Entity.BrickControl),
                typeof(evvoLin.Platform.Entity.BuildingControl),
                typeof(evvoLin.Platform.Entity.BuildingTextControl),
                typeof(evvoLin.Platform.Entity.Button3DControl),
                typeof(evvoLin.Platform.Entity.CalendarControl),
                typeof(evvoLin.Platform.Entity.ChartGraphControl),
                typeof(evvoLin.Platform.Entity.ChessBackControl),
                typeof(evvoLin.Platform.Entity.ChessBoardControl),
                typeof(evvoLin.Platform.Entity.ChessCellControl),
                typeof(evvoLin.Platform.Entity.ChessColumnControl),
                typeof(evvoLin.Platform.Entity.ChessRowControl),
                typeof(evvoLin.Platform.Entity.ColumnChart2DControl),
                typeof(evvoLin.Platform.Entity.ColumnGraphControl),
                typeof(evvoLin.Platform.Entity.CommandControl),
                typeof(evvoLin.Platform.Entity.ContingentControl),
                typeof(evvoLin.Platform.Entity.CubeControl),
                typeof(evvoLin.Platform.Entity.DartsControl),
                typeof(evvoLin.Platform.Entity.DartsGraphControl),
                typeof(evvoLin.Platform.Entity.DiagramDataControl),
                typeof(evvoLin.Platform.Entity.DirectionalLightControl),
                typeof(evvoLin.Platform.Entity.DishControl),
                typeof(evvoLin.Platform.Entity.DishGraphControl),
                typeof(evvoLin.Platform.Entity.DishSingleGraphControl),
                typeof(evvoLin.Platform.Entity.FallenFenceControl),
                typeof(evvoLin.Platform.Entity.FenceControl),
                typeof(evvoLin.Platform.Entity.FlatRatingControl),
                typeof(evvoLin.Platform.Entity.FlatRingDiagramControl),
                typeof(evvoLin.Platform.Entity.GantSectoredPieControl),
                typeof(evvoLin.Platform.Entity.GraphControl),
                typeof(evvoLin.Platform.Entity.GraphPanelControl),
                typeof(evvoLin.Platform.Entity.GraphSwitchControl),
                typeof(evvoLin.Platform.Entity.GridScrollPanelControl),
                typeof(evvoLin.Platform.Entity.HorizontalGantControl),
                typeof(evvoLin.Platform.Entity.IconBoxGraphControl),
                typeof(evvoLin.Platform.Entity.InfoControl),
                typeof(evvoLin.Platform.Entity.InfoCountControl),
                typeof(evvoLin.Platform.Entity.InfoPersonControl),
                typeof(evvoLin.Platform.Entity.InfoPersonTableControl),
                typeof(evvoLin.Platform.Entity.InfoRegionControl),
                typeof(evvoLin.Platform.Entity.InquisitionCameraControl),
                typeof(evvoLin.Platform.Entity.InquisitionControl),
                typeof(evvoLin.Platform.Entity.InquisitionInfoControl),
                typeof(evvoLin.Platform.Entity.InquisitionLegendControl),
                typeof(evvoLin.Platform.Entity.IsometricColumnControl),
                typeof(evvoLin.Platform.Entity.LabelControl),
                typeof(evvoLin.Platform.Entity.LaunchpadControl),
                typeof(evvoLin.Platform.Entity.LaunchpadGraphControl),
                typeof(evvoLin.Platform.Entity.LegendControl),
                typeof(evvoLin.Platform.Entity.LineGraphControl),
                typeof(evvoLin.Platform.Entity.LsdDartsControl),
                typeof(evvoLin.Platform.Entity.LsdGraphColumnControl),
                typeof(evvoLin.Platform.Entity.MapBarControl),
                typeof(evvoLin.Platform.Entity.MapButtonControl),
                typeof(evvoLin.Platform.Entity.MapControl),
                typeof(evvoLin.Platform.Entity.MapDistrictControl),
                typeof(evvoLin.Platform.Entity.MapIconCircleControl),
                typeof(evvoLin.Platform.Entity.MapItemControl),
                typeof(evvoLin.Platform.Entity.MapLineControl),
                typeof(evvoLin.Platform.Entity.MapPlacerControl),
                typeof(evvoLin.Platform.Entity.MapRegionControl),
                typeof(evvoLin.Platform.Entity.MapRingControl),
                typeof(evvoLin.Platform.Entity.MapRoundBarControl),
                typeof(evvoLin.Platform.Entity.MapSectoredRingMarkerControl),
                typeof(evvoLin.Platform.Entity.MapStateControl),
                typeof(evvoLin.Platform.Entity.MapTitleControl),
                typeof(evvoLin.Platform.Entity.MeshControl),
                typeof(evvoLin.Platform.Entity.MinimapControl),
                typeof(evvoLin.Platform.Entity.NavigationControl),
                typeof(evvoLin.Platform.Entity.Number3DControl),
                typeof(evvoLin.Platform.Entity.OptionBracedControl),
                typeof(evvoLin.Platform.Entity.OrganControl),
                typeof(evvoLin.Platform.Entity.PageControl),
                typeof(evvoLin.Platform.Entity.PatrickControl),
                typeof(evvoLin.Platform.Entity.PieChartControl),
                typeof(evvoLin.Platform.Entity.PlaneBarControl),
                typeof(evvoLin.Platform.Entity.PlanFactControl),
                typeof(evvoLin.Platform.Entity.PondControl),
                typeof(evvoLin.Platform.Entity.PondDayGraphControl),
                typeof(evvoLin.Platform.Entity.PondInfoControl),
                typeof(evvoLin.Platform.Entity.PondLegendControl),
                typeof(evvoLin.Platform.Entity.PondPanelControl),
                typeof(evvoLin.Platform.Entity.PondWeekGraphControl),
                typeof(evvoLin.Platform.Entity.PoolControl),
                typeof(evvoLin.Platform.Entity.PoolHandleControl),
                typeof(evvoLin.Platform.Entity.PrismControl),
                typeof(evvoLin.Platform.Entity.RastaColumnControl),
                typeof(evvoLin.Platform.Entity.RastagunBaseControl),
                typeof(evvoLin.Platform.Entity.RastagunControl),
                typeof(evvoLin.Platform.Entity.RastaponControl),
                typeof(evvoLin.Platform.Entity.RatingTableControl),
                typeof(evvoLin.Platform.Entity.ReportGeneratorControl),
                typeof(evvoLin.Platform.Entity.ResourceLoadControl),
                typeof(evvoLin.Platform.Entity.RestartControl),
                typeof(evvoLin.Platform.Entity.RoundBarGraphControl),
                typeof(evvoLin.Platform.Entity.SankeyArrowControl),
                typeof(evvoLin.Platform.Entity.ScreenSaverBrainControl),
                typeof(evvoLin.Platform.Entity.ScreenSaverBrainData),
                typeof(evvoLin.Platform.Entity.ScreenSaverGraphControl),
                typeof(evvoLin.Platform.Entity.ScreenSaverMapColumnControl),
                typeof(evvoLin.Platform.Entity.ScreenshotControl),
                typeof(evvoLin.Platform.Entity.ScrollPanelControl),
                typeof(evvoLin.Platform.Entity.ScrollTableControl),
                typeof(evvoLin.Platform.Entity.Select3DControl),
                typeof(evvoLin.Platform.Entity.SelectControl),
                typeof(evvoLin.Platform.Entity.SimpleTableColumnGraphControl),
                typeof(evvoLin.Platform.Entity.SlidePanelControl),
                typeof(evvoLin.Platform.Entity.SliderControl),
                typeof(evvoLin.Platform.Entity.SmartMapDistrictControl),
                typeof(evvoLin.Platform.Entity.SmartMapItemControl),
                typeof(evvoLin.Platform.Entity.SparseTeethControl),
                typeof(evvoLin.Platform.Entity.StartBrickControl),
                typeof(evvoLin.Platform.Entity.StartControl),
                typeof(evvoLin.Platform.Entity.TableColumnGraphControl),
                typeof(evvoLin.Platform.Entity.TextBarControl),
                typeof(evvoLin.Platform.Entity.TextBrickControl),
                typeof(evvoLin.Platform.Entity.TextButtonControl),
                typeof(evvoLin.Platform.Entity.ThreeDLineContainerControl),
                typeof(evvoLin.Platform.Entity.ThreeDLineDiagramControl),
                typeof(evvoLin.Platform.Entity.TouchOverlayPanelControl),
                typeof(evvoLin.Platform.Entity.TransportControl),
                typeof(evvoLin.Platform.Entity.TrendPlacerControl),
                typeof(evvoLin.Platform.Entity.TrendReportGeneratorControl),
                typeof(evvoLin.Platform.Entity.TrendTableControl),
                typeof(evvoLin.Platform.Entity.TriangleBrickControl),
                typeof(evvoLin.Platform.Entity.TypewriterControl),
                typeof(evvoLin.Platform.Entity.UICanvasControl),
                typeof(evvoLin.Platform.Entity.UIElementControl),
                typeof(evvoLin.Platform.Entity.UIImageControl),
                typeof(evvoLin.Platform.Entity.UIImageMyGUIControl),
                typeof(evvoLin.Platform.Entity.UIRectControl),
                typeof(evvoLin.Platform.Entity.UITextControl),
                typeof(evvoLin.Platform.Entity.VersionControl),
                typeof(evvoLin.Platform.Entity.VerticalGantControl),
                typeof(evvoLin.Platform.Entity.AuthControl),
                typeof(evvoLin.Platform.Entity.BaseButtonControl),
                typeof(evvoLin.Platform.Entity.ButtonControl),
                typeof(evvoLin.Platform.Entity.CameraControl),
                typeof(evvoLin.Platform.Entity.ImageControl),
                typeof(evvoLin.Platform.Entity.InputControl),
                typeof(evvoLin.Platform.Entity.InputTextControl),
                typeof(evvoLin.Platform.Entity.MessageBoxControl),
                typeof(evvoLin.Platform.Entity.NineRectControl),
                typeof(evvoLin.Platform.Entity.PanelControl),
                typeof(evvoLin.Platform.Entity.RequestControl),
                typeof(evvoLin.Platform.Entity.SceneControl),
                typeof(evvoLin.Platform.Entity.SceneNodeControl),
                typeof(evvoLin.Platform.Entity.SettingControl),
                typeof(evvoLin.Platform.Entity.StackPanelControl),
                typeof(evvoLin.Platform.Entity.TextControl),
                typeof(evvoLin.Platform.Entity.UpdaterControl)};
        
        public Type[] GetElementTypes() {
            return elementTypes;
        }
    }
}
