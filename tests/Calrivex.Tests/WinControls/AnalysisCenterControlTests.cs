using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Calrivex.Lib;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.Olap.Mdx.Transformations;
using Calrivex.Lib.Olap.Structure;
using Calrivex.Lib.WinControls;
using Calrivex.Lib.WinControls.Commands;
using Calrivex.Lib.WinControls.Commands.Mdx;
using Calrivex.Lib.WinControls.Viewers;
using NUnit.Framework;

namespace Calrivex.Tests.WinControls
{
    /// <summary>
    /// A report on the sample cube opened in the document host: the engine, with OlapCommandHandler
    /// as its command handler, loads and runs it in the tab's viewer; a drill-down and a swap of
    /// the axes, handed to OlapCommandHandler, change its MDX and run it again there.
    /// </summary>
    [TestFixture, Apartment(ApartmentState.STA)]
    public class AnalysisCenterControlTests
    {
        private const string Mdx = "SELECT {[Measures].[Amount]} ON 0, NON EMPTY {[Geography].[Geography].[Country].Members} ON 1 FROM [Sales]";
        private const string Germany = "[Geography].[Geography].[Country].&[Germany]";

        private OlapCommandHandler handler;

        [SetUp]
        public void StartEngine()
        {
            handler = new OlapCommandHandler();
            RENDARA.Start(handler, note => { });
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
            using (Form form = new Form())
            {
                AnalysisCenterControl center = new AnalysisCenterControl() { Dock = DockStyle.Fill };
                form.Controls.Add(center);
                form.Show();

                center.ShowAnalysis(report);
                OlapTable table = WaitForResult(report, null);
                Assert.That(center.ActiveAnalysis, Is.SameAs(report));
                List<string> countries = WinControlsFixture.KeysWithFacts("Geography", 0);
                Assert.That(table.DataRowCount, Is.EqualTo(countries.Count));

                AnalysisViewerControl viewer = ((AnalysisCanvasControl)center.SelectedViewer).SelectedViewer;
                IOlapStructure structure = (IOlapStructure)report.DataStructure;
                Coord initiator = new Coord(CoordSurface.Rows, 1, "[Geography].[Geography]", "[Geography]", Germany, true, 0, 0, "Germany");
                Coords targets = new Coords();
                targets.Add(new Coord(CoordSurface.Rows, 1, "[Geography].[Geography]", "[Geography]", "[Geography].[Geography].[City]", false, 0, 0, "City"));
                MdxElementOperationCommand drill = new MdxElementOperationCommand(report, MdxElementTransformationType.DrillDownMember, initiator, targets, "Drill down", structure) { Target = viewer };
                Assert.That(handler.HandleCommand(drill), Is.True);
                table = WaitForResult(report, table);
                Assert.That(report.QueryCommand.Code, Does.Contain("Descendants(" + Germany));
                List<string> rows = RowCaptions(table);
                Assert.That(rows, Does.Not.Contain("Germany"));
                Assert.That(rows, Is.SupersetOf(new[] { "Berlin", "Munich" }));
                Assert.That(rows.Count, Is.EqualTo(countries.Count - 1 + 2));

                MdxElementOperationCommand swap = new MdxElementOperationCommand(report, MdxElementTransformationType.SwapAxes, "Swap axes") { Target = viewer };
                Assert.That(handler.HandleCommand(swap), Is.True);
                OlapTable swapped = WaitForResult(report, table);
                Assert.That(report.QueryCommand.Code.IndexOf("[Measures].[Amount]"), Is.GreaterThan(report.QueryCommand.Code.IndexOf("Descendants")));
                Assert.That(swapped.DataRowCount, Is.EqualTo(1));
                Assert.That(swapped.DataColumnCount, Is.EqualTo(rows.Count));
            }
        }

        /// <summary>
        /// Lets the engine and the viewer work until the report holds a result other than the
        /// previous one.
        /// </summary>
        private static OlapTable WaitForResult(Report report, OlapTable previous)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (sw.Elapsed < TimeSpan.FromSeconds(30))
            {
                System.Windows.Forms.Application.DoEvents();
                IDataSource ds = report.Query.DataSource;
                if (ds != null && ds.Data is OlapTable && ds.Data != previous)
                    return (OlapTable)ds.Data;
                Thread.Sleep(20);
            }
            Assert.Fail("The report was not run.");
            return null;
        }

        private static List<string> RowCaptions(OlapTable table)
        {
            List<string> l = new List<string>();
            for (int r = table.HeaderRowCount; r < table.Rows.Count; r++)
                l.Add(((MemberItem)table.Rows[r][0]).Caption);
            return l;
        }
    }
}
