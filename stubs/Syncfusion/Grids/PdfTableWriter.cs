// Stand-in for the Syncfusion package (Syncfusion.Blazor.Grids): writes a simple PDF file holding a table (the grid's PDF export).
using System.Globalization;
using System.Text;

namespace Syncfusion.Blazor.Grids
{
    /// <summary>
    /// Lays a table out over A4 pages in the standard Helvetica fonts: the caller's header and footer bands,
    /// the column titles (repeated on each page), the rows and the summary rows. Text outside Latin-1 shows as '?'.
    /// </summary>
    internal sealed class PdfTableWriter
    {
        private const double Margin = 36;
        private const double FontSize = 9;
        private const double RowHeight = 16;

        private readonly double width;
        private readonly double height;
        private readonly List<string> pages = new List<string>();

        public PdfTableWriter(bool landscape)
        {
            width = landscape ? 842 : 595;
            height = landscape ? 595 : 842;
        }

        public double HeaderHeight { get; set; }
        public List<PdfHeaderFooterContent> HeaderContents { get; set; }
        public double FooterHeight { get; set; }
        public List<PdfHeaderFooterContent> FooterContents { get; set; }
        public bool RepeatHeader { get; set; } = true;

        public byte[] Write(string[] titles, TextAlign[] aligns, List<string[]> rows, List<string[]> totals)
        {
            int count = Math.Max(1, titles.Length);
            double tableWidth = width - 2 * Margin;
            var weights = Enumerable.Range(0, titles.Length)
                .Select(c => Math.Max(4, Math.Min(40, Math.Max(titles[c].Length, rows.Take(200).Select(r => r[c]?.Length ?? 0).DefaultIfEmpty(0).Max())))).ToArray();
            double sum = Math.Max(1, weights.Sum());
            var widths = weights.Select(w => tableWidth * w / sum).ToArray();
            double top = height - Margin - HeaderHeight;
            double bottom = Margin + FooterHeight;
            var page = new StringBuilder();
            double y = top;
            bool first = true;

            void StartPage()
            {
                page = new StringBuilder();
                Band(page, HeaderContents, height - Margin);
                Band(page, FooterContents, Margin + FooterHeight);
                y = top;
                if (first || RepeatHeader)
                {
                    Row(page, titles, aligns, widths, y, true);
                    y -= RowHeight;
                }
                first = false;
            }

            StartPage();
            foreach (var row in rows.Concat(totals.Select(t => t)))
            {
                if (y - RowHeight < bottom)
                {
                    pages.Add(page.ToString());
                    StartPage();
                }
                Row(page, row, aligns, widths, y, totals.Contains(row));
                y -= RowHeight;
            }
            pages.Add(page.ToString());
            return Document();
        }

        private static string Number(double value) => value.ToString("0.##", CultureInfo.InvariantCulture);

        private void Row(StringBuilder content, string[] cells, TextAlign[] aligns, double[] widths, double y, bool bold)
        {
            double x = Margin;
            content.Append("0.8 G 0.5 w ").Append(Number(Margin)).Append(' ').Append(Number(y - RowHeight + 4)).Append(" m ")
                .Append(Number(width - Margin)).Append(' ').Append(Number(y - RowHeight + 4)).Append(" l S 0 G\n");
            for (int c = 0; c < widths.Length; c++)
            {
                var text = Fit(c < cells.Length ? cells[c] : string.Empty, widths[c] - 4);
                // Width is estimated at half the font size per character, not measured from the
                // font, so fitting and right or centre alignment are approximate, unlike the
                // package's export, which measures text with the font.
                double textWidth = text.Length * FontSize * 0.5;
                var align = c < aligns.Length ? aligns[c] : TextAlign.Left;
                double at = align == TextAlign.Right ? x + widths[c] - 2 - textWidth : align == TextAlign.Center ? x + (widths[c] - textWidth) / 2 : x + 2;
                Text(content, text, at, y - RowHeight + 8, FontSize, bold);
                x += widths[c];
            }
        }

        private void Band(StringBuilder content, List<PdfHeaderFooterContent> contents, double bandTop)
        {
            if (contents == null)
            {
                return;
            }
            // Only the type, value, position, points, font size and horizontal alignment of each
            // item are used; colours, dash style, vertical alignment and the font choice are
            // ignored here, whereas the package's export draws them.
            foreach (var item in contents.Where(i => i != null))
            {
                if (item.Type == ContentType.Line && item.Points != null)
                {
                    content.Append("0.5 w ").Append(Number(Margin + item.Points.X1)).Append(' ').Append(Number(bandTop - item.Points.Y1)).Append(" m ")
                        .Append(Number(Margin + item.Points.X2)).Append(' ').Append(Number(bandTop - item.Points.Y2)).Append(" l S\n");
                }
                else if (item.Type == ContentType.Text && !string.IsNullOrEmpty(item.Value))
                {
                    double size = item.Style?.FontSize > 0 ? item.Style.FontSize : 10;
                    double textWidth = item.Value.Length * size * 0.5;
                    double x = Margin + (item.Position?.X ?? 0);
                    if (item.Style?.HAlign == PdfHorizontalAlign.Center)
                    {
                        x = (width - textWidth) / 2;
                    }
                    else if (item.Style?.HAlign == PdfHorizontalAlign.Right)
                    {
                        x = width - Margin - textWidth;
                    }
                    Text(content, item.Value, x, bandTop - (item.Position?.Y ?? 0) - size, size, false);
                }
            }
        }

        private static string Fit(string text, double room)
        {
            text ??= string.Empty;
            int max = Math.Max(1, (int)(room / (FontSize * 0.5)));
            return text.Length <= max ? text : text.Substring(0, Math.Max(1, max - 1)) + ".";
        }

        private static void Text(StringBuilder content, string text, double x, double y, double size, bool bold)
        {
            content.Append("BT /").Append(bold ? "F2 " : "F1 ").Append(Number(size)).Append(" Tf ")
                .Append(Number(x)).Append(' ').Append(Number(y)).Append(" Td (").Append(Escape(text)).Append(") Tj ET\n");
        }

        private static string Escape(string text)
        {
            var result = new StringBuilder();
            foreach (var ch in text)
            {
                if (ch == '(' || ch == ')' || ch == '\\')
                {
                    result.Append('\\').Append(ch);
                }
                else if (ch < 32 || ch > 255)
                {
                    result.Append('?');
                }
                else
                {
                    result.Append(ch);
                }
            }
            return result.ToString();
        }

        /// <summary>Assembles the objects: catalog, page tree, fonts, and one page and content stream per page.</summary>
        private byte[] Document()
        {
            var objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                null,
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica-Bold /Encoding /WinAnsiEncoding >>"
            };
            var kids = new List<int>();
            foreach (var content in pages)
            {
                int contentId = objects.Count + 1;
                var bytes = Encoding.Latin1.GetBytes(content);
                objects.Add("<< /Length " + bytes.Length + " >>\nstream\n" + content + "endstream");
                int pageId = objects.Count + 1;
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + Number(width) + " " + Number(height) + "] /Resources << /Font << /F1 3 0 R /F2 4 0 R >> >> /Contents " + contentId + " 0 R >>");
                kids.Add(pageId);
            }
            objects[1] = "<< /Type /Pages /Kids [" + string.Join(" ", kids.Select(k => k + " 0 R")) + "] /Count " + kids.Count + " >>";
            using var stream = new MemoryStream();
            void Put(string text)
            {
                var bytes = Encoding.Latin1.GetBytes(text);
                stream.Write(bytes, 0, bytes.Length);
            }
            Put("%PDF-1.4\n%\u00e2\u00e3\u00cf\u00d3\n");
            var offsets = new List<long>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(stream.Position);
                Put((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
            }
            long xref = stream.Position;
            Put("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
            foreach (var offset in offsets)
            {
                Put(offset.ToString("D10", CultureInfo.InvariantCulture) + " 00000 n \n");
            }
            Put("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            return stream.ToArray();
        }
    }
}
