namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports
{
    /// <summary>A received line against its order line: the ordered and received quantities and their difference.</summary>
    public class GRNsPOQuantityMatchingView
    {
        public string SupplierName { get; set; }
        public string ProductName { get; set; }
        public string Unit { get; set; }
        public string PackingName { get; set; }
        public DateTime Date { get; set; }
        public string DocREf { get; set; }
        public string GrnRef { get; set; }
        public double OrderedQty { get; set; }
        public double Qty { get; set; }
        public double diffQty { get; set; }
    }
}
