// Stand-in for Syncfusion XlsIO: worksheets, their cells and ranges, and the pictures put on them.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using Syncfusion.XlsIO.Implementation;

namespace Syncfusion.XlsIO
{
    public interface IWorksheet
    {
        IApplication Application { get; }
        IWorkbook Workbook { get; }
        string Name { get; set; }
        WorksheetVisibility Visibility { get; set; }
        bool IsGridLinesVisible { get; set; }
        /// <summary>Cells by one-based row and column: [row, column] or [row, column, lastRow, lastColumn].</summary>
        RangeIndexer Range { get; }
        Pictures Pictures { get; }
        Charts Charts { get; }
        void SetRowHeightInPixels(int row, double height);
        void SetColumnWidthInPixels(int column, int width);
        void AutofitColumn(int column);
    }

    public interface IRange
    {
        IWorksheet Worksheet { get; }
        int Row { get; }
        int Column { get; }
        int LastRow { get; }
        int LastColumn { get; }
        int Count { get; }
        string Text { get; set; }
        double Number { get; set; }
        object Value { get; set; }
        string Formula { get; set; }
        string NumberFormat { get; set; }
        string AddressLocal { get; }
        IStyle CellStyle { get; set; }
        void Merge();
        void BorderAround(ExcelLineStyle lineStyle, Color color);
    }

    /// <summary>The Range indexer of a sheet.</summary>
    public class RangeIndexer
    {
        private readonly WorksheetImpl sheet;

        internal RangeIndexer(WorksheetImpl sheet)
        {
            this.sheet = sheet;
        }

        public IRange this[int row, int column]
        {
            get { return new RangeImpl(sheet.Application, sheet, column, row, column, row); }
        }

        public IRange this[int row, int column, int lastRow, int lastColumn]
        {
            get { return new RangeImpl(sheet.Application, sheet, column, row, lastColumn, lastRow); }
        }
    }

    /// <summary>One cell's content and format.</summary>
    internal class Cell
    {
        public object Value;
        public string Formula;
        public CellFormat Style;
        public CellFormat Own = new CellFormat(null);
        public readonly ExcelLineStyle[] Borders = new ExcelLineStyle[4];
        public readonly Color[] BorderColors = new Color[4];

        public CellFormat Effective
        {
            get { return Own.Over(Style); }
        }

        public override string ToString()
        {
            if (Formula != null)
                return "=" + Formula;
            return Value == null ? "" : Convert.ToString(Value, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    /// <summary>Border sides in the order Cell.Borders keeps them.</summary>
    internal enum Side
    {
        Top,
        Bottom,
        Left,
        Right
    }

    internal class WorksheetImpl : IWorksheet
    {
        private readonly WorkbookImpl book;
        private string name;
        internal readonly Dictionary<long, Cell> Cells = new Dictionary<long, Cell>();
        internal readonly List<Rectangle> Merges = new List<Rectangle>();
        internal readonly Dictionary<int, double> RowHeights = new Dictionary<int, double>();
        internal readonly Dictionary<int, int> ColumnWidths = new Dictionary<int, int>();
        internal readonly HashSet<int> AutofitColumns = new HashSet<int>();
        private readonly Pictures pictures = new Pictures();
        private readonly Charts charts;

        public WorksheetImpl(WorkbookImpl book, string name)
        {
            this.book = book;
            this.name = name;
            Range = new RangeIndexer(this);
            charts = new Charts(this);
            IsGridLinesVisible = true;
        }

        public IApplication Application { get { return book.Application; } }
        public IWorkbook Workbook { get { return book; } }
        public RangeIndexer Range { get; private set; }
        public Pictures Pictures { get { return pictures; } }
        public Charts Charts { get { return charts; } }
        public WorksheetVisibility Visibility { get; set; }
        public bool IsGridLinesVisible { get; set; }

        public string Name
        {
            get { return name; }
            set
            {
                string old = name;
                name = value;
                if (old != value)
                    book.RenameReferences(old, value);
            }
        }

        internal WorkbookImpl Book { get { return book; } }
        internal int LastRow { get { return Cells.Count == 0 ? 0 : Cells.Keys.Max(k => (int) (k >> 20)); } }
        internal int LastColumn { get { return Cells.Count == 0 ? 0 : Cells.Keys.Max(k => (int) (k & 0xFFFFF)); } }

        public void SetRowHeightInPixels(int row, double height)
        {
            RowHeights[row] = height;
        }

        public void SetColumnWidthInPixels(int column, int width)
        {
            ColumnWidths[column] = width;
        }

        /// <summary>Sizes the column to its widest content when the book is written.</summary>
        public void AutofitColumn(int column)
        {
            AutofitColumns.Add(column);
        }

        internal Cell FindCell(int row, int column)
        {
            Cell cell;
            Cells.TryGetValue(((long) row << 20) | (uint) column, out cell);
            return cell;
        }

        internal Cell GetCell(int row, int column)
        {
            long key = ((long) row << 20) | (uint) column;
            Cell cell;
            if (!Cells.TryGetValue(key, out cell))
                Cells[key] = cell = new Cell();
            return cell;
        }

        /// <summary>The name as a formula writes it: quoted when it is not a plain word.</summary>
        internal static string QuoteName(string sheetName)
        {
            return Regex.IsMatch(sheetName, @"^[A-Za-z_][A-Za-z0-9_.]*$") ? sheetName : "'" + sheetName.Replace("'", "''") + "'";
        }

        internal void RenameReferences(string oldName, string newName)
        {
            var pattern = new Regex("('" + Regex.Escape(oldName.Replace("'", "''")) + "'|(?<![A-Za-z0-9_.'])" + Regex.Escape(oldName) + ")!",
                RegexOptions.IgnoreCase);
            foreach (var cell in Cells.Values.Where(c => c.Formula != null))
                cell.Formula = pattern.Replace(cell.Formula, QuoteName(newName) + "!");
        }
    }

    /// <summary>The pictures of a sheet, each anchored between two cells.</summary>
    public class Pictures : List<Pictures.Picture>
    {
        public class Picture
        {
            public int TopRow, LeftColumn, BottomRow, RightColumn;
            public Image Image;
        }

        /// <summary>Puts the image over the cells from (topRow, leftColumn) to (bottomRow, rightColumn), one-based.</summary>
        public Picture AddPicture(int topRow, int leftColumn, int bottomRow, int rightColumn, Image image)
        {
            var picture = new Picture { TopRow = topRow, LeftColumn = leftColumn, BottomRow = bottomRow, RightColumn = rightColumn, Image = image };
            Add(picture);
            return picture;
        }
    }

    /// <summary>The charts of a sheet.</summary>
    public class Charts : List<IChartShape>
    {
        private readonly WorksheetImpl sheet;

        internal Charts(WorksheetImpl sheet)
        {
            this.sheet = sheet;
        }

        public IChartShape Add()
        {
            var chart = new ChartShape(sheet, Count);
            Add(chart);
            return chart;
        }
    }
}
