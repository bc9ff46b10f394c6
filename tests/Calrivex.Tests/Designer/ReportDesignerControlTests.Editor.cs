using System.Linq;
using System.Windows.Forms;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.Olap.Mdx.Generator;
using Calrivex.Lib.Olap.Structure;
using Calrivex.Lib.WinControls.Forms;
using Calrivex.Tests.WinControls;
using NUnit.Framework;

namespace Calrivex.Tests.Designer
{
    public partial class ReportDesignerControlTests
    {
        private const string March2024 = "[Date].[Calendar].[Month].&[2024-03]", Country = "[Geography].[Geography].[Country]";

        /// <summary>
        /// A function whose generator reads a level, or members, of its hierarchy from its tuple,
        /// added on the element on Rows (or the Rows axis) with Value 1 and the level or members
        /// chosen in the function editor.
        /// </summary>
        [TestCase(March2024, "miAddElement", MdxDesignElementTypeEnum.ElementFunctionPeriodsToDate, "Year",
            "March 2024 7,194.55", "January 2024 4,144.21", "February 2024 11,804.59", "March 2024 7,194.55")]
        [TestCase(March2024, "miAddElement", MdxDesignElementTypeEnum.ElementFunctionParallelPeriods, "Year", "March 2024 7,194.55", "March 2023 8,332.10", "March 2024 7,194.55")]
        [TestCase(March2024, "miAddElement", MdxDesignElementTypeEnum.ElementParalleTimeElements, "Year", "March 2024 7,194.55", "March 2023 8,332.10", "March 2024 7,194.55")]
        [TestCase(March2024, "miAddHierarchy", MdxDesignElementTypeEnum.HierarchyParalleTimeElements, "Year", "March 2023 8,332.10", "March 2024 7,194.55")]
        [TestCase("[Date].[Calendar].[Year].&[2024]", "miAddElement", MdxDesignElementTypeEnum.ElementFunctionDescendants, "Month",
            "2024 36,169.52", "January 2024 4,144.21", "February 2024 11,804.59", "March 2024 7,194.55", "April 2024 13,026.17")]
        [TestCase("[Date].[Calendar].[Year]", "miAddHierarchy", MdxDesignElementTypeEnum.HierarchyDrillDownLevel, "Month", "January 2023 367.23", "February 2023 10,185.30",
            "March 2023 8,332.10", "April 2023 12,047.53", "January 2024 4,144.21", "February 2024 11,804.59", "March 2024 7,194.55", "April 2024 13,026.17")]
        [TestCase(Country, "miAddHierarchy", MdxDesignElementTypeEnum.HierarchyRemoveMembers, "Germany", "France 19,143.66", "United States 9,334.20", "Croatia 22,878.20")]
        [TestCase(Country, "miAddAxis", MdxDesignElementTypeEnum.AxisRemoveMembers, "Germany", "France 19,143.66", "United States 9,334.20", "Croatia 22,878.20")]
        [TestCase(Country, "miAddHierarchy", MdxDesignElementTypeEnum.HierarchyIsolateMembers, "Germany,France", "Germany 15,745.62", "France 19,143.66")]
        [TestCase(Country, "miAddAxis", MdxDesignElementTypeEnum.AxisIsolateMembers, "Germany,France", "Germany 15,745.62", "France 19,143.66")]
        [Timeout(120000)]
        public void FunctionTakesTheLevelOrMembersChosenInTheEditor(string rows, string menu, MdxDesignElementTypeEnum function, string chosen, params string[] expected)
        {
            OlapTable table = TableWithFunction(rows, tree => menu == "miAddAxis" ? tree.Nodes[0] : tree.Nodes[0].LastNode.FirstNode, menu, function, dialog => Choose(dialog, chosen));
            Assert.That(Rows(table), Is.EqualTo(expected));
        }

        /// <summary>
        /// Months on Rows, then on Columns Amount › Measure › Parallel Time with the Year level:
        /// each month's change on the same month a year before.
        /// </summary>
        [Test, Timeout(120000)]
        public void MeasureParallelTimeGivesTheChangeOnTheYearBefore()
        {
            OlapTable table = TableWithFunction("[Date].[Calendar].[Month]", tree => tree.Nodes[0].LastNode.FirstNode, "miAddElement",
                MdxDesignElementTypeEnum.ElementFunctionMeasureParallelInTime, dialog => Choose(dialog, "Year"), true);
            int february = Rows(table).FindIndex(r => r.StartsWith("February 2024 "));
            Assert.That(new[] { table.GetValueAt(february, 1).FormattedValue, table.GetValueAt(february + 1, 1).FormattedValue }, Is.EqualTo(new[] { "15.90%", "-13.65%" }));
        }

        /// <summary>
        /// Period to Date on March 2024 with the Year level, selected again in the tree after
        /// Select: the editor shows the Year level.
        /// </summary>
        [Test, Timeout(120000)]
        public void FunctionSelectedAgainShowsTheChosenLevel()
        {
            string shown = null;
            TableWithFunction(March2024, tree => tree.Nodes[0].LastNode.FirstNode, "miAddElement", MdxDesignElementTypeEnum.ElementFunctionPeriodsToDate, dialog =>
            {
                Choose(dialog, "Year");
                WinControlsFixture.FindAll<Button>(dialog).First(b => b.Text == "Select").PerformClick();
                TreeView tree = WinControlsFixture.Find<TreeView>(dialog);
                TreeNode function = tree.SelectedNode;
                tree.SelectedNode = tree.Nodes[0];
                tree.SelectedNode = function;
                shown = ((Level)WinControlsFixture.FindAll<ComboBox>(dialog).Single(c => c.Items.OfType<Level>().Any()).SelectedItem).Caption;
            });
            Assert.That(shown, Is.EqualTo("Year"));
        }

        /// <summary>
        /// In the function editor: Value 1, and the level, or else the members, of the captions.
        /// </summary>
        static void Choose(FrmManageMdxFunctions dialog, string captions)
        {
            WinControlsFixture.Find<NumericUpDown>(dialog).Value = 1;
            CheckedListBox members = WinControlsFixture.Find<CheckedListBox>(dialog);
            foreach (string caption in captions.Split(','))
            {
                ComboBox levels = WinControlsFixture.FindAll<ComboBox>(dialog).FirstOrDefault(c => c.Items.OfType<Level>().Any(l => l.Caption == caption));
                if (levels != null)
                    levels.SelectedItem = levels.Items.OfType<Level>().First(l => l.Caption == caption);
                else
                    members.SetItemChecked(members.Items.IndexOf(members.Items.OfType<Member>().First(m => m.Caption == caption)), true);
            }
        }
    }
}
