/*
 * A location's share of an operation request: the quantity and its cost there, and an optional
 * maximum quantity.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products
{
    public class ProductOperationRequestLocationVM
    {
        public short? LocationId { get; set; }
        public string LocationName { get; set; }
        public double? MaxQty { get; set; }
        public double Quantity { get; set; }
        public double LocationCost { get; set; }
    }
}
