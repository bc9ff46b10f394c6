using System.Collections.Generic;
using System.Linq;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Map;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.Olap.Mdx;
using NUnit.Framework;

namespace Calrivex.Tests.WinControls
{
    public partial class MapViewerControlTests
    {
        /// <summary>
        /// Mapped again after a drill from countries to cities under the categories on columns,
        /// each city (which has no keyword yet) keeps every column it heads, not only its first.
        /// </summary>
        [Test]
        public void KeepsEveryColumnOfAMemberMappedWithoutAKeyword()
        {
            Report report = WinControlsFixture.Report("SELECT {[Geography].[Geography].[Country].Members} ON 0 FROM [Sales]");
            report.Execute();
            report.GeoQuery = new GeoQuery(report, "[Geography].[Geography]", null);
            report.QueryCommand = new SimpleMdx("SELECT {[Product].[Categories].[Category].Members} * {[Geography].[Geography].[City].Members} ON 0 FROM [Sales]");
            report.Execute();
            report.GeoQuery.UpdateFromDataSource(report);

            OlapTable table = (OlapTable)report.Data;
            Assert.That(report.GeoQuery.Select(m => m.Caption), Is.SupersetOf(WinControlsFixture.KeysWithFacts("Geography", 1)));
            foreach (GeoMember gm in report.GeoQuery)
            {
                List<int> columns = Enumerable.Range(0, table.Columns.Count).Where(c => table.Rows[table.HeaderRowCount - 1].ItemArray[c] is MemberItem mi && mi.UniqueName == gm.UniqueName).ToList();
                Assert.That(gm.GeoMemberTableLocation, Is.EquivalentTo(columns).And.Count.EqualTo(3), gm.Caption);
            }
        }
    }
}
