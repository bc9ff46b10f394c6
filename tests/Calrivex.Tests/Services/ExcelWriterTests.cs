using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Calrivex.Lib;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Core;
using Calrivex.Lib.Layout;
using Calrivex.Lib.Olap;
using Calrivex.Lib.Olap.Data;
using Calrivex.Tests.Olap;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using NUnit.Framework;

namespace Calrivex.Tests.Services
{
    /// <summary>
    /// ExcelWriter writing a report to a workbook that is read back with NPOI. The report holds the
    /// table of OlapTableTests: measures Sales and Qty, products A, B, C on the other axis; Sales
    /// of C is empty.
    /// </summary>
    [TestFixture]
    public partial class ExcelWriterTests
    {
        [OneTimeSetUp]
        public void StartEngine()
        {
            RENDARA.Start(null, null);
        }

        [OneTimeTearDown]
        public void StopEngine()
        {
            RENDARA.Stop();
        }

        /// <summary>
        /// The report with its result, measures on columns or (swapped, as the report's Swap axes
        /// does) on rows.
        /// </summary>
        private static Report SalesReport(string name, bool measuresOnRows)
        {
            Report report = new Report() { Name = name };
            report.Data = OlapTableTests.Table();
            if (measuresOnRows)
                report.SwapAxes();
            return report;
        }

        private static IWorkbook Write(IPlayerDocument document, string extension, bool fromGrid = false)
        {
            string path = Path.Combine(Path.GetTempPath(), "calrivex-" + Guid.NewGuid() + extension);
            try
            {
                if (fromGrid)
                    new ExcelWriter().WriteToFile(new C1.Win.C1FlexGrid.C1FlexGrid(), document, path, new Dictionary<Image, C1.Win.C1FlexGrid.CellRange>());
                else
                    new ExcelWriter().WriteToFile(document, path);
                using (FileStream file = File.OpenRead(path))
                    return WorkbookFactory.Create(file);
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>The sheet cell of a product (0..2) and a measure (0 Sales, 1 Qty).</summary>
        private static ICell Cell(ISheet sheet, bool measuresOnRows, int product, int measure)
        {
            return measuresOnRows ? sheet.GetRow(1 + measure).GetCell(1 + product) : sheet.GetRow(1 + product).GetCell(1 + measure);
        }

        private static int Fill(ICell cell)
        {
            XSSFColor color = ((XSSFCellStyle)cell.CellStyle).FillForegroundXSSFColor;
            return color == null ? 0 : (color.RGB[0] << 16) | (color.RGB[1] << 8) | color.RGB[2];
        }

        private static int Rgb(Color color)
        {
            return color.ToArgb() & 0xFFFFFF;
        }

        /// <summary>
        /// The report's table lands on one sheet named after the report: headers as text, numbers
        /// as numbers in the measure's format, the empty cell empty; .xls or .xlsx as the file
        /// name says.
        /// </summary>
        [TestCase(".xlsx")]
        [TestCase(".XLS")]
        public void WritesTheReportTableWithItsHeadersValuesAndFormats(string extension)
        {
            Report report = SalesReport("Sales by product", false);
            IWorkbook book = Write(report, extension);

            Assert.That(book.GetType(), Is.EqualTo(extension == ".xlsx" ? typeof(XSSFWorkbook) : typeof(HSSFWorkbook)));
            Assert.That(book.NumberOfSheets, Is.EqualTo(1));
            ISheet sheet = book.GetSheetAt(0);
            Assert.That(sheet.SheetName, Is.EqualTo("table_Sales by product"));
            OlapTable table = (OlapTable)report.Data;
            Assert.That(sheet.LastRowNum + 1, Is.EqualTo(table.Rows.Count));
            for (int y = 0; y < table.Rows.Count; y++)
            {
                Assert.That(sheet.GetRow(y).LastCellNum, Is.EqualTo(table.Columns.Count));
                for (int x = 0; x < table.Columns.Count; x++)
                {
                    ICell cell = sheet.GetRow(y).GetCell(x);
                    ValueItem value = table.Rows[y][x] as ValueItem;
                    if (value != null && value.Value.IsNumeric)
                        Assert.That(cell.NumericCellValue, Is.EqualTo(value.Value.DoubleValue), cell.Address.ToString());
                    else
                        Assert.That(cell.StringCellValue, Is.EqualTo(table.Rows[y][x].ToString()), cell.Address.ToString());
                }
            }
            Assert.That(sheet.GetRow(0).GetCell(1).StringCellValue, Is.EqualTo("Sales"));
            Assert.That(sheet.GetRow(3).GetCell(0).StringCellValue, Is.EqualTo("C"));
            Assert.That(sheet.GetRow(3).GetCell(1).StringCellValue, Is.Empty);
            Assert.That(sheet.GetRow(2).GetCell(1).CellStyle.GetDataFormatString(), Is.EqualTo("#,#0.00"));
            Assert.That(sheet.GetRow(2).GetCell(2).CellStyle.GetDataFormatString(), Is.EqualTo("#,#0"));
        }

        /// <summary>
        /// Exception highlighting is looked up by the measure of the cell (its column, or its row
        /// once the axes are swapped), and each measure keeps its own colours.
        /// </summary>
        [TestCase(false)]
        [TestCase(true)]
        public void ExceptionStylesFollowEachMeasure(bool measuresOnRows)
        {
            Report report = SalesReport("Sales by product", measuresOnRows);
            report.TableSettings.ExceptionStyles.Add(new QueryException("[Measures].[Sales]", 15, 15,
                new TableStyle() { BackColor = Color.Blue }, new TableStyle() { BackColor = Color.Red }, "Sales", false));
            report.TableSettings.ExceptionStyles.Add(new QueryException("[Measures].[Qty]", 3, 7,
                new TableStyle() { BackColor = Color.Yellow }, new TableStyle() { BackColor = Color.Lime }, "Qty", false));

            ISheet sheet = Write(report, ".xlsx").GetSheetAt(0);

            Assert.That(Fill(Cell(sheet, measuresOnRows, 0, 0)), Is.EqualTo(Rgb(Color.Blue)));
            Assert.That(Fill(Cell(sheet, measuresOnRows, 1, 0)), Is.EqualTo(Rgb(Color.Red)));
            Assert.That(Fill(Cell(sheet, measuresOnRows, 0, 1)), Is.EqualTo(Rgb(Color.Yellow)));
            Assert.That(Fill(Cell(sheet, measuresOnRows, 2, 1)), Is.EqualTo(Rgb(Color.Lime)));
        }

        /// <summary>
        /// In the Max/Min display the extremes are those of each measure: per column with measures
        /// on columns, per row with measures on rows.
        /// </summary>
        [TestCase(false)]
        [TestCase(true)]
        public void MaxMinMarksTheExtremesOfEachMeasure(bool measuresOnRows)
        {
            Report report = SalesReport("Sales by product", measuresOnRows);
            report.ResultDisplayMode = ResultDisplayModeEnum.MaxMin;
            report.TableSettings.MaxStyle.BackColor = Color.Red;
            report.TableSettings.MinStyle.BackColor = Color.Blue;
            report.TableSettings.DataStyle.BackColor = Color.White;

            ISheet sheet = Write(report, ".xlsx").GetSheetAt(0);

            Assert.That(Fill(Cell(sheet, measuresOnRows, 0, 0)), Is.EqualTo(Rgb(Color.Blue)));
            Assert.That(Fill(Cell(sheet, measuresOnRows, 1, 0)), Is.EqualTo(Rgb(Color.Red)));
            Assert.That(Fill(Cell(sheet, measuresOnRows, 1, 1)), Is.EqualTo(Rgb(Color.Blue)));
            Assert.That(Fill(Cell(sheet, measuresOnRows, 2, 1)), Is.EqualTo(Rgb(Color.Red)));
        }

        /// <summary>
        /// A report shown with its chart gets a chart sheet drawn from a hidden sheet whose formulas
        /// point at the chart measure's cells of the table sheet, in its column or in its row.
        /// </summary>
        [TestCase(false)]
        [TestCase(true)]
        public void ChartDrawsFromAHiddenSheetLinkedToTheMeasureCells(bool measuresOnRows)
        {
            Report report = SalesReport("Sales by product", measuresOnRows);
            report.Mode = VisualizationModeEnum.TableAndGraph;
            report.GraphMeasures.Add((MeasureItem)"[Measures].[Sales]");

            IWorkbook book = Write(report, ".xlsx");

            Assert.That(book.NumberOfSheets, Is.EqualTo(3));
            Assert.That(book.GetSheetName(0), Is.EqualTo("table_Sales by product"));
            Assert.That(book.IsSheetHidden(1), Is.True);
            Assert.That(book.GetSheetName(2), Is.EqualTo("chart_Sales by product"));
            List<XSSFChart> charts = ((XSSFSheet)book.GetSheetAt(2)).GetDrawingPatriarch().GetCharts();
            Assert.That(charts, Has.Count.EqualTo(1));
            XDocument chart = XDocument.Load(charts[0].GetPackagePart().GetInputStream());
            XNamespace ns = "http://schemas.openxmlformats.org/drawingml/2006/chart";
            // The products name the series (measures on columns) or the categories (on rows).
            string[] labels = (measuresOnRows ? chart.Descendants(ns + "cat").First().Descendants(ns + "v") : chart.Descendants(ns + "ser").Select(s => s.Element(ns + "tx")))
                .Select(e => e.Value).ToArray();
            Assert.That(labels, Is.EqualTo(new[] { "A", "B", "C" }));

            ISheet links = book.GetSheetAt(1);
            IFormulaEvaluator evaluator = book.GetCreationHelper().CreateFormulaEvaluator();
            Func<int, int, object> linked = (r, c) =>
            {
                CellValue v = evaluator.Evaluate(links.GetRow(r).GetCell(c));
                return v.CellType == CellType.Numeric ? (object)v.NumberValue : v.StringValue;
            };
            if (measuresOnRows)
                Assert.That(new[] { linked(1, 0), linked(1, 1), linked(1, 2) }, Is.EqualTo(new object[] { "Sales", 10.5, 20.0 }));
            else
                Assert.That(new[] { linked(0, 1), linked(1, 1), linked(2, 1) }, Is.EqualTo(new object[] { "Sales", 10.5, 20.0 }));
        }

        /// <summary>
        /// A pie (GraphType 1) labels each slice with the product whose value it shows: the hidden
        /// sheet keeps the table's order A, B, C, as the labels do.
        /// </summary>
        [Test]
        public void PieSlicesShowTheValuesOfTheirLabels()
        {
            Report report = SalesReport("Sales by product", false);
            report.Mode = VisualizationModeEnum.TableAndGraph;
            report.GraphMeasures.Add((MeasureItem)"[Measures].[Sales]");
            report.Settings.GetValue<IGenericConfiguration>("GraphSettings").SetValue("GraphType", 1);

            IWorkbook book = Write(report, ".xlsx");

            XSSFChart chart = ((XSSFSheet)book.GetSheetAt(2)).GetDrawingPatriarch().GetCharts()[0];
            XDocument xml = XDocument.Load(chart.GetPackagePart().GetInputStream());
            XNamespace ns = "http://schemas.openxmlformats.org/drawingml/2006/chart";
            Assert.That(xml.Descendants(ns + "cat").First().Descendants(ns + "v").Select(e => e.Value), Is.EqualTo(new[] { "A", "B", "C" }));
            ISheet links = book.GetSheetAt(1);
            IFormulaEvaluator evaluator = book.GetCreationHelper().CreateFormulaEvaluator();
            Assert.That(new[] { 1, 2, 3 }.Select(r => evaluator.Evaluate(links.GetRow(r).GetCell(0)).StringValue), Is.EqualTo(new[] { "A", "B", "C" }));
            Assert.That(evaluator.Evaluate(links.GetRow(1).GetCell(1)).NumberValue, Is.EqualTo(10.5));
        }

        /// <summary>
        /// A stacked bar chosen in the graph settings (GraphType 2 with ShowStacked, as the ribbon
        /// and the designer store it) is exported as a stacked column chart, also when the table
        /// is taken from the grid (a table shown with mini charts).
        /// </summary>
        [TestCase(false)]
        [TestCase(true)]
        public void StackedBarIsExportedStacked(bool fromGrid)
        {
            Report report = SalesReport("Sales by product", false);
            report.Mode = VisualizationModeEnum.TableAndGraph;
            report.GraphMeasures.Add((MeasureItem)"[Measures].[Sales]");
            report.Settings.GetValue<IGenericConfiguration>("GraphSettings").SetValue("GraphType", 2);
            report.Settings.GetValue<IGenericConfiguration>("GraphSettings").SetValue("ShowStacked", true);

            IWorkbook book = Write(report, ".xlsx", fromGrid);

            XSSFChart chart = ((XSSFSheet)book.GetSheetAt(2)).GetDrawingPatriarch().GetCharts()[0];
            XDocument xml = XDocument.Load(chart.GetPackagePart().GetInputStream());
            XNamespace ns = "http://schemas.openxmlformats.org/drawingml/2006/chart";
            Assert.That(xml.Descendants(ns + "grouping").First().Attribute("val").Value, Is.EqualTo("stacked"));
        }

        /// <summary>
        /// A chart whose largest value is in the thousands labels its value axis in thousands
        /// ("K"): 250000 reads 250.00 K, not 0.25 K.
        /// </summary>
        [Test]
        public void ChartAxisShowsThousandsAsK()
        {
            Report report = SalesReport("Sales by product", false);
            report.Mode = VisualizationModeEnum.TableAndGraph;
            report.GraphMeasures.Add((MeasureItem)"[Measures].[Sales]");
            ((ValueItem)((OlapTable)report.Data).Rows[2][1]).Value = new OlapValue(250000.0);

            IWorkbook book = Write(report, ".xlsx");

            XSSFChart chart = ((XSSFSheet)book.GetSheetAt(2)).GetDrawingPatriarch().GetCharts()[0];
            XDocument xml = XDocument.Load(chart.GetPackagePart().GetInputStream());
            XNamespace ns = "http://schemas.openxmlformats.org/drawingml/2006/chart";
            string format = xml.Descendants(ns + "valAx").Single().Element(ns + "numFmt").Attribute("formatCode").Value;
            // One comma after the digits scales by a thousand (two by a million).
            Assert.That(format, Is.EqualTo("0.00, \"K\""));
        }

        /// <summary>
        /// Each report of a dashboard gets its own table sheet: a long name is cut to 18 characters
        /// and a name already taken gets a number.
        /// </summary>
        [Test]
        public void DashboardReportsOfOneNameGetSheetsOfTheirOwn()
        {
            ReportGroup group = new ReportGroup("Sales", 100);
            group.Add(SalesReport("Sales by product and year", false));
            group.Add(SalesReport("Sales by product and year", true));
            DashBoard board = new DashBoard("Board", LayoutOrientationEnum.Vertical, new ReportGroupCollection { group });
            PlayerReport.GenerateKeys(board);

            IWorkbook book = Write(board, ".xlsx");

            Assert.That(book.NumberOfSheets, Is.EqualTo(2));
            Assert.That(book.GetSheetName(0), Is.EqualTo("table_Sales by product a"));
            Assert.That(book.GetSheetName(1), Is.EqualTo("table_Sales by product a1"));
            Assert.That(book.GetSheetAt(0).GetRow(2).GetCell(1).NumericCellValue, Is.EqualTo(20));
            Assert.That(book.GetSheetAt(1).GetRow(1).GetCell(2).NumericCellValue, Is.EqualTo(20));
        }
    }
}
