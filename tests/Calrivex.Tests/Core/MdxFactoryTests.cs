using Calrivex.Lib.Factory;
using Calrivex.Lib.Olap.MDX.Generator;
using Calrivex.Lib.Olap.Mdx.Generator;
using Calrivex.Lib.Olap.Structure;
using NUnit.Framework;

namespace Calrivex.Tests.Core
{
    /// <summary>
    /// MdxFactory.GenerateSelect on a designer layout: measures on columns, levels on rows, members
    /// in the slicer.
    /// </summary>
    [TestFixture]
    public class MdxFactoryTests
    {
        private static Level LevelOf(string dimension, string hierarchy, string level)
        {
            Dimension d = new Dimension("[" + dimension + "]", dimension, dimension);
            Hierarchy h = new Hierarchy("[" + dimension + "].[" + hierarchy + "]", hierarchy, hierarchy) { Parent = d };
            Level l = new Level(h.UniqueName + ".[" + level + "]", level, level, 1) { Parent = h };
            return l;
        }

        private static MdxStructure Layout()
        {
            Level measuresLevel = LevelOf("Measures", "Measures", "MeasuresLevel");
            ((Hierarchy)measuresLevel.Parent).UniqueName = "[Measures]";

            MdxStructure mdx = new MdxStructure();
            mdx.Axis0.Add(new MdxDesignElement(new Measure("[Measures].[Sales]", "Sales", "Sales") { Parent = measuresLevel }));
            mdx.Axis0.Add(new MdxDesignElement(new Measure("[Measures].[Qty]", "Qty", "Qty") { Parent = measuresLevel }));
            mdx.Axis1.Add(new MdxDesignElement(LevelOf("Date", "Year", "Year")));
            mdx.Axis1.Add(new MdxDesignElement(LevelOf("Product", "Category", "Category")));
            mdx.From.Add(new MdxDesignElement(MdxDesignElementTypeEnum.Custom, "[Sales]", "Sales"));
            mdx.Where.Add(new MdxDesignElement(new Member("[Geo].[Country].&[DE]", "DE", "DE") { Parent = LevelOf("Geo", "Country", "Country") }));
            return mdx;
        }

        [Test]
        public void GeneratesSelectWithNonEmptyAxesCrossJoinAndSlicer()
        {
            string mdx = new MdxFactory(null).GenerateSelect(Layout()).Code;

            Assert.That(mdx, Is.EqualTo(
                "SELECT\r\n" +
                "NON EMPTY\r\n{\r\n[Measures].[Sales]\r\n,[Measures].[Qty]\r\n}\r\nON 0,\r\n" +
                "NON EMPTY\r\nCrossJoin\r\n(\r\n{\r\n[Date].[Year].[Year].AllMembers\r\n}\r\n, \r\n{\r\n[Product].[Category].[Category].AllMembers\r\n}\r\n)\r\nON 1\r\n" +
                "FROM \r\n[Sales]\r\n\r\n" +
                "WHERE\r\n(\r\n[Geo].[Country].&[DE]\r\n)"));
        }

        [Test]
        public void NestsThreeRowHierarchiesAndAggregatesASlicerHierarchyWithSeveralMembers()
        {
            MdxStructure layout = Layout();
            layout.Axis0.Clear();
            layout.Axis1.Add(new MdxDesignElement(LevelOf("Store", "Store", "Store")));
            Level country = (Level)((Member)((MdxDesignElement)layout.Where[0]).Target).Parent;
            layout.Where.Add(new MdxDesignElement(new Member("[Geo].[Country].&[AT]", "AT", "AT") { Parent = country }));
            layout.Where.Add(new MdxDesignElement(new Member("[Time].[Month].&[1]", "1", "1") { Parent = LevelOf("Time", "Month", "Month") }));

            string mdx = new MdxFactory(null).GenerateSelect(layout).Code;

            Assert.That(mdx, Is.EqualTo(
                "WITH\r\n\r\nMEMBER\r\n[Geo].[Country].[MM-Country]\r\nAS\r\n'\r\nAggregate\r\n(\r\n{\r\n[Geo].[Country].&[DE]\r\n,[Geo].[Country].&[AT]\r\n}\r\n)\r\n'\r\n" +
                "SELECT\r\n{}\r\nON 0,\r\n" +
                "NON EMPTY\r\nCrossJoin\r\n(\r\nCrossJoin\r\n(\r\n{\r\n[Date].[Year].[Year].AllMembers\r\n}\r\n, \r\n{\r\n[Product].[Category].[Category].AllMembers\r\n}\r\n)\r\n, \r\n{\r\n[Store].[Store].[Store].AllMembers\r\n}\r\n)\r\nON 1\r\n" +
                "FROM \r\n[Sales]\r\n\r\n" +
                "WHERE\r\n(\r\n[Geo].[Country].[MM-Country],\r\n{\r\n[Time].[Month].&[1]\r\n}\r\n)"));
        }
    }
}
