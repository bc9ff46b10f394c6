using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Factory;
using Calrivex.Lib.Olap.Core;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.Olap.Mdx;
using Calrivex.Lib.Olap.Mdx.Generator;
using Calrivex.Lib.Olap.MDX.Generator;
using Calrivex.Lib.Olap.Structure;
using NUnit.Framework;

namespace Calrivex.Tests.Olap
{
    /// <summary>
    /// The functions of the designer's function menus and of the viewer's drills, as MdxFactory
    /// writes them into an analysis (Amount on columns), run by the OLAP stand-in as Analysis
    /// Services runs them; the rows and figures are worked out from the facts of SampleCube.xml.
    /// </summary>
    public partial class OlapQueryTests
    {
        private const string Country = "[Geography].[Geography].[Country]", City = "[Geography].[Geography].[City]";
        private const string Year = "[Date].[Calendar].[Year]", Month = "[Date].[Calendar].[Month]";

        /// <summary>
        /// Amount per country: Croatia 22,878.20, France 19,143.66, Germany 15,745.62, United States
        /// 9,334.20, Italy none; per month of 2023 367.23, 10,185.30, 8,332.10, 12,047.53 and of
        /// 2024 4,144.21, 11,804.59, 7,194.55, 13,026.17.
        /// </summary>
        private static IEnumerable<TestCaseData> SetFunctions()
        {
            // function, its value, the rows (a level or members), the member it is called on (or
            // the rows' hierarchy), the level the function works to, and the rows it gives
            yield return Case(MdxDesignElementTypeEnum.AxisBestN, 2, Country, null, null, "Croatia", "France");
            // with 2024 in the filter, ranked on 2024's Amount (Germany 15,009.61, Croatia 12,104.50)
            TestCaseData filtered = Case(MdxDesignElementTypeEnum.AxisBestN, 2, Country, null, null, "Germany", "Croatia").SetName("AxisBestNInTheFilter");
            filtered.Arguments[5] = Year + ".&[2024]";
            yield return filtered;
            yield return Case(MdxDesignElementTypeEnum.HierarchyWorstN, 3, Country, null, null, "Italy", "United States", "Germany");
            yield return Case(MdxDesignElementTypeEnum.HierarchyBestInPercent, 50, Country, null, null, "Croatia", "France");
            yield return Case(MdxDesignElementTypeEnum.AxisWorstInPercent, 30, Country, null, null, "Italy", "United States", "Germany");
            yield return Case(MdxDesignElementTypeEnum.HierarchyBestInSum, 30000, Country, null, null, "Croatia", "France");
            yield return Case(MdxDesignElementTypeEnum.AxisWorstInSum, 20000, Country, null, null, "Italy", "United States", "Germany");
            yield return Case(MdxDesignElementTypeEnum.HierarchyWithoutEmpties, 0, Country, null, null, "Germany", "France", "United States", "Croatia");
            // (2023-04 has no month a year before: it stands alone)
            yield return Case(MdxDesignElementTypeEnum.HierarchyParalleTimeElements, 1, Month + ".&[2023-04]," + Month + ".&[2024-02]", null, Year, "2023-04", "2023-02", "2024-02");
            yield return Case(MdxDesignElementTypeEnum.ElementFunctionPeriodsToDate, 0, null, Month + ".&[2024-03]", Year, "2024-01", "2024-02", "2024-03");
            yield return Case(MdxDesignElementTypeEnum.ElementFunctionLastPeriods, 3, null, Month + ".&[2024-02]", null, "2023-04", "2024-01", "2024-02");
            yield return Case(MdxDesignElementTypeEnum.ElementFunctionLastSibling, 0, null, City + ".&[Berlin]", null, "Munich");
            yield return Case(MdxDesignElementTypeEnum.ElementFunctionRangeFromLeft, 0, null, Country + ".&[France]", null, "Germany", "France");
            yield return Case(MdxDesignElementTypeEnum.MdxOperationDrillUpMember, 1, City, City + ".&[Berlin]", Country, "Germany", "Paris", "Lyon", "New York", "Chicago", "Zagreb", "Split", "Rome");
            yield return Case(MdxDesignElementTypeEnum.MdxOperationDrillDownSet, 0, Country, Country + ".&[Germany]", City, "Berlin", "Munich");
        }

        private static TestCaseData Case(MdxDesignElementTypeEnum function, decimal value, string rows, string on, string level, params string[] expected)
        {
            return new TestCaseData(function, value, rows, on, level, null, expected).SetName(function.ToString());
        }

        /// <summary>
        /// An axis function goes to the rows' functions, a hierarchy function or a drill to the rows'
        /// hierarchy functions, a member's function is a row of its own; empty rows are shown (the
        /// rows' NON EMPTY is off), so each row the function gives comes back with its member's
        /// Amount (Italy and Rome have none).
        /// </summary>
        [TestCaseSource(nameof(SetFunctions)), Timeout(60000)]
        public void SetFunctionsGiveTheRowsOfAnalysisServices(MdxDesignElementTypeEnum function, decimal value, string rows, string on, string level, string filter, string[] expected)
        {
            Report report = NewAnalysis(OlapServerFixture.AdomdData());
            Cube cube = new CubeFactory().CreateCube(report.Query.Connection);
            MdxStructure layout = ((GeneratedMdx)report.Query.QueryCommand).Structure;
            Measure amount = cube.Measures["[Measures].[Amount]"];
            layout.Axis0.Add(new MdxDesignElement(amount));
            layout.Axis1.ExtendedProperties.SetValue("select_non_empty", false);
            if (rows != null)
                foreach (string row in rows.Split(','))
                    layout.Axis1.Add(new MdxDesignElement(Element(cube, row)));
            if (filter != null)
                layout.Where.Add(new MdxDesignElement(Element(cube, filter)));
            IOlapElement initiator = on != null ? Element(cube, on) : layout.Axis1[0].Hierarchy;
            MdxDesignCollection tuple = new MdxDesignCollection();
            if (function > MdxDesignElementTypeEnum.MdxOperation)
            {
                // as the viewer's drill (MdxElementTransformation.Drill) asks for it
                MdxDesignElement destination = new MdxDesignElement(Element(cube, level));
                destination.Parent = new MdxDesignElement(MdxDesignElementTypeEnum.Custom, on, on);
                tuple.Add(destination);
                layout.Axis1HierarchyFunctions.Add(new MdxFactory(null).GenerateFunction(false, function, layout.Axis1, tuple, value, string.Empty, "NOT", initiator.Hierarchy.UniqueName, null, null));
            }
            else
            {
                // as the function menus of the Manage MDX Functions dialog ask for it
                tuple.Add(new MdxDesignElement(amount));
                if (level != null)
                    tuple.Add(new MdxDesignElement(Element(cube, level)));
                MdxDesignElement fx = new MdxFactory(on != null ? new MdxDesignElement(initiator) : initiator)
                    .GenerateFunction(false, function, layout.Axis1, tuple, value, "BDESC", "=", initiator.Hierarchy.UniqueName, null, null);
                if (function < MdxDesignElementTypeEnum.HierarchyFunction)
                    layout.Axis1Functions.Add(fx);
                else if (function < MdxDesignElementTypeEnum.ElementFunction)
                    layout.Axis1HierarchyFunctions.Add(fx);
                else
                    layout.Axis1.Add(fx);
            }

            report.Query.Execute();

            OlapTable table = (OlapTable)report.Query.DataSource.Data;
            Assert.That(Enumerable.Range(0, table.DataRowCount).Select(r => OlapServerFixture.Key(((MemberItem)table.Rows[table.HeaderRowCount + r][0]).UniqueName)), Is.EqualTo(expected));
            for (int r = 0; r < expected.Length; r++)
                Assert.That(Convert.ToDouble(table.GetValueAt(r, 0).ObjectValue ?? 0.0), Is.EqualTo(AmountUnder(expected[r], filter)).Within(1e-6), expected[r]);
        }

        /// <summary>
        /// Country › Visual totals on Germany and Berlin: Germany shows the total of the rows below
        /// it, Berlin alone, under the caption of the function's pattern.
        /// </summary>
        [Test, Timeout(60000)]
        public void VisualTotalsShowTheTotalOfTheVisibleRows()
        {
            Report report = NewAnalysis(OlapServerFixture.AdomdData());
            Cube cube = new CubeFactory().CreateCube(report.Query.Connection);
            MdxStructure layout = ((GeneratedMdx)report.Query.QueryCommand).Structure;
            Measure amount = cube.Measures["[Measures].[Amount]"];
            layout.Axis0.Add(new MdxDesignElement(amount));
            layout.Axis1.Add(new MdxDesignElement(Element(cube, Country + ".&[Germany]")));
            layout.Axis1.Add(new MdxDesignElement(Element(cube, City + ".&[Berlin]")));
            Hierarchy geography = layout.Axis1[0].Hierarchy;
            layout.Axis1HierarchyFunctions.Add(new MdxFactory(geography).GenerateFunction(false, MdxDesignElementTypeEnum.HierarchyVisualTotals, layout.Axis1, amount, 10m, "BDESC", "=", geography.UniqueName, null));

            report.Query.Execute();

            OlapTable table = (OlapTable)report.Query.DataSource.Data;
            Assert.That(table.DataRowCount, Is.EqualTo(2));
            Assert.That(((MemberItem)table.Rows[table.HeaderRowCount][0]).Caption, Is.EqualTo("Germany * VT"));
            Assert.That(table.GetValueAt(0, 0).DoubleValue, Is.EqualTo(AmountUnder("Berlin")).Within(1e-6));
            Assert.That(((MemberItem)table.Rows[table.HeaderRowCount + 1][0]).Caption, Is.EqualTo("Berlin"));
            Assert.That(table.GetValueAt(1, 0).DoubleValue, Is.EqualTo(AmountUnder("Berlin")).Within(1e-6));
        }

        /// <summary>
        /// Countries alone on rows, Axis Best N (2) on Amount built again with its set, as the
        /// Manage MDX Functions dialog does when a function is edited: the function's MDX gives the
        /// two best countries.
        /// </summary>
        [Test, Timeout(60000)]
        public void FunctionOnTheSetOfOneHierarchyGivesItsRows()
        {
            Report report = NewAnalysis(OlapServerFixture.AdomdData());
            Cube cube = new CubeFactory().CreateCube(report.Query.Connection);
            MdxStructure layout = ((GeneratedMdx)report.Query.QueryCommand).Structure;
            Measure amount = cube.Measures["[Measures].[Amount]"];
            layout.Axis0.Add(new MdxDesignElement(amount));
            layout.Axis1.Add(new MdxDesignElement(Element(cube, Country)));
            Hierarchy geography = layout.Axis1[0].Hierarchy;
            MdxDesignCollection tuple = new MdxDesignCollection();
            tuple.Add(new MdxDesignElement(amount));
            MdxDesignElement fx = new MdxFactory(geography).GenerateFunction(true, MdxDesignElementTypeEnum.AxisBestN, layout.Axis1, tuple, 2m, "BDESC", "=", geography.UniqueName, null, null);

            OlapTable table = (OlapTable)report.Query.Connection.Execute(new SimpleMdx("SELECT {[Measures].[Amount]} ON 0, " + fx.Code + " ON 1 FROM [Sales]")).Data;

            Assert.That(Enumerable.Range(0, table.DataRowCount).Select(r => OlapServerFixture.Key(((MemberItem)table.Rows[table.HeaderRowCount + r][0]).UniqueName)),
                Is.EqualTo(new[] { "Croatia", "France" }), fx.Code);
        }

        private static IEnumerable<TestCaseData> MeasureFunctions()
        {
            // the function on Amount and its figure in month i (0 to 7: 2023-01 to 2024-04) of the
            // monthly amounts a
            yield return MeasureCase(MdxDesignElementTypeEnum.ElementFunctionMeasureAccuValueYTD, (a, i) => a.Skip(i / 4 * 4).Take(i % 4 + 1).Sum());
            yield return MeasureCase(MdxDesignElementTypeEnum.ElementFunctionMeasureAvgValueYTD, (a, i) => a.Skip(i / 4 * 4).Take(i % 4 + 1).Average());
            yield return MeasureCase(MdxDesignElementTypeEnum.ElementFunctionMeasureAccuValueLevelUp, (a, i) => a.Skip(i / 4 * 4).Take(i % 4 + 1).Sum());
            yield return MeasureCase(MdxDesignElementTypeEnum.ElementFunctionMeasureParallelInTime, (a, i) => i < 4 ? (double?)null : (a[i] - a[i - 4]) / a[i - 4]);
        }

        private static TestCaseData MeasureCase(MdxDesignElementTypeEnum function, Func<double[], int, double?> expected)
        {
            return new TestCaseData(function, expected).SetName(function.ToString());
        }

        /// <summary>
        /// Amount › Measure › accumulated, average or parallel time value, with the months on rows:
        /// the function's member is a column beside Amount (empty where there is no figure).
        /// </summary>
        [TestCaseSource(nameof(MeasureFunctions)), Timeout(60000)]
        public void MeasureFunctionsGiveTheFiguresOfAnalysisServices(MdxDesignElementTypeEnum function, Func<double[], int, double?> expected)
        {
            Report report = NewAnalysis(OlapServerFixture.AdomdData());
            Cube cube = new CubeFactory().CreateCube(report.Query.Connection);
            MdxStructure layout = ((GeneratedMdx)report.Query.QueryCommand).Structure;
            MdxDesignElement amount = new MdxDesignElement(cube.Measures["[Measures].[Amount]"]);
            layout.Axis0.Add(amount);
            layout.Axis1.Add(new MdxDesignElement(Element(cube, Month)));
            MdxDesignCollection tuple = new MdxDesignCollection();
            tuple.Add(new MdxDesignElement(Element(cube, Year)));
            layout.Axis0.Add(new MdxFactory(amount).GenerateFunction(false, function, layout.Axis0, tuple, 0m, "BDESC", "=", "[Date].[Calendar]", null, null));

            report.Query.Execute();

            OlapTable table = (OlapTable)report.Query.DataSource.Data;
            string[] months = OlapServerFixture.SampleCube().Elements("Dimension").First(d => (string)d.Attribute("Name") == "Date")
                .Elements("M").Elements("M").Select(m => (string)m.Attribute("Key")).ToArray();
            double[] amounts = months.Select(m => AmountUnder(m)).ToArray();
            Assert.That(table.DataRowCount, Is.EqualTo(months.Length));
            Assert.That(table.DataColumnCount, Is.EqualTo(2));
            for (int r = 0; r < months.Length; r++)
            {
                Assert.That(OlapServerFixture.Key(((MemberItem)table.Rows[table.HeaderRowCount + r][0]).UniqueName), Is.EqualTo(months[r]));
                double? figure = expected(amounts, r);
                if (figure == null)
                    Assert.That(table.GetValueAt(r, 1).ObjectValue, Is.Null, months[r]);
                else
                    Assert.That(table.GetValueAt(r, 1).DoubleValue, Is.EqualTo(figure.Value).Within(1e-6), months[r]);
            }
        }

        /// <summary>
        /// Ascendants of Berlin: Berlin, Germany and the All member, each with its Amount. The MDX is
        /// given here without the Order the function menu puts around it.
        /// </summary>
        [Test, Timeout(60000)]
        public void AscendantsListTheMemberAndItsAncestors()
        {
            IConnection connection = new ConnectionFactory().NewConnection("adomd", OlapServerFixture.AdomdData());

            OlapTable table = (OlapTable)connection.Execute(new SimpleMdx("SELECT {[Measures].[Amount]} ON 0, Ascendants(" + City + ".&[Berlin]) ON 1 FROM [Sales]")).Data;

            Assert.That(Enumerable.Range(0, table.DataRowCount).Select(r => ((MemberItem)table.Rows[table.HeaderRowCount + r][0]).UniqueName),
                Is.EqualTo(new[] { City + ".&[Berlin]", Country + ".&[Germany]", "[Geography].[Geography].[All]" }));
            Assert.That(table.GetValueAt(0, 0).DoubleValue, Is.EqualTo(AmountUnder("Berlin")).Within(1e-6));
            Assert.That(table.GetValueAt(1, 0).DoubleValue, Is.EqualTo(AmountUnder("Germany")).Within(1e-6));
            Assert.That(table.GetValueAt(2, 0).DoubleValue, Is.EqualTo(OlapServerFixture.SampleCube().Elements("Fact").Sum(f => (double)f.Attribute("Amount"))).Within(1e-6));
        }

        /// <summary>A level of the cube, or a member of one such as [Date].[Calendar].[Month].&amp;[2024-03].</summary>
        private static IOlapElement Element(Cube cube, string uniqueName)
        {
            int key = uniqueName.IndexOf(".&[", StringComparison.Ordinal);
            string levelName = key < 0 ? uniqueName : uniqueName.Substring(0, key);
            string[] parts = levelName.Split(new[] { "].[" }, StringSplitOptions.None);
            Level level = cube[parts[0] + "]"][parts[0] + "].[" + parts[1] + "]"][levelName];
            if (key < 0)
                return level;
            string name = OlapServerFixture.Key(uniqueName);
            return new Member(uniqueName, name, name) { Parent = level };
        }

        /// <summary>The Amount of the facts under the member of a key (of any dimension) in SampleCube.xml.</summary>
        private static double AmountUnder(string key, string filter = null)
        {
            XElement cube = OlapServerFixture.SampleCube();
            Func<string, Func<XElement, bool>> under = k =>
            {
                HashSet<string> keys = new HashSet<string>(cube.Descendants("M").Where(m => (string)m.Attribute("Key") == k).DescendantsAndSelf("M").Select(m => (string)m.Attribute("Key")));
                return f => new[] { "Date", "Product", "Geography" }.Any(d => keys.Contains((string)f.Attribute(d)));
            };
            Func<XElement, bool> inKey = under(key), inFilter = filter == null ? (f => true) : under(OlapServerFixture.Key(filter));
            return cube.Elements("Fact").Where(f => inKey(f) && inFilter(f)).Sum(f => (double)f.Attribute("Amount"));
        }
    }
}
