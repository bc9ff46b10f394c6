/*
 * Replaces the table's values with ranks and adds rank rows and columns after the data area. Apply
 * sets how many extra rows and columns there are. ShowForRow then ranks per-measure totals into
 * those extras, ShowForColumns overwrites each numeric data cell with its rank inside its row or
 * column and ranks totals into the last row or column, and ShowForMeasure styles the corner and
 * writes the rank caption. Every ranking sorts a ValueList ascending and numbers it from Count
 * down, so the largest value gets rank 1. Reset asks the grid to show its values again.
 */
using System;
using System.Collections.Generic;
using C1.Win.C1FlexGrid;   
using Calrivex.Lib.Olap.Structure;
using Calrivex.Lib.Olap.Data;

namespace Calrivex.Lib.WinControls.Table.Transformations {
    [Serializable]
    class TransformationRank : TransformationBase {
        /// <summary>
        /// The flags say the transformation changes the summary grid size and item positions, since
        /// it adds rank rows or columns.
        /// </summary>
        internal TransformationRank() {
            this.affectsDisplayedData = Core.TransformationEffectTypeEnum.summaryGridSize | Core.TransformationEffectTypeEnum.itemPosition;
        }
        public override void Apply(object destination) {
            // Each Apply starts with an empty measureTotals dictionary, keyed by measure unique
            // name and grid index, so nothing from an earlier Apply is kept.
            measureTotals = new Dictionary<KeyValuePair<string, int>, CalculationResult>();
            if (destination == null) 
                grid = null;
            else {
                grid = (OlapTableControl)destination;
                // With measures on rows there is one extra row per measure in MeasureMap and one
                // extra column; with measures on columns it is the other way round. Three measures
                // on rows give RowsExtra 3 and ColumnsExtra 1.
                int ExtraRows = (grid.Structure.MeasuresLocation == MeasureLocationEnum.Rows) ? grid.Structure.MeasureMap.Keys.Count : 1;
                int ExtraColumns = (grid.Structure.MeasuresLocation == MeasureLocationEnum.Columns) ? grid.Structure.MeasureMap.Keys.Count : 1;
                
                grid.RowsExtra = ExtraRows;
                grid.ColumnsExtra = ExtraColumns;

                ShowForRow();
                ShowForColumns();
                ShowForMeasure();
                // Numeric measures are formatted with "#" because their cells now hold
                // whole-number ranks; other measures keep their current format.
                formater.MeasureFormats = new SortedList<string, string>();
                foreach (Measure m in grid.Structure.Measures.Values) formater.MeasureFormats.Add(m.UniqueName, (m.IsNumeric) ? "#" : m.CurrentFormat);
                formater.Apply(grid);
            }
        }
        /// <summary>
        /// Does nothing when the last Apply had no destination; otherwise the grid's ShowValues
        /// restores what is displayed.
        /// </summary>
        public override void Reset() {
            if (grid != null)
                grid.ShowValues();
        }
        internal void ShowForMeasure() {
            // Merging on the first extra row lets the repeated rank caption written below join
            // into one cell.
            grid.Rows[grid.RowsDataLast].AllowMerging=true;
            // The block from the first extra row and column to the grid's last row and column is
            // where rank rows meet rank columns.
            CellRange rr = grid.GetCellRange(grid.RowsDataLast, grid.ColumnsDataLast, grid.RowsTotal - 1, grid.ColumnsTotal - 1);
            rr.Style = grid.Styles["RankRightBottom"];
            // The caption goes over the extra columns' header rows when measures are on rows, and
            // otherwise into the row-header cells left of the first extra row; every cell in the
            // range receives the same text.
            if(grid.Structure.MeasuresLocation==MeasureLocationEnum.Rows)
                rr = grid.GetCellRange(0, grid.ColumnsDataLast, grid.RowsDataFirst - 1, grid.ColumnsTotal-1);
            else
                rr = grid.GetCellRange(grid.RowsDataLast, 0, grid.RowsDataLast, grid.ColumnsDataFirst - 1);
            rr.Data = Calrivex.i18n.Language.WINCTRL_TranRnk;
        }
        internal void ShowForRow() {
            CalculationResult total;
            // The header cells above the extra columns and the extra columns beside the data rows
            // get their rank styles before either measure branch fills them.
            CellRange rr = grid.GetCellRange(0, grid.ColumnsDataLast, grid.RowsDataFirst - 1, grid.ColumnsTotal - 1);
            rr.Style = grid.Styles["ExtraColumnHeader"];
            rr = grid.GetCellRange(grid.RowsDataFirst, grid.ColumnsDataLast, grid.RowsDataLast - 1, grid.ColumnsTotal - 1);
            rr.Style = grid.Styles["RankRight"];
            ValueList values = new ValueList();
            int rank;
            int extracolumn = 0;
            string measure;
            // With measures on rows, each measure owns one extra row at RowsDataLast plus its
            // position in MeasureMap. That row is labelled with the measure's caption followed by
            // "()".
            if (grid.Structure.MeasuresLocation == MeasureLocationEnum.Rows) {
                foreach (string unique in grid.Structure.MeasureMap.Keys) {
                    measure = unique;
                    grid.Rows[grid.RowsDataLast + extracolumn].AllowMerging = true;
                    rr = grid.GetCellRange(grid.RowsDataLast + extracolumn, 0, grid.RowsDataLast + extracolumn, grid.ColumnsDataFirst - 1);
                    rr.Style = grid.Styles["ExtraColumnHeader"];
                    // TextAlign is set on the style object the range now returns, which is the
                    // ExtraColumnHeader style assigned just above.
                    rr.Style.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
                    rr.Data = MeasureItem.ExtractCaption(measure) + "()";
                    values.Clear();
                    // Non-numeric measures keep their label but get no ranks.
                    if (grid.Structure.Measures[measure].IsNumeric) {
                        for (int column = grid.ColumnsDataFirst; column < grid.ColumnsDataLast; column++) {
                            total = CalculateColumnTotal(column, measure);
                            // Columns whose total has only null elements are left out, so they
                            // take no rank and their extra cell stays empty.
                            if (!total.AllElementsAreNull)
                                values.Add(total.Value, column);
                        }
                        values.Sort();
                        // Ranks count down from Count over the ascending list. Totals 5, 9 and 2
                        // sort to 2, 5, 9 and get ranks 3, 2 and 1, so the largest total is rank
                        // 1. Equal totals still get distinct consecutive ranks.
                        rank = values.Count;
                        foreach (ValueLocation item in values) {
                            if (item.Value != null)
                                grid[grid.RowsDataLast + extracolumn, item.Location] = rank;
                            rank--;
                        }
                    }
                    extracolumn++;
                }
            } else {
                // With measures on columns, each measure owns one extra column at ColumnsDataLast
                // plus its position, and the data rows are ranked by that measure's row total.
                foreach (string uniqueName in grid.Structure.MeasureMap.Keys) {
                    measure = uniqueName;
                    MeasureMapRecord mr = grid.Structure.MeasureMap[uniqueName];
                    values.Clear();
                    if (grid.Structure.Measures[measure].IsNumeric) {
                        for (int rowat = grid.RowsDataFirst; rowat < grid.RowsDataLast; rowat++) {
                            total = CalculateRowTotal(rowat, measure);
                            if (!total.AllElementsAreNull)
                                values.Add(total.Value, rowat);
                        }
                        values.Sort();
                        rank = values.Count;
                        foreach (ValueLocation item in values) {
                            if (item.Value != null)
                                grid[item.Location, grid.ColumnsDataLast + extracolumn] = rank;
                            rank--;
                        }
                    }
                    // All header cells of the measure's extra column receive the caption, and
                    // merging on that column joins them.
                    rr = grid.GetCellRange(0, grid.ColumnsDataLast + extracolumn, grid.RowsDataFirst - 1, grid.ColumnsDataLast + extracolumn);
                    rr.Data = MeasureItem.ExtractCaption(measure) + "()";
                    rr.Style.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
                    grid.Cols[grid.ColumnsDataLast + extracolumn].AllowMerging = true;
                    extracolumn++;
                }
            }
        }
        internal void ShowForColumns() {
            CalculationResult total;
            // The row headers of the extra rows and the extra rows under the data columns get
            // their rank styles first.
            CellRange rr = grid.GetCellRange(grid.RowsDataLast, 0, grid.RowsTotal - 1, grid.ColumnsDataFirst - 1);
            rr.Style = grid.Styles["ExtraRowHeader"];
            rr = grid.GetCellRange(grid.RowsDataLast, grid.ColumnsDataFirst, grid.RowsTotal - 1, grid.ColumnsDataLast - 1);
            rr.Style = grid.Styles["RankBottom"];
            ValueList values = new ValueList();
            ValueList totalValues = new ValueList();
            int rank = 0;
            if (grid.Structure.MeasuresLocation == MeasureLocationEnum.Rows) {
                // Each data row whose first data cell belongs to a numeric measure has its cells
                // replaced by their rank across the row.
                for (int row = grid.RowsDataFirst; row < grid.RowsDataLast; row++) {
                    if (!grid.GetMeasure(row, grid.ColumnsDataFirst).IsNumeric)
                        continue;
                    values.Clear();
                    for (int column = grid.ColumnsDataFirst; column < grid.ColumnsDataLast; column++)
                        values.Add(grid.GetDecimalValue(row, column), column);
                    values.Sort();
                    // GetDecimalValue results are added even when null. Null sorts lowest, so it
                    // takes the highest rank number without being written: for null, 4, 7 the null
                    // cell is untouched, 4 gets rank 2 and 7 gets rank 1.
                    rank = values.Count;
                    foreach (ValueLocation item in values) {
                        if (item.Value != null)
                            grid[row, item.Location] = rank;
                        rank--;
                    }
                }
                // Per numeric measure, the rows listed under it in MeasureMap are ranked by row
                // total, and each rank goes into the grid's last column.
                foreach (string measure in grid.Structure.MeasureMap.Keys) {
                    if (!grid.Structure.Measures[measure].IsNumeric)
                        continue;
                    totalValues.Clear();
                    foreach (int row in grid.Structure.MeasureMap[measure].Keys) {
                        total = CalculateRowTotal(row);
                        if (!total.AllElementsAreNull) totalValues.Add(total.Value, row);
                    }
                    totalValues.Sort();
                    rank = totalValues.Count;
                    foreach (ValueLocation item in totalValues) {
                        if (item.Value != null)
                            grid[item.Location, grid.ColumnsTotal - 1] = rank;
                        rank--;
                    }
                }
            } else {
                // With measures on columns, the columns of each numeric measure are named in the
                // first entry of its map record's Values. Their cells are ranked down the column,
                // while their column totals are gathered and ranked into the last row.
                for (int outerloop = 0; outerloop < grid.Structure.MeasureMap.Keys.Count; outerloop++) {
                    totalValues.Clear();
                    string measure = grid.Structure.Measures[outerloop].UniqueName;
                    if (!grid.Structure.Measures[measure].IsNumeric)
                        continue;

                    MeasureMapRecord mp = grid.Structure.MeasureMap[measure];
                    foreach (string column in mp.Values[0]) {
                        values.Clear();
                        // Columns are looked up by name and then addressed by their current index.
                        int index = grid.Cols[column].Index;

                        total = CalculateColumnTotal(index);
                        if (!total.AllElementsAreNull) totalValues.Add(total.Value, index);

                        for (int row = grid.RowsDataFirst; row < grid.RowsDataLast; row++)
                            values.Add(grid.GetDecimalValue(row, index), row);
                        values.Sort();
                        rank = values.Count;
                        foreach (ValueLocation item in values) {
                            if (item.Value != null)
                                grid[item.Location, index] = rank;
                            rank--;
                        }
                    }
                    totalValues.Sort();
                    rank = totalValues.Count;
                    foreach (ValueLocation item in totalValues) {
                        if (item.Value != null)
                            grid[grid.RowsTotal - 1, item.Location] = rank;
                        rank--;
                    }
                }
            }
        }
        /// <summary>
        /// Pairs a value with the row or column index it came from, so that after sorting the rank
        /// can be written back to the right cell.
        /// </summary>
        private struct ValueLocation : IComparable {
            internal ValueLocation(decimal? val, int location) {
                this.Location = location;
                this.Value = val;
            }
            public int Location;
            public decimal? Value;
            public static bool operator >(ValueLocation v1, ValueLocation v2) {
                if (v1.Value == null) {
                    if (v2.Value != null)
                        return false;
                    else
                        return true;
                } else {
                    decimal? val = v1.Value;
                    decimal? vall = v2.Value;
                    return (val > vall);
                }
            }
            public static bool operator <(ValueLocation v1, ValueLocation v2) {
                if (v1.Value ==null) {
                    if (v2.Value !=null)
                        return false;
                    else
                        return true;
                } else {
                    decimal? val = v1.Value;
                    decimal? vall = v2.Value;
                    return (val < vall);
                }
            }
            public override int GetHashCode() {
                return Value.GetHashCode();
            }
            /// <summary>
            /// Sorting uses this comparison: null orders below every value and two values compare
            /// in decimal order, so the ascending sort puts nulls first.
            /// </summary>
            public int CompareTo(object obj) {
                ValueLocation temp = (ValueLocation)obj;
                decimal? vall = temp.Value;
                if (! Value.HasValue) {
                    if (vall.HasValue) return -1;
                    else return 1;
                } else {
                    if (Value.HasValue && !vall.HasValue) return 1;
                    if (Value.Value == vall.Value) return 0;
                    return (Value.Value > vall.Value) ? 1 : -1;
                }
            }
        }
        /// <summary>
        /// A list of value/location pairs whose Add overload builds the pair from a nullable
        /// decimal and an index.
        /// </summary>
        private class ValueList : List<ValueLocation> {
            public void Add(decimal? value, int location) {
                base.Add(new ValueLocation(value, location));
            }
            public ValueList() { }
        }
    }
}
