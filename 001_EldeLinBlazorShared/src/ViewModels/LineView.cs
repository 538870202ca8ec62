/*
 * A formatted text line. Clone makes a memberwise copy that shares nothing mutable, because every
 * field is a value or a string.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class LineView
    {
        public LineView Clone() => (LineView)MemberwiseClone();
        public string Font { get; set; }
        public string LineText { get; set; }
        public int LineTypeId { get; set; }
        public double FontSize { get; set; }
        public bool IsBold { get; set; }
    }
}
