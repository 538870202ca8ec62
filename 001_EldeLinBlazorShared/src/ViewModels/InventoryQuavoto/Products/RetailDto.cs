/*
 * A unit's retail price in one price group, with a profit percentage; Retail is nullable and can
 * be left empty.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products
{
    public class RetailDto
    {
        public int Id { get; set; }
        public int PriceGroupId { get; set; }
        public string PriceGroupName { get; set; }
        public int ProductUnitId { get; set; }
        public decimal? Retail { get; set; }
        public string UnitName { get; set; }
        public double profitPercent { get; set; }
    }
}
