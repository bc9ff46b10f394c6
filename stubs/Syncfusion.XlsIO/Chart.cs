// Stand-in for Syncfusion XlsIO: charts put on a sheet, their series, data points and axes.
// NpoiWriter turns them into DrawingML charts of the .xlsx file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Syncfusion.XlsIO
{
    public enum ExcelChartType
    {
        Column_Clustered,
        Column_Stacked,
        Column_Clustered_3D,
        Column_Stacked_3D,
        Line,
        Pie,
        Area,
        Radar
    }

    public enum ExcelChartLineWeight
    {
        Hairline,
        Narrow,
        Medium,
        Wide
    }

    public interface IChartShape
    {
        ExcelChartType ChartType { get; set; }
        ChartSeries Series { get; }
        string ChartTitle { get; set; }
        bool HasLegend { get; set; }
        ChartFrame ChartArea { get; }
        ChartFrame PlotArea { get; }
        ChartAxis PrimaryCategoryAxis { get; }
        ChartAxis PrimaryValueAxis { get; }
        /// <summary>Position and size on the sheet, in pixels.</summary>
        int Left { get; set; }
        int Top { get; set; }
        int Width { get; set; }
        int Height { get; set; }
    }

    internal class ChartShape : IChartShape
    {
        public ChartShape(IWorksheet sheet, int index)
        {
            Sheet = sheet;
            Series = new ChartSeries(this);
            ChartArea = new ChartFrame();
            PlotArea = new ChartFrame();
            PrimaryCategoryAxis = new ChartAxis(this);
            PrimaryValueAxis = new ChartAxis(this) { HasMajorGridLines = true };
            HasLegend = true;
            Width = 480;
            Height = 288;
            Top = index * 300;
        }

        public IWorksheet Sheet { get; private set; }
        public ExcelChartType ChartType { get; set; }
        public ChartSeries Series { get; private set; }
        public string ChartTitle { get; set; }
        public bool HasLegend { get; set; }
        public ChartFrame ChartArea { get; private set; }
        public ChartFrame PlotArea { get; private set; }
        public ChartAxis PrimaryCategoryAxis { get; private set; }
        public ChartAxis PrimaryValueAxis { get; private set; }
        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
    }

    /// <summary>The series of a chart.</summary>
    public class ChartSeries : List<IChartSerie>
    {
        private readonly ChartShape chart;

        internal ChartSeries(ChartShape chart)
        {
            this.chart = chart;
        }

        /// <summary>Adds a series drawn as the chart's type until its SerieType is set.</summary>
        public IChartSerie Add()
        {
            var serie = new ChartSerie { SerieType = chart.ChartType, Name = "Series" + (Count + 1) };
            Add(serie);
            return serie;
        }
    }

    public interface IChartSerie
    {
        /// <summary>The cells the values are read from.</summary>
        IRange Values { get; set; }
        string Name { get; set; }
        ExcelChartType SerieType { get; set; }
        ChartSerieFormat SerieFormat { get; }
        ChartDataPoints DataPoints { get; }
        /// <summary>Category labels given as values instead of cells.</summary>
        object[] EnteredDirectlyCategoryLabels { get; set; }
    }

    internal class ChartSerie : IChartSerie
    {
        public ChartSerie()
        {
            SerieFormat = new ChartSerieFormat();
            DataPoints = new ChartDataPoints(this);
        }

        public IRange Values { get; set; }
        public string Name { get; set; }
        public ExcelChartType SerieType { get; set; }
        public ChartSerieFormat SerieFormat { get; private set; }
        public ChartDataPoints DataPoints { get; private set; }
        public object[] EnteredDirectlyCategoryLabels { get; set; }
    }

    /// <summary>The format of a whole series or of one data point.</summary>
    public class ChartSerieFormat
    {
        public ChartSerieFormat()
        {
            AreaProperties = new ChartInterior();
            LineProperties = new ChartLineProperties();
            CommonSerieOptions = new ChartCommonSerieOptions();
        }

        public ChartInterior AreaProperties { get; private set; }
        public ChartLineProperties LineProperties { get; private set; }
        public ChartCommonSerieOptions CommonSerieOptions { get; private set; }
    }

    /// <summary>A fill; an empty colour leaves the chart's own.</summary>
    public class ChartInterior
    {
        public Color ForegroundColor { get; set; }
    }

    public class ChartLineProperties
    {
        public Color LineColor { get; set; }
        public ExcelChartLineWeight LineWeight { get; set; }
    }

    public class ChartCommonSerieOptions
    {
        /// <summary>Overlap of the bars of neighbouring series, -100 to 100.</summary>
        public int Overlap { get; set; }
        /// <summary>Angle of the first pie slice, in degrees.</summary>
        public int FirstSliceAngle { get; set; }
    }

    /// <summary>The points of a series, one per value cell.</summary>
    public class ChartDataPoints : IEnumerable
    {
        private readonly ChartSerie serie;
        private readonly Dictionary<int, IChartDataPoint> points = new Dictionary<int, IChartDataPoint>();

        internal ChartDataPoints(ChartSerie serie)
        {
            this.serie = serie;
        }

        public IChartDataPoint this[int index]
        {
            get
            {
                IChartDataPoint point;
                if (!points.TryGetValue(index, out point))
                    points[index] = point = new ChartDataPoint(index);
                return point;
            }
        }

        internal IEnumerable<IChartDataPoint> Formatted
        {
            get { return points.Values; }
        }

        public IEnumerator GetEnumerator()
        {
            int count = serie.Values == null ? 0 : serie.Values.Count;
            for (int i = 0; i < count; i++)
                yield return this[i];
        }
    }

    public interface IChartDataPoint
    {
        int Index { get; }
        ChartDataLabels DataLabels { get; }
        ChartSerieFormat DataFormat { get; }
    }

    internal class ChartDataPoint : IChartDataPoint
    {
        public ChartDataPoint(int index)
        {
            Index = index;
            DataLabels = new ChartDataLabels();
            DataFormat = new ChartSerieFormat();
        }

        public int Index { get; private set; }
        public ChartDataLabels DataLabels { get; private set; }
        public ChartSerieFormat DataFormat { get; private set; }
    }

    public class ChartDataLabels
    {
        /// <summary>Whether the point shows its value.</summary>
        public bool IsValue { get; set; }
    }

    /// <summary>The chart area or plot area.</summary>
    public class ChartFrame
    {
        public ChartFrame()
        {
            Interior = new ChartInterior();
        }

        public ChartInterior Interior { get; private set; }
    }

    public class ChartAxis
    {
        private readonly ChartShape chart;
        private bool major, minor;

        internal ChartAxis(ChartShape chart)
        {
            this.chart = chart;
        }

        public string NumberFormat { get; set; }

        public bool HasMajorGridLines
        {
            get { return major; }
            set { CheckAxes(); major = value; }
        }

        public bool HasMinorGridLines
        {
            get { return minor; }
            set { CheckAxes(); minor = value; }
        }

        /// <summary>A pie has no axes, so it has no grid lines either.</summary>
        private void CheckAxes()
        {
            if (chart != null && chart.ChartType == ExcelChartType.Pie)
                throw new NotSupportedException("This chart type does not support gridlines.");
        }
    }
}
