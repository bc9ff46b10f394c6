using System;
using System.Collections.Generic;
using System.Linq;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Factory;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.Olap.Mdx;
using Calrivex.Lib.Olap.Mdx.Generator;
using Calrivex.Lib.Olap.MDX.Generator;
using Calrivex.Lib.Olap.Structure;
using NUnit.Framework;

namespace Calrivex.Tests.Olap
{
    public partial class OlapQueryTests
    {
        /// <summary>
        /// Amount › Measure › Sum-YTD and Amount › Measure › Parallel Time side by side, months on
        /// rows: both members come back, each with its own figures.
        /// </summary>
        [Test, Timeout(60000)]
        public void YearToDateAndParallelTimeOfOneMeasureGoSideBySide()
        {
            Report report = NewAnalysis(OlapServerFixture.AdomdData());
            Cube cube = new CubeFactory().CreateCube(report.Query.Connection);
            MdxStructure layout = ((GeneratedMdx)report.Query.QueryCommand).Structure;
            MdxDesignElement amount = new MdxDesignElement(cube.Measures["[Measures].[Amount]"]);
            layout.Axis0.Add(amount);
            layout.Axis1.Add(new MdxDesignElement(Element(cube, Month)));
            foreach (MdxDesignElementTypeEnum function in new[] { MdxDesignElementTypeEnum.ElementFunctionMeasureAccuValueYTD, MdxDesignElementTypeEnum.ElementFunctionMeasureParallelInTime })
            {
                MdxDesignCollection tuple = new MdxDesignCollection();
                tuple.Add(new MdxDesignElement(Element(cube, Year)));
                layout.Axis0.Add(new MdxFactory(amount).GenerateFunction(false, function, layout.Axis0, tuple, 0m, "BDESC", "=", "[Date].[Calendar]", null, null));
            }

            report.Query.Execute();

            OlapTable table = (OlapTable)report.Query.DataSource.Data;
            double[] a = Enumerable.Range(0, 8).Select(i => AmountUnder((2023 + i / 4) + "-0" + (i % 4 + 1))).ToArray();
            Assert.That(table.DataRowCount, Is.EqualTo(8), table.ErrorMessage);
            Assert.That(table.DataColumnCount, Is.EqualTo(3));
            for (int r = 0; r < 8; r++)
            {
                Assert.That(table.GetValueAt(r, 1).DoubleValue, Is.EqualTo(a.Skip(r / 4 * 4).Take(r % 4 + 1).Sum()).Within(1e-6), "YTD " + r);
                if (r >= 4)
                    Assert.That(table.GetValueAt(r, 2).DoubleValue, Is.EqualTo((a[r] - a[r - 4]) / a[r - 4]).Within(1e-6), "parallel " + r);
            }
        }

        /// <summary>
        /// Country › Filter (Amount &gt; 15,000.50) and Country › Best in percent (50.5 %) typed in
        /// the function editor under German settings: the countries over the value, the best
        /// countries that make up the share.
        /// </summary>
        [TestCase(MdxDesignElementTypeEnum.HierarchyFilter, ">", "15000.5", "Germany", "France", "Croatia")]
        [TestCase(MdxDesignElementTypeEnum.HierarchyBestInPercent, "=", "50.5", "Croatia", "France")]
        [SetCulture("de-DE"), Timeout(60000)]
        public void FractionalValueOfAFunctionUnderACommaCulture(MdxDesignElementTypeEnum function, string operation, string value, params string[] expected)
        {
            Report report = NewAnalysis(OlapServerFixture.AdomdData());
            Cube cube = new CubeFactory().CreateCube(report.Query.Connection);
            MdxStructure layout = ((GeneratedMdx)report.Query.QueryCommand).Structure;
            Measure amount = cube.Measures["[Measures].[Amount]"];
            layout.Axis0.Add(new MdxDesignElement(amount));
            layout.Axis1.ExtendedProperties.SetValue("select_non_empty", false);
            layout.Axis1.Add(new MdxDesignElement(Element(cube, Country)));
            Hierarchy geography = layout.Axis1[0].Hierarchy;
            MdxDesignCollection tuple = new MdxDesignCollection();
            tuple.Add(new MdxDesignElement(amount));
            decimal p = decimal.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
            layout.Axis1HierarchyFunctions.Add(new MdxFactory(geography).GenerateFunction(false, function, layout.Axis1, tuple, p, "BDESC", operation, geography.UniqueName, null, null));

            report.Query.Execute();

            OlapTable table = (OlapTable)report.Query.DataSource.Data;
            Assert.That(Enumerable.Range(0, table.DataRowCount).Select(r => OlapServerFixture.Key(((MemberItem)table.Rows[table.HeaderRowCount + r][0]).UniqueName)), Is.EqualTo(expected), table.ErrorMessage);
        }

        /// <summary>
        /// Years with their MEMBER_KEY property on columns and the countries on rows: the table
        /// has every country with its Amount in each year.
        /// </summary>
        [Test, Timeout(60000)]
        public void MemberPropertiesOnColumnsKeepTheRows()
        {
            IConnection connection = new ConnectionFactory().NewConnection("adomd", OlapServerFixture.AdomdData());

            OlapTable table = (OlapTable)connection.Execute(new SimpleMdx("SELECT " + Year + ".Members DIMENSION PROPERTIES MEMBER_KEY ON 0, " + Country + ".Members ON 1 FROM [Sales]")).Data;

            Assert.That(table.ErrorMessage, Is.Null.Or.Empty);
            string[] countries = { "Germany", "France", "United States", "Croatia", "Italy" };
            Assert.That(Enumerable.Range(0, table.DataRowCount).Select(r => ((MemberItem)table.Rows[table.HeaderRowCount + r][0]).Caption), Is.EqualTo(countries));
            Dictionary<Tuple<string, string>, double> sums = OlapServerFixture.Sums("Amount", "Date", "Geography");
            for (int r = 0; r < countries.Length; r++)
                for (int c = 0; c < 2; c++)
                {
                    Tuple<string, string> key = Tuple.Create((2023 + c).ToString(), countries[r]);
                    Assert.That(Convert.ToDouble(table.GetValueAt(r, c).ObjectValue ?? 0.0), Is.EqualTo(sums.ContainsKey(key) ? sums[key] : 0.0).Within(1e-6), countries[r] + " " + key.Item1);
                }
        }
    }
}
