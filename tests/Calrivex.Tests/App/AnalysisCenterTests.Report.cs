using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Map;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.WinControls;
using Calrivex.Lib.WinControls.Finders;
using Calrivex.Lib.WinControls.Viewers;
using Calrivex.Merlin;
using Calrivex.Meta.Presentation;
using C1.Win.C1Ribbon;
using NUnit.Framework;

namespace Calrivex.Tests.App
{
    public partial class AnalysisCenterTests
    {
        [Test, Timeout(120000)]
        public void OpensAReportFromTheRepositoryRunsItAndShowsItsChart()
        {
            Assert.That(Field<C1Ribbon>("ribbon").Visible, Is.True);
            AnalysisCenterControl center = Field<AnalysisCenterControl>("analysisCenterControl1");
            RepositoryExplorerControl explorer = Field<RepositoryExplorerControl>("repositoryExplorerControl1");
            Assert.That(center.Visible, Is.True);
            Assert.That(explorer.Visible, Is.True);

            // The repository panel opens the report, as a double click on its node does.
            RootNode root = explorer.NeoRepository.Settings.Single();
            Node node = ((Node)explorer.NeoRepository.Open(root)).Single(n => n.Caption == "Sales by country");
            explorer.OpenNode(node);
            OlapTable table = WaitForResult(center, null);
            Report report = (Report)center.ActiveAnalysis;
            Assert.That(report.Caption, Is.EqualTo("Sales by country"));
            Assert.That(table.DataRowCount, Is.EqualTo(WinControls.WinControlsFixture.KeysWithFacts("Geography", 0).Count));

            // Execute on the Home tab runs it again.
            Click("rbExecute");
            OlapTable again = WaitForResult(center, table);
            Assert.That(again.DataRowCount, Is.EqualTo(table.DataRowCount));

            // The chart view's bar chart on a table: the chart, bars.
            Click("rbChartBar");
            Assert.That(report.Mode, Is.EqualTo(VisualizationModeEnum.Graph));
            Assert.That(report.Settings.GetValue<IGenericConfiguration>("GraphSettings").GetValue<GraphTypeEnum>("GraphType"), Is.EqualTo(GraphTypeEnum.Bar));
            ReportViewerControl viewer = WinControls.WinControlsFixture.Find<ReportViewerControl>(center);
            WaitFor(() => viewer.Mode == VisualizationModeEnum.Graph);

            // The table view's "none" on a report with a map: the map hides its table too.
            report.GeoQuery = new Calrivex.Lib.Map.GeoQuery(report, "[Geography].[Geography]", null);
            report.GeoQuery.TableVisible = true;
            Click("rbTableViewNone");
            Assert.That(report.GeoQuery.TableVisible, Is.False);

            // The chart view's "none": the table alone.
            Click("rbChartNone");
            Assert.That(report.Mode, Is.EqualTo(VisualizationModeEnum.Table));
        }

        [Test, Timeout(120000)]
        public void AMapMappedAgainMakesADashboardOfItsSelectedCountry()
        {
            AnalysisCenterControl center = Field<AnalysisCenterControl>("analysisCenterControl1");
            RepositoryExplorerControl explorer = Field<RepositoryExplorerControl>("repositoryExplorerControl1");
            RootNode root = explorer.NeoRepository.Settings.Single();
            explorer.OpenNode(((Node)explorer.NeoRepository.Open(root)).Single(n => n.Caption == "Sales by country"));
            WaitForResult(center, null);
            Report report = (Report)center.ActiveAnalysis;

            // The members are mapped, then mapped again with their search terms, as the map
            // members dialog's OK does each time; one country is selected on the map.
            report.GeoQuery = new GeoQuery(report, "[Geography].[Geography]", null);
            report.GeoQuery = new GeoQuery(report, "[Geography].[Geography]", report.GeoQuery.Select(m => new MemberGeoInfo(m.MemberItem)).ToList());
            report.GeoQuery.First(m => m.Caption == "Germany").IsSelected = true;
            report.Mode = VisualizationModeEnum.Map;
            System.Windows.Forms.Application.DoEvents();

            // The map's new vertical dashboard: one panel, a copy of the report, for the country.
            Click("rbDash_Vertical_Map");
            WaitFor(() => center.ActiveAnalysis is DashBoard);
            Assert.That(((DashBoard)center.ActiveAnalysis).Reports.Cast<Report>().Single().Caption, Is.EqualTo(report.Caption));
        }

        /// <summary>
        /// Lets the engine and the window work until the shown report holds a result other than
        /// the previous one.
        /// </summary>
        private static OlapTable WaitForResult(AnalysisCenterControl center, OlapTable previous)
        {
            OlapTable result = null;
            WaitFor(() =>
            {
                Report report = center.ActiveAnalysis as Report;
                IDataSource ds = report == null ? null : report.Query.DataSource;
                result = ds != null ? ds.Data as OlapTable : null;
                return result != null && result != previous;
            });
            return result;
        }

        private static void WaitFor(Func<bool> done)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (sw.Elapsed < TimeSpan.FromSeconds(30))
            {
                System.Windows.Forms.Application.DoEvents();
                if (done())
                    return;
                Thread.Sleep(20);
            }
            Assert.Fail("Timed out.");
        }
    }
}
