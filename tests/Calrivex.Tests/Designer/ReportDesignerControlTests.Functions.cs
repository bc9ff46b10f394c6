using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.Olap.Mdx.Generator;
using Calrivex.Lib.WinControls.Commands;
using Calrivex.Lib.WinControls.Designer;
using Calrivex.Lib.WinControls.Forms;
using Calrivex.Tests.WinControls;
using NUnit.Framework;

namespace Calrivex.Tests.Designer
{
    public partial class ReportDesignerControlTests
    {
        /// <summary>
        /// Axis › Add axis function › Best N with Value 2 keeps the two countries of the most Amount.
        /// </summary>
        [Test, Timeout(120000)]
        public void AxisBestNOfTheRowsKeepsTheTwoBestCountries()
        {
            List<string> rows = RowsWithFunction(tree => tree.Nodes[0], "miAddAxis", MdxDesignElementTypeEnum.AxisBestN);
            Assert.That(rows, Is.EqualTo(new[] { "Croatia 22,878.20", "France 19,143.66" }));
        }

        /// <summary>
        /// Country › Add hierarchy function › Best N with Value 2 keeps the same two countries.
        /// </summary>
        [Test, Timeout(120000)]
        public void HierarchyBestNOfCountryKeepsTheTwoBestCountries()
        {
            List<string> rows = RowsWithFunction(tree => tree.Nodes[0].LastNode.FirstNode, "miAddHierarchy", MdxDesignElementTypeEnum.HierarchyBestN);
            Assert.That(rows, Is.EqualTo(new[] { "Croatia 22,878.20", "France 19,143.66" }));
        }

        /// <summary>
        /// Country › Add element function › Aggregate adds the countries' total as a row.
        /// </summary>
        [Test, Timeout(120000)]
        public void ElementAggregateOfCountryShowsTheCountriesTotal()
        {
            List<string> rows = RowsWithFunction(tree => tree.Nodes[0].LastNode.FirstNode, "miAddElement", MdxDesignElementTypeEnum.ElementAggregate);
            Assert.That(rows, Does.Contain("Agg Country 67,101.68"));
        }

        /// <summary>
        /// Amount on Columns and Country on Rows, then the Rows list's Manual Functions: the tree
        /// node's right-click menu adds the function, its editor gets Value 2, Select, then OK. The
        /// rows of the run that follows, as caption and value.
        /// </summary>
        List<string> RowsWithFunction(Func<TreeView, TreeNode> node, string menu, MdxDesignElementTypeEnum function)
        {
            return Rows(TableWithFunction("[Geography].[Geography].[Country]", node, menu, function,
                dialog => WinControlsFixture.Find<NumericUpDown>(dialog).Value = 2));
        }

        /// <summary>
        /// Amount on Columns and the element on Rows, then the Rows (with columns, the Columns)
        /// list's Manual Functions: the tree node's right-click menu adds the function (found in
        /// the menu's submenus too), edit sets its editor, Select, then OK. The table of the run
        /// that follows.
        /// </summary>
        OlapTable TableWithFunction(string rows, Func<TreeView, TreeNode> node, string menu, MdxDesignElementTypeEnum function, Action<FrmManageMdxFunctions> edit, bool columns = false)
        {
            Report report = NewAnalysis();
            MdxElementListControl lists = designer.AnalysisCenterControl.SelectedElementList;
            Drop("[Measures].[Amount]", lists.Axis0Ctrl);
            Drop(rows, lists.Axis1Ctrl);
            WaitFor(() => { lock (handled) return handled.OfType<RequeryCommand>().Count() == 2; });
            Exception failed = null;
            using (Timer answer = new Timer() { Interval = 100 })
            {
                // The dialog is worked on the window's thread, in its modal loop.
                answer.Tick += (s, e) =>
                {
                    FrmManageMdxFunctions dialog = Application.OpenForms.OfType<FrmManageMdxFunctions>().FirstOrDefault();
                    if (dialog == null)
                        return;
                    answer.Stop();
                    try
                    {
                        TreeView tree = WinControlsFixture.Find<TreeView>(dialog);
                        TreeNode target = node(tree);
                        typeof(TreeView).GetMethod("OnNodeMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree,
                            new object[] { new TreeNodeMouseClickEventArgs(target, MouseButtons.Right, 1, target.Bounds.X + 2, target.Bounds.Y + 2) });
                        ToolStripMenuItem add = (ToolStripMenuItem)typeof(FrmManageMdxFunctions).GetField(menu, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                        // Mono's Find does not look into a submenu's submenus (Measure › Accumulated Values).
                        Func<ToolStripItemCollection, IEnumerable<ToolStripItem>> all = null;
                        all = items => items.OfType<ToolStripMenuItem>().SelectMany(i => all(i.DropDownItems).Concat(new[] { i }));
                        all(add.DropDownItems).First(i => i.Name == function.ToString()).PerformClick();
                        edit(dialog);
                        WinControlsFixture.FindAll<Button>(dialog).First(b => b.Text == "Select").PerformClick();
                        WinControlsFixture.FindAll<Button>(dialog).First(b => b.Text == "OK").PerformClick();
                    }
                    catch (Exception ex)
                    {
                        failed = ex;
                        dialog.Close();
                    }
                };
                answer.Start();
                WinControlsFixture.Find<ListView>(columns ? lists.Axis0Ctrl : lists.Axis1Ctrl).ContextMenuStrip.Items[3].PerformClick();
            }
            if (failed != null)
                throw failed;
            // The engine tells an error box's error; it fails the wait.
            WaitFor(() => { lock (handled) return handled.OfType<RequeryCommand>().Count() == 3; });
            lock (errors)
                Assert.That(errors, Is.Empty);
            return (OlapTable)report.Query.DataSource.Data;
        }

        /// <summary>
        /// The table's rows, as caption and each column's value.
        /// </summary>
        static List<string> Rows(OlapTable table)
        {
            return Enumerable.Range(0, table.DataRowCount).Select(r => ((MemberItem)table.Rows[table.HeaderRowCount + r][0]).Caption
                + string.Concat(Enumerable.Range(0, table.DataColumnCount).Select(c => " " + table.GetValueAt(r, c).DoubleValue.ToString("#,0.00", CultureInfo.InvariantCulture)))).ToList();
        }
    }
}
