using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.Serialization;
using Calrivex.Lib.Core;
using Calrivex.Lib.Olap.Structure;

namespace Calrivex.Lib.Olap.Data
{
    /// <summary>
    /// The result of a query laid out as a grid of DataItem cells. The first HeaderRowCount rows
    /// hold the column headers (axis 0 members, one row per hierarchy), the first HeaderColumnCount
    /// columns hold the row headers (axis 1 members); the data cells (ValueItem) fill the rest.
    /// Row and column indexes are grid indexes (headers included) unless a member says otherwise.
    /// </summary>
    [Serializable]
    public partial class OlapTable : DataTable, IOlapTable
    {
        private int headerRowCount = -1;
        private int headerColumnCount = -1;
        private List<HierarchyItem> rowHierarchies = new List<HierarchyItem>();
        private List<HierarchyItem> columnHierarchies = new List<HierarchyItem>();
        private Dictionary<string, string> measureFormats = new Dictionary<string, string>();
        private MeasureLocation measureLocation = MeasureLocation.Columns;
        private ResultDisplayModeEnum resultDisplayMode = ResultDisplayModeEnum.Normal;
        private List<int> calculatedRows = new List<int>();
        private List<int> calculatedColumns = new List<int>();
        private List<OlapDataItem> filterItems = new List<OlapDataItem>();
        private OlapData olapData;
        private string errorMessage;
        private bool isInverted;
        private bool isFilterNull = true;
        private int sortColumn = -1;
        private SortDirection sortDirection = SortDirection.None;

        /// <summary>
        /// Subtotal rows by grid row index.
        /// </summary>
        public Dictionary<int, SubtotalRow> subRows = new Dictionary<int, SubtotalRow>();

        /// <summary>
        /// Captions of the slicer members shown as the filter.
        /// </summary>
        public List<string> filterCaptions = new List<string>();

        public OlapTable()
        {
        }

        protected OlapTable(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #region Layout

        /// <summary>
        /// The grid cell; DBNull reads as null. Not a stored property: the XML serializer skips it.
        /// </summary>
        [Calrivex.Meta.CalrivexIgnoreProperty]
        public DataItem this[int rowIndex, int columnIndex]
        {
            get { return Rows[rowIndex][columnIndex] as DataItem; }
            set { Rows[rowIndex][columnIndex] = (object)value ?? DBNull.Value; }
        }

        /// <summary>
        /// Set by the table's builder; until then the leading rows without any ValueItem (or the
        /// column hierarchies when no row holds values).
        /// </summary>
        public int HeaderRowCount
        {
            get
            {
                if (headerRowCount >= 0) return headerRowCount;
                for (int r = 0; r < Rows.Count; r++)
                    for (int c = 0; c < Columns.Count; c++)
                        if (Rows[r][c] is ValueItem) return r;
                return Math.Min(columnHierarchies.Count, Rows.Count);
            }
            set { headerRowCount = value; }
        }

        /// <summary>
        /// Set by the table's builder; until then the leading columns without any ValueItem (or
        /// the row hierarchies when no column holds values).
        /// </summary>
        public int HeaderColumnCount
        {
            get
            {
                if (headerColumnCount >= 0) return headerColumnCount;
                for (int c = 0; c < Columns.Count; c++)
                    for (int r = 0; r < Rows.Count; r++)
                        if (Rows[r][c] is ValueItem) return c;
                return Math.Min(rowHierarchies.Count, Columns.Count);
            }
            set { headerColumnCount = value; }
        }

        public int DataRowCount
        {
            get { return Math.Max(0, Rows.Count - HeaderRowCount); }
        }

        public int DataColumnCount
        {
            get { return Math.Max(0, Columns.Count - HeaderColumnCount); }
        }

        /// <summary>
        /// Grid indexes of all data rows.
        /// </summary>
        public List<int> DataRows
        {
            get { return Enumerable.Range(HeaderRowCount, DataRowCount).ToList(); }
        }

        /// <summary>
        /// Grid indexes of all data columns.
        /// </summary>
        public List<int> DataColumns
        {
            get { return Enumerable.Range(HeaderColumnCount, DataColumnCount).ToList(); }
        }

        /// <summary>
        /// Grid rows computed on the client (totals); sums, averages and ranks leave them out.
        /// </summary>
        public List<int> CalculatedRows
        {
            get { return calculatedRows; }
            set { calculatedRows = value; }
        }

        public List<int> CalculatedColumns
        {
            get { return calculatedColumns; }
            set { calculatedColumns = value; }
        }

        public List<HierarchyItem> RowHierarchies
        {
            get { return rowHierarchies; }
            set { rowHierarchies = value; }
        }

        public List<HierarchyItem> ColumnHierarchies
        {
            get { return columnHierarchies; }
            set { columnHierarchies = value; }
        }

        public List<OlapDataItem> FilterItems
        {
            get { return filterItems; }
            set { filterItems = value; }
        }

        /// <summary>
        /// Format string per measure unique name.
        /// </summary>
        public Dictionary<string, string> MeasureFormats
        {
            get { return measureFormats; }
            set { measureFormats = value; }
        }

        public MeasureLocation MeasureLocation
        {
            get { return measureLocation; }
            set { measureLocation = value; }
        }

        /// <summary>
        /// True when the measure of a cell is found through its column (measures on columns or in
        /// the filter), false when through its row.
        /// </summary>
        public bool MeasureInColumn
        {
            get { return measureLocation == MeasureLocation.Columns || measureLocation == MeasureLocation.Filter; }
        }

        public ResultDisplayModeEnum ResultDisplayMode
        {
            get { return resultDisplayMode; }
            set { resultDisplayMode = value; }
        }

        /// <summary>
        /// The hierarchies and levels of the axes the table was built from. Not stored: the XML
        /// serializer skips it (its elements refer to each other, which the reader can't take).
        /// </summary>
        [Calrivex.Meta.CalrivexIgnoreProperty]
        public OlapData OlapData
        {
            get { return olapData; }
            set { olapData = value; }
        }

        public string ErrorMessage
        {
            get { return errorMessage; }
            set { errorMessage = value; }
        }

        public bool IsInverted
        {
            get { return isInverted; }
            set { isInverted = value; }
        }

        public bool IsFilterNull
        {
            get { return isFilterNull; }
            set { isFilterNull = value; }
        }

        /// <summary>
        /// True when no data cell holds a value.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                foreach (int r in DataRows)
                    foreach (int c in DataColumns)
                    {
                        OlapValue v = CellValue(r, c, false);
                        if (v != null && v.ObjectValue != null) return false;
                    }
                return true;
            }
        }

        public bool HasTransformedData
        {
            get
            {
                foreach (int r in DataRows)
                    foreach (int c in DataColumns)
                    {
                        ValueItem vi = Rows[r][c] as ValueItem;
                        if (vi != null && vi.HasTransformedValue) return true;
                    }
                return false;
            }
        }

        #endregion

        #region Measure lookups

        /// <summary>
        /// The distinct measures of the table in the order met: column headers, row headers, then
        /// the filter.
        /// </summary>
        public List<MeasureItem> AllMeasures
        {
            get
            {
                List<MeasureItem> result = new List<MeasureItem>();
                int hr = HeaderRowCount;
                int hc = HeaderColumnCount;
                for (int r = 0; r < hr; r++)
                    for (int c = hc; c < Columns.Count; c++)
                        AddMeasure(result, Rows[r][c] as MeasureItem);
                for (int r = hr; r < Rows.Count; r++)
                    for (int c = 0; c < hc; c++)
                        AddMeasure(result, Rows[r][c] as MeasureItem);
                foreach (OlapDataItem item in filterItems)
                    AddMeasure(result, item as MeasureItem);
                return result;
            }
        }

        public List<string> AllMeasureNames
        {
            get { return AllMeasures.Select(m => m.Caption).ToList(); }
        }

        public List<string> AllMeasureUniqueNames
        {
            get { return AllMeasures.Select(m => m.UniqueName).ToList(); }
        }

        private static void AddMeasure(List<MeasureItem> list, MeasureItem mi)
        {
            if (mi != null && !list.Contains(mi)) list.Add(mi);
        }

        private MeasureItem FilterMeasure
        {
            get
            {
                if (measureLocation != MeasureLocation.Filter) return null;
                foreach (OlapDataItem item in filterItems)
                    if (item is MeasureItem) return (MeasureItem)item;
                return null;
            }
        }

        /// <summary>
        /// The measure in the column's headers; with the measure in the filter, that measure.
        /// </summary>
        public MeasureItem GetColumnMeasure(int columnIndex)
        {
            int hr = HeaderRowCount;
            for (int r = 0; r < hr; r++)
            {
                MeasureItem mi = Rows[r][columnIndex] as MeasureItem;
                if (mi != null) return mi;
            }
            return FilterMeasure;
        }

        /// <summary>
        /// The measure in the row's headers; with the measure in the filter, that measure.
        /// </summary>
        public MeasureItem GetRowMeasure(int rowIndex)
        {
            int hc = HeaderColumnCount;
            for (int c = 0; c < hc; c++)
            {
                MeasureItem mi = Rows[rowIndex][c] as MeasureItem;
                if (mi != null) return mi;
            }
            return FilterMeasure;
        }

        public MeasureItem GetCellMeasure(int rowIndex, int columnIndex)
        {
            return GetColumnMeasure(columnIndex) ?? GetRowMeasure(rowIndex);
        }

        public string GetColumnMeasureCaption(int columnIndex)
        {
            MeasureItem mi = GetColumnMeasure(columnIndex);
            return mi == null ? null : mi.Caption;
        }

        public string GetColumnMeasureUName(int columnIndex)
        {
            MeasureItem mi = GetColumnMeasure(columnIndex);
            return mi == null ? null : mi.UniqueName;
        }

        public string GetRowMeasureCaption(int rowIndex)
        {
            MeasureItem mi = GetRowMeasure(rowIndex);
            return mi == null ? null : mi.Caption;
        }

        public string GetRowMeasureUName(int rowIndex)
        {
            MeasureItem mi = GetRowMeasure(rowIndex);
            return mi == null ? null : mi.UniqueName;
        }

        /// <summary>
        /// Captions of the (non-measure) members heading the column, outermost first.
        /// </summary>
        public string[] GetColumnMembers(int columnIndex)
        {
            List<string> result = new List<string>();
            int hr = HeaderRowCount;
            for (int r = 0; r < hr; r++)
            {
                MemberItem mi = Rows[r][columnIndex] as MemberItem;
                if (mi != null && !mi.IsMeasure) result.Add(mi.Caption);
            }
            return result.ToArray();
        }

        /// <summary>
        /// The innermost member heading the column, or null.
        /// </summary>
        public string GetColumnMember(int columnIndex)
        {
            return GetColumnMembers(columnIndex).LastOrDefault();
        }

        public string[] GetRowMembers(int rowIndex)
        {
            List<string> result = new List<string>();
            int hc = HeaderColumnCount;
            for (int c = 0; c < hc; c++)
            {
                MemberItem mi = Rows[rowIndex][c] as MemberItem;
                if (mi != null && !mi.IsMeasure) result.Add(mi.Caption);
            }
            return result.ToArray();
        }

        public string GetRowMember(int rowIndex)
        {
            return GetRowMembers(rowIndex).LastOrDefault();
        }

        /// <summary>
        /// True when the measure is the one named; a bare name counts as [Measures].[name] and
        /// case is ignored, as MeasureItem compares them.
        /// </summary>
        private static bool IsMeasure(MeasureItem mi, string measureName)
        {
            MeasureItem named = measureName;
            return mi != null && mi.Equals(named);
        }

        /// <summary>
        /// Grid indexes of the data columns that carry the measure.
        /// </summary>
        public List<int> ColumnsForMeasure(string measureName)
        {
            return DataColumns.Where(c => IsMeasure(GetColumnMeasure(c), measureName)).ToList();
        }

        public List<int> ColumnsForMeasures(string[] measureNames)
        {
            return DataColumns.Where(c => measureNames.Any(n => IsMeasure(GetColumnMeasure(c), n))).ToList();
        }

        /// <summary>
        /// Grid indexes of the data rows that carry the measure.
        /// </summary>
        public List<int> RowsForMeasure(string measureName)
        {
            return DataRows.Where(r => IsMeasure(GetRowMeasure(r), measureName)).ToList();
        }

        public List<int> RowsForMeasures(string[] measureNames)
        {
            return DataRows.Where(r => measureNames.Any(n => IsMeasure(GetRowMeasure(r), n))).ToList();
        }

        #endregion

        #region Values, sums, averages, extremes and ranks

        /// <summary>
        /// The cell's value (its transformed value when asked and present); null for a cell that
        /// is not a ValueItem.
        /// </summary>
        private OlapValue CellValue(int rowIndex, int columnIndex, bool transformed)
        {
            ValueItem vi = Rows[rowIndex][columnIndex] as ValueItem;
            if (vi == null) return null;
            if (transformed && vi.HasTransformedValue) return vi.TransformedValue;
            return vi.Value;
        }

        private static bool IsNumber(OlapValue v)
        {
            return v != null && v.ObjectValue != null && v.IsNumeric;
        }

        /// <summary>
        /// Value at data indexes: row 0 is the first row under the column headers, column 0 the
        /// first column right of the row headers.
        /// </summary>
        public OlapValue GetValueAt(int rowIndex, int columnIndex)
        {
            return CellValue(HeaderRowCount + rowIndex, HeaderColumnCount + columnIndex, false);
        }

        /// <summary>
        /// Data rows that take part in sums, averages and ranks: not calculated, not subtotals.
        /// </summary>
        private List<int> AggregatedRows
        {
            get { return DataRows.Where(r => !calculatedRows.Contains(r) && !subRows.ContainsKey(r)).ToList(); }
        }

        private List<int> AggregatedColumns
        {
            get { return DataColumns.Where(c => !calculatedColumns.Contains(c)).ToList(); }
        }

        /// <summary>
        /// Sums (or averages) the numeric values; empty and non-numeric cells are skipped, so the
        /// average divides by the cells that hold a number. No number at all gives an empty value.
        /// The result takes the format of the first value.
        /// </summary>
        private static OlapValue Aggregate(IEnumerable<OlapValue> values, bool average)
        {
            double sum = 0;
            int count = 0;
            string format = null;
            foreach (OlapValue v in values)
            {
                if (!IsNumber(v)) continue;
                sum += v.DoubleValue;
                count++;
                if (format == null) format = v.FormatString;
            }
            if (count == 0) return new OlapValue(null);
            OlapValue result = new OlapValue(average ? sum / count : sum);
            if (!string.IsNullOrEmpty(format)) result.FormatString = format;
            return result;
        }

        private IEnumerable<OlapValue> ColumnValues(int columnIndex, IEnumerable<int> rowIndexes, bool transformed)
        {
            return rowIndexes.Select(r => CellValue(r, columnIndex, transformed));
        }

        private IEnumerable<OlapValue> RowValues(int rowIndex, IEnumerable<int> columnIndexes, bool transformed)
        {
            return columnIndexes.Select(c => CellValue(rowIndex, c, transformed));
        }

        public OlapValue GetColumnSum(int columnIndex)
        {
            return Aggregate(ColumnValues(columnIndex, AggregatedRows, false), false);
        }

        public OlapValue GetColumnSum(int columnIndex, List<int> rowIndexes)
        {
            return Aggregate(ColumnValues(columnIndex, rowIndexes, false), false);
        }

        public OlapValue GetColumnSumTransformed(int columnIndex)
        {
            return Aggregate(ColumnValues(columnIndex, AggregatedRows, true), false);
        }

        public OlapValue GetColumnSumTransformed(int columnIndex, List<int> rowIndexes)
        {
            return Aggregate(ColumnValues(columnIndex, rowIndexes, true), false);
        }

        public OlapValue GetRowSum(int rowIndex)
        {
            return Aggregate(RowValues(rowIndex, AggregatedColumns, false), false);
        }

        public OlapValue GetRowSum(int rowIndex, List<int> columnIndexes)
        {
            return Aggregate(RowValues(rowIndex, columnIndexes, false), false);
        }

        public OlapValue GetRowSumTransformed(int rowIndex)
        {
            return Aggregate(RowValues(rowIndex, AggregatedColumns, true), false);
        }

        public OlapValue GetRowSumTransformed(int rowIndex, List<int> columnIndexes)
        {
            return Aggregate(RowValues(rowIndex, columnIndexes, true), false);
        }

        public OlapValue GetColumnAverage(int columnIndex)
        {
            return Aggregate(ColumnValues(columnIndex, AggregatedRows, false), true);
        }

        public OlapValue GetColumnAverage(int columnIndex, List<int> rowIndexes)
        {
            return Aggregate(ColumnValues(columnIndex, rowIndexes, false), true);
        }

        public OlapValue GetRowAverage(int rowIndex)
        {
            return Aggregate(RowValues(rowIndex, AggregatedColumns, false), true);
        }

        public OlapValue GetRowAverage(int rowIndex, List<int> columnIndexes)
        {
            return Aggregate(RowValues(rowIndex, columnIndexes, false), true);
        }

        /// <summary>
        /// The values of every aggregated data cell whose measure is the one named.
        /// </summary>
        private IEnumerable<OlapValue> MeasureValues(string measureName)
        {
            List<int> columns = AggregatedColumns;
            foreach (int r in AggregatedRows)
                foreach (int c in columns)
                    if (IsMeasure(GetCellMeasure(r, c), measureName))
                        yield return CellValue(r, c, false);
        }

        public OlapValue GetMeasureSum(string measureName)
        {
            return Aggregate(MeasureValues(measureName), false);
        }

        public OlapValue GetMeasureAverage(string measureName)
        {
            return Aggregate(MeasureValues(measureName), true);
        }

        /// <summary>
        /// The largest (or smallest) number; NaN when there is none.
        /// </summary>
        private static double Extreme(IEnumerable<OlapValue> values, bool max)
        {
            double result = double.NaN;
            foreach (OlapValue v in values)
            {
                if (!IsNumber(v)) continue;
                double d = v.DoubleValue;
                if (double.IsNaN(result) || (max ? d > result : d < result)) result = d;
            }
            return result;
        }

        public double GetColumnMaxValue(int colIndex)
        {
            return Extreme(ColumnValues(colIndex, AggregatedRows, false), true);
        }

        public double GetColumnMinValue(int colIndex)
        {
            return Extreme(ColumnValues(colIndex, AggregatedRows, false), false);
        }

        public double GetRowMaxValue(int rowIndex)
        {
            return Extreme(RowValues(rowIndex, AggregatedColumns, false), true);
        }

        public double GetRowMinValue(int rowIndex)
        {
            return Extreme(RowValues(rowIndex, AggregatedColumns, false), false);
        }

        /// <summary>
        /// The largest value of the table (the scale of a chart); 0 when there is none.
        /// </summary>
        public double GetMaxValue()
        {
            List<int> columns = AggregatedColumns;
            double d = Extreme(AggregatedRows.SelectMany(r => columns.Select(c => CellValue(r, c, false))), true);
            return double.IsNaN(d) ? 0 : d;
        }

        public double GetMaxValue(string measureName)
        {
            double d = Extreme(MeasureValues(measureName), true);
            return double.IsNaN(d) ? 0 : d;
        }

        public double GetMinValue(string measureName)
        {
            double d = Extreme(MeasureValues(measureName), false);
            return double.IsNaN(d) ? 0 : d;
        }

        /// <summary>
        /// Ranks of the values, largest first (1); equal values share a rank and the next rank
        /// skips them (1, 2, 2, 4). A cell without a number gets 0.
        /// </summary>
        private static int[] Ranks(List<OlapValue> values)
        {
            int[] ranks = new int[values.Count];
            for (int i = 0; i < values.Count; i++)
            {
                if (!IsNumber(values[i])) continue;
                double d = values[i].DoubleValue;
                ranks[i] = 1 + values.Count(v => IsNumber(v) && v.DoubleValue > d);
            }
            return ranks;
        }

        /// <summary>
        /// One rank per data row of the column, in row order (index 0 is the first data row);
        /// calculated and subtotal rows get 0 and take no rank.
        /// </summary>
        public int[] GetColumnRanks(int colIndex)
        {
            List<int> ranked = AggregatedRows;
            return Ranks(DataRows.Select(r => ranked.Contains(r) ? CellValue(r, colIndex, false) : null).ToList());
        }

        /// <summary>
        /// One rank per data column of the row, in column order; calculated columns get 0.
        /// </summary>
        public int[] GetRowRanks(int rowIndex)
        {
            List<int> ranked = AggregatedColumns;
            return Ranks(DataColumns.Select(c => ranked.Contains(c) ? CellValue(rowIndex, c, false) : null).ToList());
        }

        #endregion

        #region Formats

        /// <summary>
        /// Gives every data cell its format: the cell's own FORMAT_STRING when the server sent
        /// one, else the format of its measure (MeasureFormats, else the measure header's).
        /// </summary>
        public void SetFormats()
        {
            foreach (int r in DataRows)
                foreach (int c in DataColumns)
                {
                    ValueItem vi = Rows[r][c] as ValueItem;
                    if (vi == null || vi.Value == null) continue;
                    string format = vi.CellPropertyFormatString;
                    if (string.IsNullOrEmpty(format))
                    {
                        MeasureItem mi = GetCellMeasure(r, c);
                        if (mi == null) continue;
                        if (measureFormats == null || !measureFormats.TryGetValue(mi.UniqueName, out format) || string.IsNullOrEmpty(format))
                            format = mi.FormatString;
                    }
                    if (!string.IsNullOrEmpty(format)) vi.FormatString = format;
                }
        }

        /// <summary>
        /// Puts the formats of MeasureFormats on the measure headers and filter measures, then on
        /// the data cells.
        /// </summary>
        public void SetMeasureFormats()
        {
            if (measureFormats == null) return;
            List<MeasureItem> headers = new List<MeasureItem>();
            for (int r = 0; r < Rows.Count; r++)
                for (int c = 0; c < Columns.Count; c++)
                    if (Rows[r][c] is MeasureItem) headers.Add((MeasureItem)Rows[r][c]);
            headers.AddRange(filterItems.OfType<MeasureItem>());
            string format;
            foreach (MeasureItem mi in headers)
                if (measureFormats.TryGetValue(mi.UniqueName, out format) && !string.IsNullOrEmpty(format))
                    mi.FormatString = format;
            SetFormats();
        }

        #endregion

        #region New tables

        /// <summary>
        /// Copies the cells, the header counts and the filter (whose measure is the cells' measure
        /// when it is in WHERE); hierarchies, formats, measure location, subtotals and calculated
        /// rows and columns stay with this table.
        /// </summary>
        public new OlapTable Copy()
        {
            OlapTable copy = (OlapTable)base.Copy();
            copy.headerRowCount = headerRowCount;
            copy.headerColumnCount = headerColumnCount;
            copy.filterItems = new List<OlapDataItem>(filterItems);
            return copy;
        }

        IDataContainer IDataContainer.Copy()
        {
            return Copy();
        }

        /// <summary>
        /// An empty table with this table's settings (hierarchies, formats, measure location,
        /// filter, display mode).
        /// </summary>
        private OlapTable NewWithSettings()
        {
            OlapTable t = new OlapTable();
            t.rowHierarchies = new List<HierarchyItem>(rowHierarchies);
            t.columnHierarchies = new List<HierarchyItem>(columnHierarchies);
            t.measureFormats = measureFormats == null ? null : new Dictionary<string, string>(measureFormats);
            t.measureLocation = measureLocation;
            t.resultDisplayMode = resultDisplayMode;
            t.filterItems = new List<OlapDataItem>(filterItems);
            t.filterCaptions = new List<string>(filterCaptions);
            t.olapData = olapData;
            t.isFilterNull = isFilterNull;
            t.isInverted = isInverted;
            t.errorMessage = errorMessage;
            return t;
        }

        /// <summary>
        /// A new table with the given grid rows and columns of this one, in the given order.
        /// </summary>
        private OlapTable Select(List<int> rows, List<int> columns, int headerRows, int headerColumns)
        {
            OlapTable t = NewWithSettings();
            foreach (int c in columns) t.Columns.Add("Column_" + t.Columns.Count, typeof(DataItem));
            foreach (int r in rows)
                t.Rows.Add(columns.Select(c => Rows[r][c]).ToArray());
            t.headerRowCount = headerRows;
            t.headerColumnCount = headerColumns;
            return t;
        }

        /// <summary>
        /// Returns a new table with rows and columns swapped: column headers become row headers,
        /// the measure location flips, and the hierarchy captions go to the new last header row.
        /// </summary>
        public OlapTable SwapAxes()
        {
            int hr = HeaderRowCount;
            int hc = HeaderColumnCount;
            OlapTable t = NewWithSettings();
            for (int r = 0; r < Rows.Count; r++) t.Columns.Add("Column_" + r, typeof(DataItem));
            for (int c = 0; c < Columns.Count; c++)
            {
                object[] row = new object[Rows.Count];
                for (int r = 0; r < Rows.Count; r++) row[r] = SwappedItem(Rows[r][c]);
                t.Rows.Add(row);
            }
            t.headerRowCount = hc;
            t.headerColumnCount = hr;
            t.rowHierarchies = columnHierarchies.Select(h => new HierarchyItem(h.Caption, h.UniqueName, 1)).ToList();
            t.columnHierarchies = rowHierarchies.Select(h => new HierarchyItem(h.Caption, h.UniqueName, 0)).ToList();
            if (measureLocation == MeasureLocation.Columns) t.measureLocation = MeasureLocation.Rows;
            else if (measureLocation == MeasureLocation.Rows) t.measureLocation = MeasureLocation.Columns;
            t.calculatedRows = new List<int>(calculatedColumns);
            t.calculatedColumns = new List<int>(calculatedRows);
            t.isInverted = !isInverted;
            // The corner holds the row hierarchy captions on the last header row, as the table
            // builder lays them out.
            for (int r = 0; r < t.headerRowCount; r++)
                for (int c = 0; c < t.headerColumnCount; c++)
                    t.Rows[r][c] = new EmptyHeaderItem();
            if (t.headerRowCount > 0)
                for (int i = 0; i < t.rowHierarchies.Count && i < t.headerColumnCount; i++)
                    t.Rows[t.headerRowCount - 1][i] = t.rowHierarchies[i];
            return t;
        }

        /// <summary>
        /// A header item moves to the other axis; other cells stay as they are.
        /// </summary>
        private static object SwappedItem(object cell)
        {
            MemberItem mi = cell as MemberItem;
            if (mi == null || mi is UserHeaderItem || mi.Axis < 0 || mi.Axis > 1) return cell;
            MemberItem copy = mi is MeasureItem ? new MeasureItem((MeasureItem)mi) : new MemberItem(mi);
            copy.Axis = 1 - mi.Axis;
            return copy;
        }

        /// <summary>
        /// Returns a new table with the data rows ordered by the cells of the column (grid index);
        /// the header rows stay on top. Empty cells come first in ascending order. The order is
        /// stable, so equal cells keep their order.
        /// </summary>
        public OlapTable Sort(int column, SortDirection direction)
        {
            int hr = HeaderRowCount;
            OlapTable t = Select(Enumerable.Range(0, Rows.Count).ToList(), Enumerable.Range(0, Columns.Count).ToList(), hr, HeaderColumnCount);
            t.calculatedColumns = new List<int>(calculatedColumns);
            t.sortColumn = column;
            t.sortDirection = direction;
            if (direction == SortDirection.None || column < 0 || column >= Columns.Count) return t;
            List<object[]> data = DataRows.Select(r => Rows[r].ItemArray).ToList();
            Comparer<DataItem> comparer = Comparer<DataItem>.Default;
            List<object[]> sorted = direction == SortDirection.Ascending
                ? data.OrderBy(a => a[column] as DataItem, comparer).ToList()
                : data.OrderByDescending(a => a[column] as DataItem, comparer).ToList();
            for (int i = 0; i < sorted.Count; i++) t.Rows[hr + i].ItemArray = sorted[i];
            return t;
        }

        /// <summary>
        /// Sorts by the column ascending, or descending when the table is already sorted
        /// ascending by it.
        /// </summary>
        public OlapTable Sort(int column)
        {
            SortDirection direction = (sortColumn == column && sortDirection == SortDirection.Ascending)
                ? SortDirection.Descending : SortDirection.Ascending;
            return Sort(column, direction);
        }

        /// <summary>
        /// A new table with the headers and only the data columns (measures on columns) or data
        /// rows (measures on rows) of the measure; with the measure in the filter, all of it.
        /// </summary>
        public OlapTable TableForMeasure(string measureName)
        {
            List<int> rows;
            List<int> columns;
            MeasureRange(new[] { measureName }, out rows, out columns);
            OlapTable t = Select(rows, columns, HeaderRowCount, HeaderColumnCount);
            if (t.measureFormats != null)
                foreach (string key in t.measureFormats.Keys.ToList())
                    if (!IsMeasureName(key, measureName)) t.measureFormats.Remove(key);
            return t;
        }

        private static bool IsMeasureName(string uniqueName, string measureName)
        {
            MeasureItem mi = uniqueName;
            return IsMeasure(mi, measureName);
        }

        /// <summary>
        /// The grid rows and columns that show the measures, headers first.
        /// </summary>
        private void MeasureRange(string[] measureNames, out List<int> rows, out List<int> columns)
        {
            rows = Enumerable.Range(0, Rows.Count).ToList();
            columns = Enumerable.Range(0, Columns.Count).ToList();
            if (measureLocation == MeasureLocation.Columns)
                columns = Enumerable.Range(0, HeaderColumnCount).Concat(ColumnsForMeasures(measureNames)).ToList();
            else if (measureLocation == MeasureLocation.Rows)
                rows = Enumerable.Range(0, HeaderRowCount).Concat(RowsForMeasures(measureNames)).ToList();
        }

        #endregion

        #region Table references (chart sheets)

        /// <summary>
        /// One Copy item per cell of the given grid rows and columns, laid out densely.
        /// </summary>
        private TableReference CopyReference(List<int> rows, List<int> columns)
        {
            TableReference reference = new TableReference();
            reference.HeaderRows = HeaderRowCount;
            reference.HeaderColumns = HeaderColumnCount;
            for (int i = 0; i < rows.Count; i++)
                for (int j = 0; j < columns.Count; j++)
                    reference.Add(new TableReferenceItem(rows[i], columns[j], rows[i], columns[j], i, j));
            return reference;
        }

        /// <summary>
        /// References the headers and the columns (or rows) of one measure.
        /// </summary>
        public TableReference TableReferenceForMeasure(string measureName)
        {
            return TableReferenceForMeasuresInColumn(new[] { measureName });
        }

        /// <summary>
        /// References the headers and the columns (or rows) of the measures, in table order.
        /// </summary>
        public TableReference TableReferenceForMeasuresInColumn(string[] measureNames)
        {
            List<int> rows;
            List<int> columns;
            MeasureRange(measureNames, out rows, out columns);
            TableReference reference = CopyReference(rows, columns);
            if (measureLocation == MeasureLocation.Rows)
                for (int i = HeaderRowCount; i < rows.Count; i++)
                    reference.AddMeasureRow(GetRowMeasureUName(rows[i]), i);
            return reference;
        }

        /// <summary>
        /// Measures on rows: references the header rows, then the rows of each measure grouped
        /// together in the order of the names. MeasureRows records where each group landed.
        /// </summary>
        public TableReference TableReferenceGroupRows(string[] measureNames)
        {
            List<int> rows = Enumerable.Range(0, HeaderRowCount).ToList();
            List<string> groups = new List<string>();
            foreach (string name in measureNames)
                foreach (int r in RowsForMeasure(name))
                {
                    rows.Add(r);
                    groups.Add(name);
                }
            TableReference reference = CopyReference(rows, Enumerable.Range(0, Columns.Count).ToList());
            for (int i = 0; i < groups.Count; i++)
                reference.AddMeasureRow(groups[i], HeaderRowCount + i);
            for (int c = 0; c < HeaderColumnCount; c++)
                if (DataRows.Any(r => Rows[r][c] is MeasureItem)) reference.MeasureColumn = c;
            return reference;
        }

        /// <summary>
        /// Takes the result of TableReferenceGroupRows (as a sheet) and makes one row per
        /// measure: its header cells copied from the group's first row, and each data column
        /// summed over the group's rows. SourceRowEnd is one-based, as the sheet formula reads it.
        /// </summary>
        public TableReference TableReferenceSumColumns(TableReference groupedReference)
        {
            TableReference reference = new TableReference();
            reference.HeaderRows = groupedReference.HeaderRows;
            reference.HeaderColumns = groupedReference.HeaderColumns;
            reference.MeasureColumn = groupedReference.MeasureColumn;
            int lastColumn = groupedReference.MaxDestinationColumn;
            for (int r = 0; r < groupedReference.HeaderRows; r++)
                for (int c = 0; c <= lastColumn; c++)
                    reference.Add(new TableReferenceItem(r, c, r, c, r, c));
            int destinationRow = groupedReference.HeaderRows;
            foreach (KeyValuePair<string, List<int>> group in groupedReference.MeasureRows)
            {
                int first = group.Value.Min();
                int last = group.Value.Max();
                for (int c = 0; c < groupedReference.HeaderColumns; c++)
                    reference.Add(new TableReferenceItem(first, c, first, c, destinationRow, c));
                for (int c = groupedReference.HeaderColumns; c <= lastColumn; c++)
                    reference.Add(new TableReferenceItem(first, c, last + 1, c, destinationRow, c) { ReferenceFunction = TableReferenceFunction.Sum });
                reference.AddMeasureRow(group.Key, destinationRow);
                destinationRow++;
            }
            return reference;
        }

        #endregion
    }
}
