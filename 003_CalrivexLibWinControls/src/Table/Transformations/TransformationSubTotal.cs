/*
 * Turns a table with measures on columns into a grid outline with sum subtotals; with measures on
 * rows Apply leaves the grid as it is. It rewrites numeric cells as decimals and inserts a
 * GrandTotal column 0 to carry the tree. It then adds Sum subtotals per numeric data column for
 * each grouping level, styles the node rows and shows the outline down to level 1. Reset removes
 * the node rows and the GrandTotal column again, switching to the grid's thread when needed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using C1.Win.C1FlexGrid;
using Calrivex.Lib.Olap.Structure;

namespace Calrivex.Lib.WinControls.Table.Transformations {
    [Serializable]
    class TransformationSubTotal : TransformationBase {
        internal TransformationSubTotal() {
            // The flags say both the grid size and item positions change, since subtotal rows and
            // a column are inserted.
            this.affectsDisplayedData = Core.TransformationEffectTypeEnum.summaryGridSize | Core.TransformationEffectTypeEnum.itemPosition;
            this.Order = 0;
        }
        public override void Apply(object destination) {
            measureTotals = new Dictionary<KeyValuePair<string, int>, CalculationResult>();
            if (destination == null)
                grid = null;
            else {
                grid = (OlapTableControl)destination;
                if (grid.Structure.MeasuresLocation == MeasureLocationEnum.Rows) return;
                for (int i = grid.RowsDataFirst; i < grid.RowsDataLast; i++) {
                    for (int j = grid.ColumnsDataFirst; j < grid.ColumnsDataLast; j++) {
                        // Numeric cells are rewritten with their decimal value so the grid's Sum
                        // aggregate can add them.
                        if (grid.GetMeasure(i, j).IsNumeric) { 
                            decimal? val=grid.GetDecimalValue(i,j);
                            grid[i,j]=val;
                        }
                    }
                }
                grid.ColumnsFirstFixed = 1;
                grid.RowsExtra = 0;
                grid.ColumnsExtra = 0;
                grid.AllowFiltering = false;
                // Column 0 is inserted empty; grouping on it at level 0 puts all data rows in one
                // group, which becomes the grand total.
                Column c1 = grid.Cols.Insert(0);
                c1.AllowFiltering = AllowFiltering.None;
                c1.Name = "GrandTotal";
                grid.ColumnsFixed++;
                grid.Tree.Style = TreeStyleFlags.Symbols | TreeStyleFlags.Lines | TreeStyleFlags.ButtonBar;
                grid.Tree.Column = 0;
                grid.SubtotalPosition = SubtotalPositionEnum.AboveData;
                int topRowsFixed = grid.Rows.Fixed;
                int colsFixed = grid.Cols.Fixed;
                // Fixed columns are set to the frozen count while subtotals are built, and both
                // fixed counts are restored afterwards.
                grid.Cols.Fixed = grid.Cols.Frozen;
                for (int j = grid.ColumnsDataFirst; j < grid.ColumnsDataLast; j++) {
                    if (!grid.GetMeasure(grid.RowsDataFirst, j).IsNumeric)
                        continue;
                    grid.Subtotal(AggregateEnum.Sum, 0, 0, j, Calrivex.i18n.Language.WINCTRL_TranSubTtls_TtlTmplt);
                    // Each further header column i, from 1 up, gets its own outline level i.
                    for (int i = 1; i < grid.ColumnsDataFirst - 1; i++)
                        grid.Subtotal(AggregateEnum.Sum, i, i, j, Calrivex.i18n.Language.WINCTRL_TranSubTtls_TtlTmplt);
                }
                if (grid.Styles.Contains("SubtotalDataArea")) {
                    int lastCol = grid.Cols.Count - 1;
                    // Only node rows, the ones Subtotal inserted, get the SubtotalDataArea style,
                    // from column 1 to the last column.
                    for (int i = grid.RowsDataFirst; i < grid.RowsTotal; i++) { 
                        if (grid.Rows[i].IsNode) {
                            CellRange cr = grid.GetCellRange(i, 1, i, lastCol);
                            cr.Style = grid.Styles["SubtotalDataArea"];
                        }
                    }
                }
                CellRange cr1 = grid.GetCellRange(0, 0, grid.RowsTotal - 1, 0);
                cr1.Style = grid.Styles["ColumnHeader"];
                // Show(1) leaves the outline expanded down to level 1 only.
                grid.Tree.Show(1);
                grid.Cols.Fixed = colsFixed; 
                grid.Rows.Fixed = topRowsFixed;
                grid.RowsDataFirst = topRowsFixed;
                formater.Apply(grid);
            }
        }
        public override void Reset() {
            if (grid == null)
                return;
            // Grid changes must run on the grid's own thread, so a call from elsewhere is re-sent
            // through Invoke.
            if (grid.InvokeRequired) {
                grid.Invoke((ResetDelegate)(() => this.Reset()));
            } else {
                // remove subtotal rows
                for (int i = grid.Rows.Count - 1; i > 0; i--) {
                    // Walking from the bottom keeps lower indices valid as rows are removed; row 0
                    // is never examined.
                    if (grid.Rows[i].IsNode)
                        grid.Rows.Remove(i);
                }
                grid.Tree.Column = -1;
                // The fixed-column count drops only when the GrandTotal column was actually
                // present.
                if (grid.Cols.Contains("GrandTotal")) {
                    grid.Cols.Remove("GrandTotal");
                    grid.ColumnsFixed--;
                }
                grid.ColumnsFirstFixed = 0;
                
            }
        }
        private delegate void ResetDelegate();
    }
}
