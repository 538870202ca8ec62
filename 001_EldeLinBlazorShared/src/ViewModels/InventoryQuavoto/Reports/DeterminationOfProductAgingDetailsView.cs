namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports
{
    /// <summary>One receipt of a product in the aging report: the document, its quantity and how long the quantity has been held.</summary>
    public class DeterminationOfProductAgingDetailsView
    {
        public string ReferenceNumber { get; set; }
        public DateTime DocumentDate { get; set; }
        public string DocumentType { get; set; }
        public double Qty { get; set; }
        public double LastQty { get; set; }
        public int QtyAging { get; set; }
        public int Id { get; set; }
    }
}
