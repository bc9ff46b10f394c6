// Stand-in for ComponentOne C1.Win.C1Chart: the chart model (area, axes, groups, series data,
// point styles, trend lines, alarm zones, labels, legend, header/footer, styles and visual
// effects) that C1Chart draws and saves as text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace C1.Win.C1Chart
{
    /// <summary>Lists of the model that the text form saves item by item.</summary>
    internal interface IChartList : IEnumerable
    {
        int Count { get; }
        object AddNewItem();
        object GetItem(int index);
        void Clear();
    }

    /// <summary>A list of model items.</summary>
    public class ChartList<T> : IChartList, IEnumerable<T> where T : new()
    {
        internal readonly List<T> items = new List<T>();

        public int Count
        {
            get { return items.Count; }
        }

        public T this[int index]
        {
            get { return items[index]; }
        }

        public void Add(T item)
        {
            items.Add(item);
        }

        public void Remove(T item)
        {
            items.Remove(item);
        }

        public void Clear()
        {
            items.Clear();
        }

        internal T AddNew()
        {
            T t = new T();
            items.Add(t);
            return t;
        }

        object IChartList.AddNewItem()
        {
            return AddNew();
        }

        object IChartList.GetItem(int index)
        {
            return items[index];
        }

        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    /// <summary>Colours, font, border, alignment and rotation of a chart element.</summary>
    public class Style
    {
        Font font;

        public Style()
        {
            BackColor = Color.Transparent;
            BackColor2 = Color.Transparent;
            ForeColor = Color.Black;
            Border = new ChartBorder();
            HatchStyle = HatchStyleEnum.None;
            VerticalAlignment = AlignVertEnum.Center;
        }

        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color ForeColor { get; set; }

        /// <summary>The element's font (Tahoma 8.25 pt unless set).</summary>
        public Font Font
        {
            get { return font ?? (font = new Font("Tahoma", 8.25f)); }
            set { font = value; }
        }

        public ChartBorder Border { get; private set; }
        public GradientStyleEnum GradientStyle { get; set; }
        public HatchStyleEnum HatchStyle { get; set; }
        public AlignHorzEnum HorizontalAlignment { get; set; }
        public AlignVertEnum VerticalAlignment { get; set; }
        public RotationEnum Rotation { get; set; }
    }

    public class ChartBorder
    {
        public ChartBorder()
        {
            Color = Color.Black;
            Thickness = 1;
        }

        public BorderStyleEnum BorderStyle { get; set; }
        public Color Color { get; set; }
        public int Thickness { get; set; }
    }

    public class ChartMargins
    {
        public int Top { get; set; }
        public int Bottom { get; set; }
        public int Left { get; set; }
        public int Right { get; set; }
    }

    public class GridLines
    {
        public GridLines()
        {
            Color = Color.LightGray;
        }

        public bool Visible { get; set; }
        public Color Color { get; set; }
        public LinePatternEnum Pattern { get; set; }
    }

    public class AxisScrollBar
    {
        public bool Visible { get; set; }
    }

    /// <summary>A text shown on an axis at a value, when AnnoMethod is ValueLabels.</summary>
    public class ValueLabel
    {
        public double NumericValue { get; set; }
        public string Text { get; set; }
    }

    public class ValueLabelsCollection : ChartList<ValueLabel>
    {
        public ValueLabel Add(double value, string text)
        {
            ValueLabel v = AddNew();
            v.NumericValue = value;
            v.Text = text;
            return v;
        }
    }

    /// <summary>An axis. Min and Max give the data's range while AutoMin/AutoMax are set; setting them turns these off.</summary>
    public class Axis
    {
        internal C1Chart chart;
        internal bool isX;
        double min, max, origin, unitMajor, unitMinor;
        Font font;

        public Axis()
        {
            AutoMin = AutoMax = AutoOrigin = true;
            Visible = true;
            Thickness = 1;
            TickMajor = TickMarksEnum.Outside;
            TickLabels = TickLabelsEnum.NextToAxis;
            ForeColor = Color.Black;
            GridMajor = new GridLines();
            GridMinor = new GridLines();
            ScrollBar = new AxisScrollBar();
            ValueLabels = new ValueLabelsCollection();
            Text = string.Empty;
        }

        public double Min
        {
            get { return AutoMin && chart != null ? chart.DataRange(isX).Item1 : min; }
            set { min = value; AutoMin = false; }
        }

        public double Max
        {
            get { return AutoMax && chart != null ? chart.DataRange(isX).Item2 : max; }
            set { max = value; AutoMax = false; }
        }

        /// <summary>Value at which the other axis crosses this one.</summary>
        public double Origin
        {
            get { return origin; }
            set { origin = value; AutoOrigin = false; }
        }

        public bool AutoMin { get; set; }
        public bool AutoMax { get; set; }
        public bool AutoOrigin { get; set; }

        /// <summary>Step between major ticks (0: chosen automatically).</summary>
        public double UnitMajor
        {
            get { return unitMajor; }
            set { unitMajor = value; }
        }

        public double UnitMinor
        {
            get { return unitMinor; }
            set { unitMinor = value; }
        }

        public bool Reversed { get; set; }
        public bool Visible { get; set; }
        public CompassEnum Compass { get; set; }

        public Font Font
        {
            get { return font ?? (font = new Font("Tahoma", 8.25f)); }
            set { font = value; }
        }

        public Color ForeColor { get; set; }
        /// <summary>Axis title.</summary>
        public string Text { get; set; }
        public int Thickness { get; set; }
        public bool OnTop { get; set; }
        public TickMarksEnum TickMajor { get; set; }
        public TickMarksEnum TickMinor { get; set; }
        public TickLabelsEnum TickLabels { get; set; }
        public AnnotationMethodEnum AnnoMethod { get; set; }
        public FormatEnum AnnoFormat { get; set; }
        /// <summary>.NET format string of the annotations ("n", "#,#0,.00 K").</summary>
        public string AnnoFormatString { get; set; }
        /// <summary>Angle of the annotations in degrees.</summary>
        public int AnnotationRotation { get; set; }
        public GridLines GridMajor { get; private set; }
        public GridLines GridMinor { get; private set; }
        public AxisScrollBar ScrollBar { get; private set; }
        public ValueLabelsCollection ValueLabels { get; private set; }
    }

    /// <summary>A band of the plot between two values of the Y axis.</summary>
    public class AlarmZone
    {
        public AlarmZone()
        {
            Visible = true;
            BackColor = Color.LightPink;
            ForeColor = Color.Red;
            Name = string.Empty;
        }

        public string Name { get; set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public double LowerExtent { get; set; }
        public double UpperExtent { get; set; }
        public bool Visible { get; set; }
    }

    public class AlarmZonesCollection : ChartList<AlarmZone>
    {
    }

    /// <summary>The inner rectangle where the data is drawn.</summary>
    public class PlotRegion
    {
        public PlotRegion()
        {
            BackColor = Color.Transparent;
            BackColor2 = Color.Transparent;
            ForeColor = Color.Black;
            HatchStyle = HatchStyleEnum.None;
            Boxed = true;
            AlarmZones = new AlarmZonesCollection();
        }

        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color ForeColor { get; set; }
        /// <summary>Whether a frame is drawn round the plot.</summary>
        public bool Boxed { get; set; }
        public GradientStyleEnum GradientStyle { get; set; }
        public HatchStyleEnum HatchStyle { get; set; }
        public AlarmZonesCollection AlarmZones { get; private set; }
    }

    /// <summary>The part of the chart with the axes and the plot (C1Chart.ChartArea).</summary>
    public class Area
    {
        public Area()
        {
            AxisX = new Axis { isX = true, Compass = CompassEnum.South };
            AxisY = new Axis { isX = false, Compass = CompassEnum.West };
            Margins = new ChartMargins();
            PlotArea = new PlotRegion();
            Style = new Style();
            LocationDefault = new Point(-1, -1);
            SizeDefault = new Size(-1, -1);
        }

        public Axis AxisX { get; private set; }
        public Axis AxisY { get; private set; }
        /// <summary>Swaps the axes: X runs upwards and Y across (horizontal bars).</summary>
        public bool Inverted { get; set; }
        public ChartMargins Margins { get; private set; }
        public PlotRegion PlotArea { get; private set; }
        public Style Style { get; private set; }
        /// <summary>Top-left corner of the area in the chart (-1: automatic).</summary>
        public Point LocationDefault { get; set; }
        /// <summary>Size of the area (-1: fills the chart).</summary>
        public Size SizeDefault { get; set; }
    }

    /// <summary>Legend of the series.</summary>
    public class Legend
    {
        public Legend()
        {
            Compass = CompassEnum.East;
            Size = new Size(-1, -1);
            Style = new Style();
            Text = string.Empty;
        }

        public bool Visible { get; set; }
        public CompassEnum Compass { get; set; }
        public LegendOrientationEnum Orientation { get; set; }
        public bool Reversed { get; set; }
        /// <summary>Size of the legend box (-1: automatic).</summary>
        public Size Size { get; set; }
        public Style Style { get; private set; }
        public string Text { get; set; }
    }

    /// <summary>The chart's header or footer text.</summary>
    public class Title
    {
        public Title()
        {
            Style = new Style();
            Text = string.Empty;
        }

        public string Text { get; set; }
        public bool Visible { get; set; }
        public CompassEnum Compass { get; set; }
        public Style Style { get; private set; }
    }

    public class BarProperties
    {
        public BarProperties()
        {
            ClusterWidth = 50;
        }

        public BarAppearanceEnum Appearance { get; set; }
        /// <summary>Share (in percent) of each category that its bars fill.</summary>
        public int ClusterWidth { get; set; }
        public int ClusterOverlap { get; set; }
        public bool MultiRow { get; set; }
    }

    public class PieProperties
    {
        /// <summary>Hole in the middle, in percent of the radius.</summary>
        public int InnerRadius { get; set; }
        /// <summary>Angle of the first slice in degrees.</summary>
        public int Start { get; set; }
        /// <summary>How far slices are pulled out, in percent of the radius.</summary>
        public int OtherOffset { get; set; }
    }

    /// <summary>A data array of a series (X or Y).</summary>
    public class ChartDataArray : IEnumerable
    {
        internal readonly List<double> values = new List<double>();

        public int Length
        {
            get { return values.Count; }
        }

        public object this[int index]
        {
            get { return values[index]; }
            set { values[index] = Convert.ToDouble(value); }
        }

        public void Add(object value)
        {
            values.Add(value == null ? double.NaN : Convert.ToDouble(value));
        }

        public void Clear()
        {
            values.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return values.GetEnumerator();
        }
    }

    public class FillStyle
    {
        public FillStyle()
        {
            Color1 = Color.Blue;
            Color2 = Color.White;
            Alpha = 255;
            HatchStyle = HatchStyleEnum.None;
        }

        public Color Color1 { get; set; }
        public Color Color2 { get; set; }
        /// <summary>Opacity applied to the fill colours.</summary>
        public byte Alpha { get; set; }
        public FillTypeEnum FillType { get; set; }
        /// <summary>When set, the fill is this hatch of Color1 over Color2.</summary>
        public HatchStyleEnum HatchStyle { get; set; }
    }

    public class LineStyle
    {
        public LineStyle()
        {
            Color = Color.Black;
            Thickness = 1;
        }

        public Color Color { get; set; }
        public LinePatternEnum Pattern { get; set; }
        public int Thickness { get; set; }
    }

    public class SymbolStyle
    {
        public SymbolStyle()
        {
            Shape = SymbolShapeEnum.Box;
            Size = 5;
            Color = Color.Black;
            OutlineColor = Color.Black;
        }

        public SymbolShapeEnum Shape { get; set; }
        public int Size { get; set; }
        public Color Color { get; set; }
        public Color OutlineColor { get; set; }
        public int OutlineWidth { get; set; }
    }

    /// <summary>A data series: X and Y values with its look.</summary>
    public class ChartDataSeries
    {
        public ChartDataSeries()
        {
            X = new ChartDataArray();
            Y = new ChartDataArray();
            FillStyle = new FillStyle();
            LineStyle = new LineStyle();
            SymbolStyle = new SymbolStyle();
            Label = string.Empty;
            LegendEntry = true;
            Display = true;
        }

        public ChartDataArray X { get; private set; }
        public ChartDataArray Y { get; private set; }
        /// <summary>Name shown in the legend.</summary>
        public string Label { get; set; }
        public bool LegendEntry { get; set; }
        public bool Display { get; set; }
        public FillStyle FillStyle { get; private set; }
        public LineStyle LineStyle { get; private set; }
        public SymbolStyle SymbolStyle { get; private set; }

        /// <summary>The points as PointF (X, Y), in order.</summary>
        public PointF[] PointData
        {
            get
            {
                int n = Math.Max(X.Length, Y.Length);
                PointF[] p = new PointF[n];
                for (int i = 0; i < n; i++)
                    p[i] = new PointF(i < X.Length ? (float)X.values[i] : i, i < Y.Length ? (float)Y.values[i] : float.NaN);
                return p;
            }
        }
    }

    public class ChartDataSeriesCollection : ChartList<ChartDataSeries>
    {
        public ChartDataSeries AddNewSeries()
        {
            return AddNew();
        }
    }

    /// <summary>Look given to chosen points (the maximum or minimum of a series, or one point).</summary>
    public class PointStyle
    {
        public PointStyle()
        {
            FillStyle = new FillStyle();
            SymbolStyle = new SymbolStyle();
            LineStyle = new LineStyle();
            SeriesIndex = -1;
            PointIndex = -1;
        }

        public int SeriesIndex { get; set; }
        public int PointIndex { get; set; }
        public PointStyleSelectionEnum Selection { get; set; }
        public FillStyle FillStyle { get; private set; }
        public SymbolStyle SymbolStyle { get; private set; }
        public LineStyle LineStyle { get; private set; }
    }

    public class PointStylesCollection : ChartList<PointStyle>
    {
        public PointStyle AddNewPointStyle()
        {
            return AddNew();
        }
    }

    /// <summary>A line computed from a series' values (average, minimum, maximum, moving average, or logarithmic, polynomial, exponential, power or Fourier fit).</summary>
    public class TrendLine
    {
        public TrendLine()
        {
            LineStyle = new LineStyle();
            LegendEntry = true;
            Period = 2;
            Text = string.Empty;
        }

        public TrendLineTypeEnum TrendLineType { get; set; }
        public int SeriesIndex { get; set; }
        /// <summary>How far past the last X value the line runs.</summary>
        public double ForecastForward { get; set; }
        /// <summary>Number of points averaged by a moving average.</summary>
        public int Period { get; set; }
        public bool LegendEntry { get; set; }
        public string Text { get; set; }
        public LineStyle LineStyle { get; private set; }
    }

    public class TrendsCollection : ChartList<TrendLine>
    {
    }

    /// <summary>Series, point styles and trend lines of a chart group.</summary>
    public class ChartData
    {
        public ChartData()
        {
            SeriesList = new ChartDataSeriesCollection();
            PointStylesList = new PointStylesCollection();
            TrendsList = new TrendsCollection();
        }

        public ChartDataSeriesCollection SeriesList { get; private set; }
        public PointStylesCollection PointStylesList { get; private set; }
        public TrendsCollection TrendsList { get; private set; }

        /// <summary>Value that marks a missing point; such points are not drawn.</summary>
        public double Hole
        {
            get { return double.MaxValue; }
        }

        public ChartDataSeries this[int index]
        {
            get { return SeriesList[index]; }
        }
    }

    /// <summary>A chart group: one kind of plot over its own data.</summary>
    public class ChartGroup
    {
        public ChartGroup()
        {
            ChartData = new ChartData();
            Bar = new BarProperties();
            Pie = new PieProperties();
            ShowOutline = true;
        }

        public Chart2DTypeEnum ChartType { get; set; }
        public bool Stacked { get; set; }
        public bool Is100Percent { get; set; }
        public bool ShowOutline { get; set; }
        public ChartData ChartData { get; private set; }
        public BarProperties Bar { get; private set; }
        public PieProperties Pie { get; private set; }
    }

    /// <summary>The chart's two groups.</summary>
    public class ChartGroupsCollection : IEnumerable<ChartGroup>
    {
        readonly ChartGroup[] groups = { new ChartGroup(), new ChartGroup() };

        public ChartGroup this[int index]
        {
            get { return groups[index]; }
        }

        public int Count
        {
            get { return groups.Length; }
        }

        public ChartGroup Group0
        {
            get { return groups[0]; }
        }

        public ChartGroup Group1
        {
            get { return groups[1]; }
        }

        public IEnumerator<ChartGroup> GetEnumerator()
        {
            return ((IEnumerable<ChartGroup>)groups).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return groups.GetEnumerator();
        }
    }

    /// <summary>Where a label is attached when AttachMethod is DataIndex.</summary>
    public class AttachMethodData
    {
        public int GroupIndex { get; set; }
        public int SeriesIndex { get; set; }
        public int PointIndex { get; set; }
    }

    /// <summary>A chart label; its TooltipText shows when the mouse rests on its point.</summary>
    public class Label
    {
        public Label()
        {
            AttachMethodData = new AttachMethodData();
            Text = string.Empty;
            TooltipText = string.Empty;
            Visible = true;
        }

        public AttachMethodEnum AttachMethod { get; set; }
        public AttachMethodData AttachMethodData { get; private set; }
        public string Text { get; set; }
        public string TooltipText { get; set; }
        public bool Visible { get; set; }
    }

    public class LabelsCollection : ChartList<Label>
    {
        public Label AddNewLabel()
        {
            return AddNew();
        }
    }

    public class ChartLabels
    {
        public ChartLabels()
        {
            DefaultLabelStyle = new Style();
            LabelsCollection = new LabelsCollection();
        }

        public Style DefaultLabelStyle { get; private set; }
        public LabelsCollection LabelsCollection { get; private set; }
    }

    public class EffectColors
    {
        public int Brightness { get; set; }
        public int Saturation { get; set; }
        public int HueShift { get; set; }
    }

    public class EffectEdge
    {
        public float Rounding { get; set; }
        public float Width { get; set; }
    }

    public class EffectLight
    {
        public float Focus { get; set; }
        public float Intensity { get; set; }
        public float Scale { get; set; }
        public float Shift { get; set; }
        public float Size { get; set; }
        public LightGradientEnum Gradient { get; set; }
        public LightShapeEnum Shape { get; set; }
    }

    public class EffectShadow
    {
        public float Offset { get; set; }
        public int Transparency { get; set; }
        public bool Soft { get; set; }
    }

    /// <summary>Lighting, shadow and edge effects; kept as settings (saved and loaded) but not drawn.</summary>
    public class VisualEffectsStyle
    {
        public VisualEffectsStyle()
        {
            Colors = new EffectColors();
            Edge = new EffectEdge();
            Light = new EffectLight();
            Shadow = new EffectShadow();
        }

        public bool Enabled { get; set; }
        public float Angle { get; set; }
        public EffectColors Colors { get; private set; }
        public EffectEdge Edge { get; private set; }
        public EffectLight Light { get; private set; }
        public EffectShadow Shadow { get; private set; }
    }

    public class VisualEffectsStylesCollection : ChartList<VisualEffectsStyle>
    {
        /// <summary>The style at that index, made on first use.</summary>
        public new VisualEffectsStyle this[int index]
        {
            get
            {
                while (Count <= index)
                    AddNew();
                return items[index];
            }
        }
    }

    public class VisualEffects
    {
        public VisualEffects()
        {
            Styles = new VisualEffectsStylesCollection();
        }

        public VisualEffectsStylesCollection Styles { get; private set; }
    }

    /// <summary>Tooltip settings of the chart control.</summary>
    public class ChartToolTip
    {
        public ChartToolTip()
        {
            InitialDelay = 500;
        }

        public bool Enabled { get; set; }
        public int InitialDelay { get; set; }
        public PlotElementEnum PlotElement { get; set; }
    }
}
