namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports
{
    /// <summary>
    /// A product's movement over the report period at a location: opening, in, out and closing,
    /// as quantities and as costs.
    /// </summary>
    public class StockMovementReportView
    {
        public string SKU { get; set; }
        public string ProductName { get; set; }
        public string Unit { get; set; }
        public string CategoryName { get; set; }
        public string LocationName { get; set; }
        public double OpeningQty { get; set; }
        public double InQty { get; set; }
        public double OutQty { get; set; }
        public double ClosingQty { get; set; }
        public double OpeningCost { get; set; }
        public double InCost { get; set; }
        public double OutCost { get; set; }
        public double ClosingCost { get; set; }
    }
}
