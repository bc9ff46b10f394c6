// Stand-in for Syncfusion XlsIO: the workbook, its sheet list and its named styles. The book is kept
// in memory; SaveAs hands it to NpoiWriter, which writes the real file.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;

namespace Syncfusion.XlsIO
{
    public interface IWorkbook
    {
        Worksheets Worksheets { get; }
        ExcelVersion Version { get; set; }
        Styles Styles { get; }
        int DisplayedTab { get; set; }
        void SetSeparators(char argumentSeparator, char decimalSeparator);
        void SaveAs(string fileName, ExcelSaveType saveType);
        void SaveAs(string fileName, HttpResponse response, ExcelHttpContentType contentType);
        void Close();
    }

    internal class WorkbookImpl : IWorkbook
    {
        private readonly Worksheets worksheets;
        private readonly Styles styles = new Styles();

        public WorkbookImpl(IApplication application)
        {
            Application = application;
            worksheets = new Worksheets(this);
            ArgumentSeparator = ',';
            DecimalSeparator = '.';
        }

        public IApplication Application { get; private set; }
        public Worksheets Worksheets { get { return worksheets; } }
        public ExcelVersion Version { get; set; }
        public Styles Styles { get { return styles; } }
        public int DisplayedTab { get; set; }
        internal char ArgumentSeparator { get; private set; }
        internal char DecimalSeparator { get; private set; }

        /// <summary>
        /// Sets the separators that formulas given to this book are written with; they are turned
        /// into the file's own ',' and '.' when the book is saved.
        /// </summary>
        public void SetSeparators(char argumentSeparator, char decimalSeparator)
        {
            ArgumentSeparator = argumentSeparator;
            DecimalSeparator = decimalSeparator;
        }

        public void SaveAs(string fileName, ExcelSaveType saveType)
        {
            File.WriteAllBytes(fileName, NpoiWriter.Write(this));
        }

        /// <summary>Sends the book to a web response as a download named fileName.</summary>
        public void SaveAs(string fileName, HttpResponse response, ExcelHttpContentType contentType)
        {
            byte[] data;
            switch (contentType)
            {
                case ExcelHttpContentType.Excel97:
                    response.ContentType = "application/vnd.ms-excel";
                    data = NpoiWriter.Write(this);
                    break;
                case ExcelHttpContentType.Excel2007:
                    response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    data = NpoiWriter.Write(this);
                    break;
                default:
                    response.ContentType = "text/csv";
                    data = Encoding.UTF8.GetBytes(ToCsv(worksheets[0]));
                    break;
            }
            response.ClearContent();
            response.AddHeader("Content-Disposition", "attachment; filename=\"" + fileName + "\"");
            response.BinaryWrite(data);
        }

        private static string ToCsv(IWorksheet sheet)
        {
            var impl = (WorksheetImpl) sheet;
            var sb = new StringBuilder();
            for (int r = 1; r <= impl.LastRow; r++)
            {
                var cells = new List<string>();
                for (int c = 1; c <= impl.LastColumn; c++)
                {
                    var cell = impl.FindCell(r, c);
                    string text = cell == null ? "" : cell.ToString();
                    cells.Add(text.IndexOfAny(new[] { ',', '"', '\n' }) >= 0 ? "\"" + text.Replace("\"", "\"\"") + "\"" : text);
                }
                sb.Append(string.Join(",", cells)).Append("\r\n");
            }
            return sb.ToString();
        }

        public void Close()
        {
            worksheets.Clear();
        }

        /// <summary>
        /// Points the sheet references in every formula of the book from oldName to newName, as
        /// Excel does when a sheet is renamed.
        /// </summary>
        internal void RenameReferences(string oldName, string newName)
        {
            foreach (WorksheetImpl sheet in worksheets)
                sheet.RenameReferences(oldName, newName);
        }
    }

    /// <summary>The sheets of a book, by position or by name.</summary>
    public class Worksheets : List<IWorksheet>
    {
        private readonly WorkbookImpl book;

        internal Worksheets(WorkbookImpl book)
        {
            this.book = book;
        }

        /// <summary>The sheet of that name (not case-sensitive), or null.</summary>
        public IWorksheet this[string name]
        {
            get { return this.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase)); }
        }

        /// <summary>Adds a sheet named SheetN with the first free N.</summary>
        public IWorksheet Create()
        {
            int n = Count + 1;
            while (this["Sheet" + n] != null)
                n++;
            var sheet = new WorksheetImpl(book, "Sheet" + n);
            Add(sheet);
            return sheet;
        }
    }

    /// <summary>The named styles of a book.</summary>
    public class Styles
    {
        private readonly Dictionary<string, IStyle> styles = new Dictionary<string, IStyle>();

        public bool Contains(string name)
        {
            return styles.ContainsKey(name);
        }

        public IStyle this[string name]
        {
            get { return styles[name]; }
        }

        public IStyle Add(string name)
        {
            var style = new CellFormat(name);
            styles.Add(name, style);
            return style;
        }
    }

    public interface IStyle
    {
        string Name { get; }
        Color Color { get; set; }
        IFont Font { get; }
        ExcelHAlign HorizontalAlignment { get; set; }
        ExcelVAlign VerticalAlignment { get; set; }
        string NumberFormat { get; set; }
    }

    public interface IFont
    {
        string FontName { get; set; }
        double Size { get; set; }
        Color RGBColor { get; set; }
    }

    /// <summary>
    /// A set of format values, each of which may be left unset. A named style holds them for the
    /// cells that use it; a cell holds only the values set on it directly, over its named style.
    /// </summary>
    internal class CellFormat : IStyle, IFont
    {
        public CellFormat(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
        public Color? Back;
        public string Font_Name;
        public double? Font_Size;
        public Color? Font_Color;
        public ExcelHAlign? HAlign;
        public ExcelVAlign? VAlign;
        public string Format;

        public Color Color { get { return Back ?? Color.Empty; } set { Back = value; } }
        public IFont Font { get { return this; } }
        public ExcelHAlign HorizontalAlignment { get { return HAlign ?? ExcelHAlign.HAlignGeneral; } set { HAlign = value; } }
        public ExcelVAlign VerticalAlignment { get { return VAlign ?? ExcelVAlign.VAlignBottom; } set { VAlign = value; } }
        public string NumberFormat { get { return Format ?? "General"; } set { Format = value; } }
        string IFont.FontName { get { return Font_Name ?? "Calibri"; } set { Font_Name = value; } }
        double IFont.Size { get { return Font_Size ?? 11; } set { Font_Size = value; } }
        Color IFont.RGBColor { get { return Font_Color ?? Color.Black; } set { Font_Color = value; } }

        /// <summary>The values of this set, with unset ones taken from under.</summary>
        public CellFormat Over(CellFormat under)
        {
            if (under == null)
                under = new CellFormat(null);
            return new CellFormat(Name)
            {
                Back = Back ?? under.Back,
                Font_Name = Font_Name ?? under.Font_Name,
                Font_Size = Font_Size ?? under.Font_Size,
                Font_Color = Font_Color ?? under.Font_Color,
                HAlign = HAlign ?? under.HAlign,
                VAlign = VAlign ?? under.VAlign,
                Format = Format ?? under.Format
            };
        }

        /// <summary>A text that is equal for equal values, to share one file style among cells.</summary>
        public string Key
        {
            get { return string.Join("|", Back, Font_Name, Font_Size, Font_Color, HAlign, VAlign, Format); }
        }
    }
}
