namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports
{
    /// <summary>One movement of a product: the document, the quantities in and out and the stock after it.</summary>
    public class ProductMovementReportDetailsView
    {
        public DateTime TransactionDate { get; set; }
        public string ReferenceNumber { get; set; }
        public string MovementType { get; set; }
        public string LocationName { get; set; }
        public string User { get; set; }
        public double In { get; set; }
        public double Out { get; set; }
        public double AvailableQuantity { get; set; }
        public double? Price { get; set; }
        public double? AverageCost { get; set; }
        public int Id { get; set; }
    }
}
