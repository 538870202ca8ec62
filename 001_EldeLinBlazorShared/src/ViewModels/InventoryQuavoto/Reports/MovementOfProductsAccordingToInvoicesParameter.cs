namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports
{
    /// <summary>The filter of the report: the product (SKU), the location and the period.</summary>
    public class MovementOfProductsAccordingToInvoicesParameter
    {
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
        public short? LocationId { get; set; }
        public string SKU { get; set; }
    }
}
