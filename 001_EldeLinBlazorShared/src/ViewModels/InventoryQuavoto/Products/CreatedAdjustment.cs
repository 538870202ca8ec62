/*
 * Identifies an adjustment made for a product by its reference number and an optional request id.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products
{
    public class CreatedAdjustment
    {
        public int ProductId { get; set; }
        public string ReferenceNumber { get; set; }
        public int? RequestId { get; set; }
    }
}
