using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Layout;
using Calrivex.Lib.Olap.Data;
using C1.Win.C1FlexGrid;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using NUnit.Framework;

namespace Calrivex.Tests.Services
{
    public partial class ExcelWriterTests
    {
        /// <summary>
        /// A fresh writer saves a book with one empty sheet, in the file name's format, when the
        /// document is not a dashboard or when its grids belong to no report of the dashboard.
        /// </summary>
        [TestCase(false)]
        [TestCase(true)]
        public void GridsOfNoDashboardReportSaveAnEmptyBook(bool dashboard)
        {
            Report shown = SalesReport("Sales by product", false);
            ReportGroup group = new ReportGroup("Sales", 100) { SalesReport("Sales by year", false) };
            IPlayerDocument document = dashboard ? new DashBoard("Board", LayoutOrientationEnum.Vertical, new ReportGroupCollection { group }) : (IPlayerDocument)shown;
            var grids = new Dictionary<C1FlexGrid, Dictionary<Image, CellRange>> { { new C1FlexGrid { Tag = shown }, new Dictionary<Image, CellRange>() } };
            string path = Path.Combine(Path.GetTempPath(), "calrivex-" + Guid.NewGuid() + ".xlsx");
            try
            {
                new ExcelWriter().WriteToFile(document, path, grids);
                using (FileStream file = File.OpenRead(path))
                {
                    IWorkbook book = WorkbookFactory.Create(file);
                    Assert.That(book, Is.TypeOf<XSSFWorkbook>());
                    Assert.That(book.NumberOfSheets, Is.EqualTo(1));
                    Assert.That(book.GetSheetAt(0).PhysicalNumberOfRows, Is.EqualTo(0));
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// A table exported from its grid keeps each column's number format, as the grid shows
        /// it: Sales with two decimals, Qty with none.
        /// </summary>
        [Test]
        public void GridExportKeepsTheFormatOfEachColumn()
        {
            Report report = SalesReport("Sales by product", false);
            OlapTable table = (OlapTable)report.Data;
            C1FlexGrid grid = new C1FlexGrid { Tag = report };
            grid.Rows.Count = table.Rows.Count;
            grid.Cols.Count = table.Columns.Count;
            for (int y = 0; y < table.Rows.Count; y++)
                for (int x = 0; x < table.Columns.Count; x++)
                {
                    ValueItem value = table.Rows[y][x] as ValueItem;
                    grid[y, x] = value == null ? (object)table.Rows[y][x].ToString() : value.Value.ObjectValue;
                }
            grid.Cols[1].Format = "#,#0.00";
            grid.Cols[2].Format = "#,#0";
            string path = Path.Combine(Path.GetTempPath(), "calrivex-" + Guid.NewGuid() + ".xlsx");
            try
            {
                new ExcelWriter().WriteToFile(grid, report, path, new Dictionary<Image, CellRange>());
                using (FileStream file = File.OpenRead(path))
                {
                    ISheet sheet = WorkbookFactory.Create(file).GetSheetAt(0);
                    Assert.That(sheet.GetRow(2).GetCell(1).CellStyle.GetDataFormatString(), Is.EqualTo("#,#0.00"));
                    Assert.That(sheet.GetRow(2).GetCell(2).CellStyle.GetDataFormatString(), Is.EqualTo("#,#0"));
                }
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
