/*
 * Fills the summary rows and columns that a subclass has added below and to the right of an OLAP
 * grid's data, then styles and captions them. Subclasses set RowsExtra and ColumnsExtra, call
 * ShowValues, call some of SumRows, SumColumns and Total, and finish with SetStaylesAndCaptions.
 * Every method works on the inherited grid field. Each finds the extra area from RowsDataLast and
 * ColumnsDataLast, the first row and column past the data, up to RowsTotal and ColumnsTotal. Where
 * the measures sit decides whether each measure gets its own extra row or its own extra column.
 */
using System;
using Calrivex.Lib.Olap.Structure;
using Calrivex.i18n;
using C1.Win.C1FlexGrid;

namespace Calrivex.Lib.WinControls.Table.Transformations
{
    [Serializable()]
    abstract class TransformationSum: TransformationBase
    {
        #region Interface
        /// <summary>
        /// Sets appropriate styles of summary cells.  
        /// As well as captions. 
        /// </summary>
        internal void SetStaylesAndCaptions()
        {
            CellRange cr;

            // Extra rows or columns exist only when the total passes the data end; for example,
            // RowsDataLast 10 and RowsTotal 12 give two summary rows.
            bool rowSumming = grid.RowsTotal > grid.RowsDataLast;
            bool colSummig = grid.ColumnsTotal > grid.ColumnsDataLast;

            // The base formatter runs first, so the summary styles below overwrite it in the extra
            // cells.
            formater.Apply(grid);

            // Apply style to summary cells
            if (rowSumming)
            {
                cr = grid.GetCellRange(grid.RowsDataLast, grid.ColumnsDataFirst, grid.RowsTotal - 1, grid.ColumnsDataLast - 1);
                cr.Style = grid.Styles["SumsBottom"];
                // Apply style to left cap
                if (grid.ColumnsFixed > 0)
                {
                    // Styles the fixed header columns beside the extra rows, and is skipped when
                    // the grid has no fixed columns.
                    cr = grid.GetCellRange(grid.RowsDataLast, 0, grid.RowsTotal - 1, grid.ColumnsDataFirst - 1);
                    cr.Style = grid.Styles["ExtraRowHeader"];
                }
            }

            if (colSummig)
            {
                // The full height of the extra columns gets SumsRight first, and the next range
                // restyles only its header part, so these two assignments must stay in this order.
                cr = grid.GetCellRange(0, grid.ColumnsDataLast, grid.RowsTotal - 1, grid.ColumnsTotal - 1);
                cr.Style = grid.Styles["SumsRight"];
                // Apply style to top cap
                cr = grid.GetCellRange(0, grid.ColumnsDataLast, grid.RowsDataFirst - 1, grid.ColumnsTotal - 1);
                cr.Style = grid.Styles["ExtraColumnHeader"];
            }

            if (rowSumming && colSummig)
            {
                // The corner where extra rows meet extra columns is styled last, so it overrides
                // both SumsBottom and SumsRight.
                cr = grid.GetCellRange(grid.RowsDataLast, grid.ColumnsDataLast, grid.RowsTotal - 1, grid.ColumnsTotal - 1);
                cr.Style = grid.Styles["SumsRightBottom"];
            }

            // Extra rows and columns captions
            int counter;
            // With measures in rows there is one extra total column and one extra row per measure;
            // otherwise there is one total row and one column per measure, so the caption targets
            // swap.
            if (grid.Structure.MeasuresLocation == MeasureLocationEnum.Rows)
            {
                if (colSummig)
                {
                    cr = grid.GetCellRange(0, grid.ColumnsDataLast, grid.RowsDataFirst - 1, grid.ColumnsTotal - 1);
                    cr.Data = Language.WINCTRL_TranSum_Ttl;
                    cr.Style.TextAlign = TextAlignEnum.RightCenter;
                }

                if (rowSumming)
                {
                    for (counter = 0; counter < grid.Structure.MeasureMap.Keys.Count; counter++)
                    {
                        // Pairs by position: the i-th extra row gets the i-th entry of Measures,
                        // so the row at RowsDataLast shows the first measure's caption followed by
                        // "()".
                        cr = grid.GetCellRange(grid.RowsDataLast + counter, 0, grid.RowsDataLast + counter, grid.ColumnsDataFirst - 1);
                        cr.Data = grid.Structure.Measures[counter].Caption + "()";
                        cr.Style.TextAlign = TextAlignEnum.CenterCenter;
                    }
                }
            }
            else
            {
                if (rowSumming && grid.ColumnsFixed > 0)
                {
                    cr = grid.GetCellRange(grid.RowsDataLast, 0, grid.RowsTotal - 1, grid.ColumnsDataFirst - 1);
                    cr.Data = Language.WINCTRL_TranSum_Ttl;
                    cr.Style.TextAlign = TextAlignEnum.CenterCenter;
                }

                if (colSummig)
                {
                    for (counter = 0; counter < grid.Structure.MeasureMap.Keys.Count; counter++)
                    {
                        cr = grid.GetCellRange(0, grid.ColumnsDataLast + counter, grid.RowsDataFirst - 1, grid.ColumnsDataLast + counter);
                        cr.Data = grid.Structure.Measures[counter].Caption + "()";
                        cr.Style.TextAlign = TextAlignEnum.RightCenter;
                    }
                }
            }
        }

        /// <summary>
        /// Writes each numeric measure's grand total where its extra row meets the last column, or,
        /// with measures in columns, where its extra column meets the last row.
        /// </summary>
        internal void Total()
        {
            int row1 = grid.RowsDataLast, row, column;
            
            switch (grid.Structure.MeasuresLocation)
            {
                case MeasureLocationEnum.Rows:
                    foreach (string msrName in grid.Structure.MeasureMap.Keys)
                    {
                        if (grid.Structure.Measures[msrName].IsNumeric)
                            grid[row1, grid.ColumnsTotal - 1] = GetMeasureGrandTotal(msrName).Value;

                        // row1 advances for non-numeric measures too, which keeps each measure
                        // aligned with its own extra row.
                        row1++;
                    }

                    break;

                default:
                    row1 = 0;
                    row = grid.RowsTotal - 1;

                    for (column = grid.ColumnsDataLast; column < grid.ColumnsTotal; column++)
                    {
                        // Measures are taken by position, one per extra column; with three extra
                        // columns, the measures at index 0, 1 and 2 are used in turn.
                        string msrName = grid.Structure.Measures[row1++].UniqueName;
                        if (grid.Structure.Measures[msrName].IsNumeric)
                            grid[row, column] = GetMeasureGrandTotal(msrName).Value;
                    }
                    break;
            }
        }

        /// <summary>
        /// Sums rows and places results to the appropriate row cells with extra edge
        /// </summary>
        internal void SumRows()
        {
            // With measures in rows, one extra column holds every row total; otherwise each
            // measure has its own column, starting at ColumnsDataLast.
            bool msrInRows = grid.Structure.MeasuresLocation == MeasureLocationEnum.Rows;

            int columnSumming = grid.ColumnsDataLast; 

            OlapCollection<Measure> msrsCol = grid.Structure.Measures;
            MeasureMap mMap = grid.Structure.MeasureMap;
            if (msrInRows) // column measures exist!
            {
                foreach (string msrName in mMap.Keys)
                {
                    if (!msrsCol[msrName].IsNumeric) continue;

                    // The keys of mMap[msrName] are the grid row numbers that belong to this
                    // measure, so only those rows are totalled.
                    foreach (int row_nom in mMap[msrName].Keys)
                        grid[row_nom, grid.ColumnsTotal - 1] = CalculateRowTotal(row_nom, msrName).Value;
                }
            }
            else// row measures exist!
            {
                foreach (string msrName in mMap.Keys)
                {
                    if (msrsCol[msrName].IsNumeric)
                        for (int rown = grid.RowsDataFirst; rown < grid.RowsDataLast; rown++)
                            grid[rown, columnSumming] = CalculateRowTotal(rown, msrName).Value;

                    // Advanced for non-numeric measures as well, so the third measure always
                    // writes to ColumnsDataLast + 2.
                    columnSumming++;
                }
            }
        }

        /// <summary>
        /// Summes columns and sets results in the appropriate cells
        /// </summary>
        internal void SumColumns()
        {
            int column;
            int counter = 0;

            bool msrInRows = grid.Structure.MeasuresLocation == MeasureLocationEnum.Rows;

            OlapCollection<Measure> msrsCol = grid.Structure.Measures;
            MeasureMap mMap = grid.Structure.MeasureMap;


            // With measures in rows, each measure owns the extra row at RowsDataLast + counter,
            // and its column totals cover only that measure's rows.
            if (msrInRows)
            {
                foreach (string msrName in mMap.Keys)
                {
                    if (msrsCol[msrName].IsNumeric)
                    {
                        for (column = grid.ColumnsDataFirst; column < grid.ColumnsDataLast; column++)
                            grid[grid.RowsDataLast + counter, column] = CalculateColumnTotal(column, mMap[msrName].Keys).Value;
                    }

                    // Incremented even for skipped measures, so extra rows stay paired with
                    // measures.
                    counter++;
                }
            }
            else// row measures exist!
            {
                // With measures in columns there is a single extra row; each numeric measure's
                // columns are found by member name through Values[0] and grid.Cols, so the totals
                // land under the matching columns.
                foreach (Measure msrs in msrsCol.Values)
                {
                    if (!msrs.IsNumeric) continue;

                    string measureName = msrs.UniqueName;

                    foreach (string memberName in mMap[measureName].Values[0])
                    {
                        column = grid.Cols[memberName].Index;
                        grid[grid.RowsDataLast, column] = CalculateColumnTotal(column, measureName).Value;
                    }
                }
            }
        }
        #endregion  // Interface
    }
}
