/*
 * Rewrites the numeric cells of an OlapTableControl as shares of each measure's grand total, so
 * data cells, row totals and column totals are all divided by the same per-measure figure. Apply
 * sizes the extra rows and columns. ShowForRow fills the extra columns with row shares and marks
 * the cells where totals meet with 1. ShowForColumns replaces data cells with ratios and fills the
 * column shares, and SetStaylesAndCaptions formats and labels them.
 */
using System;
using System.Collections.Generic;

using Calrivex.Lib.Core;
using Calrivex.Lib.Olap.Structure;

using C1.Win.C1FlexGrid;

namespace Calrivex.Lib.WinControls.Table.Transformations
{
    [Serializable]
    internal class TransformationPercentInSet : TransformationBase
    {
        internal TransformationPercentInSet()
        {
            affectsDisplayedData = TransformationEffectTypeEnum.Percent;
        }

        public override void Apply(object destination)
        {
            measureTotals = new Dictionary<KeyValuePair<string, int>, CalculationResult>();
            if (destination == null)
            {
                grid = null;
            }
            else
            {
                grid = (OlapTableControl)destination;

                // The measures' side gets one extra row or column per measure and the other side
                // gets one; two measures on columns give RowsExtra 1 and ColumnsExtra 2.
                int tmpRowExtra = grid.Structure.MeasuresLocation == MeasureLocationEnum.Rows ? grid.Structure.MeasureMap.Keys.Count : 1;
                int tmpColExtra = grid.Structure.MeasuresLocation == MeasureLocationEnum.Columns ? grid.Structure.MeasureMap.Keys.Count : 1;

                grid.RowsExtra = tmpRowExtra;
                grid.ColumnsExtra = tmpColExtra;

                // ShowForRow writes only extra cells while the data cells still hold raw values;
                // ShowForColumns then overwrites the data cells with ratios.
                ShowForRow();
                ShowForColumns();
                SetStaylesAndCaptions();
            }
        }

        public override void Reset()
        {
            if (grid != null)
                grid.ShowValues();
        }
        internal void SetStaylesAndCaptions()
        {
            // Numeric measures take the standard "p" percent format, so 0.125 shows as 12.5
            // percent; the others keep their current format.
            formater.MeasureFormats = new SortedList<string, string>();
            foreach (var m in grid.Structure.Measures.Values)
                formater.MeasureFormats.Add(m.UniqueName, m.IsNumeric ? "p" : m.CurrentFormat);
            formater.Apply(grid);

            // The ranges overlap and later assignments win: the extra column header replaces the
            // right band in the header rows, and the bottom-right style is set last.
            CellRange rg = grid.GetCellRange(grid.RowsDataLast, grid.ColumnsDataFirst, grid.RowsTotal - 1, grid.ColumnsDataLast - 1);
            rg.Style = grid.Styles["PercentInSetBottom"];

            rg = grid.GetCellRange(grid.RowsDataLast, 0, grid.RowsTotal - 1, grid.ColumnsDataFirst - 1);
            rg.Style = grid.Styles["ExtraRowHeader"];

            rg = grid.GetCellRange(0, grid.ColumnsDataLast, grid.RowsTotal - 1, grid.ColumnsTotal - 1);
            rg.Style = grid.Styles["PercentInSetRight"];

            rg = grid.GetCellRange(0, grid.ColumnsDataLast, grid.RowsDataFirst - 1, grid.ColumnsTotal - 1);
            rg.Style = grid.Styles["ExtraColumnHeader"];

            rg = grid.GetCellRange(grid.RowsDataLast, grid.ColumnsDataLast, grid.RowsTotal - 1, grid.ColumnsTotal - 1);
            rg.Style = grid.Styles["PercentInSetRightBottom"];

            if (grid.Structure.MeasuresLocation == MeasureLocationEnum.Rows)
            {
                // With measures on rows, the caption heads the extra column, and each extra row is
                // labelled with a measure caption by index.
                rg = grid.GetCellRange(0, grid.ColumnsDataLast, grid.RowsDataFirst - 1, grid.ColumnsTotal - 1);
                rg.Data = i18n.Language.WINCTRL_TranPrcntInSt;
                for (int i = 0; i < grid.Structure.MeasureMap.Keys.Count; i++)
                {
                    rg = grid.GetCellRange(grid.RowsDataLast + i, 0, grid.RowsDataLast + i, grid.ColumnsDataFirst - 1);
                    rg.Data = grid.Structure.Measures[i].Caption + "()";
                    rg.Style.TextAlign = TextAlignEnum.RightCenter;
                }
            }
            else
            {
                // With measures on columns, the caption spans the extra row's header, centred, and
                // each extra column is headed by a measure caption.
                rg = grid.GetCellRange(grid.RowsDataLast, 0, grid.RowsTotal - 1, grid.ColumnsDataFirst - 1);
                rg.Data = i18n.Language.WINCTRL_TranPrcntInSt;
                rg.Style.TextAlign = TextAlignEnum.CenterCenter;
                for (int i = 0; i < grid.Structure.MeasureMap.Keys.Count; i++)
                {
                    rg = grid.GetCellRange(0, grid.ColumnsDataLast + i, grid.RowsDataFirst - 1, grid.ColumnsDataLast + i);
                    rg.Data = grid.Structure.Measures[i].Caption + "()";
                    rg.Style.TextAlign = TextAlignEnum.RightCenter;
                }
            }
        }
        /// <summary>
        /// With measures on rows, a row with a row total of 120, whose measure has a grand total of
        /// 400, gets 0.3 in the last column. With measures on columns, extra column l holds the row
        /// totals of the l-th MeasureMap key over its grand total.
        /// </summary>
        internal void ShowForRow()
        {
            int l = 0;
            decimal? d, c;
            Measure m;
            MeasureCollection e = grid.Structure.Measures;
            MeasureMap t = grid.Structure.MeasureMap;

            if (grid.Structure.MeasuresLocation == MeasureLocationEnum.Rows)
            {
                for (int i = grid.RowsDataFirst; i < grid.RowsDataLast; i++)
                {
                    m = grid.GetMeasure(i, grid.ColumnsDataFirst);
                    if (m.IsNumeric)
                    {
                        c = CalculateRowTotal(i, m.UniqueName).Value;
                        d = GetMeasureGrandTotal(m.UniqueName).Value;
                        // A zero grand total is skipped, because decimal division by zero throws,
                        // and the cell is left unwritten.
                        if (d != 0)
                            grid[i, grid.ColumnsTotal - 1] = c / d;
                    }
                }
                // Each extra row under the data belongs to the l-th MeasureMap key, and its last
                // cell is that measure's grand total over itself, which is 1.
                l = 0;
                foreach (string g in grid.Structure.MeasureMap.Keys)
                {
                    string n = g;
                    if (e[n].IsNumeric)
                        grid[grid.RowsDataLast + l, grid.ColumnsTotal - 1] = 1;
                    l++;
                }
            }
            else
            {
                foreach (string g in grid.Structure.MeasureMap.Keys)
                {
                    string n = g;
                    if (e[n].IsNumeric)
                    {
                        d = GetMeasureGrandTotal(n).Value;
                        if (d != 0)
                            for (int i = grid.RowsDataFirst; i < grid.RowsDataLast; i++)
                                grid[i, grid.ColumnsDataLast + l] = CalculateRowTotal(i, n).Value / d;
                    }
                    l++;
                }

                // The bottom cell of each numeric extra column likewise becomes 1.
                l = 0;
                foreach (string g in grid.Structure.MeasureMap.Keys)
                {
                    string n = g;
                    if (e[n].IsNumeric)
                        grid[grid.RowsTotal - 1, grid.ColumnsDataLast + l] = 1;
                    l++;
                }
            }
        }
        /// <summary>
        /// Divides each numeric data cell by its measure's grand total, so 50 of 400 becomes 0.125.
        /// Each column total over the grand total goes into the extra rows or into the bottom row.
        /// </summary>
        internal void ShowForColumns()
        {
            MeasureCollection c = grid.Structure.Measures;
            MeasureMap t = grid.Structure.MeasureMap;
            decimal? f, g;
            int i;            

            if (grid.Structure.MeasuresLocation == MeasureLocationEnum.Rows)
            {
                for (i = grid.RowsDataFirst; i < grid.RowsDataLast; i++)
                {
                    for (int j = grid.ColumnsDataFirst; j < grid.ColumnsDataLast; j++)
                    {
                        // A row's measure is taken from its first data column, and rows whose
                        // grand total is 0 keep their raw values.
                        Measure n = grid.GetMeasure(i, grid.ColumnsDataFirst);
                        if (n.IsNumeric)
                        {
                            f = GetMeasureGrandTotal(n.UniqueName).Value;
                            if (f == 0)
                                continue;
                            grid[i, j] = grid.GetDecimalValue(i, j) / f;
                        }
                    }
                }

                // _ym walks the extra rows, one per MeasureMap key. It advances on every path, so
                // a skipped or non-numeric measure still keeps its row.
                var _ym = grid.RowsDataLast;
                foreach (string m in grid.Structure.MeasureMap.Keys)
                {
                    if (c[m].IsNumeric)
                    {
                        g = GetMeasureGrandTotal(m).Value;
                        if (g == 0)
                        {
                            _ym++;
                            continue;
                        }
                        for (int j = grid.ColumnsDataFirst; j < grid.ColumnsDataLast; j++)
                        {
                            f = CalculateColumnTotal(j, m).Value;
                            grid[_ym, j] = f / g;
                        }
                    }
                    _ym++;
                }
            }
            else
            {
                for (int j = grid.ColumnsDataFirst; j < grid.ColumnsDataLast; j++)
                {
                    Measure n = grid.GetMeasure(grid.RowsDataFirst, j);
                    if (n.IsNumeric)
                    {
                        g = GetMeasureGrandTotal(n.UniqueName).Value;
                        if (g == 0)
                            continue;
                        // The column total f is taken before the loop below replaces this column's
                        // cells; the bottom cell then gets f over g, so 200 of 400 gives 0.5.
                        f = CalculateColumnTotal(j, n.UniqueName).Value;
                        for (i = grid.RowsDataFirst; i < grid.RowsDataLast; i++)
                            grid[i, j] = grid.GetDecimalValue(i, j) / g;
                        grid[grid.RowsTotal - 1, j] = f / g;
                    }
                }
            }
        }
    }
}
