using System;
using System.Linq;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Factory;
using Calrivex.Lib.Core;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.Olap.Mdx;
using Calrivex.Lib.Olap.Mdx.Parameters;
using NUnit.Framework;

namespace Calrivex.Tests.Olap
{
    public partial class OlapQueryTests
    {
        /// <summary>
        /// A parameter as Analysis › Add Parameter leaves it when only its value is given (single
        /// substitution, no starting position): the report's query keeps its text and still runs.
        /// </summary>
        [Test, Timeout(60000)]
        public void ParameterWithoutStartingPositionLeavesTheQueryRunnable()
        {
            const string countries = "[Geography].[Geography].[Country].Members";
            string mdx = "SELECT {[Measures].[Amount]} ON 0, {" + countries + "} ON 1 FROM [Sales]";
            QueryParameter parameter = new QueryParameter() { Name = "Rows", DefaultCaption = "Rows", DefaultValue = countries, CurrentValue = countries };
            Query query = new Query((IQueryCommand)new ParameterizedMdx(mdx, new QueryParameters() { parameter }), new XmlaDataProvider(new ConnectionFactory().NewConnection("adomd", OlapServerFixture.AdomdData())));
            Report report = new Report(query);
            parameter.Parent = report;

            report.Query.Execute();

            Assert.That(report.Query.QueryCommand.Code, Is.EqualTo(mdx));
            OlapTable table = report.Query.DataSource == null ? null : report.Query.DataSource.Data as OlapTable;
            Assert.That(table, Is.Not.Null);
            Assert.That(table.DataRowCount, Is.EqualTo(OlapServerFixture.SampleCube().Descendants("Dimension").Single(d => (string)d.Attribute("Name") == "Geography").Elements("M").Count()));
        }

        /// <summary>
        /// A date parameter whose criteria names the month, "MMMM yyyy@TIME@(M-n)", searches for
        /// the month's caption as the cube writes it, e.g. "January 2024".
        /// </summary>
        [Test]
        public void DateCriteriaWithAMonthNameGivesTheMonthCaption()
        {
            DateTime now = DateTime.Now;
            int back = (now.Year - 2024) * 12 + now.Month - 1;
            QueryParameter parameter = new QueryParameter() { Name = "Month", Criteria = "MMMM yyyy@TIME@(M-" + back + ")" };

            Assert.That(parameter.Criteria, Is.EqualTo(new DateTime(2024, 1, 1).ToString("MMMM yyyy")));
        }
    }
}
