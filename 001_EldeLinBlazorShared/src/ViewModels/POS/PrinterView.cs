/*
 * Holds a printer's id, name, OS name and print lines.
 */
namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class PrinterView
    {
        public byte Id { get; set; }

        public string? PrinterName { get; set; }

        public List<LineView> Lines { get; set; } = new();
        public string? OsName { get; set; }

        /// <summary>
        /// Memberwise copy: the Lines list is shared with the original.
        /// </summary>
        public PrinterView Clone()
        {
            return (PrinterView)this.MemberwiseClone();
        }
    }
}
