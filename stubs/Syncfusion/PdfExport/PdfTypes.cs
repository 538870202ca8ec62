// Stand-in for the Syncfusion package (Syncfusion.PdfExport): the fonts, formats and cell styles that PDF export handlers set.
namespace Syncfusion.PdfExport
{
    /// <summary>
    /// Value holders for PDF export: fonts, string formats and grid cell styles keep what they are
    /// given and lay out nothing.
    /// </summary>
    public enum PdfTextDirection
    {
        None,
        LeftToRight,
        RightToLeft
    }

    public enum PdfTextAlignment
    {
        Left,
        Center,
        Right,
        Justify
    }

    public enum PdfFontFamily
    {
        Helvetica,
        Courier,
        TimesRoman
    }

    [Flags]
    public enum PdfFontStyle
    {
        Regular = 0,
        Bold = 1,
        Italic = 2
    }

    public class PdfStringFormat
    {
        public PdfTextDirection TextDirection { get; set; }
        public PdfTextAlignment Alignment { get; set; }
    }

    public abstract class PdfFont
    {
        protected PdfFont(float size)
        {
            Size = size;
        }

        public float Size { get; }
    }

    public class PdfStandardFont : PdfFont
    {
        public PdfStandardFont(PdfFontFamily fontFamily, float size, PdfFontStyle style = PdfFontStyle.Regular) : base(size)
        {
            FontFamily = fontFamily;
            Style = style;
        }

        public PdfFontFamily FontFamily { get; }
        public PdfFontStyle Style { get; }
    }

    public class PdfTrueTypeFont : PdfFont
    {
        /// <summary>
        /// The stream is only stored here, never read, unlike Syncfusion's PdfTrueTypeFont, which
        /// loads the font from it.
        /// </summary>
        public PdfTrueTypeFont(Stream fontStream, float size) : base(size)
        {
            FontStream = fontStream;
        }

        public Stream FontStream { get; }
    }

    public class PdfGridCellStyle
    {
        public PdfFont Font { get; set; }
        public PdfStringFormat StringFormat { get; set; }
    }

    /// <summary>A cell of an exported PDF table: what it shows and how.</summary>
    public class PdfGridCell
    {
        public object Value { get; set; }
        public PdfStringFormat StringFormat { get; set; }
        public PdfGridCellStyle Style { get; set; } = new PdfGridCellStyle();
    }

    public class PdfGridColumn
    {
        public float Width { get; set; }
    }

    public class PdfGridBeginCellLayoutEventArgs : EventArgs
    {
        public PdfGridCellStyle Style { get; set; }
    }
}
