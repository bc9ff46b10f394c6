// Stand-in for Syncfusion XlsIO: writes a workbook kept by this stand-in to a real .xlsx or .xls
// file through NPOI. Charts are written (in .xlsx only) as DrawingML text that replaces the chart
// parts NPOI makes for them.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security;
using System.Text;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace Syncfusion.XlsIO
{
    internal static class NpoiWriter
    {
        private const int EmuPerPixel = 9525;
        private const int DefaultColumnPixels = 64;
        private const int DefaultRowPixels = 20;

        public static byte[] Write(WorkbookImpl book)
        {
            bool xlsx = book.Version == ExcelVersion.Excel2007;
            NPOI.SS.UserModel.IWorkbook file = xlsx ? (NPOI.SS.UserModel.IWorkbook) new XSSFWorkbook() : new HSSFWorkbook();
            var styles = new Dictionary<string, ICellStyle>();
            var charts = new Dictionary<string, string>();

            // Every sheet exists before any formula is parsed, since formulas refer to each other's sheets.
            foreach (IWorksheet sheet in book.Worksheets)
                file.CreateSheet(sheet.Name);

            for (int i = 0; i < book.Worksheets.Count; i++)
            {
                var sheet = (WorksheetImpl) book.Worksheets[i];
                ISheet target = file.GetSheetAt(i);
                if (sheet.Visibility == WorksheetVisibility.Hidden)
                    file.SetSheetHidden(i, SheetState.Hidden);
                target.DisplayGridlines = sheet.IsGridLinesVisible;
                target.ForceFormulaRecalculation = true;

                foreach (var entry in sheet.Cells)
                {
                    int r = (int) (entry.Key >> 20), c = (int) (entry.Key & 0xFFFFF);
                    Cell cell = entry.Value;
                    IRow row = target.GetRow(r - 1) ?? target.CreateRow(r - 1);
                    ICell fileCell = row.CreateCell(c - 1);
                    if (cell.Formula != null)
                        fileCell.SetCellFormula(FileFormula(cell.Formula, book));
                    else if (cell.Value is double)
                        fileCell.SetCellValue((double) cell.Value);
                    else if (cell.Value != null)
                        fileCell.SetCellValue((string) cell.Value);
                    fileCell.CellStyle = GetStyle(file, styles, cell);
                }

                foreach (Rectangle merge in sheet.Merges)
                    target.AddMergedRegion(new CellRangeAddress(merge.Top - 1, merge.Bottom - 2, merge.Left - 1, merge.Right - 2));
                foreach (var height in sheet.RowHeights)
                    (target.GetRow(height.Key - 1) ?? target.CreateRow(height.Key - 1)).HeightInPoints = (float) (height.Value * 0.75);
                foreach (var width in sheet.ColumnWidths)
                    target.SetColumnWidth(width.Key - 1, (int) Math.Round(Math.Max(0, width.Value - 5) / 7.0 * 256));
                foreach (int column in sheet.AutofitColumns)
                    target.AutoSizeColumn(column - 1);

                if (sheet.Pictures.Count == 0 && (sheet.Charts.Count == 0 || !xlsx))
                    continue;
                IDrawing drawing = target.CreateDrawingPatriarch();
                foreach (var picture in sheet.Pictures)
                {
                    var png = new MemoryStream();
                    picture.Image.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                    IClientAnchor anchor = file.GetCreationHelper().CreateClientAnchor();
                    anchor.Row1 = picture.TopRow - 1;
                    anchor.Col1 = picture.LeftColumn - 1;
                    anchor.Row2 = picture.BottomRow - 1;
                    anchor.Col2 = picture.RightColumn - 1;
                    drawing.CreatePicture(anchor, file.AddPicture(png.ToArray(), PictureType.PNG));
                }
                if (!xlsx)
                    continue;
                foreach (ChartShape chart in sheet.Charts)
                {
                    var placed = (XSSFChart) ((XSSFDrawing) drawing).CreateChart(ChartAnchor(sheet, chart));
                    charts[placed.GetPackagePart().PartName.Name.TrimStart('/')] = ChartXml(chart);
                }
            }

            if (book.DisplayedTab >= 0 && book.DisplayedTab < book.Worksheets.Count &&
                book.Worksheets[book.DisplayedTab].Visibility == WorksheetVisibility.Visible)
            {
                file.SetActiveSheet(book.DisplayedTab);
                file.SetSelectedTab(book.DisplayedTab);
            }

            var output = new MemoryStream();
            file.Write(output);
            byte[] bytes = output.ToArray();
            return charts.Count == 0 ? bytes : ReplaceParts(bytes, charts);
        }

        /// <summary>The formula in the file's own separators: ',' between arguments, '.' in numbers.</summary>
        private static string FileFormula(string formula, WorkbookImpl book)
        {
            var sb = new StringBuilder();
            bool inText = false, inName = false;
            for (int i = 0; i < formula.Length; i++)
            {
                char ch = formula[i];
                if (ch == '"' && !inName) inText = !inText;
                else if (ch == '\'' && !inText) inName = !inName;
                else if (!inText && !inName)
                {
                    if (ch == book.DecimalSeparator && book.DecimalSeparator != '.' && i > 0 && i + 1 < formula.Length &&
                        char.IsDigit(formula[i - 1]) && char.IsDigit(formula[i + 1]))
                        ch = '.';
                    else if (ch == book.ArgumentSeparator)
                        ch = ',';
                }
                sb.Append(ch);
            }
            return sb.ToString();
        }

        private static ICellStyle GetStyle(NPOI.SS.UserModel.IWorkbook file, Dictionary<string, ICellStyle> styles, Cell cell)
        {
            CellFormat format = cell.Effective;
            string key = format.Key + "|" + string.Join(",", cell.Borders) + "|" + string.Join(",", cell.BorderColors.Select(c => c.ToArgb()));
            ICellStyle style;
            if (styles.TryGetValue(key, out style))
                return style;

            style = file.CreateCellStyle();
            if (format.Font_Name != null || format.Font_Size != null || format.Font_Color != null)
            {
                IFont font = (IFont) format;
                NPOI.SS.UserModel.IFont fileFont = file.CreateFont();
                fileFont.FontName = font.FontName;
                fileFont.FontHeightInPoints = font.Size;
                if (format.Font_Color != null)
                    SetFontColor(file, fileFont, font.RGBColor);
                style.SetFont(fileFont);
            }
            if (format.Back != null && format.Back.Value.A > 0)
            {
                style.FillPattern = FillPattern.SolidForeground;
                if (style is XSSFCellStyle)
                    ((XSSFCellStyle) style).SetFillForegroundColor(ToXssf(format.Back.Value));
                else
                    style.FillForegroundColor = PaletteIndex(file, format.Back.Value);
            }
            if (format.HAlign != null)
                style.Alignment = format.HAlign == ExcelHAlign.HAlignLeft ? NPOI.SS.UserModel.HorizontalAlignment.Left
                    : format.HAlign == ExcelHAlign.HAlignCenter ? NPOI.SS.UserModel.HorizontalAlignment.Center
                    : format.HAlign == ExcelHAlign.HAlignRight ? NPOI.SS.UserModel.HorizontalAlignment.Right
                    : NPOI.SS.UserModel.HorizontalAlignment.General;
            if (format.VAlign != null)
                style.VerticalAlignment = format.VAlign == ExcelVAlign.VAlignTop ? VerticalAlignment.Top
                    : format.VAlign == ExcelVAlign.VAlignCenter ? VerticalAlignment.Center : VerticalAlignment.Bottom;
            if (!string.IsNullOrEmpty(format.Format) && format.Format != "General")
                style.DataFormat = file.CreateDataFormat().GetFormat(format.Format);

            for (int side = 0; side < 4; side++)
            {
                if (cell.Borders[side] == ExcelLineStyle.None)
                    continue;
                BorderStyle line = cell.Borders[side] == ExcelLineStyle.Thin ? BorderStyle.Thin
                    : cell.Borders[side] == ExcelLineStyle.Medium ? BorderStyle.Medium : BorderStyle.Thick;
                Color color = cell.BorderColors[side];
                var xssf = style as XSSFCellStyle;
                short index = xssf == null ? PaletteIndex(file, color) : (short) 0;
                switch ((Side) side)
                {
                    case Side.Top:
                        style.BorderTop = line;
                        if (xssf != null) xssf.SetTopBorderColor(ToXssf(color)); else style.TopBorderColor = index;
                        break;
                    case Side.Bottom:
                        style.BorderBottom = line;
                        if (xssf != null) xssf.SetBottomBorderColor(ToXssf(color)); else style.BottomBorderColor = index;
                        break;
                    case Side.Left:
                        style.BorderLeft = line;
                        if (xssf != null) xssf.SetLeftBorderColor(ToXssf(color)); else style.LeftBorderColor = index;
                        break;
                    case Side.Right:
                        style.BorderRight = line;
                        if (xssf != null) xssf.SetRightBorderColor(ToXssf(color)); else style.RightBorderColor = index;
                        break;
                }
            }
            styles[key] = style;
            return style;
        }

        private static void SetFontColor(NPOI.SS.UserModel.IWorkbook file, NPOI.SS.UserModel.IFont font, Color color)
        {
            if (font is XSSFFont)
                ((XSSFFont) font).SetColor(ToXssf(color));
            else
                font.Color = PaletteIndex(file, color);
        }

        private static XSSFColor ToXssf(Color color)
        {
            return new XSSFColor(new[] { color.R, color.G, color.B });
        }

        /// <summary>The .xls palette colour nearest to the given one.</summary>
        private static short PaletteIndex(NPOI.SS.UserModel.IWorkbook file, Color color)
        {
            return ((HSSFWorkbook) file).GetCustomPalette().FindSimilarColor(color.R, color.G, color.B).Indexed;
        }

        /// <summary>The cells under the chart's pixel rectangle, with offsets inside them.</summary>
        private static XSSFClientAnchor ChartAnchor(WorksheetImpl sheet, ChartShape chart)
        {
            int col1, dx1, col2, dx2, row1, dy1, row2, dy2;
            Locate(chart.Left, i => sheet.ColumnWidths.ContainsKey(i + 1) ? sheet.ColumnWidths[i + 1] : DefaultColumnPixels, out col1, out dx1);
            Locate(chart.Left + chart.Width, i => sheet.ColumnWidths.ContainsKey(i + 1) ? sheet.ColumnWidths[i + 1] : DefaultColumnPixels, out col2, out dx2);
            Locate(chart.Top, i => sheet.RowHeights.ContainsKey(i + 1) ? (int) sheet.RowHeights[i + 1] : DefaultRowPixels, out row1, out dy1);
            Locate(chart.Top + chart.Height, i => sheet.RowHeights.ContainsKey(i + 1) ? (int) sheet.RowHeights[i + 1] : DefaultRowPixels, out row2, out dy2);
            return new XSSFClientAnchor(dx1 * EmuPerPixel, dy1 * EmuPerPixel, dx2 * EmuPerPixel, dy2 * EmuPerPixel, col1, row1, col2, row2);
        }

        private static void Locate(int pixels, Func<int, int> size, out int index, out int offset)
        {
            index = 0;
            while (size(index) > 0 && pixels >= size(index))
            {
                pixels -= size(index);
                index++;
            }
            offset = pixels;
        }

        private static byte[] ReplaceParts(byte[] package, Dictionary<string, string> parts)
        {
            var stream = new MemoryStream();
            stream.Write(package, 0, package.Length);
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Update, true))
            {
                foreach (var part in parts)
                {
                    zip.GetEntry(part.Key).Delete();
                    using (var writer = new StreamWriter(zip.CreateEntry(part.Key).Open(), new UTF8Encoding(false)))
                        writer.Write(part.Value);
                }
            }
            return stream.ToArray();
        }

        private static string ChartXml(ChartShape chart)
        {
            var sb = new StringBuilder();
            sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>");
            sb.Append("<c:chartSpace xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\" xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\">");
            sb.Append("<c:roundedCorners val=\"0\"/><c:chart>");
            if (!string.IsNullOrEmpty(chart.ChartTitle))
                sb.Append("<c:title><c:tx><c:rich><a:bodyPr/><a:lstStyle/><a:p><a:r><a:t>").Append(SecurityElement.Escape(chart.ChartTitle))
                  .Append("</a:t></a:r></a:p></c:rich></c:tx><c:overlay val=\"0\"/></c:title><c:autoTitleDeleted val=\"0\"/>");
            else
                sb.Append("<c:autoTitleDeleted val=\"1\"/>");
            var groups = chart.Series.Cast<ChartSerie>().Select((s, i) => new { Serie = s, Index = i }).GroupBy(s => s.Serie.SerieType).ToList();
            if (groups.Any(g => g.Key == ExcelChartType.Column_Clustered_3D || g.Key == ExcelChartType.Column_Stacked_3D))
                sb.Append("<c:view3D><c:rotX val=\"15\"/><c:rotY val=\"20\"/><c:rAngAx val=\"1\"/></c:view3D>");
            sb.Append("<c:plotArea><c:layout/>");
            object[] categories = chart.Series.Select(s => s.EnteredDirectlyCategoryLabels).FirstOrDefault(l => l != null);
            string axes = "<c:axId val=\"1\"/><c:axId val=\"2\"/>";
            foreach (var group in groups)
            {
                ExcelChartType type = group.Key;
                var first = group.First().Serie.SerieFormat.CommonSerieOptions;
                string element;
                switch (type)
                {
                    case ExcelChartType.Line:
                        element = "lineChart";
                        sb.Append("<c:lineChart><c:grouping val=\"standard\"/><c:varyColors val=\"0\"/>");
                        break;
                    case ExcelChartType.Area:
                        element = "areaChart";
                        sb.Append("<c:areaChart><c:grouping val=\"standard\"/><c:varyColors val=\"0\"/>");
                        break;
                    case ExcelChartType.Radar:
                        element = "radarChart";
                        sb.Append("<c:radarChart><c:radarStyle val=\"marker\"/><c:varyColors val=\"0\"/>");
                        break;
                    case ExcelChartType.Pie:
                        element = "pieChart";
                        sb.Append("<c:pieChart><c:varyColors val=\"1\"/>");
                        break;
                    case ExcelChartType.Column_Clustered_3D:
                    case ExcelChartType.Column_Stacked_3D:
                        element = "bar3DChart";
                        sb.Append("<c:bar3DChart><c:barDir val=\"col\"/><c:grouping val=\"")
                          .Append(type == ExcelChartType.Column_Stacked_3D ? "stacked" : "clustered").Append("\"/><c:varyColors val=\"0\"/>");
                        break;
                    default:
                        element = "barChart";
                        sb.Append("<c:barChart><c:barDir val=\"col\"/><c:grouping val=\"")
                          .Append(type == ExcelChartType.Column_Stacked ? "stacked" : "clustered").Append("\"/><c:varyColors val=\"0\"/>");
                        break;
                }
                foreach (var item in group)
                    AppendSerie(sb, item.Serie, item.Index, type, item.Serie.EnteredDirectlyCategoryLabels ?? categories);
                if (element == "barChart")
                {
                    sb.Append("<c:gapWidth val=\"150\"/>");
                    if (first.Overlap != 0 || type == ExcelChartType.Column_Stacked)
                        sb.Append("<c:overlap val=\"").Append(first.Overlap != 0 ? first.Overlap : 100).Append("\"/>");
                }
                if (element == "bar3DChart")
                    sb.Append("<c:gapWidth val=\"150\"/><c:shape val=\"box\"/>");
                if (element == "pieChart")
                    sb.Append("<c:firstSliceAng val=\"").Append(((first.FirstSliceAngle % 360) + 360) % 360).Append("\"/>");
                else
                    sb.Append(axes);
                sb.Append("</c:").Append(element).Append(">");
            }
            if (groups.Any(g => g.Key != ExcelChartType.Pie))
            {
                sb.Append("<c:catAx><c:axId val=\"1\"/><c:scaling><c:orientation val=\"minMax\"/></c:scaling><c:delete val=\"0\"/><c:axPos val=\"b\"/>");
                AppendAxisBody(sb, chart.PrimaryCategoryAxis);
                sb.Append("<c:crossAx val=\"2\"/><c:crosses val=\"autoZero\"/><c:auto val=\"1\"/><c:lblAlgn val=\"ctr\"/><c:lblOffset val=\"100\"/></c:catAx>");
                sb.Append("<c:valAx><c:axId val=\"2\"/><c:scaling><c:orientation val=\"minMax\"/></c:scaling><c:delete val=\"0\"/><c:axPos val=\"l\"/>");
                AppendAxisBody(sb, chart.PrimaryValueAxis);
                sb.Append("<c:crossAx val=\"1\"/><c:crosses val=\"autoZero\"/><c:crossBetween val=\"between\"/></c:valAx>");
            }
            AppendFill(sb, chart.PlotArea.Interior.ForegroundColor);
            sb.Append("</c:plotArea>");
            if (chart.HasLegend)
                sb.Append("<c:legend><c:legendPos val=\"r\"/><c:overlay val=\"0\"/></c:legend>");
            sb.Append("<c:plotVisOnly val=\"1\"/><c:dispBlanksAs val=\"gap\"/></c:chart>");
            AppendFill(sb, chart.ChartArea.Interior.ForegroundColor);
            sb.Append("</c:chartSpace>");
            return sb.ToString();
        }

        private static void AppendAxisBody(StringBuilder sb, ChartAxis axis)
        {
            if (axis.HasMajorGridLines)
                sb.Append("<c:majorGridlines/>");
            if (axis.HasMinorGridLines)
                sb.Append("<c:minorGridlines/>");
            if (!string.IsNullOrEmpty(axis.NumberFormat))
                sb.Append("<c:numFmt formatCode=\"").Append(SecurityElement.Escape(axis.NumberFormat)).Append("\" sourceLinked=\"0\"/>");
            sb.Append("<c:majorTickMark val=\"out\"/><c:minorTickMark val=\"none\"/><c:tickLblPos val=\"nextTo\"/>");
        }

        private static void AppendSerie(StringBuilder sb, ChartSerie serie, int index, ExcelChartType type, object[] categories)
        {
            bool lines = type == ExcelChartType.Line || type == ExcelChartType.Radar;
            sb.Append("<c:ser><c:idx val=\"").Append(index).Append("\"/><c:order val=\"").Append(index).Append("\"/>");
            sb.Append("<c:tx><c:v>").Append(SecurityElement.Escape(serie.Name ?? "")).Append("</c:v></c:tx>");
            var format = serie.SerieFormat;
            if (lines)
            {
                Color color = format.LineProperties.LineColor.IsEmpty ? format.AreaProperties.ForegroundColor : format.LineProperties.LineColor;
                if (!color.IsEmpty)
                    sb.Append("<c:spPr><a:ln w=\"").Append(LineWidth(format.LineProperties.LineWeight)).Append("\"><a:solidFill><a:srgbClr val=\"")
                      .Append(Hex(color)).Append("\"/></a:solidFill></a:ln></c:spPr>");
                sb.Append("<c:marker><c:symbol val=\"none\"/></c:marker>");
            }
            else
                AppendFill(sb, format.AreaProperties.ForegroundColor);

            var points = serie.DataPoints.Formatted.OrderBy(p => p.Index).ToList();
            foreach (var point in points.Where(p => !p.DataFormat.AreaProperties.ForegroundColor.IsEmpty))
            {
                sb.Append("<c:dPt><c:idx val=\"").Append(point.Index).Append("\"/>");
                AppendFill(sb, point.DataFormat.AreaProperties.ForegroundColor);
                sb.Append("</c:dPt>");
            }
            if (points.Any(p => p.DataLabels.IsValue))
            {
                sb.Append("<c:dLbls>");
                foreach (var point in points.Where(p => p.DataLabels.IsValue))
                    sb.Append("<c:dLbl><c:idx val=\"").Append(point.Index).Append("\"/>").Append(LabelFlags(true)).Append("</c:dLbl>");
                sb.Append(LabelFlags(false)).Append("</c:dLbls>");
            }
            if (categories != null)
            {
                sb.Append("<c:cat><c:strLit><c:ptCount val=\"").Append(categories.Length).Append("\"/>");
                for (int i = 0; i < categories.Length; i++)
                    sb.Append("<c:pt idx=\"").Append(i).Append("\"><c:v>").Append(SecurityElement.Escape(Convert.ToString(categories[i], CultureInfo.InvariantCulture) ?? ""))
                      .Append("</c:v></c:pt>");
                sb.Append("</c:strLit></c:cat>");
            }
            if (serie.Values != null)
            {
                IRange values = serie.Values;
                sb.Append("<c:val><c:numRef><c:f>").Append(SecurityElement.Escape(WorksheetImpl.QuoteName(values.Worksheet.Name)))
                  .Append("!$").Append(Implementation.RangeImpl.ColumnName(values.Column)).Append("$").Append(values.Row)
                  .Append(":$").Append(Implementation.RangeImpl.ColumnName(values.LastColumn)).Append("$").Append(values.LastRow)
                  .Append("</c:f></c:numRef></c:val>");
            }
            if (type == ExcelChartType.Line)
                sb.Append("<c:smooth val=\"0\"/>");
            sb.Append("</c:ser>");
        }

        private static string LabelFlags(bool showValue)
        {
            return "<c:showLegendKey val=\"0\"/><c:showVal val=\"" + (showValue ? 1 : 0) +
                   "\"/><c:showCatName val=\"0\"/><c:showSerName val=\"0\"/><c:showPercent val=\"0\"/><c:showBubbleSize val=\"0\"/>";
        }

        private static void AppendFill(StringBuilder sb, Color color)
        {
            if (!color.IsEmpty && color.A > 0)
                sb.Append("<c:spPr><a:solidFill><a:srgbClr val=\"").Append(Hex(color)).Append("\"/></a:solidFill></c:spPr>");
        }

        private static int LineWidth(ExcelChartLineWeight weight)
        {
            switch (weight)
            {
                case ExcelChartLineWeight.Hairline: return 3175;
                case ExcelChartLineWeight.Narrow: return 9525;
                case ExcelChartLineWeight.Wide: return 38100;
                default: return 19050;
            }
        }

        private static string Hex(Color color)
        {
            return color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2");
        }
    }
}
