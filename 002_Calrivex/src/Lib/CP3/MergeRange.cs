/*
 * Finds runs of repeated text in a DataTable so that neighbouring equal cells can be treated as
 * one merged cell, and keeps the found ranges in a list that answers cell lookups. GetRowRange
 * scans across one row's items and GetColumnRange scans down one column. Each returns only the
 * first run at or after its start index, so later runs need a new scan that starts past the
 * returned end. MergeRangeList can transpose every range at once and find the range that covers a
 * cell.
 */
using System.Collections.Generic;
using System.Data;
using Calrivex.Lib.Olap.Data;

namespace Calrivex.Lib.CP3 {
    /// <summary>
    /// MergeRange class defines a cell range of a CP3 document table
    /// </summary>
    public class MergeRange {

        #region Variables and constructors

        /// <summary>
        /// Starting row in the table (1 based)
        /// </summary>
        public int startRow;
        /// <summary>
        /// Starting column in the table (1 based)
        /// </summary>
        public int startColumn;
        /// <summary>
        /// Ending row in the table (1 based)
        /// </summary>
        public int endRow;
        /// <summary>
        /// Ending column in the table (1 based)
        /// </summary>
        public int endColumn;

        /// <summary>
        /// Merge range constructor (with initialization)
        /// </summary>
        /// <param name="startRow"></param>
        /// <param name="startColumn"></param>
        /// <param name="endRow"></param>
        /// <param name="endColumn"></param>
        public MergeRange(int startRow, int startColumn, int endRow, int endColumn)
        {
            // Bounds are stored as given, with no ordering check, and both ends are inclusive,
            // since the list's lookups compare with <= and >=.
            this.startRow = startRow;
            this.startColumn = startColumn;
            this.endRow = endRow;
            this.endColumn = endColumn;
        }

        #endregion

        #region Instance functions

        /// <summary>
        /// Inverts the start and end column/row placement
        /// </summary>
        public void Invert()
        {
            // Transposes the range, so the row bounds become the column bounds and the reverse:
            // (row 2, columns 4..6) becomes (rows 4..6, column 2). Two temporaries are needed
            // because both pairs are overwritten.
            int srT = this.startRow;
            int erT = this.endRow;
            this.startRow = this.startColumn;
            this.endRow = this.endColumn;
            this.startColumn = srT;
            this.endColumn = erT;
        }

        /// <summary>
        /// Indicates if the merge range is a full row range
        /// </summary>
        public bool isRowRange
        {
            get
            {
                // A range whose column bounds are both zero counts as a full row; the row bounds
                // are not checked.
                if (this.startColumn == 0 && this.endColumn == 0)
                    return true;
                else
                    return false;
            }
        }

        #endregion

        #region Static functions

        /// <summary>
        /// Returns the first run, from startC on, of at least two neighbouring items whose text and
        /// runtime type match, that are not ValueItem cells and whose text is not empty. The run
        /// covers ItemArray indexes startC2 to endC2-1 on row rowNum; null means no run was found.
        /// Example: items A, A, A, B with startC 0 set the start to 0, and the A/B change at i = 2
        /// sets endC2 to 3, giving columns 0 to 2.
        /// </summary>
        public static MergeRange GetRowRange(DataRow dr, int rowNum, int startC)
        {
            int startC2 = -1;
            int endC2 = -1;

            for (int i = startC; i < dr.ItemArray.Length; i++)
            {
                if (startC2 == -1)
                {
                    // The start test needs a right neighbour, so the last item can never begin a
                    // run.
                    if (i + 1 < dr.ItemArray.Length)
                    {
                        if (dr.ItemArray[i].ToString() == dr.ItemArray[i + 1].ToString())
                        {
                            if (dr.ItemArray[i].GetType() == dr.ItemArray[i + 1].GetType())
                            {
                                if (!(dr.ItemArray[i] is ValueItem) && !(dr.ItemArray[i + 1] is ValueItem))
                                {
                                    // DBNull and empty strings both give empty text, so blank
                                    // cells never start a merge.
                                    if (!string.IsNullOrEmpty(dr.ItemArray[i].ToString()))
                                    {
                                        startC2 = i;
                                    }
                                }
                            }
                        }

                    }

                }

                // This runs in the same pass as the start test, so a run found at i is extended at
                // once. endC2 is exclusive, and once it is set the loop changes nothing more.
                if (startC2 != -1 && endC2 == -1)
                {
                    if (i + 1 < dr.ItemArray.Length)
                    {
                        if (dr.ItemArray[i].ToString() != dr.ItemArray[i + 1].ToString() ||
                            dr.ItemArray[i + 1] is ValueItem || dr.ItemArray[i].GetType() != dr.ItemArray[i + 1].GetType())
                        {
                            endC2 = i + 1;
                        }
                    }
                    else
                    {
                        endC2 = i + 1;
                    }
                }
            }
        
            if (startC2 != -1 && endC2 != -1)
            {
                if (startC2 != endC2)
                {
                    MergeRange mr = new MergeRange(rowNum, startC2, rowNum, endC2 - 1);
                    return mr;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Does the same scan as GetRowRange, but down the rows of dc's table from startR, and
        /// returns rows startR2 to endR2-1 in column colNum, or null. A deleted row cannot start a
        /// run, and a deleted row after the run ends it, because reading a deleted row's value
        /// throws.
        /// </summary>
        public static MergeRange GetColumnRange(DataColumn dc, int colNum, int startR)
        {
            int startR2 = -1;
            int endR2 = -1;

            for (int i = startR; i < dc.Table.Rows.Count; i++)
            {
                if (startR2 == -1)
                {
                    if (i + 1 < dc.Table.Rows.Count && dc.Table.Rows[i].RowState != DataRowState.Deleted && dc.Table.Rows[i + 1].RowState != DataRowState.Deleted)
                    {
                        if (dc.Table.Rows[i][dc].ToString() == dc.Table.Rows[i + 1][dc].ToString())
                        {
                            if (dc.Table.Rows[i][dc].GetType() == dc.Table.Rows[i + 1][dc].GetType())
                            {
                                if (!(dc.Table.Rows[i][dc] is ValueItem) && !(dc.Table.Rows[i + 1][dc] is ValueItem))
                                {
                                    if (!string.IsNullOrEmpty(dc.Table.Rows[i][dc].ToString()))
                                    {
                                        startR2 = i;
                                    }
                                }
                            }
                        }
                    }
                }

                if (startR2 != -1 && endR2 == -1)
                {
                    if (i + 1 < dc.Table.Rows.Count && dc.Table.Rows[i + 1].RowState != DataRowState.Deleted)
                    {
                        // Unlike the row scan, this end test compares only text and type and has
                        // no ValueItem check.
                        if (dc.Table.Rows[i][dc].ToString() != dc.Table.Rows[i + 1][dc].ToString() ||
                            dc.Table.Rows[i][dc].GetType() != dc.Table.Rows[i + 1][dc].GetType())
                        {
                            endR2 = i + 1;
                        }
                    }
                    else
                    {
                        // The last row, or a deleted next row, closes the run at i + 1.
                        endR2 = i + 1;
                    }
                }
            }

            MergeRange mr = null;
            if (startR2 != -1 && endR2 != -1)
            {
                if (startR2 != endR2)
                {
                    mr = new MergeRange(startR2, colNum, endR2 - 1, colNum);
                }
            }

            return mr;
        }

        #endregion

    }

    public class MergeRangeList : List<MergeRange>
    {
        public void Invert()
        {
            foreach (MergeRange mr in this)
                mr.Invert();
        }

        /// <summary>
        /// Bounds are inclusive on both axes, and the result is true as soon as any range covers
        /// the cell.
        /// </summary>
        public bool ContainsCell(int row, int col)
        {
            foreach (MergeRange mr in this)
            {
                if (mr.startRow <= row && mr.endRow >= row)
                {
                    if (mr.startColumn <= col && mr.endColumn >= col)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first range in list order that covers the cell, or null; when ranges
        /// overlap, earlier entries win.
        /// </summary>
        public MergeRange GetCellRange(int row, int col)
        {
            MergeRange MR = null;
            foreach (MergeRange mr in this)
            {
                if (mr.startRow <= row && mr.endRow >= row)
                {
                    if (mr.startColumn <= col && mr.endColumn >= col)
                    {
                        MR = mr;
                        break;
                    }
                }
            }
            return MR;
        }
    }


}
