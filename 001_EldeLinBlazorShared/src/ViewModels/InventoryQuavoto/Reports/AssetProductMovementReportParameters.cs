namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports
{
    /// <summary>The filter of an asset's movement report: the asset, the location, the supplier and the period.</summary>
    public class AssetProductMovementReportParameters
    {
        public int? AssetId { get; set; }
        public short? LocationId { get; set; }
        public int? SupplierId { get; set; }
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
    }
}
