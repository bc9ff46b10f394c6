using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.WinControls;
using Calrivex.Lib.WinControls.Finders;
using Calrivex.Lib.WinControls.Table;
using Calrivex.Lib.WinControls.Table.Controls;
using Calrivex.Lib.WinControls.Viewers;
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
            OlapTable table = (OlapTable)OpenReport("Sales by country", null).Query.DataSource.Data;
            OlapTableControl grid = WinControls.WinControlsFixture.Find<ReportViewerControl>(center).Table;
            PopUp(grid, grid.RowsDataFirst, grid.ColumnsDataFirst, Calrivex.i18n.Language.WINCTRL_AnalVwCtrl_SwpAxs);
            OlapTable swapped = Settled(center, table);
            Assert.That(swapped.DataRowCount, Is.EqualTo(1));
            Assert.That(swapped.DataColumnCount, Is.GreaterThanOrEqualTo(table.DataRowCount));
        }

        /// <summary>
        /// Properties of the table's pop-up menu opens the properties form, on the window's thread,
        /// with the clicked element: on Germany's header its member (unique name and level, on the
        /// rows), on Germany's Amount cell the measure Amount with the cell's value.
        /// </summary>
        [Test, Timeout(120000)]
        public void PropertiesShowTheClickedElement()
        {
            AnalysisCenterControl center = Field<AnalysisCenterControl>("analysisCenterControl1");
            OpenReport("Sales by country", null);
            OlapTableControl grid = WinControls.WinControlsFixture.Find<ReportViewerControl>(center).Table;
            System.Func<int, Coord> properties = col =>
            {
                Coord shown = null;
                bool onWindowThread = false;
                Answer<Lib.WinControls.Forms.FrmOlapElementProperties>(() => PopUp(grid, RowOf(grid, "Germany"), col, Calrivex.i18n.Language.WINCTRL_ShwPropCom_Capt), form =>
                {
                    shown = (Coord)WinControls.WinControlsFixture.Find<PropertyGrid>(form).SelectedObject;
                    onWindowThread = !form.InvokeRequired && !window.InvokeRequired;
                    form.Close();
                });
                Assert.That(shown, Is.Not.Null, "no properties form for column " + col);
                Assert.That(onWindowThread, Is.True);
                return shown;
            };
            Coord member = properties(0);
            Assert.That(member.UniqueName, Is.EqualTo("[Geography].[Geography].[Country].&[Germany]"));
            Assert.That(member.Level, Is.EqualTo("[Geography].[Geography].[Country]"));
            Assert.That(member.Surface, Is.EqualTo(CoordSurface.Rows));
            Coord cell = properties(grid.ColumnsDataFirst);
            Assert.That(cell.UniqueName, Is.EqualTo("[Measures].[Amount]"));
            Assert.That(cell.Surface, Is.EqualTo(CoordSurface.Data));
            Assert.That(System.Convert.ToDouble(cell.Value), Is.EqualTo(Olap.OlapServerFixture.Sums("Amount", "Geography", "Geography")[System.Tuple.Create("Germany", "Germany")]).Within(1e-6));
        }

        /// <summary>
        /// Drill Down Member on Germany shows its cities in its place, with their sums in the cube;
        /// Drill Up Member on a city shows Germany again.
        /// </summary>
        [Test, Timeout(120000)]
        public void DrillGoesToTheChildrenAndBackToTheParent()
        {
            AnalysisCenterControl center = Field<AnalysisCenterControl>("analysisCenterControl1");
            OlapTable table = (OlapTable)OpenReport("Sales by country", null).Query.DataSource.Data;
            OlapTableControl grid = WinControls.WinControlsFixture.Find<ReportViewerControl>(center).Table;
            PopUp(grid, RowOf(grid, "Germany"), 0, Calrivex.i18n.Language.WINCTRL_AnalVwCtrl_DrlDwnMem);
            OlapTable down = Settled(center, table);
            System.Collections.Generic.Dictionary<string, double> amounts = Amounts(grid);
            Assert.That(amounts.Keys, Has.Member("Berlin").And.Member("Munich").And.No.Member("Germany"));
            foreach (string city in new[] { "Berlin", "Munich" })
                Assert.That(amounts[city], Is.EqualTo(Olap.OlapServerFixture.SampleCube().Elements("Fact")
                    .Where(f => (string)f.Attribute("Geography") == city).Sum(f => (double)f.Attribute("Amount"))).Within(1e-6), city);

            PopUp(grid, RowOf(grid, "Berlin"), 0, Calrivex.i18n.Language.WINCTRL_AnalVwCtrl_DrlUpMem);
            Settled(center, down);
            amounts = Amounts(grid);
            Assert.That(amounts.Keys, Has.Member("Germany").And.No.Member("Berlin"));
            Assert.That(amounts["Germany"], Is.EqualTo(Olap.OlapServerFixture.Sums("Amount", "Geography", "Geography")[System.Tuple.Create("Germany", "Germany")]).Within(1e-6));
        }

        /// <summary>
        /// A bar mini chart chosen for Amount on the MiniGraph tab starts from Amount's smallest and
        /// largest value in the result and stands in each Amount cell.
        /// </summary>
        [Test, Timeout(120000)]
        public void MiniChartChosenOnTheRibbonIsDrawnInTheMeasuresCells()
        {
            AnalysisCenterControl center = Field<AnalysisCenterControl>("analysisCenterControl1");
            OpenReport("Sales by country", null);
            OlapTableControl grid = WinControls.WinControlsFixture.Find<ReportViewerControl>(center).Table;
            ToolStripItem bar = Views(window).Single(v => v.Tag is WrappedRibbonButton && ((WrappedRibbonButton)v.Tag).Name == "rbBar"
                && ((WrappedRibbonGroup)((C1.Win.C1Ribbon.RibbonMenu)((WrappedRibbonButton)v.Tag).Tag).Tag).ReferenceMeasure.UniqueMeasureName == "[Measures].[Amount]");
            bar.PerformClick();
            System.Windows.Forms.Application.DoEvents();
            for (int r = grid.RowsDataFirst; r < grid.RowsDataLast; r++)
                Assert.That(grid.MiniGraph[r, grid.ColumnsDataFirst], Is.Not.Null, "row " + r);
            Lib.Configuration.IMiniChartConfiguration drawn = grid.MiniGraph[grid.RowsDataFirst, grid.ColumnsDataFirst].Configuration;
            System.Collections.Generic.ICollection<double> sums = Olap.OlapServerFixture.Sums("Amount", "Geography", "Geography").Values;
            Assert.That(drawn.GetValue<double>("measure_min"), Is.EqualTo(sums.Min()).Within(1e-6));
            Assert.That(drawn.GetValue<double>("measure_max"), Is.EqualTo(sums.Max()).Within(1e-6));
        }

        /// <summary>
        /// Table › Format Short and Short Decimal show each country's Amount in thousands (K),
        /// whole or with two decimals.
        /// </summary>
        [Test, Timeout(120000)]
        public void ShortFormatsShowThousandsAsK()
        {
            AnalysisCenterControl center = Field<AnalysisCenterControl>("analysisCenterControl1");
            OpenReport("Sales by country", null);
            OlapTableControl grid = WinControls.WinControlsFixture.Find<ReportViewerControl>(center).Table;
            System.Collections.Generic.Dictionary<System.Tuple<string, string>, double> sums = Olap.OlapServerFixture.Sums("Amount", "Geography", "Geography");
            foreach (string button in new[] { "rbTableFormatShort", "rbTableFormatShortDecimal" })
            {
                Click(button);
                for (int r = grid.RowsDataFirst; r < grid.RowsDataLast; r++)
                {
                    string shown = grid.GetDataDisplay(r, grid.ColumnsDataFirst);
                    string country = grid.GetCoord(r, 0).Caption;
                    double thousands = sums[System.Tuple.Create(country, country)] / 1000;
                    Assert.That(shown, Is.EqualTo(thousands.ToString(button == "rbTableFormatShort" ? "#,#0" : "#,#0.00") + " K"), button + " " + country);
                }
            }
        }

        /// <summary>
        /// Table › None takes the table out of the view: a report showing its chart and table
        /// shows the chart alone, and so does one showing only its chart.
        /// </summary>
        [Test, Timeout(120000)]
        public void TableViewNoneShowsTheChartAlone()
        {
            RepositoryExplorerControl explorer = Field<RepositoryExplorerControl>("repositoryExplorerControl1");
            Report saved = WinControls.WinControlsFixture.Report(Mdx);
            saved.Name = saved.Caption = "Chart and table";
            saved.Mode = Calrivex.Lib.Core.VisualizationModeEnum.TableAndGraph;
            Assert.That(explorer.NeoRepository.Create(saved.Name, saved, explorer.NeoRepository.Settings.Single()), Is.True);
            Report report = OpenReport("Chart and table", null);
            Assert.That(report.Mode, Is.EqualTo(Calrivex.Lib.Core.VisualizationModeEnum.TableAndGraph));
            Click("rbTableViewNone");
            Assert.That(report.Mode, Is.EqualTo(Calrivex.Lib.Core.VisualizationModeEnum.Graph));
            Click("rbTableViewNone1");
            Assert.That(report.Mode, Is.EqualTo(Calrivex.Lib.Core.VisualizationModeEnum.Graph));
        }

        private static int RowOf(OlapTableControl grid, string caption)
        {
            for (int r = grid.RowsDataFirst; r < grid.RowsDataLast; r++)
                if (grid.GetCoord(r, 0).Caption == caption)
                    return r;
            Assert.Fail(caption + " is not shown");
            return -1;
        }

        /// <summary>
        /// The first data column's value per row caption.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, double> Amounts(OlapTableControl grid)
        {
            System.Collections.Generic.Dictionary<string, double> amounts = new System.Collections.Generic.Dictionary<string, double>();
            for (int r = grid.RowsDataFirst; r < grid.RowsDataLast; r++)
                amounts[grid.GetCoord(r, 0).Caption] = (double)grid.GetDecimalValue(r, grid.ColumnsDataFirst).Value;
            return amounts;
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

        /// <summary>
        /// A right click on the table's cell and a click on the pop-up menu's item of the caption.
        /// </summary>
        private static void PopUp(OlapTableControl grid, int row, int col, string caption)
        {
            grid.Select(row, col, row, col);
            OlapPopUpMenu menu = (OlapPopUpMenu)grid.PopMenu;
            menu.Show(grid, row, col, grid.PointToScreen(Point.Empty));
            ToolStripItem item = Views(menu.Menu.Items).First(i => i.Text == caption);
            Assert.That(item.Enabled, Is.True, caption);
            menu.Menu.Close();
            item.PerformClick();
            System.Windows.Forms.Application.DoEvents();
        }
    }
}
