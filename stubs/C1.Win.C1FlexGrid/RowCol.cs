// Stand-in for ComponentOne C1.Win.C1FlexGrid: rows, columns and their collections
// (C1FlexGrid.Rows and C1FlexGrid.Cols).
using System;
using System.Collections;
using System.Collections.Generic;

namespace C1.Win.C1FlexGrid
{
    /// <summary>What rows and columns share.</summary>
    public abstract class RowCol
    {
        internal C1FlexGrid grid;
        internal int index = -1;
        bool visible = true;
        bool allowMerging;
        object userData;
        CellStyle style;

        /// <summary>Position in the collection; -1 once removed.</summary>
        public int Index
        {
            get { return index; }
        }

        /// <summary>Same as Index.</summary>
        public int SafeIndex
        {
            get { return index; }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; Changed(true); }
        }

        /// <summary>Whether equal neighbouring cells in this row (or column) may merge.</summary>
        public bool AllowMerging
        {
            get { return allowMerging; }
            set { allowMerging = value; Changed(false); }
        }

        public object UserData
        {
            get { return userData; }
            set { userData = value; }
        }

        /// <summary>The row's (column's) own style, or null.</summary>
        public CellStyle Style
        {
            get { return style; }
            set { style = value; Changed(false); }
        }

        /// <summary>Format string for the values shown in this row (column).</summary>
        public string Format
        {
            get { return style == null ? null : style.Format; }
            set
            {
                if (style == null)
                {
                    if (grid == null)
                        return;
                    style = grid.Styles.Add("Custom" + grid.NextCustomStyle());
                }
                style.Format = value;
            }
        }

        internal void Changed(bool layout)
        {
            if (grid != null)
                grid.OnModelChanged(layout);
        }
    }

    /// <summary>A grid row. It holds the data, user data and styles of its cells.</summary>
    public class Row : RowCol
    {
        int height = -1;
        internal readonly Dictionary<Column, Cell> cells = new Dictionary<Column, Cell>();
        internal bool isNode;
        internal int nodeLevel;
        internal bool collapsed;
        internal Row nodeGroupFirst;

        /// <summary>Height in pixels; -1 means the collection's DefaultSize.</summary>
        public int Height
        {
            get { return height; }
            set { height = value; Changed(true); }
        }

        /// <summary>Height the row is drawn with (0 when hidden).</summary>
        public int HeightDisplay
        {
            get
            {
                if (!Visible || (grid != null && grid.IsCollapsedAway(this)))
                    return 0;
                return height < 0 ? (grid == null ? 17 : grid.Rows.DefaultSize) : height;
            }
        }

        /// <summary>True for outline (subtotal) rows.</summary>
        public bool IsNode
        {
            get { return isNode; }
            set { isNode = value; Changed(true); }
        }

        public object this[int col]
        {
            get { return grid[index, col]; }
            set { grid[index, col] = value; }
        }

        internal Cell GetCell(Column col, bool create)
        {
            Cell c;
            if (!cells.TryGetValue(col, out c) && create)
            {
                c = new Cell();
                cells.Add(col, c);
            }
            return c;
        }
    }

    /// <summary>A grid column.</summary>
    public class Column : RowCol
    {
        int width = -1;
        string name;
        AllowFiltering allowFiltering;

        /// <summary>Width in pixels; -1 means the collection's DefaultSize.</summary>
        public int Width
        {
            get { return width; }
            set { width = value; Changed(true); }
        }

        /// <summary>Width the column is drawn with (0 when hidden).</summary>
        public int WidthDisplay
        {
            get
            {
                if (!Visible)
                    return 0;
                return width < 0 ? (grid == null ? 75 : grid.Cols.DefaultSize) : width;
            }
        }

        /// <summary>Key by which Cols[name] finds the column.</summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public AllowFiltering AllowFiltering
        {
            get { return allowFiltering; }
            set { allowFiltering = value; }
        }

        public object this[int row]
        {
            get { return grid[row, index]; }
            set { grid[row, index] = value; }
        }
    }

    /// <summary>Contents of one cell.</summary>
    internal class Cell
    {
        internal object Data;
        internal object UserData;
        internal CellStyle Style;
    }

    /// <summary>Common part of the row and column collections.</summary>
    public abstract class RowColCollection<T> : IEnumerable<T> where T : RowCol, new()
    {
        internal readonly C1FlexGrid grid;
        internal readonly List<T> items = new List<T>();
        int fixedCount, frozen, defaultSize;

        internal RowColCollection(C1FlexGrid grid, int fixedCount, int defaultSize)
        {
            this.grid = grid;
            this.fixedCount = fixedCount;
            this.defaultSize = defaultSize;
        }

        /// <summary>Number of items; setting it adds or removes items at the end.</summary>
        public int Count
        {
            get { return items.Count; }
            set
            {
                if (value < 0) value = 0;
                while (items.Count > value)
                    RemoveItem(items.Count - 1);
                while (items.Count < value)
                    InsertItem(items.Count);
                if (fixedCount > value) fixedCount = value;
                grid.OnModelChanged(true);
            }
        }

        /// <summary>Number of leading header items, which do not scroll and are drawn with the Fixed style.</summary>
        public int Fixed
        {
            get { return fixedCount; }
            set
            {
                fixedCount = Math.Max(0, value);
                if (items.Count < fixedCount)
                    Count = fixedCount;
                grid.OnModelChanged(true);
            }
        }

        /// <summary>Number of items after the fixed ones that do not scroll either.</summary>
        public int Frozen
        {
            get { return frozen; }
            set { frozen = Math.Max(0, value); grid.OnModelChanged(true); }
        }

        /// <summary>Size in pixels of items whose own size is -1.</summary>
        public int DefaultSize
        {
            get { return defaultSize; }
            set { defaultSize = value; grid.OnModelChanged(true); }
        }

        public T this[int index]
        {
            get { return items[index]; }
        }

        /// <summary>Adds an item at the end.</summary>
        public T Add()
        {
            T t = InsertItem(items.Count);
            grid.OnModelChanged(true);
            return t;
        }

        /// <summary>Inserts a new item at <paramref name="index"/>; the items from there move one on.</summary>
        public T Insert(int index)
        {
            T t = InsertItem(index);
            if (index < fixedCount)
                fixedCount++;
            grid.OnModelChanged(true);
            return t;
        }

        public void Remove(int index)
        {
            RemoveItem(index);
            if (index < fixedCount)
                fixedCount--;
            grid.OnModelChanged(true);
        }

        /// <summary>Moves the item at <paramref name="from"/> to position <paramref name="to"/>.</summary>
        public void Move(int from, int to)
        {
            if (from == to)
                return;
            T t = items[from];
            items.RemoveAt(from);
            items.Insert(to, t);
            Renumber(Math.Min(from, to));
            grid.OnModelChanged(true);
        }

        internal T InsertItem(int index)
        {
            T t = new T();
            t.grid = grid;
            items.Insert(index, t);
            Renumber(index);
            return t;
        }

        internal virtual void RemoveItem(int index)
        {
            T t = items[index];
            items.RemoveAt(index);
            t.index = -1;
            t.grid = null;
            Renumber(index);
        }

        internal void Renumber(int from)
        {
            for (int i = from; i < items.Count; i++)
                items[i].index = i;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    /// <summary>C1FlexGrid.Rows.</summary>
    public class RowCollection : RowColCollection<Row>
    {
        internal RowCollection(C1FlexGrid grid) : base(grid, 1, 17)
        {
        }
    }

    /// <summary>C1FlexGrid.Cols: columns can also be found and removed by name.</summary>
    public class ColumnCollection : RowColCollection<Column>
    {
        internal ColumnCollection(C1FlexGrid grid) : base(grid, 1, 75)
        {
        }

        /// <summary>The column of that name (ignoring case), or null.</summary>
        public Column this[string name]
        {
            get
            {
                int i = IndexOf(name);
                return i < 0 ? null : items[i];
            }
        }

        public int IndexOf(string name)
        {
            for (int i = 0; i < items.Count; i++)
                if (string.Equals(items[i].Name, name, StringComparison.OrdinalIgnoreCase))
                    return i;
            return -1;
        }

        public bool Contains(string name)
        {
            return IndexOf(name) >= 0;
        }

        public void Remove(string name)
        {
            int i = IndexOf(name);
            if (i >= 0)
                Remove(i);
        }

        internal override void RemoveItem(int index)
        {
            Column c = items[index];
            foreach (Row r in grid.Rows)
                r.cells.Remove(c);
            base.RemoveItem(index);
        }
    }
}
