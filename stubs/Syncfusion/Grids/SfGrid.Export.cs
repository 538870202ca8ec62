// Stand-in for the Syncfusion package (Syncfusion.Blazor.Grids): exporting the grid to Excel (through NPOI), CSV and PDF, and printing it.
using System.Globalization;
using System.Text;
using Microsoft.JSInterop;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.StandIn;

namespace Syncfusion.Blazor.Grids
{
    public partial class SfGrid<TValue>
    {
        /// <summary>The records an export writes: those given, else every record that matches the filters, in order.</summary>
        private async Task<List<object>> ExportRecordsAsync(IEnumerable<object> given)
        {
            if (given != null)
            {
                return given.ToList();
            }
            if (IsRemote)
            {
                var result = await dataManager.ExecuteAsync(BuildRequest(false), typeof(TValue));
                return result.Result.Cast<object>().ToList();
            }
            return DataOperations.Execute(LocalRecords().Cast<object>(), BuildRequest(false)).Result.Cast<object>().ToList();
        }

        private List<GridColumn> ExportColumns(List<GridColumn> given, bool includeTemplates)
        {
            var columns = given ?? ShownColumns();
            return columns.Where(c => c.Commands.Count == 0 && !c.IsCheckBox && !string.IsNullOrEmpty(c.Field) && (includeTemplates || c.Template == null || !string.IsNullOrEmpty(c.Field))).ToList();
        }

        private async Task SaveFileAsync(string fileName, byte[] content)
        {
            var js = JS;
            if (js != null)
            {
                await js.InvokeVoidAsync("saveAsFile", fileName, Convert.ToBase64String(content));
            }
        }

        public Task ExportToExcelAsync() => ExportToExcelAsync(null);

        /// <summary>Writes the grid's records to an .xlsx file and hands it to the browser.</summary>
        public async Task ExportToExcelAsync(ExcelExportProperties properties)
        {
            var bytes = await ExcelBytesAsync(properties ?? new ExcelExportProperties());
            await SaveFileAsync(FileName(properties?.FileName, ".xlsx"), bytes);
        }

        public Task ExcelExport(ExcelExportProperties properties = null) => ExportToExcelAsync(properties);

        public async Task ExportToCsvAsync(ExcelExportProperties properties = null)
        {
            properties ??= new ExcelExportProperties();
            var columns = ExportColumns(properties.Columns, properties.IncludeTemplateColumn);
            var records = await ExportRecordsAsync(properties.DataSource);
            var text = new StringBuilder();
            text.AppendLine(string.Join(",", columns.Select(c => Csv(c.Title))));
            foreach (var record in records)
            {
                text.AppendLine(string.Join(",", columns.Select(c => Csv(c.DisplayText(record)))));
            }
            await SaveFileAsync(FileName(properties.FileName, ".csv"), new UTF8Encoding(true).GetPreamble().Concat(Encoding.UTF8.GetBytes(text.ToString())).ToArray());
        }

        private static string Csv(string value)
        {
            value ??= string.Empty;
            return value.IndexOfAny(new[] { ',', '"', '\n', '\r' }) >= 0 ? "\"" + value.Replace("\"", "\"\"") + "\"" : value;
        }

        private string FileName(string given, string extension)
        {
            var name = string.IsNullOrWhiteSpace(given) ? "Export" : given;
            return name.EndsWith(extension, StringComparison.OrdinalIgnoreCase) ? name : name + extension;
        }

        private async Task<byte[]> ExcelBytesAsync(ExcelExportProperties properties)
        {
            var columns = ExportColumns(properties.Columns, properties.IncludeTemplateColumn);
            var records = await ExportRecordsAsync(properties.DataSource);
            using var workbook = new XSSFWorkbook();
            var sheet = workbook.CreateSheet("Sheet1");
            var styles = new Dictionary<string, ICellStyle>();
            var dateStyle = workbook.CreateCellStyle();
            dateStyle.DataFormat = workbook.CreateDataFormat().GetFormat("yyyy-mm-dd");
            int rowIndex = 0;
            if (properties.Header?.Rows != null)
            {
                rowIndex = WriteBand(workbook, sheet, properties.Header.Rows, 0, styles);
                rowIndex = Math.Max(rowIndex, properties.Header.HeaderRows);
            }
            if (properties.IncludeHeaderRow)
            {
                var header = sheet.CreateRow(rowIndex++);
                var bold = BandStyle(workbook, new ExcelStyle { Bold = true }, styles);
                for (int c = 0; c < columns.Count; c++)
                {
                    var cell = header.CreateCell(c);
                    cell.SetCellValue(columns[c].Title);
                    cell.CellStyle = bold;
                }
            }
            var handler = Events?.ExcelQueryCellInfoEvent;
            foreach (var record in records)
            {
                var row = sheet.CreateRow(rowIndex++);
                for (int c = 0; c < columns.Count; c++)
                {
                    var column = columns[c];
                    object value = column.ShowsLookedUpText ? column.DisplayText(record) : FieldReader.Get(record, column.Field);
                    if (handler != null && record is TValue typed)
                    {
                        var args = new ExcelQueryCellInfoEventArgs<TValue> { Column = column, Data = typed, Cell = new ExcelCellInfo { Value = value } };
                        handler(args);
                        value = args.Cell.Value;
                    }
                    SetCell(row.CreateCell(c), value, column, dateStyle);
                }
            }
            if (Parts.Aggregates.Count > 0)
            {
                var typedRecords = records.OfType<TValue>().ToList();
                foreach (var aggregate in Parts.Aggregates)
                {
                    var row = sheet.CreateRow(rowIndex++);
                    for (int c = 0; c < columns.Count; c++)
                    {
                        var summary = aggregate.Columns.FirstOrDefault(a => (a.ColumnName ?? a.Field) == columns[c].Field);
                        if (summary == null)
                        {
                            continue;
                        }
                        var context = Summarize(summary, typedRecords);
                        // Every aggregate type other than Count writes the sum in this stub,
                        // unlike Syncfusion, which computes Average, Min, Max, TrueCount,
                        // FalseCount and Custom as their types name.
                        object value = summary.Type == AggregateType.Count ? context.Count : context.Sum;
                        if (Events?.ExcelAggregateTemplateInfo != null)
                        {
                            var args = new ExcelAggregateEventArgs { Column = columns[c], Cell = new ExcelCellInfo { Value = value } };
                            Events.ExcelAggregateTemplateInfo(args);
                            value = args.Cell.Value;
                        }
                        SetCell(row.CreateCell(c), value, columns[c], dateStyle);
                    }
                }
            }
            if (properties.Footer?.Rows != null)
            {
                WriteBand(workbook, sheet, properties.Footer.Rows, rowIndex, styles);
            }
            for (int c = 0; c < columns.Count; c++)
            {
                sheet.SetColumnWidth(c, Math.Min(255, Math.Max(10, columns[c].Title.Length + 4)) * 256);
            }
            using var stream = new MemoryStream();
            workbook.Write(stream, true);
            return stream.ToArray();
        }

        private static void SetCell(ICell cell, object value, GridColumn column, ICellStyle dateStyle)
        {
            switch (value)
            {
                case null:
                    return;
                case DateTime date:
                    cell.SetCellValue(date);
                    cell.CellStyle = dateStyle;
                    return;
                case DateOnly day:
                    cell.SetCellValue(day.ToDateTime(TimeOnly.MinValue));
                    cell.CellStyle = dateStyle;
                    return;
                case bool flag:
                    cell.SetCellValue(flag);
                    return;
            }
            if (FieldReader.IsNumber(value) && string.IsNullOrEmpty(column?.Format))
            {
                cell.SetCellValue(FieldReader.ToDouble(value));
                return;
            }
            cell.SetCellValue(column == null ? Convert.ToString(value, CultureInfo.CurrentCulture) : FieldReader.Format(value, column.Format));
        }

        /// <summary>Writes the caller's header or footer rows, with their spans and styles; returns the next free row.</summary>
        private static int WriteBand(XSSFWorkbook workbook, ISheet sheet, List<ExcelRow> rows, int offset, Dictionary<string, ICellStyle> styles)
        {
            int next = offset;
            foreach (var band in rows.Where(r => r != null))
            {
                int index = offset + band.Index;
                var row = sheet.GetRow(index) ?? sheet.CreateRow(index);
                int column = 0;
                foreach (var item in band.Cells ?? new List<ExcelCell>())
                {
                    int at = item.Index > 0 ? item.Index : column;
                    var cell = row.CreateCell(at);
                    SetCell(cell, item.Value, null, null);
                    if (item.Style != null)
                    {
                        cell.CellStyle = BandStyle(workbook, item.Style, styles);
                    }
                    int colSpan = Math.Max(1, item.ColSpan);
                    int rowSpan = Math.Max(1, item.RowSpan);
                    if (colSpan > 1 || rowSpan > 1)
                    {
                        sheet.AddMergedRegion(new CellRangeAddress(index, index + rowSpan - 1, at, at + colSpan - 1));
                    }
                    column = at + colSpan;
                }
                next = Math.Max(next, index + 1);
            }
            return next;
        }

        private static ICellStyle BandStyle(XSSFWorkbook workbook, ExcelStyle style, Dictionary<string, ICellStyle> styles)
        {
            var key = $"{style.Bold}|{style.Italic}|{style.FontSize}|{style.FontName}|{style.NumberFormat}";
            if (styles.TryGetValue(key, out var known))
            {
                return known;
            }
            var font = workbook.CreateFont();
            font.IsBold = style.Bold;
            font.IsItalic = style.Italic;
            if (style.FontSize > 0)
            {
                font.FontHeightInPoints = style.FontSize;
            }
            if (!string.IsNullOrEmpty(style.FontName))
            {
                font.FontName = style.FontName;
            }
            var cellStyle = workbook.CreateCellStyle();
            cellStyle.SetFont(font);
            if (!string.IsNullOrEmpty(style.NumberFormat))
            {
                cellStyle.DataFormat = workbook.CreateDataFormat().GetFormat(style.NumberFormat);
            }
            styles[key] = cellStyle;
            return cellStyle;
        }

        public Task ExportToPdfAsync() => ExportToPdfAsync(null);

        /// <summary>Writes the grid's records as a table into a PDF file and hands it to the browser.</summary>
        public async Task ExportToPdfAsync(PdfExportProperties properties)
        {
            properties ??= new PdfExportProperties();
            var columns = ExportColumns(properties.Columns, properties.IncludeTemplateColumn);
            var records = await ExportRecordsAsync(properties.DataSource);
            var table = new List<string[]>();
            foreach (var record in records)
            {
                table.Add(columns.Select(c => c.DisplayText(record)).ToArray());
            }
            var totals = new List<string[]>();
            var typedRecords = records.OfType<TValue>().ToList();
            foreach (var aggregate in Parts.Aggregates)
            {
                totals.Add(columns.Select(c =>
                {
                    var summary = aggregate.Columns.FirstOrDefault(a => (a.ColumnName ?? a.Field) == c.Field);
                    if (summary == null)
                    {
                        return string.Empty;
                    }
                    var context = Summarize(summary, typedRecords);
                    // As in the Excel export, any aggregate type other than Count gives the sum
                    // here, where Syncfusion computes the aggregate its type names.
                    return summary.Type == AggregateType.Count ? context.Count : context.Sum;
                }).ToArray());
            }
            var writer = new PdfTableWriter(properties.PageOrientation == PageOrientation.Landscape)
            {
                HeaderHeight = properties.Header?.Height ?? 0,
                HeaderContents = properties.Header?.Contents,
                FooterHeight = properties.Footer?.Height ?? 0,
                FooterContents = properties.Footer?.Contents,
                RepeatHeader = properties.IsRepeatHeader
            };
            var bytes = writer.Write(columns.Select(c => c.Title).ToArray(), columns.Select(c => c.TextAlign).ToArray(), table, totals);
            await SaveFileAsync(FileName(properties.FileName, ".pdf"), bytes);
        }

        public Task PdfExport(PdfExportProperties properties = null) => ExportToPdfAsync(properties);

        /// <summary>Prints the page the grid is on through the browser.</summary>
        public async Task PrintAsync()
        {
            var js = JS;
            if (js != null)
            {
                // This stub prints the whole page through the browser's own print call, unlike
                // Syncfusion, which prints only the grid.
                await js.InvokeVoidAsync("print");
            }
        }

        public void Print()
        {
            _ = InvokeAsync(PrintAsync);
        }
    }
}
