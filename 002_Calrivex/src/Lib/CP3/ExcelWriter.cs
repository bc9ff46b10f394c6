/*
 * Builds Excel workbooks with Syncfusion XlsIO from OLAP reports and dashboards, starting either
 * from a report's result table or from the FlexGrid that shows it, and saves them to a file path
 * or to the current HTTP response. Each report goes through the same sequence. First a table sheet
 * is written with styles, values, SUM/AVERAGE/percent formulas and merges. Then, unless the report
 * shows only a table, one or two data sheets of reference formulas are built from a TableReference
 * transform, and a chart sheet draws its series from them. All sheets share the workbook in
 * activeBook, and isFirstSheet lets the first sheet requested reuse the book's initial sheet.
 * Formulas join their arguments with ';', which relies on CreateWorksheet setting that separator
 * before any formula is written.
 */
using C1.Win.C1FlexGrid;
using Calrivex.Lib.Extensions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using Syncfusion.XlsIO;
using Syncfusion.XlsIO.Implementation;
using Calrivex.Lib.Olap.Data;
using System.Windows.Forms;
using Calrivex.Lib.Core;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Olap.Structure;

namespace Calrivex.Lib.CP3
{
    /// <summary>
    /// The writer is used to create xls(x) documents from a report or dashboard containing both the table and chart.
    /// </summary>
    public class ExcelWriter
    {
        /// <summary>
        /// Workbook that every write method draws on. PrepareDocument and WriteDocument replace it
        /// with a fresh one-sheet book. The FlexGrid path creates it only while it is still null,
        /// so repeated grid calls keep adding sheets to the same book.
        /// </summary>
        private IWorkbook activeBook;
        /// <summary>
        /// XlsIO application taken from the engine in the constructor; its Workbooks collection
        /// creates every book this writer uses.
        /// </summary>
        private IApplication application;

        /// <summary>
        /// Owns the XlsIO resources for the writer's whole life. SaveToWeb disposes it after
        /// sending the book, so a writer that has served a web download cannot write another
        /// document.
        /// </summary>
        private ExcelEngine engine;

        /// <summary>
        /// Used only for the download name in SaveToWeb. The Version setter keeps it in step: "xls"
        /// for Excel97to2003 and "xlsx" for Excel2007.
        /// </summary>
        private string extension = "xls";

        /// <summary>
        /// True until the first sheet is requested. CreateWorksheet and both chart writers then
        /// take Worksheets[0], the sheet Workbooks.Create(1) already made, instead of creating a
        /// new one. After that first use the flag stays false for the rest of the writer's life.
        /// </summary>
        private bool isFirstSheet = true;

        /// <summary>
        /// Version applied to the workbook in WriteDocument, and read by SaveToWeb to pick the HTTP
        /// content type.
        /// </summary>
        private ExcelVersion version = ExcelVersion.Excel97to2003;

        /// <summary>
        /// Sets up the writer.
        /// </summary>
        public ExcelWriter()
        {
            // Every workbook this writer creates comes from this one engine and its application.
            engine = new ExcelEngine();
            application = engine.Excel;
        }

        /// <summary>
        /// Gets or sets the format version. Can be Excel 97 ('xls') or Excel 2007/2010 ('xlsx').
        /// </summary>
        public ExcelVersion Version
        {
            get
            {
                return version;
            }
            set
            {
                // Only the two listed versions change the extension. Any other ExcelVersion is
                // still stored, but the previous extension is kept, and SaveToWeb then falls back
                // to the CSV content type.
                version = value;
                if (version == ExcelVersion.Excel97to2003)
                    extension = "xls";
                else if (version == ExcelVersion.Excel2007)
                    extension = "xlsx";
            }
        }

        /// <summary>
        /// Adds a functoin aggregated by a 'bottom' position - meaning adding to next row below to a data table.
        /// </summary>
        /// <param name="function"></param>
        /// <param name="worksheet"></param>
        /// <param name="table"></param>
        /// <param name="row"></param>
        /// <param name="column"></param>
        public static void AddFunctionBottom(string function, IWorksheet worksheet, OlapTable table, int row,
            int column)
        {
            // With measures across the columns, every data cell of a column belongs to one
            // measure, so the total is one contiguous range over the data block. Example:
            // HeaderRowCount 2 and DataRowCount 5 give minRow 2 and maxRow 7. For zero-based
            // column 3 the references are D3 and D7, giving =SUM(D3:D7). XlsIO ranges are 1-based,
            // which is why minRow gets +1 while maxRow, already one past the last zero-based data
            // row, does not.
            if (table.MeasureLocation == MeasureLocation.Columns || table.MeasureLocation == MeasureLocation.Filter)
            {
                int minRow = table.HeaderRowCount;
                int maxRow = table.DataRowCount + minRow;

                string refMinA1 = worksheet.Range[minRow + 1, column + 1].AddressLocal;
                string refMaxA1 = worksheet.Range[maxRow, column + 1].AddressLocal;

                worksheet.Range[row + 1, column + 1].Formula = "=" + function + "(" + refMinA1 + ":" + refMaxA1 + ")";

                // The cast expects the target table cell to hold a ValueItem; SetTableData calls
                // this only for such cells. An empty format leaves the number format that the
                // cell's style gave it.
                string format = ((ValueItem) table.Rows[row][column]).FormatString;
                if (!String.IsNullOrEmpty(format))
                {
                    worksheet.Range[row + 1, column + 1].CellStyle.NumberFormat = format;
                }
            }
            else if (table.MeasureLocation == MeasureLocation.Rows)
            {
                int global = 0;
                // Each result row below the data block stands for one measure, in the order of
                // AllMeasureUniqueNames. Example: HeaderRowCount 2 and DataRowCount 6 make row 9
                // index 1, the second measure. The row must fall inside that list.
                global = row - (table.HeaderRowCount + table.DataRowCount);

                string muname = table.AllMeasureUniqueNames[global];

                // Find format for this measure. if no, leave blank
                string format = "";
                if (table.MeasureFormats.ContainsKey(muname))
                {
                    format = table.MeasureFormats[muname];
                }

                // Get all rows with this measure
                List<int> measureRows = table.RowsForMeasure(muname);

                List<string> columnRangesA1 = new List<string>();
                // The rows of one measure are scattered among the row members, so each is
                // referenced as a single cell of this column rather than as one range.
                foreach (int measRow in measureRows)
                {
                    string a1ref = worksheet.Range[measRow + 1, column + 1].AddressLocal;
                    columnRangesA1.Add(a1ref);
                }

                // Add all the cells in a sum. "Excel;" Excel uses braket (,) - we reformat it as semi-colon here (;) - correct by Excel Export worker
                if (columnRangesA1.Count > 0)
                {
                    // Builds =FUNC(a;b;c), with ';' between arguments as CreateWorksheet set on
                    // the workbook. Example: measure rows 3, 5 and 7 in zero-based column 3 give
                    // =SUM(D4;D6;D8). When the measure has no rows, nothing is written and the
                    // cell stays empty.
                    string formulaRow = "=" + function + "(";
                    for (int i = 0; i < columnRangesA1.Count; i++)
                    {
                        formulaRow += columnRangesA1[i];
                        if (i < columnRangesA1.Count - 1)
                        {
                            formulaRow += ";";
                        }
                    }
                    formulaRow += ")";

                    worksheet.Range[row + 1, column + 1].Formula = formulaRow;

                    // Format the cell
                    if (!String.IsNullOrEmpty(format))
                    {
                        // Format the cell
                        worksheet.Range[row + 1, column + 1].CellStyle.NumberFormat = format;
                    }
                }
            }
        }

        /// <summary>
        /// Adds a function aggregated by a 'right' position - meaning adds to next column to the right to a data table.
        /// </summary>
        /// <param name="function"></param>
        /// <param name="worksheet"></param>
        /// <param name="table"></param>
        /// <param name="row"></param>
        /// <param name="column"></param>
        public static void AddFunctionRight(string function, IWorksheet worksheet, OlapTable table, int row,
            int column)
        {
            // Mirror of AddFunctionBottom with rows and columns swapped. With measures across the
            // columns, each result column right of the data block stands for one measure, chosen
            // by its offset from HeaderColumnCount + DataColumnCount. Example: 1 header column and
            // 4 data columns make column 6 index 1, the second measure.
            if (table.MeasureLocation == MeasureLocation.Columns || table.MeasureLocation == MeasureLocation.Filter)
            {
                int global = 0;
                global = column - (table.HeaderColumnCount + table.DataColumnCount);

                var muname = table.AllMeasureUniqueNames[global];

                // find format for this measure. if no, leave blank
                string format = "";
                if (table.MeasureFormats.ContainsKey(muname))
                {
                    format = table.MeasureFormats[muname];
                }

                // find all columns with this measure
                var measureCols = table.ColumnsForMeasure(muname);

                // create a1 refs
                List<string> a1refs = new List<string>();
                // Each column that carries the measure is referenced in this row as a separate
                // cell. Example: columns 1 and 3 in zero-based row 4 give B5 and D5, joined below
                // as =SUM(B5;D5).
                foreach (var measCol in measureCols)
                {
                    var a1ref = worksheet.Range[row + 1, measCol + 1].AddressLocal;
                    a1refs.Add(a1ref);
                }

                if (a1refs.Count > 0)
                {
                    string formulaRow = "=" + function + "(";
                    // all in sum. excel uses braket (,) - we reformat it as semi-colon here (;) - correct by excel worker
                    for (int i = 0; i < a1refs.Count; i++)
                    {
                        formulaRow += a1refs[i];
                        if (i < a1refs.Count - 1)
                        {
                            formulaRow += ";";
                        }
                    }
                    formulaRow += ")";

                    // set formula and format
                    worksheet.Range[row + 1, column + 1].Formula = formulaRow;

                    if (!String.IsNullOrEmpty(format))
                    {
                        worksheet.Range[row + 1, column + 1].CellStyle.NumberFormat = format;
                    }
                }
            }
            else if (table.MeasureLocation == MeasureLocation.Rows)
            {
                // With measures in rows, the whole row belongs to one measure, so the total spans
                // the data columns. Example: HeaderColumnCount 1 and DataColumnCount 4 give minCol
                // 1 and maxCol 5. For zero-based row 2 the references are B3 and E3, producing
                // =SUM(B3:E3).
                int minCol = table.HeaderColumnCount;
                int maxCol = table.DataColumnCount + minCol;

                string refMinA1 = worksheet.Range[row + 1, minCol + 1].AddressLocal;
                string refMaxA1 = worksheet.Range[row + 1, maxCol].AddressLocal;

                worksheet.Range[row + 1, column + 1].Formula = "=" + function + "(" + refMinA1 + ":" + refMaxA1 + ")";

                string format = ((ValueItem) table.Rows[row][column]).FormatString;
                if (!String.IsNullOrEmpty(format))
                {
                    worksheet.Range[row + 1, column + 1].CellStyle.NumberFormat = format;
                }
            }
        }

        /// <summary>
        /// Adds a percent aggregated by a 'bottom' position - meaning adds to next row below to a data table.
        /// </summary>
        /// <param name="worksheet"></param>
        /// <param name="table"></param>
        /// <param name="row"></param>
        /// <param name="column"></param>
        public static void AddPercentInSeriesBottom(IWorksheet worksheet, OlapTable table, int row, int column)
        {
            // With measures in columns or as a filter, a bottom cell under a column only covers
            // one measure, so the percent cell is written as a plain SUM of that column.
            if (table.MeasureLocation == MeasureLocation.Columns || table.MeasureLocation == MeasureLocation.Filter)
            {
                // Simple sums
                AddFunctionBottom("SUM", worksheet, table, row, column);
            }
            else if (table.MeasureLocation == MeasureLocation.Rows)
            {
                // We need to calculate a "sum filter"
                string filterForm = "";

                int global = 0;
                // With measures in rows, the result row picks its measure as in AddFunctionBottom.
                // The cell then holds this column's share of that measure's total over all data
                // columns.
                global = row - (table.HeaderRowCount + table.DataRowCount);

                var muname = table.AllMeasureUniqueNames[global];

                var measureRows = table.RowsForMeasure(muname);
                int minCol = table.HeaderColumnCount;
                int maxCol = table.DataColumnCount + minCol;

                // The denominator has one SUM per measure row across all data columns. These are
                // added together and wrapped in parentheses so the division applies to the whole
                // total. Example: measure rows 3 and 5 with 1 header and 4 data columns give
                // (SUM(B4:E4) + SUM(B6:E6)).
                filterForm += "(";
                for (int i = 0; i < measureRows.Count; i++)
                {
                    var refMinA1Local = worksheet.Range[measureRows[i] + 1, minCol + 1].AddressLocal;
                    var refMaxA1Local = worksheet.Range[measureRows[i] + 1, maxCol].AddressLocal;

                    filterForm += "SUM(" + refMinA1Local + ":" + refMaxA1Local + ")";
                    if (i < measureRows.Count - 1)
                    {
                        filterForm += " + ";
                    }
                }
                filterForm += ")";

                // The numerator takes this column's cells in the same measure rows, e.g.
                // SUM(C4;C6) for zero-based column 2. The whole formula becomes SUM(C4;C6) /
                // (SUM(B4:E4) + SUM(B6:E6)), shown as a percentage with two decimals.
                string percentForm = "SUM(";
                for (int i = 0; i < measureRows.Count; i++)
                {
                    int currentRow = measureRows[i];
                    percentForm += worksheet.Range[currentRow + 1, column + 1].AddressLocal;
                    if (i < measureRows.Count - 1)
                    {
                        percentForm += ";";
                    }
                }

                percentForm += ")";

                string formula = percentForm + " / " + filterForm;

                worksheet.Range[row + 1, column + 1].Formula = formula;
                worksheet.Range[row + 1, column + 1].CellStyle.NumberFormat = "0.00%";
            }
        }

        /// <summary>
        /// Adds a percent aggregated by a 'right' position - meaning adds to next column to the right to a data table.
        /// </summary>
        /// <param name="worksheet"></param>
        /// <param name="table"></param>
        /// <param name="row"></param>
        /// <param name="column"></param>
        public static void AddPercentInSeriesRight(IWorksheet worksheet, OlapTable table, int row, int column)
        {
            // With measures in columns, the result column picks its measure by its offset, as in
            // AddFunctionRight. The cell holds this row's share of that measure's total over all
            // data rows.
            if (table.MeasureLocation == MeasureLocation.Columns || table.MeasureLocation == MeasureLocation.Filter)
            {
                // We need to get the actual number of the global measure for the column
                // We need to calculate a "sum filter"
                string filterForm = "";

                int global = 0;
                global = column - (table.HeaderColumnCount + table.DataColumnCount);

                var muname = table.AllMeasureUniqueNames[global];

                var measureCols = table.ColumnsForMeasure(muname);
                int minRow = table.HeaderRowCount;
                int maxRow = table.DataRowCount + minRow;

                // The denominator has one SUM per measure column over the data rows. Example:
                // measure columns 1 and 3, with HeaderRowCount 2 and DataRowCount 5, give
                // (SUM(B3:B7) + SUM(D3:D7)).
                filterForm += "(";
                for (int i = 0; i < measureCols.Count; i++)
                {
                    var refMinA1Local = worksheet.Range[minRow + 1, measureCols[i] + 1].AddressLocal;
                    var refMaxA1Local = worksheet.Range[maxRow, measureCols[i] + 1].AddressLocal;

                    filterForm += "SUM(" + refMinA1Local + ":" + refMaxA1Local + ")";
                    if (i < measureCols.Count - 1)
                    {
                        filterForm += " + ";
                    }
                }
                filterForm += ")";

                // The numerator takes this row's cells in the same measure columns; for zero-based
                // row 4 that is SUM(B5;D5). The cell reads SUM(B5;D5) / (SUM(B3:B7) + SUM(D3:D7)),
                // formatted as 0.00%.
                string percentForm = "SUM(";
                for (int i = 0; i < measureCols.Count; i++)
                {
                    int currentCol = measureCols[i];
                    percentForm += worksheet.Range[row + 1, currentCol + 1].AddressLocal;
                    if (i < measureCols.Count - 1)
                    {
                        percentForm += ";";
                    }
                }

                percentForm += ")";

                string formula = percentForm + " / " + filterForm;

                worksheet.Range[row + 1, column + 1].Formula = formula;
                worksheet.Range[row + 1, column + 1].CellStyle.NumberFormat = "0.00%";
            }
            else if (table.MeasureLocation == MeasureLocation.Rows)
            {
                // With measures in rows, a right-hand result cell spans only one measure's row, so
                // it is a plain SUM.
                AddFunctionRight("SUM", worksheet, table, row, column);
            }
        }

        /// <summary>
        /// Gets "true" Excel column name, as A-Z, AA-AZ, etc.
        /// </summary>
        /// <param name="columnNumberOneBased"></param>
        /// <returns></returns>
        public string GetStandardExcelColumnName(int columnNumberOneBased)
        {
            // Splits the zero-based index into a leading letter (dividend / 26, where 0 means no
            // letter) and a trailing letter (dividend % 26, where 0 is 'A'). Examples: 1 gives a
            // space plus 'A', trimmed to "A"; 27 gives quotient 1 and remainder 0, "AA"; 53 gives
            // "BA". The result has at most two letters.
            int dividend = columnNumberOneBased - 1;
            string columnName;
            char AA, ZZ;

            int modulo = ((dividend) / 26);
            int added = ((dividend) % 26);

            modulo += 64;
            added += 65;

            // A quotient of 0 becomes 64, just below 'A'. In that case a space is used, and Trim
            // removes it to give single-letter names.
            if (modulo > 64)
                AA = (char) modulo;
            else
                AA = (char) ' ';

            ZZ = (char) added;

            columnName = AA + "" + ZZ;

            return columnName.Trim();
        }

        /// <summary>
        /// Initializes and prepares the writer/document to create an Excel document in a given format version's file format.
        /// </summary>
        /// <param name="doc">Input document (Dashboard or Report)</param>
        /// <param name="version">XlsIO - Can be Excel 97 ('xls') or Excel 2007/2010 ('xlsx').</param>
        public void PrepareDocument(IPlayerDocument doc, ExcelVersion version)
        {
            // Starts a new one-sheet book and drops any book the writer held. Nothing is saved
            // here; the file WriteToFile saves the book after this returns. A document that is
            // neither a dashboard nor a report leaves the book empty.
            activeBook = application.Workbooks.Create(1);
            activeBook.Version = version;

            if (doc is DashBoard)
            {
                DashBoard dash = doc as DashBoard;
                // Each dashboard report adds its own table sheet and, when charted, its data and
                // chart sheets, in the order of dash.Reports.
                foreach (Report r in dash.Reports)
                {
                    WriteReport(r, true);
                }
            }
            else if (doc is Report)
            {
                WriteReport(doc as Report, false);
            }
        }

        /// <summary>
        /// Used internally in a report output to Excel to link a chart's datasheet to values in data source.
        /// </summary>
        /// <param name="report"></param>
        /// <param name="tableReference"></param>
        /// <param name="tableSheet"></param>
        /// <param name="isSecondTransform"></param>
        /// <returns></returns>
        public IWorksheet WriteChartTable(Report report, TableReference tableReference, IWorksheet tableSheet,
            bool isSecondTransform)
        {
            // Every TableReference item becomes one formula cell that points back into tableSheet,
            // so the chart follows the table's values instead of holding its own numbers. The
            // report's Data must be an OlapTable.
            var rep = report.Data as OlapTable;

            var book = activeBook;
            // In the WriteReport and FlexGrid flows, the table sheet has already taken the book's
            // first sheet, so this sheet is newly created.
            IWorksheet dataSheet = CreateWorksheet(null);

            // Rows stay in table order, as the charts label them: no exported type is a true bar
            // (code 2 is exported as columns, and code 1 is the pie, not a bar).
            bool barc = false;
            bool pie = false;
            if (report.GraphSettings.GraphType == 5)
                pie = true;

            int rstop = 0;
            int cstop = 0;

            // Row count of the chart block. Example: measures in columns, one graph measure, 12
            // table rows and 2 subtotal rows give 10. Several graph measures give their count plus
            // the transform's header rows.
            if (rep.MeasureInColumn)
            {
                if (report.GraphMeasures.Count == 1)
                {
                    // One measure - do not count rows with header measure name. Uses the one above...
                    rstop = rep.Rows.Count - rep.subRows.Keys.Count;
                }
                else
                {
                    rstop = report.GraphMeasures.Count + tableReference.HeaderRows;
                }
            }
            else
            {
                // Measures are in rows - or no measure
                if (report.GraphMeasures.Count == 1)
                {
                    rstop = rep.RowsForMeasure(report.GraphMeasures[0].UniqueName).Count + tableReference.HeaderRows -
                            rep.subRows.Keys.Count;
                }
                else
                {
                    rstop = report.GraphMeasures.Count + tableReference.HeaderRows;
                }
            }

            // Each item maps one source cell or block of tableSheet to a zero-based DestinationRow
            // and DestinationColumn on the data sheet, shifted by one for XlsIO.
            foreach (TableReferenceItem tri in tableReference)
            {
                int rowOff = tri.DestinationRow;

                if (!isSecondTransform && report.GraphMeasures.Count > 1 &&
                    rep.MeasureLocation == MeasureLocation.Rows)
                {
                    barc = false;
                }

                if (tri.DestinationRow >= tableReference.HeaderRows && barc)
                {
                    // we need to "rotate" the output for bars - which are "reverse" in OLAP browsers - then
                    // header rows - so we do substract the destination rows to fit graphing logic of excel
                    rowOff = (rstop - tri.DestinationRow) + tableReference.HeaderRows - 1;
                }

                // Copy items become a plain cross-sheet reference. Example: a sheet named Sheet1
                // with SourceColumnStart 2 and SourceRowStart 4 gives =Sheet1!C5. The reference
                // uses the sheet's name at this moment, because WriteReport names the sheets only
                // after all of a report's sheets exist.
                if (tri.ReferenceFunction == TableReferenceFunction.Copy)
                {
                    string stringCol = GetStandardExcelColumnName(tri.SourceColumnStart + 1);
                    string sref = "=" + tableSheet.Name + "!" + stringCol + (tri.SourceRowStart + 1);

                    dataSheet.Range[rowOff + 1, tri.DestinationColumn + 1].Formula = sref;
                }
                else if (tri.ReferenceFunction == TableReferenceFunction.Sum)
                {
                    // Sum items total a source block, from its start cell to its end cell, into
                    // one destination cell.
                    string stringCol = GetStandardExcelColumnName(tri.SourceColumnStart + 1);
                    string stringColEnd = GetStandardExcelColumnName(tri.SourceColumnEnd + 1);

                    string sref = "=SUM(" + tableSheet.Name + "!" + stringCol + (tri.SourceRowStart + 1) + ":" +
                                  stringColEnd + tri.SourceRowEnd + ")";

                    dataSheet.Range[rowOff + 1, tri.DestinationColumn + 1].Formula = sref;
                }
            }

            return dataSheet;
        }

        /// <summary>
        /// Writes and saves a document to a Stweam on the server.
        /// </summary>
        /// <param name="doc"><see cref="IPlayerDocument"/> - which can be a report or a dashboard</param>
        /// <param name="version">Excel file version - 1 is Excel 2003 (.xls), 2 is Excel 2007/2010 (.xlsx)</param>
        public void WriteDocument(IPlayerDocument doc, int version)
        {
            // The book is created as Excel 97 and then set to the chosen version. A version of 1
            // selects .xls and 2 selects .xlsx; any other number keeps the writer's current
            // Version.
            activeBook = application.Workbooks.Create(1);
            activeBook.Version = ExcelVersion.Excel97to2003;

            if (version == 1)
            {
                this.Version = ExcelVersion.Excel97to2003;
            }
            else if (version == 2)
            {
                this.Version = ExcelVersion.Excel2007;
            }

            activeBook.Version = this.Version;

            // Unlike PrepareDocument, an unknown document type returns before anything is sent, so
            // no download happens.
            if (doc is DashBoard)
            {
                DashBoard dash = doc as DashBoard;
                foreach (Report r in dash.Reports)
                {
                    WriteReport(r, true);
                }
            }
            else if (doc is Report)
            {
                WriteReport(doc as Report, false);
            }
            else
            {
                return;
            }

            // Opens the book on its first tab, which in these flows is the first report's table
            // sheet.
            activeBook.DisplayedTab = 0;

            // SaveToWeb streams the book into the current HTTP response, closes it, disposes the
            // engine and ends the response. This call must therefore be the writer's last use.
            SaveToWeb(doc);
        }

        /// <summary>
        /// Writes just a report chart (datasheet and chart object to a worksheet), using a full report definition.
        /// </summary>
        /// <param name="report"></param>
        /// <param name="dataSheet"></param>
        /// <param name="tableReference"></param>
        /// <returns></returns>
        public IWorksheet WriteReportChart(Report report, IWorksheet dataSheet, TableReference tableReference)
        {
            // Sets the default chart area. Columns start after the transform's header columns, and
            // rows start after the table's header rows. Both end at the largest destination row
            // and column the transform wrote. GraphType 1 is drawn as pies, one chart per column.
            int colStart = tableReference.HeaderColumns;
            int rowStart = (report.Data as OlapTable).HeaderRowCount;

            int colEnd = tableReference.MaxDestinationColumn;
            int rowEnd = tableReference.MaxDestinationRow;

            if (report.GraphSettings.GraphType == 1)
            {
                return WriteReportChartPie(report, dataSheet, tableReference, rowStart, rowEnd, colStart, colEnd);
            }

            return WriteReportChart(report, dataSheet, tableReference, rowStart, rowEnd, colStart, colEnd);
        }

        /// <summary>
        /// Writes just a report chart (datasheet and chart object to a worksheet,
        /// using a report definition combined with row/column sub-selections.
        /// </summary>
        /// <param name="report"></param>
        /// <param name="dataSheet"></param>
        /// <param name="tableReference"></param>
        /// <param name="rowStart"></param>
        /// <param name="rowEnd"></param>
        /// <param name="colStart"></param>
        /// <param name="colEnd"></param>
        /// <returns></returns>
        public IWorksheet WriteReportChart(Report report, IWorksheet dataSheet, TableReference tableReference,
            int rowStart, int rowEnd,
            int colStart, int colEnd)
        {
            // Pies are handed off before any shared setup, since the pie writer manages its own
            // sheet, series and labels.
            if (report.GraphSettings.GraphType == 1)
            {
                return WriteReportChartPie(report, dataSheet, tableReference, rowStart, rowEnd, colStart, colEnd);
            }

            var book = activeBook;
            IWorksheet chartSheet = null;

            var rep = report.Data as OlapTable;

            string categoryRange = "=";

            for (int i = colStart; i <= colEnd; i++)
            {
                categoryRange += dataSheet.Name + "!$" + GetStandardExcelColumnName(i + 1) + "$1";
                if (i != colEnd)
                    categoryRange += ";";
            }

            // The chart only lands on the first sheet if nothing has used it yet. In the report
            // flows the table sheet already has, so each chart normally gets a new sheet.
            if (isFirstSheet)
            {
                isFirstSheet = false;

                chartSheet = activeBook.Worksheets[0];
            }
            else
            {
                chartSheet = activeBook.Worksheets.Create();
            }

            // Create a chart. Make distinction between the two "versions", non-combined and combined, where we want legend for all the lines

            IChartShape chart = null;

            // The chart starts as clustered columns. ConvertChartType then sets each series' type
            // from GraphType, so the final type is decided per series.
            chart = chartSheet.Charts.Add();
            chart.ChartType = ExcelChartType.Column_Clustered;

            // Colors are taken from the named schema by a running index, so the nth series drawn
            // gets the nth schema color.
            var seriesManager = new ColorSchemaManager();
            var series = seriesManager.GetSchema(report.GraphSettings.SchemaName);
            int colorIndex = 0;

            // With one measure, or when ShowMeasurePair is set, the series are data-sheet rows and
            // the chart is titled by the first measure. Several measures without that flag go to
            // the else branch, where each row is one measure.
            if (report.GraphMeasures.Count == 1 || report.GraphSettings.ShowMeasurePair)
            {
                chart.ChartTitle = report.GraphMeasures[0].Caption;

                int xmin = colStart;
                int ymin = rowStart;

                int xmax = colEnd;
                int ymax = rowEnd;

                if (rep.MeasureLocation == MeasureLocation.Columns || rep.MeasureLocation == MeasureLocation.Filter)
                {
                    // Every row from rowStart to rowEnd becomes a series over data-sheet columns
                    // colStart to colEnd, all zero-based and shifted by one. Rows that are
                    // subtotal keys in subRows are skipped and do not use up a color.
                    for (int y = ymin; y <= ymax; y++)
                    {
                        if (rep.subRows.Keys.Contains(y)) continue;

                        var serie1 = chart.Series.Add();
                        serie1.Values = dataSheet.Range[y + 1, xmin + 1, y + 1, xmax + 1];

                        // The series name joins the row's member captions with " | "; for example,
                        // North and Retail give "North | Retail".
                        var captions = rep.GetRowMembers(y);
                        serie1.Name = CreateLabel(captions);

                        ConvertChartType(serie1, report.GraphSettings);

                        // GraphType 0 (line) and 5 (radar) are drawn as lines, so the schema color
                        // goes to the line with a medium weight. Other types fill their areas with
                        // it.
                        if (report.GraphSettings.GraphType == 0 || report.GraphSettings.GraphType == 5)
                        {
                            serie1.SerieFormat.LineProperties.LineColor = series.GetColorForIndex(colorIndex);
                            serie1.SerieFormat.LineProperties.LineWeight = ExcelChartLineWeight.Medium;
                        }
                        else
                            serie1.SerieFormat.AreaProperties.ForegroundColor = series.GetColorForIndex(colorIndex);

                        // When the legend is on, value labels are turned off on every data point
                        // of the series.
                        if (report.GraphSettings.Legend.Enabled)
                        {
                            foreach (IChartDataPoint dp in serie1.DataPoints)
                            {
                                dp.DataLabels.IsValue = false;
                            }
                        }

                        colorIndex++;
                    }
                }
                else
                {
                    // measures are in rows
                    for (int y = ymin; y <= ymax; y++)
                    {
                        // With measures in rows, the y-th chart row is matched to the (y -
                        // rowStart)-th table row of the first graph measure. So rowEnd - rowStart
                        // + 1 must not exceed the count RowsForMeasure returns. Example: rowStart
                        // 2 and measure rows 3, 5, 7 name the row y = 3 after table row 5.
                        var serie1 = chart.Series.Add();
                        serie1.Values = dataSheet.Range[y + 1, xmin + 1, y + 1, xmax + 1];

                        var rows = rep.RowsForMeasure(report.GraphMeasures[0].UniqueName);
                        var theRow = rows[y - ymin];
                        serie1.Name = CreateLabel(rep.GetRowMembers(theRow));

                        if (report.GraphSettings.GraphType == 0 || report.GraphSettings.GraphType == 5)
                        {
                            serie1.SerieFormat.LineProperties.LineColor = series.GetColorForIndex(colorIndex);
                            serie1.SerieFormat.LineProperties.LineWeight = ExcelChartLineWeight.Medium;
                        }
                        else
                            serie1.SerieFormat.AreaProperties.ForegroundColor = series.GetColorForIndex(colorIndex);

                        ConvertChartType(serie1, report.GraphSettings);

                        if (report.GraphSettings.Legend.Enabled)
                        {
                            foreach (IChartDataPoint dp in serie1.DataPoints)
                            {
                                dp.DataLabels.IsValue = true;
                            }
                        }

                        colorIndex++;
                    }
                }

                // Applies background, gridline and legend settings using the table's overall
                // maximum. The common CopySettings call further down runs again for every branch.
                CopySettings(chart, report.GraphSettings, rep.GetMaxValue());
            }
            else
            {
                // With several measures, the title lists every caption separated by ", ". Each
                // data-sheet row from rowStart takes the next measure's caption, so the range must
                // not have more rows than GraphMeasures.
                string chartTitle = "";

                for (int x = 0; x < report.GraphMeasures.Count; x++)
                {
                    chartTitle += report.GraphMeasures[x].Caption;

                    if (x < report.GraphMeasures.Count - 1)
                    {
                        chartTitle += ", ";
                    }
                }

                chart.ChartTitle = chartTitle;

                int xmin = colStart;
                int ymin = rowStart;

                int xmax = colEnd;
                int ymax = rowEnd;

                int mesind = 0;
                for (int y = ymin; y <= ymax; y++)
                {
                    var serie1 = chart.Series.Add();
                    serie1.Values = dataSheet.Range[y + 1, xmin + 1, y + 1, xmax + 1];

                    serie1.Name = report.GraphMeasures[mesind].Caption;
                    // This branch sets only the area color, whatever the graph type.
                    serie1.SerieFormat.AreaProperties.ForegroundColor = series.GetColorForIndex(colorIndex);

                    ConvertChartType(serie1, report.GraphSettings);

                    if (report.GraphSettings.Legend.Enabled)
                    {
                        foreach (IChartDataPoint dp in serie1.DataPoints)
                        {
                            dp.DataLabels.IsValue = true;
                        }
                    }

                    colorIndex++;
                    mesind++;
                }
            }

            
            // Check for what aclually to apply as category labels
            if (rep.MeasureLocation == MeasureLocation.Columns || rep.MeasureLocation == MeasureLocation.Filter)
            {
                // Category labels are attached to the first series only, so at least one series
                // must exist. With measures in columns, the labels are the joined member captions
                // of each table column carrying the first graph measure, in the order
                // ColumnsForMeasure returns.
                var cats = new List<object>();

                foreach (int ids in rep.ColumnsForMeasure(report.GraphMeasures[0].UniqueName))
                {
                    var i = ids;

                    var captions = rep.GetColumnMembers(i);
                    cats.Add(CreateLabel(captions));
                }

                chart.Series[0].EnteredDirectlyCategoryLabels = cats.ToArray();
            }
            else
            {
                // With measures in rows, every data column is a category, labelled by its joined
                // member captions.
                var cats = new List<object>();

                foreach (int ids in rep.DataColumns)
                {
                    var i = ids;

                    var captions = rep.GetColumnMembers(i);
                    cats.Add(CreateLabel(captions));
                }

                chart.Series[0].EnteredDirectlyCategoryLabels = cats.ToArray();
            }


            var cr = new RangeImpl(dataSheet.Application, dataSheet, colStart + 1, 1, colEnd + 1, 1);

            // Copy settings last because of populating chart with values is on later certain chart types
            CopySettings(chart, report.GraphSettings, rep.GetMaxValue());

            // Scales the value axis to the largest value among all graph measures, found by a
            // running maximum that starts at 0. SetChartAxisFormat then replaces the format
            // CopySettings just set. Example: maxima 900 and 2,500,000 give a format showing 2.50
            // M.
            double maxV = 0;

            foreach (Member meas in report.GraphMeasures)
            {
                string muname = meas.UniqueName;
                double mValue = (report.Data as OlapTable).GetMaxValue(muname);
                if (mValue > maxV)
                {
                    maxV = mValue;
                }
            }

            chart.PrimaryValueAxis.NumberFormat = this.SetChartAxisFormat(maxV);


            // Overlap bar charts
            if (report.GraphSettings.GraphType == 2 && chart.Series[0].SerieType == ExcelChartType.Column_Stacked)
            {
                chart.Series[0].SerieFormat.CommonSerieOptions.Overlap = 50;
            }

            return chartSheet;
        }


        public IWorksheet WriteReportChartPie(Report report, IWorksheet dataSheet, TableReference tableReference,
            int rowStart, int rowEnd,
            int colStart, int colEnd)
        {
            // Draws one pie per data-sheet column from colStart to colEnd, all on one sheet. Each
            // pie's slices are that column's rows from rowStart to rowEnd.
            var book = activeBook;
            IWorksheet chartSheet = null;

            var rep = report.Data as OlapTable;

            string categoryRange = "=";

            for (int i = colStart; i <= colEnd; i++)
            {
                categoryRange += dataSheet.Name + "!$" + GetStandardExcelColumnName(i + 1) + "$1";
                if (i != colEnd)
                    categoryRange += ";";
            }

            if (isFirstSheet)
            {
                isFirstSheet = false;

                chartSheet = activeBook.Worksheets[0];
            }
            else
            {
                chartSheet = activeBook.Worksheets.Create();
            }

            // Create a chart. Make distinction between the two "versions", non-combined and combined, where we want legend for all the lines
            var seriesManager = new ColorSchemaManager();
            var series = seriesManager.GetSchema(report.GraphSettings.SchemaName);

            // Sets the layout. Each pie is a square of width units, placed on a grid colNum pies
            // wide, with a 5% gap between positions.
            int statOffset = 0;
            int width = 300;
            int colNum = 4;

            int xmin = colStart;
            int ymin = rowStart;

            int xmax = colEnd;
            int ymax = rowEnd;

            bool shouldUseLine = false;

            if (rep.MeasureLocation == MeasureLocation.Columns || rep.MeasureLocation == MeasureLocation.Filter)
            {
                for (int x = xmin; x <= xmax; x++)
                {
                    IChartShape chart = null;

                    chart = chartSheet.Charts.Add();
                    chart.ChartType = ExcelChartType.Pie; // or 3-d

                    // Maps the data-sheet column back to its source table column, so the pie can
                    // be titled with that column's member captions joined by " | ".
                    int a = tableReference.GetSourceColumn(x);
                    var components = rep.GetColumnMembers(a);
                    var combinedTitle = "";
                    for (var i = 0; i < components.Length; i++)
                    {
                        combinedTitle += components[i];

                        if (i < components.Length - 1)
                        {
                            combinedTitle += " | ";
                        }
                    }
                    chart.ChartTitle = combinedTitle;

                    var serie1 = chart.Series.Add();
                    serie1.Values = dataSheet.Range[ymin + 1, x + 1, ymax + 1, x + 1];

                    serie1.SerieFormat.CommonSerieOptions.FirstSliceAngle = 90;

                    // The offset from colStart divided by colNum gives the pie's grid row, and the
                    // remainder gives its grid column. Example: offset 5 with colNum 4 and width
                    // 300 gives row 1, column 1, so Left and Top are both (int)(1 * 300 * 1.05) =
                    // 315.
                    var ax = x - colStart;

                    var stringColOffset = ax / colNum;
                    var stringOffsetLeft = ax % colNum;


                    chart.Height = width;
                    chart.Width = width;

                    chart.Left = (int) (stringOffsetLeft * width * 1.05);
                    chart.Top = (int) (stringColOffset * width * 1.05);

                    // Slices are colored from the end of the schema backwards. With 4 values,
                    // slice 0 gets color 3 and slice 3 gets color 0.
                    int valueCount = serie1.Values.Count;
                    for (int counter = 0; counter < valueCount; counter++)
                    {
                        chart.Series[0].DataPoints[counter].DataFormat.AreaProperties.ForegroundColor =
                            series.GetColorForIndex(valueCount - counter - 1);
                    }

                    var cats = new List<object>();
                    // With one graph measure, each table data row is a slice label. With several
                    // measures, the slices are the measures, labelled by caption.
                    if (report.GraphMeasures.Count == 1)
                    {
                        // One measure - do not count rows with header measure name. Uses the one above...

                        foreach (var i in rep.DataRows)
                        {
                            var l = i;
                            var captions = rep.GetRowMembers(l);
                            cats.Add(CreateLabel(captions));
                        }
                    }
                    else
                    {
                        // Many measures written horizontally as "data" - why the captions are no longer available this route...
                        foreach (Member me in report.GraphMeasures)
                        {
                            var caption = me;
                            cats.Add(CreateLabel(new string[] { caption.Caption }));
                        }
                    }

                    object[] ftta = null;
                    try
                    {
                        ftta = cats.ToArray();
                    }
                    catch
                    {
                    }

                    // Labels are assigned only when at least one exists, so an empty list leaves
                    // the pie without category labels.
                    if (ftta != null && ftta.Count() > 0)
                    {
                        chart.Series[0].EnteredDirectlyCategoryLabels = ftta;
                    }

                    // A maximum of 0 makes CopySettings leave the value-axis format alone. Its
                    // gridline block also tolerates the library's unsupported-gridlines error.
                    CopySettings(chart, report.GraphSettings, 0);
                }
            }
            else if (rep.MeasureLocation == MeasureLocation.Rows)
            {
                // With measures in rows, layout and colors are the same. Single-measure labels
                // come from the rows holding that measure, and labels are assigned even when the
                // list is empty.
                for (int x = xmin; x <= xmax; x++)
                {
                    IChartShape chart = null;

                    chart = chartSheet.Charts.Add();
                    chart.ChartType = ExcelChartType.Pie; // or 3-d

                    var serie1 = chart.Series.Add();
                    serie1.Values = dataSheet.Range[ymin + 1, x + 1, ymax + 1, x + 1];
                    serie1.SerieFormat.CommonSerieOptions.FirstSliceAngle = 90;

                    int a = tableReference.GetSourceColumn(x);
                    var components = rep.GetColumnMembers(a);
                    var combinedTitle = "";
                    for (var i = 0; i < components.Length; i++)
                    {
                        combinedTitle += components[i];

                        if (i < components.Length - 1)
                        {
                            combinedTitle += " | ";
                        }
                    }
                    chart.ChartTitle = combinedTitle;


                    var ax = x - colStart;

                    var stringColOffset = ax / colNum;
                    var stringOffsetLeft = ax % colNum;


                    chart.Height = width;
                    chart.Width = width;

                    chart.Left = (int) (stringOffsetLeft * width * 1.05);
                    chart.Top = (int) (stringColOffset * width * 1.05);

                    int valueCount = serie1.Values.Count;
                    for (int counter = 0; counter < valueCount; counter++)
                    {
                        chart.Series[0].DataPoints[counter].DataFormat.AreaProperties.ForegroundColor =
                            series.GetColorForIndex(valueCount - counter - 1);
                    }

                    // Check for what actually to apply as category labels
                    var cats = new List<object>();
                    if (report.GraphMeasures.Count == 1)
                    {
                        // One measure - do not count rows with header measure name. Uses the one above...
                        foreach (var i in rep.RowsForMeasure(report.GraphMeasures[0].UniqueName))
                        {
                            var l = i;
                            var captions = rep.GetRowMembers(l);
                            cats.Add(CreateLabel(captions));
                        }
                    }
                    else
                    {
                        // Many measures written horizontally as "data"
                        foreach (Member me in report.GraphMeasures)
                        {
                            var caption = me;

                            cats.Add(CreateLabel(new string[] { caption.Caption }));
                        }
                    }

                    chart.Series[0].EnteredDirectlyCategoryLabels = cats.ToArray();

                    CopySettings(chart, report.GraphSettings, 0);
                }
            }
            // Any other measure location returns the sheet without charts.
            return chartSheet;
        }

        /// <summary>
        /// Writes just a report table (data sheet alone) to a worksheet.
        /// </summary>
        /// <param name="report"></param>
        /// <returns></returns>
        public IWorksheet WriteReportTable(Report report)
        {
            var book = activeBook;

            // Takes the next sheet first, so in the report flow the first report's table uses the
            // book's initial sheet.
            IWorksheet dataSheet = CreateWorksheet(null);

            // We need to check if graphtype is set - and the double-check idea - and assume what the actual value should be.
            report.GraphSettings.GraphType =
                report.Settings.GetValue<IGenericConfiguration>("GraphSettings").GetValue<int>("GraphType");
            // Copies GraphType and ShowStacked from the stored settings into GraphSettings before
            // anything else. WriteReport tests GraphType after this call to decide whether to
            // chart, and ConvertChartType reads ShowStacked.
            bool toStack =
                report.Settings.GetValue<IGenericConfiguration>("GraphSettings").GetValue<bool>("ShowStacked");

            report.Settings.GetValue<IGenericConfiguration>("GraphSettings").SetValue("Offset", 0);
            report.GraphSettings.ShowStacked = toStack;

            // A report that has not been run is executed here so Data is filled. Data must be an
            // OlapTable for the casts below.
            if (report.Data == null)
            {
                report.Execute();
            }
            // The rows are written from a copy. The members assigned next are read from the
            // report's own table, so the copy carries its hierarchies, measure formats and
            // location, subtotal map, calculated rows and columns, plus the report's display mode.
            var table = report.Data.Copy() as OlapTable;

            // Setup copied/cloned table to accept configuration using set of options.
            table.ColumnHierarchies = (report.Data as OlapTable).ColumnHierarchies;
            table.RowHierarchies = (report.Data as OlapTable).RowHierarchies;

            table.MeasureFormats = (report.Data as OlapTable).MeasureFormats;
            table.MeasureLocation = (report.Data as OlapTable).MeasureLocation;

            table.subRows = (report.Data as OlapTable).subRows;

            table.CalculatedColumns = (report.Data as OlapTable).CalculatedColumns;
            table.CalculatedRows = (report.Data as OlapTable).CalculatedRows;

            table.ResultDisplayMode = report.ResultDisplayMode;

            // Styles are applied before data because assigning a named style to a cell replaces
            // its number format. If styles came second, the formats SetTableData writes would be
            // lost. Merges and autofit come last, once the text is in place.
            SetTableStyles(report, dataSheet, table);
            SetTableData(dataSheet, table);
            MergeCells(dataSheet, table);

            // Autofit runs over every table column, result columns included, using 1-based
            // indexes.
            for (int i = 0; i < table.Columns.Count; i++)
            {
                dataSheet.AutofitColumn(i + 1);
            }

            return dataSheet;
        }

        /// <summary>
        /// Writes and saves a document to an output file in a file version according to extension.
        /// </summary>
        /// <param name="doc"><see cref="IPlayerDocument"/></param>
        /// <param name="filePath"></param>
        public void WriteToFile(IPlayerDocument doc, string filePath)
        {
            // Only a path ending in .xlsx, in any letter case, selects Excel 2007; every other
            // path is written as Excel 97.
            ExcelVersion version = filePath.ToLower().EndsWith(".xlsx") ? ExcelVersion.Excel2007 : ExcelVersion.Excel97to2003;

            PrepareDocument(doc, version);

            // The same save type is passed for both versions; the book's Version was set from the
            // extension in PrepareDocument.
            activeBook.SaveAs(filePath, ExcelSaveType.SaveAsXLS);
        }

        // Private methods:

        private static void SetTableData(IWorksheet worksheet, OlapTable table)
        {
            // We could just set the value in worksheet.Range[x+1, y+1].Value = table.Rows[x][y] - but we do want to differentiate
            // between values, labels and (later) more... - so we treat this as separate "formats" - to compare with
            // the concept of GridStyles in OLE - Provider grids. 

            // Create measures with a sum/subtotal...
            for (int x = 0; x < table.DataColumnCount + table.HeaderColumnCount; x++)
            {
                // Counts the subtotal rows already passed in this column and restarts at 0 for
                // each column. Subtotal ranges further down are shifted by this count.
                int counter = 0;
                for (int y = 0; y < table.DataRowCount + table.HeaderRowCount; y++)
                {
                    var ensta = string.Format("{0} - {1}", y, x);
                    // Cells are written by kind: ValueItems become numbers, text or SUM formulas,
                    // and everything else becomes its text.
                    if (table.Rows[y][x] is ValueItem)
                    {
                        string format = ((ValueItem) table.Rows[y][x]).FormatString;

                        // Rows that are keys in subRows are subtotal rows, and they get formulas
                        // instead of their stored value.
                        if (table.subRows.Keys.Contains(y))
                        {
                            var subRow = table.subRows[y];

                            // A subtotal with no children sums its own member rows, StartRow to
                            // EndRow, moved down one row for each earlier subtotal. Example: with
                            // counter 0, StartRow 2 and EndRow 4 in column D give =SUM(D3:D5). A
                            // later subtotal with counter 1, StartRow 5 and EndRow 6 gives
                            // =SUM(D7:D8).
                            if (subRow.children.Count == 0)
                            {
                                string rangeMin =
                                    worksheet.Range[subRow.StartRow + 1 + counter, x + 1].AddressLocal;
                                string rangeMax = worksheet.Range[subRow.EndRow + 1 + counter, x + 1].AddressLocal;

                                worksheet.Range[y + 1, x + 1].Formula = "=SUM(" + rangeMin + ":" + rangeMax + ")";

                                // Check for format
                                
                                if (!String.IsNullOrEmpty(format))
                                {
                                    worksheet.Range[y + 1, x + 1].CellStyle.NumberFormat = format;
                                }
                            }
                            else
                            {
                                // Sum subtotals...
                                string sumfunc = "SUM(";
                                // A subtotal with children adds up the children's own subtotal
                                // cells, referencing child i at 1-based row EndRow + 2 + i.
                                // Example: children ending at rows 4 and 6 in column D give
                                // SUM(D6;D9).
                                for (int i = 0; i < subRow.children.Count; i++)
                                {
                                    var a = subRow.children[i];
                                    sumfunc += worksheet.Range[a.EndRow + 2 + i, x + 1].AddressLocal;

                                    if (i + 1 < subRow.children.Count)
                                    {
                                        sumfunc += ";";
                                    }
                                }
                                sumfunc += ")";

                                worksheet.Range[y + 1, x + 1].Formula = sumfunc;

                                // Check for format

                                if (!String.IsNullOrEmpty(format))
                                {
                                    worksheet.Range[y + 1, x + 1].CellStyle.NumberFormat = format;
                                }
                            }

                            counter++; //only counted on only actual "breaks"...
                        }
                        else
                        {
                            // Plain value cells: numeric values are written as numbers, using
                            // TransformedValue when present and Value otherwise, and take that
                            // value's own format. Non-numeric values are written as text.
                            var i = (ValueItem) table.Rows[y][x];
                            if (((ValueItem) table.Rows[y][x]).Value.IsNumeric)
                            {
                                //Value - or transformed value
                                OlapValue ox = i.TransformedValue;
                                if (ox == null)
                                {
                                    ox = i.Value;
                                }
                                worksheet.Range[y + 1, x + 1].Number = ox.DoubleValue;

                                // Check for format
                                format = null;
                                format = ox.FormatString;
                                if (!String.IsNullOrEmpty(format))
                                {
                                    worksheet.Range[y + 1, x + 1].CellStyle.NumberFormat = format;
                                }
                            }
                            else
                            {
                                worksheet.Range[y + 1, x + 1].Text = i.Value.ToString();
                            }
                        }
                    }
                    else
                    {
                        // LabelItems and any other objects are written as text; an empty string
                        // stays empty.
                        string m = table.Rows[y][x].ToString();
                        worksheet.Range[y + 1, x + 1].Text = string.IsNullOrEmpty(m) ? string.Empty : m;
                    }
                }
            }

            // Add value sums bottom
            if (table.Rows.Count > table.HeaderRowCount + table.DataRowCount)
            {
                // Rows below the data block are result rows. Their ValueItems become formulas
                // chosen by ResultDisplayMode: SUM for SumsBoth and SumsBottom, AVERAGE for
                // Average, and a share for PercentInSeries and PercentInSet. Other modes write the
                // stored value with its format.
                for (int x = 0; x < table.Columns.Count; x++)
                {
                    for (int y = table.HeaderRowCount + table.DataRowCount; y < table.Rows.Count; y++)
                    {
                        if (table.Rows[y][x] is LabelItem)
                        {
                            var m = table.Rows[y][x].ToString();
                            worksheet.Range[y + 1, x + 1].Text = string.IsNullOrEmpty(m) ? string.Empty : m;
                        }
                        else if (table.Rows[y][x] is ValueItem)
                        {
                            if (table.ResultDisplayMode == ResultDisplayModeEnum.SumsBoth ||
                                table.ResultDisplayMode == ResultDisplayModeEnum.SumsBottom)
                            {
                                AddFunctionBottom("SUM", worksheet, table, y, x);
                            }
                            else if (table.ResultDisplayMode == ResultDisplayModeEnum.Average)
                            {
                                AddFunctionBottom("AVERAGE", worksheet, table, y, x);
                            }
                            else if (table.ResultDisplayMode == ResultDisplayModeEnum.PercentInSeries ||
                                     table.ResultDisplayMode == ResultDisplayModeEnum.PercentInSet)
                            {
                                AddPercentInSeriesBottom(worksheet, table, y, x);
                            }
                            else
                            {
                                var i = (ValueItem) table.Rows[y][x];
                                OlapValue ox = i.TransformedValue;
                                if (ox == null)
                                {
                                    ox = i.Value;
                                }
                                worksheet.Range[y + 1, x + 1].Number = ox.DoubleValue;

                                // Check for format
                                string format = null;
                                format = ox.FormatString;
                                if (!String.IsNullOrEmpty(format))
                                {
                                    worksheet.Range[y + 1, x + 1].CellStyle.NumberFormat = format;
                                }
                            }
                        }
                    }
                }
            }

            // Add value sums rights
            if (table.Columns.Count > table.HeaderColumnCount + table.DataColumnCount)
            {
                // Result columns to the right get the matching right-hand formulas. This pass runs
                // second over every row, so a corner cell below and right of the data ends up with
                // the right-hand formula.
                for (int y = 0; y < table.Rows.Count; y++)
                {
                    for (int x = table.HeaderColumnCount + table.DataColumnCount; x < table.Columns.Count; x++)
                    {
                        if (table.Rows[y][x] is LabelItem)
                        {
                            var m = table.Rows[y][x].ToString();
                            worksheet.Range[y + 1, x + 1].Text = string.IsNullOrEmpty(m) ? string.Empty : m;
                        }
                        else if (table.Rows[y][x] is ValueItem)
                        {
                            if (table.ResultDisplayMode == ResultDisplayModeEnum.SumsBoth ||
                                table.ResultDisplayMode == ResultDisplayModeEnum.SumsRight)
                            {
                                AddFunctionRight("SUM", worksheet, table, y, x);
                            }
                            else if (table.ResultDisplayMode == ResultDisplayModeEnum.Average)
                            {
                                AddFunctionRight("AVERAGE", worksheet, table, y, x);
                            }
                            else if (table.ResultDisplayMode == ResultDisplayModeEnum.PercentInSeries ||
                                     table.ResultDisplayMode == ResultDisplayModeEnum.PercentInSet)
                            {
                                AddPercentInSeriesRight(worksheet, table, y, x);
                            }
                            else
                            {
                                var i = (ValueItem) table.Rows[y][x];
                                OlapValue ox = i.TransformedValue;
                                if (ox == null)
                                {
                                    ox = i.Value;
                                }
                                worksheet.Range[y + 1, x + 1].Number = ox.DoubleValue;

                                // Check for format
                                string format = null;
                                format = ox.FormatString;
                                if (!String.IsNullOrEmpty(format))
                                {
                                    worksheet.Range[y + 1, x + 1].CellStyle.NumberFormat = format;
                                }
                            }
                        }
                    }
                }
            }
        }


        // The method to check whether to merge any cells jointly is here.
        private void ApplyColumnMergeRanges(MergeRangeList rangeList, IWorksheet worksheet)
        {
            // perform excel merges from column merge range list
            foreach (MergeRange mr in rangeList)
            {
                // MergeRange positions are zero-based, so each corner is shifted to XlsIO's
                // 1-based rows and columns.
                worksheet.Range[mr.startRow + 1, mr.startColumn + 1, mr.endRow + 1, mr.endColumn + 1].Merge();
            }
        }

        private void ApplyRowMergeRanges(MergeRangeList rangeList, IWorksheet worksheet)
        {
            // perform excel merges from row merge range list 
            foreach (MergeRange mr in rangeList)
            {
                worksheet.Range[mr.startRow + 1, mr.startColumn + 1, mr.endRow + 1, mr.endColumn + 1].Merge();
            }
        }

        private void ConvertChartType(IChartSerie serie, GraphSettings settings)
        {
            // Maps the report's GraphType code to the series type: 0 line, 1 pie, 2 columns (3-D
            // stacked when ShowStacked is set, otherwise clustered), 3 area, 5 radar. Code 4 and
            // unknown codes leave the chart's type in place; WriteReport never charts code 4.
            switch (settings.GraphType)
            {
                case 0:
                    serie.SerieType = ExcelChartType.Line;
                    break;
                case 1:
                    serie.SerieType = ExcelChartType.Pie;
                    break;
                case 2:
                    // actual value "bar" from UltraChart is a true barchart - whereas this is a "column" = graph..

                    if (settings.ShowStacked)
                    {
                        serie.SerieType = ExcelChartType.Column_Stacked_3D;
                    }
                    else
                    {
                        serie.SerieType = ExcelChartType.Column_Clustered;
                    }
                    break;
                case 3:
                    serie.SerieType = ExcelChartType.Area;
                    break;
                case 4:
                    // Table - no picture
                    break;
                case 5:
                    serie.SerieType = ExcelChartType.Radar;
                    break;
            }
        }

        private IStyle ConvertStyle(TableStyle tableStyle, string styleName)
        {
            // Styles are cached by name in the workbook. A name already present is returned as it
            // is, without applying tableStyle again. Callers append ReportID to every name so each
            // report gets its own set.
            if (activeBook.Styles.Contains(styleName))
            {
                return activeBook.Styles[styleName];
            }

            IStyle style = activeBook.Styles.Add(styleName);

            // Copies the back color, font color, font size and font face; the size is cast to
            // double for XlsIO.
            style.Color = tableStyle.BackColor;
            style.Font.RGBColor = tableStyle.ForeColor;
            style.Font.Size = (double) tableStyle.Font.Size;
            style.Font.FontName = tableStyle.Font.Name;

            // ContentAlignment is split into XlsIO's separate horizontal and vertical settings;
            // for example, BottomRight gives right and bottom. Any other value keeps the style's
            // defaults.
            switch (tableStyle.TextAlign)
            {
                case ContentAlignment.BottomCenter:
                {
                    style.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    style.VerticalAlignment = ExcelVAlign.VAlignBottom;
                    break;
                }
                case ContentAlignment.BottomLeft:
                {
                    style.HorizontalAlignment = ExcelHAlign.HAlignLeft;
                    style.VerticalAlignment = ExcelVAlign.VAlignBottom;
                    break;
                }
                case ContentAlignment.BottomRight:
                {
                    style.HorizontalAlignment = ExcelHAlign.HAlignRight;
                    style.VerticalAlignment = ExcelVAlign.VAlignBottom;
                    break;
                }
                case ContentAlignment.MiddleCenter:
                {
                    style.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    style.VerticalAlignment = ExcelVAlign.VAlignCenter;
                    break;
                }
                case ContentAlignment.MiddleLeft:
                {
                    style.HorizontalAlignment = ExcelHAlign.HAlignLeft;
                    style.VerticalAlignment = ExcelVAlign.VAlignCenter;
                    break;
                }
                case ContentAlignment.MiddleRight:
                {
                    style.HorizontalAlignment = ExcelHAlign.HAlignRight;
                    style.VerticalAlignment = ExcelVAlign.VAlignCenter;
                    break;
                }
                case ContentAlignment.TopCenter:
                {
                    style.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    style.VerticalAlignment = ExcelVAlign.VAlignTop;
                    break;
                }
                case ContentAlignment.TopLeft:
                {
                    style.HorizontalAlignment = ExcelHAlign.HAlignLeft;
                    style.VerticalAlignment = ExcelVAlign.VAlignTop;
                    break;
                }
                case ContentAlignment.TopRight:
                {
                    style.HorizontalAlignment = ExcelHAlign.HAlignRight;
                    style.VerticalAlignment = ExcelVAlign.VAlignTop;
                    break;
                }
                default:
                    break;
            }

            return style;
        }


        /// <summary>
        /// Copies the report's chart look onto the chart: both area fills from BackColor2,
        /// gridlines on both axes, and the legend. A value-axis number format is added only when
        /// maxV is above 0; callers that pass 0, such as the pie writer, leave the axis format
        /// unchanged.
        /// </summary>
        private void CopySettings(IChartShape chart, GraphSettings settings, double maxV)
        {
            // Area "outside" of graph/plot area - not quite the "background"
            chart.ChartArea.Interior.ForegroundColor = settings.ChartArea.Style.BackColor2;

            // Plot area - actually, this is the gfraph area
            chart.PlotArea.Interior.ForegroundColor = settings.PlotArea.Style.BackColor2;

            // Try disabling things on 3-d charts - not available here...
            // Grid line settings
            try
            {
                // Some chart types refuse gridlines, so only the exception with the library's
                // exact unsupported-gridlines message is swallowed; any other is thrown on. When
                // the first assignment fails, the remaining three are skipped.
                chart.PrimaryCategoryAxis.HasMajorGridLines = settings.ChartArea.AxisX.GridMajor;
                chart.PrimaryCategoryAxis.HasMinorGridLines = settings.ChartArea.AxisX.GridMinor;

                chart.PrimaryValueAxis.HasMajorGridLines = settings.ChartArea.AxisY.GridMajor;
                chart.PrimaryValueAxis.HasMinorGridLines = settings.ChartArea.AxisY.GridMinor;
            }
            catch (Exception e)
            {
                if (e.Message == "This chart type does not support gridlines.")
                {
                }
                else
                {
                    throw e;
                }
            }

            chart.HasLegend = settings.Legend.Enabled;

            if (maxV > 0)
            {
                string numberFormat = GetChartNumberFormat(maxV);
                chart.PrimaryValueAxis.NumberFormat = numberFormat;
            }
        }

        private string CreateLabel(string[] captions)
        {
            // Joins captions with " | ". A null or empty array gives an empty string, and a single
            // caption is returned unchanged. Example: North, Retail and Online give "North |
            // Retail | Online".
            string combined = "";
            if (captions != null && captions.Length > 0)
            {
                combined = captions[0];
                if (captions.Length > 1)
                {
                    for (int i = 1; i < captions.Length; i++)
                    {
                        combined += " | " + captions[i];
                    }
                }
            }

            return combined;
        }


        private IWorksheet CreateWorksheet(string name)
        {
            var book = activeBook;
            // Sets ';' as the formula argument separator and ',' as the array row separator for
            // the whole workbook. Every formula this writer builds joins arguments with ';', so
            // this must run before any formula is written. In every report flow, creating the
            // table sheet comes first.
            book.SetSeparators(';', ',');

            IWorksheet worksheet = null;

            // The first request reuses the sheet Workbooks.Create(1) made; later requests append
            // new sheets.
            if (isFirstSheet)
            {
                isFirstSheet = false;

                worksheet = activeBook.Worksheets[0];
            }
            else
            {
                worksheet = activeBook.Worksheets.Create();
            }

            // A null or empty name keeps XlsIO's default sheet name; WriteReport renames the
            // sheets later.
            if (!string.IsNullOrEmpty(name))
                worksheet.Name = name;
            worksheet.IsGridLinesVisible = true;

            return worksheet;
        }

        private string GetChartNumberFormat(double maxV)
        {
            string b = "";

            // Fixed format with a thousands separator and two decimals; for example, 1234.5 shows
            // as 1,234.50.
            b = "#,#0.00"; // as default

            return b;
        }


        // Returns em height in points
        private double getFontPoints(Font font)
        {
            FontFamily f = font.FontFamily;
            return f.GetEmHeight(System.Drawing.FontStyle.Regular);
        }


        private void MergeCells(IWorksheet worksheet, OlapTable table)
        {
            // Our two MergeRangeList...
            MergeRangeList mergeRangeRows = new MergeRangeList();
            // Collects merges in two passes, first along each DataRow and then down each
            // DataColumn, and applies row merges before column merges.
            MergeRangeList mergeRangeColumns = new MergeRangeList();

            // variables to trac erow is column descriptors
            int rowOffset = 0;
            foreach (DataRow row in table.Rows)
            {
                // GetRowRange searches row rowOffset from the given column and returns null when
                // nothing is found. Each found run restarts the search one column past its end, so
                // every successive run in the row is collected.
                MergeRange mr = MergeRange.GetRowRange(row, rowOffset, 0);

                if (mr != null)
                {
                    mergeRangeRows.Add(mr);

                    while (mr != null)
                    {
                        mr = MergeRange.GetRowRange(row, rowOffset, mr.endColumn + 1);
                        if (mr != null)
                        {
                            mergeRangeRows.Add(mr);
                        }
                    }
                }
                rowOffset += 1;
            }

            // also, find all merge range columns in same report... - coming back...
            int columnOffset = 0;
            foreach (DataColumn column in table.Columns)
            {
                // Columns are scanned the same way, restarting one row past each found run.
                MergeRange mr = MergeRange.GetColumnRange(column, columnOffset, 0);

                if (mr != null)
                {
                    mergeRangeColumns.Add(mr);

                    while (mr != null)
                    {
                        mr = MergeRange.GetColumnRange(column, columnOffset, mr.endRow + 1);
                        if (mr != null)
                        {
                            mergeRangeColumns.Add(mr);
                        }
                    }
                }
                columnOffset += 1;
            }

            // this combines row and column merge, so that we get the full table area merged
            // without loosing regularity... (exploring multiple merge ranges for same destination,
            // exploring a combination of horizontal and vertical merge range clusters as one MergeRange)
            ApplyRowMergeRanges(mergeRangeRows, worksheet);
            ApplyColumnMergeRanges(mergeRangeColumns, worksheet);
        }

        private void SaveToWeb(IPlayerDocument doc)
        {
            // The content type follows Version: Excel97 for Excel97to2003 and Excel2007 for
            // Excel2007. Any other version keeps CSV.
            ExcelHttpContentType contentType = ExcelHttpContentType.CSV;

            if (this.Version == ExcelVersion.Excel97to2003)
            {
                contentType = ExcelHttpContentType.Excel97;
            }
            else if (this.Version == ExcelVersion.Excel2007)
            {
                contentType = ExcelHttpContentType.Excel2007;
            }

            // The download name is the document name plus the extension kept by the Version
            // setter; for example, a report named Sales saved as Excel2007 is sent as Sales.xlsx.
            activeBook.SaveAs(doc.Name + "." + extension, System.Web.HttpContext.Current.Response, contentType);

            // The book is closed and the engine disposed before the response ends, so neither can
            // be used afterwards. Ending the response stops any further output for the request.
            activeBook.Close();
            engine.Dispose();

            System.Web.HttpContext.Current.Response.End();
        }

        private string SetChartAxisFormat(double maxV)
        {
            // Picks the value-axis format from the largest charted value. Under 1000 it uses two
            // decimals. Between 1000 and 1,000,000, one trailing comma divides by a thousand and
            // adds K, so 25000 shows 25.00 K. Above 1,000,000, two commas divide by a million and
            // add M, so 2500000 shows 2.50 M. Values of 0 or below keep "n".
            var numFormat = "n";
            if (maxV > 0 && maxV < 1000)
            {
                numFormat = "0.00";
            }


            // With one decimal...
            if (maxV > 1000 && maxV < 1000000)
            {
                numFormat = @"0.00, ""K""";
            }

            if (maxV > 1000000)
            {
                numFormat = @"0.00,, ""M""";
            }

            return numFormat;
        }

        private void SetTableStyles(Report report, IWorksheet worksheet, OlapTable table)
        {
            // Turns the report's TableStyles into named workbook styles. The names end in ReportID
            // so that reports in one dashboard do not share styles through ConvertStyle's cache.
            IStyle extraHeaderCellStyle = ConvertStyle(report.TableSettings.ColumnHeaderStyle,
                "MeasureStyle" + report.ReportID);
            IStyle headerRowStyle = ConvertStyle(report.TableSettings.RowHeaderStyle, "MemberStyle" + report.ReportID);
            IStyle subTotalStyle = ConvertStyle(report.TableSettings.SubtotalStyle,
                "HierarchyStyle" + report.ReportID);
            IStyle cellStyle = ConvertStyle(report.TableSettings.DataStyle, "DataStyle" + report.ReportID);
            IStyle headerColumnStyle = ConvertStyle(report.TableSettings.ColumnHeaderStyle,
                "ColumnHeaderStyle" + report.ReportID);
            IStyle headerCellStyle = ConvertStyle(report.TableSettings.RowHeaderStyle,
                "RowHeaderStyle" + report.ReportID);
            IStyle extraColumnHeaderStyle = ConvertStyle(report.TableSettings.ExtraColumnHeaderStyle,
                "ExtraColumnHeaderStyle" + report.ReportID);
            IStyle extraRowHeaderStyle = ConvertStyle(report.TableSettings.ExtraRowHeaderStyle,
                "ExtraRowHeaderStyle" + report.ReportID);

            IStyle extraRowCellStyle = null;
            IStyle extraColumnCellStyle = null;

            IStyle extraRowColumnCellStyle = null;

            IStyle maxValueStyle = ConvertStyle(report.TableSettings.MaxStyle, "MaxStyle" + report.ReportID);
            IStyle minValueStyle = ConvertStyle(report.TableSettings.MinStyle, "MinStyle" + report.ReportID);
            IStyle subTotalValueStyle = ConvertStyle(report.TableSettings.SubtotalStyle,
                "SubTotalStyle" + report.ReportID);

            // Extra treatment which requires a dictionary
            // This treatment is done according to member UNAMEs in measurestyles + exceptions
            Dictionary<string, IStyle> measureStyles = new Dictionary<string, IStyle>();

            // Per-measure styles are keyed by measure unique name; each style name adds "mstyle"
            // and ReportID to it.
            foreach (String measureId in report.TableSettings.MeasureStyles.Keys)
            {
                string mUname = measureId;
                TableStyle mCasted = report.TableSettings.MeasureStyles[mUname];
                string styleName = "mstyle" + mUname + report.ReportID;

                IStyle mCastedStyle = ConvertStyle(mCasted, styleName);
                measureStyles.Add(mUname, mCastedStyle);
            }

            // Also do check for exceptions - add new styles to book

            Dictionary<string, IStyle> maxStyles = new Dictionary<string, IStyle>();
            Dictionary<string, IStyle> minStyles = new Dictionary<string, IStyle>();

            // Exception rules give each measure a max style and a min style, kept in two
            // dictionaries under the same unique name.
            foreach (String exception in report.TableSettings.ExceptionStyles.Keys)
            {
                string mUname = exception;
                TableStyle mCasted = report.TableSettings.ExceptionStyles[mUname].MaxStyle;
                TableStyle mMinCasted = report.TableSettings.ExceptionStyles[mUname].MinStyle;

                string maxkey = "max" + mUname + report.ReportID;
                string minkey = "min" + mUname + report.ReportID;

                IStyle mCastedStyle = ConvertStyle(mCasted, maxkey);
                IStyle mMinCastedStyle = ConvertStyle(mMinCasted, minkey);

                maxStyles.Add(mUname, mCastedStyle);
                minStyles.Add(mUname, mMinCastedStyle);

                // key for unique name -> style to apply pr. rule
            }


            // The result display mode decides which styles mark calculated rows, calculated
            // columns and the cells where they cross. A mode without a branch here leaves all
            // three null.
            if (table.ResultDisplayMode == ResultDisplayModeEnum.Average)
            {
                extraRowCellStyle = ConvertStyle(report.TableSettings.AverageBottomStyle,
                    "ExtraRowData" + report.ReportID);
                extraColumnCellStyle = ConvertStyle(report.TableSettings.AverageRightStyle,
                    "ExtraColumnData" + report.ReportID);
                extraRowColumnCellStyle = ConvertStyle(report.TableSettings.AverageRightBottomStyle,
                    "ExtraRowColumnData" + report.ReportID);
            }

            if (table.ResultDisplayMode == ResultDisplayModeEnum.Difference)
            {
                extraRowCellStyle = ConvertStyle(report.TableSettings.DifferenceBottomStyle,
                    "ExtraRowData" + report.ReportID);
                extraColumnCellStyle = ConvertStyle(report.TableSettings.DifferenceRightStyle,
                    "ExtraColumnData" + report.ReportID);
                extraRowColumnCellStyle = ConvertStyle(report.TableSettings.DifferenceRightBottomStyle,
                    "ExtraRowColumnData" + report.ReportID);
            }

            if (table.ResultDisplayMode == ResultDisplayModeEnum.DissipationInSet)
            {
                extraRowCellStyle = ConvertStyle(report.TableSettings.SumsRightStyle,
                    "ExtraRowData" + report.ReportID);
                extraColumnCellStyle = ConvertStyle(report.TableSettings.SumsBottomStyle,
                    "ExtraColumnData" + report.ReportID);
                extraRowColumnCellStyle = ConvertStyle(report.TableSettings.SumsRightBottomStyle,
                    "ExtraRowColumnData" + report.ReportID);
            }

            if (table.ResultDisplayMode == ResultDisplayModeEnum.PercentInSeries)
            {
                extraRowCellStyle = ConvertStyle(report.TableSettings.PercentInSeriesRightStyle,
                    "ExtraRowData" + report.ReportID);
                extraColumnCellStyle = ConvertStyle(report.TableSettings.PercentInSeriesBottomStyle,
                    "ExtraColumnData" + report.ReportID);
                extraRowColumnCellStyle = ConvertStyle(report.TableSettings.PercentInSeriesRightBottomStyle,
                    "ExtraRowColumnData" + report.ReportID);
            }

            if (table.ResultDisplayMode == ResultDisplayModeEnum.PercentInSet)
            {
                extraRowCellStyle = ConvertStyle(report.TableSettings.PercentInSetRightStyle,
                    "ExtraRowData" + report.ReportID);
                extraColumnCellStyle = ConvertStyle(report.TableSettings.PercentInSetBottomStyle,
                    "ExtraColumnData" + report.ReportID);
                extraRowColumnCellStyle = ConvertStyle(report.TableSettings.PercentInSetRightBottomStyle,
                    "ExtraRowColumnData" + report.ReportID);
            }

            if (table.ResultDisplayMode == ResultDisplayModeEnum.SumsBoth ||
                table.ResultDisplayMode == ResultDisplayModeEnum.SumsBottom ||
                table.ResultDisplayMode == ResultDisplayModeEnum.SumsRight)
            {
                extraRowCellStyle = ConvertStyle(report.TableSettings.PercentInSetRightStyle,
                    "ExtraRowData" + report.ReportID);
                extraColumnCellStyle = ConvertStyle(report.TableSettings.PercentInSetBottomStyle,
                    "ExtraColumnData" + report.ReportID);
                extraRowColumnCellStyle = ConvertStyle(report.TableSettings.PercentInSetRightBottomStyle,
                    "ExtraRowColumnData" + report.ReportID);
            }


            if (table.ResultDisplayMode == ResultDisplayModeEnum.NormalSubTotal)
            {
                // No additional or special styled data rows
            }

            // now holds the workbook style for the current cell, and now_cast holds the TableStyle
            // whose BorderColor outlines it; both are chosen again for each cell.
            IStyle now = cellStyle;
            int rowMax = table.Rows.Count;

            TableStyle now_cast = report.TableSettings.DataStyle;

            // Set generic cell values
            for (int y = 0; y < table.Rows.Count; y++)
            {
                for (int x = 0; x < table.Columns.Count; x++)
                {
                    var ensta = string.Format("{0} - {1}", y, x);

                    // assume cellStyle as default...
                    if (y + 1 <= table.HeaderRowCount)
                    {
                        // Header rows come first: a cell in the top HeaderRowCount rows gets the
                        // row-header style, or the extra header style when it holds a LabelItem.
                        // Left header columns below them are handled next, and every other cell
                        // starts from the data style.
                        now = headerCellStyle;
                        now_cast = report.TableSettings.RowHeaderStyle;

                        if (table.Rows[y][x] is LabelItem)
                        {
                            now = extraColumnHeaderStyle;
                            now_cast = report.TableSettings.ExtraRowHeaderStyle;
                        }
                    }
                    else if (x + 1 <= table.HeaderColumnCount)
                    {
                        now = headerColumnStyle;
                        now_cast = report.TableSettings.ColumnHeaderStyle;

                        if (table.Rows[y][x] is LabelItem)
                        {
                            now = extraRowHeaderStyle;
                            now_cast = report.TableSettings.ExtraColumnHeaderStyle;
                        }
                    }
                    else
                    {
                        now = cellStyle;
                        now_cast = report.TableSettings.DataStyle;
                    }

                    // ValueItems in calculated rows or columns take the extra styles. A cell in
                    // both takes the crossing style, which is set last so it wins.
                    if (table.Rows[y][x] is ValueItem)
                    {
                        // Set styles by column and row position
                        if (table.CalculatedRows.Contains(y))
                        {
                            now = extraRowCellStyle;
                        }
                        else if (table.CalculatedColumns.Contains(x))
                        {
                            now = extraColumnCellStyle;
                        }

                        if (table.CalculatedRows.Contains(y) && table.CalculatedColumns.Contains(x))
                        {
                            now = extraRowColumnCellStyle;
                        }


                        // Set generic Exceptions...
                        if (!table.CalculatedRows.Contains(y) && !table.CalculatedColumns.Contains(x))
                        {
                            // Ordinary value cells find their measure by column or by row,
                            // depending on MeasureInColumn. A measure style replaces the base
                            // style, and an exception rule then overrides it. A value at or above
                            // MaxValue takes the max style; otherwise, one at or below MinValue
                            // takes the min style. Example: MaxValue 100 and MinValue 10 give max
                            // for 150, min for 5, and no change for 50.
                            string locatorUniqueName = "";
                            // assume it is a cell
                            if (table.MeasureInColumn)
                            {
                                locatorUniqueName = table.GetColumnMeasureUName(x);
                            }
                            else
                            {
                                // measure in row
                                locatorUniqueName = table.GetRowMeasureUName(y);
                            }

                            // The "general table rule" for each measure
                            if (report.TableSettings.MeasureStyles.Keys.Contains(locatorUniqueName))
                            {
                                now = measureStyles[locatorUniqueName];
                            }

                            // Specific measure + style rule, to display differently
                            if (report.TableSettings.ExceptionStyles.Keys.Contains(locatorUniqueName))
                            {
                                var dVal = ((ValueItem) table.Rows[y][x]).Value.DoubleValue;
                                if (report.TableSettings.ExceptionStyles[locatorUniqueName].MaxValue <= dVal)
                                {
                                    now = maxStyles[locatorUniqueName];
                                }
                                else if (report.TableSettings.ExceptionStyles[locatorUniqueName].MinValue >= dVal)
                                {
                                    now = minStyles[locatorUniqueName];
                                }
                            }
                        }
                    }

                    // MaxMin mode marks data cells, outside calculated rows and columns, that
                    // equal the extreme of their column (measures in columns or filter) or their
                    // row (measures in rows). The min test runs after the max test, so when all
                    // values are equal the min style wins. The cast expects each such cell to be a
                    // ValueItem.
                    if (table.ResultDisplayMode == ResultDisplayModeEnum.MaxMin)
                    {
                        // Set min or max styles
                        if (y >= table.HeaderRowCount)
                        {
                            if (!table.CalculatedRows.Contains(y))
                            {
                                if (x >= table.HeaderColumnCount)
                                {
                                    if (!table.CalculatedColumns.Contains(x))
                                    {
                                        ValueItem vitem = (ValueItem) table.Rows[y][x];
                                        double dVal = vitem.Value.DoubleValue;

                                        if (table.MeasureLocation == MeasureLocation.Columns ||
                                            table.MeasureLocation == MeasureLocation.Filter)
                                        {
                                            if (table.GetColumnMaxValue(x) == dVal)
                                            {
                                                now = maxValueStyle;
                                            }

                                            if (table.GetColumnMinValue(x) == dVal)
                                            {
                                                now = minValueStyle;
                                            }
                                        }
                                        else if (table.MeasureLocation == MeasureLocation.Rows)
                                        {
                                            if (table.GetRowMaxValue(y) == dVal)
                                            {
                                                now = maxValueStyle;
                                            }

                                            if (table.GetRowMinValue(y) == dVal)
                                            {
                                                now = minValueStyle;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (table.ResultDisplayMode == ResultDisplayModeEnum.NormalSubTotal)
                    {
                        // NormalSubTotal gives the subtotal value style to data cells in rows that
                        // are keys in subRows.
                        if (y >= table.HeaderRowCount)
                        {
                            if (!table.CalculatedRows.Contains(y))
                            {
                                if (x >= table.HeaderColumnCount)
                                {
                                    if (!table.CalculatedColumns.Contains(x))
                                    {
                                        // Highlight subtotal rows and columns
                                        if (table.subRows.Keys.Contains(y))
                                        {
                                            now = subTotalValueStyle;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The style is assigned before the border. The border color comes from
                    // now_cast, which follows only the positional choice above.
                    worksheet.Range[y + 1, x + 1].CellStyle = now;
                    worksheet.Range[y + 1, x + 1].BorderAround(ExcelLineStyle.Thin, now_cast.BorderColor);
                }
            }
        }

        private void WriteReport(Report r, bool isDashboardReport)
        {
            // The table sheet is written first, and it is the source the chart data sheets refer
            // to.
            var table = WriteReportTable(r);

            IWorksheet chart = null;
            var o = r.Data as OlapTable;
            // No chart is drawn for reports shown as a table or with GraphType 4. GraphType was
            // just refreshed from the stored settings by WriteReportTable.
            if (r.DisplayMode != ReportDisplayMode.Table && r.GraphSettings.GraphType != 4)
            {
                // Chart worksheet setup...

                // One measure - create a datasheet like this
                if (r.GraphMeasures.Count == 1)
                {
                    // find first measure and retrieve the table transform - then build a new table from this transform
                    // create new datasheet in workbook with transformed data - and then use this datasheet as data

                    var mUName = r.GraphMeasures[0].UniqueName;
                    // One measure: the transform for that measure gives a hidden data sheet, and
                    // the three-argument WriteReportChart takes its chart area from the transform.
                    var trans1 = o.TableReferenceForMeasure(mUName);

                    IWorksheet dataSheet1 = WriteChartTable(r, trans1, table, false);
                    dataSheet1.Visibility = WorksheetVisibility.Hidden;

                    chart = WriteReportChart(r, dataSheet1, trans1);
                }
                // Multiple measure - look at horizontal or vertical
                else if (r.GraphMeasures.Count > 1)
                {
                    // Several measures in columns or as a filter: one transform covers all of
                    // them. The chart range starts at column 1 and, only for measures in columns,
                    // one row above the table's header row count.
                    if (o.MeasureLocation == MeasureLocation.Columns || o.MeasureLocation == MeasureLocation.Filter)
                    {
                        var mUNames = r.GraphMeasures.Select(m => m.UniqueName).ToList().ToArray();

                        var trans1 = o.TableReferenceForMeasuresInColumn(mUNames);
                        // build table...
                        IWorksheet dataSheet1 = WriteChartTable(r, trans1, table, false);
                        dataSheet1.Visibility = WorksheetVisibility.Hidden;

                        // find ranges in dataSheet - return IWorksheet as chart...

                        int rowStart = 0;

                        rowStart = o.HeaderRowCount;

                        int rowStop = trans1.MaxDestinationRow;
                        int colStart = 1; // first column before this...
                        int colStop = trans1.MaxDestinationColumn;

                        if (o.MeasureLocation == MeasureLocation.Columns)
                        {
                            // Example: HeaderRowCount 3 gives rowStart 2 for Columns but keeps 3
                            // for Filter.
                            rowStart--;
                        }


                        chart = WriteReportChart(r, dataSheet1, trans1,
                            rowStart, rowStop,
                            colStart, colStop);
                    }
                    else if (o.MeasureLocation == MeasureLocation.Rows)
                    {
                        // Several measures in rows: rows are grouped per measure into a first data
                        // sheet that refers to the table. Its columns are then summed into a
                        // second data sheet that refers to the first. The chart reads the second
                        // sheet between its header and maximum destination rows and columns.
                        var mUNames = r.GraphMeasures.Select(m => m.UniqueName).ToList().ToArray();
                        // Create a "subtable"
                        var trans1 = o.TableReferenceGroupRows(mUNames);
                        // build table...
                        IWorksheet dataSheet1 = WriteChartTable(r, trans1, table, false);

                        var subtable = o.TableReferenceSumColumns(trans1);
                        IWorksheet dataSheet2 = WriteChartTable(r, subtable, dataSheet1, true);


                        chart = WriteReportChart(r, dataSheet2, subtable,
                            subtable.HeaderRows, subtable.MaxDestinationRow,
                            subtable.HeaderColumns, subtable.MaxDestinationColumn);
                    }
                }
            }

            // Names longer than 20 characters are cut to their first 18, while names of 19 or 20
            // stay whole. With the "table_" or "chart_" prefix that is at most 26 characters,
            // which leaves room for a five-digit suffix within Excel's 31-character sheet-name
            // limit.
            string reportName = r.Name.Length > 20 ? r.Name.Substring(0, 18) : r.Name;
            string ptr = "table_" + reportName;
            string ctr = "chart_" + reportName;

            // Make sure that table and chart name does not get inserted twice in workbook/workbookial names
            string addition = null;
            int index = 1;

            addition = ptr;
            // When a name is taken, the next number is appended to the base rather than to the
            // previous try: "table_Sales", then "table_Sales1", then "table_Sales2", until the
            // Worksheets indexer returns null.
            while (activeBook.Worksheets[addition] != null)
            {
                addition = ptr + index.ToString();
                index++;
            }
            ptr = addition;

            index = 1;
            addition = ctr;
            while (activeBook.Worksheets[addition] != null)
            {
                addition = ctr + index.ToString();
                index++;
            }
            ctr = addition;
            // Names are set only now, after all of the report's sheets exist. The chart sheet is
            // named only when a chart was drawn.
            table.Name = ptr;
            if (chart != null) chart.Name = ctr;
        }


        // Second interface to just FlexGrid/Excel Wrapping

        /// <summary>
        /// Writes a report shown in a grid (table, mini graph images and chart) to an output file in a file version according to extension.
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="r"></param>
        /// <param name="filePath"></param>
        /// <param name="images"></param>
        public void WriteToFile(C1FlexGrid grid, IPlayerDocument r, string filePath, Dictionary<System.Drawing.Image, CellRange> images)
        {
            // The extension decides the version as in the other WriteToFile. The grid path then
            // writes the report and saves with the same save type.
            ExcelVersion version = filePath.ToLower().EndsWith(".xlsx") ? ExcelVersion.Excel2007 : ExcelVersion.Excel97to2003;

            this.PrepareDocument(grid, r, version, images);

            activeBook.SaveAs(filePath, ExcelSaveType.SaveAsXLS);
        }

        private void PrepareDocument(C1FlexGrid grid, IPlayerDocument r, ExcelVersion version, Dictionary<System.Drawing.Image, CellRange> images)
        {
            // Unlike the public PrepareDocument, an existing book is kept, so several grids
            // written in turn add their sheets to one workbook.
            if (activeBook == null)
                activeBook = application.Workbooks.Create(1);

            activeBook.Version = version;

            // The table sheet is built from the grid rather than from the report's table. The
            // chart part then follows the same steps as WriteReport.
            var table = WriteFlexGridTable(grid, r, images);

            IWorksheet chart = null;
            
            // r must be a Report; any other document makes report null, and the next line fails.
            Report report = r as Report;
            var o = report.Data as OlapTable;
            if (report.DisplayMode != ReportDisplayMode.Table && report.GraphSettings.GraphType != 4)
            {
                // Chart worksheet setup...

                // One measure - create a datasheet like this
                if (report.GraphMeasures.Count == 1)
                {
                    // find first measure and retrieve the table transform - then build a new table from this transform
                    // create new datasheet in workbook with transformed data - and then use this datasheet as data

                    var mUName = report.GraphMeasures[0].UniqueName;
                    var trans1 = o.TableReferenceForMeasure(mUName);

                    IWorksheet dataSheet1 = WriteChartTable(report, trans1, table, false);
                    dataSheet1.Visibility = WorksheetVisibility.Hidden;

                    chart = WriteReportChart(report, dataSheet1, trans1);
                }
                // Multiple measure - look at horizontal or vertical
                else if (report.GraphMeasures.Count > 1)
                {
                    if (o.MeasureLocation == MeasureLocation.Columns || o.MeasureLocation == MeasureLocation.Filter)
                    {
                        var mUNames = report.GraphMeasures.Select(m => m.UniqueName).ToList().ToArray();

                        var trans1 = o.TableReferenceForMeasuresInColumn(mUNames);
                        // build table...
                        IWorksheet dataSheet1 = WriteChartTable(report, trans1, table, false);
                        dataSheet1.Visibility = WorksheetVisibility.Hidden;

                        // find ranges in dataSheet - return IWorksheet as chart...

                        int rowStart = 0;

                        rowStart = o.HeaderRowCount;

                        int rowStop = trans1.MaxDestinationRow;
                        int colStart = 1; // first column before this...
                        int colStop = trans1.MaxDestinationColumn;

                        if (o.MeasureLocation == MeasureLocation.Columns)
                        {
                            rowStart--;
                        }

                        chart = WriteReportChart(report, dataSheet1, trans1,
                            rowStart, rowStop,
                            colStart, colStop);
                    }
                    else if (o.MeasureLocation == MeasureLocation.Rows)
                    {
                        var mUNames = report.GraphMeasures.Select(m => m.UniqueName).ToList().ToArray();
                        // Create a "subtable"
                        var trans1 = o.TableReferenceGroupRows(mUNames);
                        // build table...
                        IWorksheet dataSheet1 = WriteChartTable(report, trans1, table, false);

                        var subtable = o.TableReferenceSumColumns(trans1);
                        IWorksheet dataSheet2 = WriteChartTable(report, subtable, dataSheet1, true);


                        chart = WriteReportChart(report, dataSheet2, subtable,
                            subtable.HeaderRows, subtable.MaxDestinationRow,
                            subtable.HeaderColumns, subtable.MaxDestinationColumn);
                    }
                }
            }

            // Naming follows WriteReport: names over 20 characters are cut to 18, then numbered
            // until free.
            string reportName = r.Name.Length > 20 ? r.Name.Substring(0, 18) : r.Name;
            string ptr = "table_" + reportName;
            string ctr = "chart_" + reportName;

            // Make sure that table and chart name does not get inserted twice in workbook/workbookial names
            string addition = null;
            int index = 1;

            addition = ptr;
            while (activeBook.Worksheets[addition] != null)
            {
                addition = ptr + index.ToString();
                index++;
            }
            ptr = addition;

            index = 1;
            addition = ctr;
            while (activeBook.Worksheets[addition] != null)
            {
                addition = ctr + index.ToString();
                index++;
            }
            ctr = addition;
            table.Name = ptr;
            if (chart != null) chart.Name = ctr;
        }


        private IWorksheet WriteFlexGridTable(C1FlexGrid grid, IPlayerDocument report, Dictionary<System.Drawing.Image, CellRange> images)
        {
            var book = activeBook;

            IWorksheet dataSheet = CreateWorksheet(null);

            // We need to check if graphtype is set - and the double-check idea - and assume what the actual value should be.
            var rtt = (Report)report;
            // Applies the same GraphType and ShowStacked refresh from the stored settings as
            // WriteReportTable, so the chart decision in PrepareDocument sees the saved values.
            rtt.GraphSettings.GraphType = rtt.Settings.GetValue<IGenericConfiguration>("GraphSettings").GetValue<int>("GraphType");
            rtt.GraphSettings.ShowStacked = rtt.Settings.GetValue<IGenericConfiguration>("GraphSettings").GetValue<bool>("ShowStacked");
            rtt.Settings.GetValue<IGenericConfiguration>("GraphSettings").SetValue("Offset", 0);

            if (rtt.Data == null)
            {
                rtt.Execute();
            }

            // The copied table supplies the subtotal map, formats and value items.
            // SetTableDataFromGrid reads them at the grid's own row and column positions, so grid
            // and table must line up cell for cell.
            var stable = rtt.Data.Copy() as OlapTable;

            // Copy data that isn't saved for cloned tables.
            stable.ColumnHierarchies = (rtt.Data as OlapTable).ColumnHierarchies;
            stable.RowHierarchies = (rtt.Data as OlapTable).RowHierarchies;

            stable.MeasureFormats = (rtt.Data as OlapTable).MeasureFormats;
            stable.MeasureLocation = (rtt.Data as OlapTable).MeasureLocation;

            stable.subRows = (rtt.Data as OlapTable).subRows;

            stable.CalculatedColumns = (rtt.Data as OlapTable).CalculatedColumns;
            stable.CalculatedRows = (rtt.Data as OlapTable).CalculatedRows;

            stable.ResultDisplayMode = rtt.ResultDisplayMode;

            // Parameters should be loaded already - this done in the GridWrapper.

            SetTableDataFromGrid(dataSheet, stable, grid);

            // Data is written before styles here. SetTableStylesFromGrid puts each grid format
            // back onto the cell after assigning the named style. Merges follow, and the images go
            // last, on top of the finished cells.
            SetTableStylesFromGrid(rtt, dataSheet, stable, grid);

            MergeCellsFromGrid(dataSheet, stable, grid);

            // Charting images show nicer downloaded than drawn itself in high-resolution rendering from Olap Server...

            SetMiniGraphImages(dataSheet, grid, images);
            
            return dataSheet;
        }

        private void SetMiniGraphImages(IWorksheet worksheet, C1FlexGrid grid, Dictionary<System.Drawing.Image, CellRange> images)
        {
            foreach (KeyValuePair<System.Drawing.Image, CellRange> gp in images)
            {
                var rg = gp.Value;
                // Each image spans its grid cell range. AddPicture takes 1-based top row, left
                // column, bottom row and right column, and the end is set one past the range so
                // the picture covers the last cell. Example: a single cell at row 2, column 4
                // gives AddPicture(3, 5, 4, 6, image).
                worksheet.Pictures.AddPicture(rg.TopRow + 1, rg.LeftCol + 1, rg.BottomRow + 2, rg.RightCol + 2, gp.Key);
            }
        }

        private void SetTableStylesFromGrid(Report report, IWorksheet worksheet, OlapTable table, C1FlexGrid grid)
        {
            // SetRowHeight and SetColWidth - set geometry
            foreach (C1.Win.C1FlexGrid.Row r in grid.Rows)
            {
                // Row heights and column widths are copied in pixels. Negative sizes are skipped,
                // which leaves the sheet's default size.
                if (r.Height < 0)
                {
                    continue;
                }

                worksheet.SetRowHeightInPixels(r.Index + 1, r.Height);
            }

            foreach (C1.Win.C1FlexGrid.Column r in grid.Cols)
            {
                if (r.Width < 0)
                {
                    continue;
                }

                worksheet.SetColumnWidthInPixels(r.Index + 1, r.Width);
            }
            
            IStyle extraHeaderCellStyle = ConvertStyle(report.TableSettings.ColumnHeaderStyle,
                "MeasureStyle" + report.ReportID);
            IStyle headerRowStyle = ConvertStyle(report.TableSettings.RowHeaderStyle, "MemberStyle" + report.ReportID);
            IStyle subTotalStyle = ConvertStyle(report.TableSettings.SubtotalStyle,
                "HierarchyStyle" + report.ReportID);
            IStyle cellStyle = ConvertStyle(report.TableSettings.DataStyle, "DataStyle" + report.ReportID);
            IStyle headerColumnStyle = ConvertStyle(report.TableSettings.ColumnHeaderStyle,
                "ColumnHeaderStyle" + report.ReportID);
            IStyle headerCellStyle = ConvertStyle(report.TableSettings.RowHeaderStyle,
                "RowHeaderStyle" + report.ReportID);
            IStyle extraColumnHeaderStyle = ConvertStyle(report.TableSettings.ExtraColumnHeaderStyle,
                "ExtraColumnHeaderStyle" + report.ReportID);
            IStyle extraRowHeaderStyle = ConvertStyle(report.TableSettings.ExtraRowHeaderStyle,
                "ExtraRowHeaderStyle" + report.ReportID);

            IStyle extraRowCellStyle = null;
            IStyle extraColumnCellStyle = null;

            IStyle extraRowColumnCellStyle = null;

            IStyle maxValueStyle = ConvertStyle(report.TableSettings.MaxStyle, "MaxStyle" + report.ReportID);
            IStyle minValueStyle = ConvertStyle(report.TableSettings.MinStyle, "MinStyle" + report.ReportID);
            IStyle subTotalValueStyle = ConvertStyle(report.TableSettings.SubtotalStyle,
                "SubTotalStyle" + report.ReportID);

            // Extra treatment which requires a dictionary
            // This treatment is done according to member UNAMEs in measurestyles + exceptions
            Dictionary<string, IStyle> measureStyles = new Dictionary<string, IStyle>();

            foreach (String measureId in report.TableSettings.MeasureStyles.Keys)
            {
                string mUname = measureId;
                TableStyle mCasted = report.TableSettings.MeasureStyles[mUname];
                string styleName = "mstyle" + mUname + report.ReportID;

                IStyle mCastedStyle = ConvertStyle(mCasted, styleName);
                measureStyles.Add(mUname, mCastedStyle);
            }

            // Also do check for exceptions - add new styles to book

            Dictionary<string, IStyle> maxStyles = new Dictionary<string, IStyle>();
            Dictionary<string, IStyle> minStyles = new Dictionary<string, IStyle>();

            foreach (String exception in report.TableSettings.ExceptionStyles.Keys)
            {
                string mUname = exception;
                TableStyle mCasted = report.TableSettings.ExceptionStyles[mUname].MaxStyle;
                TableStyle mMinCasted = report.TableSettings.ExceptionStyles[mUname].MinStyle;

                string maxkey = "max" + report.TableSettings.ExceptionStyles[mUname] + report.ReportID;
                string minkey = "min" + report.TableSettings.ExceptionStyles[mUname] + report.ReportID;

                IStyle mCastedStyle = ConvertStyle(mCasted, maxkey);
                IStyle mMinCastedStyle = ConvertStyle(mMinCasted, minkey);

                maxStyles.Add(mUname, mCastedStyle);
                minStyles.Add(mUname, mMinCastedStyle);

                // key for unique name -> style to apply pr. rule
            }


            if (table.ResultDisplayMode == ResultDisplayModeEnum.Average)
            {
                extraRowCellStyle = ConvertStyle(report.TableSettings.AverageBottomStyle,
                    "ExtraRowData" + report.ReportID);
                extraColumnCellStyle = ConvertStyle(report.TableSettings.AverageRightStyle,
                    "ExtraColumnData" + report.ReportID);
                extraRowColumnCellStyle = ConvertStyle(report.TableSettings.AverageRightBottomStyle,
                    "ExtraRowColumnData" + report.ReportID);
            }

            if (table.ResultDisplayMode == ResultDisplayModeEnum.Difference)
            {
                extraRowCellStyle = ConvertStyle(report.TableSettings.DifferenceBottomStyle,
                    "ExtraRowData" + report.ReportID);
                extraColumnCellStyle = ConvertStyle(report.TableSettings.DifferenceRightStyle,
                    "ExtraColumnData" + report.ReportID);
                extraRowColumnCellStyle = ConvertStyle(report.TableSettings.DifferenceRightBottomStyle,
                    "ExtraRowColumnData" + report.ReportID);
            }

            if (table.ResultDisplayMode == ResultDisplayModeEnum.DissipationInSet)
            {
                extraRowCellStyle = ConvertStyle(report.TableSettings.SumsRightStyle,
                    "ExtraRowData" + report.ReportID);
                extraColumnCellStyle = ConvertStyle(report.TableSettings.SumsBottomStyle,
                    "ExtraColumnData" + report.ReportID);
                extraRowColumnCellStyle = ConvertStyle(report.TableSettings.SumsRightBottomStyle,
                    "ExtraRowColumnData" + report.ReportID);
            }

            if (table.ResultDisplayMode == ResultDisplayModeEnum.PercentInSeries)
            {
                extraRowCellStyle = ConvertStyle(report.TableSettings.PercentInSeriesRightStyle,
                    "ExtraRowData" + report.ReportID);
                extraColumnCellStyle = ConvertStyle(report.TableSettings.PercentInSeriesBottomStyle,
                    "ExtraColumnData" + report.ReportID);
                extraRowColumnCellStyle = ConvertStyle(report.TableSettings.PercentInSeriesRightBottomStyle,
                    "ExtraRowColumnData" + report.ReportID);
            }

            if (table.ResultDisplayMode == ResultDisplayModeEnum.PercentInSet)
            {
                extraRowCellStyle = ConvertStyle(report.TableSettings.PercentInSetRightStyle,
                    "ExtraRowData" + report.ReportID);
                extraColumnCellStyle = ConvertStyle(report.TableSettings.PercentInSetBottomStyle,
                    "ExtraColumnData" + report.ReportID);
                extraRowColumnCellStyle = ConvertStyle(report.TableSettings.PercentInSetRightBottomStyle,
                    "ExtraRowColumnData" + report.ReportID);
            }

            if (table.ResultDisplayMode == ResultDisplayModeEnum.SumsBoth ||
                table.ResultDisplayMode == ResultDisplayModeEnum.SumsBottom ||
                table.ResultDisplayMode == ResultDisplayModeEnum.SumsRight)
            {
                extraRowCellStyle = ConvertStyle(report.TableSettings.PercentInSetRightStyle,
                    "ExtraRowData" + report.ReportID);
                extraColumnCellStyle = ConvertStyle(report.TableSettings.PercentInSetBottomStyle,
                    "ExtraColumnData" + report.ReportID);
                extraRowColumnCellStyle = ConvertStyle(report.TableSettings.PercentInSetRightBottomStyle,
                    "ExtraRowColumnData" + report.ReportID);
            }


            // Set generic cell values
            IStyle now = cellStyle;

            TableStyle now_cast = report.TableSettings.DataStyle;

            // Walks the grid, not the table. The grid cell's own style is preferred; when it has
            // none, the displayed style of its cell range is used. A cell with neither is left
            // with no style and no border.
            for (int y = 0; y < grid.Rows.Count; y++)
            {
                for (int x = 0; x < grid.Cols.Count; x++)
                {
                    var ensta = string.Format("{0}|{1}", y, x);
                    string format = null;

                    var cseType = grid.GetCellStyle(y, x);
                    if (cseType == null)
                    {
                        var crg = grid.GetCellRange(y, x);
                        cseType = crg.StyleDisplay;
                    }

                    if (cseType == null)
                    {
                        continue;
                    }

                    // assume cellStyle as default...
                    if (cseType.Name == "RowHeader")
                    {
                        // Style names set by the grid decide the workbook style: RowHeader and
                        // ColumnHeader map to the two header styles.
                        now = headerCellStyle;
                        now_cast = report.TableSettings.RowHeaderStyle;
                    }
                    else if (!String.IsNullOrEmpty(cseType.Name) && cseType.Name == "ColumnHeader")
                    {
                        now = headerColumnStyle;
                        now_cast = report.TableSettings.ColumnHeaderStyle;
                    }
                    else if (!string.IsNullOrEmpty(cseType.Name) && cseType.Name.Contains("MINIMUM"))
                    {
                        // Get measure unique name from the style name
                        var uname = cseType.Name.Substring(8);

                        var vItem = grid[y, x];

                        // Not all types are "double-able"
                        var cValue = System.Convert.ToDouble(vItem);

                        if (report.TableSettings.ExceptionStyles[uname].MaxValue <= cValue)
                        {
                            now = maxStyles[uname];
                            format = cseType.Format;
                        }
                        else if (report.TableSettings.ExceptionStyles[uname].MinValue >= cValue)
                        {
                            now = minStyles[uname];
                            format = cseType.Format;
                        }
                    }
                    else if (!string.IsNullOrEmpty(cseType.Name) && cseType.Name.Contains("MAXIMUM"))
                    {
                        // Get measure unique name from the style name
                        var uname = cseType.Name.Substring(8);

                        var vItem = grid[y, x];

                        // Not all types are "double-able"
                        var cValue = System.Convert.ToDouble(vItem);

                        if (report.TableSettings.ExceptionStyles[uname].MaxValue <= cValue)
                        {
                            now = maxStyles[uname];
                            format = cseType.Format;
                        }
                        else if (report.TableSettings.ExceptionStyles[uname].MinValue >= cValue)
                        {
                            now = minStyles[uname];
                            format = cseType.Format;
                        }
                    }
                    else
                    {
                        // Any other style name is treated as data and keeps the grid's own number
                        // format.
                        now = cellStyle;
                        format = cseType.Format;

                        now_cast = report.TableSettings.DataStyle;
                    }

                    worksheet.Range[y + 1, x + 1].CellStyle = now;
                    // The format goes on the cell itself, after the named style that would reset it.
                    if (!String.IsNullOrEmpty(format))
                        worksheet.Range[y + 1, x + 1].NumberFormat = format;
                    worksheet.Range[y + 1, x + 1].BorderAround(ExcelLineStyle.Thin, now_cast.BorderColor);
                }
            }
        }

        private void MergeCellsFromGrid(IWorksheet worksheet, OlapTable table, C1FlexGrid grid)
        {
            // Our two MergeRangeList...
            MergeRangeList mergeRangeRows = new MergeRangeList();
            MergeRangeList mergeRangeColumns = new MergeRangeList();

            foreach(CellRange rng in grid.MergedRanges)
            {
                // The grid's merged ranges are copied directly, each zero-based corner shifted by
                // one.
                worksheet.Range[rng.TopRow+1, rng.LeftCol+1, rng.BottomRow+1, rng.RightCol+1].Merge();
            }
        }


        private void SetTableDataFromGrid(IWorksheet worksheet, OlapTable table, C1FlexGrid grid)
        {
            // We could just set the value in worksheet.Range[x+1, y+1].Value = table.Rows[x][y] - but we do want to differentiate
            // between values, labels and (later) more... - so we treat this as separate "formats" - to compare with
            // the concept of GridStyles in OLE - Provider grids. 

            // Writing is done as values/formulas and formulas (sums) mixed...
            for (int x = 0; x < grid.Cols.Count; x++)
            {
                // Loops over the grid's columns and rows, but reads table.Rows at the same
                // positions whenever the grid cell holds a ValueItem. The subtotal formulas and
                // counter offsets therefore work as in SetTableData.
                int counter = 0;
                for (int y = 0; y < grid.Rows.Count; y++)
                {
                    // The grid cell's data object decides the path: a ValueItem goes through the
                    // table, and anything else is taken from the grid's cell range.
                    if (grid[y, x] is ValueItem)
                    {
                        string format = ((ValueItem)table.Rows[y][x]).FormatString;

                        if (table.subRows.Keys.Contains(y))
                        {
                            var subRow = table.subRows[y];

                            // Subtotal formulas follow SetTableData: leaf subtotals sum their span
                            // moved down by counter, and parent subtotals add their children's
                            // cells at EndRow + 2 + i.
                            if (subRow.children.Count == 0)
                            {
                                string rangeMin =
                                    worksheet.Range[subRow.StartRow + 1 + counter, x + 1].AddressLocal;
                                string rangeMax = worksheet.Range[subRow.EndRow + 1 + counter, x + 1].AddressLocal;

                                worksheet.Range[y + 1, x + 1].Formula = "=SUM(" + rangeMin + ":" + rangeMax + ")";

                                // Check for format

                                if (!String.IsNullOrEmpty(format))
                                {
                                    worksheet.Range[y + 1, x + 1].CellStyle.NumberFormat = format;
                                }
                            }
                            else
                            {
                                // Sum subtotals...
                                string sumfunc = "SUM(";
                                for (int i = 0; i < subRow.children.Count; i++)
                                {
                                    var a = subRow.children[i];
                                    sumfunc += worksheet.Range[a.EndRow + 2 + i, x + 1].AddressLocal;

                                    if (i + 1 < subRow.children.Count)
                                    {
                                        sumfunc += ";";
                                    }
                                }
                                sumfunc += ")";

                                worksheet.Range[y + 1, x + 1].Formula = sumfunc;


                                // Check for format

                                if (!String.IsNullOrEmpty(format))
                                {
                                    worksheet.Range[y + 1, x + 1].CellStyle.NumberFormat = format;
                                }
                            }

                            counter++; //only counted on only actual "breaks"...
                        }
                        else
                        {
                            var i = (ValueItem)table.Rows[y][x];
                            if (((ValueItem)table.Rows[y][x]).Value.IsNumeric)
                            {
                                OlapValue ox = i.TransformedValue;
                                if (ox == null)
                                {
                                    ox = i.Value;
                                }
                                worksheet.Range[y + 1, x + 1].Number = ox.DoubleValue;

                                // Check for format
                                format = null;
                                format = ox.FormatString;
                                if (!String.IsNullOrEmpty(format))
                                {
                                    worksheet.Range[y + 1, x + 1].CellStyle.NumberFormat = format;
                                }
                            }
                            else
                            {
                                worksheet.Range[y + 1, x + 1].Text = i.Value.ToString();
                            }
                        }
                    }
                    else
                    {
                        // Non-ValueItem cells that parse as a double in the current culture become
                        // numbers and keep the grid's display format. The rest are written as the
                        // grid's displayed text.
                        CellRange crg = grid.GetCellRange(y, x);
                        double baby;
                        if (crg.Data != null && System.Double.TryParse(crg.Data.ToString(), out baby))
                        {
                            worksheet.Range[y + 1, x + 1].Number = baby;
                            if (!String.IsNullOrEmpty(crg.StyleDisplay.Format))
                                worksheet.Range[y + 1, x + 1].NumberFormat = crg.StyleDisplay.Format;
                        }
                        else
                            worksheet.Range[y + 1, x + 1].Text = crg.DataDisplay;
                    }
                }
            }
        }

        public void WriteToFile(IPlayerDocument playerDocument, string filePath, Dictionary<C1FlexGrid, Dictionary<Image, CellRange>> miniGraphData)
        {
            // The extension decides the version once for the whole book.
            ExcelVersion version = filePath.ToLower().EndsWith(".xlsx") ? ExcelVersion.Excel2007 : ExcelVersion.Excel97to2003;

            // Here we pass along the dictionary iteratively - the grid's "Tag" tells which report it belongs to.

            foreach (KeyValuePair<C1FlexGrid, Dictionary<Image,CellRange>> kvp in miniGraphData)
            {
                // For a dashboard, each grid is matched to its report by comparing the key of the
                // IAnalysis in the grid's Tag with the report's key. The first match writes that
                // report's sheets into the shared book. A grid whose Tag is not an IAnalysis stops
                // the export with a null reference. Grids are written in the dictionary's
                // enumeration order.
                if (playerDocument is DashBoard)
                {
                    foreach (Report r in (playerDocument as DashBoard).Reports)
                    {
                        if ((kvp.Key.Tag as IAnalysis).Identification.Key == r.Identification.Key)
                        {
                            PrepareDocument(kvp.Key, r, version, kvp.Value);
                            break;
                        }
                    }
                }
            }

            // If no grid matched, an empty book is saved.
            if (activeBook == null)
                activeBook = application.Workbooks.Create(1);
            // The version is set again here because a book created at this point has not had it
            // set yet.
            activeBook.Version = version;
            activeBook.SaveAs(filePath, ExcelSaveType.SaveAsXLS);
        }
    }
}
