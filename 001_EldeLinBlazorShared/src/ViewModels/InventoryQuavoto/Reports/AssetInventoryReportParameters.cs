namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports
{
    /// <summary>The filter of the asset movements report: the asset, its category, the location, the supplier and the period.</summary>
    public class AssetInventoryReportParameters
    {
        public int? AssetId { get; set; }
        public int? CategoryId { get; set; }
        public short? LocationId { get; set; }
        public int? SupplierId { get; set; }
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
    }
}
