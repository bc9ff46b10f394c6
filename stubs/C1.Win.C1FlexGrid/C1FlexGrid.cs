// Stand-in for ComponentOne C1.Win.C1FlexGrid.C1FlexGrid: a grid control drawn by itself on a
// plain WinForms Control, with fixed and frozen rows and columns, cell data and user data,
// named styles, merged cells, subtotals with an outline tree, selection, sorting, resizing and
// owner drawing, as the Calrivex parts call them.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    /// <summary>Arguments of C1FlexGrid.OwnerDrawCell.</summary>
    public class OwnerDrawCellEventArgs : EventArgs
    {
        readonly C1FlexGrid grid;

        internal OwnerDrawCellEventArgs(C1FlexGrid grid, Graphics g, int row, int col, Rectangle bounds, CellStyle style, string text)
        {
            this.grid = grid;
            Graphics = g;
            Row = row;
            Col = col;
            Bounds = bounds;
            Style = style;
            Text = text;
        }

        public Graphics Graphics { get; private set; }
        public int Row { get; private set; }
        public int Col { get; private set; }
        public Rectangle Bounds { get; private set; }
        /// <summary>Style the cell is drawn with; a handler may replace it.</summary>
        public CellStyle Style { get; set; }
        /// <summary>Text the cell shows; a handler may replace it.</summary>
        public string Text { get; set; }
        public Image Image { get; set; }
        /// <summary>Set when the handler has drawn the whole cell.</summary>
        public bool Handled { get; set; }

        /// <summary>Paints the given parts of the cell the standard way.</summary>
        public void DrawCell(DrawCellFlags flags)
        {
            grid.PaintCell(Graphics, Bounds, Style, Text, Image, flags, Row, Col);
        }
    }

    public delegate void OwnerDrawCellEventHandler(object sender, OwnerDrawCellEventArgs e);

    /// <summary>The outline tree drawn for subtotal (node) rows: C1FlexGrid.Tree.</summary>
    public class GridTree
    {
        readonly C1FlexGrid grid;
        int column = -1;
        TreeStyleFlags style = TreeStyleFlags.Lines | TreeStyleFlags.Symbols;
        int indent = 12;

        internal GridTree(C1FlexGrid grid)
        {
            this.grid = grid;
        }

        /// <summary>Column that shows the outline; -1 for none.</summary>
        public int Column
        {
            get { return column; }
            set { column = value; grid.OnModelChanged(true); }
        }

        public TreeStyleFlags Style
        {
            get { return style; }
            set { style = value; grid.OnModelChanged(false); }
        }

        /// <summary>Indent in pixels per outline level.</summary>
        public int Indent
        {
            get { return indent; }
            set { indent = value; grid.OnModelChanged(false); }
        }

        /// <summary>Expands the nodes above <paramref name="level"/> and collapses the others.</summary>
        public void Show(int level)
        {
            foreach (Row r in grid.Rows)
                if (r.isNode)
                    r.collapsed = r.nodeLevel >= level;
            grid.OnModelChanged(true);
        }
    }

    /// <summary>The grid control.</summary>
    public class C1FlexGrid : Control, ISupportInitialize
    {
        readonly RowCollection rows;
        readonly ColumnCollection cols;
        readonly CellStyleCollection styles;
        readonly CellRangeCollection mergedRanges;
        readonly GridTree tree;
        readonly HScrollBar hScroll = new HScrollBar();
        readonly VScrollBar vScroll = new VScrollBar();
        AllowMergingEnum allowMerging = AllowMergingEnum.None;
        ScrollBars scrollBars = ScrollBars.Both;
        Util.BaseControls.BorderStyleEnum borderStyle = Util.BaseControls.BorderStyleEnum.FixedSingle;
        bool redraw = true;
        bool layoutDirty = true;
        int customStyles;
        int cursorRow = -1, cursorCol = -1, anchorRow = -1, anchorCol = -1;
        int sortCol = -1;
        bool sortAscending;
        int resizeCol = -1, resizeRow = -1, resizeStart, resizeOrigSize;
        bool selecting;
        int[] colX = new int[0], rowY = new int[0];

        public C1FlexGrid()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint
                | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            rows = new RowCollection(this);
            cols = new ColumnCollection(this);
            styles = new CellStyleCollection(this);
            mergedRanges = new CellRangeCollection(this);
            tree = new GridTree(this);
            rows.Count = 50;
            cols.Count = 10;
            hScroll.Visible = vScroll.Visible = false;
            hScroll.Scroll += delegate { Invalidate(); };
            vScroll.Scroll += delegate { Invalidate(); };
            Controls.Add(hScroll);
            Controls.Add(vScroll);
            BackColor = SystemColors.AppWorkspace;
            AllowResizing = AllowResizingEnum.Columns;
            AllowSorting = AllowSortingEnum.SingleColumn;
            SelectionMode = SelectionModeEnum.Default;
            FocusRect = FocusRectEnum.Light;
        }

        #region Collections and settings

        public RowCollection Rows
        {
            get { return rows; }
        }

        public ColumnCollection Cols
        {
            get { return cols; }
        }

        public CellStyleCollection Styles
        {
            get { return styles; }
        }

        /// <summary>Ranges merged explicitly (all merging modes but None use them).</summary>
        public CellRangeCollection MergedRanges
        {
            get { return mergedRanges; }
        }

        public GridTree Tree
        {
            get { return tree; }
        }

        public AllowMergingEnum AllowMerging
        {
            get { return allowMerging; }
            set { allowMerging = value; OnModelChanged(false); }
        }

        public AllowResizingEnum AllowResizing { get; set; }

        public AllowSortingEnum AllowSorting { get; set; }

        public AllowDraggingEnum AllowDragging { get; set; }

        public bool AllowFiltering { get; set; }

        public DropModeEnum DropMode { get; set; }

        public FocusRectEnum FocusRect { get; set; }

        public SelectionModeEnum SelectionMode { get; set; }

        public SubtotalPositionEnum SubtotalPosition { get; set; }

        public DrawModeEnum DrawMode { get; set; }

        /// <summary>Raised for every cell drawn while DrawMode is OwnerDraw.</summary>
        public event OwnerDrawCellEventHandler OwnerDrawCell;

        /// <summary>When set, the last column widens to fill the control.</summary>
        public bool ExtendLastCol
        {
            get { return extendLastCol; }
            set { extendLastCol = value; OnModelChanged(true); }
        }
        bool extendLastCol;

        public ScrollBars ScrollBars
        {
            get { return scrollBars; }
            set { scrollBars = value; OnModelChanged(true); }
        }

        public Util.BaseControls.BorderStyleEnum BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; OnModelChanged(true); }
        }

        /// <summary>While false the grid does not repaint; setting it back to true repaints once.</summary>
        public bool Redraw
        {
            get { return redraw; }
            set
            {
                redraw = value;
                if (value)
                    OnModelChanged(true);
            }
        }

        /// <summary>All styles as text, "Name{Key:value;...}" one per line; setting reads that text back.</summary>
        [DefaultValue(null)]
        public string StyleInfo
        {
            get { return styles.BuildString(); }
            set { styles.ParseString(value); }
        }

        /// <summary>
        /// Column layout as "count,fixed,frozen,0,0,defaultWidth,Columns:" followed by
        /// "index{Width:w;Name:n;Visible:False;}" per column that differs from the defaults.
        /// </summary>
        [DefaultValue(null)]
        public string ColumnInfo
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(cols.Count).Append(',').Append(cols.Fixed).Append(',').Append(cols.Frozen)
                    .Append(",0,0,").Append(cols.DefaultSize).Append(",Columns:");
                foreach (Column c in cols)
                {
                    if (c.Width < 0 && c.Name == null && c.Visible)
                        continue;
                    sb.Append(c.Index).Append('{');
                    if (c.Width >= 0) sb.Append("Width:").Append(c.Width).Append(';');
                    if (c.Name != null) sb.Append("Name:").Append(c.Name).Append(';');
                    if (!c.Visible) sb.Append("Visible:False;");
                    sb.Append("}\t");
                }
                return sb.ToString();
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                    return;
                int colon = value.IndexOf("Columns:", StringComparison.Ordinal);
                string head = colon < 0 ? value : value.Substring(0, colon);
                string[] p = head.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                int n;
                if (p.Length > 0 && int.TryParse(p[0], out n)) cols.Count = n;
                if (p.Length > 1 && int.TryParse(p[1], out n)) cols.Fixed = n;
                if (p.Length > 2 && int.TryParse(p[2], out n)) cols.Frozen = n;
                if (p.Length > 5 && int.TryParse(p[5], out n)) cols.DefaultSize = n;
                if (colon < 0)
                    return;
                string rest = value.Substring(colon + 8);
                foreach (string item in rest.Split(new[] { '\t' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int open = item.IndexOf('{');
                    int idx;
                    if (open < 0 || !int.TryParse(item.Substring(0, open), out idx) || idx >= cols.Count)
                        continue;
                    foreach (string kv in item.Substring(open + 1).TrimEnd('}').Split(';'))
                    {
                        int c = kv.IndexOf(':');
                        if (c < 0) continue;
                        string k = kv.Substring(0, c), v = kv.Substring(c + 1);
                        if (k == "Width" && int.TryParse(v, out n)) cols[idx].Width = n;
                        else if (k == "Name") cols[idx].Name = v;
                        else if (k == "Visible") cols[idx].Visible = v != "False";
                    }
                }
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            OnModelChanged(true);
        }

        #endregion

        #region Cell data and styles

        /// <summary>The data of a cell.</summary>
        public object this[int row, int col]
        {
            get { return GetData(row, col); }
            set { SetData(row, col, value); }
        }

        /// <summary>The data of a cell, the column given by name.</summary>
        public object this[int row, string colName]
        {
            get { return GetData(row, cols.IndexOf(colName)); }
            set { SetData(row, cols.IndexOf(colName), value); }
        }

        public object GetData(int row, int col)
        {
            Cell c = rows[row].GetCell(cols[col], false);
            return c == null ? null : c.Data;
        }

        public bool SetData(int row, int col, object data)
        {
            rows[row].GetCell(cols[col], true).Data = data;
            OnModelChanged(false);
            return true;
        }

        /// <summary>The cell's data as shown: formatted with the Format of its style, row or column.</summary>
        public string GetDataDisplay(int row, int col)
        {
            object data = GetData(row, col);
            if (data == null)
                return string.Empty;
            string format = ResolveFormat(row, col);
            IFormattable f = data as IFormattable;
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
            return Convert.ToString(data, CultureInfo.CurrentCulture);
        }

        public object GetUserData(int row, int col)
        {
            Cell c = rows[row].GetCell(cols[col], false);
            return c == null ? null : c.UserData;
        }

        public void SetUserData(int row, int col, object data)
        {
            rows[row].GetCell(cols[col], true).UserData = data;
        }

        /// <summary>The style set on the cell itself, or null.</summary>
        public CellStyle GetCellStyle(int row, int col)
        {
            Cell c = rows[row].GetCell(cols[col], false);
            return c == null ? null : c.Style;
        }

        /// <summary>Sets the cell's own style; null removes it.</summary>
        public void SetCellStyle(int row, int col, CellStyle style)
        {
            rows[row].GetCell(cols[col], true).Style = style;
            OnModelChanged(false);
        }

        /// <summary>Sets the cell's own style by name (null or an unknown name removes it).</summary>
        public void SetCellStyle(int row, int col, string styleName)
        {
            SetCellStyle(row, col, styles[styleName]);
        }

        public CellRange GetCellRange(int row, int col)
        {
            return new CellRange(this, row, col, row, col);
        }

        public CellRange GetCellRange(int row1, int col1, int row2, int col2)
        {
            return new CellRange(this, row1, col1, row2, col2);
        }

        /// <summary>The current selection (anchor to cursor).</summary>
        public CellRange Selection
        {
            get { return new CellRange(this, anchorRow, anchorCol, cursorRow, cursorCol); }
        }

        /// <summary>Selects a block of cells and moves the cursor to its second corner.</summary>
        public void Select(int row1, int col1, int row2, int col2)
        {
            anchorRow = row1;
            anchorCol = col1;
            cursorRow = row2;
            cursorCol = col2;
            Invalidate();
        }

        internal int NextCustomStyle()
        {
            return ++customStyles;
        }

        /// <summary>Drops a removed style from every row, column and cell that used it.</summary>
        internal void ForgetStyle(CellStyle s)
        {
            foreach (Row r in rows)
            {
                if (r.Style == s) r.Style = null;
                foreach (Cell c in r.cells.Values)
                    if (c.Style == s) c.Style = null;
            }
            foreach (Column c in cols)
                if (c.Style == s) c.Style = null;
        }

        string ResolveFormat(int row, int col)
        {
            CellStyle s = GetCellStyle(row, col);
            if (s != null && s.Format != null) return s.Format;
            s = rows[row].Style;
            if (s != null && s.Format != null) return s.Format;
            s = cols[col].Style;
            if (s != null && s.Format != null) return s.Format;
            return styles.Normal.Format;
        }

        /// <summary>
        /// The resolved style of a cell: Normal, then Fixed (fixed cells) or Subtotal(level) (node
        /// rows), then the column's, the row's and the cell's own style on top.
        /// </summary>
        internal CellStyle GetDisplayStyle(int row, int col)
        {
            CellStyle merged = new CellStyle("Normal");
            string name = "Normal";
            merged.MergeWith(styles.Normal);
            Row r = rows[row];
            if (row < rows.Fixed || col < cols.Fixed)
            {
                merged.MergeWith(styles.Fixed);
                name = "Fixed";
            }
            else if (r.isNode && styles["Subtotal" + Math.Min(r.nodeLevel, 5)] != null)
            {
                merged.MergeWith(styles["Subtotal" + Math.Min(r.nodeLevel, 5)]);
                name = "Subtotal" + Math.Min(r.nodeLevel, 5);
            }
            foreach (CellStyle s in new[] { cols[col].Style, r.Style, GetCellStyle(row, col) })
            {
                if (s == null) continue;
                merged.MergeWith(s);
                name = s.Name;
            }
            return merged.Resolved(name);
        }

        #endregion

        #region Merging

        /// <summary>
        /// The merged block that holds the cell: an explicit MergedRanges entry first; with Free
        /// (or FixedOnly in fixed cells) also the run of equal, non-empty neighbours along a row
        /// whose AllowMerging is set, else along such a column. A single cell otherwise.
        /// </summary>
        public CellRange GetMergedRange(int row, int col)
        {
            CellRange single = new CellRange(this, row, col, row, col);
            if (allowMerging == AllowMergingEnum.None || row < 0 || col < 0 || row >= rows.Count || col >= cols.Count)
                return single;
            CellRange? listed = mergedRanges.Find(row, col);
            if (listed.HasValue)
            {
                CellRange m = listed.Value;
                m.grid = this;
                return m;
            }
            if (allowMerging == AllowMergingEnum.Custom)
                return single;
            if (allowMerging == AllowMergingEnum.FixedOnly && row >= rows.Fixed && col >= cols.Fixed)
                return single;
            string text = GetDataDisplay(row, col);
            if (text.Length == 0)
                return single;
            if (rows[row].AllowMerging)
            {
                int c1 = col, c2 = col;
                while (c1 > 0 && CanAutoMerge(row, c1 - 1, row, col) && GetDataDisplay(row, c1 - 1) == text) c1--;
                while (c2 < cols.Count - 1 && CanAutoMerge(row, c2 + 1, row, col) && GetDataDisplay(row, c2 + 1) == text) c2++;
                if (c1 != c2)
                    return new CellRange(this, row, c1, row, c2);
            }
            if (cols[col].AllowMerging)
            {
                int r1 = row, r2 = row;
                while (r1 > 0 && CanAutoMerge(r1 - 1, col, row, col) && GetDataDisplay(r1 - 1, col) == text) r1--;
                while (r2 < rows.Count - 1 && CanAutoMerge(r2 + 1, col, row, col) && GetDataDisplay(r2 + 1, col) == text) r2++;
                if (r1 != r2)
                    return new CellRange(this, r1, col, r2, col);
            }
            return single;
        }

        /// <summary>A neighbour joins an automatic merge when it is in no explicit range and in the same (fixed or scrolling) area.</summary>
        bool CanAutoMerge(int row, int col, int fromRow, int fromCol)
        {
            if (mergedRanges.Find(row, col).HasValue)
                return false;
            if ((row < rows.Fixed) != (fromRow < rows.Fixed) || (col < cols.Fixed) != (fromCol < cols.Fixed))
                return false;
            if (allowMerging == AllowMergingEnum.FixedOnly && row >= rows.Fixed && col >= cols.Fixed)
                return false;
            return true;
        }

        #endregion

        #region Subtotals and outline

        /// <summary>
        /// Groups the data rows (rows below the fixed ones that are not nodes) by the values of
        /// columns 0 to <paramref name="groupOn"/>, and gives each group a node row of
        /// <paramref name="level"/> (above or below it, after SubtotalPosition) holding the
        /// aggregate of column <paramref name="totalOn"/> and, in column groupOn, the caption
        /// (String.Format of <paramref name="caption"/> with the group's value). Node rows
        /// already made for the same group and level are reused, so several columns can be
        /// totalled by repeated calls.
        /// </summary>
        public void Subtotal(AggregateEnum aggType, int level, int groupOn, int totalOn, string caption)
        {
            List<List<Row>> groups = new List<List<Row>>();
            string lastKey = null;
            for (int i = rows.Fixed; i < rows.Count; i++)
            {
                Row r = rows[i];
                if (r.isNode)
                    continue;
                string key = GroupKey(i, groupOn);
                if (groups.Count == 0 || key != lastKey)
                    groups.Add(new List<Row>());
                groups[groups.Count - 1].Add(r);
                lastKey = key;
            }
            foreach (List<Row> g in groups)
            {
                Row node = FindNode(g[0], level) ?? InsertNode(g, level);
                if (groupOn >= 0 && groupOn < cols.Count)
                {
                    object groupValue = GetData(g[0].Index, groupOn);
                    string text = caption ?? "{0}";
                    try
                    {
                        text = string.Format(text, groupValue);
                    }
                    catch (FormatException)
                    {
                    }
                    SetData(node.Index, groupOn, text);
                }
                if (aggType != AggregateEnum.None && totalOn >= 0 && totalOn < cols.Count)
                    SetData(node.Index, totalOn, Aggregate(aggType, g, totalOn));
            }
            OnModelChanged(true);
        }

        string GroupKey(int row, int groupOn)
        {
            StringBuilder sb = new StringBuilder();
            for (int c = 0; c <= groupOn && c < cols.Count; c++)
                sb.Append(GetDataDisplay(row, c)).Append('\u0001');
            return sb.ToString();
        }

        Row FindNode(Row firstDataRow, int level)
        {
            foreach (Row r in rows)
                if (r.isNode && r.nodeLevel == level && r.nodeGroupFirst == firstDataRow)
                    return r;
            return null;
        }

        Row InsertNode(List<Row> group, int level)
        {
            int at;
            if (SubtotalPosition == SubtotalPositionEnum.AboveData)
            {
                // Above the group's first row, but above any deeper nodes already standing there.
                at = group[0].Index;
                while (at - 1 >= rows.Fixed && rows[at - 1].isNode && rows[at - 1].nodeLevel > level)
                    at--;
            }
            else
            {
                at = group[group.Count - 1].Index + 1;
                while (at < rows.Count && rows[at].isNode && rows[at].nodeLevel > level)
                    at++;
            }
            Row node = rows.InsertItem(at);
            node.isNode = true;
            node.nodeLevel = level;
            node.nodeGroupFirst = group[0];
            return node;
        }

        object Aggregate(AggregateEnum aggType, List<Row> group, int col)
        {
            decimal sum = 0;
            foreach (Row r in group)
            {
                object v = GetData(r.Index, col);
                if (v == null || v is string && ((string)v).Length == 0)
                    continue;
                try
                {
                    sum += Convert.ToDecimal(v, CultureInfo.CurrentCulture);
                }
                catch (FormatException)
                {
                }
                catch (InvalidCastException)
                {
                }
                catch (OverflowException)
                {
                }
            }
            return sum;
        }

        /// <summary>True when a collapsed node above the row hides it.</summary>
        internal bool IsCollapsedAway(Row row)
        {
            if (tree.Column < 0)
                return false;
            int level = row.isNode ? row.nodeLevel : int.MaxValue;
            for (int i = row.Index - 1; i >= rows.Fixed; i--)
            {
                Row r = rows[i];
                if (!r.isNode || r.nodeLevel >= level)
                    continue;
                if (r.collapsed)
                    return true;
                level = r.nodeLevel;
                if (level == 0)
                    break;
            }
            return false;
        }

        #endregion

        #region Sizing

        /// <summary>Fits every column's width to its contents.</summary>
        public void AutoSizeCols()
        {
            AutoSizeCols(0, 0, rows.Count - 1, cols.Count - 1, 0, AutoSizeFlags.None);
        }

        /// <summary>Fits the widths of columns col1..col2 to the contents of rows row1..row2.</summary>
        public void AutoSizeCols(int row1, int col1, int row2, int col2, int extraSpace, AutoSizeFlags flags)
        {
            using (Bitmap bmp = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bmp))
                for (int c = Math.Max(0, col1); c <= col2 && c < cols.Count; c++)
                    cols[c].Width = MeasureColumn(g, c, row1, row2) + extraSpace;
        }

        public void AutoSizeCol(int col)
        {
            AutoSizeCols(0, col, rows.Count - 1, col, 0, AutoSizeFlags.None);
        }

        /// <summary>Fits every row's height to its contents.</summary>
        public void AutoSizeRows()
        {
            using (Bitmap bmp = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bmp))
                for (int r = 0; r < rows.Count; r++)
                {
                    int h = rows.DefaultSize;
                    for (int c = 0; c < cols.Count; c++)
                    {
                        CellRange m = GetMergedRange(r, c);
                        if (m.TopRow != m.BottomRow)
                            continue;
                        string text = GetDataDisplay(r, c);
                        if (text.Length == 0)
                            continue;
                        CellStyle s = GetDisplayStyle(r, c);
                        int width = s.WordWrap ? Math.Max(1, RangeWidth(m) - 4) : int.MaxValue;
                        SizeF sz = g.MeasureString(text, s.Font, width);
                        h = Math.Max(h, (int)Math.Ceiling(sz.Height) + 4);
                    }
                    rows[r].Height = h;
                }
        }

        int MeasureColumn(Graphics g, int col, int row1, int row2)
        {
            int w = 8;
            for (int r = Math.Max(0, row1); r <= row2 && r < rows.Count; r++)
            {
                CellRange m = GetMergedRange(r, col);
                if (m.LeftCol != m.RightCol)
                    continue;
                string text = GetDataDisplay(r, col);
                if (text.Length == 0)
                    continue;
                SizeF sz = g.MeasureString(text, GetDisplayStyle(r, col).Font);
                int extra = col == tree.Column ? (rows[r].isNode ? rows[r].nodeLevel + 1 : NodeDepth(r)) * tree.Indent : 0;
                w = Math.Max(w, (int)Math.Ceiling(sz.Width) + 6 + extra);
            }
            return w;
        }

        int RangeWidth(CellRange m)
        {
            int w = 0;
            for (int c = m.LeftCol; c <= m.RightCol; c++)
                w += cols[c].WidthDisplay;
            return w;
        }

        int NodeDepth(int row)
        {
            for (int i = row - 1; i >= rows.Fixed; i--)
                if (rows[i].isNode)
                    return rows[i].nodeLevel + 1;
            return 0;
        }

        #endregion

        #region Layout and painting

        /// <summary>Called by every change of data, styles or layout.</summary>
        internal void OnModelChanged(bool layout)
        {
            if (layout)
                layoutDirty = true;
            if (redraw && IsHandleCreated)
                Invalidate();
        }

        Rectangle ClientArea
        {
            get
            {
                Rectangle r = ClientRectangle;
                if (borderStyle != Util.BaseControls.BorderStyleEnum.None)
                    r.Inflate(-1, -1);
                if (vScroll.Visible) r.Width -= vScroll.Width;
                if (hScroll.Visible) r.Height -= hScroll.Height;
                return r;
            }
        }

        /// <summary>Recomputes the column and row positions and the scroll bar ranges.</summary>
        void UpdateLayout()
        {
            colX = new int[cols.Count + 1];
            for (int c = 0; c < cols.Count; c++)
                colX[c + 1] = colX[c] + cols[c].WidthDisplay;
            rowY = new int[rows.Count + 1];
            for (int r = 0; r < rows.Count; r++)
                rowY[r + 1] = rowY[r] + rows[r].HeightDisplay;

            Rectangle full = ClientRectangle;
            if (borderStyle != Util.BaseControls.BorderStyleEnum.None)
                full.Inflate(-1, -1);
            int fixedW = colX[Math.Min(cols.Fixed + cols.Frozen, cols.Count)];
            int fixedH = rowY[Math.Min(rows.Fixed + rows.Frozen, rows.Count)];
            int totalW = colX[cols.Count], totalH = rowY[rows.Count];
            bool allowH = scrollBars == ScrollBars.Horizontal || scrollBars == ScrollBars.Both;
            bool allowV = scrollBars == ScrollBars.Vertical || scrollBars == ScrollBars.Both;
            bool needV = allowV && totalH > full.Height;
            bool needH = allowH && totalW > full.Width - (needV ? vScroll.Width : 0);
            if (!needV && needH && allowV && totalH > full.Height - hScroll.Height)
                needV = true;
            hScroll.Visible = needH;
            vScroll.Visible = needV;
            Rectangle area = ClientArea;
            if (extendLastCol && cols.Count > 0 && totalW < area.Width)
            {
                colX[cols.Count] += area.Width - totalW;
                totalW = area.Width;
            }
            if (needH)
            {
                hScroll.SetBounds(full.Left, full.Bottom - hScroll.Height, area.Width, hScroll.Height);
                hScroll.Maximum = Math.Max(0, totalW - fixedW);
                hScroll.LargeChange = Math.Max(1, area.Width - fixedW);
                hScroll.SmallChange = 20;
                hScroll.Value = Math.Min(hScroll.Value, Math.Max(0, hScroll.Maximum - hScroll.LargeChange + 1));
            }
            else
                hScroll.Value = 0;
            if (needV)
            {
                vScroll.SetBounds(full.Right - vScroll.Width, full.Top, vScroll.Width, area.Height);
                vScroll.Maximum = Math.Max(0, totalH - fixedH);
                vScroll.LargeChange = Math.Max(1, area.Height - fixedH);
                vScroll.SmallChange = rows.DefaultSize;
                vScroll.Value = Math.Min(vScroll.Value, Math.Max(0, vScroll.Maximum - vScroll.LargeChange + 1));
            }
            else
                vScroll.Value = 0;
            layoutDirty = false;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            layoutDirty = true;
            Invalidate();
        }

        int ScreenX(int col)
        {
            int x = ClientArea.Left + colX[col];
            if (col >= cols.Fixed + cols.Frozen)
                x -= hScroll.Value;
            return x;
        }

        int ScreenY(int row)
        {
            int y = ClientArea.Top + rowY[row];
            if (row >= rows.Fixed + rows.Frozen)
                y -= vScroll.Value;
            return y;
        }

        /// <summary>Screen rectangle of a block of cells.</summary>
        Rectangle RangeRect(CellRange m)
        {
            int x = ScreenX(m.LeftCol), y = ScreenY(m.TopRow);
            int w = colX[m.RightCol + 1] - colX[m.LeftCol];
            int h = rowY[m.BottomRow + 1] - rowY[m.TopRow];
            return new Rectangle(x, y, w, h);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (!redraw)
                return;
            if (layoutDirty || colX.Length != cols.Count + 1 || rowY.Length != rows.Count + 1)
                UpdateLayout();
            Graphics g = e.Graphics;
            Rectangle area = ClientArea;
            using (Brush empty = new SolidBrush(styles["EmptyArea"].BackColor))
                g.FillRectangle(empty, ClientRectangle);
            int fc = Math.Min(cols.Fixed + cols.Frozen, cols.Count), fr = Math.Min(rows.Fixed + rows.Frozen, rows.Count);
            int fixedW = colX[fc], fixedH = rowY[fr];
            // Scrolling cells first, then the non-scrolling bands over them, then the corner.
            PaintArea(g, new Rectangle(area.Left + fixedW, area.Top + fixedH, area.Width - fixedW, area.Height - fixedH), fr, rows.Count, fc, cols.Count);
            PaintArea(g, new Rectangle(area.Left + fixedW, area.Top, area.Width - fixedW, fixedH), 0, fr, fc, cols.Count);
            PaintArea(g, new Rectangle(area.Left, area.Top + fixedH, fixedW, area.Height - fixedH), fr, rows.Count, 0, fc);
            PaintArea(g, new Rectangle(area.Left, area.Top, fixedW, fixedH), 0, fr, 0, fc);
            if (borderStyle != Util.BaseControls.BorderStyleEnum.None)
                ControlPaint.DrawBorder(g, ClientRectangle, SystemColors.ControlDark,
                    borderStyle == Util.BaseControls.BorderStyleEnum.Fixed3D ? ButtonBorderStyle.Inset : ButtonBorderStyle.Solid);
            base.OnPaint(e);
        }

        void PaintArea(Graphics g, Rectangle clip, int row1, int row2, int col1, int col2)
        {
            if (clip.Width <= 0 || clip.Height <= 0)
                return;
            g.SetClip(clip);
            HashSet<CellRange> drawn = new HashSet<CellRange>();
            CellRange sel = Selection;
            bool showSel = anchorRow >= 0 && anchorCol >= 0 && cursorRow < rows.Count && cursorCol < cols.Count && anchorRow < rows.Count && anchorCol < cols.Count;
            for (int r = row1; r < row2; r++)
            {
                if (rows[r].HeightDisplay == 0)
                    continue;
                int y = ScreenY(r);
                if (y > clip.Bottom)
                    break;
                if (y + rows[r].HeightDisplay < clip.Top)
                    continue;
                for (int c = col1; c < col2; c++)
                {
                    if (cols[c].WidthDisplay == 0)
                        continue;
                    int x = ScreenX(c);
                    if (x > clip.Right)
                        break;
                    if (x + colX[c + 1] - colX[c] < clip.Left)
                        continue;
                    CellRange m = GetMergedRange(r, c);
                    if (!m.IsSingleCell && !drawn.Add(m))
                        continue;
                    int top = m.TopRow, left = m.LeftCol;
                    CellStyle s = GetDisplayStyle(top, left);
                    if (showSel && top >= rows.Fixed && left >= cols.Fixed && sel.Contains(top, left)
                        && !(SelectionMode == SelectionModeEnum.Default && sel.IsSingleCell))
                    {
                        s.BackColor = styles.Highlight.BackColor;
                        s.ForeColor = styles.Highlight.ForeColor;
                    }
                    Rectangle rect = RangeRect(m);
                    string text = GetDataDisplay(top, left);
                    if (DrawMode == DrawModeEnum.OwnerDraw && OwnerDrawCell != null)
                    {
                        OwnerDrawCellEventArgs a = new OwnerDrawCellEventArgs(this, g, top, left, rect, s, text);
                        OwnerDrawCell(this, a);
                        if (a.Handled)
                            continue;
                        PaintCell(g, rect, a.Style, a.Text, a.Image, DrawCellFlags.All, top, left);
                    }
                    else
                        PaintCell(g, rect, s, text, null, DrawCellFlags.All, top, left);
                    if (FocusRect != FocusRectEnum.None && top == cursorRow && left == cursorCol && Focused)
                        ControlPaint.DrawFocusRectangle(g, new Rectangle(rect.X + 1, rect.Y + 1, rect.Width - 3, rect.Height - 3));
                }
            }
            g.ResetClip();
        }

        /// <summary>Draws one cell (or merged block) in the given style.</summary>
        internal void PaintCell(Graphics g, Rectangle rect, CellStyle s, string text, Image image, DrawCellFlags flags, int row, int col)
        {
            if (s == null)
                s = GetDisplayStyle(row, col);
            if ((flags & DrawCellFlags.Background) != 0)
                using (Brush b = new SolidBrush(s.BackColor))
                    g.FillRectangle(b, rect);
            Rectangle content = new Rectangle(rect.X + 2, rect.Y + 1, rect.Width - 4, rect.Height - 2);
            if ((flags & DrawCellFlags.Content) != 0)
            {
                if (col == tree.Column && row >= rows.Fixed)
                    content = PaintTree(g, rect, content, row);
                if (image != null)
                {
                    g.DrawImage(image, content.X, content.Y + (content.Height - image.Height) / 2);
                    content.X += image.Width + 2;
                    content.Width -= image.Width + 2;
                }
                if (!string.IsNullOrEmpty(text) && content.Width > 0 && content.Height > 0)
                {
                    using (StringFormat sf = new StringFormat())
                    using (Brush fore = new SolidBrush(s.ForeColor))
                    {
                        TextAlignEnum a = s.TextAlign;
                        int h = (int)a / 3, v = (int)a % 3;
                        if (h == 3)
                            h = IsNumber(GetData(row, col)) ? 2 : 0;
                        sf.Alignment = (StringAlignment)h;
                        sf.LineAlignment = (StringAlignment)v;
                        sf.Trimming = s.Trimming;
                        if (!s.WordWrap)
                            sf.FormatFlags |= StringFormatFlags.NoWrap;
                        g.DrawString(text, s.Font, fore, content, sf);
                    }
                }
            }
            if ((flags & DrawCellFlags.Border) != 0)
            {
                CellBorder b = s.Border;
                if (b.Style != CellBorderStyleEnum.None && b.Width > 0)
                    using (Pen p = new Pen(b.Color, b.Width))
                    {
                        if (b.Style == CellBorderStyleEnum.Dotted)
                            p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                        if (b.Direction != BorderDirEnum.Horizontal)
                            g.DrawLine(p, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1);
                        if (b.Direction != BorderDirEnum.Vertical)
                            g.DrawLine(p, rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);
                    }
            }
        }

        static bool IsNumber(object o)
        {
            return o is decimal || o is double || o is float || o is int || o is long || o is short || o is byte
                || o is uint || o is ulong || o is ushort || o is sbyte;
        }

        /// <summary>Draws the outline lines and the +/- button of a row in the tree column; returns the space left for text.</summary>
        Rectangle PaintTree(Graphics g, Rectangle rect, Rectangle content, int row)
        {
            Row r = rows[row];
            int depth = r.isNode ? r.nodeLevel : NodeDepth(row);
            int indent = tree.Indent;
            int x = rect.X + depth * indent;
            int cy = rect.Y + rect.Height / 2;
            if ((tree.Style & TreeStyleFlags.Lines) != 0)
                using (Pen p = new Pen(SystemColors.GrayText) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dot })
                    g.DrawLine(p, x + indent / 2, rect.Top, x + indent / 2, r.isNode && r.collapsed ? cy : rect.Bottom);
            if (r.isNode && (tree.Style & TreeStyleFlags.Symbols) != 0)
            {
                Rectangle box = new Rectangle(x + indent / 2 - 4, cy - 4, 8, 8);
                g.FillRectangle(SystemBrushes.Window, box);
                g.DrawRectangle(SystemPens.GrayText, box);
                g.DrawLine(SystemPens.ControlText, box.Left + 2, cy, box.Right - 2, cy);
                if (r.collapsed)
                    g.DrawLine(SystemPens.ControlText, box.Left + 4, box.Top + 2, box.Left + 4, box.Bottom - 2);
            }
            int used = (depth + 1) * indent;
            return new Rectangle(content.X + used, content.Y, Math.Max(0, content.Width - used), content.Height);
        }

        #endregion

        #region Mouse and keyboard

        /// <summary>Row and column under a point, or -1.</summary>
        void HitCell(Point p, out int row, out int col)
        {
            row = col = -1;
            for (int r = 0; r < rows.Count; r++)
            {
                int y = ScreenY(r), h = rows[r].HeightDisplay;
                if (h > 0 && p.Y >= y && p.Y < y + h && (r < rows.Fixed + rows.Frozen || p.Y >= ClientArea.Top + rowY[Math.Min(rows.Fixed + rows.Frozen, rows.Count)]))
                {
                    row = r;
                    break;
                }
            }
            for (int c = 0; c < cols.Count; c++)
            {
                int x = ScreenX(c), w = colX[c + 1] - colX[c];
                if (w > 0 && p.X >= x && p.X < x + w && (c < cols.Fixed + cols.Frozen || p.X >= ClientArea.Left + colX[Math.Min(cols.Fixed + cols.Frozen, cols.Count)]))
                {
                    col = c;
                    break;
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            if (e.Button != MouseButtons.Left || layoutDirty)
                return;
            int row, col;
            HitCell(e.Location, out row, out col);
            if (row < 0 || col < 0)
                return;
            Rectangle cell = RangeRect(new CellRange(this, row, col, row, col));
            // Dragging a header edge resizes.
            if (row < rows.Fixed && AllowResizing != AllowResizingEnum.None && e.X >= cell.Right - 3)
            {
                resizeCol = col;
                resizeStart = e.X;
                resizeOrigSize = cols[col].WidthDisplay;
                return;
            }
            if (col < cols.Fixed && AllowResizing == AllowResizingEnum.Both && e.Y >= cell.Bottom - 3)
            {
                resizeRow = row;
                resizeStart = e.Y;
                resizeOrigSize = rows[row].HeightDisplay;
                return;
            }
            // A click on a node's button opens or closes it.
            if (col == tree.Column && rows[row].isNode)
            {
                int bx = cell.X + rows[row].nodeLevel * tree.Indent;
                if (e.X >= bx && e.X < bx + tree.Indent)
                {
                    rows[row].collapsed = !rows[row].collapsed;
                    OnModelChanged(true);
                    return;
                }
            }
            // A click on a column header sorts the data rows on that column.
            if (row < rows.Fixed && col >= cols.Fixed && AllowSorting != AllowSortingEnum.None)
            {
                sortAscending = sortCol == col ? !sortAscending : true;
                sortCol = col;
                SortRows(col, sortAscending);
                return;
            }
            if (row >= rows.Fixed && col >= cols.Fixed)
            {
                cursorRow = anchorRow = row;
                cursorCol = anchorCol = col;
                if (SelectionMode == SelectionModeEnum.Row)
                {
                    anchorCol = cols.Fixed;
                    cursorCol = cols.Count - 1;
                }
                selecting = true;
                Invalidate();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (resizeCol >= 0)
            {
                cols[resizeCol].Width = Math.Max(4, resizeOrigSize + e.X - resizeStart);
                return;
            }
            if (resizeRow >= 0)
            {
                rows[resizeRow].Height = Math.Max(4, resizeOrigSize + e.Y - resizeStart);
                return;
            }
            if (selecting && (SelectionMode == SelectionModeEnum.CellRange || SelectionMode == SelectionModeEnum.Default || SelectionMode == SelectionModeEnum.Row))
            {
                int row, col;
                HitCell(e.Location, out row, out col);
                if (row >= rows.Fixed && col >= cols.Fixed && (row != cursorRow || col != cursorCol))
                {
                    cursorRow = row;
                    if (SelectionMode != SelectionModeEnum.Row)
                        cursorCol = col;
                    Invalidate();
                }
            }
            else if (!selecting && e.Button == MouseButtons.None && !layoutDirty)
            {
                int row, col;
                HitCell(e.Location, out row, out col);
                bool edge = false;
                if (row >= 0 && col >= 0 && AllowResizing != AllowResizingEnum.None)
                {
                    Rectangle cell = RangeRect(new CellRange(this, row, col, row, col));
                    edge = row < rows.Fixed && e.X >= cell.Right - 3
                        || col < cols.Fixed && AllowResizing == AllowResizingEnum.Both && e.Y >= cell.Bottom - 3;
                }
                Cursor = edge ? (row < rows.Fixed ? Cursors.VSplit : Cursors.HSplit) : Cursors.Default;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            resizeCol = resizeRow = -1;
            selecting = false;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (!vScroll.Visible)
                return;
            int max = Math.Max(0, vScroll.Maximum - vScroll.LargeChange + 1);
            vScroll.Value = Math.Max(0, Math.Min(max, vScroll.Value - e.Delta / 120 * 3 * rows.DefaultSize));
            Invalidate();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        /// <summary>Sorts the rows below the fixed ones on a column's values (numbers before text).</summary>
        void SortRows(int col, bool ascending)
        {
            List<Row> data = rows.items.GetRange(rows.Fixed, rows.Count - rows.Fixed);
            Column column = cols[col];
            List<KeyValuePair<int, Row>> keyed = new List<KeyValuePair<int, Row>>();
            for (int i = 0; i < data.Count; i++)
                keyed.Add(new KeyValuePair<int, Row>(i, data[i]));
            keyed.Sort((a, b) =>
            {
                int cmp = CompareValues(a.Value.GetCell(column, false), b.Value.GetCell(column, false));
                if (!ascending) cmp = -cmp;
                return cmp != 0 ? cmp : a.Key.CompareTo(b.Key);
            });
            for (int i = 0; i < keyed.Count; i++)
                rows.items[rows.Fixed + i] = keyed[i].Value;
            rows.Renumber(rows.Fixed);
            OnModelChanged(true);
        }

        static int CompareValues(Cell a, Cell b)
        {
            object x = a == null ? null : a.Data, y = b == null ? null : b.Data;
            if (x == null) return y == null ? 0 : -1;
            if (y == null) return 1;
            if (IsNumber(x) && IsNumber(y))
                return Convert.ToDouble(x).CompareTo(Convert.ToDouble(y));
            if (IsNumber(x)) return -1;
            if (IsNumber(y)) return 1;
            return string.Compare(Convert.ToString(x, CultureInfo.CurrentCulture), Convert.ToString(y, CultureInfo.CurrentCulture), StringComparison.CurrentCultureIgnoreCase);
        }

        #endregion
    }
}
