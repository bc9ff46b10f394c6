using System.Windows.Forms;
using Calrivex.Lib;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.WinControls.Table;
using Calrivex.Lib.WinControls.Viewers;
using NUnit.Framework;

namespace Calrivex.Tests.WinControls
{
    public partial class ReportViewerTests
    {
        /// <summary>
        /// Dissipation in set with the two measures on columns: each measure's extra column holds,
        /// per country, its own deviation from the measure's average, not the earlier measure's
        /// deviations added in.
        /// </summary>
        [Test]
        public void DissipationSumsEachMeasureOnItsOwn()
        {
            OlapTable result = report.data;
            int rows = result.Rows.Count - result.HeaderRowCount;
            double?[,] values = new double?[rows, 2];
            double[] average = new double[2];
            for (int m = 0; m < 2; m++)
            {
                for (int r = 0; r < rows; r++)
                {
                    values[r, m] = Number(result[result.HeaderRowCount + r, result.HeaderColumnCount + m]);
                    average[m] += values[r, m] ?? 0;
                }
                average[m] /= rows;
            }
            report.ResultDisplayMode = ResultDisplayModeEnum.DissipationInSet;
            OlapTableControl table = viewer.Table;
            for (int m = 0; m < 2; m++)
                for (int r = 0; r < rows; r++)
                    Assert.That((double?)table.GetDecimalValue(table.RowsDataFirst + r, table.ColumnsDataLast + m),
                        Is.EqualTo(values[r, m].HasValue ? values[r, m] - average[m] : 0).Within(1e-6), "measure " + m + ", row " + r);
        }

        /// <summary>
        /// Difference with one measure over the months on columns: each month shows its change
        /// against the month before, as the share of that month's value (the plain difference
        /// after a zero), from the third month on too.
        /// </summary>
        [Test]
        public void DifferenceComparesEachMonthWithTheMonthsValueBefore()
        {
            Report months = WinControlsFixture.Report(
                "SELECT {[Measures].[Amount]} * [Date].[Calendar].[Month].MEMBERS ON COLUMNS, " +
                "[Geography].[Geography].[Country].MEMBERS ON ROWS FROM [Sales]");
            using (Form shown = new Form())
            {
                ReportViewerControl monthsViewer = new ReportViewerControl() { Dock = DockStyle.Fill };
                shown.Controls.Add(monthsViewer);
                shown.Show();
                monthsViewer.ActiveAnalysis = months;
                monthsViewer.EndInit();
                months.Execute();
                Application.DoEvents();
                OlapTable result = months.data;
                int columns = result.Columns.Count - result.HeaderColumnCount;
                Assume.That(columns, Is.GreaterThanOrEqualTo(3));
                months.ResultDisplayMode = ResultDisplayModeEnum.Difference;
                OlapTableControl table = monthsViewer.Table;
                for (int r = result.HeaderRowCount; r < result.Rows.Count; r++)
                    for (int c = 1; c < columns; c++)
                    {
                        double? before = Number(result[r, result.HeaderColumnCount + c - 1]);
                        double? now = Number(result[r, result.HeaderColumnCount + c]);
                        double? expected = (now - before) / (before == 0 ? 1 : before);
                        double? shownValue = (double?)table.GetDecimalValue(r, table.ColumnsDataFirst + c);
                        if (expected == null)
                            Assert.That(shownValue, Is.Null, r + "," + c);
                        else
                            Assert.That(shownValue, Is.EqualTo(expected.Value).Within(1e-6), r + "," + c);
                    }
            }
        }
    }
}
