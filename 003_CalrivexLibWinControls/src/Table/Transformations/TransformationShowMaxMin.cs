/*
 * Marks the cells holding the smallest and largest non-null values with the grid's Min and Max
 * styles, per numeric data row when measures are on rows and per data column otherwise. Apply
 * scans each line twice: once to find the extremes and once to restyle matching cells. Before
 * restyling a cell it records that cell's previous style name in undoBuffer. Reset replays the
 * buffer to put the old styles back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calrivex.Lib.Core;
using C1.Win.C1FlexGrid;

namespace Calrivex.Lib.WinControls.Table.Transformations {
    [Serializable]
    internal class TransformationShowMaxMin : TransformationBase {
        /// <summary>
        /// Set at construction, so either highlight can be switched off independently of the other.
        /// </summary>
        private bool showMin;
        private bool showMax;
        /// <summary>
        /// Cell positions and prior style names collected by Apply and replayed by Reset.
        /// </summary>
        private List<UndoRecord> undoBuffer;

        /// <summary>
        /// Keeps the style by name, or null when the cell had no style of its own, so that Reset
        /// can set it back through SetCellStyle.
        /// </summary>
        private struct UndoRecord {
            internal int row;
            internal int col;
            internal string styleName;            
            public UndoRecord(int r,int c,CellStyle cs) { 
                this.row=r;
                this.col=c;
                this.styleName=(cs!=null)?cs.Name:null; 
            }
        }

        internal TransformationShowMaxMin(bool showMin,bool showMax) {
            // Only cell styles change; data and layout stay as they were.
            this.affectsDisplayedData = TransformationEffectTypeEnum.Style;
            undoBuffer=new List<UndoRecord>();
            this.showMin = showMin;
            this.showMax = showMax;
        }
        public override void Reset() {
            try {
                if (grid != null) {
                    foreach (UndoRecord ur in undoBuffer) {
                        // Records pointing past the grid's current row or column count are skipped
                        // rather than indexed.
                        if((ur.row<grid.Rows.Count)&&(ur.col<grid.Cols.Count)) grid.SetCellStyle(ur.row, ur.col, ur.styleName);
                    }
                }
            }
            catch (Exception ex) {
                // Any failure while restoring is reported through OlapCommandHandler.Notify
                // instead of propagating.
                Calrivex.Lib.WinControls.Commands.OlapCommandHandler.Notify(ex);
            }
        }
        public override void Apply(object destination) {
            measureTotals = new Dictionary<KeyValuePair<string, int>, CalculationResult>();
            if (destination == null) grid = null;
            else {
                grid = (OlapTableControl)destination;
                Clear();
                CellStyle min=grid.Styles["Min"];
                CellStyle max=grid.Styles["Max"];
                decimal? minValue=null;
                decimal? maxValue=null;
                decimal? val=null;
                int j = 0;
                if (grid.Structure.MeasuresLocation == Olap.Structure.MeasureLocationEnum.Rows) {
                    for (int i = grid.RowsDataFirst; i < grid.RowsDataLast; i++) {
                        // Whether a row counts as numeric is decided by the measure of its first
                        // data cell.
                        if (!grid.GetMeasure(i, grid.ColumnsDataFirst).IsNumeric)
                            continue;
                        minValue = maxValue = grid.GetDecimalValue(i, grid.ColumnsDataFirst);
                        int start = grid.ColumnsDataFirst;
                        // Seeds min and max with the first non-null cell in the row. A row of only
                        // nulls falls back to 0, and then no cell is styled because the marking
                        // loop skips nulls.
                        while ((start < grid.ColumnsDataLast) && ((minValue = maxValue = grid.GetDecimalValue(i, start)) == null))
                            start++;
                        if (maxValue == null)
                            maxValue = 0;
                        if (minValue == null)
                            minValue = 0;
                        for (j = grid.ColumnsDataFirst; j < grid.ColumnsDataLast; j++) {
                            if ((val = grid.GetDecimalValue(i, j)) == null)
                                continue;
                            if (val > maxValue)
                                maxValue = val;
                            if (val < minValue)
                                minValue = val;
                        } // for
                        for (j = grid.ColumnsDataFirst; j < grid.ColumnsDataLast; j++) {
                            if ((val = grid.GetDecimalValue(i, j)) == null)
                                continue;
                            // Min wins when a cell equals both extremes. In a row 3, 7, 3 both 3s
                            // get Min and 7 gets Max, and a row of equal values gets only Min when
                            // showMin is set.
                            if (showMin && (val == minValue)) {
                                undoBuffer.Add(new UndoRecord(i, j, grid.GetCellStyle(i, j)));
                                grid.SetCellStyle(i, j, min);
                            } else if (showMax && (val == maxValue)) {
                                undoBuffer.Add(new UndoRecord(i, j, grid.GetCellStyle(i, j)));
                                grid.SetCellStyle(i, j, max);
                            }
                        } // for
                    } // for
                } else {
                    // The same two passes run per data column, deciding numeric by the measure in
                    // the first data row.
                    for (j = grid.ColumnsDataFirst; j < grid.ColumnsDataLast; j++) {
                        if (!grid.GetMeasure(grid.RowsDataFirst, j).IsNumeric)
                            continue;
                        int start = grid.RowsDataFirst;
                        while ((start < grid.RowsDataLast) && ((minValue = maxValue = grid.GetDecimalValue(start, j)) == null))
                            start++;
                        if (maxValue == null)
                            maxValue = 0;
                        if (minValue == null)
                            minValue = 0;
                        for (int i = grid.RowsDataFirst; i < grid.RowsDataLast; i++) {
                            if ((val = grid.GetDecimalValue(i, j)) == null)
                                continue;
                            if (val > maxValue)
                                maxValue = val;
                            if (val < minValue)
                                minValue = val;
                        }// for
                        for (int i = grid.RowsDataFirst; i < grid.RowsDataLast; i++) {
                            if ((val = grid.GetDecimalValue(i, j)) == null)
                                continue;
                            if (showMin && (val == minValue)) {
                                undoBuffer.Add(new UndoRecord(i,j,grid.GetCellStyle(i,j)));
                                grid.SetCellStyle(i, j, min);
                            } else if (showMax && (val == maxValue)) {
                                undoBuffer.Add(new UndoRecord(i,j,grid.GetCellStyle(i,j)));
                                grid.SetCellStyle(i, j, max);
                            }
                        } // for
                    }
                }
            }
        }
    }
}
