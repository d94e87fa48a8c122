namespace evvoLin.Platform.Entity {
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum AuthControlCommand {
        
        select,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum AxisType {
        
        X,
        
        Y,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum BuildingType {
        
        Normal,
        
        Special,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum CalendarIntervalType {
        
        Day,
        
        Week,
        
        Month,
        
        Quarter,
        
        HalfYear,
        
        Year,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum CodeSettingType {
        
        Bool,
        
        String,
        
        Url,
        
        Password,
        
        Label,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum Color {
        
        Unknown,
        
        Green,
        
        DarkGreen,
        
        Red,
        
        Yellow,
        
        Gray,
        
        DarkGray,
        
        LightGray,
        
        LimeGreen,
        
        Transparent,
        
        Crimson,
        
        CrimsonGlory,
        
        Citrine,
        
        Vinous,
        
        White,
        
        Blue,
        
        Pink,
        
        Orange,
        
        DeepPurple,
        
        Purple,
        
        LightPurple,
        
        Lust,
        
        Aqua,
        
        Black,
        
        Water,
        
        Salad,
        
        Carrot,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum ColumnGraphCommand {
        
        select,
        
        setlegendstate,
        
        setlegendtext,
        
        zoomin,
        
        zoomout,
        
        setslider,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum ContingentType {
        
        Normal,
        
        Special,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum DartsBarType {
        
        Outer,
        
        Inner,
        
        Other,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum DisplayMode {
        
        Default,
        
        Perspective,
        
        Orthographic,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum DockSide {
        
        Right,
        
        Left,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum GraphMode {
        
        Default,
        
        Summation,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum InfoGroupType {
        
        List,
        
        Replace,
        
        Name,
        
        Count,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum InputControlCommand {
        
        set,
        
        enable,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum InputTextControlCommand {
        
        add,
        
        clear,
        
        focus,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum InputTextType {
        
        Text,
        
        Password,
        
        Pin,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum InquisitionColorType {
        
        Doctor,
        
        Region,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum InquisitionHelpZoneName {
        
        InquisitionHeplZoneFront,
        
        InquisitionHeplZoneSide,
        
        InquisitionHeplZoneBack,
        
        InquisitionHeplZoneCenter,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum LaunchpadHelpZoneName {
        
        LaunchpadHelpZoneFront,
        
        LaunchpadHelpZoneRight,
        
        LaunchpadHelpZoneCenter,
        
        LaunchpadHelpZoneBack,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum LegendHeaderMode {
        
        Count,
        
        Value,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum LsdItemType {
        
        Full,
        
        MultiLine,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum LsdSectorSortType {
        
        InnerMaxToOuterMin,
        
        BySortOrder,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum MapLevel {
        
        All,
        
        City,
        
        District,
        
        Cluster,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum MapPointState {
        
        None,
        
        Default,
        
        Clear,
        
        Active,
        
        Details,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum MapPointType {
        
        Default,
        
        Simple,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum MessageBoxButtonType {
        
        BNone,
        
        BOk,
        
        BYes,
        
        BNo,
        
        BExit,
        
        BRetry,
        
        BSendReport,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum MessageBoxWindowType {
        
        Message,
        
        Question,
        
        Warning,
        
        Error,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum PoolType {
        
        FourLadiesAndChairs,
        
        TwoLadiesAndTable,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum PrismType {
        
        Hex,
        
        Quad,
        
        LpuThin,
        
        LpuFat,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum RaitingCellsStyle {
        
        Flat,
        
        Volumetric,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum RaitingColumnType {
        
        Simple,
        
        First,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum RatingTableCellType {
        
        Flat,
        
        Volumetric,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum RatingTableElementType {
        
        None,
        
        Column,
        
        NameBox,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum RatingTableOrientation {
        
        Horizontal,
        
        Vertical,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum RestartControlCommand {
        
        check,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum SankeyArrowType {
        
        Bezier,
        
        Rounded,
        
        RoundedOutline,
        
        RoundedSimple,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum SankeyDirection {
        
        Forward,
        
        Back,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum Slide {
        
        Right,
        
        Top,
        
        Bottom,
        
        Left,
        
        None,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum StackPanelOrientation {
        
        Horizontal,
        
        Vertical,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum TableButtonType {
        
        Up,
        
        Down,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum TableColumnGraphCommand {
        
        changeSide,
        
        changeMode,
        
        changeModeRotate,
        
        select,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum TableColumnSide {
        
        Front,
        
        Back,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum TextAlignment {
        
        Left,
        
        Center,
        
        Right,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum TextAnchor {
        
        UpperLeft,
        
        UpperCenter,
        
        UpperRight,
        
        MiddleLeft,
        
        MiddleCenter,
        
        MiddleRight,
        
        LowerLeft,
        
        LowerCenter,
        
        LowerRight,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum TextFontStyle {
        
        Normal,
        
        Bold,
        
        Italic,
        
        BoldAndItalic,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum TrendCellType {
        
        Up,
        
        Same,
        
        Down,
        
        CheckmarkGreen,
        
        CheckmarkRed,
        
        Value,
        
        UpGreen,
        
        DownRed,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum TrendColoredButtonType {
        
        Colored,
        
        Summed,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum TrendDirection {
        
        Up,
        
        Same,
        
        Down,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum TypewriterCommand {
        
        toggleInput,
        
        toggleOutput,
        
        selectInput,
        
        selectOutput,
        
        setHeader,
    }
}
