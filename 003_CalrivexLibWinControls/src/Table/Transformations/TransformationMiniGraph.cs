/*
 * Turns an OLAP pivot grid into a mini-chart layout. For each configured measure it groups that
 * measure's columns or rows together, adds custom merged ranges over headers and data cells, and
 * gives each merged data block a chart renderer from a MiniChartEngine. It then loads the
 * renderers' data and sizes the columns and rows. Apply runs the whole sequence through
 * SetMiniGraph, which ends by publishing the engine on the grid. The stages share the grid field,
 * MeasureMap and miniGraphEngine, and link each configuration to its measure through
 * MeasureItem.Display. Most steps branch on whether measures sit on columns, on rows or on both,
 * and Reset restores column order, merges and captions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using C1.Win.C1FlexGrid;
using Calrivex.Lib.Configuration;
using System.Windows.Forms;
using Calrivex.Lib.WinControls.Chart.Mini;
using Calrivex.Lib.Olap.Data;
using System.Drawing;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Olap.Structure;

namespace Calrivex.Lib.WinControls.Table.Transformations
{
    public partial class TransformationMiniGraph : TransformationBase
    {
        /// <summary>
        /// Holds the caller's list by reference, so when SetMiniGraph removes entries of type None,
        /// the caller's list loses them too.
        /// </summary>
        List<C1ChartConfiguration> _configuration;
        public List<C1ChartConfiguration> Configuration
        {
            get
            {
                return this._configuration;
            }
            set
            {
                this._configuration = value;
            }
        }

        /// <summary>
        /// Scans the cube of the active report's query structure and returns the UniqueName of the
        /// first dimension whose Type is Measure. Returns an empty string when there is no grid or
        /// no such dimension. Callers use the result as a case-insensitive prefix to tell measure
        /// members apart from ordinary members.
        /// </summary>
        public string measuresHUn
        {
            get
            {
                if (grid == null)
                    return string.Empty;
                Calrivex.Lib.Olap.Structure.Cube oc = (((CP3.PlayerReport)(grid.ActiveAnalysis as CP3.Report)).DataStructure as QueryStructure).Cube;
                foreach (Calrivex.Lib.Olap.Structure.Dimension d in oc.Dimensions)
                {
                    if (d.Type == DimensionTypeEnum.Measure)
                    {
                        return d.UniqueName;
                    }
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// SetMiniGraph replaces this with a new engine on each run and hands it to grid.MiniGraph
        /// at the end. Reset clears its renderers, and EnumerateMeasures clears it unless only the
        /// map is wanted.
        /// </summary>
        public MiniChartEngine miniGraphEngine = null;

        /// <summary>
        /// Maps a measure's unique name to the places it occupies: column names when measures are
        /// on columns or on both axes, and data-row indexes written as strings when
        /// EnumerateMeasures finds measures on rows. SetMiniGraph rebuilds it from
        /// grid.Structure.MeasureMap.
        /// </summary>
        public Dictionary<string, List<string>> MeasureMap = new Dictionary<string, List<string>>();

        /// <summary>
        /// Both offsets stay 0 in the code shown. They act as the first column and first row for
        /// the corner header merge and for row-header lookups during vertical merging.
        /// </summary>
        private int GridColumnNumberCorrection = 0;
        private int GridRowNumberCorrection = 0;

        /// <summary>
        /// Keeps the passed list itself rather than a copy and sets the inherited Order to 1000.
        /// </summary>
        public TransformationMiniGraph(List<C1ChartConfiguration> configs)
        {
            this.Configuration = configs;
            Order = 1000;
        }

        /// <summary>
        /// SetMiniGraph assigns the grid field from destination, so it has to run before any other
        /// member touches grid. An exception is dispatched rather than rethrown, and resizing is
        /// reset to Both whether the run succeeded or not.
        /// </summary>
        public override void Apply(object destination)
        {
            try
            {
                SetMiniGraph(destination);
            }
            catch (Exception ex)
            {
                RENDARA.DispatchException(ex, true);
            }
            grid.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.Both;
        }

        /// <summary>
        /// Returns false as soon as a measure that has a Display uses a chart type other than
        /// Numeric. Measures without a Display are skipped, so an empty list, or one with no
        /// displays at all, gives true. SetMiniGraph allows filtering only in that case.
        /// </summary>
        bool MiniGraph_CheckIfAllNumberic(List<MeasureItem> list)
        {
            foreach (MeasureItem mi in list)
            {
                if (mi.Display != null)
                    if (mi.Display.MiniGraphType != MiniChartType.Numeric)
                        return false;
            }
            return true;
        }

        /// <summary>
        /// Rebuilds MeasureMap by reading measure coordinates out of the grid cells. Passing true
        /// skips clearing the engine, so the map can be built before miniGraphEngine exists. Any
        /// exception is dispatched and leaves the map partly filled.
        /// </summary>
        public void EnumerateMeasures(bool bJustCreateMeasureMap = false)
        {
            if (!bJustCreateMeasureMap)
            {
                miniGraphEngine.Clear();
            }
            MeasureMap.Clear();
            int h, c, j2;
            string tempMNAme;
            string tempItemMName;
            object cellData;
            Exception ex;

            // The two "Last" grid properties are one past the final index, so subtracting 1 gives
            // inclusive bounds. For example, ColumnsDataLast 8 means the data columns end at 7.
            int firstDataColumn = grid.ColumnsDataFirst;
            int bottomDataRow = grid.RowsDataLast - 1;
            int lastDataColumn = grid.ColumnsDataLast - 1;
            try
            {
                int measureRow = -1; // row with measures

                // Ensure column names
                try
                {
                    // Map values are column names, so each non-fixed column must have one. Unnamed
                    // columns get "SafeIndex_" plus their SafeIndex, and a failure here is
                    // dispatched without stopping the scan.
                    for (h = grid.ColumnsFixed; h <= grid.Cols.Count - 1; h++)
                    {
                        if (string.IsNullOrEmpty(grid.Cols[h].Name))
                        {
                            grid.Cols[h].Name = "SafeIndex_" + grid.Cols[h].SafeIndex.ToString();
                        }
                    }
                }
                catch (Exception ex1)
                {
                    ex = ex1;
                    RENDARA.DispatchException(ex, true);
                }
                // Without any report measures the map stays empty and nothing else is done.
                if (!((grid.ActiveAnalysis as CP3.Report).AllMeasures.Count > 0))
                    return;
                if (grid.Structure.MeasuresLocation == MeasureLocationEnum.Columns
                    || grid.Structure.MeasuresLocation == MeasureLocationEnum.Both)
                {

                    // When measures sit on both axes, every named data column is filed under the
                    // report's first measure.
                    if (grid.Structure.MeasuresLocation == MeasureLocationEnum.Both)
                    {
                        tempMNAme = (grid.ActiveAnalysis as CP3.Report).AllMeasures[0].UniqueName;
                        MeasureMap.Add(tempMNAme, new List<string>());
                        for (h = firstDataColumn; h <= lastDataColumn; h++)
                        {
                            if (!string.IsNullOrEmpty(grid.Cols[h].Name))
                            {
                                tempItemMName = grid.Cols[h].Name;
                                MeasureMap[tempMNAme].Add(tempItemMName);
                            }
                        }

                    }
                    else
                    {
                        // Measures on columns only: each fixed row is tested through the cell in
                        // the last non-extra column. A row whose Member or Measure coordinate
                        // starts with the measure hierarchy name is the measure header row.
                        if (grid.Rows.Fixed > 0)
                        {
                            for (h = 0; h < grid.Rows.Fixed; h++)
                            {
                                cellData = grid.GetUserData(h, grid.Cols.Count - 1 - grid.ColumnsExtra);
                                tempMNAme = string.Empty;
                                if (cellData is Coord)
                                {
                                    if ((cellData as Coord).ElementType == CoordType.Member ||
                                        (cellData as Coord).ElementType == CoordType.Measure)
                                    {
                                        tempMNAme = (cellData as Coord).UniqueName;
                                    }
                                }
                                if (string.IsNullOrEmpty(tempMNAme))
                                    continue;
                                // Both sides are lowered, so the prefix test ignores case.
                                if (tempMNAme.ToLower().StartsWith(measuresHUn.ToLower()))
                                {
                                    measureRow = h;
                                    // Files each data column under the measure named in the header
                                    // row. For example, if columns named A and B both show measure
                                    // M, the result is MeasureMap[M] = [A, B].
                                    for (int x = firstDataColumn; x <= lastDataColumn; x++)
                                    {
                                        cellData = grid.GetUserData(measureRow, x);
                                        if (cellData is Coord)
                                        {
                                            if ((cellData as Coord).UniqueName.ToLower().StartsWith(measuresHUn.ToLower()))
                                            {
                                                tempMNAme = (cellData as Coord).UniqueName;
                                                tempItemMName = grid.Cols[x].Name;
                                                if (!MeasureMap.ContainsKey(tempMNAme))
                                                    MeasureMap.Add(tempMNAme, new List<string>());
                                                MeasureMap[tempMNAme].Add(tempItemMName);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else if (grid.Structure.MeasuresLocation == MeasureLocationEnum.Rows)
                {

                    // Measures on rows: looks for the header column whose first data row holds a
                    // MemberItem under the measure hierarchy. There is no break, so the last such
                    // column found is the one used.
                    int tempColIndex = -1;
                    for (c = 0; c < grid.ColumnsDataFirst; c++)
                    {
                        cellData = grid.GetUserData(grid.RowsDataFirst, c);
                        if (cellData is MemberItem)
                        {
                            if ((cellData as MemberItem).UniqueName.ToLower().StartsWith(measuresHUn.ToLower()))
                            {
                                tempColIndex = c;
                            }
                        }
                    }

                    // Each data row that holds a MeasureItem in that column is tagged with the
                    // measure name in Row.UserData, and its index is stored as text. For example,
                    // rows 4 and 6 holding M give MeasureMap[M] = ["4", "6"].
                    for (j2 = grid.RowsDataFirst; j2 <= bottomDataRow; j2++)
                    {
                        MeasureItem mx = grid.GetUserData(j2, tempColIndex) as MeasureItem;
                        // Both operands are typed MemberItem, so the == used is the one chosen for
                        // MemberItem operands.
                        if ((MemberItem)mx != (MemberItem)null)
                        {
                            tempMNAme = mx.UniqueName;
                            if (!MeasureMap.ContainsKey(tempMNAme))
                                MeasureMap.Add(tempMNAme, new List<string>());
                            grid.Rows[j2].UserData = tempMNAme;
                            MeasureMap[tempMNAme].Add(j2.ToString());
                        }
                    }
                }
            }
            catch (Exception ex1)
            {
                ex = ex1;
                RENDARA.DispatchException(ex, true);
            }
        }

        void InvertGraphAxis(C1ChartConfiguration config)
        {

        }

        void ShowStacked(C1ChartConfiguration config)
        {

        }



        void MinMaxY(C1ChartConfiguration config)
        {

        }

        /// <summary>
        /// Merges the data cells under one measure's block of columns in the measure header row.
        /// The block runs from the first column whose coordinate equals the configured measure
        /// through the last column of that contiguous run. With no monitor row, each data row is
        /// merged across the whole block. Otherwise the block is split by the member name in the
        /// monitor row. Nothing happens when no measure row exists.
        /// </summary>
        private void MergeColumns(C1ChartConfiguration config, int measuresRow, int rowToMonitor)
        {
            int leftEdgeOfRange = grid.ColumnsFixed;
            if (measuresRow == -1)
                return;
            Coord lastItem = grid.GetCoord(measuresRow, leftEdgeOfRange);
            string measureUN = config.MeasureIdentity.UniqueMeasureName;
            // Moves the left edge to the first column that holds the configured measure.
            while (lastItem.UniqueName != measureUN)
                lastItem = grid.GetCoord(measuresRow,
                    ++leftEdgeOfRange);
            int rightEdgeOfRange = leftEdgeOfRange;
            lastItem = grid.GetCoord(measuresRow, rightEdgeOfRange);
            // Walks right while the measure continues, stopping at ColumnsDataLast, and then steps
            // back one. For example, if columns 4 and 5 match and column 6 does not, the loop
            // exits at 6 and the right edge becomes 5.
            while (lastItem.UniqueName == measureUN)
            {
                rightEdgeOfRange++;
                if (rightEdgeOfRange >= grid.ColumnsDataLast)
                    break;
                lastItem = grid.GetCoord(measuresRow, rightEdgeOfRange);
            }
            rightEdgeOfRange--;

            if (rowToMonitor == -1)
            {
                for (int i = grid.RowsFixed;
                i < grid.RowsDataLast; i++)
                {
                    CellRange cr =
                    grid.GetCellRange(i,
                        leftEdgeOfRange,
                        i, rightEdgeOfRange);
                    grid.MergedRanges.Add(cr);
                }
            }
            else
            {
                // Groups the block's columns by the unique name found in the monitor row. For
                // example, Q1, Q1, Q2, Q2 over columns 4–7 gives merges over 4–5 and 6–7 in every
                // data row.
                Dictionary<string, List<int>> theResults =
                    new Dictionary<string, List<int>>();
                for (int theColumnIndex = leftEdgeOfRange; theColumnIndex < rightEdgeOfRange + 1; theColumnIndex++)
                {
                    lastItem = grid.GetCoord(rowToMonitor, theColumnIndex);
                    if (theResults.ContainsKey(lastItem.UniqueName))
                    {
                        theResults[lastItem.UniqueName].Add(theColumnIndex);
                    }
                    else
                    {
                        theResults.Add(
                            lastItem.UniqueName, new List<int> { theColumnIndex });
                    }
                }
                foreach(KeyValuePair<string, List<int>> theKV in theResults)
                {
                    

                    for (int i = grid.RowsFixed;
                i < grid.RowsDataLast; i++)
                    {
                        CellRange cr =
                        grid.GetCellRange(i,
                            theKV.Value.First(),
                            i, theKV.Value.Last());
                        grid.MergedRanges.Add(cr);
                    }
                }
            }
        }

        /// <summary>
        /// Merges data rows that repeat the same member in column 0, restricted to the columns of
        /// the configured measure. It returns early when there is no measure row, or when every
        /// member occurs only once and there is nothing to merge.
        /// </summary>
        private void MergeRows(C1ChartConfiguration config, int measuresRow)
        {
            if (measuresRow == -1)
                return;
            Dictionary<string, List<int>>
                monitoredRowItems = new Dictionary<string, List<int>>();
            // The scan runs to Rows.Count, so rows after RowsDataLast are included in the
            // grouping.
            for (int i = grid.RowsDataFirst;
                i < grid.Rows.Count; i++)
            {

                Coord rowItem = grid.GetCoord(i, 0);
                if (monitoredRowItems.ContainsKey(rowItem.UniqueName))
                    monitoredRowItems[rowItem.UniqueName].Add(i);
                else
                    monitoredRowItems.Add(rowItem.UniqueName,
                        new List<int> { i });

            }
            if (monitoredRowItems.All(e => e.Value.Count == 1))
                return;
            List<int> leftAndRightEdges =
                new List<int>();
            // Collects every data column whose measure header equals the configured measure; the
            // first and last entries serve as the span edges.
            for (int i = grid.ColumnsDataFirst;
                i < grid.ColumnsDataLast; i++)
            {
                Coord measureCoord = grid.GetCoord(measuresRow, i);
                if (measureCoord.UniqueName != config.MeasureIdentity.UniqueMeasureName)
                    continue;
                leftAndRightEdges.Add(i);
            }
            foreach (KeyValuePair<string, List<int>> kv in monitoredRowItems)
            {
                // With MergeColumns, one range covers the member's rows and the whole measure
                // span. Otherwise each measure column gets its own vertical range. For example, a
                // member on rows 3–4 with measure columns 5–6 gives 3–4 × 5–6, or else 3–4 × 5 and
                // 3–4 × 6.
                if (config.MergeColumns)
                {
                    CellRange cr =
                    grid.GetCellRange(kv.Value.First(),
                        leftAndRightEdges.First(),
                        kv.Value.Last(),
                        leftAndRightEdges.Last());
                    grid.MergedRanges.Add(cr,true);
                }
                else
                {
                    foreach (int i2 in leftAndRightEdges)
                    {
                        CellRange cr =
                        grid.GetCellRange(kv.Value.First(),
                            i2,
                            kv.Value.Last(), i2);
                        grid.MergedRanges.Add(cr);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the three caption merges in a fixed order: the measure header row, then the monitor
        /// row, then the grouping row.
        /// </summary>
        private void MergeCaptions(int measuresRow, int rowToMonitor, int rowToMergeIndex)
        {
            MergeMeasureCaptions(measuresRow);
            MergeRowToMonitorCaptions(rowToMonitor);
            MergeGroupingMemberCaptions(measuresRow, rowToMonitor, rowToMergeIndex);
        }

        /// <summary>
        /// Applies only when measures are on columns or on both axes, and works per configuration.
        /// With a monitor row, the measure's columns are grouped by monitor caption, and each
        /// group's cells in rowToMergeIndex get a "first - last" caption and one merged range.
        /// Without one, a single range spans the measure's columns, or all data columns when there
        /// is no measure row.
        /// </summary>
        private void MergeGroupingMemberCaptions(int measuresRow, int rowToMonitor, int rowToMergeIndex)
        {
            if (grid.Structure.MeasuresLocation == MeasureLocationEnum.Columns
                || grid.Structure.MeasuresLocation == MeasureLocationEnum.Both)
            {
                foreach (C1ChartConfiguration config in Configuration)
                {
                    if (rowToMonitor != -1)
                    {
                        Dictionary<string, List<int>> theResults =
                            new Dictionary<string, List<int>>();
                        for (int i = grid.ColumnsDataFirst;
                            i < grid.ColumnsDataLast; i++)
                        {
                            if (grid.GetCoord(measuresRow, i).UniqueName != config.MeasureIdentity.UniqueMeasureName)
                                continue;
                            string caption = grid.GetCoord(rowToMonitor, i).Caption;
                            if (!theResults.ContainsKey(caption))
                                theResults.Add(caption, new List<int> { i });
                            else
                                theResults[caption].Add(i);
                        }
                        
                        foreach(KeyValuePair<string,List<int>> kv in theResults)
                        {
                            string replacementString =
                                GenerateCaption(kv.Value, rowToMergeIndex);
                            for(int i2 = 0; i2 < kv.Value.Count;i2++)
                            {
                                // The caption is written into every cell of the group as well as
                                // into the merged range, so the text stays the same if the merge
                                // is later removed.
                                grid[rowToMergeIndex, kv.Value[i2]] = replacementString;
                            }
                            CellRange cr = grid.GetCellRange(rowToMergeIndex, kv.Value.First(), rowToMergeIndex, kv.Value.Last());
                            cr.Data = replacementString;
                            grid.MergedRanges.Add(cr);
                        }
                    }
                    else
                    {
                        List<int> listOfColumns = new List<int>();
                        for (int i = grid.ColumnsDataFirst;
                            i < grid.ColumnsDataLast; i++)
                        {
                            if(measuresRow != -1)
                                if (grid.GetCoord(measuresRow, i).UniqueName != config.MeasureIdentity.UniqueMeasureName)
                                    continue;
                            listOfColumns.Add(i);
                        }
                        string replacementString =
                            GenerateCaption(listOfColumns, rowToMergeIndex);
                        CellRange cr = grid.GetCellRange(rowToMergeIndex, listOfColumns.First(), rowToMergeIndex, listOfColumns.Last());
                        cr.Data = replacementString;
                        grid.MergedRanges.Add(cr);
                        // When the configuration merges columns, each data row is merged across
                        // the full data width, not just across this measure's columns.
                        for (int j = grid.RowsDataFirst;
                       j < grid.RowsDataLast; j++)
                        { 

                            if (config.MergeColumns)
                            {
                                cr = grid.GetCellRange(j, grid.ColumnsDataFirst, j, grid.ColumnsDataLast - 1);
                                grid.MergedRanges.Add(cr, true);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies only when measures are on columns. Groups the data columns by their caption in
        /// the monitor row and turns each group into merged ranges that show that caption.
        /// </summary>
        private void MergeRowToMonitorCaptions(int rowToMonitor)
        {
            if (grid.Structure.MeasuresLocation == MeasureLocationEnum.Columns)
            {
                if (rowToMonitor != -1)
                {
                    Dictionary<string, List<int>> theResults =
                        new Dictionary<string, List<int>>();
                    for (int i = grid.ColumnsDataFirst;
                        i < grid.ColumnsDataLast; i++)
                    {
                        
                        string caption = grid.GetCoord(rowToMonitor, i).Caption;
                        if (!theResults.ContainsKey(caption))
                            theResults.Add(caption, new List<int> { i });
                        else
                            theResults[caption].Add(i);
                    }
                    foreach (KeyValuePair<string, List<int>> kv in theResults)
                    {
                        // GroupAdjacentBy is given x + 1 == y, which holds only between
                        // consecutive column indexes. Each group it returns becomes one range from
                        // its first to its last index, so equal captions that are not side by side
                        // are not spanned.
                        var groups = kv.Value.GroupAdjacentBy((x, y) => x + 1 == y).ToList();
                        foreach(IEnumerable<int> rangeAll in groups)
                        {
                            CellRange cr = grid.GetCellRange(rowToMonitor, rangeAll.First(), rowToMonitor, rangeAll.Last());
                            cr.Data = kv.Key;
                            grid.MergedRanges.Add(cr);
                        }
                        
                    }
                }
            }
        }

        /// <summary>
        /// Applies only when measures are on columns. Moves the columns listed for each measure, in
        /// dictionary order, into consecutive positions starting at the first data column;
        /// tempCounter is the next free position.
        /// </summary>
        private void SortColumns(Dictionary<string, List<string>> myMap)
        {
            int tempCounter = grid.ColumnsDataFirst;
            if (grid.Structure.MeasuresLocation == MeasureLocationEnum.Columns)
            {
                foreach (KeyValuePair<string, List<string>> kv in myMap)
                {
                    for (int i = grid.ColumnsDataFirst; i < grid.ColumnsDataLast; i++)
                    {
                        if (kv.Value.Contains(grid.Cols[i].Name))
                        {
                            grid.Cols.Move(grid.Cols[i].Index, tempCounter++);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies only when measures are on columns. Groups the data columns by their caption in
        /// the measure row and merges each caption from its first to its last column. For example,
        /// Sales, Sales, Cost over columns 3–5 gives ranges 3–4 "Sales" and 5 "Cost".
        /// </summary>
        private void MergeMeasureCaptions(int measuresRow)
        {
            if (grid.Structure.MeasuresLocation == MeasureLocationEnum.Columns)
            {
                Dictionary<string, List<int>> theResults =
                    new Dictionary<string, List<int>>();
                for (int i = grid.ColumnsDataFirst;
                    i < grid.ColumnsDataLast; i++)
                {
                    string caption = grid.GetCoord(measuresRow, i).Caption;
                    if (!theResults.ContainsKey(caption))
                        theResults.Add(caption, new List<int> { i });
                    else
                        theResults[caption].Add(i);
                }
                foreach (KeyValuePair<string, List<int>> kv in theResults)
                {
                    CellRange cr = grid.GetCellRange(measuresRow, kv.Value.First(), measuresRow, kv.Value.Last());
                    cr.Data = kv.Key;
                    grid.MergedRanges.Add(cr);
                }
            }
        }

        /// <summary>
        /// Custom merging makes the grid merge only the ranges in MergedRanges, so existing ranges
        /// are cleared first. Redraw stays off until SetMiniGraph turns it back on at the end.
        /// </summary>
        private void SetGridMergeDefaults()
        {
            grid.AllowResizing = AllowResizingEnum.Columns;
            grid.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.CellRange;
            grid.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            grid.MergedRanges.Clear();
                
            grid.AllowMerging = AllowMergingEnum.Custom;
            grid.Redraw = false;
        }


        /// <summary>
        /// Asks the user for confirmation when data rows times data columns exceeds 20000; for
        /// example, 250 × 100 = 25000 triggers the question. Answering No restores free merging,
        /// auto-sizes the grid, turns redraw back on and returns false. Smaller grids return true
        /// without asking.
        /// </summary>
        private bool AllowHugeTableRender()
        {
            bool returnResult = false;
            if (grid.RowsDataCount * grid.ColumnsDataCount > 20000)
            {
                DialogResult result1 = MessageBox.Show(i18n.Language.WINCTRL_TrnsfrmMG_BigDtMsg, i18n.Language.WINCTRL_TrnsfrmMG_BigDtTtl,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result1 == DialogResult.No)
                {
                    grid.AllowMerging = AllowMergingEnum.Free;
                    grid.AutoSizeCols();
                    grid.AutoSizeRows();
                    grid.Redraw = true;

                }
                else
                    returnResult = true;
            }
            else returnResult = true;
            return returnResult;
        }

        /// <summary>
        /// Writes each header cell's text back to its coordinate's Caption, covering all fixed rows
        /// from the first non-fixed column up to the data end. This replaces any "first - last"
        /// range captions left by earlier merging. Null cells are skipped, and a cell is only
        /// written when its text differs.
        /// </summary>
        private void ResetCaptions()
        {
            for (int i = 0; i < grid.RowsFixed; i++)
            {
                for (int j = grid.ColumnsFixed; j < grid.ColumnsDataLast; j++)
                {
                    if (grid[i, j] == null)
                        continue;
                    Coord c = grid.GetCoord(i, j);
                    string tempCellData = c.Caption;
                    if (grid[i, j].ToString() != tempCellData)
                        grid[i, j] = tempCellData;
                }
            }
        }

        private bool HasMiniGraph()
        {
            if (this.Configuration.Count < 0)
            {
                grid.AllowMerging = AllowMergingEnum.Free;
                grid.AutoSizeCols();
                grid.AutoSizeRows();
                grid.Redraw = true;
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Starting at the row just above the merge row and moving up, returns the first header row
        /// whose coordinate at the first data column is not a measure. Returns -1 when the merge
        /// row is 0 or missing, or when every row above it is a measure row. For example, rows 0
        /// (year), 1 (measures), 2 (month) with merge row 2 give 0.
        /// </summary>
        private int GetRowToMonitor(int rowToMergeIndex)
        {
            if (rowToMergeIndex <= 0)
                return -1;
            else
            {
                for (int i = rowToMergeIndex - 1; i >= 0; i--)
                {

                    Coord c = grid.GetCoord(i, grid.ColumnsDataFirst);
                    if (c.ElementType != CoordType.Measure)
                        return i;

                }
                return -1;
            }
        }

        /// <summary>
        /// Scans upward from the last header row and returns the lowest row that is not a measure
        /// row, or -1 when there is none.
        /// </summary>
        private int GetRowToMergeIndex()
        {
            for (int i = grid.RowsDataFirst - 1; i >= 0; i--)
            {
                Coord c = grid.GetCoord(i, grid.ColumnsDataFirst);
                if (c.ElementType != CoordType.Measure)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Scans upward from the last header row and returns the lowest row whose coordinate at the
        /// first data column is a measure, or -1 when there is none.
        /// </summary>
        private int GetMeasuresRow()
        {
            for (int i = grid.RowsDataFirst - 1; i >= 0; i--)
            {
                Coord c = grid.GetCoord(i, grid.ColumnsDataFirst);
                if (c.ElementType == CoordType.Measure)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Finds the measure that applies to a cell. It first looks up column c through the header
        /// rows, from bottom to top. Then it looks left along row r through the header columns,
        /// from right to left. If neither holds a measure, it returns the report's first measure,
        /// or an empty string when the active analysis is not a report.
        /// </summary>
        private string GetFastQueryMeasure(int r, int c)
        {
            if (grid.RowsDataFirst > 0)
            {
                for (int i = grid.RowsDataFirst - 1; i >= 0; i--)
                {
                    Coord tempCoord = grid.GetCoord(i, c);
                    if (tempCoord.ElementType == CoordType.Measure)
                        return tempCoord.UniqueName;
                }
            }
            if (grid.ColumnsDataFirst > 0)
            {
                for (int i = grid.ColumnsDataFirst - 1; i >= 0; i--)
                {
                    Coord tempCoord = grid.GetCoord(r, i);
                    if (tempCoord.ElementType == CoordType.Measure)
                        return tempCoord.UniqueName;
                }
            }
            if (grid.ActiveAnalysis is CP3.Report)
                return (grid.ActiveAnalysis as CP3.Report).AllMeasures[0].UniqueName;
            else
                return string.Empty;
        }

        /// <summary>
        /// Builds "first - last" from the captions at the list's first and last columns in the
        /// given row; for example, Jan and Mar give "Jan - Mar".
        /// </summary>
        private string GenerateCaption(List<int> list, int rowToMergeIndex)
        {
            string startCap = grid.GetCoord(rowToMergeIndex, list.First()).Caption;
            string endCap = grid.GetCoord(rowToMergeIndex, list.Last()).Caption;
            return string.Format("{0} - {1}", startCap, endCap);
        }

        /// <summary>
        /// Copies, for each measure key, the string values of the first entry of its
        /// MeasureMapRecord into a new list; any further entries in the record are not copied.
        /// </summary>
        private Dictionary<string, List<string>> GenerateMeasureDict(MeasureMap mm)
        {
            Dictionary<string, List<string>> returnResults =
                new Dictionary<string, List<string>>();
            foreach (KeyValuePair<string, MeasureMapRecord> kv in mm)
            {
                List<string> result =
                    new List<string>();
                result.AddRange(kv.Value.ToList()[0].Value);
                returnResults.Add(kv.Key, result);
            }
            return returnResults;
        }

        /// <summary>
        /// Moves each column named "Column_" plus an index back to that index, turns merging off
        /// and multi-column sorting back on, and auto-sizes the grid. It then drops all merged
        /// ranges and renderers and restores the header captions. Nothing happens while Target is
        /// null.
        /// </summary>
        public override void Reset()
        {
            if (this.Target == null)
                return;
            for(int i = grid.ColumnsDataFirst;
                i < grid.ColumnsDataLast; i++)
            {
                int temp = grid.Cols["Column_"+i.ToString()].Index;
                grid.Cols.Move(temp, i);
            }
            grid.AllowMerging = AllowMergingEnum.None;
            grid.AllowSorting = AllowSortingEnum.MultiColumn;
            grid.AutoSizeColumns();
            grid.AutoSizeRows();
            grid.MergedRanges.Clear();
            if (miniGraphEngine != null)
                miniGraphEngine.Renderers.Clear();
            ResetCaptions();
        }
        /// <summary>
        /// True when the measure location is none of Columns, Rows or Both.
        /// </summary>
        private bool MeasureNotSpecified
        {
            get
            {
                if (grid.Structure.MeasuresLocation != MeasureLocationEnum.Columns
                            && grid.Structure.MeasuresLocation != MeasureLocationEnum.Rows
                            && grid.Structure.MeasuresLocation != MeasureLocationEnum.Both)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Keeps the part after the last "].[" and drops the final character. "].&amp;[" is first
        /// rewritten to "].[" so key-style names split the same way. For example, "[Time].[Year]"
        /// becomes "Year".
        /// </summary>
        private string GetLevelCaption(string level)
        {
            string levelCaption = level.Replace("].&[", "].[");
            levelCaption = levelCaption.Substring(levelCaption.LastIndexOf("].[") + 3);
            levelCaption = levelCaption.Substring(0, levelCaption.Length - 1);
            return levelCaption;
        }

        /// <summary>
        /// Adds one merged header range on a single row. Its text is either "first - last" taken
        /// from the coordinates at both ends, or the level's short caption. The range is returned
        /// so that callers can merge the data rows below it.
        /// </summary>
        private CellRange AddCaptionRange(int row, int leftCol, int rightCol, string level, bool useRangeCaption)
        {
            string levelCaption = GetLevelCaption(level);
            CellRange range = grid.GetCellRange(row, leftCol, row, rightCol);
            if (useRangeCaption)
            {
                string startCap = ((Coord)grid.GetUserData(row, leftCol)).Caption;
                string endCap = ((Coord)grid.GetUserData(row, rightCol)).Caption;
                range.Data = startCap + " - " + endCap;
            }
            else
            {
                range.Data = levelCaption;
            }
            grid.MergedRanges.Add(range, true);
            return range;
        }

        /// <summary>
        /// Merges every row from the first data row through lastRow across the header range's
        /// columns, so that each row shows one cell under the merged header.
        /// </summary>
        private void MergeDataRows(CellRange headerRange, int lastRow)
        {
            for (int row = grid.Rows.Fixed; row <= lastRow; row++)
            {
                CellRange cr = grid.GetCellRange(row, headerRange.LeftCol, row, headerRange.RightCol);
                grid.MergedRanges.Add(cr, true);
            }
        }

        /// <summary>
        /// Drops the exact merged range if it is present, then writes each coordinate's own Caption
        /// back into the cells from leftCol through lastCaptionCol.
        /// </summary>
        private void RestoreRowCaptions(int row, int leftCol, int rightCol, int lastCaptionCol)
        {
            CellRange cr = grid.GetCellRange(row, leftCol, row, rightCol);
            if (grid.MergedRanges.Contains(cr))
                grid.MergedRanges.Remove(cr);
            for (int col = leftCol; col <= lastCaptionCol; col++)
            {
                grid.SetData(row, col, ((Coord)grid.GetUserData(row, col)).Caption);
            }
        }

        /// <summary>
        /// Merges the caption row of the column header and, where needed, the data rows under it.
        /// The case is picked from the number of level rows, the number of measures, whether
        /// MeasureMap is empty, and the measure location. Each block of columns is merged only when
        /// its measure's entry in configDict has MergeColumns set.
        /// </summary>
        private void MergeFixedRowCaptions(List<MeasureItem> allMeasures, Dictionary<string, IMiniChartConfiguration> configDict,
            List<KeyValuePair<string, int>> levelRows, int measureRow, int rowIndexToMerge, int rowToMonitor,
            int fixedColumnCount, int lastRow, int lastCol)
        {
            // The flag is never changed here, so every caption range built in this method shows
            // "first - last" captions rather than level names.
            bool useRangeCaption = true;
            int leftCol;
            int mergeIndex;
            string measureName;
            string lastName;
            string currentName;
            string lastMeasure = string.Empty;
            string currentMeasure;
            bool changed;
            bool atEnd;
            bool mergeNeeded;
            CellRange range;

            if (grid.Structure.MeasuresLocation != MeasureLocationEnum.Rows)
            {
                // One level row, no monitor row and an empty MeasureMap: the whole data width is
                // merged, in the header and in every data row, when the measure at the first data
                // column allows it. There is no return here, so the later checks still run.
                if (rowToMonitor == -1 && levelRows.Count == 1 && allMeasures.Count >= 1 && MeasureMap.Count == 0)
                {
                    leftCol = fixedColumnCount;
                    measureName = GetFastQueryMeasure(rowIndexToMerge, leftCol);
                    if (!configDict.ContainsKey(measureName) || !configDict[measureName].MergeColumns)
                        return;
                    range = AddCaptionRange(rowIndexToMerge, leftCol, lastCol,
                        ((Coord)grid.GetUserData(0, fixedColumnCount)).Level, useRangeCaption);
                    MergeDataRows(range, lastRow);
                }
                // No level rows but a filled MeasureMap: MergeColumns is switched off for every
                // measure found in the measure row, and each row-0 cell is added as its own
                // single-cell range before returning.
                if (rowToMonitor == -1 && levelRows.Count == 0 && allMeasures.Count >= 1 && MeasureMap.Count > 0)
                {
                    for (int col = fixedColumnCount; col <= lastCol; col++)
                    {
                        currentName = ((Coord)grid.GetUserData(measureRow, col)).UniqueName;
                        if (configDict.ContainsKey(currentName) && configDict[currentName].MergeColumns)
                            configDict[currentName].MergeColumns = false;
                        range = grid.GetCellRange(0, col, 0, col);
                        grid.MergedRanges.Add(range, true);
                    }
                    return;
                }
                // One level row, several measures, measures on columns: a block is closed whenever
                // the measure in the measure row changes, or at the last column.
                if (levelRows.Count == 1 && allMeasures.Count > 1 && MeasureMap.Count > 0
                    && grid.Structure.MeasuresLocation == MeasureLocationEnum.Columns)
                {
                    leftCol = fixedColumnCount;
                    lastName = ((Coord)grid.GetUserData(measureRow, fixedColumnCount)).UniqueName;
                    for (int col = fixedColumnCount; col <= lastCol; col++)
                    {
                        currentName = ((Coord)grid.GetUserData(measureRow, col)).UniqueName;
                        changed = lastName != currentName;
                        atEnd = col == lastCol;
                        if (!(changed || atEnd))
                            continue;
                        measureName = GetFastQueryMeasure(rowIndexToMerge, leftCol);
                        mergeNeeded = configDict.ContainsKey(measureName) && configDict[measureName].MergeColumns;
                        if (mergeNeeded)
                        {
                            // The right edge is col - 1 when the block ended because the measure
                            // changed. It is col itself at the last column when nothing changed.
                            // For example, measures A, A, B, B over columns 2–5 give blocks 2–3
                            // and 4–5.
                            range = AddCaptionRange(rowIndexToMerge, leftCol, (!atEnd || changed) ? col - 1 : col,
                                ((Coord)grid.GetUserData(rowIndexToMerge, col)).Level, useRangeCaption);
                            // Data rows are merged only under blocks wider than one cell.
                            if (!range.IsSingleCell)
                                MergeDataRows(range, lastRow);
                        }
                        leftCol = col;
                        lastName = currentName;
                    }
                    return;
                }
                // Several level rows, measures on columns: a block ends when either the member in
                // the monitor row or the measure changes. When there is no measure row, the cube's
                // default measure, or else the first report measure, stands in for every column.
                if (levelRows.Count > 1 && MeasureMap.Count > 0
                    && grid.Structure.MeasuresLocation == MeasureLocationEnum.Columns)
                {
                    leftCol = fixedColumnCount;
                    mergeIndex = rowToMonitor;
                    lastName = ((Coord)grid.GetUserData(mergeIndex, fixedColumnCount)).UniqueName;
                    if (measureRow < 0)
                    {
                        if (grid.Structure.Cube != null)
                            lastMeasure = grid.Structure.Cube.DefaultMeasure.UniqueName;
                        else
                            lastMeasure = allMeasures[0].UniqueName;
                    }
                    else
                        lastMeasure = ((Coord)grid.GetUserData(measureRow, fixedColumnCount)).UniqueName;
                    for (int col = fixedColumnCount; col <= lastCol; col++)
                    {
                        currentName = ((Coord)grid.GetUserData(mergeIndex, col)).UniqueName;
                        if (measureRow < 0)
                        {
                            if (grid.Structure.Cube != null)
                                currentMeasure = grid.Structure.Cube.DefaultMeasure.UniqueName;
                            else
                                currentMeasure = allMeasures[0].UniqueName;
                        }
                        else
                            currentMeasure = ((Coord)grid.GetUserData(measureRow, col)).UniqueName;
                        changed = lastMeasure != currentMeasure || currentName != lastName;
                        atEnd = col == lastCol;
                        if (!(changed || atEnd))
                            continue;
                        MeasureItem measure = allMeasures.Where(m => m.UniqueName == lastMeasure).First();
                        // The block is merged only when both the measure's own Display and its
                        // configDict entry allow merging columns.
                        mergeNeeded = (MemberItem)measure != (MemberItem)null && measure.Display != null && measure.Display.MergeColumns;
                        if (mergeNeeded)
                        {
                            measureName = GetFastQueryMeasure(rowIndexToMerge, leftCol);
                            if (!configDict.ContainsKey(measureName) || !configDict[measureName].MergeColumns)
                                continue;
                            range = AddCaptionRange(rowIndexToMerge, leftCol, (!atEnd || changed) ? col - 1 : col,
                                ((Coord)grid.GetUserData(rowIndexToMerge, col)).Level, useRangeCaption);
                            MergeDataRows(range, lastRow);
                        }
                        leftCol = col;
                        lastName = currentName;
                        lastMeasure = currentMeasure;
                    }
                    return;
                }
            }
            // Reached when measures are on rows, or when none of the column cases above returned.
            // With one level row, each data row whose measure allows MergeColumns is merged across
            // all data columns.
            if (levelRows.Count == 1)
            {
                for (int row = grid.Rows.Fixed; row <= lastRow; row++)
                {
                    measureName = GetFastQueryMeasure(row, 0);
                    if (configDict.ContainsKey(measureName) && configDict[measureName].MergeColumns)
                    {
                        range = grid.GetCellRange(row, fixedColumnCount, row, lastCol);
                        grid.MergedRanges.Add(range, true);
                    }
                }
                // The first report measure that has a configuration decides the header. Without
                // MergeColumns, the captions are restored and the method stops. Otherwise one
                // "first - last" range spans the whole caption row. Exceptions in this step are
                // ignored.
                if (rowToMonitor == -1 && levelRows.Count == 1 && allMeasures.Count >= 1)
                {
                    try
                    {
                        leftCol = fixedColumnCount;
                        foreach (MeasureItem mi in allMeasures)
                        {
                            if (configDict.ContainsKey(mi.UniqueName))
                            {
                                if (!configDict[mi.UniqueName].MergeColumns)
                                {
                                    RestoreRowCaptions(rowIndexToMerge, leftCol, lastCol, lastCol - 1);
                                    return;
                                }
                                break;
                            }
                        }
                        AddCaptionRange(rowIndexToMerge, leftCol, lastCol,
                            ((Coord)grid.GetUserData(0, fixedColumnCount)).Level, useRangeCaption);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            else if (levelRows.Count > 1 && grid.Structure.MeasuresLocation == MeasureLocationEnum.Rows)
            {
                leftCol = fixedColumnCount;
                mergeIndex = rowToMonitor;
                foreach (MeasureItem mi in allMeasures)
                {
                    if (configDict.ContainsKey(mi.UniqueName) && !configDict[mi.UniqueName].MergeColumns)
                    {
                        RestoreRowCaptions(rowIndexToMerge, leftCol, lastCol, lastCol);
                        return;
                    }
                }
                rowIndexToMerge = levelRows[levelRows.Count - 1].Value;
                // Follows each merged block in the monitor row. It gives the last level row a
                // matching "first - last" caption range and merges the block in every data row
                // whose measure allows it. Setting col to the block's right edge makes the loop
                // continue with the next block.
                for (int col = fixedColumnCount; col <= lastCol; col++)
                {
                    range = grid.GetMergedRange(mergeIndex, col);
                    CellRange captionRange = grid.GetCellRange(rowIndexToMerge, range.LeftCol, rowIndexToMerge, range.RightCol);
                    grid.MergedRanges.Add(captionRange, true);
                    string startCap = ((Coord)grid.GetUserData(captionRange.TopRow, captionRange.LeftCol)).Caption;
                    string endCap = ((Coord)grid.GetUserData(captionRange.TopRow, captionRange.RightCol)).Caption;
                    captionRange.Data = startCap + " - " + endCap;
                    for (int row = grid.Rows.Fixed; row <= lastRow; row++)
                    {
                        measureName = GetFastQueryMeasure(row, 0);
                        try
                        {
                            if (configDict.ContainsKey(measureName) && configDict[measureName].MergeColumns)
                            {
                                range = grid.GetCellRange(row, range.LeftCol, row, range.RightCol);
                                grid.MergedRanges.Add(range, true);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    col = range.RightCol;
                }

                leftCol = fixedColumnCount;
                // A second pass keys the blocks on the second-to-last level row and the measure.
                // Only measures that are not Numeric and that have MergeColumns set get a caption
                // range.
                mergeIndex = levelRows[levelRows.Count - 2].Value;
                lastName = ((Coord)grid.GetUserData(mergeIndex, fixedColumnCount)).UniqueName;
                if (measureRow < 0)
                {
                    if (grid.Structure.Cube.DefaultMeasure != null)
                        lastMeasure = grid.Structure.Cube.DefaultMeasure.UniqueName;
                    else
                        lastMeasure = allMeasures[0].UniqueName;
                }
                else
                    lastMeasure = ((Coord)grid.GetUserData(measureRow, fixedColumnCount)).UniqueName;
                for (int col = fixedColumnCount; col <= lastCol; col++)
                {
                    currentName = ((Coord)grid.GetUserData(mergeIndex, col)).UniqueName;
                    if (measureRow < 0)
                    {
                        if (grid.Structure.Cube.DefaultMeasure != null)
                            currentMeasure = grid.Structure.Cube.DefaultMeasure.UniqueName;
                        else
                            currentMeasure = allMeasures[0].UniqueName;
                    }
                    else
                        currentMeasure = ((Coord)grid.GetUserData(measureRow, col)).UniqueName;
                    changed = lastMeasure != currentMeasure || currentName != lastName;
                    atEnd = col == lastCol;
                    if (!(changed || atEnd))
                        continue;
                    MeasureItem measure = null;
                    if (allMeasures.Contains((MeasureItem)lastMeasure))
                        measure = allMeasures.Where(m => m.UniqueName == lastMeasure).First();
                    mergeNeeded = (MemberItem)measure != (MemberItem)null && measure.Display != null
                        && measure.Display.MiniGraphType != MiniChartType.Numeric && measure.Display.MergeColumns;
                    if (mergeNeeded)
                    {
                        measureName = lastMeasure;
                        if (!configDict.ContainsKey(measureName) || !configDict[measureName].MergeColumns)
                            continue;
                        AddCaptionRange(rowIndexToMerge, leftCol, (!atEnd || changed) ? col - 1 : col,
                            ((Coord)grid.GetUserData(rowIndexToMerge, col)).Level, useRangeCaption);
                    }
                    leftCol = col;
                    lastName = currentName;
                    lastMeasure = currentMeasure;
                }
            }
        }

        /// <summary>
        /// Runs the whole mini-graph layout on the destination grid. Each stage reads the rows,
        /// columns and merges left by the stage before, so their order matters. Any exception is
        /// dispatched, and the engine is still published afterwards unless the method returned
        /// early.
        /// </summary>
        public void SetMiniGraph(object destination)
        {
            try
            {
                #region Handling for temp table
                grid = destination as OlapTableControl;
                // Sorting stays off while rows and columns are moved and merged; Reset turns
                // multi-column sorting back on.
                grid.AllowSorting = AllowSortingEnum.None;
                List<MeasureItem> allMeasures =
                    (grid.ActiveAnalysis as CP3.Report).AllMeasures;
                List<string> measureColumnList = null;
                Dictionary<string, List<string>>.Enumerator d_Enu = default(Dictionary<string, List<string>>.Enumerator);
                Dictionary<string, string> measureMapRevertedReference = new Dictionary<string, string>();
                bool isQuery = false;
                // Returns at once when every configuration is of type None. This includes an empty
                // list, where 0 equals 0. The return leaves grid.MiniGraph as it was, because the
                // code after the catch is skipped.
                if (Configuration.Where(c => c.MiniGraphType == MiniChartType.None).Count() == Configuration.Count)
                {
                    return; // nothing to do
                }
                List<C1ChartConfiguration> removeMe;
                // Configurations of type None are removed from the shared list, so later loops see
                // only charted measures.
                if (Configuration.Where(c => c.MiniGraphType == MiniChartType.None).Count() > 0)
                {
                    removeMe = Configuration.Where(c => c.MiniGraphType == MiniChartType.None).ToList();
                    foreach(var cfg in removeMe)
                    {
                        Configuration.Remove(cfg);
                    }
                }
                // MeasureMap is rebuilt from the grid structure, and myMap refers to the same
                // dictionary, not a copy.
                MeasureMap = GenerateMeasureDict(grid.Structure.MeasureMap);
                Dictionary<string, List<string>> myMap = MeasureMap;
                #endregion

                #region Set sum, reset col sizes
                int leftoverSumRows;
                leftoverSumRows = grid.RowsFixed;
                int configCount = 0;
                int measureRow;
                int rowIndexToMerge;
                int rowToMonitor;
                int fixedColumnCount = grid.ColumnsFixed;
                // A fresh engine is created on each run; the previous one is only replaced.
                miniGraphEngine = new MiniChartEngine(grid);
                MiniChartEngine miniGraph = miniGraphEngine;

                SetGridMergeDefaults();
                Dictionary<string, IMiniChartConfiguration> configDict =
                    new Dictionary<string, IMiniChartConfiguration>();
                int measureColumnIndex = -1;
                int rowColPositionForMeasures = -1;
                int k;
                int c2;
                int j2;
                // i3 and j3 are the inclusive last data row and last data column, used as loop
                // bounds in all later stages.
                int i3 = grid.RowsDataLast - 1;
                int j3 = grid.ColumnsDataLast - 1;
                object cellData2 = null;

                string currentMeasureHun = null; // measure name

                string tempXX = null;
                string tempYY = null;

                #endregion

                #region Ensure Measure Within Row Range
                measureRow = GetMeasuresRow();
                // With measures on rows, the first header column whose first data row holds a
                // measure becomes the measure column. Without one, the method returns.
                if (grid.Structure.MeasuresLocation == MeasureLocationEnum.Rows)
                {
                    for (k = 0; k < grid.ColumnsDataFirst; k++)
                    {
                        Coord temp = (Coord)grid.GetUserData(grid.RowsDataFirst, k);
                        if (temp.ElementType == CoordType.Measure)
                        {
                            rowColPositionForMeasures = k;
                            break;
                        }
                    }

                    if (rowColPositionForMeasures == -1)
                        return;
                    // Each data row is tagged with its measure name in Row.UserData. Renderer
                    // creation later uses the tag to pick the rows of each configuration.
                    for (k = grid.RowsDataFirst; k < grid.RowsDataLast; k++)
                    {
                        Coord temp = (Coord)grid.GetUserData(k, rowColPositionForMeasures);
                        if (temp != null)
                        {
                            if (temp.ElementType == CoordType.Measure)
                            {
                                tempXX = temp.UniqueName;
                                grid.Rows[k].UserData = tempXX;
                            }

                        }
                    }
                }
                #endregion
                // These starting values only serve the per-configuration merges below; both are
                // worked out again from the level rows later on.
                rowIndexToMerge = GetRowToMergeIndex();
                rowToMonitor = GetRowToMonitor(rowIndexToMerge);
                // Links each report measure to its configuration, or to null when it has none. Two
                // configurations for the same measure make SingleOrDefault throw, which the outer
                // catch dispatches, ending the run.
                foreach (MeasureItem mi in (grid.ActiveAnalysis as CP3.Report).AllMeasures)
                {
                    mi.Display =
                        this.Configuration.SingleOrDefault(c => c.MeasureIdentity.UniqueMeasureName == mi.UniqueName);
                }

                foreach (C1ChartConfiguration c in this.Configuration)
                {
                    try
                    {
                        // The measure name is stored under "measure" so that MiniGraph_Set can
                        // later match the configuration back to its MeasureItem.
                        c.SetValue("measure", c.MeasureIdentity.UniqueMeasureName);
                        if (c.MergeColumns)
                            MergeColumns(c, measureRow, rowToMonitor);
                        if (c.MergeRows)
                            MergeRows(c, measureRow);

                    }
                    catch (Exception ex1)
                    {
                        Exception ex = ex1;
                        RENDARA.DispatchException(ex, true);
                    }

                }
                miniGraph.Clear();

                // isQuery selects the row-based vertical merging further on.
                if (grid.Structure.MeasuresLocation == MeasureLocationEnum.Rows)
                {
                    isQuery = true;
                }
                #region Config Loop
                if (Configuration != null)
                {
                    // Keys every configuration by its measure name; a second configuration for the
                    // same measure makes Add throw. With measures on columns or on both, each of
                    // the measure's columns is also mapped back to the measure. For example,
                    // MeasureMap[M] = [c5, c6] yields c5→M and c6→M.
                    foreach (C1ChartConfiguration c in Configuration)
                    {
                        currentMeasureHun = c.MeasureIdentity.UniqueMeasureName;
                        configDict.Add(currentMeasureHun, c);
                        configCount++;
                        if (!MeasureMap.ContainsKey(currentMeasureHun) || (grid.Structure.MeasuresLocation != MeasureLocationEnum.Columns && grid.Structure.MeasuresLocation != MeasureLocationEnum.Both))
                            continue;

                        measureColumnList = MeasureMap[currentMeasureHun];
                        foreach (string s in measureColumnList)
                        {
                            measureMapRevertedReference.Add(s, currentMeasureHun);
                        }

                    }
                }

                #endregion
                #region Sort meausure
                // Clears merges and unhides every column before sizing, so that hidden columns are
                // measured and can take part in the layout.
                grid.MergedRanges.Clear();
                grid.AllowMerging = AllowMergingEnum.None;
                grid.Redraw = false;
                for (int q = 0; q <= grid.Cols.Count - 1; q++)
                {
                    grid.Cols[q].Visible = true;
                }
                // Auto-sizes columns 0 through j3 from the text in rows 0 through Rows.Fixed,
                // which covers the headers plus the first data row.
                grid.AutoSizeCols(0, 0, grid.Rows.Fixed, j3, 0, AutoSizeFlags.None);
                // ii3 normally reaches the first data row. With no data rows it drops by one so it
                // stays inside the grid; for example, 2 fixed rows out of 2 give 1.
                int ii3 = grid.Rows.Fixed;
                if (grid.Rows.Fixed == grid.Rows.Count)
                {
                    ii3--;
                }
                // With measures on columns, every header cell holding a coordinate gets its plain
                // Caption back, which clears any range text left by an earlier run.
                if (grid.Structure.MeasuresLocation == MeasureLocationEnum.Columns)
                {
                    for (c2 = 0; c2 <= ii3; c2++)
                    {
                        for (j2 = fixedColumnCount; j2 <= j3; j2++)
                        {
                            cellData2 = grid.GetUserData(c2, j2);
                            if (cellData2 is Coord)
                            {
                                tempYY = (cellData2 as Coord).Caption;
                                if (grid[c2, j2].ToString() != tempYY)
                                {
                                    grid[c2, j2] = tempYY;
                                }

                            }
                        }
                    }
                }
                #endregion
                #region Config Graphs
                grid.AllowMerging = AllowMergingEnum.FixedOnly;
                if (configCount < 1)
                {
                    grid.AllowMerging = AllowMergingEnum.Free;
                    grid.AutoSizeCols();
                    grid.AutoSizeRows();
                    grid.Redraw = true;
                    return;
                }
                // Resizing is set to Both and then to Columns, so only Columns takes effect.
                grid.AllowResizing = AllowResizingEnum.Both;
                grid.AllowResizing = AllowResizingEnum.Columns;
                grid.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.CellRange;
                grid.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
                grid.AllowMerging = AllowMergingEnum.Custom;
                grid.MergedRanges.Clear();
                d_Enu = myMap.GetEnumerator();
                // Finds the row-header column whose first data row names a member under the
                // measure hierarchy followed by a dot.
                if (grid.Structure.MeasuresLocation == MeasureLocationEnum.Rows)
                {
                    for (int col = 0; col <= fixedColumnCount; col++)
                    {
                        cellData2 = grid.GetUserData(grid.Rows.Fixed, col);
                        if (cellData2 is Coord)
                        {
                            if ((cellData2 as Coord).UniqueName.ToLower().StartsWith(measuresHUn.ToLower() + "."))
                            {
                                measureColumnIndex = col;
                                break;
                            }
                        }
                    }
                    int rowMove = grid.RowsDataFirst;
                    // Moves the data rows so each measure's rows sit together, in the order of the
                    // report's measures. For example, rows B, A, B with measures A, B become A, B,
                    // B, because each match is moved to rowMove, which then grows by one.
                    foreach (MeasureItem mi in allMeasures)
                    {
                        for (int j = rowMove; j <= grid.Rows.Count - 1; j++)
                        {
                            if (grid.GetUserData(j, measureColumnIndex) is Coord)
                            {
                                if (mi.UniqueName.ToLower() == (grid.GetUserData(j, measureColumnIndex) as Coord).UniqueName.ToLower())
                                {
                                    grid.Rows.Move(grid.Rows[j].Index, rowMove);
                                    rowMove++;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // With several measures on columns, each measure's columns are moved next to
                    // each other in MeasureMap order, starting at the first fixed-column boundary.
                    if (allMeasures.Count > 1 && grid.Structure.MeasuresLocation == MeasureLocationEnum.Columns)
                    {
                        int colMove = fixedColumnCount;
                        while (d_Enu.MoveNext())
                        {
                            foreach (string colName in d_Enu.Current.Value)
                            {
                                grid.Cols.Move(grid.Cols[colName].Index, colMove);
                                colMove++;
                            }
                        }
                    }
                }

                // Lists, from top to bottom, every header row except the measure row whose cell at
                // the first data column holds a coordinate, together with that coordinate's level.
                List<CellRange> fixedRanges = new List<CellRange>();
                List<KeyValuePair<string, int>> levelRows = new List<KeyValuePair<string, int>>();
                for (int row = 0; row <= grid.Rows.Fixed - 1; row++)
                {
                    if (row == measureRow)
                        continue;
                    object headerData = grid.GetUserData(row, fixedColumnCount);
                    if (headerData is Coord)
                    {
                        levelRows.Add(new KeyValuePair<string, int>((headerData as Coord).Level, row));
                    }
                }
                if (levelRows.Count > 0)
                {
                    // The caption row is the last level row. The monitor row starts as that same
                    // row when a measure row exists, and as -1 when none does. For example, level
                    // rows 0 and 2 with measure row 1 give caption row 2 and monitor row 2; the
                    // adjustment further down then moves the monitor row to 0.
                    rowIndexToMerge = levelRows[levelRows.Count - 1].Value;
                    rowToMonitor = levelRows.Count;
                    if (measureRow > -1)
                        rowToMonitor--;
                    else if (measureRow == -1)
                        rowToMonitor = -1;
                    if (rowToMonitor != -1)
                        rowToMonitor = levelRows[rowToMonitor].Value;
                }
                // Under FixedOnly, GetMergedRange returns the header spans the grid would merge by
                // itself. These are collected for every header row except the caption row and
                // added explicitly, so they survive the switch to Custom merging.
                grid.AllowMerging = AllowMergingEnum.FixedOnly;
                for (int row = 0; row <= grid.Rows.Fixed - 1; row++)
                {
                    if (row == rowIndexToMerge)
                        continue;
                    for (int col = fixedColumnCount; col <= j3; col++)
                    {
                        fixedRanges.Add(grid.GetMergedRange(row, col));
                    }
                }
                grid.AllowMerging = AllowMergingEnum.Custom;
                foreach (CellRange fixedRange in fixedRanges)
                {
                    grid.MergedRanges.Add(fixedRange, true);
                }
                // With one level row above the measure row, that level row becomes the caption row
                // and there is no monitor row. With several, the last is the caption row and the
                // second-to-last the monitor row, unless the measure row sits in that
                // second-to-last slot.
                if (levelRows.Count == 1)
                {
                    if (measureRow > levelRows[0].Value)
                    {
                        rowIndexToMerge = levelRows[0].Value;
                        rowToMonitor = -1;
                    }
                }
                else if (levelRows.Count > 1)
                {
                    if (measureRow != levelRows[levelRows.Count - 2].Value)
                    {
                        rowIndexToMerge = levelRows[levelRows.Count - 1].Value;
                        rowToMonitor = levelRows[levelRows.Count - 2].Value;
                    }
                }
                MergeFixedRowCaptions(allMeasures, configDict, levelRows, measureRow, rowIndexToMerge, rowToMonitor,
                    fixedColumnCount, i3, j3);

                // Merges the top-left corner over the fixed columns. It spans rows 0 to Rows.Fixed
                // - 2, or row 0 alone when there is a single fixed row. For example, 3 fixed rows
                // and 2 fixed columns give rows 0–1 × columns 0–1.
                if (fixedColumnCount > 0 && grid.Rows.Fixed > 0)
                {
                    CellRange cornerRange;
                    if (grid.Rows.Fixed > 1)
                        cornerRange = grid.GetCellRange(0, GridColumnNumberCorrection, grid.Rows.Fixed - 2, fixedColumnCount - 1);
                    else
                        cornerRange = grid.GetCellRange(0, GridColumnNumberCorrection, GridRowNumberCorrection, fixedColumnCount - 1);
                    grid.MergedRanges.Add(cornerRange, true);
                }
                // Extends row-header cells down while their text repeats. For example, East on
                // rows 5, 6 and 7 gives 5–6 first, and then 5–7, because the range above is read
                // again at each row.
                for (int col = GridColumnNumberCorrection; col <= fixedColumnCount - 1; col++)
                {
                    for (int row = grid.Rows.Fixed + 1; row <= i3; row++)
                    {
                        CellRange headerRange = grid.GetMergedRange(row, col);
                        if (headerRange.IsSingleCell && headerRange.IsValid)
                        {
                            if (grid.GetDataDisplay(row, col) == grid.GetDataDisplay(row - 1, col))
                            {
                                headerRange = grid.GetMergedRange(row - 1, col);
                                headerRange = grid.GetCellRange(headerRange.TopRow, headerRange.LeftCol, row, headerRange.RightCol);
                                grid.MergedRanges.Add(headerRange, true);
                            }
                        }
                    }
                }

                // Measures on rows: for each data row whose measure has MergeRows, each data
                // column is merged vertically over the rows spanned by the measure column's merged
                // header. Setting hunRow to the merged bottom row skips the rows already covered.
                if (isQuery)
                {
                    int tempXXX = -2;
                    int hunRow;
                    for (hunRow = grid.Rows.Fixed; hunRow <= i3; hunRow++)
                    {
                        var measureObj =
                        (grid.ActiveAnalysis as CP3.Report).AllMeasures.Where((m) => m.UniqueName == GetFastQueryMeasure(hunRow, fixedColumnCount)).First();
                        if ((MemberItem)measureObj != (MemberItem)null)
                        {
                            string uniqueNME = measureObj.UniqueName;
                            if (configDict.ContainsKey(uniqueNME))
                            {
                                if (configDict[uniqueNME].MergeRows)
                                {
                                    for (int x = fixedColumnCount; x <= j3; x++)
                                    {
                                        CellRange tempCell2 = grid.GetMergedRange(hunRow, x);
                                        CellRange temp;
                                        if (grid.Structure.MeasuresLocation == MeasureLocationEnum.Rows)
                                        {
                                            tempXXX = measureColumnIndex;
                                            temp = grid.GetMergedRange(hunRow, tempXXX);
                                            tempCell2 = grid.GetCellRange(temp.TopRow, tempCell2.LeftCol, temp.BottomRow, tempCell2.RightCol);
                                        }
                                        else
                                        {
                                            tempXXX = GridColumnNumberCorrection;
                                            temp = grid.GetMergedRange(hunRow, tempXXX);
                                            if (grid.Structure.Axis1Hierarchies.Count == 1)
                                            {
                                                tempCell2 = grid.GetCellRange(grid.RowsDataFirst, tempCell2.LeftCol, i3, tempCell2.RightCol);
                                            }
                                            else
                                            {
                                                tempCell2 = grid.GetCellRange(temp.TopRow, tempCell2.LeftCol, temp.BottomRow, tempCell2.RightCol);
                                            }
                                        }
                                        grid.MergedRanges.Add(tempCell2, true);
                                        hunRow = tempCell2.BottomRow;
                                    }
                                }

                            }
                        }
                    }
                }
                else
                {
                    // Measures on columns or both: each column mapped to a measure with MergeRows
                    // is merged vertically. With more than one row hierarchy, the merges follow
                    // the row-header groups in column GridColumnNumberCorrection. With exactly
                    // one, all data rows form a single block. Setting hs to the merged bottom row
                    // skips the rows already covered.
                    int tempXXX = (int)GridColumnNumberCorrection;
                    for (j2 = fixedColumnCount; j2 <= j3; j2++)
                    {
                        if (measureMapRevertedReference.ContainsKey(grid.Cols[j2].Name))
                        {
                            currentMeasureHun = measureMapRevertedReference[grid.Cols[j2].Name];
                            if (configDict.ContainsKey(currentMeasureHun))
                            {
                                if (configDict[currentMeasureHun].MergeRows && grid.Structure.Axis1Hierarchies.Count != 1)
                                {
                                    CellRange theMergedRangeBase = grid.GetMergedRange(grid.Rows.Fixed, j2);
                                    for (int hs = grid.Rows.Fixed; hs <= i3; hs++)
                                    {
                                        tempXXX = (int)GridColumnNumberCorrection;
                                        CellRange temp = grid.GetMergedRange(hs, tempXXX);
                                        CellRange tempCell2 =
                                            grid.GetCellRange(temp.TopRow, theMergedRangeBase.LeftCol, temp.BottomRow, theMergedRangeBase.RightCol);
                                        grid.MergedRanges.Add(tempCell2, true);
                                        hs = tempCell2.BottomRow;
                                    }

                                }
                                else if (configDict[currentMeasureHun].MergeRows)
                                {
                                    CellRange temp = grid.GetMergedRange(grid.Rows.Fixed, j2);
                                    CellRange tempCell2 =
                                        grid.GetCellRange(grid.Rows.Fixed, temp.LeftCol, i3, temp.RightCol);
                                    grid.MergedRanges.Add(tempCell2, true);
                                }
                            }
                        }
                    }
                }
                List<IChartRenderer>
                    renderers = new List<IChartRenderer>();
                IChartRenderer aRenderer = null;
                IMiniChartConfiguration miniConfig = null;
                int te3 = 0;
                foreach (C1ChartConfiguration config in this.Configuration)
                {
                    string tempMName =
                        config.MeasureIdentity.UniqueMeasureName;
                    // Only configurations whose measure appears in the structure's measure map get
                    // renderers.
                    if (!grid.Structure.MeasureMap.ContainsKey(tempMName))
                        continue;
                    if (grid.Structure.MeasuresLocation == MeasureLocationEnum.Columns)
                    {
                        measureColumnList = MeasureMap[tempMName];
                        foreach (string tempFieldIndex in measureColumnList)
                        {
                            for (leftoverSumRows = grid.Rows.Fixed; leftoverSumRows < grid.RowsDataLast; leftoverSumRows++)
                            {
                                CellRange theMergedRange;
                                te3 = grid.GetMergedRange(leftoverSumRows, grid.Cols[tempFieldIndex].Index).TopRow;
                                theMergedRange = grid.GetMergedRange(leftoverSumRows, grid.Cols[tempFieldIndex].Index);
                                // Only the top-left cell of each merged range receives a renderer,
                                // so a merged block is drawn once and not once per cell.
                                if (te3 == leftoverSumRows && theMergedRange.LeftCol == grid.Cols[tempFieldIndex].Index)
                                {
                                    // A renderer is created for each chart type other than
                                    // Numeric, and for a Numeric measure that merges rows or
                                    // columns. Each one gets its own clone of the configuration
                                    // carrying this cell's row and column name. It is registered
                                    // on the engine at the range's left column and told its full
                                    // cell range.
                                    if (config.MiniGraphType != MiniChartType.Numeric || config.MergeColumns || config.MergeRows)
                                    {
                                        miniConfig = Poly.Clone(config) as IMiniChartConfiguration;
                                        miniConfig.Coordinates.Add(new RowColumn(leftoverSumRows, tempFieldIndex));
                                        aRenderer = miniGraphEngine.CreateRenderer(miniConfig);
                                        if (aRenderer != null)
                                        {
                                            miniGraphEngine[leftoverSumRows, theMergedRange.LeftCol] = aRenderer;
                                            renderers.Add(aRenderer);
                                            aRenderer.RelevantCellRange = theMergedRange;
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            // A Numeric measure with no merging keeps plain text:
                                            // a single-cell range shows the ValueItem's formatted
                                            // value through Clip.
                                            if (theMergedRange.IsSingleCell)
                                            {
                                                cellData2 = grid.GetUserData(theMergedRange.TopRow, theMergedRange.LeftCol);
                                                if (cellData2 is ValueItem)
                                                {
                                                    theMergedRange.Clip = (cellData2 as ValueItem).FormattedValue;
                                                }
                                            }
                                        }
                                        catch (Exception ex2)
                                        {
                                            RENDARA.DispatchException(ex2, true);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Measures on both axes: every non-fixed column and data row is tested the
                        // same way, so this configuration can place a renderer in any data cell.
                        if (grid.Structure.MeasuresLocation == MeasureLocationEnum.Both)
                        {
                            foreach (Column c in grid.Cols)
                            {
                                if (c.Index < fixedColumnCount)
                                    continue;
                                for (leftoverSumRows = grid.Rows.Fixed;
                leftoverSumRows < (grid.Rows.Fixed + grid.RowsDataCount); leftoverSumRows++)
                                {
                                    te3 = grid.GetMergedRange(leftoverSumRows, c.Index).TopRow;
                                    CellRange temp = grid.GetMergedRange(leftoverSumRows, c.Index);
                                    if (te3 == leftoverSumRows && temp.LeftCol == c.Index)
                                    {
                                        if (config.MiniGraphType != MiniChartType.Numeric || config.MergeColumns || config.MergeRows)
                                        {
                                            miniConfig = Poly.Clone(config) as IMiniChartConfiguration;
                                            miniConfig.Coordinates.Add(new RowColumn(leftoverSumRows, c.Name));
                                            aRenderer = miniGraphEngine.CreateRenderer(miniConfig);
                                            miniGraphEngine[leftoverSumRows, temp.LeftCol] = aRenderer;
                                            renderers.Add(aRenderer);

                                            aRenderer.RelevantCellRange = temp;
                                        }
                                    }
                                }
                            }
                        }
                        else if (grid.Structure.MeasuresLocation == MeasureLocationEnum.Rows)
                        {
                            foreach (Column c in grid.Cols)
                            {
                                if (c.Index < fixedColumnCount)
                                    continue;
                                for (leftoverSumRows = grid.Rows.Fixed;
                leftoverSumRows < (grid.Rows.Fixed + grid.RowsDataCount); leftoverSumRows++)
                                {
                                    // Measures on rows: only rows tagged with this configuration's
                                    // measure get its renderers.
                                    if (grid.Rows[leftoverSumRows].UserData == null || grid.Rows[leftoverSumRows].UserData.ToString() != tempMName)
                                    {
                                        continue;
                                    }
                                    te3 = grid.GetMergedRange(leftoverSumRows, c.Index).TopRow;
                                    CellRange r = grid.GetMergedRange(leftoverSumRows, c.Index);

                                    if (te3 == leftoverSumRows && r.LeftCol == c.Index)
                                    {

                                        if (config.MiniGraphType != MiniChartType.Numeric || config.MergeColumns || config.MergeRows)
                                        {

                                            miniConfig = Poly.Clone(config) as IMiniChartConfiguration;
                                            miniConfig.Coordinates.Add(new RowColumn(leftoverSumRows, c.Name));
                                            aRenderer = miniGraphEngine.CreateRenderer(miniConfig);
                                            miniGraphEngine[leftoverSumRows, r.LeftCol] = aRenderer;
                                            renderers.Add(aRenderer);

                                            aRenderer.RelevantCellRange = r;
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
                try
                {
                    // The renderers are filled with data once all of them exist; a failure here is
                    // dispatched and sizing still goes on.
                    MiniGraph_DataLoad(renderers, measureRow);
                }
                catch (Exception ex1)
                {
                    RENDARA.DispatchException(ex1, true);
                }
                // The last column keeps its computed width instead of stretching to fill the grid.
                grid.ExtendLastCol = false;
                #endregion
                #region Fix sizes
                // A screen graphics context is used only to measure text widths with the grid
                // font.
                Graphics grphx = Graphics.FromHwnd(IntPtr.Zero);
                string maxString;
                string miniMaxString;

                if (grid.Rows.Count > 1 && grid.Cols.Count > 1)
                {
                    grid.AutoSizeCols(0, 0, grid.Rows.Count - 1, fixedColumnCount - 1, 0, AutoSizeFlags.None);

                    grid.Styles.Fixed.Trimming = StringTrimming.EllipsisCharacter;
                    // Sizes each data column using the merged range in the first data row. A
                    // column that is not the left edge of its range gets width 0, so a merged
                    // chart cell shows only through its first column.
                    for (int i = grid.ColumnsFixed; i < grid.ColumnsDataLast; i++)
                    {
                        CellRange c = grid.GetMergedRange(grid.Rows.Fixed, i);

                        if (c.LeftCol != i)
                        {
                            grid.Cols[i].Width = 0;
                            continue;
                        }
                        IChartRenderer r;
                        r = this.miniGraphEngine[grid.Rows.Fixed, i];
                        int legendAdjustment;

                        if (r != null)
                        {
                            // A manual width from "width" is used for chart types other than
                            // Numeric.
                            if (r.Configuration.GetValue<bool>("manual_width") && r.Configuration.MiniGraphType != MiniChartType.Numeric)
                            {

                                decimal tempWidth;

                                tempWidth = r.Configuration.GetValue<decimal>("width");
                                grid.Cols[i].Width = Convert.ToInt32(tempWidth);
                            }
                            else
                            {
                                // The width is based on the widest value text. Numeric uses
                                // "Query_Measure_Format". Charts pick max_value unless the
                                // magnitude of min_value is larger; for example, max 50 and min
                                // -80 give "-80".
                                if (r.Configuration.MiniGraphType == MiniChartType.Numeric)
                                {
                                    string _numberF = r.Configuration.GetValue<string>("Query_Measure_Format");
                                    maxString = r.Configuration.GetValue<double>("max_value").ToString(_numberF);
                                }
                                else
                                {
                                    string _numberF = r.Configuration.GetValue<string>("number_format");
                                    maxString = r.Configuration.GetValue<double>("max_value").ToString(_numberF);

                                    if (r.Configuration.GetValue<double>("max_value") > r.Configuration.GetValue<double>("min_value") * -1)
                                        maxString = r.Configuration.GetValue<double>("max_value").ToString(_numberF);
                                    else
                                        maxString = r.Configuration.GetValue<double>("min_value").ToString(_numberF);
                                }

                                miniMaxString = string.Empty;
                                // Finds the widest header text in this column; when it is wider
                                // than the value text, it is used with 20 extra.
                                for (int difo = 0; difo <= grid.Rows.Fixed - 1; difo++)
                                {
                                    if (grphx.MeasureString(grid[difo, i].ToString(), grid.Font).Width >
                                        grphx.MeasureString(miniMaxString, grid.Font).Width)
                                        miniMaxString = grid[difo, i].ToString();
                                }

                                SizeF miniSz;
                                if (grphx.MeasureString(miniMaxString, grid.Font).Width
                                    > grphx.MeasureString(maxString, grid.Font).Width)
                                {

                                    miniSz = grphx.MeasureString(miniMaxString, grid.Font);
                                    miniSz.Width += 20;
                                }
                                else
                                {
                                    miniSz = grphx.MeasureString(maxString, grid.Font);
                                }

                                // A shown legend adds LegendWidth when that is positive, and 100
                                // otherwise.
                                if (r.Configuration.GetValue<bool>("legend") && r.Configuration.MiniGraphType != MiniChartType.Numeric)
                                {
                                    if (r.Configuration.GetValue<decimal>("LegendWidth") > 0)
                                        legendAdjustment = Convert.ToInt32(r.Configuration.GetValue<decimal>("LegendWidth"));
                                    else
                                        legendAdjustment = 100;
                                }
                                else legendAdjustment = 0;

                                // Trend arrows get text + 60 + legend. Numeric gets 15 + text.
                                // Other charts get 15 + text + 10 per merged column + legend, or
                                // barwidth × merged columns when barwidth is positive. For
                                // example, text 40 over 3 columns with legend 100 gives 185, or 60
                                // with barwidth 20.
                                if (r.Configuration.MiniGraphType == MiniChartType.TrendArrow)
                                {
                                    grid.Cols[i].Width = Convert.ToInt32(miniSz.Width + 60 + legendAdjustment);
                                }
                                else if (r.Configuration.MiniGraphType == MiniChartType.Numeric)
                                {
                                    grid.Cols[i].Width = Convert.ToInt32(15 + miniSz.Width);
                                }
                                else
                                {
                                    grid.Cols[i].Width = Convert.ToInt32(15 + miniSz.Width + (c.RightCol - c.LeftCol + 1) * 10 + legendAdjustment);
                                    if (r.Configuration.GetValue<decimal>("barwidth") > 0)
                                    {
                                        grid.Cols[i].Width = (int)r.Configuration.GetValue<decimal>("barwidth") * (c.RightCol - c.LeftCol + 1);
                                    }
                                }

                                // The minimum width of 60 plus the legend is applied last, after
                                // barwidth; in the example above, 60 becomes 160.
                                if (grid.Cols[i].Width < 60 + legendAdjustment)
                                {
                                    grid.Cols[i].Width = 60 + legendAdjustment;
                                }
                                else
                                {
                                    grid.Cols[i].Width = grid.Cols[i].Width;
                                }


                            }
                        }
                        else
                        {

                            // Columns without a renderer in the first data row are auto-sized.
                            grid.AutoSizeCol(i);

                        }
                    }


                }

                #region Set hight
                // The row height is the largest positive "hight" among measures whose display has
                // manual_hight set, and it is applied to every data row. Any exception while
                // reading drops back to auto-sizing.
                bool manualHightSet = false;
                decimal manualHightMax = 0;
                try
                {
                    foreach (MeasureItem mi in (grid.ActiveAnalysis as CP3.Report).AllMeasures)
                    {
                        if (mi.Display != null)
                        {
                            manualHightSet = mi.Display.GetValue<bool>("manual_hight");
                            if (manualHightSet)
                            {
                                if (mi.Display.GetValue<decimal>("hight") > 0)
                                {
                                    if (mi.Display.GetValue<decimal>("hight") > manualHightMax)
                                        manualHightMax = mi.Display.GetValue<decimal>("hight");

                                }
                            }
                        }
                    }
                }

                catch (Exception)
                {
                    manualHightMax = 0;

                }
                


                if (manualHightMax > 0)
                {
                    for (int i = grid.Rows.Fixed; i <= grid.Rows.Count - 1; i++)
                    {
                        grid.Rows[i].Height = Convert.ToInt32(manualHightMax);
                    }
                }
                else
                    grid.AutoSizeRows();
                #endregion
                grid.Redraw = true;
                // Filtering is allowed only when renderers exist and every displayed measure is
                // Numeric; with no renderers the setting is left unchanged.
                if (miniGraphEngine != null && miniGraphEngine.renderers != null
                        && miniGraphEngine.renderers.AllRenderers != null
                        && miniGraphEngine.renderers.AllRenderers.Count > 0)
                {
                    if (MiniGraph_CheckIfAllNumberic((grid.ActiveAnalysis as CP3.Report).AllMeasures))
                    {
                        grid.AllowFiltering = true;
                    }
                    else
                        grid.AllowFiltering = false;
                }
                #endregion
            }
            catch (Exception ex2)
            {
                Exception ex = ex2;
                RENDARA.DispatchException(ex, true);
            }
            #region Unveil minigraph
            // Runs after success or after a dispatched exception, but not after an early return
            // inside the try. It restores full resizing and attaches the engine to the grid.
            grid.AllowResizing = AllowResizingEnum.Both;
            grid.MiniGraph = miniGraphEngine;
            #endregion
        }

        /// <summary>
        /// Links configurations back to measures through the "measure" value that SetMiniGraph
        /// stored, after clearing every measure's Display. Every measure that ends up with a
        /// display receives the largest "hight" found. manual_hight becomes true once any
        /// configuration's height is above 0. For example, heights 30 and 45 give 45 for all of
        /// them, while all zero heights give 0 with manual_hight false.
        /// </summary>
        public void MiniGraph_Set(List<IMiniChartConfiguration> configs)
        {
            OlapTableControl grid = this.grid;
            foreach (MeasureItem m in (grid.ActiveAnalysis as CP3.Report).AllMeasures)
            {
                m.Display = null;
            }
            double currentHight = 0;
            bool usesManualHight = false;
            foreach(IMiniChartConfiguration c in configs)
            {
                string tempMeasureName = c.GetValue<string>("measure");
                MeasureItem m = (grid.ActiveAnalysis as CP3.Report).AllMeasures.Where(mi => mi.UniqueName == tempMeasureName).SingleOrDefault();
                if ((MemberItem)m != (MemberItem)null)
                    m.Display = c;
                if(c.GetValue<double>("hight") > currentHight)
                {
                    currentHight = c.GetValue<double>("hight");
                    usesManualHight = true;
                }
            }

            foreach(MeasureItem m in (grid.ActiveAnalysis as CP3.Report).AllMeasures)
            {
                if(m.Display != null)
                {
                    m.Display.SetValue("hight", currentHight);
                    m.Display.SetValue("manual_hight", usesManualHight);
                }
            }


        }
    }
}
