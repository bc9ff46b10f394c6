using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.WinControls;
using Calrivex.Lib.WinControls.Finders;
using Calrivex.Lib.WinControls.Table;
using Calrivex.Lib.WinControls.Viewers;
using Calrivex.Merlin;
using NUnit.Framework;

namespace Calrivex.Tests.App
{
    public partial class AnalysisCenterTests
    {
        /// <summary>
        /// Swap Axes from the table's pop-up menu swaps once (not twice, back again): the countries
        /// go to the columns and Amount to the rows.
        /// </summary>
        [Test, Timeout(120000)]
        public void PopUpCommandRunsOnce()
        {
            AnalysisCenterControl center = Field<AnalysisCenterControl>("analysisCenterControl1");
            OlapTable table = OpenReport(center);
            OlapTableControl grid = WinControls.WinControlsFixture.Find<ReportViewerControl>(center).Table;
            PopUp(grid, grid.RowsDataFirst, grid.ColumnsDataFirst, Calrivex.i18n.Language.WINCTRL_AnalVwCtrl_SwpAxs);
            OlapTable swapped = Settled(center, table);
            Assert.That(swapped.DataRowCount, Is.EqualTo(1));
            Assert.That(swapped.DataColumnCount, Is.GreaterThanOrEqualTo(table.DataRowCount));
        }

        /// <summary>
        /// The result once a new one came and no other follows for two seconds.
        /// </summary>
        private static OlapTable Settled(AnalysisCenterControl center, OlapTable previous)
        {
            OlapTable result = WaitForResult(center, previous);
            System.Diagnostics.Stopwatch quiet = System.Diagnostics.Stopwatch.StartNew();
            while (quiet.Elapsed < System.TimeSpan.FromSeconds(2))
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(20);
                OlapTable now = (OlapTable)((Report)center.ActiveAnalysis).Query.DataSource.Data;
                if (now != result)
                {
                    result = now;
                    quiet.Restart();
                }
            }
            return result;
        }

        private OlapTable OpenReport(AnalysisCenterControl center)
        {
            RepositoryExplorerControl explorer = Field<RepositoryExplorerControl>("repositoryExplorerControl1");
            RootNode root = explorer.NeoRepository.Settings.Single();
            Node node = ((Node)explorer.NeoRepository.Open(root)).Single(n => n.Caption == "Sales by country");
            explorer.OpenNode(node);
            return WaitForResult(center, null);
        }

        /// <summary>
        /// A right click on the table's cell and a click on the pop-up menu's item of the caption.
        /// </summary>
        private static void PopUp(OlapTableControl grid, int row, int col, string caption)
        {
            grid.Select(row, col, row, col);
            OlapPopUpMenu menu = (OlapPopUpMenu)grid.PopMenu;
            menu.Show(grid, row, col, grid.PointToScreen(Point.Empty));
            ToolStripItem item = Items(menu.Menu.Items).First(i => i.Text == caption);
            Assert.That(item.Enabled, Is.True, caption);
            menu.Menu.Close();
            item.PerformClick();
            System.Windows.Forms.Application.DoEvents();
        }

        private static System.Collections.Generic.IEnumerable<ToolStripItem> Items(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                yield return item;
                ToolStripMenuItem mi = item as ToolStripMenuItem;
                if (mi != null)
                    foreach (ToolStripItem inner in Items(mi.DropDownItems))
                        yield return inner;
            }
        }
    }
}
