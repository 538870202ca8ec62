/*
 * A product unit's retail prices: the list of candidate retails, the one chosen and the price
 * group it belongs to, with the unit's name, id and PackUnits.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products
{
    public class RetailsList
    {
        public decimal? ChosenRetail { get; set; }
        public decimal PackUnits { get; set; }
        public int? PriceGroupId { get; set; }
        public string? PriceGroupName { get; set; }
        public int ProductId { get; set; }
        public string ProductName { get; set; }
        public List<decimal?> Retails { get; set; }
        public string UnitName { get; set; }
        public byte UnitOfMeasureId { get; set; }
    }
}
