// Stand-in for Syncfusion XlsIO: the engine, its application and workbook list, and the enums
// ExcelWriter names.
using System;

namespace Syncfusion.XlsIO
{
    /// <summary>File format of a workbook: Excel 97-2003 (.xls) or Excel 2007 and later (.xlsx).</summary>
    public enum ExcelVersion
    {
        Excel97to2003,
        Excel2007
    }

    /// <summary>How SaveAs writes the book; the format itself follows the book's Version.</summary>
    public enum ExcelSaveType
    {
        SaveAsXLS
    }

    /// <summary>Content type of a book sent to a web response.</summary>
    public enum ExcelHttpContentType
    {
        CSV,
        Excel97,
        Excel2007
    }

    public enum ExcelHAlign
    {
        HAlignGeneral,
        HAlignLeft,
        HAlignCenter,
        HAlignRight
    }

    public enum ExcelVAlign
    {
        VAlignTop,
        VAlignCenter,
        VAlignBottom
    }

    public enum ExcelLineStyle
    {
        None,
        Thin,
        Medium,
        Thick
    }

    public enum WorksheetVisibility
    {
        Visible,
        Hidden
    }

    /// <summary>
    /// Owns the application through which workbooks are made. Dispose releases every book.
    /// </summary>
    public class ExcelEngine : IDisposable
    {
        private ApplicationImpl excel = new ApplicationImpl();

        public IApplication Excel
        {
            get { return excel; }
        }

        public void Dispose()
        {
            excel.Workbooks.Clear();
        }
    }

    public interface IApplication
    {
        Workbooks Workbooks { get; }
    }

    internal class ApplicationImpl : IApplication
    {
        private readonly Workbooks workbooks;

        public ApplicationImpl()
        {
            workbooks = new Workbooks(this);
        }

        public Workbooks Workbooks
        {
            get { return workbooks; }
        }
    }

    /// <summary>The books made by one application.</summary>
    public class Workbooks : System.Collections.Generic.List<IWorkbook>
    {
        private readonly IApplication application;

        internal Workbooks(IApplication application)
        {
            this.application = application;
        }

        /// <summary>Makes a book holding the given number of empty sheets, named Sheet1, Sheet2...</summary>
        public IWorkbook Create(int sheetCount)
        {
            var book = new WorkbookImpl(application);
            for (int i = 0; i < sheetCount; i++)
                book.Worksheets.Create();
            Add(book);
            return book;
        }
    }
}
