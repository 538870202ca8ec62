/*
 * Holds one price change row: a product and unit name, the date, and the old and new price.
 * Strings start empty.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    public class LatestUpdatedPricesView
    {
        public string ProductName { get; set; } = string.Empty;
        public string UnitName { get; set; } = string.Empty;
        public DateTime Date { get; set; }
        public double OldPrice { get; set; }
        public double NewPrice { get; set; }
    }
}
