/*
 * A product's stock quantity in a company, with its average and initial costs, either of which may
 * be null.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products
{
    public class CompanyProductStock
    {
        public double? AvgCost { get; set; }
        public byte? CompanyId { get; set; }
        public double? InitialCost { get; set; }
        public int ProductId { get; set; }
        public double StockQty { get; set; }
    }
}
