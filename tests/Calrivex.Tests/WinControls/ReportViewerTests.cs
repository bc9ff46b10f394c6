using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Chart;
using C1.Win.C1FlexGrid;
using Calrivex.Lib;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.WinControls.Chart.Mini;
using Calrivex.Lib.WinControls.Table;
using Calrivex.Lib.WinControls.Viewers;
using NUnit.Framework;

namespace Calrivex.Tests.WinControls
{
    /// <summary>
    /// A report on the sample cube of the OLAP stand-in (Amount and Quantity by country), shown in
    /// a ReportViewerControl on a form and executed: its table shows the result's headers and
    /// cells, its transformations add totals and ranks, and its chart draws the result.
    /// </summary>
    [TestFixture, Apartment(System.Threading.ApartmentState.STA)]
    public partial class ReportViewerTests
    {
        private const string Mdx =
            "SELECT {[Measures].[Amount], [Measures].[Quantity]} ON COLUMNS, " +
            "[Geography].[Geography].[Country].MEMBERS ON ROWS FROM [Sales]";

        private Form form;
        private ReportViewerControl viewer;
        private Report report;

        [SetUp]
        public void Show()
        {
            report = WinControlsFixture.Report(Mdx);
            report.Caption = "Sales by country";
            form = new Form();
            viewer = new ReportViewerControl();
            viewer.Dock = DockStyle.Fill;
            form.Controls.Add(viewer);
            form.Show();
            viewer.ActiveAnalysis = report;
            viewer.EndInit();
            report.Execute();
            Application.DoEvents();
        }

        [TearDown]
        public void Close()
        {
            form.Close();
            form.Dispose();
        }

        [Test]
        public void TableShowsTheResultsHeadersAndCells()
        {
            OlapTable result = report.data;
            OlapTableControl table = viewer.Table;
            Assert.That(table.Rows.Count, Is.EqualTo(result.Rows.Count));
            Assert.That(table.Cols.Count, Is.EqualTo(result.Columns.Count));
            Assert.That(table.RowsDataFirst, Is.EqualTo(result.HeaderRowCount));
            Assert.That(table.ColumnsDataFirst, Is.EqualTo(result.HeaderColumnCount));
            for (int r = 0; r < result.Rows.Count; r++)
                for (int c = 0; c < result.Columns.Count; c++)
                {
                    DataItem item = result[r, c];
                    if (item is ValueItem)
                        Assert.That((double?)table.GetDecimalValue(r, c), Is.EqualTo(Number(item)).Within(1e-6), r + "," + c);
                    else if (item is OlapDataItem)
                        Assert.That(table.GetDataDisplay(r, c), Is.EqualTo(((OlapDataItem)item).Caption), r + "," + c);
                }
            Assert.That(table.GetMeasureUniqueName(result.HeaderRowCount, result.HeaderColumnCount + 1), Is.EqualTo("[Measures].[Quantity]"));
        }

        /// <summary>
        /// The table is painted on the screen where the form shows it: there the screen is dark
        /// where the table draws dark (its text and lines).
        /// </summary>
        [Test]
        public void TableIsPaintedOnTheScreen()
        {
            OlapTableControl table = viewer.Table;
            Point at = Point.Empty;
            for (Control c = table; c != form; c = c.Parent)
                at.Offset(c.Location);
            using (Bitmap drawn = new Bitmap(table.Width, table.Height))
            using (Bitmap shown = new Bitmap(table.Width, table.Height))
            {
                table.DrawToBitmap(drawn, new Rectangle(Point.Empty, drawn.Size));
                int dark = 0, darkShown = 0;
                Stopwatch sw = Stopwatch.StartNew();
                while (darkShown * 2 <= dark && sw.Elapsed < TimeSpan.FromSeconds(5))
                {
                    Application.DoEvents();
                    using (Graphics g = Graphics.FromImage(shown))
                        g.CopyFromScreen(form.PointToScreen(at), Point.Empty, shown.Size);
                    dark = darkShown = 0;
                    for (int y = 0; y < drawn.Height; y++)
                        for (int x = 0; x < drawn.Width; x++)
                            if (drawn.GetPixel(x, y).GetBrightness() < 0.5f)
                            {
                                dark++;
                                if (shown.GetPixel(x, y).GetBrightness() < 0.5f)
                                    darkShown++;
                            }
                }
                Assert.That(dark, Is.GreaterThan(0));
                Assert.That(darkShown, Is.GreaterThan(dark / 2));
            }
        }

        /// <summary>
        /// Sums on the bottom: one extra row whose cells are the column sums of the countries;
        /// back to Normal, the extra row goes away.
        /// </summary>
        [Test]
        public void SumsBottomAddsTheColumnTotals()
        {
            OlapTable result = report.data;
            report.ResultDisplayMode = ResultDisplayModeEnum.SumsBottom;
            OlapTableControl table = viewer.Table;
            Assert.That(table.RowsTotal, Is.EqualTo(result.Rows.Count + 1));
            for (int c = 0; c < result.DataColumnCount; c++)
                Assert.That((double?)table.GetDecimalValue(table.RowsTotal - 1, table.ColumnsDataFirst + c),
                    Is.EqualTo(result.GetColumnSum(result.HeaderColumnCount + c).DoubleValue).Within(1e-6));
            report.ResultDisplayMode = ResultDisplayModeEnum.Normal;
            Assert.That(table.RowsTotal, Is.EqualTo(result.Rows.Count));
        }

        /// <summary>
        /// Rank: each cell shows the rank of its value in its column, largest first.
        /// </summary>
        [Test]
        public void RankRanksEachColumn()
        {
            OlapTable result = report.data;
            int column = result.HeaderColumnCount;
            int[] expected = result.GetColumnRanks(column);
            report.ResultDisplayMode = ResultDisplayModeEnum.Rank;
            OlapTableControl table = viewer.Table;
            for (int r = 0; r < expected.Length; r++)
                Assert.That(table[table.RowsDataFirst + r, column], expected[r] > 0 ? Is.EqualTo(expected[r]) : Is.Null, "row " + r);
        }

        /// <summary>
        /// The values are shown in the number format the report's "table.values.format" names
        /// (client_short: whole thousands, as K), and a transformation's own format (rank:
        /// "#") is kept.
        /// </summary>
        [Test]
        public void ValuesShowTheChosenFormatOrTheTransformations()
        {
            OlapTableControl table = viewer.Table;
            report.BeginInit();
            report.Settings.SetValue("table.values.format", "client_short");
            report.EndInit();
            Assert.That(table.Cols[table.ColumnsDataFirst].Format, Is.EqualTo("#,#0, K"), "normal");
            report.ResultDisplayMode = ResultDisplayModeEnum.Rank;
            Assert.That(table.Cols[table.ColumnsDataFirst].Format, Is.EqualTo("#"));
        }

        /// <summary>
        /// The designer's minimum highlight ("table.values.show_min", the ribbon's too) gives each
        /// column's smallest value the Min style, and with no maximum highlight no cell the Max style.
        /// </summary>
        [Test]
        public void MinHighlightMarksEachColumnsSmallestValue()
        {
            OlapTableControl table = viewer.Table;
            report.BeginInit();
            new Calrivex.MdxDesigner.AnalysisConfigurator(report).ShowTableMinimum = true;
            report.EndInit();
            for (int c = table.ColumnsDataFirst; c < table.ColumnsDataLast; c++)
            {
                decimal? min = null;
                for (int r = table.RowsDataFirst; r < table.RowsDataLast; r++)
                    if (table.GetDecimalValue(r, c) != null && (min == null || table.GetDecimalValue(r, c) < min))
                        min = table.GetDecimalValue(r, c);
                for (int r = table.RowsDataFirst; r < table.RowsDataLast; r++)
                {
                    CellStyle style = table.GetCellStyle(r, c);
                    Assert.That(style != null && style.Name == "Min", Is.EqualTo(table.GetDecimalValue(r, c) == min), r + "," + c);
                }
            }
        }

        /// <summary>
        /// Shown with its chart, the report's chart has one series per chart measure, one point
        /// per country, each the table's value, drawn as the type its GraphType code names
        /// (1, the pie, as the designer and the ribbon write it).
        /// </summary>
        [Test]
        public void ChartDrawsTheChartMeasures()
        {
            OlapTable result = report.data;
            report.Settings.GetValue<Lib.Configuration.IGenericConfiguration>("GraphSettings").SetValue("GraphType", 1);
            report.Mode = VisualizationModeEnum.TableAndGraph;
            Application.DoEvents();
            Assert.That(viewer.Chart.ChartGroups[0].ChartType, Is.EqualTo(Chart2DTypeEnum.Pie));
            ChartDataSeriesCollection series = viewer.Chart.ChartGroups[0].ChartData.SeriesList;
            List<string> measures = new List<string>();
            foreach (Lib.Olap.Structure.Member m in report.GraphMeasures)
                measures.Add(m.UniqueName);
            Assert.That(series.Count, Is.EqualTo(measures.Count));
            Assert.That(series[0].Label, Is.EqualTo("Amount"));
            Assert.That(series[0].Y.Length, Is.EqualTo(result.DataRowCount));
            for (int r = 0; r < result.DataRowCount; r++)
            {
                double? value = Number(result[result.HeaderRowCount + r, result.HeaderColumnCount]);
                Assert.That((double)series[0].Y[r], Is.EqualTo(value ?? viewer.Chart.ChartGroups[0].ChartData.Hole).Within(1e-6), "row " + r);
            }
        }

        /// <summary>
        /// The chart's legend is the one the ribbon's legend button and the designer set in the
        /// graph settings: off, or on at the chosen side (compass 3, west).
        /// </summary>
        [Test]
        public void ChartLegendFollowsTheGraphSettings()
        {
            report.Mode = VisualizationModeEnum.TableAndGraph;
            GraphLegend legend = report.Settings.GetValue<Lib.Configuration.IGenericConfiguration>("GraphSettings").GetValue<GraphLegend>("Legend");
            legend.Enabled = false;
            report.EndInit();
            Application.DoEvents();
            Assert.That(viewer.Chart.Legend.Visible, Is.False);
            legend.Enabled = true;
            legend.Compass = 3;
            report.EndInit();
            Application.DoEvents();
            Assert.That(viewer.Chart.Legend.Visible, Is.True);
            Assert.That(viewer.Chart.Legend.Compass, Is.EqualTo(CompassEnum.West));
        }

        /// <summary>
        /// A mini chart of Amount stands in each Amount cell; its renderer gets the figures of its
        /// first series (here the cell's value), which the chart's min/max label and dots show.
        /// </summary>
        [Test]
        public void MiniChartGetsItsFirstSeriesFigures()
        {
            C1ChartConfiguration config = new C1ChartConfiguration("Amount");
            config.MeasureIdentity = new MeasureIdentity("Amount", "[Measures].[Amount]");
            config.MiniGraphType = MiniChartType.C1GraphBar;
            report.Settings.SetValue("MiniChart", new List<C1ChartConfiguration> { config });
            report.EndInit();
            Application.DoEvents();
            OlapTableControl table = viewer.Table;
            IMiniChartConfiguration drawn = table.MiniGraph[table.RowsDataFirst, table.ColumnsDataFirst].Configuration;
            double value = (double)table.GetDecimalValue(table.RowsDataFirst, table.ColumnsDataFirst).Value;
            Assert.That(drawn.GetValue<double>("r_s_0_min"), Is.EqualTo(value));
            Assert.That(drawn.GetValue<double>("r_s_0_max"), Is.EqualTo(value));
            // The shared Y axis of the measure's charts runs to the column's largest value.
            decimal max = decimal.MinValue;
            for (int r = table.RowsDataFirst; r < table.RowsDataLast; r++)
                max = Math.Max(max, table.GetDecimalValue(r, table.ColumnsDataFirst) ?? max);
            Assert.That(drawn.GetValue<double>("max_graf_value"), Is.EqualTo((double)max));
        }

        /// <summary>
        /// A numeric mini chart shows its figure, the sum of the cells it stands in, as text.
        /// </summary>
        [Test]
        public void NumericMiniChartShowsItsFigure()
        {
            C1ChartConfiguration config = new C1ChartConfiguration("Amount");
            config.MeasureIdentity = new MeasureIdentity("Amount", "[Measures].[Amount]");
            config.MiniGraphType = MiniChartType.Numeric;
            config.MergeRows = true;
            report.Settings.SetValue("MiniChart", new List<C1ChartConfiguration> { config });
            report.EndInit();
            Application.DoEvents();
            OlapTableControl table = viewer.Table;
            int row = table.RowsDataFirst, col = table.ColumnsDataFirst;
            Rectangle cell = Rectangle.Empty;
            table.OwnerDrawCell += (sender, e) => { if (e.Row == row && e.Col == col) cell = e.Bounds; };
            using (Bitmap shot = new Bitmap(table.Width, table.Height))
            {
                table.DrawToBitmap(shot, new Rectangle(0, 0, table.Width, table.Height));
                IMiniChartConfiguration drawn = table.MiniGraph[row, col].Configuration;
                Assert.That(drawn.GetValue<string>("formated_value"), Is.Not.Empty);
                Assert.That(cell.IsEmpty, Is.False);
                Color back = shot.GetPixel(cell.Left + 1, cell.Top + 1);
                int ink = 0;
                for (int x = cell.Left + 1; x < cell.Right - 1; x++)
                    for (int y = cell.Top + 1; y < cell.Bottom - 1; y++)
                        if (shot.GetPixel(x, y) != back)
                            ink++;
                Assert.That(ink, Is.GreaterThan(0));
            }
        }

        /// <summary>
        /// The mini chart dialog reads back the trend line it writes (type, colour, pattern and
        /// forecast joined by ';'), so reopening it keeps the line.
        /// </summary>
        [Test]
        public void MiniChartDialogKeepsItsTrendLine()
        {
            const string trend = "TrendLineTypeEnum=Maximum;Color=255;LinePatternEnum=DashDot;TrendLineForecast=2";
            RENDARA.Start(null, null);
            try
            {
                using (MiniGraphConfiguration dialog = new MiniGraphConfiguration(new MeasureIdentity("Amount", "[Measures].[Amount]")))
                {
                    C1ChartConfiguration config = (C1ChartConfiguration)dialog.CreateDefault("[Measures].[Amount]", "line", 10, 0);
                    config.SetValue("trend", trend);
                    dialog.Configuration = config;
                    Assert.That(dialog.Configuration.GetValue<string>("trend"), Is.EqualTo(trend));
                }
            }
            finally
            {
                RENDARA.Stop();
            }
        }

        /// <summary>
        /// The measure of the cells selected in the table becomes the only chart measure, and the
        /// report is shown with its chart.
        /// </summary>
        [Test]
        public void ShowGraphOfSelectedChartsTheSelectedMeasure()
        {
            OlapTableControl table = viewer.Table;
            int quantity = table.ColumnsDataFirst + 1;
            table.Select(table.RowsDataFirst, quantity, table.RowsDataLast - 1, quantity);
            table.ShowGraphOfSelected();
            Application.DoEvents();
            Assert.That(report.Mode, Is.EqualTo(VisualizationModeEnum.TableAndGraph));
            List<string> measures = new List<string>();
            foreach (Lib.Olap.Structure.Member m in report.GraphMeasures)
                measures.Add(m.UniqueName);
            Assert.That(measures, Is.EqualTo(new[] { "[Measures].[Quantity]" }));
            ChartDataSeriesCollection series = viewer.Chart.ChartGroups[0].ChartData.SeriesList;
            Assert.That(series.Count, Is.EqualTo(1));
            Assert.That(series[0].Label, Is.EqualTo("Quantity"));
        }

        /// <summary>
        /// The number of a result cell, null for an empty one.
        /// </summary>
        private static double? Number(DataItem item)
        {
            ValueItem vi = item as ValueItem;
            if (vi == null || vi.Value == null || vi.Value.ObjectValue == null)
                return null;
            return vi.Value.DoubleValue;
        }
    }
}
