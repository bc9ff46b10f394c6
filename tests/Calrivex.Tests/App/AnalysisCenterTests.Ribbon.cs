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
            Report report = OpenReport("Sales by country", null);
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
            Report report = OpenReport("Sales by country", null);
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
            Report report = OpenReport("Sales by country", null);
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
            OpenReport("Sales by country", null);
            Assert.That(new[] { Launch("rgChart_1"), Launch("rgTable_1") }, Is.EqualTo(new[] { 2, 1 }));
        }

        /// <summary>
        /// A WebDAV repository set up in the repository wizard is kept for the next start: its
        /// address is stored where InitRepositories reads it.
        /// </summary>
        [Test, Timeout(120000)]
        public void RepositoryWizardKeepsTheWebDavAddress()
        {
            string webDav = RepositoryServers.WebDav;
            Timer answer = new Timer { Interval = 100 };
            answer.Tick += (sender, e) =>
            {
                // Yes to setting up the repository anew, then the wizard on WebDAV.
                Form box = System.Windows.Forms.Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && !(f is FrmRepoConfWizard));
                if (box != null)
                    box.DialogResult = DialogResult.Yes;
                FrmRepoConfWizard wizard = System.Windows.Forms.Application.OpenForms.OfType<FrmRepoConfWizard>().FirstOrDefault();
                if (wizard == null)
                    return;
                answer.Stop();
                Button next = (Button)wizard.Controls.Find("btnNext", true)[0];
                next.PerformClick();
                ((WizardStep_2)wizard.Pages[1]).RbWebDAVSource.Checked = true;
                next.PerformClick();
                WizardStep_3c step = (WizardStep_3c)wizard.Pages[4];
                step.SharepointAddress = webDav;
                step.Username = "sampleuser";
                step.Password = "<webdav-password>";
                next.PerformClick();
                next.PerformClick();
            };
            answer.Start();
            // The repository panel's configure button.
            RepositoryExplorerControl explorer = Field<RepositoryExplorerControl>("repositoryExplorerControl1");
            ((ToolStripItem)typeof(RepositoryExplorerControl).GetField("ConfigureCtl", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(explorer)).PerformClick();
            answer.Dispose();

            ACSettings saved = new ACSettings();
            saved.Init();
            Assert.That(new object[] { saved.RepositoryType, saved.DefaultWebDavRepoAddress }, Is.EqualTo(new object[] { LocationTypeEnum.WebDAV, webDav }));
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
