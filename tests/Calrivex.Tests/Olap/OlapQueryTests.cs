using System;
using System.Collections.Generic;
using Calrivex.Lib;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Factory;
using Calrivex.Lib.Olap;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.Olap.Mdx;
using Calrivex.Lib.Olap.Mdx.Generator;
using Calrivex.Lib.Olap.MDX.Generator;
using Calrivex.Lib.Olap.Structure;
using Calrivex.Lib.WinControls.Forms;
using NUnit.Framework;

namespace Calrivex.Tests.Olap
{
    /// <summary>
    /// Analyses run against the OLAP stand-in: the MDX the program generates for a layout comes back
    /// as an OlapTable whose cells are the sums of the cube's fact rows; a bad MDX is an error.
    /// </summary>
    [TestFixture]
    public partial class OlapQueryTests
    {
        [OneTimeSetUp]
        public void StartEngine()
        {
            // DocumentFactory reads the engine's settings, as in the program after its start.
            RENDARA.Start(null, null);
        }

        [OneTimeTearDown]
        public void StopEngine()
        {
            RENDARA.Stop();
        }

        private static IEnumerable<IConnection> Connections()
        {
            return OlapServerFixture.Connections();
        }

        /// <summary>
        /// A new analysis (the new-analysis dialog's DocumentFactory: OlapConnection with ADOMDDataProvider, or
        /// SoapConnection with XmlaDataProvider) laid out with Year and Country on rows and Amount on columns:
        /// one row per non-empty pair, each cell its fact sum.
        /// </summary>
        [TestCaseSource(nameof(Connections))]
        public void NewAnalysisWithTwoHierarchiesOnRowsSumsTheFacts(IConnection source)
        {
            Report report = NewAnalysis(source.ConnectionData);
            Cube cube = new CubeFactory().CreateCube(report.Query.Connection);
            MdxStructure layout = ((GeneratedMdx)report.Query.QueryCommand).Structure;
            layout.Axis0.Add(new MdxDesignElement(cube.Measures["[Measures].[Amount]"]));
            layout.Axis1.Add(new MdxDesignElement(cube["[Date]"]["[Date].[Calendar]"]["[Date].[Calendar].[Year]"]));
            layout.Axis1.Add(new MdxDesignElement(cube["[Geography]"]["[Geography].[Geography]"]["[Geography].[Geography].[Country]"]));

            report.Query.Execute();

            OlapTable table = (OlapTable)report.Query.DataSource.Data;
            Dictionary<Tuple<string, string>, double> sums = OlapServerFixture.Sums("Amount", "Date", "Geography");
            Assert.That(table.DataRowCount, Is.EqualTo(sums.Count));
            Assert.That(table.DataColumnCount, Is.EqualTo(1));
            for (int r = 0; r < table.DataRowCount; r++)
            {
                string year = ((MemberItem)table.Rows[table.HeaderRowCount + r][0]).UniqueName;
                string country = ((MemberItem)table.Rows[table.HeaderRowCount + r][1]).UniqueName;
                Tuple<string, string> key = Tuple.Create(OlapServerFixture.Key(year), OlapServerFixture.Key(country));
                Assert.That(table.GetValueAt(r, 0).DoubleValue, Is.EqualTo(sums[key]).Within(1e-6), year + " " + country);
            }
        }

        /// <summary>
        /// A new analysis as the program makes one: the new-analysis dialog lists the engine's
        /// connections and asks DocumentFactory for the analysis.
        /// </summary>
        private static Report NewAnalysis(IConnectionData connection)
        {
            RENDARA.Repository.Put(connection);
            try
            {
                using (FrmAnalysisProperties dialog = new FrmAnalysisProperties())
                {
                    dialog.Show();
                    dialog.ConnectionData = connection;
                    return (Report)dialog.Analysis;
                }
            }
            finally
            {
                RENDARA.Repository.Delete(connection);
            }
        }

        [TestCaseSource(nameof(Connections))]
        public void BadMdxIsAnError(IConnection connection)
        {
            Assert.That(() => connection.Execute(new SimpleMdx("SELECT {[Measures].[Profit]} ON 0 FROM [Sales]")),
                Throws.InstanceOf<Exception>().With.Message.Contains("[Profit]"));
        }
    }
}
