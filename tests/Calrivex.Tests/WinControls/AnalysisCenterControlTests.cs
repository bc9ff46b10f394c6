using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Calrivex.Lib;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Factory;
using Calrivex.Lib.Layout;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.Olap.Mdx.Generator;
using Calrivex.Lib.Olap.Mdx.Transformations;
using Calrivex.Lib.Olap.Structure;
using Calrivex.Lib.WinControls;
using Calrivex.Lib.WinControls.Commands;
using Calrivex.Lib.WinControls.Commands.Mdx;
using Calrivex.Lib.WinControls.Designer;
using Calrivex.Lib.WinControls.Editors.Mdx;
using Calrivex.Lib.WinControls.Forms;
using Calrivex.Lib.WinControls.Table;
using Calrivex.Lib.WinControls.Viewers;
using Calrivex.Orion.Documents;
using NUnit.Framework;

namespace Calrivex.Tests.WinControls
{
    /// <summary>
    /// A report on the sample cube opened in the document host: the engine, with OlapCommandHandler
    /// as its command handler, loads and runs it in the tab's viewer; a drill-down and a swap of
    /// the axes, handed to OlapCommandHandler, change its MDX and run it again there.
    /// </summary>
    [TestFixture, Apartment(ApartmentState.STA)]
    public partial class AnalysisCenterControlTests
    {
        private const string Mdx = "SELECT {[Measures].[Amount]} ON 0, NON EMPTY {[Geography].[Geography].[Country].Members} ON 1 FROM [Sales]";
        private const string Germany = "[Geography].[Geography].[Country].&[Germany]";

        private OlapCommandHandler handler;
        private int executions;

        /// <summary>
        /// The engine's handler is OlapCommandHandler, counted: every run of a report (an
        /// ExecuteCommand or a RequeryCommand) ends with the result shown in its window.
        /// </summary>
        private class CountingHandler : List<ICommandHandler>, ICommandHandler
        {
            private readonly AnalysisCenterControlTests test;

            public CountingHandler(AnalysisCenterControlTests test)
            {
                this.test = test;
            }

            public bool HandleCommand(IExecutableCommand cmd)
            {
                bool run = cmd is ExecuteCommand;
                bool handled = test.handler.HandleCommand(cmd);
                if (run)
                    Interlocked.Increment(ref test.executions);
                return handled;
            }
        }

        [SetUp]
        public void StartEngine()
        {
            handler = new OlapCommandHandler();
            executions = 0;
            RENDARA.Start(new CountingHandler(this), note => { });
        }

        [TearDown]
        public void StopEngine()
        {
            RENDARA.Stop();
        }

        [Test]
        public void RunsTheReportThenItsDrillDownAndSwappedAxes()
        {
            Report report = WinControlsFixture.Report(Mdx);
            using (Form form = new Form() { Width = 800, Height = 600 })
            {
                AnalysisCenterControl center = Host(form);

                center.ShowAnalysis(report);
                OlapTable table = WaitForRun(report, 1);
                Assert.That(center.ActiveAnalysis, Is.SameAs(report));
                List<string> countries = WinControlsFixture.KeysWithFacts("Geography", 0);
                Assert.That(table.DataRowCount, Is.EqualTo(countries.Count));
                Assert.That(ShownRows(center), Is.EquivalentTo(countries));

                AnalysisViewerControl viewer = ((AnalysisCanvasControl)center.SelectedViewer).SelectedViewer;
                IOlapStructure structure = (IOlapStructure)report.DataStructure;
                Coord initiator = new Coord(CoordSurface.Rows, 1, "[Geography].[Geography]", "[Geography]", Germany, true, 0, 0, "Germany");
                Coords targets = new Coords();
                targets.Add(new Coord(CoordSurface.Rows, 1, "[Geography].[Geography]", "[Geography]", "[Geography].[Geography].[City]", false, 0, 0, "City"));
                MdxElementOperationCommand drill = new MdxElementOperationCommand(report, MdxElementTransformationType.DrillDownMember, initiator, targets, "Drill down", structure) { Target = viewer };
                Assert.That(handler.HandleCommand(drill), Is.True);
                table = WaitForRun(report, 2);
                Assert.That(report.QueryCommand.Code, Does.Contain("Descendants(" + Germany));
                List<string> rows = RowCaptions(table);
                Assert.That(rows, Does.Not.Contain("Germany"));
                Assert.That(rows, Is.SupersetOf(new[] { "Berlin", "Munich" }));
                Assert.That(rows.Count, Is.EqualTo(countries.Count - 1 + 2));
                Assert.That(ShownRows(center), Is.EqualTo(rows));

                MdxElementOperationCommand swap = new MdxElementOperationCommand(report, MdxElementTransformationType.SwapAxes, "Swap axes") { Target = viewer };
                Assert.That(handler.HandleCommand(swap), Is.True);
                OlapTable swapped = WaitForRun(report, 3);
                string code = report.QueryCommand.Code;
                Assert.That(code.IndexOf("[Measures].[Amount]"), Is.GreaterThan(code.IndexOf("Descendants")));
                Assert.That(swapped.DataRowCount, Is.EqualTo(1));
                // The swap moves the sets, not NON EMPTY: the columns may add countries without facts.
                Assert.That(ColumnCaptions(swapped), Is.SupersetOf(rows));
            }
        }

        /// <summary>
        /// The table's own pop-up menu, shown on a country's header, removes that country: the
        /// element operation gets the clicked cell and the selection, and the report runs again.
        /// </summary>
        [Test]
        public void TablesMenuRemovesTheClickedMember()
        {
            Report report = WinControlsFixture.Report(Mdx);
            using (Form form = new Form() { Width = 800, Height = 600 })
            {
                AnalysisCenterControl center = Host(form);
                center.ShowAnalysis(report);
                WaitForRun(report, 1);

                OlapTableControl table = WinControlsFixture.Find<OlapTableControl>(center);
                int row = Enumerable.Range(table.RowsDataFirst, table.RowsDataLast - table.RowsDataFirst)
                    .Single(r => table.GetCoord(r, 0).UniqueName == Germany);
                table.Select(row, 0, row, 0);
                table.PopMenu.Show(table, row, 0, form.PointToScreen(System.Drawing.Point.Empty));
                ToolStripItem remove = ((OlapPopUpMenu)table.PopMenu).Menu.Items.Cast<ToolStripItem>()
                    .Single(i => i.Text == Calrivex.i18n.Language.WINCTRL_AnalVwCtrl_Rmv);
                Assert.That(remove.Enabled, Is.True);
                remove.PerformClick();
                OlapTable after = WaitForRun(report, 2);
                Assert.That(RowCaptions(after), Does.Not.Contain("Germany"));
                Assert.That(after.DataRowCount, Is.EqualTo(WinControlsFixture.KeysWithFacts("Geography", 0).Count - 1));
            }
        }

        /// <summary>
        /// A dashboard's command readies it, and the viewer's command per report runs that report
        /// once; each panel shows its own table.
        /// </summary>
        [Test]
        public void RunsEachReportOfADashboardOnce()
        {
            Report byCountry = WinControlsFixture.Report(Mdx);
            Report byCategory = WinControlsFixture.Report("SELECT {[Measures].[Amount]} ON 0, NON EMPTY {[Product].[Categories].[Category].Members} ON 1 FROM [Sales]");
            ReportGroup group = new ReportGroup("Sales", 100);
            group.Add(byCountry);
            group.Add(byCategory);
            DashBoard board = new DashBoard("Board", LayoutOrientationEnum.Vertical, new ReportGroupCollection { group });
            PlayerReport.GenerateKeys(board);
            Dictionary<Report, int> runs = new Dictionary<Report, int>() { { byCountry, 0 }, { byCategory, 0 } };
            foreach (Report r in runs.Keys.ToList())
                ((PlayerReport)r).PropertyChanged += (s, e) => { if (e.PropertyName == "DataSource") lock (runs) runs[r]++; };
            using (Form form = new Form() { Width = 800, Height = 600 })
            {
                AnalysisCenterControl center = Host(form);

                center.ShowAnalysis(board);
                WaitForRun(byCountry, 3);
                WaitForRun(byCategory, 3);
                lock (runs)
                    Assert.That(new[] { runs[byCountry], runs[byCategory] }, Is.EqualTo(new[] { 1, 1 }));
                Func<IEnumerable<string>, string> rows = l => string.Join("|", l.OrderBy(x => x));
                List<string> shown = new List<string>();
                foreach (OlapTableControl grid in WinControlsFixture.FindAll<OlapTableControl>(center))
                    shown.Add(rows(ShownRows(grid)));
                Assert.That(shown, Is.SupersetOf(new[] { rows(WinControlsFixture.KeysWithFacts("Geography", 0)), rows(WinControlsFixture.KeysWithFacts("Product", 0)) }));
            }
        }

        /// <summary>
        /// A document opened by its location (a recent document, the last control panel) gets a
        /// tab at once; the engine reads it there and hands its report on to that tab. Opened
        /// from a viewer ("open document"), it goes to the window the viewer's NewWindow makes.
        /// </summary>
        [Test]
        public void LoadsADocumentFromItsLocationIntoItsTabOrANewWindow()
        {
            string file = System.IO.Path.Combine(TestContext.CurrentContext.TestDirectory, "Services", "Data", "Sales.dyndoc-cfg");
            using (Form form = new Form() { Width = 800, Height = 600 })
            {
                AnalysisCenterControl center = Host(form);

                AnalysisCanvasControl tab = (AnalysisCanvasControl)center.LoadAnalysis(new DocumentConfiguration("user", file));
                WaitForCaption(() => tab);

                Control made = null;
                NewWindowDelegate newWindow = a => (IDocumentWindow)(made = (Control)tab.NewWindow(a));
                ShowDocumentWindowCommand show = new ShowDocumentWindowCommand(new LoadCommand(new DocumentConfiguration("user", file)) { Target = newWindow });
                show.Target = newWindow;
                RENDARA.Enqueue(show);
                WaitForCaption(() => made);
            }
        }

        /// <summary>
        /// The designer's "execute in new window" duplicates the selected report with the document
        /// host as the target: the copy opens and runs in a new tab.
        /// </summary>
        [Test]
        public void DuplicatesTheSelectedReportIntoANewTab()
        {
            Report report = WinControlsFixture.Report(Mdx);
            using (Form form = new Form() { Width = 800, Height = 600 })
            {
                AnalysisCenterControl center = Host(form);
                center.ShowAnalysis(report);
                WaitForRun(report, 1);

                RENDARA.Enqueue(new DuplicateCommand(report, center, DesignerAndEditorEnum.EditorOnly));
                Stopwatch sw = Stopwatch.StartNew();
                Report copy = null;
                while ((copy == null || copy.Query.DataSource == null || !(copy.Query.DataSource.Data is OlapTable)) && sw.Elapsed < TimeSpan.FromSeconds(30))
                {
                    System.Windows.Forms.Application.DoEvents();
                    copy = center.Viewers.Count() == 2 ? center.ActiveAnalysis as Report : null;
                    Thread.Sleep(20);
                }
                Assert.That(copy, Is.Not.Null.And.Not.SameAs(report));
                Assert.That(((OlapTable)copy.Query.DataSource.Data).DataRowCount, Is.EqualTo(WinControlsFixture.KeysWithFacts("Geography", 0).Count));
            }
        }

        /// <summary>
        /// The ribbon's designer button (a DesignCommand, whose state is Automatic) turns the
        /// designer of the report's tab over, and the report's "design.elements.visiable" with it,
        /// which the ribbon reads back for the button's pressed state.
        /// </summary>
        [Test]
        public void DesignerButtonShowsAndHidesTheDesigner()
        {
            Report report = WinControlsFixture.Report(Mdx);
            using (Form form = new Form() { Width = 800, Height = 600 })
            {
                AnalysisCenterControl center = Host(form);
                center.ShowAnalysis(report);
                WaitForRun(report, 1);
                bool shown = report.Settings.GetValue<bool>("design.elements.visiable", false);
                Assert.That(center.SelectedCubeBrowser.Parent.Parent != null, Is.EqualTo(shown));

                Assert.That(center.SetEditMode(report, DesignerAndEditorEnum.Automatic), Is.True);
                Assert.That(center.SelectedCubeBrowser.Parent.Parent != null, Is.EqualTo(!shown));
                Assert.That(report.Settings.GetValue<bool>("design.elements.visiable", false), Is.EqualTo(!shown));
                center.SetEditMode(report, DesignerAndEditorEnum.Automatic);
                Assert.That(center.SelectedCubeBrowser.Parent.Parent != null, Is.EqualTo(shown));
            }
        }

        /// <summary>
        /// A report opened from a file shows its MDX editor when it was saved with the editor
        /// shown ("design.editor.visiable"), as a report handed to ShowAnalysis does.
        /// </summary>
        [Test]
        public void OpensAFileWithTheEditorItWasSavedWith()
        {
            Report report = WinControlsFixture.Report(Mdx);
            report.Settings.SetValue("design.editor.visiable", true);
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "calrivex-" + Guid.NewGuid() + ".analysis");
            using (Form form = new Form() { Width = 800, Height = 600 })
            {
                try
                {
                    Poly.Save(report, path);
                    AnalysisCenterControl center = Host(form);
                    center.LoadAnalysisFromFile(path);
                    Assert.That(center.SelectedEditor.Parent.Parent, Is.Not.Null);
                    Stopwatch sw = Stopwatch.StartNew();
                    while (!(center.ActiveAnalysis is Report) && sw.Elapsed < TimeSpan.FromSeconds(30))
                    {
                        System.Windows.Forms.Application.DoEvents();
                        Thread.Sleep(20);
                    }
                    // The run ends here, so it does not reach the next test's engine.
                    WaitForRun((Report)center.ActiveAnalysis, 1);
                }
                finally
                {
                    System.IO.File.Delete(path);
                }
            }
        }

        /// <summary>
        /// The function editor opens a function the generator made (its numeric expression kept as
        /// a design element) with the function's own measure chosen.
        /// </summary>
        [Test]
        public void FunctionEditorShowsTheMeasureOfAGeneratedFunction()
        {
            Hierarchy measures = new Hierarchy("[Measures]", "Measures", "Measures");
            Level measuresLevel = new Level("[Measures].[MeasuresLevel]", "MeasuresLevel", "MeasuresLevel", 0) { Parent = measures };
            Measure amount = new Measure("[Measures].[Amount]", "Amount", "Amount") { Parent = measuresLevel };
            Measure quantity = new Measure("[Measures].[Quantity]", "Quantity", "Quantity") { Parent = measuresLevel };
            Cube cube = new Cube("[Sales]", "Sales", "Sales");
            cube.Measures.Add(amount);
            cube.Measures.Add(quantity);
            Report report = new StructuredReport(new QueryStructure() { Cube = cube });
            Hierarchy geography = new Hierarchy("[Geography].[Geography]", "Geography", "Geography");
            MdxDesignCollection axis = new MdxDesignCollection();
            axis.Add(new MdxDesignElement(new Level("[Geography].[Geography].[Country]", "Country", "Country", 1) { Parent = geography }));
            MdxDesignElement best = new MdxFactory(geography).GenerateFunction(false, MdxDesignElementTypeEnum.HierarchyBestN, axis, quantity, 10m, "BDESC", "=", geography.UniqueName, null);
            using (MdxFunctionEditorControl editor = new MdxFunctionEditorControl())
            {
                editor.InitFunc(geography, best, new AnalysisProvider { ActiveAnalysis = report }, axis);
                Assert.That(WinControlsFixture.Find<ComboBox>(editor).SelectedItem, Is.SameAs(quantity));
            }
        }

        /// <summary>
        /// "Manage functions" on a list of the designer opens the functions window on that list's
        /// axis; confirming it counts as a change of the list.
        /// </summary>
        [Test]
        public void ElementListOpensTheFunctionsWindowOfItsAxis()
        {
            AnalysisProvider provider = new AnalysisProvider { ActiveAnalysis = new StructuredReport(new QueryStructure() { Cube = new Cube("[Sales]", "Sales", "Sales") }) };
            using (MdxElementListControl list = new MdxElementListControl() { AnalysisProvider = provider })
            using (System.Windows.Forms.Timer close = new System.Windows.Forms.Timer() { Interval = 100 })
            {
                int changes = 0;
                list.Axis1Ctrl.OnElementsChanged += (s, e) => changes++;
                FrmManageMdxFunctions shown = null;
                close.Tick += (s, e) =>
                {
                    shown = System.Windows.Forms.Application.OpenForms.OfType<FrmManageMdxFunctions>().FirstOrDefault();
                    if (shown != null)
                        shown.DialogResult = DialogResult.OK;
                };
                close.Start();
                WinControlsFixture.Find<ListView>(list.Axis1Ctrl).ContextMenuStrip.Items[3].PerformClick();
                close.Stop();
                Assert.That(shown, Is.Not.Null);
                Assert.That(changes, Is.EqualTo(1));
            }
        }

        /// <summary>
        /// A report whose last run gave the structure.
        /// </summary>
        private class StructuredReport : Report
        {
            private readonly object structure;

            public StructuredReport(object structure)
            {
                this.structure = structure;
            }

            public override object DataStructure
            {
                get { return structure; }
                set { }
            }
        }

        private class AnalysisProvider : IAnalysisProvider
        {
            public IAnalysis ActiveAnalysis { get; set; }
            public IAnalysis SelectedAnalysis { get; set; }
            public event SelectedAnalysisChanged OnSelectedAnalysisChanged;
            public event ActiveAnalysisChanged OnActiveAnalysisChanged;
            public event ActiveAnalysisPropertyChanged OnActiveAnalysisPropertyChanged;
        }

        /// <summary>
        /// The document host filling the form, shown.
        /// </summary>
        private static AnalysisCenterControl Host(Form form)
        {
            AnalysisCenterControl center = new AnalysisCenterControl() { Dock = DockStyle.Fill };
            form.Controls.Add(center);
            form.Show();
            return center;
        }

        private static void WaitForCaption(Func<Control> window)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while ((window() == null || !window().Text.Contains("Sales by country")) && sw.Elapsed < TimeSpan.FromSeconds(30))
            {
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.That(window() != null ? window().Text : null, Does.Contain("Sales by country"));
        }

        /// <summary>
        /// Lets the engine and the window work until the report has run the given number of
        /// times and its window shows it.
        /// </summary>
        private OlapTable WaitForRun(Report report, int run)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (sw.Elapsed < TimeSpan.FromSeconds(30))
            {
                System.Windows.Forms.Application.DoEvents();
                IDataSource ds = report.Query.DataSource;
                if (Volatile.Read(ref executions) >= run && ds != null && ds.Data is OlapTable)
                    return (OlapTable)ds.Data;
                Thread.Sleep(20);
            }
            Assert.Fail("The report was not run (run " + run + ").");
            return null;
        }

        /// <summary>
        /// The row captions the table in the host's viewer shows.
        /// </summary>
        private static List<string> ShownRows(AnalysisCenterControl center)
        {
            return ShownRows(WinControlsFixture.Find<OlapTableControl>(center));
        }

        private static List<string> ShownRows(OlapTableControl grid)
        {
            List<string> l = new List<string>();
            for (int r = grid.RowsDataFirst; r < grid.RowsDataLast; r++)
                l.Add(grid.GetDataDisplay(r, 0));
            return l;
        }

        private static List<string> RowCaptions(OlapTable table)
        {
            List<string> l = new List<string>();
            for (int r = table.HeaderRowCount; r < table.Rows.Count; r++)
                l.Add(((MemberItem)table.Rows[r][0]).Caption);
            return l;
        }

        private static List<string> ColumnCaptions(OlapTable table)
        {
            List<string> l = new List<string>();
            for (int c = table.HeaderColumnCount; c < table.Columns.Count; c++)
                l.Add(((MemberItem)table.Rows[0][c]).Caption);
            return l;
        }
    }
}
