using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Calrivex.Lib;
using Calrivex.Lib.Compatibility;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Olap.Core;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.WinControls;
using Calrivex.Lib.WinControls.Commands;
using Calrivex.Lib.WinControls.Designer;
using Calrivex.Lib.WinControls.Forms;
using Calrivex.Lib.WinControls.Repository.Forms;
using Calrivex.Merlin;
using Calrivex.MdxDesigner;
using Calrivex.Meta.Document;
using Calrivex.Meta.Presentation;
using Calrivex.Tests.WinControls;
using NUnit.Framework;

namespace Calrivex.Tests.Designer
{
    public partial class ReportDesignerControlTests
    {
        /// <summary>
        /// An analysis designed by dragging the cube browser's Amount and Quantity to Columns and
        /// Country to Rows, its legend set East › Vertical, saved with File › Save › Save to disk,
        /// opens again with no error and the legend where it was set.
        /// </summary>
        [Test, Timeout(120000)]
        public void DesignedAnalysisSavedToDiskReopensAsDesigned()
        {
            Report report = NewAnalysis();
            AnalysisCenterControl center = designer.AnalysisCenterControl;
            MdxElementListControl lists = center.SelectedElementList;
            Drop("[Measures].[Amount]", lists.Axis0Ctrl);
            Drop("[Measures].[Quantity]", lists.Axis0Ctrl);
            Drop("[Geography].[Geography].[Country]", lists.Axis1Ctrl);
            // Each drop runs the analysis again (Auto Run).
            WaitFor(() => { lock (handled) return handled.OfType<RequeryCommand>().Count() == 3; });
            new AnalysisConfigurator(report).ShowChartLegend = ChartLegendEnum.EastVertical;

            string path = Path.Combine(Path.GetTempPath(), "calrivex-" + Guid.NewGuid() + ".analysis");
            string log = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "CPBIS", "logs", "Errors.log");
            long logged = File.Exists(log) ? new FileInfo(log).Length : 0;
            try
            {
                // The save dialog is answered with the file's path, as a user types it. Mono's
                // dialog, with no folder to start in, opens ~/Desktop and saves nothing while that
                // folder is missing.
                Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
                bool onWindowsThread = false;
                using (System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer() { Interval = 100 })
                {
                    answer.Tick += (s, e) =>
                    {
                        Form dialog = System.Windows.Forms.Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm");
                        if (dialog == null)
                            return;
                        answer.Stop();
                        onWindowsThread = !dialog.InvokeRequired;
                        WinControlsFixture.FindAll<ComboBox>(dialog).First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                        WinControlsFixture.FindAll<Button>(dialog).First(b => b.Text == "Save").PerformClick();
                    };
                    answer.Start();
                    ExportCommand save = center.SelectedAnalysisCommands.SaveCommand;
                    Item("saveToDiskToolStripMenuItem").PerformClick();
                    WaitFor(() => save.CommandStatus == CommandStatusEnum.Executed);
                }
                // The queued save shows its dialog on the window's thread, which draws the window
                // (the drawing library takes one thread at a time).
                Assert.That(onWindowsThread, Is.True, "the save dialog was shown on another thread");

                center.LoadAnalysisFromFile(path);
                WaitFor(() => center.ActiveAnalysis != report && center.ActiveAnalysis is Report);
                Report reopened = (Report)center.ActiveAnalysis;
                WaitFor(() => reopened.Query.DataSource != null && reopened.Query.DataSource.Data is OlapTable);

                lock (errors)
                    Assert.That(errors, Is.Empty);
                Assert.That(File.Exists(log) ? new FileInfo(log).Length : 0, Is.EqualTo(logged), "Errors.log");
                Assert.That(((OlapTable)reopened.Query.DataSource.Data).DataRowCount, Is.EqualTo(((OlapTable)report.Query.DataSource.Data).DataRowCount));
                Assert.That(new AnalysisConfigurator(reopened).ShowChartLegend, Is.EqualTo(ChartLegendEnum.EastVertical));
                // The saved form names the side as CompassEnum (and the legacy loader) mean it.
                AnalysisDocument saved = new ReportAnalysisTranslator().ReportToAnalysis(reopened).OfType<AnalysisDocument>().First();
                Assert.That(saved.Meta.Presentation.Default.Settings.OfType<LegendSettings>().Single().Compass, Is.EqualTo(CompassEnum.East));
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// Save › Save Static Copy to Repository on a run analysis opens the repository's save
        /// dialog; the static copy it saves reopens with the figures, and the open analysis stays live.
        /// </summary>
        [Test, Timeout(120000)]
        public void StaticCopySavedToTheRepositoryReopensWithItsFigures()
        {
            Report report = NewAnalysis();
            AnalysisCenterControl center = designer.AnalysisCenterControl;
            Drop("[Measures].[Amount]", center.SelectedElementList.Axis0Ctrl);
            Drop("[Geography].[Geography].[Country]", center.SelectedElementList.Axis1Ctrl);
            WaitFor(() => { lock (handled) return handled.OfType<RequeryCommand>().Count() == 2; });
            // A repository on disk with one folder, loaded into the designer's repository window.
            string folder = Path.Combine(Path.GetTempPath(), "calrivex-designer-" + Guid.NewGuid());
            Directory.CreateDirectory(Path.Combine(folder, "data"));
            FileSystemSource source = new FileSystemSource(Directory.CreateDirectory(Path.Combine(folder, "settings")).FullName);
            new NeoRepo(new RepositorySettings(source)).AddFileSystemRoot("Reports", Path.Combine(folder, "data"));
            var explorer = ((FrmRepository)typeof(ReportDesignerControl).GetField("repoForm", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(designer)).RepositoryControl;
            explorer.LoadRepository(source, null);
            RootNode root = explorer.NeoRepository.Settings.Single();
            try
            {
                using (System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer() { Interval = 100 })
                {
                    answer.Tick += (s, e) =>
                    {
                        FrmSaveToRepository dialog = System.Windows.Forms.Application.OpenForms.OfType<FrmSaveToRepository>().FirstOrDefault();
                        if (dialog == null)
                            return;
                        answer.Stop();
                        dialog.Folder = root;
                        dialog.Save();
                    };
                    answer.Start();
                    Item("saveAsStaticToRepository").PerformClick();
                }
                // The engine tells an error after the click; it fails the wait.
                Node saved = null;
                WaitFor(() => (saved = ((Node)explorer.NeoRepository.Open(root)).SingleOrDefault()) != null);
                Assert.That(saved, Is.Not.Null, "nothing was saved");

                explorer.OpenNode(saved);
                WaitFor(() => center.ActiveAnalysis != report && center.ActiveAnalysis is Report);
                Report reopened = (Report)center.ActiveAnalysis;
                Assert.That(reopened.ReportType, Is.EqualTo(ReportTypeEnum.Static));
                Assert.That(report.ReportType, Is.Not.EqualTo(ReportTypeEnum.Static));
                OlapTable table = (OlapTable)report.Query.DataSource.Data, copy = (OlapTable)reopened.Query.DataSource.Data;
                Assert.That(Enumerable.Range(0, copy.DataRowCount).Select(r => copy.GetValueAt(r, 0).DoubleValue),
                    Is.EqualTo(Enumerable.Range(0, table.DataRowCount).Select(r => table.GetValueAt(r, 0).DoubleValue)).Within(1e-6));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Drops the cube browser's element of the unique name on the list, after its last item,
        /// as a drag from the browser does.
        /// </summary>
        void Drop(string uniqueName, MdxElementListView list)
        {
            TreeView tree = WinControlsFixture.Find<TreeView>(designer.AnalysisCenterControl.SelectedCubeBrowser);
            Func<TreeNodeCollection, TreeNode> find = null;
            find = nodes => nodes.Cast<TreeNode>()
                .Select(n =>
                {
                    // A member's level lists its members once opened.
                    if (n.Tag is Lib.Olap.Structure.Level && uniqueName.StartsWith(((IOlapElement)n.Tag).UniqueName + "."))
                        n.Expand();
                    return n.Tag is IOlapElement && ((IOlapElement)n.Tag).UniqueName == uniqueName ? n : find(n.Nodes);
                })
                .FirstOrDefault(n => n != null);
            ListView target = WinControlsFixture.Find<ListView>(list);
            System.Drawing.Point below = target.PointToScreen(new System.Drawing.Point(target.Width - 1, target.Height - 1));
            DragEventArgs drop = new DragEventArgs(new DataObject(find(tree.Nodes).Tag), 0, below.X, below.Y, DragDropEffects.Copy | DragDropEffects.Move, DragDropEffects.Copy);
            typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { drop });
        }
    }
}
