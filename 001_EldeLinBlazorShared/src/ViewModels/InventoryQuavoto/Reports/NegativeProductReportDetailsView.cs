/*
 * Holds one row of the negative-stock details list. Qty and TotalQty are separate stored values,
 * and neither is worked out from the other here.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports
{
    /// <summary>A document that took a product's stock below zero.</summary>
    public class NegativeProductReportDetailsView
    {
        public DateTime Date { get; set; }
        public string ReferenceNumber { get; set; }
        public string ProductName { get; set; }
        public string Unit { get; set; }
        public double Qty { get; set; }
        public double TotalQty { get; set; }
        public int Id { get; set; }
    }
}
