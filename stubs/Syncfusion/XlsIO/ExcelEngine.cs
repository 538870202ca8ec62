// Stand-in for the Syncfusion package (Syncfusion.XlsIO): opens an uploaded workbook (through NPOI) and reads a sheet into a DataTable.
using System.Data;
using System.Globalization;
using NPOI.SS.UserModel;

namespace Syncfusion.XlsIO
{
    public enum ExcelVersion
    {
        Excel97to2003,
        Excel2007,
        Excel2010,
        Excel2013,
        Excel2016
    }

    public enum ExcelExportDataTableOptions
    {
        None,
        ColumnNames
    }

    public sealed class ExcelEngine : IDisposable
    {
        public IApplication Excel { get; } = new ExcelApplication();

        public void Dispose()
        {
            ((ExcelApplication)Excel).Close();
        }
    }

    public interface IApplication
    {
        ExcelVersion DefaultVersion { get; set; }
        IWorkbooks Workbooks { get; }
    }

    public interface IWorkbooks
    {
        IWorkbook Open(Stream stream);
    }

    public interface IWorkbook
    {
        IWorksheets Worksheets { get; }
    }

    public interface IWorksheets
    {
        IWorksheet this[int index] { get; }
        int Count { get; }
    }

    public interface IWorksheet
    {
        string Name { get; }
        IRange UsedRange { get; }
        DataTable ExportDataTable(IRange range, ExcelExportDataTableOptions options);
    }

    /// <summary>A block of cells, by first and last row and column (zero-based, inclusive).</summary>
    public interface IRange
    {
        /// <summary>
        /// Syncfusion XlsIO numbers rows and columns from 1; this stub keeps NPOI's numbering from
        /// 0, so a range given in XlsIO's numbers is one row and one column off here.
        /// </summary>
        int Row { get; }
        int Column { get; }
        int LastRow { get; }
        int LastColumn { get; }
    }

    internal sealed class ExcelApplication : IApplication, IWorkbooks
    {
        private readonly List<NPOI.SS.UserModel.IWorkbook> opened = new List<NPOI.SS.UserModel.IWorkbook>();

        public ExcelVersion DefaultVersion { get; set; } = ExcelVersion.Excel2016;

        public IWorkbooks Workbooks => this;

        public IWorkbook Open(Stream stream)
        {
            var workbook = WorkbookFactory.Create(stream);
            opened.Add(workbook);
            return new Workbook(workbook);
        }

        public void Close()
        {
            foreach (var workbook in opened)
            {
                workbook.Close();
            }
            opened.Clear();
        }
    }

    internal sealed class Workbook : IWorkbook, IWorksheets
    {
        private readonly NPOI.SS.UserModel.IWorkbook workbook;

        public Workbook(NPOI.SS.UserModel.IWorkbook workbook)
        {
            this.workbook = workbook;
        }

        public IWorksheets Worksheets => this;

        public IWorksheet this[int index] => new Worksheet(workbook.GetSheetAt(index));

        public int Count => workbook.NumberOfSheets;
    }

    internal sealed class CellRange : IRange
    {
        public int Row { get; init; }
        public int Column { get; init; }
        public int LastRow { get; init; }
        public int LastColumn { get; init; }
    }

    internal sealed class Worksheet : IWorksheet
    {
        private readonly ISheet sheet;
        private readonly DataFormatter formatter = new DataFormatter(CultureInfo.CurrentCulture);

        public Worksheet(ISheet sheet)
        {
            this.sheet = sheet;
        }

        public string Name => sheet.SheetName;

        public IRange UsedRange
        {
            get
            {
                int first = sheet.FirstRowNum;
                int last = sheet.LastRowNum;
                int firstColumn = int.MaxValue;
                int lastColumn = -1;
                for (int r = first; r <= last; r++)
                {
                    var row = sheet.GetRow(r);
                    if (row == null || row.FirstCellNum < 0)
                    {
                        continue;
                    }
                    firstColumn = Math.Min(firstColumn, row.FirstCellNum);
                    lastColumn = Math.Max(lastColumn, row.LastCellNum - 1);
                }
                return new CellRange { Row = first, Column = firstColumn == int.MaxValue ? 0 : firstColumn, LastRow = last, LastColumn = lastColumn };
            }
        }

        /// <summary>Copies the range into a table; with ColumnNames its first row names the columns.</summary>
        public DataTable ExportDataTable(IRange range, ExcelExportDataTableOptions options)
        {
            var table = new DataTable(sheet.SheetName);
            if (range == null || range.LastColumn < range.Column)
            {
                return table;
            }
            int firstData = range.Row;
            for (int c = range.Column; c <= range.LastColumn; c++)
            {
                string name = "Column" + (c - range.Column + 1);
                if (options == ExcelExportDataTableOptions.ColumnNames)
                {
                    var header = Text(sheet.GetRow(range.Row)?.GetCell(c));
                    if (!string.IsNullOrWhiteSpace(header))
                    {
                        name = header.Trim();
                    }
                }
                var unique = name;
                for (int n = 2; table.Columns.Contains(unique); n++)
                {
                    unique = name + n;
                }
                table.Columns.Add(unique, typeof(object));
            }
            if (options == ExcelExportDataTableOptions.ColumnNames)
            {
                firstData++;
            }
            for (int r = firstData; r <= range.LastRow; r++)
            {
                var row = sheet.GetRow(r);
                if (row == null)
                {
                    continue;
                }
                var values = new object[table.Columns.Count];
                bool any = false;
                for (int c = range.Column; c <= range.LastColumn; c++)
                {
                    var value = Value(row.GetCell(c));
                    values[c - range.Column] = value ?? DBNull.Value;
                    any |= value != null;
                }
                if (any)
                {
                    table.Rows.Add(values);
                }
            }
            return table;
        }

        private string Text(ICell cell) => cell == null ? null : formatter.FormatCellValue(cell);

        private object Value(ICell cell)
        {
            if (cell == null)
            {
                return null;
            }
            var type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                case CellType.Numeric:
                    return DateUtil.IsCellDateFormatted(cell) ? cell.DateCellValue : (object)cell.NumericCellValue;
                case CellType.Boolean:
                    return cell.BooleanCellValue;
                case CellType.String:
                    return string.IsNullOrEmpty(cell.StringCellValue) ? null : cell.StringCellValue;
                case CellType.Blank:
                    return null;
                default:
                    return Text(cell);
            }
        }
    }
}
