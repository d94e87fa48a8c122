using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;

namespace evvoLin.Platform.Entity 
{
    #region TrendPlacerBackClick
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public class TrendPlacerBackClick : Bindable {
        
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
    

    #endregion

    #region TrendPlacerButton
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public class TrendPlacerButton : Bindable {
        
        private Event eventField;

        private  ColorARGB colorARGBField;

        private  string keyField;

        private  bool selectedField;

        private  bool selectedFieldSpecified;

        private  TrendColoredButtonType typeField;

        private  bool typeFieldSpecified;

        public TrendPlacerButton() {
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
        public ColorARGB ColorARGB {
            get {
                return this.colorARGBField;
            }
            set {
                this.colorARGBField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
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
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SelectedSpecified {
            get {
                return this.selectedFieldSpecified;
            }
            set {
                this.selectedFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TrendColoredButtonType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified {
            get {
                return this.typeFieldSpecified;
            }
            set {
                this.typeFieldSpecified = value;
            }
        }
    }
    
    #endregion
    #region TrendPlacerPrintClick
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public class TrendPlacerPrintClick : Bindable {
        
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
    
    #endregion
    #region TrendPlacerTitleClick
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public class TrendPlacerTitleClick : Bindable {
        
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
    
    #endregion
    #region TrendTableControl
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public class TrendTableControl : Control {
        
        private System.Collections.Generic.List<TrendCell> trendCellField;

        private System.Collections.Generic.List<TrendColumn> trendColumnField;

        private System.Collections.Generic.List<TrendRow> trendRowField;

        private  ColorARGB rowTitlePrintColorARGBField;
        private RowTitleSortClick rowTitleSortClickField;

        private System.Collections.Generic.List<TrendInfo> trendInfoField;

        private System.Collections.Generic.List<TrendCell> trendLegendCellField;

        private  string rowTitleField;

        private  string titleField;

        private  string printTableHeaderField;

        private  string printFilenameField;

        private  string mailSubjectField;

        private  string mailBodyField;

        private  bool isBackSideField;

        private  string sortColumnParamNameField;

        private  string selectColumnParamNameField;

        private  string selectRowParamNameField;

        private  bool legendsVisibleField;

        public TrendTableControl() {
            this.trendInfoField = new System.Collections.Generic.List<TrendInfo>();
            this.trendLegendCellField = new System.Collections.Generic.List<TrendCell>();
            this.rowTitleSortClickField = new RowTitleSortClick();
            this.rowTitlePrintColorARGBField = new ColorARGB();
            this.trendRowField = new System.Collections.Generic.List<TrendRow>();
            this.trendColumnField = new System.Collections.Generic.List<TrendColumn>();
            this.trendCellField = new System.Collections.Generic.List<TrendCell>();
        }

        [System.Xml.Serialization.XmlElementAttribute("TrendCell", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<TrendCell> TrendCell {
            get {
                return this.trendCellField;
            }
            set {
                this.trendCellField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TrendColumn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<TrendColumn> TrendColumn {
            get {
                return this.trendColumnField;
            }
            set {
                this.trendColumnField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TrendRow", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<TrendRow> TrendRow {
            get {
                return this.trendRowField;
            }
            set {
                this.trendRowField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB RowTitlePrintColorARGB {
            get {
                return this.rowTitlePrintColorARGBField;
            }
            set {
                this.rowTitlePrintColorARGBField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RowTitleSortClick RowTitleSortClick {
            get {
                return this.rowTitleSortClickField;
            }
            set {
                this.rowTitleSortClickField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TrendLegendCell", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<TrendCell> TrendLegendCell {
            get {
                return this.trendLegendCellField;
            }
            set {
                this.trendLegendCellField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TrendInfo", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<TrendInfo> TrendInfo {
            get {
                return this.trendInfoField;
            }
            set {
                this.trendInfoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RowTitle {
            get {
                return this.rowTitleField;
            }
            set {
                this.rowTitleField = value;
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
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PrintTableHeader {
            get {
                return this.printTableHeaderField;
            }
            set {
                this.printTableHeaderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PrintFilename {
            get {
                return this.printFilenameField;
            }
            set {
                this.printFilenameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string MailSubject {
            get {
                return this.mailSubjectField;
            }
            set {
                this.mailSubjectField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string MailBody {
            get {
                return this.mailBodyField;
            }
            set {
                this.mailBodyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsBackSide {
            get {
                return this.isBackSideField;
            }
            set {
                this.isBackSideField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SortColumnParamName {
            get {
                return this.sortColumnParamNameField;
            }
            set {
                this.sortColumnParamNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SelectColumnParamName {
            get {
                return this.selectColumnParamNameField;
            }
            set {
                this.selectColumnParamNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SelectRowParamName {
            get {
                return this.selectRowParamNameField;
            }
            set {
                this.selectRowParamNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool LegendsVisible {
            get {
                return this.legendsVisibleField;
            }
            set {
                this.legendsVisibleField = value;
            }
        }
    }
    #endregion
    #region TrendCell
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public class TrendCell : Bindable {
        
        private Event eventField;
        
        private ColorARGB printColorARGBField;
        
        private ColorARGB printTextColorARGBField;

        private ColorARGB textColorARGBField;

        private  string columnIDField;
        
        private  string rowIDField;
        
        private  string valueField;
        
        private  float sortValueField;
        
        private  bool sortValueFieldSpecified;
        
        private  string descriptionField;
        
        private TrendDirection trendDirectionField;
        
        private  bool trendDirectionFieldSpecified;
        
        private  TrendCellType cellTypeField;
        
        private  bool cellTypeFieldSpecified;

        public TrendCell() {
            this.textColorARGBField = new ColorARGB();
            this.printTextColorARGBField = new ColorARGB();
            this.printColorARGBField = new ColorARGB();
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
        public ColorARGB PrintColorARGB {
            get {
                return this.printColorARGBField;
            }
            set {
                this.printColorARGBField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB PrintTextColorARGB {
            get {
                return this.printTextColorARGBField;
            }
            set {
                this.printTextColorARGBField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB TextColorARGB {
            get {
                return this.textColorARGBField;
            }
            set {
                this.textColorARGBField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ColumnID {
            get {
                return this.columnIDField;
            }
            set {
                this.columnIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RowID {
            get {
                return this.rowIDField;
            }
            set {
                this.rowIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float SortValue {
            get {
                return this.sortValueField;
            }
            set {
                this.sortValueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SortValueSpecified {
            get {
                return this.sortValueFieldSpecified;
            }
            set {
                this.sortValueFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TrendDirection TrendDirection {
            get {
                return this.trendDirectionField;
            }
            set {
                this.trendDirectionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TrendDirectionSpecified {
            get {
                return this.trendDirectionFieldSpecified;
            }
            set {
                this.trendDirectionFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TrendCellType CellType {
            get {
                return this.cellTypeField;
            }
            set {
                this.cellTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CellTypeSpecified {
            get {
                return this.cellTypeFieldSpecified;
            }
            set {
                this.cellTypeFieldSpecified = value;
            }
        }
    }
    #endregion
    #region TrendColumn
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public class TrendColumn : Bindable {
        
        private TrendColumnSortClick trendColumnSortClickField;
        
        private TrendColumnSelectClick trendColumnSelectClickField;

        private ColorARGB printColorARGBField;

        private ColorARGB firstLineColorARGBField;

        private ColorARGB secondLineColorARGBField;

        private  string columnIDField;
        
        private  string firstLineTitleField;
        
        private  string secondLineTitleField;
        
        private  bool isSelectedField;

        public TrendColumn() {
            this.secondLineColorARGBField = new ColorARGB();
            this.firstLineColorARGBField = new ColorARGB();
            this.printColorARGBField = new ColorARGB();
            this.trendColumnSelectClickField = new TrendColumnSelectClick();
            this.trendColumnSortClickField = new TrendColumnSortClick();
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TrendColumnSortClick TrendColumnSortClick {
            get {
                return this.trendColumnSortClickField;
            }
            set {
                this.trendColumnSortClickField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TrendColumnSelectClick TrendColumnSelectClick {
            get {
                return this.trendColumnSelectClickField;
            }
            set {
                this.trendColumnSelectClickField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB PrintColorARGB {
            get {
                return this.printColorARGBField;
            }
            set {
                this.printColorARGBField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB FirstLineColorARGB {
            get {
                return this.firstLineColorARGBField;
            }
            set {
                this.firstLineColorARGBField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB SecondLineColorARGB {
            get {
                return this.secondLineColorARGBField;
            }
            set {
                this.secondLineColorARGBField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ColumnID {
            get {
                return this.columnIDField;
            }
            set {
                this.columnIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FirstLineTitle {
            get {
                return this.firstLineTitleField;
            }
            set {
                this.firstLineTitleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SecondLineTitle {
            get {
                return this.secondLineTitleField;
            }
            set {
                this.secondLineTitleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsSelected {
            get {
                return this.isSelectedField;
            }
            set {
                this.isSelectedField = value;
            }
        }
    }
    
    #endregion
    #region TrendColumnSortClick
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public class TrendColumnSortClick : Bindable {
        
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
    
    #endregion
    #region TrendColumnSelectClick
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public class TrendColumnSelectClick : Bindable {
        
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
    
    #endregion
    #region TrendRow
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public class TrendRow : Bindable {
        
        private Event eventField;
        
        private  ColorARGB printColorARGBField;
        
        private  string rowIDField;
        
        private  string titleField;
        
        private  TextAlignment alignmentField;
        
        private  bool alignmentFieldSpecified;
        
        private  bool isHighlightedField;

        public TrendRow() {
            this.printColorARGBField = new ColorARGB();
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
        public  ColorARGB PrintColorARGB {
            get {
                return this.printColorARGBField;
            }
            set {
                this.printColorARGBField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public  string RowID {
            get {
                return this.rowIDField;
            }
            set {
                this.rowIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public  string Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public  TextAlignment Alignment {
            get {
                return this.alignmentField;
            }
            set {
                this.alignmentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public  bool AlignmentSpecified {
            get {
                return this.alignmentFieldSpecified;
            }
            set {
                this.alignmentFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public  bool IsHighlighted {
            get {
                return this.isHighlightedField;
            }
            set {
                this.isHighlightedField = value;
            }
        }
    }
    
    #endregion
    #region RowTitleSortClick
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public class RowTitleSortClick : Bindable {
        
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
    
    #endregion
    #region TrendInfo
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public class TrendInfo : Bindable {
        
        private  string textField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
    }
    
    #endregion
    #region TypewriterControl
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public class TypewriterControl : Control {
        
        private  CoolBar inputBarField;

        private  CoolBar outputBarField;

        private Event eventField;

        private System.Collections.Generic.List<Event> inputZoomDemandEventField;

        private System.Collections.Generic.List<Event> graphZoomDemandEventField;

        private System.Collections.Generic.List<Event> outputZoomDemandEventField;

        private System.Collections.Generic.List<Event> inputColumnsChangedField;
        
        private System.Collections.Generic.List<Event> outputColumnsChangedField;

        private System.Collections.Generic.List<ColumnLegend> columnLegendField;
        
        private System.Collections.Generic.List<InputColumn> inputColumnField;
        
        private System.Collections.Generic.List<Axis> axisesField;
        
        private System.Collections.Generic.List<TypewriterLegend> legendsField;
        
        private OverflowColumn overflowColumnField;

        private ColorARGB overflowMainColourField;

        private System.Collections.Generic.List<AxisXColorSelector> intervalsField;
        
        private System.Collections.Generic.List<CameraOrientationPoint> cameraOrientationPointField;
        
        private  string inputHeaderField;
        
        private  string outputHeaderField;
        
        private  string columnHeaderField;
        
        private  string countTextFormatField;
        
        private  string inputGraphPointKeyField;
        
        private  string outputGraphPointKeyField;
        
        private  string numbersFormatField;
        
        private  string inputColumnKeyField;
        
        private  string inputColumnsKeyField;
        
        private  string outputColumnKeyField;
        
        private  string inputHeaderTextKeyField;
        
        private  string outputHeaderTextKeyField;
        
        private  string columnHeaderTextKeyField;

        public TypewriterControl() {
            this.cameraOrientationPointField = new System.Collections.Generic.List<CameraOrientationPoint>();
            this.intervalsField = new System.Collections.Generic.List<AxisXColorSelector>();
            this.overflowMainColourField = new ColorARGB();
            this.overflowColumnField = new OverflowColumn();
            this.legendsField = new System.Collections.Generic.List<TypewriterLegend>();
            this.axisesField = new System.Collections.Generic.List<Axis>();
            this.inputColumnField = new System.Collections.Generic.List<InputColumn>();
            this.columnLegendField = new System.Collections.Generic.List<ColumnLegend>();
            this.outputColumnsChangedField = new System.Collections.Generic.List<Event>();
            this.inputColumnsChangedField = new System.Collections.Generic.List<Event>();
            this.outputZoomDemandEventField = new System.Collections.Generic.List<Event>();
            this.graphZoomDemandEventField = new System.Collections.Generic.List<Event>();
            this.inputZoomDemandEventField = new System.Collections.Generic.List<Event>();
            this.outputBarField = new CoolBar();
            this.inputBarField = new CoolBar();
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public  CoolBar InputBar {
            get {
                return this.inputBarField;
            }
            set {
                this.inputBarField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public  CoolBar OutputBar {
            get {
                return this.outputBarField;
            }
            set {
                this.outputBarField = value;
            }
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
        public System.Collections.Generic.List<Event> InputZoomDemandEvent {
            get {
                return this.inputZoomDemandEventField;
            }
            set {
                this.inputZoomDemandEventField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<Event> GraphZoomDemandEvent {
            get {
                return this.graphZoomDemandEventField;
            }
            set {
                this.graphZoomDemandEventField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<Event> OutputZoomDemandEvent {
            get {
                return this.outputZoomDemandEventField;
            }
            set {
                this.outputZoomDemandEventField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<Event> InputColumnsChanged {
            get {
                return this.inputColumnsChangedField;
            }
            set {
                this.inputColumnsChangedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<Event> OutputColumnsChanged {
            get {
                return this.outputColumnsChangedField;
            }
            set {
                this.outputColumnsChangedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ColumnLegend", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<ColumnLegend> ColumnLegend {
            get {
                return this.columnLegendField;
            }
            set {
                this.columnLegendField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("InputColumn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<InputColumn> InputColumn {
            get {
                return this.inputColumnField;
            }
            set {
                this.inputColumnField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Axis> Axises {
            get {
                return this.axisesField;
            }
            set {
                this.axisesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<TypewriterLegend> Legends {
            get {
                return this.legendsField;
            }
            set {
                this.legendsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public OverflowColumn OverflowColumn {
            get {
                return this.overflowColumnField;
            }
            set {
                this.overflowColumnField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColorARGB OverflowMainColour {
            get {
                return this.overflowMainColourField;
            }
            set {
                this.overflowMainColourField = value;
            }
        }
       
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<AxisXColorSelector> Intervals {
            get {
                return this.intervalsField;
            }
            set {
                this.intervalsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CameraOrientationPoint", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<CameraOrientationPoint> CameraOrientationPoint {
            get {
                return this.cameraOrientationPointField;
            }
            set {
                this.cameraOrientationPointField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public  string InputHeader {
            get {
                return this.inputHeaderField;
            }
            set {
                this.inputHeaderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public  string OutputHeader {
            get {
                return this.outputHeaderField;
            }
            set {
                this.outputHeaderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public  string ColumnHeader {
            get {
                return this.columnHeaderField;
            }
            set {
                this.columnHeaderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public  string CountTextFormat {
            get {
                return this.countTextFormatField;
            }
            set {
                this.countTextFormatField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public  string InputGraphPointKey {
            get {
                return this.inputGraphPointKeyField;
            }
            set {
                this.inputGraphPointKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public  string OutputGraphPointKey {
            get {
                return this.outputGraphPointKeyField;
            }
            set {
                this.outputGraphPointKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public  string NumbersFormat {
            get {
                return this.numbersFormatField;
            }
            set {
                this.numbersFormatField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public  string InputColumnKey {
            get {
                return this.inputColumnKeyField;
            }
            set {
                this.inputColumnKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public  string InputColumnsKey {
            get {
                return this.inputColumnsKeyField;
            }
            set {
                this.inputColumnsKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public  string OutputColumnKey {
            get {
                return this.outputColumnKeyField;
            }
            set {
                this.outputColumnKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public  string InputHeaderTextKey {
            get {
                return this.inputHeaderTextKeyField;
            }
            set {
                this.inputHeaderTextKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public  string OutputHeaderTextKey {
            get {
                return this.outputHeaderTextKeyField;
            }
            set {
                this.outputHeaderTextKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public  string ColumnHeaderTextKey {
            get {
                return this.columnHeaderTextKeyField;
            }
            set {
                this.columnHeaderTextKeyField = value;
            }
        }
    }
    #endregion
}
