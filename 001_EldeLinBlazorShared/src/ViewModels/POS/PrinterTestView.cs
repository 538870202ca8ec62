/*
 * Holds the header, footer and replacement footer lines for a printer test, each starting as an
 * empty list.
 */
namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class PrinterTestView
    {
        public List<LineView> HeaderLines { get; set; } = [];
        public List<LineView> FooterLines { get; set; } = [];
        public List<LineView> ReplacementFooterLines { get; set; } = [];
        

    }
}
