using System.Collections.Generic;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.Olap.Mdx.Generator;
using NUnit.Framework;

namespace Calrivex.Tests.Designer
{
    public partial class ReportDesignerControlTests
    {
        /// <summary>
        /// Months on Rows, the Columns list's Amount › Add element function › Measure › Accumulated
        /// or Average Values: the function's calculated measure is a column beside Amount, with the
        /// year's figures up to the month, summed (Annual) or averaged (One Level Up).
        /// </summary>
        [TestCase(MdxDesignElementTypeEnum.ElementFunctionMeasureAccuValueYTD, "Amount (Sum-YTD)", "15,948.80", "23,143.35")]
        [TestCase(MdxDesignElementTypeEnum.ElementFunctionMeasureAvgValueLevelUp, "Amount (Avg-ALL)", "7,974.40", "7,714.45")]
        [Timeout(120000)]
        public void MeasureFunctionOfAmountShowsTheYearsFiguresUpToTheMonth(MdxDesignElementTypeEnum function, string caption, string february, string march)
        {
            OlapTable table = TableWithFunction("[Date].[Calendar].[Month]", tree => tree.Nodes[0].LastNode.FirstNode, "miAddElement", function, dialog => { }, true);
            Assert.That(((MeasureItem)table.Rows[0][table.HeaderColumnCount + 1]).Caption, Is.EqualTo(caption));
            Assert.That(Rows(table), Does.Contain("February 2024 11,804.59 " + february).And.Contain("March 2024 7,194.55 " + march));
        }

        /// <summary>
        /// The member March 2024 on Rows › Add element function › Ascendants adds the All member, its
        /// year and itself as rows, from the top down.
        /// </summary>
        [Test, Timeout(120000)]
        public void AscendantsOfAMonthAddAllAndItsYearFromTheTop()
        {
            List<string> rows = Rows(TableWithFunction("[Date].[Calendar].[Month].&[2024-03]", tree => tree.Nodes[0].LastNode.FirstNode, "miAddElement", MdxDesignElementTypeEnum.ElementFunctionAscendants, dialog => { }));
            Assert.That(rows, Is.EqualTo(new[] { "March 2024 7,194.55", "All 67,101.68", "2024 36,169.52", "March 2024 7,194.55" }));
        }
    }
}
