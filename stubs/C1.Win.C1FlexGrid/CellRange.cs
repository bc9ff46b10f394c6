// Stand-in for ComponentOne C1.Win.C1FlexGrid: CellRange (a block of cells of one grid) and
// the MergedRanges collection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace C1.Win.C1FlexGrid
{
    /// <summary>
    /// A rectangular block of cells. r1/c1 and r2/c2 are the corners as given; TopRow, BottomRow,
    /// LeftCol and RightCol are the same corners in order.
    /// </summary>
    public struct CellRange
    {
        internal C1FlexGrid grid;
        public int r1, c1, r2, c2;

        internal CellRange(C1FlexGrid grid, int r1, int c1, int r2, int c2)
        {
            this.grid = grid;
            this.r1 = r1;
            this.c1 = c1;
            this.r2 = r2;
            this.c2 = c2;
        }

        public int TopRow
        {
            get { return Math.Min(r1, r2); }
            set { if (r1 <= r2) r1 = value; else r2 = value; }
        }

        public int BottomRow
        {
            get { return Math.Max(r1, r2); }
            set { if (r1 <= r2) r2 = value; else r1 = value; }
        }

        public int LeftCol
        {
            get { return Math.Min(c1, c2); }
            set { if (c1 <= c2) c1 = value; else c2 = value; }
        }

        public int RightCol
        {
            get { return Math.Max(c1, c2); }
            set { if (c1 <= c2) c2 = value; else c1 = value; }
        }

        /// <summary>True when the range belongs to a grid and lies inside its rows and columns.</summary>
        public bool IsValid
        {
            get
            {
                return grid != null && TopRow >= 0 && LeftCol >= 0
                    && BottomRow < grid.Rows.Count && RightCol < grid.Cols.Count;
            }
        }

        public bool IsSingleCell
        {
            get { return r1 == r2 && c1 == c2; }
        }

        public bool Contains(int row, int col)
        {
            return row >= TopRow && row <= BottomRow && col >= LeftCol && col <= RightCol;
        }

        internal bool Intersects(CellRange other)
        {
            return other.TopRow <= BottomRow && other.BottomRow >= TopRow
                && other.LeftCol <= RightCol && other.RightCol >= LeftCol;
        }

        /// <summary>Value of the top-left cell; setting it writes the value into every cell of the range.</summary>
        public object Data
        {
            get { return IsValid ? grid[TopRow, LeftCol] : null; }
            set
            {
                if (grid == null)
                    return;
                for (int r = TopRow; r <= BottomRow; r++)
                    for (int c = LeftCol; c <= RightCol; c++)
                        grid[r, c] = value;
            }
        }

        /// <summary>The top-left cell's value as the grid shows it.</summary>
        public string DataDisplay
        {
            get { return IsValid ? grid.GetDataDisplay(TopRow, LeftCol) : string.Empty; }
        }

        /// <summary>
        /// The style set on the top-left cell. A range with no style of its own gets a new
        /// custom style for all its cells, so properties set through it take effect.
        /// Setting assigns the style to every cell.
        /// </summary>
        public CellStyle Style
        {
            get
            {
                if (!IsValid)
                    return null;
                CellStyle s = grid.GetCellStyle(TopRow, LeftCol);
                if (s == null)
                {
                    s = grid.Styles.Add("Custom" + grid.NextCustomStyle());
                    Style = s;
                }
                return s;
            }
            set
            {
                if (grid == null)
                    return;
                for (int r = TopRow; r <= BottomRow; r++)
                    for (int c = LeftCol; c <= RightCol; c++)
                        grid.SetCellStyle(r, c, value);
            }
        }

        /// <summary>
        /// The resolved style the top-left cell is drawn with (cell, row, column and base styles
        /// combined), named after the most specific of them. It is a copy: changing it changes
        /// nothing in the grid.
        /// </summary>
        public CellStyle StyleDisplay
        {
            get { return IsValid ? grid.GetDisplayStyle(TopRow, LeftCol) : null; }
        }

        /// <summary>
        /// The range's shown texts, cells separated by tabs and rows by new lines. Setting spreads
        /// such a text over the range from its top-left cell.
        /// </summary>
        public string Clip
        {
            get
            {
                if (!IsValid)
                    return string.Empty;
                StringBuilder sb = new StringBuilder();
                for (int r = TopRow; r <= BottomRow; r++)
                {
                    if (r > TopRow) sb.Append('\n');
                    for (int c = LeftCol; c <= RightCol; c++)
                    {
                        if (c > LeftCol) sb.Append('\t');
                        sb.Append(grid.GetDataDisplay(r, c));
                    }
                }
                return sb.ToString();
            }
            set
            {
                if (grid == null)
                    return;
                string[] lines = (value ?? string.Empty).Replace("\r\n", "\n").Split('\n');
                for (int i = 0; i < lines.Length && TopRow + i <= BottomRow; i++)
                {
                    string[] cells = lines[i].Split('\t');
                    for (int j = 0; j < cells.Length && LeftCol + j <= RightCol; j++)
                        grid[TopRow + i, LeftCol + j] = cells[j];
                }
            }
        }

        public override bool Equals(object obj)
        {
            if (!(obj is CellRange))
                return false;
            CellRange o = (CellRange)obj;
            return o.TopRow == TopRow && o.BottomRow == BottomRow && o.LeftCol == LeftCol && o.RightCol == RightCol;
        }

        public override int GetHashCode()
        {
            return ((TopRow * 397 ^ BottomRow) * 397 ^ LeftCol) * 397 ^ RightCol;
        }

        public override string ToString()
        {
            return string.Format("{0},{1}-{2},{3}", TopRow, LeftCol, BottomRow, RightCol);
        }
    }

    /// <summary>The explicitly merged ranges of a grid (C1FlexGrid.MergedRanges).</summary>
    public class CellRangeCollection : IEnumerable<CellRange>
    {
        readonly C1FlexGrid grid;
        readonly List<CellRange> list = new List<CellRange>();

        internal CellRangeCollection(C1FlexGrid grid)
        {
            this.grid = grid;
        }

        public int Count
        {
            get { return list.Count; }
        }

        public CellRange this[int index]
        {
            get { return list[index]; }
        }

        public int Add(CellRange range)
        {
            return Add(range, false);
        }

        /// <summary>Adds a range; with <paramref name="removeOverlaps"/> the ranges it overlaps are dropped first.</summary>
        public int Add(CellRange range, bool removeOverlaps)
        {
            if (removeOverlaps)
                list.RemoveAll(r => r.Intersects(range));
            range.grid = grid;
            list.Add(range);
            grid.OnModelChanged(false);
            return list.Count - 1;
        }

        public bool Contains(CellRange range)
        {
            return list.Contains(range);
        }

        public void Remove(CellRange range)
        {
            if (list.Remove(range))
                grid.OnModelChanged(false);
        }

        public void Clear()
        {
            list.Clear();
            grid.OnModelChanged(false);
        }

        /// <summary>The listed range that holds the cell, or null.</summary>
        internal CellRange? Find(int row, int col)
        {
            for (int i = list.Count - 1; i >= 0; i--)
                if (list[i].Contains(row, col))
                    return list[i];
            return null;
        }

        public IEnumerator<CellRange> GetEnumerator()
        {
            return list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return list.GetEnumerator();
        }
    }
}
