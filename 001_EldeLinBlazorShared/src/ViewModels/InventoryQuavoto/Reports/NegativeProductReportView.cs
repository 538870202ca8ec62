/*
 * Holds one row of the negative-stock report: category, SKU, name and unit identify the product,
 * shown with its quantity.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports
{
    /// <summary>A product whose stock is below zero.</summary>
    public class NegativeProductReportView
    {
        public string Category { get; set; }
        public string SKU { get; set; }
        public string ProductName { get; set; }
        public string Unit { get; set; }
        public double Qty { get; set; }
    }
}
