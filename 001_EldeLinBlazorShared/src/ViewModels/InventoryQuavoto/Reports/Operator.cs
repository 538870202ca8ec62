namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports
{
    /// <summary>
    /// One choice of a report's filter drop-down: its id and the text shown for it.
    /// </summary>
    public class Operator
    {
        public int Id { get; set; }
        public string Type { get; set; }
    }
}
