using System.Linq;
using System.Windows.Forms;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Objects;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.WinControls;
using Calrivex.Lib.WinControls.Finders;
using Calrivex.Lib.WinControls.Forms;
using Calrivex.Lib.WinControls.Repository.Controls;
using Calrivex.Lib.WinControls.Repository.Forms;
using Calrivex.Lib.WinControls.Viewers;
using Calrivex.Merlin;
using Calrivex.Merlin.Tests;
using C1.Win.C1Ribbon;
using NUnit.Framework;

namespace Calrivex.Tests.App
{
    public partial class AnalysisCenterTests
    {
        /// <summary>
        /// A table view shows the table with its transformation; a report showing table and chart
        /// keeps both.
        /// </summary>
        [Test, Timeout(120000)]
        public void TableViewShowsTheTableWithItsTransformation()
        {
            Report report = OpenReport();
            Click("rbTableViewRank1");
            Assert.That(new object[] { report.Mode, report.ResultDisplayMode }, Is.EqualTo(new object[] { VisualizationModeEnum.Table, ResultDisplayModeEnum.Rank }));
            ReportViewerControl viewer = WinControls.WinControlsFixture.Find<ReportViewerControl>(Field<AnalysisCenterControl>("analysisCenterControl1"));
            WaitFor(() => viewer.Mode == VisualizationModeEnum.Table);

            report.Mode = VisualizationModeEnum.TableAndGraph;
            Click("rbTableViewPercentInSet1");
            Assert.That(new object[] { report.Mode, report.ResultDisplayMode }, Is.EqualTo(new object[] { VisualizationModeEnum.TableAndGraph, ResultDisplayModeEnum.PercentInSet }));
        }

        /// <summary>
        /// In the Normal display mode the Max and Min toggles show the stored flags and a click
        /// switches the highlight on.
        /// </summary>
        [Test, Timeout(120000)]
        public void MaxAndMinTogglesSwitchTheHighlightOn()
        {
            Report report = OpenReport();
            Assert.That(report.ResultDisplayMode, Is.EqualTo(ResultDisplayModeEnum.Normal));
            Click("rtTableMax");
            Click("rtTableMin");
            Assert.That(report.Settings.GetValue<bool>("table.values.show_max") && report.Settings.GetValue<bool>("table.values.show_min"), Is.True);
            Assert.That(Field<RibbonToggleButton>("rtTableMax").Pressed && Field<RibbonToggleButton>("rtTableMin").Pressed, Is.True);
        }

        /// <summary>
        /// The application menu's New dashboard opens one while a report is open.
        /// </summary>
        [Test, Timeout(120000)]
        public void NewDashboardOpensWhileAReportIsOpen()
        {
            Report report = OpenReport();
            Click("ramNewDashboard");
            AnalysisCenterControl center = Field<AnalysisCenterControl>("analysisCenterControl1");
            WaitFor(() => center.ActiveAnalysis is DashBoard);
            // Its first panel is a copy of the open report, run on its own.
            Report copy = (Report)((DashBoard)center.ActiveAnalysis).ReportGroups[0][0];
            Assert.That(copy, Is.Not.SameAs(report));
            WaitFor(() => copy.Query.DataSource != null && copy.Query.DataSource.Data is OlapTable);
        }

        /// <summary>
        /// The Graph and Table groups' launchers open the report's configuration, on the graph and
        /// on the analysis tab.
        /// </summary>
        [Test, Timeout(120000)]
        public void GraphAndTableLaunchersOpenTheReportsConfiguration()
        {
            OpenReport();
            Assert.That(new[] { Launch("rgChart_1"), Launch("rgTable_1") }, Is.EqualTo(new[] { 2, 1 }));
        }

        /// <summary>
        /// Opens the repository's report as a double click on its node does and waits for its
        /// result.
        /// </summary>
        private Report OpenReport()
        {
            AnalysisCenterControl center = Field<AnalysisCenterControl>("analysisCenterControl1");
            RepositoryExplorerControl explorer = Field<RepositoryExplorerControl>("repositoryExplorerControl1");
            RootNode root = explorer.NeoRepository.Settings.Single();
            explorer.OpenNode(((Node)explorer.NeoRepository.Open(root)).Single(n => n.Caption == "Sales by country"));
            WaitForResult(center, null);
            return (Report)center.ActiveAnalysis;
        }

        /// <summary>
        /// Clicks the shown launcher of a ribbon group and gives the tab the configuration dialog
        /// opened on (-1 when none opened); the dialog is cancelled.
        /// </summary>
        private int Launch(string group)
        {
            // The group's tab is chosen first, as the user does.
            Control panel = All(window).Single(c => c.Name == group && c.Parent != null && c.Parent.Parent is TabPage);
            TabPage page = (TabPage)panel.Parent.Parent;
            ((TabControl)page.Parent).SelectedTab = page;
            Button launcher = panel.Controls.OfType<Button>().Single(b => b.Visible);
            int tab = -1;
            Timer answer = new Timer { Interval = 100 };
            answer.Tick += (sender, e) =>
            {
                FrmConfiguration dialog = System.Windows.Forms.Application.OpenForms.OfType<FrmConfiguration>().FirstOrDefault();
                if (dialog == null)
                    return;
                answer.Stop();
                tab = dialog.Controls.OfType<TabControl>().Single().SelectedIndex;
                dialog.CancelButton.PerformClick();
            };
            answer.Start();
            launcher.PerformClick();
            System.Windows.Forms.Application.DoEvents();
            answer.Dispose();
            return tab;
        }

        private static System.Collections.Generic.IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control inner in All(c))
                    yield return inner;
            }
        }
    }
}
