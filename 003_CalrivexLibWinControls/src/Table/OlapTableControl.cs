using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.Olap.Structure;
using Calrivex.Lib.WinControls.Chart.Mini;
using Calrivex.Lib.WinControls.Commands;
using Calrivex.Lib.WinControls.Table.Transformations;
using CP3TableStyle = Calrivex.Lib.CP3.TableStyle;

namespace Calrivex.Lib.WinControls.Table
{
    /// <summary>
    /// The table of an executed report. It fills itself from the report's OlapTable: the column
    /// hierarchies' members in the fixed rows, the row hierarchies' members in the fixed columns
    /// and the values in the data area, formatted after the report's settings, then runs the
    /// transformation the report's result display mode asks for (sums, ranks, percents...), the
    /// hot spots, merging, cell colours and mini charts.
    /// The data area runs from RowsDataFirst to RowsDataLast (exclusive) and from
    /// ColumnsDataFirst to ColumnsDataLast (exclusive); the transformations' extra rows and
    /// columns (RowsExtra, ColumnsExtra) follow it up to RowsTotal and ColumnsTotal.
    /// Header cells carry a Coord of their element as user data, data cells their ValueItem.
    /// </summary>
    [ToolboxItem(false)]
    public class OlapTableControl : C1FlexGrid, IOlapTableControl, IOlapControlBase
    {
        private IAnalysis activeAnalysis;
        private IOlapStructure structure;
        private OlapTable table;
        private IOlapControl viewer;
        private IPopUp popMenu;
        private CommandCollection commands;
        private bool blocked;
        private bool isInitializing;
        private bool planning;
        private IPID identification = new PID();
        private string description = string.Empty;

        private int rowsDataFirst;
        private int rowsExtra;
        private int columnsExtra;
        private int columnsFixed;
        private int columnsFirstFixed;
        private FormattedValuesCollection formattedValues = new FormattedValuesCollection();
        private MiniChartEngine miniGraph;
        private ITransformation transformation;

        public OlapTableControl()
        {
            Rows.Count = 0;
            Cols.Count = 0;
            Rows.Fixed = 0;
            Cols.Fixed = 0;
            AllowMerging = AllowMergingEnum.FixedOnly;
            SelectionMode = SelectionModeEnum.Default;
            BackColor = Color.White;
            PopMenu = new OlapPopUpMenu();
            CreateStyles();
            MouseUp += OlapTableControl_MouseUp;
        }

        #region Events

        public event SelectedAnalysisChanged OnSelectedAnalysisChanged;
        public event ActiveAnalysisChanged OnActiveAnalysisChanged;
        public event ActiveAnalysisPropertyChanged OnActiveAnalysisPropertyChanged;
        public event ExecutionRequestedDelegate OnExecutionRequested;

        #endregion

        #region Analysis

        /// <summary>
        /// The report shown. Setting it fills the table from the report's result and follows the
        /// report's changes (a new result, another display mode or table style).
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IAnalysis ActiveAnalysis
        {
            get { return activeAnalysis; }
            set
            {
                if (activeAnalysis != null)
                    activeAnalysis.PropertyChanged -= activeAnalysis_PropertyChanged;
                activeAnalysis = value;
                if (activeAnalysis != null)
                    activeAnalysis.PropertyChanged += activeAnalysis_PropertyChanged;
                LoadAnalysis();
                if (OnActiveAnalysisChanged != null)
                    OnActiveAnalysisChanged(this, activeAnalysis);
            }
        }

        /// <summary>
        /// A table shows one report, so the selected analysis is the active one.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IAnalysis SelectedAnalysis
        {
            get { return activeAnalysis; }
            set
            {
                if (value != activeAnalysis)
                    ActiveAnalysis = value;
                if (OnSelectedAnalysisChanged != null)
                    OnSelectedAnalysisChanged(this, activeAnalysis);
            }
        }

        private void activeAnalysis_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (IsDisposed)
                return;
            if (InvokeRequired)
            {
                if (IsHandleCreated)
                    BeginInvoke(new Action<object, PropertyChangedEventArgs>(activeAnalysis_PropertyChanged), sender, e);
                return;
            }
            IAnalysis analysis = sender as IAnalysis;
            if (analysis == null || analysis.IsInitializing)
                return;
            switch (e.PropertyName)
            {
                case "DataSource":
                case "EndInit":
                case "ResultDisplayMode":
                case "TableSettings":
                    LoadAnalysis();
                    break;
            }
            if (OnActiveAnalysisPropertyChanged != null)
                OnActiveAnalysisPropertyChanged(analysis, e.PropertyName);
        }

        /// <summary>
        /// The viewer that holds the table.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IOlapControl Viewer
        {
            get { return viewer; }
            set { viewer = value; }
        }

        /// <summary>
        /// The structure of the shown result: its measures in table order, where they lie, which
        /// grid rows and columns hold each of them, and the cube.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IOlapStructure Structure
        {
            get { return structure; }
            set { structure = value; }
        }

        #endregion

        #region Layout counters

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int RowsFixed
        {
            get { return Rows.Fixed; }
        }

        /// <summary>
        /// Header columns; the tree column a subtotal inserts counts among them.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ColumnsFixed
        {
            get { return columnsFixed; }
            set
            {
                columnsFixed = value;
                Cols.Fixed = value;
            }
        }

        /// <summary>
        /// Columns put before the row headers (the subtotal tree).
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ColumnsFirstFixed
        {
            get { return columnsFirstFixed; }
            set { columnsFirstFixed = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int RowsDataFirst
        {
            get { return rowsDataFirst; }
            set { rowsDataFirst = value; }
        }

        [Browsable(false)]
        public int RowsDataLast
        {
            get { return Rows.Count - rowsExtra; }
        }

        [Browsable(false)]
        public int RowsDataCount
        {
            get { return RowsDataLast - RowsDataFirst; }
        }

        [Browsable(false)]
        public int ColumnsDataFirst
        {
            get { return columnsFixed; }
        }

        [Browsable(false)]
        public int ColumnsDataLast
        {
            get { return Cols.Count - columnsExtra; }
        }

        [Browsable(false)]
        public int ColumnsDataCount
        {
            get { return ColumnsDataLast - ColumnsDataFirst; }
        }

        [Browsable(false)]
        public int RowsTotal
        {
            get { return Rows.Count; }
        }

        [Browsable(false)]
        public int ColumnsTotal
        {
            get { return Cols.Count; }
        }

        /// <summary>
        /// Rows after the data area (totals, ranks...). Setting it gives the table that many
        /// empty rows after the data.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int RowsExtra
        {
            get { return rowsExtra; }
            set
            {
                int dataLast = RowsDataLast;
                Rows.Count = dataLast;
                rowsExtra = Math.Max(0, value);
                Rows.Count = dataLast + rowsExtra;
            }
        }

        /// <summary>
        /// Columns after the data area. Setting it gives the table that many empty columns after
        /// the data.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ColumnsExtra
        {
            get { return columnsExtra; }
            set
            {
                int dataLast = ColumnsDataLast;
                Cols.Count = dataLast;
                columnsExtra = Math.Max(0, value);
                Cols.Count = dataLast + columnsExtra;
                for (int c = dataLast; c < Cols.Count; c++)
                    Cols[c].Name = "Extra_" + (c - dataLast);
            }
        }

        #endregion

        #region Cells

        /// <summary>
        /// Colours and formats the server sent with the values of the data cells, by grid cell.
        /// </summary>
        internal FormattedValuesCollection FormattedValues
        {
            get { return formattedValues; }
        }

        /// <summary>
        /// The mini charts drawn into the cells, when the report has any.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MiniChartEngine MiniGraph
        {
            get { return miniGraph; }
            set { miniGraph = value; }
        }

        /// <summary>
        /// The element of a header cell; for a data cell its measure, holding the cell's value.
        /// </summary>
        public Coord GetCoord(int row, int col)
        {
            Coord c = GetUserData(row, col) as Coord;
            if (c != null)
                return c;
            return new Coord(row, col, CoordType.Measure, CoordSurface.Data, -1, null, null, null, 0, GetMeasureUniqueName(row, col), null, GetData(row, col));
        }

        /// <summary>
        /// Unique name of the measure of a data cell: the measure in the cell's column headers,
        /// else in its row headers, else the report's only measure.
        /// </summary>
        public string GetMeasureUniqueName(int row, int col)
        {
            if (structure == null || structure.MeasureMap == null)
                return null;
            string colName = col >= 0 && col < Cols.Count ? Cols[col].Name : null;
            foreach (KeyValuePair<string, MeasureMapRecord> m in structure.MeasureMap)
            {
                List<string> names;
                if (m.Value.TryGetValue(row, out names) && names.Contains(colName))
                    return m.Key;
            }
            foreach (KeyValuePair<string, MeasureMapRecord> m in structure.MeasureMap)
                if (m.Value.ContainsKey(row))
                    return m.Key;
            if (structure.Measures != null && structure.Measures.Count > 0)
                return structure.Measures[0].UniqueName;
            return null;
        }

        /// <summary>
        /// The measure of a data cell (see GetMeasureUniqueName).
        /// </summary>
        public Measure GetMeasure(int row, int col)
        {
            string name = GetMeasureUniqueName(row, col);
            if (name == null || !structure.Measures.ContainsKey(name))
                return new Measure();
            return structure.Measures[name];
        }

        /// <summary>
        /// The number of a cell, or null when it holds none. A cell still showing its value (also
        /// as formatted text) gives that value.
        /// </summary>
        public decimal? GetDecimalValue(int row, int col)
        {
            object data = GetData(row, col);
            if (data == null || data is DBNull)
                return null;
            string text = data as string;
            if (text != null)
            {
                ValueItem vi = GetUserData(row, col) as ValueItem;
                if (vi != null && vi.Value != null && vi.Value.IsNumeric && text == CellText(vi))
                    return vi.Value.DecimalValue;
                decimal d;
                if (decimal.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out d))
                    return d;
                return null;
            }
            if (data is ValueItem)
            {
                OlapValue v = ((ValueItem)data).Value;
                return v != null && v.IsNumeric ? (decimal?)v.DecimalValue : null;
            }
            if (data is OlapValue)
            {
                OlapValue v = (OlapValue)data;
                return v.IsNumeric ? (decimal?)v.DecimalValue : null;
            }
            if (data is IConvertible && OlapValue.IsTypeNumeric(data.GetType()))
                return Convert.ToDecimal(data, CultureInfo.InvariantCulture);
            return null;
        }

        /// <summary>
        /// How the values are shown, after the report's setting "table.values.format" (client,
        /// client_short, client_short_decimal or server). Client formatting keeps the format of
        /// every cell when the server sent formats for the cells.
        /// </summary>
        public ValueFormatingEnum CalculatedValueFormating()
        {
            string format = null;
            ISettingsProvider sp = activeAnalysis as ISettingsProvider;
            if (sp != null && sp.Settings != null)
                format = sp.Settings.GetValue<string>("table.values.format");
            switch (format)
            {
                case "server":
                    return ValueFormatingEnum.Server;
                case "client_short":
                    return ValueFormatingEnum.ClientShort;
                case "client_short_decimal":
                    return ValueFormatingEnum.ClientShortWithDecimals;
                default:
                    return formattedValues.HasFormatString ? ValueFormatingEnum.ClientFormatAtCellLevel : ValueFormatingEnum.Client;
            }
        }

        /// <summary>
        /// The value a data cell shows: the server's text in server formatting, the value in its
        /// own format at cell level, else the number (formatted by its column or row).
        /// </summary>
        private object CellValue(ValueItem vi, ValueFormatingEnum formating)
        {
            if (vi == null || vi.Value == null || vi.Value.ObjectValue == null)
                return null;
            OlapValue v = vi.Value;
            switch (formating)
            {
                case ValueFormatingEnum.Server:
                    return CellText(vi);
                case ValueFormatingEnum.ClientFormatAtCellLevel:
                    if (!v.IsNumeric || string.IsNullOrEmpty(vi.CellPropertyFormatString))
                        return v.IsNumeric ? v.ObjectValue : CellText(vi);
                    return CellText(vi);
                default:
                    return v.IsNumeric ? v.ObjectValue : CellText(vi);
            }
        }

        /// <summary>
        /// The text of a value: the server's formatted value, else the value in the cell's format.
        /// </summary>
        private static string CellText(ValueItem vi)
        {
            OlapValue v = vi.Value;
            if (!string.IsNullOrEmpty(v.FormattedValue))
                return v.FormattedValue;
            IFormattable f = v.ObjectValue as IFormattable;
            string format = vi.CellPropertyFormatString;
            if (f != null && !string.IsNullOrEmpty(format))
            {
                try
                {
                    return f.ToString(format, CultureInfo.CurrentCulture);
                }
                catch (FormatException)
                {
                }
            }
            return Convert.ToString(v.ObjectValue, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Writes the values of the result into the data area again (undoing what a
        /// transformation wrote there), empties the extra rows and columns and gives the cells
        /// the data style.
        /// </summary>
        public void ShowValues()
        {
            if (table == null)
                return;
            bool redraw = Redraw;
            Redraw = false;
            ValueFormatingEnum formating = CalculatedValueFormating();
            formattedValues = new FormattedValuesCollection();
            int tableRow = table.HeaderRowCount;
            for (int r = RowsDataFirst; r < RowsDataLast; r++)
            {
                if (Rows[r].IsNode)
                    continue;
                for (int c = ColumnsDataFirst; c < ColumnsDataLast; c++)
                {
                    int tableCol = table.Columns.IndexOf(Cols[c].Name);
                    ValueItem vi = tableCol < 0 || tableRow >= table.Rows.Count ? null : table[tableRow, tableCol] as ValueItem;
                    SetUserData(r, c, vi);
                    SetData(r, c, CellValue(vi, formating));
                    SetCellStyle(r, c, (CellStyle)null);
                    RecordFormattedValue(r, c, vi);
                }
                tableRow++;
            }
            formattedValues.HasValue = formattedValues.Count > 0;
            for (int r = RowsDataLast; r < RowsTotal; r++)
                for (int c = 0; c < ColumnsTotal; c++)
                    ClearCell(r, c);
            for (int r = 0; r < RowsDataLast; r++)
                for (int c = ColumnsDataLast; c < ColumnsTotal; c++)
                    ClearCell(r, c);
            Redraw = redraw;
        }

        private void ClearCell(int r, int c)
        {
            SetData(r, c, null);
            SetUserData(r, c, null);
            SetCellStyle(r, c, (CellStyle)null);
        }

        private void RecordFormattedValue(int r, int c, ValueItem vi)
        {
            if (vi == null || vi.Value == null)
                return;
            bool hasFormat = !string.IsNullOrEmpty(vi.CellPropertyFormatString);
            if (vi.BackColor == null && vi.ForeColor == null && !hasFormat)
                return;
            FormattedValue fv = new FormattedValue(vi.Value.ObjectValue, vi.Value.FormattedValue, vi.CellPropertyFormatString);
            fv.BackColor = vi.BackColor;
            fv.ForeColor = vi.ForeColor;
            formattedValues.Add(r, c, fv);
            formattedValues.HasFormattedValue |= !string.IsNullOrEmpty(vi.Value.FormattedValue);
            formattedValues.HasFormatString |= hasFormat;
            formattedValues.HasBackColor |= vi.BackColor != null;
            formattedValues.HasForeColor |= vi.ForeColor != null;
        }

        /// <summary>
        /// Fits the columns to their contents; a column is at most 300 pixels wide.
        /// </summary>
        public void AutoSizeColumns()
        {
            AutoSizeCols();
            foreach (Column c in Cols)
                if (c.Width > 300)
                    c.Width = 300;
        }

        #endregion

        #region Filling

        /// <summary>
        /// Lays the report's result out in the table and applies its transformations.
        /// </summary>
        private void LoadAnalysis()
        {
            PlayerReport report = activeAnalysis as PlayerReport;
            OlapTable t = report == null ? null : report.data;
            if (transformation != null)
                transformation.Reset();
            transformation = null;
            if (miniGraph != null)
                miniGraph.Detach();
            miniGraph = null;
            table = t;
            if (t == null)
            {
                Redraw = false;
                MergedRanges.Clear();
                Rows.Count = 0;
                Cols.Count = 0;
                Rows.Fixed = 0;
                Cols.Fixed = 0;
                columnsFixed = rowsDataFirst = rowsExtra = columnsExtra = columnsFirstFixed = 0;
                structure = null;
                Redraw = true;
                return;
            }
            Redraw = false;
            try
            {
                structure = CreateStructure(report, t);
                LayOut(t);
                ShowValues();
                Report r = report as Report;
                if (r != null)
                    ApplyStyles(r.TableSettings);
                ApplyTransformations(report, r);
                AutoSizeColumns();
            }
            finally
            {
                Redraw = true;
            }
        }

        /// <summary>
        /// The structure of the result: the report's cube and axes, the measures met in the table
        /// (in table order, with the cube's formats and types) and where each one lies, and the
        /// statistics, which the report's structure shares.
        /// </summary>
        private IOlapStructure CreateStructure(PlayerReport report, OlapTable t)
        {
            IOlapStructure source = null;
            try
            {
                source = report.DataStructure as IOlapStructure;
            }
            catch (Exception ex)
            {
                Utility.E(ex, false);
            }
            QueryStructure qs = new QueryStructure { Statistics = new Olap.ResultStatistics() };
            if (source != null)
            {
                qs.Cube = source.Cube;
                qs.Axis0Hierarchies = source.Axis0Hierarchies;
                qs.Axis1Hierarchies = source.Axis1Hierarchies;
                qs.FilterElements = source.FilterElements;
                qs.KeyPerformanceIndicators = source.KeyPerformanceIndicators;
                source.Statistics = qs.Statistics;
            }
            switch (t.MeasureLocation)
            {
                case MeasureLocation.Rows:
                    qs.MeasuresLocation = MeasureLocationEnum.Rows;
                    break;
                case MeasureLocation.Filter:
                    qs.MeasuresLocation = MeasureLocationEnum.Slicer;
                    break;
                default:
                    qs.MeasuresLocation = MeasureLocationEnum.Columns;
                    break;
            }
            foreach (MeasureItem mi in t.AllMeasures)
            {
                if (qs.Measures.ContainsKey(mi.UniqueName))
                    continue;
                Measure known = FindMeasure(source, mi.UniqueName);
                Measure m = new Measure(mi.UniqueName, mi.Caption, mi.Caption);
                if (known != null)
                {
                    m.OlapDataType = known.OlapDataType;
                    m.DefaultFormat = known.DefaultFormat;
                    if (!string.IsNullOrEmpty(known.CurrentFormat))
                        m.CurrentFormat = known.CurrentFormat;
                }
                string format;
                if (t.MeasureFormats != null && t.MeasureFormats.TryGetValue(mi.UniqueName, out format) && !string.IsNullOrEmpty(format))
                    m.CurrentFormat = format;
                else if (string.IsNullOrEmpty(m.DefaultFormat) && !string.IsNullOrEmpty(mi.FormatString))
                    m.DefaultFormat = mi.FormatString;
                if (known == null || known.DataType == typeof(object))
                    m.IsNumeric = mi.IsNumeric || HasNumbers(t, mi.UniqueName);
                qs.Measures.Add(m.UniqueName, m);
            }
            return qs;
        }

        private static Measure FindMeasure(IOlapStructure source, string uniqueName)
        {
            if (source == null)
                return null;
            if (source.Measures != null && source.Measures.ContainsKey(uniqueName))
                return source.Measures[uniqueName];
            if (source.Cube != null && source.Cube.Measures != null && source.Cube.Measures.ContainsKey(uniqueName))
                return source.Cube.Measures[uniqueName];
            return null;
        }

        private static bool HasNumbers(OlapTable t, string measure)
        {
            foreach (int r in t.DataRows)
                foreach (int c in t.DataColumns)
                {
                    MeasureItem mi = t.GetCellMeasure(r, c);
                    ValueItem vi = t[r, c] as ValueItem;
                    if (mi != null && mi.UniqueName == measure && vi != null && vi.Value != null
                        && vi.Value.ObjectValue != null && vi.Value.IsNumeric)
                        return true;
                }
            return false;
        }

        /// <summary>
        /// Builds the grid from the table: one grid cell per table cell, the headers fixed and
        /// merged where equal, each column named after its table column, and the measure map.
        /// </summary>
        private void LayOut(OlapTable t)
        {
            int hr = t.HeaderRowCount;
            int hc = t.HeaderColumnCount;
            MergedRanges.Clear();
            Rows.Count = 0;
            Cols.Count = 0;
            Rows.Fixed = 0;
            Cols.Fixed = 0;
            rowsExtra = columnsExtra = columnsFirstFixed = 0;
            Rows.Count = t.Rows.Count;
            Cols.Count = t.Columns.Count;
            Rows.Fixed = hr;
            ColumnsFixed = hc;
            rowsDataFirst = hr;
            for (int c = 0; c < t.Columns.Count; c++)
            {
                Cols[c].Name = t.Columns[c].ColumnName;
                Cols[c].AllowMerging = c < hc;
                Cols[c].Format = null;
            }
            for (int r = 0; r < t.Rows.Count; r++)
            {
                Rows[r].AllowMerging = r < hr;
                Rows[r].Format = null;
                Rows[r].UserData = null;
            }
            for (int r = 0; r < t.Rows.Count; r++)
                for (int c = 0; c < t.Columns.Count; c++)
                {
                    if (r >= hr && c >= hc)
                        continue;
                    DataItem item = t[r, c];
                    SetData(r, c, HeaderCaption(item));
                    SetUserData(r, c, HeaderCoord(item, r, c, r < hr));
                }
            CreateMeasureMap(t);
        }

        private static string HeaderCaption(DataItem item)
        {
            if (item == null || item is EmptyHeaderItem)
                return null;
            OlapDataItem o = item as OlapDataItem;
            if (o != null)
                return o.Caption;
            return item.ToString();
        }

        /// <summary>
        /// The coordinate of a header element: a measure, a member (with its hierarchy and
        /// level) or a hierarchy caption.
        /// </summary>
        private static Coord HeaderCoord(DataItem item, int row, int col, bool columnHeader)
        {
            CoordSurface surface = columnHeader ? CoordSurface.Columns : CoordSurface.Rows;
            int axis = columnHeader ? 0 : 1;
            MemberItem mi = item as MemberItem;
            if (mi != null)
            {
                CoordType type = mi.IsMeasure ? CoordType.Measure : CoordType.Member;
                string hierarchy = mi.IsMeasure ? "[Measures]" : mi.HierarchyUniqueName;
                string level = mi.IsMeasure ? "[Measures]" : mi.LevelUniqueName;
                return new Coord(row, col, type, surface, axis, DimensionOf(hierarchy), hierarchy, level, mi.LevelDepth, mi.UniqueName, mi.Caption, mi);
            }
            HierarchyItem hi = item as HierarchyItem;
            if (hi != null)
                return new Coord(row, col, CoordType.Hierarchy, surface, axis, DimensionOf(hi.UniqueName), hi.UniqueName, null, 0, hi.UniqueName, hi.Caption, hi);
            return new Coord(row, col, CoordType.Unknown, surface, axis, null, null, null, 0, null, HeaderCaption(item), item);
        }

        /// <summary>
        /// "[Date].[Calendar]" gives "[Date]".
        /// </summary>
        private static string DimensionOf(string hierarchy)
        {
            if (string.IsNullOrEmpty(hierarchy))
                return hierarchy;
            int i = hierarchy.IndexOf("].[", StringComparison.Ordinal);
            return i < 0 ? hierarchy : hierarchy.Substring(0, i + 1);
        }

        /// <summary>
        /// For each measure: the grid rows that hold it and, per row, the names of the columns
        /// where it stands. With measures on rows a measure's rows list every data column. Each
        /// measure's smallest and largest value and sum go to the statistics.
        /// </summary>
        private void CreateMeasureMap(OlapTable t)
        {
            MeasureMap map = structure.MeasureMap;
            map.Clear();
            foreach (Measure m in structure.Measures.Values)
                map.Add(m.UniqueName, new MeasureMapRecord());
            List<int> columns = t.DataColumns;
            foreach (int r in t.DataRows)
                foreach (int c in columns)
                {
                    MeasureItem mi = t.GetCellMeasure(r, c);
                    if (mi == null || !map.ContainsKey(mi.UniqueName))
                        continue;
                    MeasureMapRecord record = map[mi.UniqueName];
                    List<string> names;
                    if (!record.TryGetValue(r, out names))
                    {
                        names = new List<string>();
                        record.Add(r, names);
                    }
                    names.Add(t.Columns[c].ColumnName);
                    decimal? d = GetDecimal(t[r, c] as ValueItem);
                    if (d != null)
                    {
                        if (d.Value > record.MaxValue) record.MaxValue = d.Value;
                        if (d.Value < record.MinValue) record.MinValue = d.Value;
                        Olap.ResultStatistics s = structure.Statistics;
                        bool first = !s.MeasureSum.ContainsKey(mi.UniqueName);
                        s.MeasureMin[mi.UniqueName] = first ? d.Value : Math.Min(s.MeasureMin[mi.UniqueName], d.Value);
                        s.MeasureMax[mi.UniqueName] = first ? d.Value : Math.Max(s.MeasureMax[mi.UniqueName], d.Value);
                        s.MeasureSum[mi.UniqueName] = (first ? 0 : s.MeasureSum[mi.UniqueName]) + d.Value;
                    }
                }
            foreach (string key in map.Keys.ToList())
                if (map[key].Count == 0)
                    map.Remove(key);
        }

        private static decimal? GetDecimal(ValueItem vi)
        {
            if (vi == null || vi.Value == null || vi.Value.ObjectValue == null || !vi.Value.IsNumeric)
                return null;
            return vi.Value.DecimalValue;
        }

        #endregion

        #region Styles

        /// <summary>
        /// The named styles the table and its transformations use.
        /// </summary>
        private static readonly string[] StyleNames =
        {
            "RowHeader", "ColumnHeader", "ExtraRowHeader", "ExtraColumnHeader", "Data", "EmptyArea",
            "SumsRight", "SumsBottom", "SumsRightBottom", "PercentInSetRight", "PercentInSetBottom",
            "PercentInSetRightBottom", "PercentInSeriesRight", "PercentInSeriesBottom", "PercentInSeriesRightBottom",
            "Max", "Min", "AverageRight", "AverageBottom", "AverageRightBottom", "RankRight", "RankBottom",
            "RankRightBottom", "DifferenceRight", "DifferenceBottom", "DifferenceRightBottom", "SubtotalDataArea"
        };

        private void CreateStyles()
        {
            foreach (string name in StyleNames)
                if (!Styles.Contains(name))
                    Styles.Add(name);
            ApplyStyles(new TableSettings());
        }

        /// <summary>
        /// Gives the named styles the looks of the report's table settings: headers to the fixed
        /// cells, the data style to the data area.
        /// </summary>
        private void ApplyStyles(TableSettings ts)
        {
            if (ts == null)
                return;
            SetStyle("RowHeader", ts.RowHeaderStyle);
            SetStyle("ColumnHeader", ts.ColumnHeaderStyle);
            SetStyle("ExtraRowHeader", ts.ExtraRowHeaderStyle);
            SetStyle("ExtraColumnHeader", ts.ExtraColumnHeaderStyle);
            SetStyle("Data", ts.DataStyle);
            SetStyle("EmptyArea", ts.EmptyAreaStyle);
            SetStyle("SumsRight", ts.SumsRightStyle);
            SetStyle("SumsBottom", ts.SumsBottomStyle);
            SetStyle("SumsRightBottom", ts.SumsRightBottomStyle);
            SetStyle("PercentInSetRight", ts.PercentInSetRightStyle);
            SetStyle("PercentInSetBottom", ts.PercentInSetBottomStyle);
            SetStyle("PercentInSetRightBottom", ts.PercentInSetRightBottomStyle);
            SetStyle("PercentInSeriesRight", ts.PercentInSeriesRightStyle);
            SetStyle("PercentInSeriesBottom", ts.PercentInSeriesBottomStyle);
            SetStyle("PercentInSeriesRightBottom", ts.PercentInSeriesRightBottomStyle);
            SetStyle("Max", ts.MaxStyle);
            SetStyle("Min", ts.MinStyle);
            SetStyle("AverageRight", ts.AverageRightStyle);
            SetStyle("AverageBottom", ts.AverageBottomStyle);
            SetStyle("AverageRightBottom", ts.AverageRightBottomStyle);
            SetStyle("RankRight", ts.RankRightStyle);
            SetStyle("RankBottom", ts.RankBottomStyle);
            SetStyle("RankRightBottom", ts.RankRightBottomStyle);
            SetStyle("DifferenceRight", ts.DifferenceRightStyle);
            SetStyle("DifferenceBottom", ts.DifferenceBottomStyle);
            SetStyle("DifferenceRightBottom", ts.DifferenceRightBottomStyle);
            SetStyle("SubtotalDataArea", ts.SubtotalStyle);
            CopyStyle(Styles["Data"], Styles.Normal);
            CopyStyle(Styles["ColumnHeader"], Styles.Fixed);
            if (table == null)
                return;
            for (int r = 0; r < Rows.Count; r++)
                for (int c = 0; c < Cols.Count; c++)
                {
                    if (r < Rows.Fixed && c >= ColumnsFixed)
                        SetCellStyle(r, c, Styles["ColumnHeader"]);
                    else if (c < ColumnsFixed && r >= Rows.Fixed)
                        SetCellStyle(r, c, Styles["RowHeader"]);
                    else if (r < Rows.Fixed && c < ColumnsFixed)
                        SetCellStyle(r, c, Styles["EmptyArea"]);
                }
        }

        private void SetStyle(string name, CP3TableStyle ts)
        {
            if (ts == null)
                return;
            CellStyle s = Styles[name] ?? Styles.Add(name);
            if (ts.Font != null) s.Font = ts.Font;
            s.BackColor = ts.BackColor;
            s.ForeColor = ts.ForeColor;
            s.TextAlign = ToTextAlign(ts.TextAlign);
            s.WordWrap = ts.WordWrap;
            s.Trimming = ts.Trimming;
            s.Border.Width = ts.BorderWidth;
            s.Border.Color = ts.BorderColor;
            s.Border.Style = ts.BorderStyle == CP3.BorderStyle.None || ts.BorderStyle == CP3.BorderStyle.NotSet
                ? CellBorderStyleEnum.Flat
                : ts.BorderStyle == CP3.BorderStyle.Double ? CellBorderStyleEnum.Double
                : ts.BorderStyle == CP3.BorderStyle.Dotted || ts.BorderStyle == CP3.BorderStyle.Dashed ? CellBorderStyleEnum.Dotted
                : ts.BorderStyle == CP3.BorderStyle.Groove ? CellBorderStyleEnum.Groove
                : ts.BorderStyle == CP3.BorderStyle.Inset ? CellBorderStyleEnum.Inset
                : CellBorderStyleEnum.Flat;
            s.Border.Direction = ts.BorderDirection == BorderDirection.Horizontal ? BorderDirEnum.Horizontal
                : ts.BorderDirection == BorderDirection.Vertical ? BorderDirEnum.Vertical : BorderDirEnum.Both;
        }

        private static void CopyStyle(CellStyle from, CellStyle to)
        {
            to.Font = from.Font;
            to.BackColor = from.BackColor;
            to.ForeColor = from.ForeColor;
            to.TextAlign = from.TextAlign;
        }

        private static TextAlignEnum ToTextAlign(ContentAlignment a)
        {
            switch (a)
            {
                case ContentAlignment.TopLeft: return TextAlignEnum.LeftTop;
                case ContentAlignment.MiddleLeft: return TextAlignEnum.LeftCenter;
                case ContentAlignment.BottomLeft: return TextAlignEnum.LeftBottom;
                case ContentAlignment.TopCenter: return TextAlignEnum.CenterTop;
                case ContentAlignment.MiddleCenter: return TextAlignEnum.CenterCenter;
                case ContentAlignment.BottomCenter: return TextAlignEnum.CenterBottom;
                case ContentAlignment.TopRight: return TextAlignEnum.RightTop;
                case ContentAlignment.BottomRight: return TextAlignEnum.RightBottom;
                default: return TextAlignEnum.RightCenter;
            }
        }

        #endregion

        #region Transformations

        /// <summary>
        /// The transformation the report's result display mode names.
        /// </summary>
        private static ITransformation CreateTransformation(ResultDisplayModeEnum mode)
        {
            switch (mode)
            {
                case ResultDisplayModeEnum.Average: return new TransformationAverage();
                case ResultDisplayModeEnum.Difference: return new TransformationDifference();
                case ResultDisplayModeEnum.DissipationInSet: return new TransformationDissipation();
                case ResultDisplayModeEnum.MaxMin: return new TransformationShowMaxMin(true, true);
                case ResultDisplayModeEnum.PercentInSeries: return new TransformationPercentInSeries();
                case ResultDisplayModeEnum.PercentInSet: return new TransformationPercentInSet();
                case ResultDisplayModeEnum.Rank: return new TransformationRank();
                case ResultDisplayModeEnum.NormalSubTotal: return new TransformationSubTotal();
                case ResultDisplayModeEnum.SumsBoth: return new TransformationSumBoth();
                case ResultDisplayModeEnum.SumsBottom: return new TransformationSumBottom();
                case ResultDisplayModeEnum.SumsRight: return new TransformationSumRight();
                default: return new TransformationNone();
            }
        }

        /// <summary>
        /// Runs the report's transformation, then the highlight of the smallest and largest values
        /// ("table.values.show_min", "table.values.show_max"), the hot spots ("Exception"), the merging of
        /// equal cells ("table.merge"), the server's cell colours and the mini charts
        /// ("MiniChart").
        /// </summary>
        private void ApplyTransformations(PlayerReport report, Report r)
        {
            transformation = CreateTransformation(r != null ? r.ResultDisplayMode : ResultDisplayModeEnum.Normal);
            transformation.Apply(this);
            // The values get the formats of "table.values.format", unless the transformation set
            // its own (percent, rank...).
            if (!(transformation is TransformationNone) && ((TransformationBase)transformation).formater.MeasureFormats == null)
                new TransformationFormat().Apply(this);
            IGenericConfiguration settings = report.Settings;
            if (settings == null)
                return;
            bool showMin = settings.GetValue<bool>("table.values.show_min"), showMax = settings.GetValue<bool>("table.values.show_max");
            if (showMin || showMax)
                new TransformationShowMaxMin(showMin, showMax).Apply(this);
            IGenericConfiguration exceptions = settings.GetValue<IGenericConfiguration>("Exception");
            if (exceptions != null && exceptions.Values != null)
                foreach (object o in exceptions.Values.Values)
                {
                    IGenericConfiguration e = o as IGenericConfiguration;
                    if (e != null && !string.IsNullOrEmpty(e.GetValue<string>("MeasureName")))
                        new TransformationException(this, e).Apply(this);
                }
            new TransformationMerge().Apply(this);
            new TransformationCellProperties().Apply(this);
            List<C1ChartConfiguration> miniCharts = settings.GetValue<List<C1ChartConfiguration>>("MiniChart");
            if (miniCharts != null && miniCharts.Count > 0)
                new TransformationMiniGraph(miniCharts).Apply(this);
        }

        #endregion

        #region Result

        /// <summary>
        /// A table of what the grid shows: every cell's value (the number, or the shown text) as
        /// a ValueItem in the data area, the header elements in the fixed cells.
        /// </summary>
        public OlapTable ToOlapTable()
        {
            OlapTable t = new OlapTable();
            for (int c = 0; c < Cols.Count; c++)
                t.Columns.Add("Column_" + c, typeof(DataItem));
            for (int r = 0; r < Rows.Count; r++)
            {
                object[] row = new object[Cols.Count];
                for (int c = 0; c < Cols.Count; c++)
                {
                    if (r < Rows.Fixed || c < ColumnsFixed)
                    {
                        Coord coord = GetUserData(r, c) as Coord;
                        DataItem item = coord != null ? coord.Value as DataItem : null;
                        if (item == null)
                        {
                            string caption = GetDataDisplay(r, c);
                            item = string.IsNullOrEmpty(caption)
                                ? (DataItem)new EmptyHeaderItem()
                                : new MemberItem(caption, caption, r < Rows.Fixed ? 0 : 1);
                        }
                        row[c] = item;
                    }
                    else
                    {
                        decimal? d = GetDecimalValue(r, c);
                        object data = GetData(r, c);
                        ValueItem vi = d != null ? new ValueItem(d.Value, GetDataDisplay(r, c)) : new ValueItem(data, GetDataDisplay(r, c));
                        row[c] = vi;
                    }
                }
                t.Rows.Add(row);
            }
            t.HeaderRowCount = Rows.Fixed;
            t.HeaderColumnCount = ColumnsFixed;
            if (table != null)
            {
                t.RowHierarchies = new List<HierarchyItem>(table.RowHierarchies);
                t.ColumnHierarchies = new List<HierarchyItem>(table.ColumnHierarchies);
                t.MeasureLocation = table.MeasureLocation;
                t.MeasureFormats = new Dictionary<string, string>(table.MeasureFormats);
                t.FilterItems = new List<OlapDataItem>(table.FilterItems);
            }
            return t;
        }

        /// <summary>
        /// Shows the selected data cells as the report's chart: the measures of the selection
        /// become the report's chart measures and the report is shown with its chart.
        /// </summary>
        public void ShowGraphOfSelected()
        {
            Report r = activeAnalysis as Report;
            if (r == null)
                return;
            CellRange sel = Selection;
            List<string> measures = new List<string>();
            for (int row = Math.Max(sel.TopRow, RowsDataFirst); row <= sel.BottomRow && row < RowsDataLast; row++)
                for (int col = Math.Max(sel.LeftCol, ColumnsDataFirst); col <= sel.RightCol && col < ColumnsDataLast; col++)
                {
                    string m = GetMeasureUniqueName(row, col);
                    if (m != null && !measures.Contains(m))
                        measures.Add(m);
                }
            if (measures.Count == 0)
                return;
            r.BeginInit();
            r.SetGraphMeasuresByUniqueName(measures.ToArray());
            if (r.Mode != VisualizationModeEnum.TableAndGraph && r.Mode != VisualizationModeEnum.Graph)
                r.Mode = VisualizationModeEnum.TableAndGraph;
            r.EndInit();
        }

        /// <summary>
        /// Switches planning on or off: while planning, the values are shown without the
        /// transformation, so they can be taken as the plan's starting figures.
        /// </summary>
        public void Plan()
        {
            planning = !planning;
            if (planning)
            {
                if (transformation != null)
                    transformation.Reset();
                RowsExtra = 0;
                ColumnsExtra = 0;
                ShowValues();
                new TransformationFormat().Apply(this);
            }
            else
                LoadAnalysis();
        }

        #endregion

        #region Pop-up menu and commands

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IPopUp PopMenu
        {
            get { return popMenu; }
            set { popMenu = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CommandCollection Commands
        {
            get { return commands; }
            set
            {
                commands = value;
                OlapPopUpMenu m = popMenu as OlapPopUpMenu;
                if (m != null)
                    m.Commands = value;
            }
        }

        /// <summary>
        /// While blocked (the report executing) the table shows no menu.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Blocked
        {
            get { return blocked; }
            set { blocked = value; }
        }

        private void OlapTableControl_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right || blocked || popMenu == null || !popMenu.Enabled)
                return;
            CellRange sel = Selection;
            popMenu.Show(this, sel.TopRow, sel.LeftCol, PointToScreen(e.Location));
        }

        #endregion

        #region Identity and execution

        public string Key
        {
            get { return identification.Key; }
            set { identification.Key = value; }
        }

        public string Caption
        {
            get { return activeAnalysis != null ? activeAnalysis.Caption : Text; }
            set
            {
                if (activeAnalysis != null)
                    activeAnalysis.Caption = value;
                Text = value;
            }
        }

        public string Description
        {
            get { return activeAnalysis != null ? activeAnalysis.Description : description; }
            set
            {
                if (activeAnalysis != null)
                    activeAnalysis.Description = value;
                description = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IPID Identification
        {
            get { return identification; }
            set { identification = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IExecutableObject Executable
        {
            get { return activeAnalysis; }
            set { SelectedAnalysis = (IAnalysis)value; }
        }

        /// <summary>
        /// The shown report when its key is the one asked for.
        /// </summary>
        public IExecutableObjectCollection Find(string key)
        {
            return ExecutableFinder.Find(activeAnalysis, key);
        }

        /// <summary>
        /// Queues the report's execution.
        /// </summary>
        public void Execute()
        {
            if (activeAnalysis != null)
                RENDARA.Enqueue(new ExecuteCommand(activeAnalysis));
        }

        [Browsable(false)]
        public bool IsInitializing
        {
            get { return isInitializing; }
        }

        public new void BeginInit()
        {
            isInitializing = true;
            base.BeginInit();
        }

        public new void EndInit()
        {
            isInitializing = false;
            base.EndInit();
        }

        protected override void Dispose(bool disposing)
        {
            if (activeAnalysis != null)
                activeAnalysis.PropertyChanged -= activeAnalysis_PropertyChanged;
            if (disposing && popMenu is IDisposable)
                ((IDisposable)popMenu).Dispose();
            base.Dispose(disposing);
        }

        #endregion
    }
}
