// Stand-in for the Syncfusion package: SfBarcodeGenerator, its Value drawn as Code 128 or EAN bars (SVG) with the text below.
using System.Text;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.StandIn;

namespace Syncfusion.Blazor.BarcodeGenerator
{
    public enum BarcodeType
    {
        Code39 = 0, Code39Extended = 1, Code11 = 2, Codabar = 3, Code32 = 4, Code93 = 5, Code128A = 6, Code128B = 7, Code128C = 8,
        Ean8 = 9, Ean13 = 10, UpcA = 11, UpcE = 12, Code128 = 13
    }

    public class SfBarcodeGenerator : SfStandInComponent
    {
        [Parameter] public string Value { get; set; }
        [Parameter] public BarcodeType Type { get; set; } = BarcodeType.Code128;
        [Parameter] public string Width { get; set; } = "100%";
        [Parameter] public string Height { get; set; } = "100px";
        [Parameter] public string ForeColor { get; set; } = "black";
        [Parameter] public string BackgroundColor { get; set; } = "white";
        [Parameter] public bool ShowText { get; set; } = true;

        // Code 128 symbol patterns (bar, space, bar, space, bar, space widths), values 0-106; 103-105 start A/B/C, 106 stop.
        private static readonly string[] Code128Patterns = (
            "212222 222122 222221 121223 121322 131222 122213 122312 132212 221213 221312 231212 112232 122132 122231 113222 123122 123221 223211 221132 " +
            "221231 213212 223112 312131 311222 321122 321221 312212 322112 322211 212123 212321 232121 111323 131123 131321 112313 132113 132311 211313 " +
            "231113 231311 112133 112331 132131 113123 113321 133121 313121 211331 231131 213113 213311 213131 311123 311321 331121 312113 312311 332111 " +
            "314111 221411 431111 111224 111422 121124 121421 141122 141221 112214 112412 122114 122411 142112 142211 241211 221114 413111 241112 134111 " +
            "111242 121142 121241 114212 124112 124211 411212 421112 421211 212141 214121 412121 111143 111341 131141 114113 114311 411113 411311 113141 " +
            "114131 311141 411131 211412 211214 211232 2331112").Split(' ');

        private static readonly string[] EanL = { "0001101", "0011001", "0010011", "0111101", "0100011", "0110001", "0101111", "0111011", "0110111", "0001011" };
        private static readonly string[] EanG = { "0100111", "0110011", "0011011", "0100001", "0011101", "0111001", "0000101", "0010001", "0001001", "0010111" };
        private static readonly string[] EanR = { "1110010", "1100110", "1101100", "1000010", "1011100", "1001110", "1010000", "1000100", "1001000", "1110100" };
        private static readonly string[] EanParity = { "LLLLLL", "LLGLGG", "LLGGLG", "LLGGGL", "LGLLGG", "LGGLLG", "LGGGLL", "LGLGLG", "LGLGGL", "LGGLGL" };

        /// <summary>The modules of a Code 128 symbol as a string of '1' (bar) and '0' (space), or null where the text can't be coded.</summary>
        private static string Code128(string text, BarcodeType type)
        {
            var codes = new List<int>();
            if (type == BarcodeType.Code128C || (type == BarcodeType.Code128 && text.Length >= 4 && text.Length % 2 == 0 && text.All(char.IsDigit)))
            {
                if (text.Length % 2 != 0 || !text.All(char.IsDigit)) return null;
                codes.Add(105);
                for (var i = 0; i < text.Length; i += 2) codes.Add(int.Parse(text.Substring(i, 2)));
            }
            else if (type == BarcodeType.Code128A)
            {
                codes.Add(103);
                foreach (var c in text)
                {
                    if (c >= 32 && c <= 95) codes.Add(c - 32);
                    else if (c < 32) codes.Add(c + 64);
                    else return null;
                }
            }
            else
            {
                codes.Add(104);
                foreach (var c in text)
                {
                    if (c < 32 || c > 127) return null;
                    codes.Add(c - 32);
                }
            }
            var sum = codes[0];
            for (var i = 1; i < codes.Count; i++) sum += codes[i] * i;
            codes.Add(sum % 103);
            codes.Add(106);
            var modules = new StringBuilder();
            foreach (var code in codes)
            {
                var pattern = Code128Patterns[code];
                for (var i = 0; i < pattern.Length; i++) modules.Append(i % 2 == 0 ? '1' : '0', pattern[i] - '0');
            }
            return modules.ToString();
        }

        /// <summary>The modules of an EAN-13 (12 or 13 digits) or EAN-8 (7 or 8 digits) symbol; the check digit is added where missing.</summary>
        private static string Ean(string text, int length, out string shown)
        {
            shown = text;
            if (!text.All(char.IsDigit) || (text.Length != length && text.Length != length - 1)) return null;
            var digits = text.Substring(0, length - 1).Select(c => c - '0').ToList();
            var sum = 0;
            for (var i = 0; i < digits.Count; i++) sum += digits[digits.Count - 1 - i] * (i % 2 == 0 ? 3 : 1);
            var check = (10 - sum % 10) % 10;
            if (text.Length == length && text[length - 1] - '0' != check) return null;
            digits.Add(check);
            shown = string.Concat(digits);
            var modules = new StringBuilder("101");
            if (length == 13)
            {
                var parity = EanParity[digits[0]];
                for (var i = 1; i <= 6; i++) modules.Append(parity[i - 1] == 'L' ? EanL[digits[i]] : EanG[digits[i]]);
                modules.Append("01010");
                for (var i = 7; i <= 12; i++) modules.Append(EanR[digits[i]]);
            }
            else
            {
                for (var i = 0; i < 4; i++) modules.Append(EanL[digits[i]]);
                modules.Append("01010");
                for (var i = 4; i < 8; i++) modules.Append(EanR[digits[i]]);
            }
            modules.Append("101");
            return modules.ToString();
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            var text = Value ?? string.Empty;
            var shown = text;
            string modules = null;
            // Only Code 128 and EAN-8 or EAN-13 get bars in this stub. Every other BarcodeType,
            // which Syncfusion's generator does draw, leaves modules null, so the value is shown
            // as plain text.
            switch (Type)
            {
                case BarcodeType.Ean13: modules = Ean(text, 13, out shown); break;
                case BarcodeType.Ean8: modules = Ean(text, 8, out shown); break;
                case BarcodeType.Code128:
                case BarcodeType.Code128A:
                case BarcodeType.Code128B:
                case BarcodeType.Code128C:
                    modules = text.Length == 0 ? null : Code128(text, Type);
                    break;
            }
            OpenRoot(b, 0, "div", "e-barcodegenerator e-control", $"width:{Px(Width)};display:inline-block;");
            if (modules == null)
            {
                b.OpenElement(10, "div");
                b.AddAttribute(11, "class", "e-barcode-text" + (text.Length > 0 ? " e-barcode-invalid" : ""));
                b.AddAttribute(12, "style", "font-family:monospace;text-align:center;");
                b.AddContent(13, text);
                b.CloseElement();
            }
            else
            {
                var svg = new StringBuilder();
                var textHeight = ShowText ? 12 : 0;
                svg.Append($"<svg viewBox=\"0 0 {modules.Length + 20} {60 + textHeight}\" preserveAspectRatio=\"none\" style=\"width:100%;height:{Px(Height)};background:{BackgroundColor};\" role=\"img\" aria-label=\"{System.Net.WebUtility.HtmlEncode(shown)}\">");
                for (var i = 0; i < modules.Length; i++)
                {
                    if (modules[i] != '1') continue;
                    var start = i;
                    while (i + 1 < modules.Length && modules[i + 1] == '1') i++;
                    svg.Append($"<rect x=\"{start + 10}\" y=\"2\" width=\"{i - start + 1}\" height=\"56\" fill=\"{ForeColor}\"/>");
                }
                if (ShowText)
                {
                    svg.Append($"<text x=\"{(modules.Length + 20) / 2}\" y=\"{58 + textHeight}\" font-size=\"10\" font-family=\"monospace\" text-anchor=\"middle\" fill=\"{ForeColor}\">{System.Net.WebUtility.HtmlEncode(shown)}</text>");
                }
                svg.Append("</svg>");
                b.AddMarkupContent(20, svg.ToString());
            }
            b.CloseElement();
        }

        private static string Px(string size) => string.IsNullOrEmpty(size) ? null : size.All(c => char.IsDigit(c) || c == '.') ? size + "px" : size;
    }
}
