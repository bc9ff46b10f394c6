// Stand-in for Syncfusion XlsIO: RangeImpl, a block of cells of one sheet and what can be written
// into it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;

namespace Syncfusion.XlsIO.Implementation
{
    public class RangeImpl : IRange
    {
        private readonly WorksheetImpl sheet;

        /// <summary>The cells from (firstRow, firstColumn) to (lastRow, lastColumn), one-based.</summary>
        public RangeImpl(IApplication application, object parent, int firstColumn, int firstRow, int lastColumn, int lastRow)
        {
            sheet = (WorksheetImpl) parent;
            Row = Math.Min(firstRow, lastRow);
            LastRow = Math.Max(firstRow, lastRow);
            Column = Math.Min(firstColumn, lastColumn);
            LastColumn = Math.Max(firstColumn, lastColumn);
        }

        public IWorksheet Worksheet { get { return sheet; } }
        public int Row { get; private set; }
        public int Column { get; private set; }
        public int LastRow { get; private set; }
        public int LastColumn { get; private set; }

        public int Count
        {
            get { return (LastRow - Row + 1) * (LastColumn - Column + 1); }
        }

        private IEnumerable<Cell> AllCells()
        {
            for (int r = Row; r <= LastRow; r++)
                for (int c = Column; c <= LastColumn; c++)
                    yield return sheet.GetCell(r, c);
        }

        private Cell First
        {
            get { return sheet.GetCell(Row, Column); }
        }

        public object Value
        {
            get { return First.Value; }
            set
            {
                foreach (var cell in AllCells())
                {
                    cell.Formula = null;
                    cell.Value = value is string || value == null ? value : (object) Convert.ToDouble(value, CultureInfo.InvariantCulture);
                }
            }
        }

        public string Text
        {
            get { return First.Formula != null ? "" : First.ToString(); }
            set { Value = value; }
        }

        public double Number
        {
            get { return First.Value is double ? (double) First.Value : 0; }
            set { Value = value; }
        }

        /// <summary>A formula with or without its leading '=', in the book's separators.</summary>
        public string Formula
        {
            get { return First.Formula == null ? null : "=" + First.Formula; }
            set
            {
                foreach (var cell in AllCells())
                {
                    cell.Value = null;
                    cell.Formula = value.StartsWith("=") ? value.Substring(1) : value;
                }
            }
        }

        public string NumberFormat
        {
            get { return First.Effective.NumberFormat; }
            set { CellStyle.NumberFormat = value; }
        }

        /// <summary>The A1 address of the range on its sheet, e.g. "B3" or "A1:C2".</summary>
        public string AddressLocal
        {
            get
            {
                string first = ColumnName(Column) + Row;
                return Count == 1 ? first : first + ":" + ColumnName(LastColumn) + LastRow;
            }
        }

        internal static string ColumnName(int column)
        {
            string name = "";
            for (; column > 0; column = (column - 1) / 26)
                name = (char) ('A' + (column - 1) % 26) + name;
            return name;
        }

        /// <summary>
        /// Reading gives the first cell's format; setting a named style makes every cell use it,
        /// and setting through the returned style changes only the cells of this range.
        /// </summary>
        public IStyle CellStyle
        {
            get { return new RangeStyle(this); }
            set
            {
                var named = value as CellFormat;
                var copied = named == null ? ((RangeStyle) value).Range.First.Effective : null;
                foreach (var cell in AllCells())
                {
                    cell.Style = named;
                    cell.Own = copied == null ? new CellFormat(null) : copied.Over(null);
                }
            }
        }

        /// <summary>Merges the range, together with any merged area it overlaps, into one area.</summary>
        public void Merge()
        {
            var area = Rectangle.FromLTRB(Column, Row, LastColumn + 1, LastRow + 1);
            foreach (var other in sheet.Merges.Where(m => m.IntersectsWith(area)).ToList())
            {
                area = Rectangle.Union(area, other);
                sheet.Merges.Remove(other);
            }
            if (area.Width * area.Height > 1)
                sheet.Merges.Add(area);
        }

        /// <summary>Draws a line of that style and colour around the outside of the range.</summary>
        public void BorderAround(ExcelLineStyle lineStyle, Color color)
        {
            for (int r = Row; r <= LastRow; r++)
                for (int c = Column; c <= LastColumn; c++)
                {
                    var cell = sheet.GetCell(r, c);
                    if (r == Row) SetBorder(cell, Side.Top, lineStyle, color);
                    if (r == LastRow) SetBorder(cell, Side.Bottom, lineStyle, color);
                    if (c == Column) SetBorder(cell, Side.Left, lineStyle, color);
                    if (c == LastColumn) SetBorder(cell, Side.Right, lineStyle, color);
                }
        }

        private static void SetBorder(Cell cell, Side side, ExcelLineStyle lineStyle, Color color)
        {
            cell.Borders[(int) side] = lineStyle;
            cell.BorderColors[(int) side] = color;
        }

        /// <summary>The style of a range: writes go to each of its cells.</summary>
        private class RangeStyle : IStyle, IFont
        {
            public readonly RangeImpl Range;

            public RangeStyle(RangeImpl range)
            {
                Range = range;
            }

            private CellFormat Read
            {
                get { return Range.First.Effective; }
            }

            private void Write(Action<CellFormat> set)
            {
                foreach (var cell in Range.AllCells())
                    set(cell.Own);
            }

            public string Name { get { return Range.First.Style == null ? "Normal" : Range.First.Style.Name; } }
            public Color Color { get { return Read.Color; } set { Write(f => f.Back = value); } }
            public IFont Font { get { return this; } }
            public ExcelHAlign HorizontalAlignment { get { return Read.HorizontalAlignment; } set { Write(f => f.HAlign = value); } }
            public ExcelVAlign VerticalAlignment { get { return Read.VerticalAlignment; } set { Write(f => f.VAlign = value); } }
            public string NumberFormat { get { return Read.NumberFormat; } set { Write(f => f.Format = value); } }
            public string FontName { get { return ((IFont) Read).FontName; } set { Write(f => f.Font_Name = value); } }
            public double Size { get { return ((IFont) Read).Size; } set { Write(f => f.Font_Size = value); } }
            public Color RGBColor { get { return ((IFont) Read).RGBColor; } set { Write(f => f.Font_Color = value); } }
        }
    }
}
