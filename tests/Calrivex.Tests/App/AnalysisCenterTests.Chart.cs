using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1Chart;
using C1.Win.C1Ribbon;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.WinControls;
using Calrivex.Lib.WinControls.Table;
using Calrivex.Lib.WinControls.Viewers;
using NUnit.Framework;

namespace Calrivex.Tests.App
{
    /// <summary>
    /// The Graph tab on a report with two series (Amount by category, one series per year): the
    /// chart draws what its buttons set.
    /// </summary>
    public partial class AnalysisCenterTests
    {
        /// <summary>
        /// The years in the first two colours of the chosen colour scheme (the bar chart staying a
        /// bar chart), the data values as the table shows them, and each year's minimum,
        /// maximum, average and moving average over the chosen periods.
        /// </summary>
        [Test, Timeout(120000)]
        public void GraphTabDrawsColoursDataValuesAndLines()
        {
            ReportViewerControl viewer = ShowAmountByCategoryAndYear();
            ChartData data = viewer.Chart.ChartGroups[0].ChartData;
            ClickItem("rbLoadChartColors_Office");
            GraphColorSchema office = new ColorSchemaManager().GetSchema("Office");
            Assert.That(viewer.Chart.ChartGroups[0].ChartType, Is.EqualTo(Chart2DTypeEnum.Bar));
            Assert.That(data.SeriesList.Select(s => s.FillStyle.Color1), Is.EqualTo(new[] { office.Colors[0], office.Colors[1] }));

            Click("rtDataValues");
            OlapTableControl table = viewer.Table;
            List<string> shown = new List<string>();
            for (int c = table.ColumnsDataFirst; c < table.ColumnsDataLast; c++)
                for (int r = table.RowsDataFirst; r < table.RowsDataLast; r++)
                    shown.Add(table.GetDataDisplay(r, c));
            Assert.That(viewer.Chart.ChartLabels.LabelsCollection.Select(l => l.Text), Is.EqualTo(shown));

            Click("rtMinimum");
            Click("rtMaximum");
            Click("rtAvearge");
            Field<RibbonNumericBox>("numPeriods").Value = 2;
            Click("rbMovingAverage");
            Assert.That(data.TrendsList.Select(t => t.SeriesIndex + " " + t.TrendLineType + " " + t.Period), Is.EqualTo(new[]
            {
                "0 Minimum 0", "0 Maximum 0", "0 Average 0", "0 MovingAverage 2",
                "1 Minimum 0", "1 Maximum 0", "1 Average 0", "1 MovingAverage 2"
            }));
            foreach (string type in new[] { "Polynom", "Exponent", "Power", "Fourier" })
            {
                Click("rb" + type);
                Assert.That(data.TrendsList.Where(t => t.TrendLineType.ToString() == type).Select(t => t.SeriesIndex + " " + t.ForecastForward), Is.EqualTo(new[] { "0 2", "1 2" }), type);
            }
        }

        /// <summary>
        /// A pie gives each year's category its own slice colour, polar and radar are their own
        /// chart types, and loading a chart style keeps the bar chart and the legend shown east.
        /// </summary>
        [Test, Timeout(120000)]
        public void GraphTabDrawsPiePolarRadarAndAStyleKeepsTypeAndLegend()
        {
            ReportViewerControl viewer = ShowAmountByCategoryAndYear();
            ChartGroup group = viewer.Chart.ChartGroups[0];
            Click("rbChartPie");
            Assert.That(group.ChartType, Is.EqualTo(Chart2DTypeEnum.Pie));
            Assert.That(group.ChartData.PointStylesList.Select(p => p.SeriesIndex + "/" + p.PointIndex), Is.EqualTo(new[] { "0/0", "0/1", "0/2", "1/0", "1/1", "1/2" }));
            Assert.That(group.ChartData.PointStylesList.Select(p => p.FillStyle.Color1).Distinct().Count(), Is.EqualTo(6));
            Click("rbChartPolar");
            Assert.That(group.ChartType, Is.EqualTo(Chart2DTypeEnum.Polar));
            Click("rbChartRadar");
            Assert.That(group.ChartType, Is.EqualTo(Chart2DTypeEnum.Radar));

            Click("rbChartBar");
            Click("rtLegend");
            Assert.That(viewer.Chart.Legend.Visible, Is.True);
            Assert.That(viewer.Chart.Legend.Compass, Is.EqualTo(CompassEnum.East));
            ClickItem("rbLoadChartStyle_Blue");
            Assert.That(group.ChartType, Is.EqualTo(Chart2DTypeEnum.Bar));
            Assert.That(group.Stacked, Is.False);
            Assert.That(viewer.Chart.Legend.Visible, Is.True);
            Assert.That(viewer.Chart.Legend.Compass, Is.EqualTo(CompassEnum.East));
        }

        /// <summary>
        /// Opens Amount by category and year, runs it and shows it as a bar chart.
        /// </summary>
        private ReportViewerControl ShowAmountByCategoryAndYear()
        {
            AnalysisCenterControl center = Field<AnalysisCenterControl>("analysisCenterControl1");
            center.ShowAnalysis(WinControls.WinControlsFixture.Report("SELECT {[Measures].[Amount]} * {[Date].[Calendar].[Year].Members} ON 0, " +
                "NON EMPTY {[Product].[Categories].[Category].Members} ON 1 FROM [Sales]"));
            WaitForResult(center, null);
            Click("rbChartBar");
            ReportViewerControl viewer = WinControls.WinControlsFixture.Find<ReportViewerControl>(center);
            WaitFor(() => viewer.Mode == VisualizationModeEnum.Graph);
            Assert.That(viewer.Chart.ChartGroups[0].ChartData.SeriesList.Select(s => s.Label), Is.EqualTo(new[] { "Amount - 2023", "Amount - 2024" }));
            return viewer;
        }

        /// <summary>
        /// Clicks the shown view of a ribbon item the window adds by name (a style or colour scheme).
        /// </summary>
        private void ClickItem(string name)
        {
            ToolStripItem view = Views(window).FirstOrDefault(v => v.Tag is RibbonItem && ((RibbonItem)v.Tag).Name == name);
            Assert.That(view, Is.Not.Null, name + " is not shown");
            view.PerformClick();
            System.Windows.Forms.Application.DoEvents();
        }
    }
}
