// Stand-in for ComponentOne C1.Win.C1Chart: the enumerations the Calrivex parts use. Where the
// parts cast stored numbers to them (GraphSettings), the numbering follows the parts' own
// Calrivex.Meta.Presentation enums and the ranges the callers check.
namespace C1.Win.C1Chart
{
    /// <summary>Kind of plot of a chart group.</summary>
    public enum Chart2DTypeEnum
    {
        XYPlot,
        Pie,
        Bar,
        Area,
        Polar,
        Radar
    }

    public enum FillTypeEnum
    {
        Solid,
        Gradient
    }

    /// <summary>Hatch of a fill; None (-1) draws the plain fill.</summary>
    public enum HatchStyleEnum
    {
        None = -1, BackwardDiagonal = 0, Cross = 1, DarkDownwardDiagonal = 2, DarkHorizontal = 3, DarkUpwardDiagonal = 4,
        DarkVertical = 5, DiagonalBrick = 6, DiagonalCross = 7, Divot = 8, DottedDiamond = 9, DottedGrid = 10,
        ForwardDiagonal = 11, Horizontal = 12, HorizontalBrick = 13, LargeCheckerBoard = 14, LargeConfetti = 15,
        LightDownwardDiagonal = 16, LightHorizontal = 17, LightUpwardDiagonal = 18, LightVertical = 19,
        NarrowHorizontal = 20, NarrowVertical = 21, OutlinedDiamond = 22, Percent05 = 23, Percent10 = 24,
        Percent20 = 25, Percent25 = 26, Percent30 = 27, Percent40 = 28, Percent50 = 29, Percent60 = 30,
        Percent70 = 31, Percent75 = 32, Percent80 = 33, Percent90 = 34, Plaid = 35, Shingle = 36,
        SmallCheckerBoard = 37, SmallConfetti = 38, SmallGrid = 39, SolidDiamond = 40, Sphere = 41, Trellis = 42,
        Vertical = 43, Wave = 44, Weave = 45, WideDownwardDiagonal = 46, WideUpwardDiagonal = 47, ZigZag = 48
    }

    /// <summary>Side of the chart an element sits on (header North, legend East by default).</summary>
    public enum CompassEnum
    {
        North,
        South,
        East,
        West
    }

    public enum TickMarksEnum
    {
        None,
        Inside,
        Outside,
        Cross
    }

    public enum TickLabelsEnum
    {
        None,
        NextToAxis
    }

    public enum TrendLineTypeEnum
    {
        Log,
        Minimum,
        Maximum,
        Average,
        MovingAverage,
        Polynom,
        Exponent,
        Power,
        Fourier
    }

    public enum SymbolShapeEnum
    {
        None,
        Dot,
        Box,
        Circle,
        Diamond,
        Cross,
        Star,
        HorizontalLine,
        VerticalLine
    }

    public enum GradientStyleEnum
    {
        None, Horizontal, HorizontalCenter, Vertical, VerticalCenter, Diagonal, DiagonalCenter,
        DiagonalBack, DiagonalBackCenter, Radial, FromCenter
    }

    public enum RotationEnum
    {
        Rotate0,
        Rotate90,
        Rotate180,
        Rotate270
    }

    public enum BorderStyleEnum
    {
        None, Flat, Double, Raised, Inset, Groove, Fillet, Dotted, Empty, Solid, RaisedBevel, InsetBevel, Dashed
    }

    public enum AlignHorzEnum
    {
        General,
        Near,
        Center,
        Far,
        Justify
    }

    public enum AlignVertEnum
    {
        Top,
        Center,
        Bottom
    }

    public enum LinePatternEnum
    {
        Solid,
        Dash,
        Dot,
        DashDot,
        DashDotDot
    }

    public enum LegendOrientationEnum
    {
        Auto,
        Vertical,
        Horizontal,
        HorizontalVariableItemWidth,
        VerticalVariableItemHeight
    }

    public enum LightShapeEnum
    {
        Rectangle,
        Ellipse,
        Edge
    }

    public enum LightGradientEnum
    {
        Simple,
        Triangle,
        SigmaBell
    }

    public enum BarAppearanceEnum
    {
        Default,
        Cylinder,
        Cone,
        Pyramid
    }

    /// <summary>Which points a PointStyle applies to.</summary>
    public enum PointStyleSelectionEnum
    {
        /// <summary>The point given by SeriesIndex and PointIndex (PointIndex -1: every point of the series).</summary>
        Custom,
        SeriesMaxY,
        SeriesMinY,
        ChartMaxY,
        ChartMinY,
        /// <summary>The point given by SeriesIndex and PointIndex.</summary>
        SeriesPointIndex
    }

    /// <summary>How axis annotations are made: from the values, or from the axis ValueLabels.</summary>
    public enum AnnotationMethodEnum
    {
        Values,
        ValueLabels
    }

    public enum FormatEnum
    {
        NumericGeneral
    }

    /// <summary>Where a label is attached.</summary>
    public enum AttachMethodEnum
    {
        Coordinate,
        DataIndex
    }

    /// <summary>Chart elements a tooltip reports.</summary>
    public enum PlotElementEnum
    {
        Points
    }

    /// <summary>Pages of the properties dialog.</summary>
    public enum DesignerDialogEnum
    {
        Complete
    }
}
