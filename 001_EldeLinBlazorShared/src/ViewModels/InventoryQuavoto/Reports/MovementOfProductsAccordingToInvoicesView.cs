namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports
{
    /// <summary>A product's value in the report period by kind of document: opening, purchases, sales, in, out and balance.</summary>
    public class MovementOfProductsAccordingToInvoicesView
    {
        public string ProductName { get; set; }
        public string Unit { get; set; }
        public double PriceBeginningInventory { get; set; }
        public double PricePurchase { get; set; }
        public double PriceSales { get; set; }
        public double PriceInWarehouse { get; set; }
        public double PriceOutOfWarehouse { get; set; }
        public double PriceBalance { get; set; }
        public string CurrencyName { get; set; }
        public string CurrencyFormat { get; set; }
        public string SKU { get; set; }
    }
}
