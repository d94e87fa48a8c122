namespace evvoLin.Platform.Entity {
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum AuthControlCommand {
        
        select,
        
        Check,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum AxisType {
        
        X,
        
        Y,
        
        Argument,
        
        Horizontal,
        
        Value,
        
        Vertical,
        
        XAxis,
        
        YAxis,
        
        axisTypeHorizontal,
        
        axisTypeVertical,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum BuildingType {
        
        Normal,
        
        Special,
        
        BUILDING_13_FLOORS,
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
        
        Days = Day,
        
        HalfYears = HalfYear,
        
        Months = Month,
        
        Quarters = Quarter,
        
        Weeks = Week,
        
        Years = Year,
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
        
        Boolean,
        
        Caption,
        
        Text,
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
        
        BLUE,
        
        BROWN,
        
        Burgundy,
        
        CrimsonAlert,
        
        CrimsonWarning,
        
        Cyan,
        
        DarkCyan,
        
        DarkYellow,
        
        GRAY,
        
        GREEN,
        
        GREY,
        
        GreenInverted,
        
        GreenOk,
        
        HighlightGray,
        
        LightBlue,
        
        LightViolet,
        
        LightVioletWhite,
        
        Magenta,
        
        None,
        
        NotAvailable,
        
        ORANGE,
        
        PINK,
        
        RED,
        
        RedAlert,
        
        RedCrimson,
        
        SelectedDoctor,
        
        SuperviseGroup,
        
        VinousRed,
        
        Violet,
        
        WHITE,
        
        WhiteLighttt,
        
        WineRed,
        
        YELLOW,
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
        
        SetLegendText,
        
        SetSelectorState,
        
        ToggleLegend,
        
        UpdateSliderParam,
        
        ZoomInGraph,
        
        ZoomOutGraph,
        
        moveArgh,
        
        setLegendText,
        
        toggleLegend,
        
        zoomIn,
        
        zoomOut,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum ContingentType {
        
        Normal,
        
        Special,
        
        contingentTypeSpecial,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum DartsBarType {
        
        Outer,
        
        Inner,
        
        Other,
        
        INNER,
        
        OUTER,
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
        
        Custom,
        
        Relative,
        
        Sum,
        
        graphModeStacked,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum InfoGroupType {
        
        List,
        
        Replace,
        
        Name,
        
        Count,
        
        BranchInfo,
        
        Days,
        
        FreeTickets,
        
        Header,
        
        Local,
        
        Normal,
        
        ObjectCommon,
        
        RegionInfo,
        
        Text,
        
        Time,
        
        UniquePatients,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum InputControlCommand {
        
        set,
        
        enable,
        
        ApplyText,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum InputTextControlCommand {
        
        add,
        
        clear,
        
        focus,
        
        Add,
        
        Clear,
        
        Select,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum InputTextType {
        
        Text,
        
        Password,
        
        Pin,
        
        Pincode = Pin,
        
        Standard = Text,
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
        
        Cell,
        
        ColumnsSelector,
        
        Legend,
        
        RowsSelector,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum LegendHeaderMode {
        
        Count,
        
        Value,
        
        CountIsNormalValueIsPossible,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum LsdItemType {
        
        Full,
        
        MultiLine,
        
        FullSector,
        
        MultilineSector,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum LsdSectorSortType {
        
        InnerMaxToOuterMin,
        
        BySortOrder,
        
        ByHeightAsc,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum MapLevel {
        
        All,
        
        City,
        
        District,
        
        Cluster,
        
        Level1,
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
        
        Disabled,
        
        District,
        
        Enable,
        
        Normal,
        
        NotSelected,
        
        Parameter,
        
        Selected,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum MapPointType {
        
        Default,
        
        Simple,
        
        FourSide,
        
        SixSide,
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
        
        Btn_Close = BExit,
        
        Btn_NONE = BNone,
        
        Btn_No = BNo,
        
        Btn_OK = BOk,
        
        Btn_Report = BSendReport,
        
        Btn_Retry = BRetry,
        
        Btn_Yes = BYes,
        
        Cancel = BOk,
        
        Continue = BExit,
        
        No = BRetry,
        
        Ok = BYes,
        
        Retry = BSendReport,
        
        Yes = BNo,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum MessageBoxWindowType {
        
        Message,
        
        Question,
        
        Warning,
        
        Error,
        
        Information,
        
        Ok,
        
        OkCancel,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum PoolType {
        
        FourLadiesAndChairs,
        
        TwoLadiesAndTable,
        
        Histogram,
        
        Oscillogram,
        
        Shared,
        
        TwoLadies,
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
        
        HeaderStyle,
        
        VOLUMETRIC,
        
        cell,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum RaitingColumnType {
        
        Simple,
        
        First,
        
        COUNT,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum RatingTableCellType {
        
        Flat,
        
        Volumetric,
        
        TableEmbedded,
        
        TableVolumetric,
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
        
        ShowStartMessage,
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
        
        Down,
        
        Existing,
        
        Up,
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
        
        Remark,
        
        Select,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum TableColumnGraphCommand {
        
        changeSide,
        
        changeMode,
        
        changeModeRotate,
        
        select,
        
        ChangeModeCommandSwitch,
        
        ChangeModeParamSwitch,
        
        ChangeSide,
        
        SelectColumn,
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
        
        DaltaVio_LowerCenter,
        
        DaltaVio_LowerLeft,
        
        DaltaVio_LowerRight,
        
        DaltaVio_MiddleCenter,
        
        DaltaVio_MiddleLeft,
        
        DaltaVio_MiddleRight,
        
        DaltaVio_UpperCenter,
        
        DaltaVio_UpperLeft,
        
        DaltaVio_UpperRight,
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
        
        ArrowLeft,
        
        ArrowNone,
        
        ArrowRight,
        
        DecreaseBad,
        
        DecreaseGood,
        
        Green,
        
        GreenExclamation,
        
        IncreaseBad,
        
        IncreaseGood,
        
        None,
        
        NormalBad,
        
        NormalGood,
        
        OnlyText,
        
        Red,
        
        RedExclamation,
        
        Simple,
        
        Text,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum TrendColoredButtonType {
        
        Colored,
        
        Summed,
        
        Sum,
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    public enum TrendDirection {
        
        Up,
        
        Same,
        
        Down,
        
        Left,
        
        None,
        
        Right,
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
        
        Captions,
        
        ChangeInputColumn,
        
        ChangeOuputColumn,
        
        SelectiveInputColumn,
        
        SelectiveOutputColumn,
    }
}
