using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Factory;
using Calrivex.Lib.Map;
using Calrivex.Lib.Objects;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.Olap.Mdx;
using Calrivex.Lib.Olap.Structure;
using Calrivex.Lib.WinControls.Maps;
using Calrivex.XmlSerialization;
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

        /// <summary>
        /// Mapped with country and state/province levels (here the cities) and no keywords yet, a
        /// calculated member under a country has no parent among the country's children: it gets
        /// a keyword without a country, and the others keep theirs.
        /// </summary>
        [Test]
        public void MapsAMemberWithNoParentOnTheCountryLevel()
        {
            Report report = WinControlsFixture.Report("WITH MEMBER [Geography].[Geography].[Country].&[Germany].[Rest] AS 1 SELECT {[Measures].[Amount]} ON 0, {[Geography].[Geography].[City].&[Berlin], [Geography].[Geography].[Country].&[Germany].[Rest]} ON 1 FROM [Sales]");
            report.Execute();
            Hierarchy geography = ((QueryStructure)report.DataStructure).Cube.Dimensions.SelectMany(d => d.Hierarchies).Single(h => h.UniqueName == "[Geography].[Geography]");
            GeoQuery geo = new GeoQuery(report, "[Geography].[Geography]", new List<MemberGeoInfo>(), geography.Levels.Single(l => l.Name == "Country"), geography.Levels.Single(l => l.Name == "City"));
            Assert.That(geo.Select(m => m.ElementQuery), Is.EquivalentTo(new[] { "Germany,Berlin", ",Rest" }));
        }

        /// <summary>
        /// A map set to the user's own colour ranges (0 ranges) is saved and opened again with
        /// them, not with 3 ranges.
        /// </summary>
        [Test]
        public void KeepsTheUserColourRangesThroughSaveAndLoad()
        {
            Report report = WinControlsFixture.Report(Mdx);
            report.Execute();
            report.GeoQuery = new GeoQuery(report, "[Geography].[Geography]", null);
            report.GeoQuery.PoligonsColorizeRanges = 0;
            report.GeoQuery.PoligonsColorizeUserRanges.Add("Low", 100);
            string path = Path.Combine(Path.GetTempPath(), "calrivex-" + Guid.NewGuid() + ".designer");
            try
            {
                new Serializer().Serialize(report, path);
                GeoQuery back = ((Report)new DocumentFactory().LoadFromFile(new DocumentLocation(path, LocationTypeEnum.Disk))).GeoQuery;
                Assert.That(back.PoligonsColorizeRanges, Is.EqualTo(0));
                Assert.That(back.PoligonsColorizeUserRanges["Low"], Is.EqualTo(100));
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// The map members dialog opens for a report whose last run failed: its query has no
        /// data source, so the table and the cube come from the report itself.
        /// </summary>
        [Test]
        public void TheMapMembersDialogOpensForAReportWhoseQueryHasNoDataSource()
        {
            Report report = WinControlsFixture.Report(Mdx);
            report.Execute();
            report.QueryCommand = new SimpleMdx("SELECT {[Measures].[Amount]} ON 0, {[Geography].[Geography].[Nowhere].Members} ON 1 FROM [Sales]");
            Assert.That(() => report.Execute(), Throws.Exception);
            Assert.That(report.Query.DataSource, Is.Null);
            using (FrmMapToTable frm = new FrmMapToTable(report, false))
            {
                ListView hierarchies = WinControlsFixture.Find<ListView>(frm);
                Assert.That(hierarchies.Items.Cast<ListViewItem>().Select(i => ((HierarchyItem)i.Tag).UniqueName), Does.Contain("[Geography].[Geography]"));
            }
        }
    }
}
