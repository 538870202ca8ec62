/*
 * Carries one image as a Base64 string.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products
{
    public class ProductImageBase64
    {
        public string Base64 { get; set; }
    }
}
