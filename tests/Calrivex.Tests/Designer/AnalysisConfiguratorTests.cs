using Calrivex.Lib.Configuration;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.WinControls.Forms;
using Calrivex.MdxDesigner;
using Calrivex.Meta.Presentation;
using Calrivex.Tests.WinControls;
using NUnit.Framework;
using System;
using System.Windows.Forms;

namespace Calrivex.Tests.Designer
{
    /// <summary>
    /// A report's look as the designer's toolbar sets it through AnalysisConfigurator: what it
    /// stores is what it reads back, in the codes the rest of the program reads.
    /// </summary>
    [TestFixture]
    public class AnalysisConfiguratorTests
    {
        Report report;

        /// <summary>
        /// A new report with its chart settings in the report's settings, as a new analysis has
        /// them.
        /// </summary>
        [SetUp]
        public void NewReport()
        {
            report = new Report();
            CP2FormatLoader.Convert_ChartSettings(report);
        }

        IGenericConfiguration Graph
        {
            get { return ((PlayerReport)report).Settings.GetValue<IGenericConfiguration>("GraphSettings"); }
        }

        /// <summary>
        /// A legend's side and layout are stored as the chart's compass and orientation numbers
        /// and read back from them; no legend only turns it off. (Chart type and value format are
        /// set and read back through the toolbar in ReportDesignerControlTests.)
        /// </summary>
        [Test]
        public void LegendReadsBackFromTheChartsNumbers()
        {
            AnalysisConfigurator conf = new AnalysisConfigurator(report);
            conf.ShowChartLegend = ChartLegendEnum.WestHorizontalVariable;

            conf = new AnalysisConfigurator(report);
            Assert.That(conf.ShowChartLegend, Is.EqualTo(ChartLegendEnum.WestHorizontalVariable));
            // West is compass 3; horizontal with variable item width is orientation 3.
            Assert.That(Graph.GetValue<GraphLegend>("Legend").Compass, Is.EqualTo(3));
            Assert.That(Graph.GetValue<GraphLegend>("Legend").Orientation, Is.EqualTo(3));

            conf.ShowChartLegend = ChartLegendEnum.None;
            Assert.That(conf.ShowChartLegend, Is.EqualTo(ChartLegendEnum.None));
        }

        /// <summary>
        /// Bar and stacked bar share one GraphType, told apart by ShowStacked; stacking clears a
        /// trend, and a trend clears stacking.
        /// </summary>
        [Test]
        public void StackedBarAndTrendExcludeEachOther()
        {
            AnalysisConfigurator conf = new AnalysisConfigurator(report);
            conf.ChartTrend = ChartTrendEnum.Polynom;
            conf.ChartView = ChartViewEnum.BarStacked;
            Assert.That(conf.ChartView, Is.EqualTo(ChartViewEnum.BarStacked));
            Assert.That(Graph.GetValue<int>("GraphType"), Is.EqualTo(2));
            Assert.That(conf.ChartTrend, Is.EqualTo(ChartTrendEnum.None));

            conf.ChartTrend = ChartTrendEnum.MovingAverage;
            Assert.That(conf.ChartView, Is.EqualTo(ChartViewEnum.Bar));
            Assert.That(conf.ChartTrend, Is.EqualTo(ChartTrendEnum.MovingAverage));
        }

        /// <summary>
        /// A stacked bar chosen in the report's settings dialog is stored as the designer stores
        /// it (the bar, 2, with ShowStacked), so the designer reads it back as the stacked bar.
        /// </summary>
        [Test, Apartment(System.Threading.ApartmentState.STA)]
        public void StackedBarFromTheSettingsDialogReadsBackAsStackedBar()
        {
            new AnalysisConfigurator(report).ChartView = ChartViewEnum.Line;
            using (FrmConfiguration frm = new FrmConfiguration(report, 2, false))
            {
                frm.Show();
                ComboBox type = WinControlsFixture.Find<ComboBox>(WinControlsFixture.Find<TabControl>(frm).TabPages[2]);
                type.SelectedIndex = Array.IndexOf(Enum.GetValues(typeof(GraphTypeEnum)), GraphTypeEnum.StackedBar);
                WinControlsFixture.FindAll<Button>(frm).Find(b => b.DialogResult == DialogResult.OK).PerformClick();
            }
            Assert.That(Graph.GetValue<int>("GraphType"), Is.EqualTo(2));
            Assert.That(new AnalysisConfigurator(report).ChartView, Is.EqualTo(ChartViewEnum.BarStacked));
        }

        /// <summary>
        /// Data labels turned on in the report's settings dialog are the ones the designer's
        /// "show values" reads (the label's Enabled, kept equal to ShowLabels).
        /// </summary>
        [Test, Apartment(System.Threading.ApartmentState.STA)]
        public void DataLabelsFromTheSettingsDialogReadBackInTheDesigner()
        {
            using (FrmConfiguration frm = new FrmConfiguration(report, 2, false))
            {
                frm.Show();
                WinControlsFixture.FindAll<CheckBox>(frm).Find(c => c.Text == i18n.Language.WINCTRL_FrmConfig_ShwDtLbl).Checked = true;
                WinControlsFixture.FindAll<Button>(frm).Find(b => b.DialogResult == DialogResult.OK).PerformClick();
            }
            Assert.That(new AnalysisConfigurator(report).ShowChartValues, Is.True);
            Assert.That(report.GraphSettings.ShowLabels, Is.True);
        }

        /// <summary>
        /// The designer's sums of rows (the totals on the right) is what the report's settings
        /// dialog lists as summary rows.
        /// </summary>
        [Test, Apartment(System.Threading.ApartmentState.STA)]
        public void SumRowsFromTheDesignerIsTheDialogsSummaryRows()
        {
            new AnalysisConfigurator(report).TableView = TableViewEnum.SumRows;
            using (FrmConfiguration frm = new FrmConfiguration(report, 1, false))
                Assert.That(WinControlsFixture.Find<ListBox>(frm).SelectedItem, Is.EqualTo(i18n.Language.WINCTRL_FrmConfig_SumRows));
        }

        /// <summary>
        /// No chart leaves only the table; a chart chosen again shows both, and no table then
        /// leaves only the chart; a table view picked then shows both again.
        /// </summary>
        [Test]
        public void ChartAndTableSwitchTheReportsMode()
        {
            AnalysisConfigurator conf = new AnalysisConfigurator(report);

            conf.ChartView = ChartViewEnum.None;
            Assert.That(report.Mode, Is.EqualTo(VisualizationModeEnum.Table));
            Assert.That(conf.ChartView, Is.EqualTo(ChartViewEnum.None));

            conf.ChartView = ChartViewEnum.Line;
            Assert.That(report.Mode, Is.EqualTo(VisualizationModeEnum.TableAndGraph));

            conf.TableView = TableViewEnum.None;
            Assert.That(report.Mode, Is.EqualTo(VisualizationModeEnum.Graph));
            Assert.That(conf.ChartView, Is.EqualTo(ChartViewEnum.Line));
            Assert.That(conf.TableView, Is.EqualTo(TableViewEnum.None));

            conf.TableView = TableViewEnum.SumRows;
            Assert.That(report.Mode, Is.EqualTo(VisualizationModeEnum.TableAndGraph));
            Assert.That(report.ResultDisplayMode, Is.EqualTo(ResultDisplayModeEnum.SumsRight));
            Assert.That(conf.TableView, Is.EqualTo(TableViewEnum.SumRows));
        }
    }
}
