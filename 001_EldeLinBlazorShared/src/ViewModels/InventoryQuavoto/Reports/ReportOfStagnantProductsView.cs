namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports
{
    /// <summary>A product held without sales: its stock, price, first purchase, last sale and number of movements.</summary>
    public class ReportOfStagnantProductsView
    {
        public string SKU { get; set; }
        public string ProductName { get; set; }
        public string Unit { get; set; }
        public double Qty { get; set; }
        public double Price { get; set; }
        public DateTime? FirstPurchase { get; set; }
        public DateTime? LastSale { get; set; }
        public int NumberOfMovement { get; set; }
        public string CurrencyName { get; set; }
        public string CurrencyFormat { get; set; }
    }
}
