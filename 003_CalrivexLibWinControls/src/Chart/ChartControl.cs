using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1Chart;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Olap.Structure;
using Calrivex.Lib.WinControls.Table;
using Calrivex.Meta.Presentation;

namespace Calrivex.Lib.WinControls.Chart
{
    /// <summary>
    /// The chart of a report. It draws what the report's table (Grid) shows, as the report's
    /// chart settings say: one series per data column (per data row with the measures on rows)
    /// of the report's chart measures, one point per data row, in the chosen chart type, stacked
    /// or not, in the colours of the report's colour schema, with or without legend, labels,
    /// minimum, maximum, average and trend lines. It redraws when the table is filled again.
    /// </summary>
    [ToolboxItem(false)]
    public class ChartControl : C1Chart
    {
        private OlapTableControl grid;
        private IPopUp popMenu;
        private bool blocked;

        public event ExecutionRequestedDelegate OnExecutionRequested;

        public ChartControl()
        {
            PopMenu = new OlapPopUpMenu();
            MouseUp += ChartControl_MouseUp;
        }

        /// <summary>
        /// The table whose values the chart shows.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OlapTableControl Grid
        {
            get { return grid; }
            set
            {
                if (grid != null)
                {
                    grid.OnActiveAnalysisChanged -= grid_OnActiveAnalysisChanged;
                    grid.OnActiveAnalysisPropertyChanged -= grid_OnActiveAnalysisPropertyChanged;
                }
                grid = value;
                if (grid != null)
                {
                    grid.OnActiveAnalysisChanged += grid_OnActiveAnalysisChanged;
                    grid.OnActiveAnalysisPropertyChanged += grid_OnActiveAnalysisPropertyChanged;
                }
                ShowData();
            }
        }

        private void grid_OnActiveAnalysisChanged(object sender, IAnalysis analysis)
        {
            ShowData();
        }

        private void grid_OnActiveAnalysisPropertyChanged(IAnalysis analysis, string property)
        {
            switch (property)
            {
                case "DataSource":
                case "EndInit":
                case "GraphSettings":
                case "GraphMeasureUniqueNames":
                case "ResultDisplayMode":
                    ShowData();
                    break;
            }
        }

        /// <summary>
        /// The menu shown on a right click.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IPopUp PopMenu
        {
            get { return popMenu; }
            set
            {
                if (popMenu != null)
                    popMenu.OnExecutionRequested -= popMenu_OnExecutionRequested;
                popMenu = value;
                if (popMenu != null)
                    popMenu.OnExecutionRequested += popMenu_OnExecutionRequested;
            }
        }

        /// <summary>
        /// While blocked (the report executing) the chart shows no menu.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Blocked
        {
            get { return blocked; }
            set { blocked = value; }
        }

        private void popMenu_OnExecutionRequested(object sender, IExecutableCommand command)
        {
            if (OnExecutionRequested != null)
                OnExecutionRequested(sender, command);
        }

        private void ChartControl_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right || blocked || popMenu == null || !popMenu.Enabled)
                return;
            OlapPopUpMenu m = popMenu as OlapPopUpMenu;
            if (m != null && grid != null)
                m.Commands = grid.Commands;
            popMenu.Show(this, -1, -1, PointToScreen(e.Location));
        }

        /// <summary>
        /// Opens the chart's properties dialog and redraws the chart as it was set there.
        /// </summary>
        public void ShowWizard(DesignerDialogEnum pages)
        {
            ShowProperties(pages);
            Invalidate();
        }

        /// <summary>
        /// Builds the chart from the table and the report's chart settings.
        /// </summary>
        public void ShowData()
        {
            if (IsDisposed)
                return;
            if (InvokeRequired)
            {
                if (IsHandleCreated)
                    BeginInvoke(new MethodInvoker(ShowData));
                return;
            }
            ChartGroup group = ChartGroups[0];
            ChartData data = group.ChartData;
            data.SeriesList.Clear();
            data.PointStylesList.Clear();
            data.TrendsList.Clear();
            ChartLabels.LabelsCollection.Clear();
            ChartArea.AxisX.ValueLabels.Clear();
            Report report = grid != null ? grid.ActiveAnalysis as Report : null;
            if (report == null || grid.Structure == null || grid.RowsDataCount < 1 || grid.ColumnsDataCount < 1)
            {
                Invalidate();
                return;
            }
            GraphSettings gs = report.GraphSettings ?? new GraphSettings();
            IGenericConfiguration cfg = report.Settings != null ? report.Settings.GetValue<IGenericConfiguration>("GraphSettings") : null;
            GraphTypeEnum type = cfg != null && cfg.Values != null && cfg.Values.ContainsKey("GraphType")
                ? cfg.GetValue<GraphTypeEnum>("GraphType")
                : (GraphTypeEnum)gs.GraphType;
            bool stacked = cfg != null && cfg.Values != null && cfg.Values.ContainsKey("ShowStacked")
                ? cfg.GetValue<bool>("ShowStacked")
                : gs.ShowStacked;
            group.ChartType = ToChartType(type);
            group.Stacked = stacked || type == GraphTypeEnum.StackedBar;
            ChartArea.Inverted = gs.ShowInverted;

            List<string> measures = new List<string>();
            foreach (Member m in report.GraphMeasures)
                measures.Add(m.UniqueName);
            bool onRows = grid.Structure.MeasuresLocation == MeasureLocationEnum.Rows;
            List<int> seriesLines = new List<int>();
            List<int> points = new List<int>();
            if (onRows)
            {
                for (int r = grid.RowsDataFirst; r < grid.RowsDataLast; r++)
                    if (!grid.Rows[r].IsNode && IsChartMeasure(measures, grid.GetMeasureUniqueName(r, grid.ColumnsDataFirst)))
                        seriesLines.Add(r);
                for (int c = grid.ColumnsDataFirst; c < grid.ColumnsDataLast; c++)
                    points.Add(c);
            }
            else
            {
                for (int c = grid.ColumnsDataFirst; c < grid.ColumnsDataLast; c++)
                    if (IsChartMeasure(measures, grid.GetMeasureUniqueName(grid.RowsDataFirst, c)))
                        seriesLines.Add(c);
                for (int r = grid.RowsDataFirst; r < grid.RowsDataLast; r++)
                    if (!grid.Rows[r].IsNode)
                        points.Add(r);
            }
            for (int i = 0; i < points.Count; i++)
                ChartArea.AxisX.ValueLabels.Add(i, onRows ? ColumnCaption(points[i]) : RowCaption(points[i]));
            ChartArea.AxisX.AnnoMethod = AnnotationMethodEnum.ValueLabels;
            // Colours of the report's colour schema, data values, Max/Min/Average and trend lines
            // as the ribbon, the designer and the settings dialog set them (the graph settings'
            // values first, else the report's); the ribbon's Logarithmic trend is the chart's Log,
            // its other trend types (Polynom, Exponent, Power, Fourier, MovingAverage) the chart's own.
            GraphColorSchema colors = gs.ColorSchema ?? new ColorSchemaManager().GetSchema(gs.SchemaName);
            GraphLabel label = (cfg != null ? cfg.GetValue<GraphLabel>("Label") : null) ?? gs.Label;
            string forecast = Setting(cfg, "TrendForecastType", gs.TrendForecastType);
            TrendLineTypeEnum trend = TrendLineTypeEnum.Log;
            bool showTrend = Setting(cfg, "ShowTrend", gs.ShowTrend) && Enum.TryParse(forecast == "Logarithmic" ? "Log" : forecast, out trend);
            foreach (int line in seriesLines)
            {
                int si = data.SeriesList.Count;
                ChartDataSeries s = data.SeriesList.AddNewSeries();
                s.Label = onRows ? RowCaption(line) : ColumnCaption(line);
                s.FillStyle.Color1 = s.LineStyle.Color = s.SymbolStyle.Color = colors.GetColorForIndex(si);
                for (int i = 0; i < points.Count; i++)
                {
                    decimal? d = onRows ? grid.GetDecimalValue(line, points[i]) : grid.GetDecimalValue(points[i], line);
                    s.X.Add((double)i);
                    s.Y.Add(d.HasValue ? (double)d.Value : data.Hole);
                    if (label != null && label.Enabled && d.HasValue)
                    {
                        C1.Win.C1Chart.Label l = ChartLabels.LabelsCollection.AddNewLabel();
                        l.AttachMethod = AttachMethodEnum.DataIndex;
                        l.AttachMethodData.SeriesIndex = si;
                        l.AttachMethodData.PointIndex = i;
                        l.Text = onRows ? grid.GetDataDisplay(line, points[i]) : grid.GetDataDisplay(points[i], line);
                    }
                    // A pie has a slice per point, each in its own colour.
                    if (group.ChartType == Chart2DTypeEnum.Pie)
                    {
                        PointStyle ps = data.PointStylesList.AddNewPointStyle();
                        ps.SeriesIndex = si;
                        ps.PointIndex = i;
                        ps.FillStyle.Color1 = colors.GetColorForIndex(si * points.Count + i);
                    }
                }
                if (Setting(cfg, "ShowMin", gs.ShowMin))
                    AddTrend(data, si, TrendLineTypeEnum.Minimum, 0);
                if (Setting(cfg, "ShowMax", gs.ShowMax))
                    AddTrend(data, si, TrendLineTypeEnum.Maximum, 0);
                if (Setting(cfg, "ShowAverage", gs.ShowAverage))
                    AddTrend(data, si, TrendLineTypeEnum.Average, 0);
                if (showTrend)
                    AddTrend(data, si, trend, Setting(cfg, "TrendPeriods", gs.TrendPeriods));
            }
            // The legend as the ribbon and the designer set it: the graph settings' "Legend" first,
            // else the report's (compass and orientation in the chart's own numbering).
            GraphLegend legend = (cfg != null ? cfg.GetValue<GraphLegend>("Legend") : null) ?? gs.Legend;
            Legend.Visible = legend != null ? legend.Enabled : seriesLines.Count > 1 || group.ChartType == Chart2DTypeEnum.Pie;
            if (legend != null)
            {
                Legend.Compass = (C1.Win.C1Chart.CompassEnum)legend.Compass;
                Legend.Orientation = (LegendOrientationEnum)legend.Orientation;
            }
            Header.Text = report.Caption;
            Header.Visible = !string.IsNullOrEmpty(report.Caption);
            Invalidate();
        }

        /// <summary>
        /// The graph settings' value of the key, else the report's.
        /// </summary>
        private static T Setting<T>(IGenericConfiguration cfg, string key, T fallback)
        {
            return cfg != null && cfg.Values != null && cfg.Values.ContainsKey(key) ? cfg.GetValue<T>(key) : fallback;
        }

        /// <summary>
        /// A dashed line of the series' colour: its minimum, maximum, average or trend over the
        /// periods (the moving average's points, the forecast's reach).
        /// </summary>
        private static void AddTrend(ChartData data, int series, TrendLineTypeEnum type, int periods)
        {
            TrendLine t = new TrendLine();
            t.TrendLineType = type;
            t.SeriesIndex = series;
            t.Period = periods;
            t.ForecastForward = periods;
            t.LineStyle.Color = data.SeriesList[series].LineStyle.Color;
            t.LineStyle.Pattern = LinePatternEnum.Dash;
            t.LegendEntry = false;
            data.TrendsList.Add(t);
        }

        private static bool IsChartMeasure(List<string> measures, string measure)
        {
            return measures.Count == 0 || measure == null || measures.Contains(measure);
        }

        /// <summary>
        /// The captions of the column's headers, outermost first.
        /// </summary>
        private string ColumnCaption(int col)
        {
            List<string> parts = new List<string>();
            for (int r = 0; r < grid.Rows.Fixed; r++)
            {
                string s = grid.GetDataDisplay(r, col);
                if (!string.IsNullOrEmpty(s))
                    parts.Add(s);
            }
            return string.Join(" - ", parts.ToArray());
        }

        /// <summary>
        /// The captions of the row's headers, outermost first.
        /// </summary>
        private string RowCaption(int row)
        {
            List<string> parts = new List<string>();
            for (int c = 0; c < grid.ColumnsFixed; c++)
            {
                string s = grid.GetDataDisplay(row, c);
                if (!string.IsNullOrEmpty(s))
                    parts.Add(s);
            }
            return string.Join(" - ", parts.ToArray());
        }

        private static Chart2DTypeEnum ToChartType(GraphTypeEnum type)
        {
            switch (type)
            {
                case GraphTypeEnum.Pie:
                    return Chart2DTypeEnum.Pie;
                case GraphTypeEnum.Area:
                    return Chart2DTypeEnum.Area;
                case GraphTypeEnum.Polar:
                    return Chart2DTypeEnum.Polar;
                case GraphTypeEnum.Radar:
                    return Chart2DTypeEnum.Radar;
                case GraphTypeEnum.Line:
                    return Chart2DTypeEnum.XYPlot;
                default:
                    return Chart2DTypeEnum.Bar;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (grid != null)
            {
                grid.OnActiveAnalysisChanged -= grid_OnActiveAnalysisChanged;
                grid.OnActiveAnalysisPropertyChanged -= grid_OnActiveAnalysisPropertyChanged;
                grid = null;
            }
            if (disposing && popMenu is IDisposable)
                ((IDisposable)popMenu).Dispose();
            base.Dispose(disposing);
        }
    }
}
