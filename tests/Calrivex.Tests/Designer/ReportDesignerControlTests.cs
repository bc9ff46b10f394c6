using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Calrivex.Lib;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Core;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Olap;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.Factory;
using Calrivex.Lib.Olap.Mdx;
using Calrivex.Lib.Olap.Mdx.Generator;
using Calrivex.Lib.Olap.MDX.Generator;
using Calrivex.Lib.Olap.Structure;
using Calrivex.Lib.WinControls.Commands;
using Calrivex.MdxDesigner;
using Calrivex.MdxDesigner.XodIntegrationElements;
using Calrivex.Tests.Olap;
using NUnit.Framework;

namespace Calrivex.Tests.Designer
{
    /// <summary>
    /// The MDX Designer as its tool window shows it, on the sample cube of the OLAP stand-in: a new
    /// analysis made and executed from its toolbar, and a report's look changed from its toolbar
    /// through AnalysisConfigurator.
    /// </summary>
    [TestFixture, Apartment(ApartmentState.STA)]
    public partial class ReportDesignerControlTests
    {
        Form window;
        ReportDesignerControl designer;
        List<Exception> errors;
        List<object> handled;

        [SetUp]
        public void OpenDesigner()
        {
            // The engine as the add-in starts it; the commands it has handled and its errors are
            // kept for the test instead of shown.
            errors = new List<Exception>();
            handled = new List<object>();
            RENDARA.Start(new OlapCommandHandler(), note =>
            {
                if (note is ExecutionCompletedCommand)
                    lock (handled) handled.Add(((ExecutionCompletedCommand)note).Executable);
                if (note is LiteralCommand)
                    lock (errors) errors.Add(((LiteralCommand)note).Data as Exception ?? new Exception(note.ToString()));
            });
            ACE.Start();
            // The sample cube as the server, database and cube the host has selected.
            ACE.TargetServer = OlapServerFixture.Url;
            ACE.TargetDatabase = "Sample";
            ACE.TargetCube = "Sales";
            window = new Form();
            designer = ACE.CreateDesigner(window);
            window.Show();
        }

        [TearDown]
        public void CloseDesigner()
        {
            window.Dispose();
            RENDARA.Stop();
        }

        /// <summary>Lets the window work until the condition holds or the engine reports an error.</summary>
        void WaitFor(Func<bool> condition)
        {
            Stopwatch wait = Stopwatch.StartNew();
            while (!condition() && wait.Elapsed < TimeSpan.FromSeconds(30))
            {
                lock (errors)
                    if (errors.Count > 0)
                        throw errors[0];
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        /// <summary>The toolbar or menu item of the given name.</summary>
        ToolStripItem Item(string name)
        {
            ToolStrip toolStrip = designer.Controls.OfType<ToolStrip>().First();
            Func<ToolStripItemCollection, ToolStripItem> find = null;
            find = items => items.Cast<ToolStripItem>()
                .Select(i => i.Name == name ? i : i is ToolStripDropDownItem ? find(((ToolStripDropDownItem)i).DropDownItems) : null)
                .FirstOrDefault(i => i != null);
            return find(toolStrip.Items);
        }

        /// <summary>A new analysis made from the toolbar, in the designer's workspace.</summary>
        Report NewAnalysis()
        {
            Item("mitbNewOnDefault").PerformClick();
            // The new analysis is run once, empty, as it is shown.
            WaitFor(() => Handled<ExecuteCommand>());
            return (Report)designer.AnalysisCenterControl.ActiveAnalysis;
        }

        /// <summary>Whether the engine has handled a command of this type.</summary>
        bool Handled<T>()
        {
            lock (handled)
                return handled.OfType<T>().Any();
        }

        [Test]
        public void NewAnalysisOnTheDefaultConnectionIsExecutedFromTheToolbar()
        {
            Report report = NewAnalysis();
            Assert.That(report, Is.Not.Null);

            Cube cube = new CubeFactory().CreateCube(report.Query.Connection);
            MdxStructure layout = ((GeneratedMdx)report.Query.QueryCommand).Structure;
            layout.Axis0.Add(new MdxDesignElement(cube.Measures["[Measures].[Amount]"]));
            layout.Axis1.Add(new MdxDesignElement(cube["[Geography]"]["[Geography].[Geography]"]["[Geography].[Geography].[Country]"]));
            Item("tbExecute").PerformClick();
            WaitFor(() => Handled<RequeryCommand>());

            OlapTable table = (OlapTable)report.Query.DataSource.Data;
            Assert.That(table, Is.Not.Null, "the analysis was not executed");
            Dictionary<string, double> sums = OlapServerFixture.Sums("Amount", "Geography", "Geography")
                .Where(p => p.Key.Item1 == p.Key.Item2).ToDictionary(p => p.Key.Item1, p => p.Value);
            Assert.That(table.DataRowCount, Is.EqualTo(sums.Count));
            for (int r = 0; r < table.DataRowCount; r++)
            {
                string country = OlapServerFixture.Key(((MemberItem)table.Rows[table.HeaderRowCount + r][0]).UniqueName);
                Assert.That(table.GetValueAt(r, 0).DoubleValue, Is.EqualTo(sums[country]).Within(1e-6), country);
            }
            // Measures on columns: the table's subtotals are offered (they do nothing with measures on rows).
            WaitFor(() => Item("tbTableSubTotals").Enabled);
            Assert.That(Item("tbTableSubTotals").Enabled, Is.True);
        }

        /// <summary>
        /// The toolbar's chart and format items set the report through AnalysisConfigurator, which
        /// stores the GraphType code and format key the menus read back.
        /// </summary>
        [Test]
        public void ChartTypeAndValueFormatSetFromTheToolbarReadBack()
        {
            Report report = NewAnalysis();

            Item("tbChartPie").PerformClick();
            Item("tbFormatLocalShort").PerformClick();

            AnalysisConfigurator conf = new AnalysisConfigurator(report);
            Assert.That(conf.ChartView, Is.EqualTo(ChartViewEnum.Pie));
            Assert.That(conf.TableValuesFormat, Is.EqualTo(TableValuesFormatEnum.LocalRegionalShort));
            Assert.That(((PlayerReport)report).Settings.GetValue<IGenericConfiguration>("GraphSettings").GetValue<int>("GraphType"), Is.EqualTo(1));
            Assert.That(((PlayerReport)report).Settings.GetValue<string>("table.values.format"), Is.EqualTo("client_short"));

        }

        /// <summary>
        /// The chart menu's Stacked item stacks the chart's series, as its toolbar twin does.
        /// </summary>
        [Test]
        public void StackedMenuItemStacksTheChart()
        {
            Report report = NewAnalysis();
            Item("tbChartLine").PerformClick();

            Item("mitbChartStacked").PerformClick();

            Assert.That(new AnalysisConfigurator(report).ShowChartStacked, Is.True);
        }

        /// <summary>
        /// The chart menu's minimum, average, maximum and "as one point" items are ticked as the
        /// report shows those lines and points.
        /// </summary>
        [Test]
        public void ChartMenuTogglesAreTickedAsTheChartShowsThem()
        {
            Report report = NewAnalysis();
            Item("tbChartLine").PerformClick();

            Item("mitbChartMin").PerformClick();
            Item("mitbChartMax").PerformClick();
            Item("mitbChartColumnAsPoint").PerformClick();

            AnalysisConfigurator conf = new AnalysisConfigurator(report);
            Assert.That(conf.ShowChartMinimum && conf.ShowChartTrendStacked, Is.True);
            Assert.That(((ToolStripMenuItem)Item("mitbChartMin")).Checked, Is.True);
            Assert.That(((ToolStripMenuItem)Item("mitbChartMax")).Checked, Is.True);
            Assert.That(((ToolStripMenuItem)Item("mitbChartAvg")).Checked, Is.False);
            Assert.That(((ToolStripMenuItem)Item("mitbChartColumnAsPoint")).Checked, Is.True);
        }

        /// <summary>
        /// Each legend item of the toolbar sets the side and layout its name gives
        /// (tbChartLegend_layout_side), on every side.
        /// </summary>
        [Test]
        public void LegendItemsSetTheSideTheirNamesGive()
        {
            Report report = NewAnalysis();
            Item("tbChartBar").PerformClick();

            foreach (string side in new[] { "North", "South", "East", "West" })
            {
                Item("tbChartLegend_Vertical_" + side).PerformClick();
                Assert.That(new AnalysisConfigurator(report).ShowChartLegend.ToString(), Is.EqualTo(side + "Vertical"));
            }
        }

        /// <summary>
        /// The XOD variant: the host's MDX editor holds the XOD document with the node selected.
        /// </summary>
        void SelectInXodEditor(XodElement node)
        {
            typeof(ReportDesignerControl).GetField("xMdxEditorControl", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(designer, new XodDocumentEditor() { SelectedNode = node });
        }

        /// <summary>The designer's connection changed to the given one, as the host changes it.</summary>
        void ChangeConnection(IConnectionData connection)
        {
            designer.DefaultConnectionData = connection;
            try
            {
                typeof(ReportDesignerControl).GetMethod("connectionChanged", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(designer, new object[] { connection });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        /// <summary>The sample cube's connection as a row of the XOD connection list.</summary>
        static OlapConnectionDataRow SampleRow()
        {
            return new OlapConnectionDataRow() { Server = OlapServerFixture.Url, Database = "Sample", Cube = "Sales", ConnectionType = "Xmla" };
        }

        /// <summary>
        /// The connection changed with no analysis open: the selected table element takes the new
        /// connection string in place of the one it had.
        /// </summary>
        [Test]
        public void ConnectionChangedWithNoAnalysisOpenIsStoredOnTheSelectedTable()
        {
            TableNormal math = new TableNormal();
            math.Values["ConnectionInfo"] = "Data Source=http://old/xmla;";
            SelectInXodEditor(new AttributeItemElement("table") { math = math });

            OlapConnectionDataRow row = SampleRow();
            ChangeConnection(row);

            Assert.That(math.Values["ConnectionInfo"], Is.EqualTo(row.ConnectionString));
        }

        /// <summary>
        /// A table element with no connection stored: a connection that is no row of the XOD list
        /// stores nothing, the next one that is a row is stored.
        /// </summary>
        [Test]
        public void ConnectionChangedStoresARowsConnectionOnATableWithNone()
        {
            TableNormal math = new TableNormal();
            SelectInXodEditor(new AttributeItemElement("table") { math = math });

            ChangeConnection(new OlapConnectionData(OlapServerFixture.Url, "Sample", "Sales"));
            Assert.That(math.Values.ContainsKey("ConnectionInfo"), Is.False);

            OlapConnectionDataRow row = SampleRow();
            ChangeConnection(row);
            Assert.That(math.Values["ConnectionInfo"], Is.EqualTo(row.ConnectionString));
        }

        /// <summary>
        /// The connection changed while a members element, no table, is selected in the MDX
        /// editor: there is nothing to store it on, and the change goes through with no error.
        /// </summary>
        [Test]
        public void ConnectionChangedWithAMembersElementSelectedGoesThrough()
        {
            SelectInXodEditor(new MembersElement("members1"));

            Assert.That(() => ChangeConnection(SampleRow()), Throws.Nothing);
        }

        /// <summary>
        /// The XOD editor tells of a changed MDX while a members element is selected and the
        /// analysis shown has no map: the message is handled with no error (one escaping the
        /// window's message handler ends the program).
        /// </summary>
        [Test]
        public void MdxChangedWithMembersSelectedAndNoMapIsHandled()
        {
            NewAnalysis();
            SelectInXodEditor(new MembersElement("members1") { Status = 1 });
            Message changed = Message.Create(designer.Handle, (int)XODVMsgs.ID_MSG_MDX_CHANGED, IntPtr.Zero, IntPtr.Zero);

            Assert.That(() => typeof(ReportDesignerControl).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(designer, new object[] { changed }), Throws.Nothing);
        }
    }
}
