// Stand-in printout: a plain PDF that lists the fields of the printed records, for the routes the client asks a printable document from.
using System.Text;
using System.Text.Json.Nodes;

namespace EldeLin.Api;

public static class SimplePdf
{
    private const int LinesPerPage = 60;

    public static byte[] Of(string title, IEnumerable<JsonObject> records)
    {
        var lines = new List<string> { title, "" };
        foreach (JsonObject record in records)
        {
            foreach (var (key, value) in record)
            {
                lines.Add($"{key}: {(value is JsonValue v ? JsonStore.IdText(v) : value?.ToJsonString() ?? "")}");
            }
            lines.Add("");
        }
        var pages = lines.Select((line, i) => (line, i)).GroupBy(x => x.i / LinesPerPage, x => x.line).Select(g => g.ToList()).ToList();

        var objects = new List<string>
        {
            "<< /Type /Catalog /Pages 2 0 R >>",
            "", // the page tree, once the pages are numbered
            "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
        };
        var kids = new List<int>();
        foreach (var page in pages)
        {
            var text = new StringBuilder("BT /F1 10 Tf 12 TL 40 800 Td\n");
            foreach (string line in page)
            {
                text.Append('(').Append(Escape(line)).Append(") Tj T*\n");
            }
            text.Append("ET");
            objects.Add($"<< /Length {Encoding.ASCII.GetByteCount(text.ToString())} >>\nstream\n{text}\nendstream");
            int content = objects.Count;
            objects.Add($"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents {content} 0 R >>");
            kids.Add(objects.Count);
        }
        objects[1] = $"<< /Type /Pages /Kids [{string.Join(' ', kids.Select(k => $"{k} 0 R"))}] /Count {kids.Count} >>";

        var pdf = new StringBuilder("%PDF-1.4\n");
        var offsets = new List<int>();
        for (int i = 0; i < objects.Count; i++)
        {
            offsets.Add(Encoding.ASCII.GetByteCount(pdf.ToString()));
            pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
        }
        int xref = Encoding.ASCII.GetByteCount(pdf.ToString());
        pdf.Append($"xref\n0 {objects.Count + 1}\n0000000000 65535 f \n");
        foreach (int offset in offsets)
        {
            pdf.Append($"{offset:D10} 00000 n \n");
        }
        pdf.Append($"trailer\n<< /Size {objects.Count + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
        return Encoding.ASCII.GetBytes(pdf.ToString());
    }

    /// <summary>Text a standard PDF font can show: printable ASCII, with ( ) \ escaped; other letters become "?".</summary>
    private static string Escape(string line)
    {
        var text = new StringBuilder();
        foreach (char c in line.Length > 110 ? line[..110] : line)
        {
            text.Append(c is '(' or ')' or '\\' ? "\\" + c : c is >= ' ' and <= '~' ? c.ToString() : "?");
        }
        return text.ToString();
    }
}
