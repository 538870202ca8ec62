namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    /// <summary>A goods received note as the GRN picker of the report filters lists it.</summary>
    public class SearchStockHeaderView
    {
        public int Id { get; set; }
        public string ReferenceNumber { get; set; }
    }
}
