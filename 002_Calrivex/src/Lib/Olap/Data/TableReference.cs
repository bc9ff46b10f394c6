using System;
using System.Collections.Generic;
using System.Linq;

namespace Calrivex.Lib.Olap.Data
{
    /// <summary>
    /// Describes how a table or range in the current spreadsheet view references
    /// the lower-level data in the cube.  TableReference is a list of TableReferenceItem
    /// objects, each of which describes how a row of data is referenced to the table.
    /// </summary>
    public class TableReference : List<TableReferenceItem>
    {
        private int headerRows;
        private int headerColumns;
        private int measureColumn;
        
        private Dictionary<string, List<int>> measureRows = new Dictionary<string, List<int>>();

        /// <summary>
        /// The highest row value in the table reference.
        /// </summary>
        public int MaxDestinationRow
        {
            get
            {
                // An empty table reports 0, the same as a table whose largest row is 0.
                int maxVal = 0;
                foreach (TableReferenceItem t in this)
                {
                    if (t.DestinationRow > maxVal)
                    {
                        maxVal = t.DestinationRow;
                    }
                }
                return maxVal;
            }
        }

        /// <summary>
        /// The highest column value in the table reference.
        /// </summary>
        public int MaxDestinationColumn
        {
            get
            {
                int maxVal = 0;
                foreach (TableReferenceItem t in this)
                {
                    if (t.DestinationColumn > maxVal)
                    {
                        maxVal = t.DestinationColumn;
                    }
                }
                return maxVal;
            }
        }

        /// <summary>
        /// Index of measure name to the row numbers in the table that hold values.
        /// </summary>
        public Dictionary<string, List<int>> MeasureRows
        {
            get
            {
                return measureRows;
            }
        }

        /// <summary>
        /// Adds the row to the list of rows for which the measure named holds values.
        /// </summary>
        /// <param name="measureName"></param>
        /// <param name="row"></param>
        public void AddMeasureRow(string measureName, int row)
        {
            // A measure name gets its own list the first time it is seen. Duplicate rows are kept,
            // not merged.
            if (!measureRows.ContainsKey(measureName))
            {
                measureRows.Add(measureName, new List<int>());
            }
            measureRows[measureName].Add(row);
        }

        /// <summary>
        /// The number of rows by which the table header is offset from
        /// the first row of data.  Normally zero.
        /// </summary>
        public int HeaderRows { get { return headerRows; } set { headerRows = value; } }

        /// <summary>
        /// The number of columns by which the table header is offset from
        /// the first row of data.  Normally zero.
        /// </summary>
        public int HeaderColumns { get { return headerColumns; } set { headerColumns = value; } }

        /// <summary>
        /// The column number at which the current spreadsheet view holds
        /// a measure name.
        /// </summary>
        public int MeasureColumn { get { return measureColumn; } set { measureColumn = value; } }

        /// <summary>
        /// Returns the start column of the first item placed at the given view column, or -1 when
        /// no item is placed there.
        /// </summary>
        public int GetSourceColumn(int destinationColumn)
        {
            int sourceColumn = -1;
            foreach (TableReferenceItem item in this)
            {
                if (item.DestinationColumn == destinationColumn)
                {
                    sourceColumn = item.SourceColumnStart;
                    break;
                }
            }
            return sourceColumn;
        }

        /// <summary>
        /// Returns the start row of the first item placed at the given view row, or -1 when no item
        /// is placed there.
        /// </summary>
        public int GetSourceRow(int destinationRow)
        {
            int sourceRow = -1;
            foreach (TableReferenceItem item in this)
            {
                if (item.DestinationRow == destinationRow)
                {
                    sourceRow = item.SourceRowStart;
                    break;
                }
            }
            return sourceRow;
        }
    }
}
