namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports
{
    /// <summary>A product with the quantity moved in the report period and its share of the movement.</summary>
    public class MostActiveProductReportView
    {
        public string SKU { get; set; }
        public string ProductName { get; set; }
        public string Unit { get; set; }
        public double Qty { get; set; }
        public double Price { get; set; }
        public double Rate { get; set; }
        public string CurrencyName { get; set; }
        public string CurrencyFormat { get; set; }
    }
}
