// Stand-in for the Syncfusion package (Syncfusion.Blazor.Grids): what callers set for an Excel or PDF export, and what the export events carry.
namespace Syncfusion.Blazor.Grids
{
    public class ExcelExportProperties
    {
        public string FileName { get; set; }
        public bool IncludeTemplateColumn { get; set; }
        public bool IncludeHeaderRow { get; set; } = true;

        /// <summary>Rows written above the grid's rows.</summary>
        public ExcelHeader Header { get; set; }
        public ExcelFooter Footer { get; set; }

        /// <summary>The columns to write; the grid's shown columns when null.</summary>
        public List<GridColumn> Columns { get; set; }

        /// <summary>The records to write; all the grid's records (filtered and sorted) when null.</summary>
        public IEnumerable<object> DataSource { get; set; }
    }

    public class ExcelHeader
    {
        public int HeaderRows { get; set; }
        public List<ExcelRow> Rows { get; set; }
    }

    public class ExcelFooter
    {
        public List<ExcelRow> Rows { get; set; }
    }

    public class ExcelRow
    {
        public int Index { get; set; }
        public List<ExcelCell> Cells { get; set; }
    }

    public class ExcelCell
    {
        public int Index { get; set; }
        public int ColSpan { get; set; } = 1;
        public int RowSpan { get; set; } = 1;
        public object Value { get; set; }
        public ExcelStyle Style { get; set; }
    }

    public class ExcelStyle
    {
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public double FontSize { get; set; }
        public string FontColor { get; set; }
        public string BackColor { get; set; }
        public string FontName { get; set; }
        public string NumberFormat { get; set; }
    }

    public class PdfExportProperties
    {
        public string FileName { get; set; }
        public bool IncludeTemplateColumn { get; set; }
        public bool IsRepeatHeader { get; set; } = true;
        public bool DisableAutoFitWidth { get; set; }
        public bool AllowHorizontalOverflow { get; set; } = true;
        public PageOrientation PageOrientation { get; set; }
        public PdfTheme Theme { get; set; }
        public PdfHeader Header { get; set; }
        public PdfFooter Footer { get; set; }
        public List<GridColumn> Columns { get; set; }
        public IEnumerable<object> DataSource { get; set; }
    }

    public enum PageOrientation
    {
        Portrait,
        Landscape
    }

    public class PdfHeader
    {
        public double FromTop { get; set; }
        public double Height { get; set; }
        public List<PdfHeaderFooterContent> Contents { get; set; }
    }

    public class PdfFooter
    {
        public double Height { get; set; }
        public List<PdfHeaderFooterContent> Contents { get; set; }
    }

    /// <summary>
    /// This stub offers only Text and Line, unlike Syncfusion's grid, whose PDF header and footer
    /// contents can also be a page number or an image.
    /// </summary>
    public enum ContentType
    {
        Text,
        Line
    }

    /// <summary>A text or a line drawn in the header or footer band of each exported page.</summary>
    public class PdfHeaderFooterContent
    {
        public ContentType Type { get; set; }
        public string Value { get; set; }
        public PdfPosition Position { get; set; }
        public PdfPoints Points { get; set; }
        public PdfContentStyle Style { get; set; }
        public bool IsTrueType { get; set; }
        public string Font { get; set; }
        public Syncfusion.PdfExport.PdfTextDirection TextDirection { get; set; }
    }

    public class PdfPosition
    {
        public double X { get; set; }
        public double Y { get; set; }
    }

    public class PdfPoints
    {
        public double X1 { get; set; }
        public double Y1 { get; set; }
        public double X2 { get; set; }
        public double Y2 { get; set; }
    }

    public class PdfContentStyle
    {
        public string TextPenColor { get; set; }
        public string TextBrushColor { get; set; }
        public string PenColor { get; set; }
        public double FontSize { get; set; }
        public PdfHorizontalAlign HAlign { get; set; }
        public PdfVerticalAlign VAlign { get; set; }
        public PdfDashStyle DashStyle { get; set; }
    }

    public enum PdfHorizontalAlign
    {
        Left,
        Right,
        Center
    }

    public enum PdfVerticalAlign
    {
        Top,
        Middle,
        Bottom
    }

    public enum PdfDashStyle
    {
        Solid,
        Dash
    }

    public class PdfTheme
    {
        public PdfThemeStyle Header { get; set; }
        public PdfThemeStyle Record { get; set; }
        public PdfThemeStyle Caption { get; set; }
    }

    public class PdfThemeStyle
    {
        public string FontColor { get; set; }
        public string FontName { get; set; }
        public double FontSize { get; set; }
        public bool Bold { get; set; }
        public PdfGridFont Font { get; set; }
    }

    public class PdfGridFont
    {
        public bool IsTrueType { get; set; }
        public float FontSize { get; set; }
        public string FontFamily { get; set; }
    }

    /// <summary>A cell being written to Excel: the handler may change its Value.</summary>
    public class ExcelQueryCellInfoEventArgs<T>
    {
        public GridColumn Column { get; set; }
        public T Data { get; set; }
        public ExcelCellInfo Cell { get; set; }
    }

    public class ExcelCellInfo
    {
        public object Value { get; set; }
    }

    /// <summary>A cell being written to the PDF table: the handler may change its Value and format.</summary>
    public class PdfQueryCellInfoEventArgs<T>
    {
        public GridColumn Column { get; set; }
        public T Data { get; set; }
        public Syncfusion.PdfExport.PdfGridCell Cell { get; set; }
    }

    /// <summary>A header cell being written to Excel.</summary>
    public class GridExcelHeaderQueryCellInfoEventArgs<T>
    {
        public GridColumn Column { get; set; }
    }

    public class PdfHeaderQueryCellInfoEventArgs
    {
        public GridColumn Column { get; set; }
        public Syncfusion.PdfExport.PdfGridCell Cell { get; set; }
        public Syncfusion.PdfExport.PdfGridColumn PdfGridColumn { get; set; }
    }

    public class PdfAggregateEventArgs
    {
        public GridColumn Column { get; set; }
        public Syncfusion.PdfExport.PdfGridCell Cell { get; set; }
    }

    /// <summary>A summary cell being written to Excel: the handler may change its Value.</summary>
    public class ExcelAggregateEventArgs
    {
        public GridColumn Column { get; set; }
        public ExcelCellInfo Cell { get; set; }
    }
}
