/*
 * Holds a product row with SKU, name, quantity, price, currency format and name, and a movement
 * count. Strings start empty and numbers at zero.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    public class StagnantProductsView
    {
        public string SKU { get; set; } = string.Empty;
        public string ProductName { get; set; } = string.Empty;
        public double Qty { get; set; }
        public double Price { get; set; }
        public string CurrencyFormat { get; set; } = string.Empty;
        public string CurrencyName { get; set; } = string.Empty;
        public int NumberOfMovement { get; set; }
    }
}
